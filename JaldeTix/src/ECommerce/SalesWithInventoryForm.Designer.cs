namespace JaldeTix.ECommerce
{
    public partial class SalesWithInventoryForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer1 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer2 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            Syncfusion.Windows.Forms.Tools.ActiveStateCollection activeStateCollection1 = new Syncfusion.Windows.Forms.Tools.ActiveStateCollection();
            Syncfusion.Windows.Forms.Tools.InactiveStateCollection inactiveStateCollection1 = new Syncfusion.Windows.Forms.Tools.InactiveStateCollection();
            Syncfusion.Windows.Forms.Tools.SliderCollection sliderCollection1 = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SalesWithInventoryForm));
            splitRoundOffButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRoundOff = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiNoRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            splitGenericActoions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRefreshLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiSetCustomerDetailFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiSetCustomerNameFromAlias = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiSetInventoryNameFromAliasName = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiTrimCustomerName = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiTrimInventoryName = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiTotalCheck = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiInventoryQtyRoundOff = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiInventoryRateRoundOff = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiDiscountRoundOff = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiCalculateInventoryAmount = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            salesWithInventorySpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            lblTotalAmount = new System.Windows.Forms.Label();
            lblTotalRecord = new System.Windows.Forms.Label();
            toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            salesWithInventorySpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            tsiSetPlaceOfSupplyFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            ((System.ComponentModel.ISupportInitialize)toggleResetButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)salesWithInventorySpreadsheetRibbon).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbRunTimeChecks).BeginInit();
            ((System.ComponentModel.ISupportInitialize)progressBar).BeginInit();
            SuspendLayout();
            // 
            // splitRoundOffButton
            // 
            splitRoundOffButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            splitRoundOffButton.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            splitRoundOffButton.BeforeTouchSize = new System.Drawing.Size(129, 33);
            splitRoundOffButton.DropDownItems.Add(tsiRoundUp);
            splitRoundOffButton.DropDownItems.Add(tsiRoundDown);
            splitRoundOffButton.DropDownItems.Add(tsiRoundOff);
            splitRoundOffButton.DropDownItems.Add(tsiNoRounding);
            splitRoundOffButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Left;
            splitRoundOffButton.ForeColor = System.Drawing.Color.Black;
            splitRoundOffButton.Location = new System.Drawing.Point(685, 472);
            splitRoundOffButton.MinimumSize = new System.Drawing.Size(75, 23);
            splitRoundOffButton.Name = "splitRoundOffButton";
            splitButtonRenderer1.SplitButton = splitRoundOffButton;
            splitRoundOffButton.Renderer = splitButtonRenderer1;
            splitRoundOffButton.ShowDropDownOnButtonClick = true;
            splitRoundOffButton.Size = new System.Drawing.Size(129, 33);
            splitRoundOffButton.TabIndex = 2;
            splitRoundOffButton.Text = "No Rounding";
            splitRoundOffButton.DropDowItemClicked += splitRoundOffButton_DropDowItemClicked;
            // 
            // tsiRoundUp
            // 
            tsiRoundUp.Name = "tsiRoundUp";
            tsiRoundUp.Size = new System.Drawing.Size(23, 23);
            tsiRoundUp.Text = "Upward Rounding";
            // 
            // tsiRoundDown
            // 
            tsiRoundDown.Name = "tsiRoundDown";
            tsiRoundDown.Size = new System.Drawing.Size(23, 23);
            tsiRoundDown.Text = "Downward Rounding";
            // 
            // tsiRoundOff
            // 
            tsiRoundOff.Name = "tsiRoundOff";
            tsiRoundOff.Size = new System.Drawing.Size(23, 23);
            tsiRoundOff.Text = "Normal Rounding";
            // 
            // tsiNoRounding
            // 
            tsiNoRounding.Name = "tsiNoRounding";
            tsiNoRounding.Size = new System.Drawing.Size(23, 23);
            tsiNoRounding.Text = "No Rounding";
            // 
            // splitGenericActoions
            // 
            splitGenericActoions.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            splitGenericActoions.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            splitGenericActoions.BeforeTouchSize = new System.Drawing.Size(227, 33);
            splitGenericActoions.DropDownItems.Add(tsiLoadFailedEntries);
            splitGenericActoions.DropDownItems.Add(tsiRefreshLedgers);
            splitGenericActoions.DropDownItems.Add(tsiSetCustomerDetailFromGSTIN);
            splitGenericActoions.DropDownItems.Add(tsiSetCustomerNameFromAlias);
            splitGenericActoions.DropDownItems.Add(tsiSetInventoryNameFromAliasName);
            splitGenericActoions.DropDownItems.Add(tsiSetPlaceOfSupplyFromGSTIN);
            splitGenericActoions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Left;
            splitGenericActoions.ForeColor = System.Drawing.Color.Black;
            splitGenericActoions.Location = new System.Drawing.Point(452, 471);
            splitGenericActoions.MinimumSize = new System.Drawing.Size(75, 23);
            splitGenericActoions.Name = "splitGenericActoions";
            splitButtonRenderer2.SplitButton = splitGenericActoions;
            splitGenericActoions.Renderer = splitButtonRenderer2;
            splitGenericActoions.ShowDropDownOnButtonClick = true;
            splitGenericActoions.Size = new System.Drawing.Size(227, 33);
            splitGenericActoions.TabIndex = 106;
            splitGenericActoions.Text = "Load Failed Entries";
            splitGenericActoions.DropDowItemClicked += splitGenericActoions_DropDowItemClicked;
            // 
            // tsiLoadFailedEntries
            // 
            tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
            tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
            tsiLoadFailedEntries.Text = "Load Failed Entries";
            // 
            // tsiRefreshLedgers
            // 
            tsiRefreshLedgers.Name = "tsiRefreshLedgers";
            tsiRefreshLedgers.Size = new System.Drawing.Size(23, 23);
            tsiRefreshLedgers.Text = "Refresh Ledgers";
            // 
            // tsiSetCustomerDetailFromGSTIN
            // 
            tsiSetCustomerDetailFromGSTIN.Name = "tsiSetCustomerDetailFromGSTIN";
            tsiSetCustomerDetailFromGSTIN.Size = new System.Drawing.Size(23, 23);
            tsiSetCustomerDetailFromGSTIN.Text = "Set Customer Detail From GSTIN";
            // 
            // tsiSetCustomerNameFromAlias
            // 
            tsiSetCustomerNameFromAlias.Name = "tsiSetCustomerNameFromAlias";
            tsiSetCustomerNameFromAlias.Size = new System.Drawing.Size(23, 23);
            tsiSetCustomerNameFromAlias.Text = "Set Customer Name From Alias Name";
            // 
            // tsiSetInventoryNameFromAliasName
            // 
            tsiSetInventoryNameFromAliasName.Name = "tsiSetInventoryNameFromAliasName";
            tsiSetInventoryNameFromAliasName.Size = new System.Drawing.Size(23, 23);
            tsiSetInventoryNameFromAliasName.Text = "Set Inventory Name From Alias Name";
            // 
            // tsiTrimCustomerName
            // 
            tsiTrimCustomerName.Name = "tsiTrimCustomerName";
            tsiTrimCustomerName.Size = new System.Drawing.Size(23, 23);
            tsiTrimCustomerName.Text = "Trim Customer Name";
            // 
            // tsiTrimInventoryName
            // 
            tsiTrimInventoryName.Name = "tsiTrimInventoryName";
            tsiTrimInventoryName.Size = new System.Drawing.Size(23, 23);
            tsiTrimInventoryName.Text = "Trim Inventory Name";
            // 
            // tsiTotalCheck
            // 
            tsiTotalCheck.Name = "tsiTotalCheck";
            tsiTotalCheck.Size = new System.Drawing.Size(23, 23);
            tsiTotalCheck.Text = "Total Check";
            // 
            // tsiInventoryQtyRoundOff
            // 
            tsiInventoryQtyRoundOff.Name = "tsiInventoryQtyRoundOff";
            tsiInventoryQtyRoundOff.Size = new System.Drawing.Size(23, 23);
            tsiInventoryQtyRoundOff.Text = "Inventory Qty - Round Off";
            // 
            // tsiInventoryRateRoundOff
            // 
            tsiInventoryRateRoundOff.Name = "tsiInventoryRateRoundOff";
            tsiInventoryRateRoundOff.Size = new System.Drawing.Size(23, 23);
            tsiInventoryRateRoundOff.Text = "Inventory Rate - Round Off";
            // 
            // tsiDiscountRoundOff
            // 
            tsiDiscountRoundOff.Name = "tsiDiscountRoundOff";
            tsiDiscountRoundOff.Size = new System.Drawing.Size(23, 23);
            tsiDiscountRoundOff.Text = "Discount Round Off";
            // 
            // tsiCalculateInventoryAmount
            // 
            tsiCalculateInventoryAmount.Name = "tsiCalculateInventoryAmount";
            tsiCalculateInventoryAmount.Size = new System.Drawing.Size(23, 23);
            tsiCalculateInventoryAmount.Text = "Calculate Inventory Amount";
            // 
            // salesWithInventorySpreadSheet
            // 
            salesWithInventorySpreadSheet.AllowCellContextMenu = true;
            salesWithInventorySpreadSheet.AllowDrop = true;
            salesWithInventorySpreadSheet.AllowExtendRowColumnCount = true;
            salesWithInventorySpreadSheet.AllowFiltering = true;
            salesWithInventorySpreadSheet.AllowFormulaRangeSelection = true;
            salesWithInventorySpreadSheet.AllowTabItemContextMenu = true;
            salesWithInventorySpreadSheet.AllowZooming = true;
            salesWithInventorySpreadSheet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            salesWithInventorySpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Default;
            salesWithInventorySpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            salesWithInventorySpreadSheet.DefaultColumnCount = 100;
            salesWithInventorySpreadSheet.DefaultRowCount = 1001;
            salesWithInventorySpreadSheet.DisplayAlerts = true;
            salesWithInventorySpreadSheet.FileName = "Book7";
            salesWithInventorySpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            salesWithInventorySpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            salesWithInventorySpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            salesWithInventorySpreadSheet.Location = new System.Drawing.Point(0, 156);
            salesWithInventorySpreadSheet.Name = "salesWithInventorySpreadSheet";
            salesWithInventorySpreadSheet.SelectedTabIndex = 0;
            salesWithInventorySpreadSheet.SelectedTabItem = null;
            salesWithInventorySpreadSheet.ShowBusyIndicator = true;
            salesWithInventorySpreadSheet.Size = new System.Drawing.Size(1244, 280);
            salesWithInventorySpreadSheet.TabIndex = 28;
            salesWithInventorySpreadSheet.TabItemContextMenu = null;
            salesWithInventorySpreadSheet.ThemeName = "Default";
            salesWithInventorySpreadSheet.WorkbookLoaded += salesWithInventorySpreadSheet_WorkbookLoaded;
            // 
            // btnVerify
            // 
            btnVerify.AccessibleName = "Button";
            btnVerify.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnVerify.Location = new System.Drawing.Point(940, 472);
            btnVerify.Name = "btnVerify";
            btnVerify.Size = new System.Drawing.Size(77, 33);
            btnVerify.TabIndex = 6;
            btnVerify.Text = "Verify";
            btnVerify.Click += btnVerify_Click;
            // 
            // btnUpload
            // 
            btnUpload.AccessibleName = "Button";
            btnUpload.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnUpload.BackColor = System.Drawing.Color.Green;
            btnUpload.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnUpload.ForeColor = System.Drawing.Color.White;
            btnUpload.Location = new System.Drawing.Point(1023, 472);
            btnUpload.Name = "btnUpload";
            btnUpload.Size = new System.Drawing.Size(68, 33);
            btnUpload.Style.BackColor = System.Drawing.Color.Green;
            btnUpload.Style.DisabledBackColor = System.Drawing.Color.ForestGreen;
            btnUpload.Style.DisabledForeColor = System.Drawing.Color.White;
            btnUpload.Style.FocusedBackColor = System.Drawing.Color.ForestGreen;
            btnUpload.Style.FocusedForeColor = System.Drawing.Color.White;
            btnUpload.Style.ForeColor = System.Drawing.Color.White;
            btnUpload.Style.HoverBackColor = System.Drawing.Color.ForestGreen;
            btnUpload.Style.HoverForeColor = System.Drawing.Color.White;
            btnUpload.Style.PressedBackColor = System.Drawing.Color.ForestGreen;
            btnUpload.Style.PressedForeColor = System.Drawing.Color.White;
            btnUpload.TabIndex = 7;
            btnUpload.Text = "Upload";
            btnUpload.UseVisualStyleBackColor = false;
            btnUpload.Click += btnUpload_Click;
            // 
            // lblTotalAmount
            // 
            lblTotalAmount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblTotalAmount.BackColor = System.Drawing.Color.WhiteSmoke;
            lblTotalAmount.Location = new System.Drawing.Point(112, 472);
            lblTotalAmount.Name = "lblTotalAmount";
            lblTotalAmount.Size = new System.Drawing.Size(173, 32);
            lblTotalAmount.TabIndex = 41;
            lblTotalAmount.Text = "Total Amont: ";
            lblTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalRecord
            // 
            lblTotalRecord.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            lblTotalRecord.Location = new System.Drawing.Point(5, 472);
            lblTotalRecord.Name = "lblTotalRecord";
            lblTotalRecord.Size = new System.Drawing.Size(101, 32);
            lblTotalRecord.TabIndex = 40;
            lblTotalRecord.Text = "Total Records: ";
            lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toggleResetButton
            // 
            activeStateCollection1.Text = "Recent Format";
            toggleResetButton.ActiveState = activeStateCollection1;
            toggleResetButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            toggleResetButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            toggleResetButton.ForeColor = System.Drawing.Color.Black;
            inactiveStateCollection1.Text = "Default Format";
            toggleResetButton.InactiveState = inactiveStateCollection1;
            toggleResetButton.Location = new System.Drawing.Point(1097, 472);
            toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            toggleResetButton.Name = "toggleResetButton";
            toggleResetButton.Size = new System.Drawing.Size(135, 33);
            toggleResetButton.Slider = sliderCollection1;
            toggleResetButton.TabIndex = 8;
            toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
            toggleResetButton.ToggleStateChanged += toggleResetButton_ToggleStateChanged;
            // 
            // salesWithInventorySpreadsheetRibbon
            // 
            salesWithInventorySpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            salesWithInventorySpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            salesWithInventorySpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            salesWithInventorySpreadsheetRibbon.HideMenuButtonToolTip = true;
            salesWithInventorySpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Start;
            salesWithInventorySpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            salesWithInventorySpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            salesWithInventorySpreadsheetRibbon.MenuButtonText = "FILE";
            salesWithInventorySpreadsheetRibbon.MenuButtonWidth = 60;
            salesWithInventorySpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(43, 87, 154);
            salesWithInventorySpreadsheetRibbon.Name = "salesWithInventorySpreadsheetRibbon";
            // 
            // 
            // 
            salesWithInventorySpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            salesWithInventorySpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            salesWithInventorySpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            salesWithInventorySpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Silver;
            salesWithInventorySpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            salesWithInventorySpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            salesWithInventorySpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2016;
            salesWithInventorySpreadsheetRibbon.ShowMinimizeButton = false;
            salesWithInventorySpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            salesWithInventorySpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            salesWithInventorySpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            salesWithInventorySpreadsheetRibbon.Spreadsheet = salesWithInventorySpreadSheet;
            // 
            // 
            // 
            salesWithInventorySpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            salesWithInventorySpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            salesWithInventorySpreadsheetRibbon.TabIndex = 42;
            salesWithInventorySpreadsheetRibbon.Text = "SalesWithInventory.xlsx";
            salesWithInventorySpreadsheetRibbon.ThemeName = "Default";
            salesWithInventorySpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(68, 68, 68);
            salesWithInventorySpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            // 
            // cbRunTimeChecks
            // 
            cbRunTimeChecks.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            cbRunTimeChecks.Checked = true;
            cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            cbRunTimeChecks.Location = new System.Drawing.Point(331, 471);
            cbRunTimeChecks.Name = "cbRunTimeChecks";
            cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            cbRunTimeChecks.TabIndex = 1;
            cbRunTimeChecks.Text = "Runtime Checks";
            cbRunTimeChecks.CheckStateChanged += cbRunTimeChecks_CheckStateChanged;
            // 
            // progressBar
            // 
            progressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Gradient;
            progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Tube;
            progressBar.BackMultipleColors = new System.Drawing.Color[]{System.Drawing.Color.Red};
            progressBar.BackSegments = false;
            progressBar.BackTubeStartColor = System.Drawing.Color.White;
            progressBar.BorderColor = System.Drawing.Color.LightGray;
            progressBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            progressBar.CustomText = "";
            progressBar.CustomWaitingRender = false;
            progressBar.FontColor = System.Drawing.Color.Blue;
            progressBar.ForeColor = System.Drawing.Color.FromArgb(242, 242, 242);
            progressBar.ForegroundImage = null;
            progressBar.ForeSegments = false;
            progressBar.Location = new System.Drawing.Point(8, 445);
            progressBar.MultipleColors = new System.Drawing.Color[]{System.Drawing.Color.Empty};
            progressBar.Name = "progressBar";
            progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016BlackCompact;
            progressBar.SegmentWidth = 12;
            progressBar.Size = new System.Drawing.Size(1224, 22);
            progressBar.TabIndex = 43;
            progressBar.Text = "progressBarAdv1";
            progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            progressBar.TextShadow = false;
            progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Percentage;
            progressBar.ThemeName = "Office2016White";
            progressBar.Value = 100;
            progressBar.WaitingGradientWidth = 400;
            progressBar.ValueChanged += progressBar_ValueChanged;
            // 
            // btnShowValidationErrors
            // 
            btnShowValidationErrors.AccessibleName = "Button";
            btnShowValidationErrors.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnShowValidationErrors.Location = new System.Drawing.Point(820, 472);
            btnShowValidationErrors.Name = "btnShowValidationErrors";
            btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            btnShowValidationErrors.TabIndex = 109;
            btnShowValidationErrors.Text = "Show Val. Errors";
            btnShowValidationErrors.Click += btnShowValidationErrors_Click;
            // 
            // tsiSetPlaceOfSupplyFromGSTIN
            // 
            tsiSetPlaceOfSupplyFromGSTIN.Name = "tsiSetPlaceOfSupplyFromGSTIN";
            tsiSetPlaceOfSupplyFromGSTIN.Size = new System.Drawing.Size(23, 23);
            tsiSetPlaceOfSupplyFromGSTIN.Text = "Set Place Of Supply From GSTIN";
            // 
            // SalesWithInventoryForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Snow;
            ClientSize = new System.Drawing.Size(1244, 511);
            Controls.Add(btnShowValidationErrors);
            Controls.Add(splitGenericActoions);
            Controls.Add(progressBar);
            Controls.Add(cbRunTimeChecks);
            Controls.Add(salesWithInventorySpreadsheetRibbon);
            Controls.Add(splitRoundOffButton);
            Controls.Add(toggleResetButton);
            Controls.Add(lblTotalAmount);
            Controls.Add(lblTotalRecord);
            Controls.Add(btnVerify);
            Controls.Add(btnUpload);
            Controls.Add(salesWithInventorySpreadSheet);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "SalesWithInventoryForm";
            Text = "SalesWithInventoryForm";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            FormClosing += SalesWithInventoryForm_FormClosing;
            Load += SalesWithInventoryForm_Load;
            ((System.ComponentModel.ISupportInitialize)toggleResetButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)salesWithInventorySpreadsheetRibbon).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbRunTimeChecks).EndInit();
            ((System.ComponentModel.ISupportInitialize)progressBar).EndInit();
            ResumeLayout(false);
        }
    }
}
