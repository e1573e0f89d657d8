namespace JaldeTix.Tally.GSTR1.Json
{
    partial class Gstr1JsonSalesForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Gstr1JsonSalesForm));
            this.splitRoundOffButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundOff = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiNoRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.sbGenericActions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiHighlightTotalDifference = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRefreshLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetCustomerDetailFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.salesSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.salesSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            this.lblTotalAmount = new System.Windows.Forms.Label();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.salesSpreadsheetRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).BeginInit();
            this.SuspendLayout();
            // 
            // splitRoundOffButton
            // 
            this.splitRoundOffButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitRoundOffButton.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.splitRoundOffButton.BeforeTouchSize = new System.Drawing.Size(129, 33);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundUp);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundDown);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundOff);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiNoRounding);
            this.splitRoundOffButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.BottomLeft;
            this.splitRoundOffButton.ForeColor = System.Drawing.Color.Black;
            this.splitRoundOffButton.Location = new System.Drawing.Point(695, 476);
            this.splitRoundOffButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitRoundOffButton.Name = "splitRoundOffButton";
            splitButtonRenderer1.SplitButton = this.splitRoundOffButton;
            this.splitRoundOffButton.Renderer = splitButtonRenderer1;
            this.splitRoundOffButton.ShowDropDownOnButtonClick = true;
            this.splitRoundOffButton.Size = new System.Drawing.Size(129, 33);
            this.splitRoundOffButton.TabIndex = 108;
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
            // tsiNoRounding
            // 
            this.tsiNoRounding.Name = "tsiNoRounding";
            this.tsiNoRounding.Size = new System.Drawing.Size(23, 23);
            this.tsiNoRounding.Text = "No Rounding";
            // 
            // sbGenericActions
            // 
            this.sbGenericActions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sbGenericActions.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.sbGenericActions.BeforeTouchSize = new System.Drawing.Size(227, 33);
            this.sbGenericActions.DropDownItems.Add(this.tsiLoadFailedEntries);
            this.sbGenericActions.DropDownItems.Add(this.tsiHighlightTotalDifference);
            this.sbGenericActions.DropDownItems.Add(this.tsiRefreshLedgers);
            this.sbGenericActions.DropDownItems.Add(this.tsiSetCustomerDetailFromGSTIN);
            this.sbGenericActions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.BottomLeft;
            this.sbGenericActions.ForeColor = System.Drawing.Color.Black;
            this.sbGenericActions.Location = new System.Drawing.Point(462, 476);
            this.sbGenericActions.MinimumSize = new System.Drawing.Size(75, 23);
            this.sbGenericActions.Name = "sbGenericActions";
            splitButtonRenderer2.SplitButton = this.sbGenericActions;
            this.sbGenericActions.Renderer = splitButtonRenderer2;
            this.sbGenericActions.ShowDropDownOnButtonClick = true;
            this.sbGenericActions.Size = new System.Drawing.Size(227, 33);
            this.sbGenericActions.TabIndex = 117;
            this.sbGenericActions.Text = "Highlight Total Difference";
            this.sbGenericActions.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.sbGenericActions_DropDowItemClicked);
            // 
            // tsiLoadFailedEntries
            // 
            this.tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
            this.tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
            this.tsiLoadFailedEntries.Text = "Load Failed Entries";
            // 
            // tsiHighlightTotalDifference
            // 
            this.tsiHighlightTotalDifference.Name = "tsiHighlightTotalDifference";
            this.tsiHighlightTotalDifference.Size = new System.Drawing.Size(23, 23);
            this.tsiHighlightTotalDifference.Text = "Highlight Total Difference";
            // 
            // tsiRefreshLedgers
            // 
            this.tsiRefreshLedgers.Name = "tsiRefreshLedgers";
            this.tsiRefreshLedgers.Size = new System.Drawing.Size(23, 23);
            this.tsiRefreshLedgers.Text = "Refresh Ledgers";
            // 
            // tsiSetCustomerDetailFromGSTIN
            // 
            this.tsiSetCustomerDetailFromGSTIN.Name = "tsiSetCustomerDetailFromGSTIN";
            this.tsiSetCustomerDetailFromGSTIN.Size = new System.Drawing.Size(23, 23);
            this.tsiSetCustomerDetailFromGSTIN.Text = "Set Customer Detail From GSTIN";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Gradient;
            this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Solid;
            this.progressBar.BackMultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Red};
            this.progressBar.BackSegments = false;
            this.progressBar.BackTubeStartColor = System.Drawing.Color.White;
            this.progressBar.BorderColor = System.Drawing.Color.LightGray;
            this.progressBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBar.CustomText = "";
            this.progressBar.CustomWaitingRender = false;
            this.progressBar.FontColor = System.Drawing.Color.Blue;
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.progressBar.ForegroundImage = null;
            this.progressBar.ForeSegments = false;
            this.progressBar.Location = new System.Drawing.Point(9, 451);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.FadedLTR;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1230, 22);
            this.progressBar.TabIndex = 115;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Percentage;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.Checked = true;
            this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(341, 476);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.TabIndex = 107;
            this.cbRunTimeChecks.Text = "Runtime Checks";
            this.cbRunTimeChecks.CheckStateChanged += new System.EventHandler(this.cbRunTimeChecks_CheckStateChanged);
            // 
            // salesSpreadsheetRibbon
            // 
            this.salesSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.salesSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            this.salesSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.salesSpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.salesSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Style3;
            this.salesSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            this.salesSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.salesSpreadsheetRibbon.MenuButtonText = "FILE";
            this.salesSpreadsheetRibbon.MenuButtonWidth = 60;
            this.salesSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(43, 87, 154);
            this.salesSpreadsheetRibbon.Name = "salesSpreadsheetRibbon";
            this.salesSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Black;
            // 
            // 
            // 
            this.salesSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.salesSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.salesSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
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
            this.salesSpreadsheetRibbon.TabIndex = 106;
            this.salesSpreadsheetRibbon.Text = "Sales.xlsx";
            this.salesSpreadsheetRibbon.ThemeName = "Default";
            this.salesSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.salesSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.salesSpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.salesSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.AllCells;
            this.salesSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.salesSpreadSheet.DefaultColumnCount = 101;
            this.salesSpreadSheet.DefaultRowCount = 1001;
            this.salesSpreadSheet.DisplayAlerts = true;
            this.salesSpreadSheet.FileName = "Book3";
            this.salesSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.salesSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.salesSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.salesSpreadSheet.Location = new System.Drawing.Point(1, 158);
            this.salesSpreadSheet.Name = "salesSpreadSheet";
            this.salesSpreadSheet.SelectedTabIndex = 0;
            this.salesSpreadSheet.SelectedTabItem = null;
            this.salesSpreadSheet.ShowBusyIndicator = true;
            this.salesSpreadSheet.Size = new System.Drawing.Size(1244, 289);
            this.salesSpreadSheet.TabIndex = 114;
            this.salesSpreadSheet.TabItemContextMenu = null;
            this.salesSpreadSheet.ThemeName = "Default";
            this.salesSpreadSheet.WorkbookLoaded += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventHandler(this.salesSpreadSheet_WorkbookLoaded);
            // 
            // toggleResetButton
            // 
            this.toggleResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            activeStateCollection1.Text = "Recent Format";
            this.toggleResetButton.ActiveState = activeStateCollection1;
            this.toggleResetButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toggleResetButton.ForeColor = System.Drawing.Color.Black;
            inactiveStateCollection1.Text = "Default Format";
            this.toggleResetButton.InactiveState = inactiveStateCollection1;
            this.toggleResetButton.Location = new System.Drawing.Point(1107, 476);
            this.toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            this.toggleResetButton.Name = "toggleResetButton";
            this.toggleResetButton.Size = new System.Drawing.Size(135, 33);
            sliderCollection1.InactiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            sliderCollection1.InactiveHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(94)))), ((int)(((byte)(94)))));
            this.toggleResetButton.Slider = sliderCollection1;
            this.toggleResetButton.TabIndex = 111;
            this.toggleResetButton.ThemeName = "Default";
            this.toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
            this.toggleResetButton.ToggleStateChanged += new Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventHandler(this.toggleResetButton_ToggleStateChanged);
            // 
            // lblTotalAmount
            // 
            this.lblTotalAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalAmount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalAmount.Location = new System.Drawing.Point(116, 477);
            this.lblTotalAmount.Name = "lblTotalAmount";
            this.lblTotalAmount.Size = new System.Drawing.Size(199, 32);
            this.lblTotalAmount.TabIndex = 113;
            this.lblTotalAmount.Text = "Total Amont: ";
            this.lblTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalRecord.Location = new System.Drawing.Point(9, 476);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(101, 33);
            this.lblTotalRecord.TabIndex = 112;
            this.lblTotalRecord.Text = "Total Records: ";
            this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnVerify.Location = new System.Drawing.Point(950, 476);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(77, 33);
            this.btnVerify.TabIndex = 109;
            this.btnVerify.Text = "Verify";
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.AccessibleName = "Button";
            this.btnUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpload.BackColor = System.Drawing.Color.Green;
            this.btnUpload.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnUpload.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Location = new System.Drawing.Point(1033, 476);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(68, 33);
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
            this.btnUpload.TabIndex = 110;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnShowValidationErrors
            // 
            this.btnShowValidationErrors.AccessibleName = "Button";
            this.btnShowValidationErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnShowValidationErrors.Location = new System.Drawing.Point(830, 476);
            this.btnShowValidationErrors.Name = "btnShowValidationErrors";
            this.btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            this.btnShowValidationErrors.TabIndex = 151;
            this.btnShowValidationErrors.Text = "Show Val. Errors";
            this.btnShowValidationErrors.Click += new System.EventHandler(this.btnShowValidationErrors_Click);
            // 
            // Gstr1JsonSalesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MistyRose;
            this.ClientSize = new System.Drawing.Size(1244, 511);
            this.Controls.Add(this.btnShowValidationErrors);
            this.Controls.Add(this.sbGenericActions);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.cbRunTimeChecks);
            this.Controls.Add(this.salesSpreadsheetRibbon);
            this.Controls.Add(this.splitRoundOffButton);
            this.Controls.Add(this.toggleResetButton);
            this.Controls.Add(this.lblTotalAmount);
            this.Controls.Add(this.lblTotalRecord);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.salesSpreadSheet);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Gstr1JsonSalesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GSTR1 To Sales Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Gstr1SalesForm_FormClosing);
            this.Load += new System.EventHandler(this.Gstr1SalesForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.salesSpreadsheetRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

    }
}
