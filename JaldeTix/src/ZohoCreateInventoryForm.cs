/*
 * Shows stock items to be created in Zoho in an editable grid, where the user can set unit, GST
 * applicability, supply type, GST rate and HSN code, and then sends one create request per row.
 * The constructor turns each distinct StockItem into an InventoryCreation row with status
 * NotStarted. Load binds those rows to the grid. The Create button maps each row through
 * GetCreateInventoryRequestObject, posts it through ZohoInventoryBl and writes the outcome back
 * into the same row objects. The grid is then rebound so the coloured Status column shows Created
 * or Failed, and NewInventoryCreated is raised.
 */
using BusinessEntity;
using log4net;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Interactivity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.Input.Enums;
using Syncfusion.WinForms.ListView.Enums;
using BusinessEntity.Interface;
using Utility;
using Utility.Interface;
using JaldeTix.Helper.Interface;
using JaldeTix.Helper.Grid;
using JaldeTix.Helper;
using BusinessEntity.Zoho;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;
using ZohoResponseEntity;
using Syncfusion.WinForms.Controls;
using Newtonsoft.Json;
using ZohoServiceLayer.ChartOfAccounts;

namespace JaldeTix
{
    public class ZohoCreateInventoryForm : Form
    {
        /// <summary>
        /// Shared by every instance; each catch block in the form writes its exception detail here.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private CompanyMaster Company;
        private IEntityMetadata EntityMetadata;
        private IUIHelper uiHelper;
        /// <summary>
        /// The same configuration goes to the tax ledger lookup, the unit drop-down selector and
        /// each create call.
        /// </summary>
        private IZohoConfiguration ZohoConfiguration;
        private IContainer components;
        private SfButton btnCreate;
        private SfButton btnClose;
        private SfDataGrid missingInventoryGrid;
        /// <summary>
        /// The one list that the grid binds to, that the user edits through the grid and that the
        /// create pass updates in place.
        /// </summary>
        private List<InventoryCreation> MissingInventories { get; set; } = new List<InventoryCreation>();
        private IStringUtility stringUtility = new StringUtility();
        /// <summary>
        /// Raised after a create pass whose loop finished without an exception.
        /// </summary>
        public event EventHandler NewInventoryCreated;

        public ZohoCreateInventoryForm(IUIHelper uiHelper, IEntityMetadata entityMetadata, List<StockItem> missingInventories, IZohoConfiguration zohoConfiguration)
        {
            InitializeComponent();
            // These checks run after InitializeComponent, so a null argument throws after the
            // controls already exist, and no form reaches the caller.
            if (missingInventories == null)
            {
                throw new Exception("Missing inventories are null.");
            }
            if (entityMetadata == null)
            {
                throw new Exception("EntityMetadata is null");
            }
            EntityMetadata = entityMetadata;
            Company = EntityMetadata.Company;
            this.uiHelper = uiHelper;
            // Distinct relies on StockItem's own equality, so two items become one row only when
            // that equality treats them as equal.
            missingInventories = missingInventories.Distinct().ToList();
            ZohoConfiguration = zohoConfiguration;
            foreach (var missingInventory in missingInventories)
            {
                // The stock group and GST applicability start at fixed literal values, the supply
                // type at Goods and the status at NotStarted. The GST rate is copied from TaxRate,
                // and HSNCode stays null until the user types one.
                MissingInventories.Add(new InventoryCreation()
                {
                    Name = missingInventory.Name,
                    Unit = missingInventory.BaseUnits,
                    StockGroup = "\u0004 Primary",
                    SupplyType = "Goods",
                    IsGstApplicable = "\u0004 Undefined",
                    GstRate = missingInventory.TaxRate,
                    Status = "NotStarted"
                });
            }
        }

        /// <summary>
        /// Maps one grid row to the create request. An item marked not GST applicable is sent as not
        /// taxable; a taxable one with a GST rate gets one inter and one intra tax preference, the
        /// Zoho tax and tax group of that rate.
        /// </summary>
        /// <exception cref="Exception">tax does not exists.</exception>
        private CreateInventoryRequestObject GetCreateInventoryRequestObject(InventoryCreation inventory)
        {
            try
            {
                // product_type is the lowercased supply type, so Goods is sent as goods.
                CreateInventoryRequestObject createInventoryRequestObject = new CreateInventoryRequestObject()
                {
                    name = inventory.Name,
                    unit = inventory.Unit,
                    description = inventory.Name,
                    product_type = inventory.SupplyType.ToLower()
                };
                // A row with no HSN code sends an empty string, which matches the validator that
                // allows a blank cell.
                createInventoryRequestObject.hsn_or_sac = inventory.HSNCode == null ? string.Empty : inventory.HSNCode;
                // Only the exact not-applicable literal makes an item non-taxable, so the default
                // value set by the constructor counts as taxable.
                createInventoryRequestObject.is_taxable = !"\u0004 Not Applicable".Equals(inventory.IsGstApplicable);
                // For example, a taxable row at 18 gets an array of two entries. A taxable row at
                // 0, or any non-taxable row, gets an empty array and returns just below without
                // fetching tax ledgers.
                createInventoryRequestObject.item_tax_preferences = new CreateInventoryRequestObject.Item_Tax_Preferences[createInventoryRequestObject.is_taxable && inventory.GstRate != 0 ? 2 : 0];
                if (createInventoryRequestObject.item_tax_preferences.Length == 0)
                {
                    return createInventoryRequestObject;
                }
                // Tax ledgers are fetched from Zoho on every call, so the create pass makes one
                // fetch per taxable row with a nonzero rate.
                var taxes = JsonConvert.DeserializeObject<GetTaxAccountsResponse>(new ZohoChartAccountService(ZohoConfiguration).GetZohoTaxLedgers()).taxes;
                // The rate must equal tax_percentage exactly and the type must match, and the
                // first match wins. When nothing matches, the throw is logged and rethrown by the
                // catch below, which ends the caller's loop.
                string TaxId(string taxType) => taxes.FirstOrDefault(t => inventory.GstRate == t.tax_percentage && taxType.Equals(t.tax_type))?.tax_id
                    ?? throw new Exception($"tax of {inventory.GstRate}% does not exists.");
                // For example, a 12% row needs both a 12% ledger of type tax for the inter entry
                // and a 12% ledger of type tax_group for the intra entry. Otherwise the second
                // lookup throws, even though the first one succeeded.
                createInventoryRequestObject.item_tax_preferences[0] = new CreateInventoryRequestObject.Item_Tax_Preferences();
                createInventoryRequestObject.item_tax_preferences[0].tax_specification = "inter";
                createInventoryRequestObject.item_tax_preferences[0].tax_id = TaxId("tax");
                createInventoryRequestObject.item_tax_preferences[1] = new CreateInventoryRequestObject.Item_Tax_Preferences();
                createInventoryRequestObject.item_tax_preferences[1].tax_specification = "intra";
                createInventoryRequestObject.item_tax_preferences[1].tax_id = TaxId("tax_group");
                return createInventoryRequestObject;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting create inventory request object. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                // Each record's Data is the same InventoryCreation object held in
                // MissingInventories, so the status set below lands in the bound list.
                RecordsList dataSource = missingInventoryGrid.View.Records;
                List<InventoryCreation> inventoryCreations = new List<InventoryCreation>();
                foreach (RecordEntry rowData in dataSource)
                {
                    InventoryCreation inventoryCreation = rowData.Data as InventoryCreation;
                    CreateInventoryRequestObject createInventoryRequestObject = GetCreateInventoryRequestObject(inventoryCreation);
                    // A fresh business object is created for each row.
                    IZohoInventoryBl zohoInventoryBl = new ZohoInventoryBl();
                    CreateInventoryResponse createInventoryResponse = zohoInventoryBl.CreateZohoInventory(ZohoConfiguration, createInventoryRequestObject);
                    // A row is Created only when the response message equals this exact text. Any
                    // other message, empty or null included, gives Failed, and the raw message is
                    // kept in StatusComments for the user.
                    inventoryCreation.Status = "The item has been added.".Equals(createInventoryResponse.message) ? "Created" : "Failed";
                    inventoryCreation.StatusComments = createInventoryResponse.message;
                    inventoryCreations.Add(inventoryCreation);
                }
                // BindGrid appends columns, so the source and the columns are cleared first;
                // without this, each pass would show every column twice.
                missingInventoryGrid.DataSource = null;
                missingInventoryGrid.Columns.Clear();
                BindGrid();
                // This runs once the loop ends without an exception, whatever the per-row statuses
                // are. If a row throws, the rebind, this message and the event are skipped, but
                // rows handled earlier keep their new status in the list.
                ShowSuccessMessage("Inventories are created successfully.");
                if (NewInventoryCreated != null)
                {
                    // Listeners receive null EventArgs and must not read them.
                    NewInventoryCreated(this, null);
                }
            }
            catch (Exception ex)
            {
                var exceptionDetail = "Exception while creating the inventories. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                ShowErrorMessage(exceptionDetail);
            }
        }

        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // Every call in this form passes only the message, so the user sees the generic
                // text and the exception detail goes only to the log.
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // The rethrow leaves the calling catch block, so a failing dialog ends that
                // handler with an exception.
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                var exceptionDetail = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                ShowErrorMessage(exceptionDetail);
            }
        }

        private void CreateInventoryForm_Load(object sender, EventArgs e)
        {
            try
            {
                CenterToScreen();
                Text = "Create Inventory";
                // Columns size to their content, and the last column fills the remaining width.
                missingInventoryGrid.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCellsWithLastColumnFill;
                // Replaces the grid's default clipboard handling with
                // ColumnWiseGridClipboardController.
                missingInventoryGrid.ClipboardController = new ColumnWiseGridClipboardController(missingInventoryGrid);
                BindGrid();
            }
            catch (Exception ex)
            {
                var exceptionDetail = "Exception while loading the creating missing ledger forms. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                ShowErrorMessage(exceptionDetail);
            }
        }

        private void BindGrid()
        {
            try
            {
                // With auto-generation off, only the columns added below appear, in the order they
                // are added. Because the designer freezes three columns, Name, Unit and
                // IsGstApplicable stay in view while scrolling.
                missingInventoryGrid.AutoGenerateColumns = false;
                missingInventoryGrid.DataSource = MissingInventories;
                // The culture's format is cloned so the application culture is left unchanged.
                // Percent values always show two decimals with a dot separator, whatever the
                // user's culture is.
                NumberFormatInfo numberFormatInfo = System.Windows.Forms.Application.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
                numberFormatInfo.PercentDecimalDigits = 2;
                numberFormatInfo.PercentDecimalSeparator = ".";
                missingInventoryGrid.Columns.Add(new GridTextColumn
                {
                    MappingName = nameof(InventoryCreation.Name),
                    HeaderText = "Name",
                    Width = 150
                });
                // Choices come from ZohoInventoryCreationUnitSelector built with the
                // configuration. Because ValueMember and DisplayMember are the same property, the
                // stored value is the text shown.
                missingInventoryGrid.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(InventoryCreation.Unit),
                    Width = 150,
                    HeaderText = "Unit",
                    ValueMember = nameof(InventoryCreation.Unit),
                    DisplayMember = nameof(InventoryCreation.Unit),
                    IDataSourceSelector = new ZohoInventoryCreationUnitSelector(ZohoConfiguration),
                    DropDownStyle = DropDownStyle.DropDown,
                });
                missingInventoryGrid.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(InventoryCreation.IsGstApplicable),
                    HeaderText = nameof(InventoryCreation.IsGstApplicable),
                    ValueMember = nameof(InventoryCreation.IsGstApplicable),
                    DisplayMember = nameof(InventoryCreation.IsGstApplicable),
                    IDataSourceSelector = new InventoryCreationGstApplicableSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                });
                missingInventoryGrid.Columns.Add(new GridComboBoxColumn
                {
                    MappingName = nameof(InventoryCreation.SupplyType),
                    HeaderText = nameof(InventoryCreation.SupplyType),
                    ValueMember = nameof(InventoryCreation.SupplyType),
                    DisplayMember = nameof(InventoryCreation.SupplyType),
                    IDataSourceSelector = new InventoryCreationSupplyTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                });
                // The editor limits entries to the range 0 to 100.
                missingInventoryGrid.Columns.Add(new GridNumericColumn()
                {
                    MappingName = nameof(InventoryCreation.GstRate),
                    HeaderText = "GSTRate(%)",
                    MinValue = 0,
                    MaxValue = 100,
                    FormatMode = FormatMode.Percent,
                    NumberFormatInfo = numberFormatInfo
                });
                missingInventoryGrid.Columns.Add(new GridTextColumn
                {
                    MappingName = nameof(InventoryCreation.HSNCode).ToString(),
                    Width = 150,
                    HeaderText = nameof(InventoryCreation.HSNCode)
                });
                // Status and StatusComments are written by the create pass and only displayed
                // here.
                missingInventoryGrid.Columns.Add(new GridTextColumn
                {
                    MappingName = nameof(InventoryCreation.Status).ToString(),
                    HeaderText = nameof(InventoryCreation.Status)
                });
                missingInventoryGrid.Columns.Add(new GridTextColumn
                {
                    MappingName = nameof(InventoryCreation.StatusComments).ToString(),
                    HeaderText = nameof(InventoryCreation.StatusComments)
                });
            }
            catch (Exception ex)
            {
                // The rethrow lets the Load and Create handlers report the failure.
                var exceptionDetail = "Exception while binding the missing ledger grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                throw;
            }
        }

        private void missingInventoryGrid_QueryCellStyle(object sender, QueryCellStyleEventArgs e)
        {
            try
            {
                // Only the Status column is styled. NotStarted, or any other text, keeps the
                // default look.
                if (nameof(InventoryCreation.Status).Equals(e.Column.MappingName))
                {
                    if ("Created".Equals(e.DisplayText))
                    {
                        e.Style.BackColor = Color.Green;
                        e.Style.TextColor = Color.White;
                    }
                    else if ("Failed".Equals(e.DisplayText))
                    {
                        e.Style.BackColor = Color.Red;
                        e.Style.TextColor = Color.White;
                    }
                }
            }
            catch (Exception ex)
            {
                var exceptionDetail = "Exception while apply cell style. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                ShowErrorMessage(exceptionDetail);
            }
        }

        private void missingInventoryGrid_QueryRowStyle(object sender, QueryRowStyleEventArgs e)
        {
            try
            {
                // Only data rows with an even index get the band, which gives alternating row
                // colours; header and other row types are left alone.
                if (e.RowType == RowType.DefaultRow && e.RowIndex % 2 == 0)
                {
                    e.Style.BackColor = Color.LightYellow;
                }
            }
            catch (Exception ex)
            {
                var exceptionDetail = "Exception while apply row style. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                ShowErrorMessage(exceptionDetail);
            }
        }

        private void missingInventoryGrid_CurrentCellValidating(object sender, CurrentCellValidatingEventArgs e)
        {
            try
            {
                if (nameof(InventoryCreation.HSNCode).Equals(e.Column.MappingName))
                {
                    // A blank or null value is accepted. Otherwise only the length is checked, so
                    // 123456 is rejected while any eight characters, letters included, pass.
                    if (e.NewValue != null && e.NewValue.ToString().Length > 0 && e.NewValue.ToString().Length != 8)
                    {
                        e.IsValid = false;
                        e.ErrorMessage = $"Invalid HSN Code. It must have 8 digits.";
                    }
                }
            }
            catch (Exception ex)
            {
                var exceptionDetail = "Exception while applying current cell validating. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                ShowErrorMessage(exceptionDetail);
            }
        }

        /// <summary>
        /// Disposes the designer container when it exists, before the base form releases its
        /// controls.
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
        /// Builds the two buttons and the grid, places and styles them, and wires the Click, grid
        /// style, validation and Load handlers. The constructor calls this first, so the grid
        /// exists before anything binds to it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ZohoCreateInventoryForm));
            this.btnCreate = new SfButton();
            this.btnClose = new SfButton();
            this.missingInventoryGrid = new SfDataGrid();
            ((ISupportInitialize)(this.missingInventoryGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCreate
            // 
            this.btnCreate.AccessibleName = "Button";
            this.btnCreate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCreate.Font = new Font("Segoe UI Semibold", 9F);
            this.btnCreate.Location = new Point(872, 405);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new Size(71, 33);
            this.btnCreate.Style.BackColor = Color.Green;
            this.btnCreate.Style.DisabledBackColor = Color.DarkGreen;
            this.btnCreate.Style.DisabledForeColor = Color.White;
            this.btnCreate.Style.FocusedBackColor = Color.DarkGreen;
            this.btnCreate.Style.FocusedForeColor = Color.White;
            this.btnCreate.Style.ForeColor = Color.White;
            this.btnCreate.Style.HoverBackColor = Color.DarkGreen;
            this.btnCreate.Style.HoverForeColor = Color.White;
            this.btnCreate.Style.PressedBackColor = Color.DarkGreen;
            this.btnCreate.Style.PressedForeColor = Color.White;
            this.btnCreate.TabIndex = 35;
            this.btnCreate.Text = "Create";
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnClose.Font = new Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new Point(948, 405);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(71, 33);
            this.btnClose.TabIndex = 34;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // missingInventoryGrid
            // 
            this.missingInventoryGrid.AccessibleName = "Table";
            this.missingInventoryGrid.AllowResizingColumns = true;
            this.missingInventoryGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.missingInventoryGrid.EditorSelectionBehavior = EditorSelectionBehavior.SelectAll;
            this.missingInventoryGrid.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.missingInventoryGrid.FrozenColumnCount = 3;
            this.missingInventoryGrid.Location = new Point(12, 12);
            this.missingInventoryGrid.Name = "missingInventoryGrid";
            this.missingInventoryGrid.SelectionUnit = SelectionUnit.Cell;
            this.missingInventoryGrid.Size = new Size(1007, 382);
            this.missingInventoryGrid.Style.HeaderStyle.BackColor = Color.Maroon;
            this.missingInventoryGrid.Style.HeaderStyle.FilterIconColor = Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.Font.Bold = true;
            this.missingInventoryGrid.Style.HeaderStyle.Font.Facename = "Arial";
            this.missingInventoryGrid.Style.HeaderStyle.Font.Size = 9F;
            this.missingInventoryGrid.Style.HeaderStyle.HoverBackColor = Color.Maroon;
            this.missingInventoryGrid.Style.HeaderStyle.HoverFilterIconColor = Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.HoverSortIconColor = Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.HoverTextColor = Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.PressedBackColor = Color.Maroon;
            this.missingInventoryGrid.Style.HeaderStyle.PressedFilterIconColor = Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.PressedSortIconColor = Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.PressedTextColor = Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.SortIconColor = Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.TextColor = Color.White;
            this.missingInventoryGrid.Style.SelectionStyle.TextColor = Color.White;
            this.missingInventoryGrid.TabIndex = 33;
            this.missingInventoryGrid.QueryCellStyle += new QueryCellStyleEventHandler(this.missingInventoryGrid_QueryCellStyle);
            this.missingInventoryGrid.QueryRowStyle += new QueryRowStyleEventHandler(this.missingInventoryGrid_QueryRowStyle);
            this.missingInventoryGrid.CurrentCellValidating += new CurrentCellValidatingEventHandler(this.missingInventoryGrid_CurrentCellValidating);
            // 
            // ZohoCreateInventoryForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.LightYellow;
            this.ClientSize = new Size(1042, 450);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.missingInventoryGrid);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreateInventoryForm";
            this.Text = "CreateInventoryForm";
            this.Load += new EventHandler(this.CreateInventoryForm_Load);
            ((ISupportInitialize)(this.missingInventoryGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
