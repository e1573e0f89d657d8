namespace JaldeTix
{
    partial class SalesForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer1 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer2 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            Syncfusion.Windows.Forms.Tools.ActiveStateCollection activeStateCollection1 = new Syncfusion.Windows.Forms.Tools.ActiveStateCollection();
            Syncfusion.Windows.Forms.Tools.InactiveStateCollection inactiveStateCollection1 = new Syncfusion.Windows.Forms.Tools.InactiveStateCollection();
            Syncfusion.Windows.Forms.Tools.SliderCollection sliderCollection1 = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SalesForm));
            this.splitGenericActoions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiLoadFailEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiPopulateCustomerDetailFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRefreshLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiCustomerNameFromAlias = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.splitRoundOffButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundOff = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiNoRound = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.salesSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.lblTotalAmount = new System.Windows.Forms.Label();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            this.salesSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            this.tsiSetPlaceOfSupplyFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.salesSpreadsheetRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // splitGenericActoions
            // 
            this.splitGenericActoions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitGenericActoions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.splitGenericActoions.BeforeTouchSize = new System.Drawing.Size(220, 33);
            this.splitGenericActoions.DropDownItems.Add(this.tsiLoadFailEntries);
            this.splitGenericActoions.DropDownItems.Add(this.tsiPopulateCustomerDetailFromGSTIN);
            this.splitGenericActoions.DropDownItems.Add(this.tsiRefreshLedgers);
            this.splitGenericActoions.DropDownItems.Add(this.tsiCustomerNameFromAlias);
            this.splitGenericActoions.DropDownItems.Add(this.tsiSetPlaceOfSupplyFromGSTIN);
            this.splitGenericActoions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.RightTop;
            this.splitGenericActoions.ForeColor = System.Drawing.Color.Black;
            this.splitGenericActoions.Location = new System.Drawing.Point(460, 475);
            this.splitGenericActoions.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitGenericActoions.Name = "splitGenericActoions";
            splitButtonRenderer1.SplitButton = this.splitGenericActoions;
            this.splitGenericActoions.Renderer = splitButtonRenderer1;
            this.splitGenericActoions.ShowDropDownOnButtonClick = true;
            this.splitGenericActoions.Size = new System.Drawing.Size(220, 33);
            this.splitGenericActoions.TabIndex = 105;
            this.splitGenericActoions.Text = "Load Failed Entries";
            this.splitGenericActoions.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.sbGenericActoions_DropDowItemClicked);
            // 
            // tsiLoadFailEntries
            // 
            this.tsiLoadFailEntries.Name = "tsiLoadFailEntries";
            this.tsiLoadFailEntries.Size = new System.Drawing.Size(23, 23);
            this.tsiLoadFailEntries.Text = "Load Failed Entries";
            // 
            // tsiPopulateCustomerDetailFromGSTIN
            // 
            this.tsiPopulateCustomerDetailFromGSTIN.Name = "tsiPopulateCustomerDetailFromGSTIN";
            this.tsiPopulateCustomerDetailFromGSTIN.Size = new System.Drawing.Size(23, 23);
            this.tsiPopulateCustomerDetailFromGSTIN.Text = "Set Customer Detail From GSTIN";
            // 
            // tsiRefreshLedgers
            // 
            this.tsiRefreshLedgers.Name = "tsiRefreshLedgers";
            this.tsiRefreshLedgers.Size = new System.Drawing.Size(23, 23);
            this.tsiRefreshLedgers.Text = "Refresh Ledgers";
            // 
            // tsiCustomerNameFromAlias
            // 
            this.tsiCustomerNameFromAlias.Name = "tsiCustomerNameFromAlias";
            this.tsiCustomerNameFromAlias.Size = new System.Drawing.Size(23, 23);
            this.tsiCustomerNameFromAlias.Text = "Set Customer Name From Alias Name";
            // 
            // splitRoundOffButton
            // 
            this.splitRoundOffButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitRoundOffButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.splitRoundOffButton.BeforeTouchSize = new System.Drawing.Size(129, 33);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundUp);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundDown);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundOff);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiNoRound);
            this.splitRoundOffButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.RightTop;
            this.splitRoundOffButton.ForeColor = System.Drawing.Color.Black;
            this.splitRoundOffButton.Location = new System.Drawing.Point(686, 475);
            this.splitRoundOffButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitRoundOffButton.Name = "splitRoundOffButton";
            splitButtonRenderer2.SplitButton = this.splitRoundOffButton;
            this.splitRoundOffButton.Renderer = splitButtonRenderer2;
            this.splitRoundOffButton.ShowDropDownOnButtonClick = true;
            this.splitRoundOffButton.Size = new System.Drawing.Size(129, 33);
            this.splitRoundOffButton.TabIndex = 106;
            this.splitRoundOffButton.Text = "No Rounding";
            this.splitRoundOffButton.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.splitRoundOffButton_DropDowItemClicked);
            //
            // tsiRoundUp
            // 
            this.tsiRoundUp.Name = "tsiRoundUp";
            this.tsiRoundUp.Size = new System.Drawing.Size(23, 23);
            this.tsiRoundUp.Text = "Upward Rounding";
            // 
            // tsiRoundDown
            // 
            this.tsiRoundDown.Name = "tsiRoundDown";
            this.tsiRoundDown.Size = new System.Drawing.Size(23, 23);
            this.tsiRoundDown.Text = "Downward Rounding";
            // 
            // tsiRoundOff
            // 
            this.tsiRoundOff.Name = "tsiRoundOff";
            this.tsiRoundOff.Size = new System.Drawing.Size(23, 23);
            this.tsiRoundOff.Text = "Normal Rounding";
            // 
            // tsiNoRound
            // 
            this.tsiNoRound.Name = "tsiNoRound";
            this.tsiNoRound.Size = new System.Drawing.Size(23, 23);
            this.tsiNoRound.Text = "No Rounding";
            // 
            // salesSpreadSheet
            // 
            this.salesSpreadSheet.AllowCellContextMenu = true;
            this.salesSpreadSheet.AllowDrop = true;
            this.salesSpreadSheet.AllowExtendRowColumnCount = true;
            this.salesSpreadSheet.AllowFiltering = true;
            this.salesSpreadSheet.AllowFormulaRangeSelection = true;
            this.salesSpreadSheet.AllowTabItemContextMenu = true;
            this.salesSpreadSheet.AllowZooming = true;
            this.salesSpreadSheet.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.salesSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            this.salesSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.salesSpreadSheet.DefaultColumnCount = 101;
            this.salesSpreadSheet.DefaultRowCount = 1001;
            this.salesSpreadSheet.DisplayAlerts = true;
            this.salesSpreadSheet.FileName = "Book7";
            this.salesSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.salesSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.salesSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.salesSpreadSheet.Location = new System.Drawing.Point(0, 156);
            this.salesSpreadSheet.Name = "salesSpreadSheet";
            this.salesSpreadSheet.SelectedTabIndex = 0;
            this.salesSpreadSheet.SelectedTabItem = null;
            this.salesSpreadSheet.ShowBusyIndicator = true;
            this.salesSpreadSheet.Size = new System.Drawing.Size(1244, 285);
            this.salesSpreadSheet.TabIndex = 24;
            this.salesSpreadSheet.TabItemContextMenu = null;
            this.salesSpreadSheet.ThemeName = "Default";
            this.salesSpreadSheet.WorkbookLoaded += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventHandler(this.salesSpreadSheet_WorkbookLoaded);
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnVerify.Location = new System.Drawing.Point(941, 475);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(77, 33);
            this.btnVerify.TabIndex = 5;
            this.btnVerify.Text = "Verify";
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.AccessibleName = "Button";
            this.btnUpload.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnUpload.BackColor = System.Drawing.Color.Green;
            this.btnUpload.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnUpload.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Location = new System.Drawing.Point(1024, 475);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(67, 33);
            this.btnUpload.Style.BackColor = System.Drawing.Color.Green;
            this.btnUpload.Style.DisabledBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.FocusedBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.HoverBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnUpload.Style.PressedBackColor = System.Drawing.Color.ForestGreen;
            this.btnUpload.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnUpload.TabIndex = 6;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // lblTotalAmount
            // 
            this.lblTotalAmount.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.lblTotalAmount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalAmount.Location = new System.Drawing.Point(140, 475);
            this.lblTotalAmount.Name = "lblTotalAmount";
            this.lblTotalAmount.Size = new System.Drawing.Size(200, 33);
            this.lblTotalAmount.TabIndex = 43;
            this.lblTotalAmount.Text = "Total Amont: ";
            this.lblTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalRecord.Location = new System.Drawing.Point(12, 475);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(125, 32);
            this.lblTotalRecord.TabIndex = 42;
            this.lblTotalRecord.Text = "Total Records: ";
            this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toggleResetButton
            // 
            activeStateCollection1.Text = "Recent Format";
            this.toggleResetButton.ActiveState = activeStateCollection1;
            this.toggleResetButton.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.toggleResetButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toggleResetButton.ForeColor = System.Drawing.Color.Black;
            inactiveStateCollection1.Text = "Default Format";
            this.toggleResetButton.InactiveState = inactiveStateCollection1;
            this.toggleResetButton.Location = new System.Drawing.Point(1097, 475);
            this.toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            this.toggleResetButton.Name = "toggleResetButton";
            this.toggleResetButton.Size = new System.Drawing.Size(135, 32);
            this.toggleResetButton.Slider = sliderCollection1;
            this.toggleResetButton.TabIndex = 7;
            this.toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
            this.toggleResetButton.ToggleStateChanged += new Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventHandler(this.toggleResetButton_ToggleStateChanged);
            // 
            // salesSpreadsheetRibbon
            // 
            this.salesSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.salesSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            this.salesSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.salesSpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.salesSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Metro;
            this.salesSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            this.salesSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.salesSpreadsheetRibbon.MenuButtonText = "FILE";
            this.salesSpreadsheetRibbon.MenuButtonWidth = 60;
            this.salesSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.salesSpreadsheetRibbon.Name = "salesSpreadsheetRibbon";
            // 
            // 
            // 
            this.salesSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.salesSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.salesSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            this.salesSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Managed;
            this.salesSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.salesSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            this.salesSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2016;
            this.salesSpreadsheetRibbon.ShowMinimizeButton = false;
            this.salesSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            this.salesSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            this.salesSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            this.salesSpreadsheetRibbon.Spreadsheet = this.salesSpreadSheet;
            // 
            // 
            // 
            this.salesSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            this.salesSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            this.salesSpreadsheetRibbon.TabIndex = 44;
            this.salesSpreadsheetRibbon.Text = "Sales.xlsx";
            this.salesSpreadsheetRibbon.ThemeName = "Default";
            this.salesSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.salesSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(110, 33);
            this.cbRunTimeChecks.Checked = true;
            this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(344, 475);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(110, 33);
            this.cbRunTimeChecks.TabIndex = 1;
            this.cbRunTimeChecks.Text = "Runtime Checks";
            this.cbRunTimeChecks.CheckStateChanged += new System.EventHandler(this.cbRunTimeChecks_CheckStateChanged);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Flat;
            this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Tube;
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
            this.progressBar.Location = new System.Drawing.Point(9, 447);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Custom;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1223, 22);
            this.progressBar.TabIndex = 102;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center_Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Both;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // tsiLoadFailedEntries
            // 
            this.tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
            this.tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
            this.tsiLoadFailedEntries.Text = "Load Failed Entries";
            // 
            // btnShowValidationErrors
            // 
            this.btnShowValidationErrors.AccessibleName = "Button";
            this.btnShowValidationErrors.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnShowValidationErrors.Location = new System.Drawing.Point(821, 475);
            this.btnShowValidationErrors.Name = "btnShowValidationErrors";
            this.btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            this.btnShowValidationErrors.TabIndex = 107;
            this.btnShowValidationErrors.Text = "Show Val. Errors";
            this.btnShowValidationErrors.Click += new System.EventHandler(this.btnShowValidationErrors_Click);
            // 
            // tsiSetPlaceOfSupplyFromGSTIN
            // 
            this.tsiSetPlaceOfSupplyFromGSTIN.Name = "tsiSetPlaceOfSupplyFromGSTIN";
            this.tsiSetPlaceOfSupplyFromGSTIN.Size = new System.Drawing.Size(23, 23);
            this.tsiSetPlaceOfSupplyFromGSTIN.Text = "Set Place Of Supply From GSTIN";
            // 
            // SalesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Pink;
            this.ClientSize = new System.Drawing.Size(1244, 511);
            this.Controls.Add(this.btnShowValidationErrors);
            this.Controls.Add(this.splitRoundOffButton);
            this.Controls.Add(this.splitGenericActoions);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.cbRunTimeChecks);
            this.Controls.Add(this.salesSpreadsheetRibbon);
            this.Controls.Add(this.toggleResetButton);
            this.Controls.Add(this.lblTotalAmount);
            this.Controls.Add(this.lblTotalRecord);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.salesSpreadSheet);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SalesForm";
            this.Text = "SalesForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SalesForm_FormClosing);
            this.Load += new System.EventHandler(this.SalesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.salesSpreadsheetRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);

        }

        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
