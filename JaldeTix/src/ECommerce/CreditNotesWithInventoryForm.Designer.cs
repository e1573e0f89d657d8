namespace JaldeTix.ECommerce
{
    partial class CreditNotesWithInventoryForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer1 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer2 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Tools.SliderCollection sliderCollection1 = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreditNotesWithInventoryForm));
            this.splitRoundOffButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundOff = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiNoRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.splitGenericActoions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRefreshLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetCustomerDetailFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetCustomerNameFromAlias = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.creditNotesSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.creditNotesWithInventorySpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.lblTotalAmount = new System.Windows.Forms.Label();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            this.tsiSetPlaceOfSupplyFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            ((System.ComponentModel.ISupportInitialize)(this.creditNotesSpreadsheetRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).BeginInit();
            this.SuspendLayout();
            // 
            // splitRoundOffButton
            // 
            this.splitRoundOffButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitRoundOffButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.splitRoundOffButton.BeforeTouchSize = new System.Drawing.Size(129, 33);
            this.splitRoundOffButton.DropDownItems.AddRange(new Syncfusion.Windows.Forms.Tools.toolstripitem[] {
            this.tsiRoundUp,
            this.tsiRoundDown,
            this.tsiRoundOff,
            this.tsiNoRounding});
            this.splitRoundOffButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Bottom;
            this.splitRoundOffButton.ForeColor = System.Drawing.Color.Black;
            this.splitRoundOffButton.Location = new System.Drawing.Point(685, 475);
            this.splitRoundOffButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitRoundOffButton.Name = "splitRoundOffButton";
            splitButtonRenderer1.SplitButton = this.splitRoundOffButton;
            this.splitRoundOffButton.Renderer = splitButtonRenderer1;
            this.splitRoundOffButton.ShowDropDownOnButtonClick = true;
            this.splitRoundOffButton.Size = new System.Drawing.Size(129, 33);
            this.splitRoundOffButton.TabIndex = 122;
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
            // splitGenericActoions
            // 
            this.splitGenericActoions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitGenericActoions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.splitGenericActoions.BeforeTouchSize = new System.Drawing.Size(227, 33);
            this.splitGenericActoions.DropDownItems.AddRange(new Syncfusion.Windows.Forms.Tools.toolstripitem[] {
            this.tsiLoadFailedEntries,
            this.tsiRefreshLedgers,
            this.tsiSetCustomerDetailFromGSTIN,
            this.tsiSetCustomerNameFromAlias,
            this.tsiSetPlaceOfSupplyFromGSTIN});
            this.splitGenericActoions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Bottom;
            this.splitGenericActoions.ForeColor = System.Drawing.Color.Black;
            this.splitGenericActoions.Location = new System.Drawing.Point(452, 475);
            this.splitGenericActoions.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitGenericActoions.Name = "splitGenericActoions";
            splitButtonRenderer2.SplitButton = this.splitGenericActoions;
            this.splitGenericActoions.Renderer = splitButtonRenderer2;
            this.splitGenericActoions.ShowDropDownOnButtonClick = true;
            this.splitGenericActoions.Size = new System.Drawing.Size(227, 33);
            this.splitGenericActoions.TabIndex = 126;
            this.splitGenericActoions.Text = "Load Failed Entries";
            this.splitGenericActoions.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.splitGenericActoions_DropDowItemClicked);
            // 
            // tsiLoadFailedEntries
            // 
            this.tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
            this.tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
            this.tsiLoadFailedEntries.Text = "Load Failed Entries";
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
            // tsiSetCustomerNameFromAlias
            // 
            this.tsiSetCustomerNameFromAlias.Name = "tsiSetCustomerNameFromAlias";
            this.tsiSetCustomerNameFromAlias.Size = new System.Drawing.Size(23, 23);
            this.tsiSetCustomerNameFromAlias.Text = "Set Customer Name From Alias Name";
            // 
            // 
            // 
            // creditNotesSpreadsheetRibbon
            // 
            this.creditNotesSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F);
            this.creditNotesSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            this.creditNotesSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.creditNotesSpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.creditNotesSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Metro;
            this.creditNotesSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            this.creditNotesSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F);
            this.creditNotesSpreadsheetRibbon.MenuButtonText = "FILE";
            this.creditNotesSpreadsheetRibbon.MenuButtonWidth = 60;
            this.creditNotesSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.creditNotesSpreadsheetRibbon.Name = "creditNotesSpreadsheetRibbon";
            this.creditNotesSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Silver;
            // 
            // 
            // 
            this.creditNotesSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.creditNotesSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.creditNotesSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            this.creditNotesSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.creditNotesSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            this.creditNotesSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2010;
            this.creditNotesSpreadsheetRibbon.ShowMinimizeButton = false;
            this.creditNotesSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            this.creditNotesSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            this.creditNotesSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            this.creditNotesSpreadsheetRibbon.Spreadsheet = this.creditNotesWithInventorySpreadSheet;
            this.creditNotesSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            this.creditNotesSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            this.creditNotesSpreadsheetRibbon.TabIndex = 116;
            this.creditNotesSpreadsheetRibbon.Text = "CreditNotesWithInventory.xlsx";
            this.creditNotesSpreadsheetRibbon.ThemeName = "Default";
            this.creditNotesSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.creditNotesSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F);
            // 
            // creditNotesWithInventorySpreadSheet
            // 
            this.creditNotesWithInventorySpreadSheet.AllowCellContextMenu = true;
            this.creditNotesWithInventorySpreadSheet.AllowDrop = true;
            this.creditNotesWithInventorySpreadSheet.AllowExtendRowColumnCount = true;
            this.creditNotesWithInventorySpreadSheet.AllowFiltering = true;
            this.creditNotesWithInventorySpreadSheet.AllowFormulaRangeSelection = true;
            this.creditNotesWithInventorySpreadSheet.AllowTabItemContextMenu = true;
            this.creditNotesWithInventorySpreadSheet.AllowZooming = true;
            this.creditNotesWithInventorySpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.creditNotesWithInventorySpreadSheet.BaseThemeName = "";
            this.creditNotesWithInventorySpreadSheet.CopyPaste = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste()
            {
                AllowPasteOptionPopup = true,
                DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste
            };
            this.creditNotesWithInventorySpreadSheet.DefaultColumnCount = 100;
            this.creditNotesWithInventorySpreadSheet.DefaultRowCount = 1001;
            this.creditNotesWithInventorySpreadSheet.DisplayAlerts = true;
            this.creditNotesWithInventorySpreadSheet.FileName = "Book13";
            this.creditNotesWithInventorySpreadSheet.FormulaBarVisibility = true;
            this.creditNotesWithInventorySpreadSheet.FormulaRangeSelectionController = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController()
            {
                AllowMouseSelection = true,
                AllowSelectionOnEditing = true
            };
            this.creditNotesWithInventorySpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.creditNotesWithInventorySpreadSheet.Location = new System.Drawing.Point(0, 161);
            this.creditNotesWithInventorySpreadSheet.Name = "creditNotesWithInventorySpreadSheet";
            this.creditNotesWithInventorySpreadSheet.SelectedTabIndex = 0;
            this.creditNotesWithInventorySpreadSheet.SelectedTabItem = null;
            this.creditNotesWithInventorySpreadSheet.ShowBusyIndicator = true;
            this.creditNotesWithInventorySpreadSheet.Size = new System.Drawing.Size(1244, 280);
            this.creditNotesWithInventorySpreadSheet.TabIndex = 117;
            this.creditNotesWithInventorySpreadSheet.TabItemContextMenu = null;
            this.creditNotesWithInventorySpreadSheet.ThemeName = "Default";
            this.creditNotesWithInventorySpreadSheet.WorkbookLoaded += creditNotesWithInventorySpreadSheet_WorkbookLoaded;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Office2016Colorful;
            this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Custom;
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
            this.progressBar.ForegroundImage = ((System.Drawing.Image)(null));
            this.progressBar.ForeSegments = false;
            this.progressBar.Location = new System.Drawing.Point(6, 447);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.WaitingGradient;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1226, 22);
            this.progressBar.TabIndex = 118;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Text;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // lblTotalAmount
            // 
            this.lblTotalAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalAmount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalAmount.Location = new System.Drawing.Point(114, 475);
            this.lblTotalAmount.Name = "lblTotalAmount";
            this.lblTotalAmount.Size = new System.Drawing.Size(173, 32);
            this.lblTotalAmount.TabIndex = 120;
            this.lblTotalAmount.Text = "Total Amont: ";
            this.lblTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalRecord.Location = new System.Drawing.Point(7, 475);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(101, 32);
            this.lblTotalRecord.TabIndex = 119;
            this.lblTotalRecord.Text = "Total Records: ";
            this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.Checked = true;
            this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(331, 475);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.TabIndex = 121;
            this.cbRunTimeChecks.Text = "Runtime Checks";
            this.cbRunTimeChecks.CheckStateChanged += new System.EventHandler(this.cbRunTimeChecks_CheckStateChanged);
            // 
            // toggleResetButton
            // 
            this.toggleResetButton.ActiveState.Text = "Recent Format";
            this.toggleResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.toggleResetButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toggleResetButton.ForeColor = System.Drawing.Color.Black;
            this.toggleResetButton.InactiveState.Text = "Default Format";
            this.toggleResetButton.Location = new System.Drawing.Point(1097, 475);
            this.toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            this.toggleResetButton.Name = "toggleResetButton";
            this.toggleResetButton.Size = new System.Drawing.Size(135, 33);
            this.toggleResetButton.Slider = sliderCollection1;
            this.toggleResetButton.TabIndex = 125;
            this.toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Inactive;
            this.toggleResetButton.ToggleStateChanged += new Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventHandler(this.toggleResetButton_ToggleStateChanged);
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnVerify.Location = new System.Drawing.Point(940, 475);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(77, 33);
            this.btnVerify.TabIndex = 123;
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
            this.btnUpload.Location = new System.Drawing.Point(1023, 475);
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
            this.btnUpload.TabIndex = 124;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnShowValidationErrors
            // 
            this.btnShowValidationErrors.AccessibleName = "Button";
            this.btnShowValidationErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnShowValidationErrors.Location = new System.Drawing.Point(820, 475);
            this.btnShowValidationErrors.Name = "btnShowValidationErrors";
            this.btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            this.btnShowValidationErrors.TabIndex = 127;
            this.btnShowValidationErrors.Text = "Show Val. Errors";
            this.btnShowValidationErrors.Click += new System.EventHandler(this.btnShowValidationErrors_Click);
            // 
            // tsiSetPlaceOfSupplyFromGSTIN
            // 
            this.tsiSetPlaceOfSupplyFromGSTIN.Name = "tsiSetPlaceOfSupplyFromGSTIN";
            this.tsiSetPlaceOfSupplyFromGSTIN.Size = new System.Drawing.Size(23, 23);
            this.tsiSetPlaceOfSupplyFromGSTIN.Text = "Set Place Of Supply From GSTIN";
            // 
            // CreditNotesWithInventoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Thistle;
            this.ClientSize = new System.Drawing.Size(1244, 511);
            this.Controls.Add(this.btnShowValidationErrors);
            this.Controls.Add(this.splitGenericActoions);
            this.Controls.Add(this.cbRunTimeChecks);
            this.Controls.Add(this.splitRoundOffButton);
            this.Controls.Add(this.toggleResetButton);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.lblTotalAmount);
            this.Controls.Add(this.lblTotalRecord);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.creditNotesWithInventorySpreadSheet);
            this.Controls.Add(this.creditNotesSpreadsheetRibbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreditNotesWithInventoryForm";
            this.Text = "CreditNotesWithInventoryForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.CreditNotesWithInventoryForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.creditNotesSpreadsheetRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
