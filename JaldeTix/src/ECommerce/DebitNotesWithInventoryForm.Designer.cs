namespace JaldeTix.ECommerce
{
    partial class DebitNotesWithInventoryForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer1 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer2 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Tools.SliderCollection sliderCollection1 = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebitNotesWithInventoryForm));
            this.splitRoundOffButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiNormalRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiNoRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.splitGenericActoions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRefreshLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetSupplierDetailFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetSupplierNameFromAlias = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetInventoryNameFromAliasName = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.debitNotesSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.debitNotesWithInventorySpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.lblTotalAmount = new System.Windows.Forms.Label();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            this.tsiSetPlaceOfSupplyFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            ((System.ComponentModel.ISupportInitialize)(this.debitNotesSpreadsheetRibbon)).BeginInit();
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
            this.tsiNormalRounding,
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
            // tsiNormalRounding
            // 
            this.tsiNormalRounding.Name = "tsiNormalRounding";
            this.tsiNormalRounding.Size = new System.Drawing.Size(23, 23);
            this.tsiNormalRounding.Text = "Normal Rounding";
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
            this.tsiSetSupplierDetailFromGSTIN,
            this.tsiSetSupplierNameFromAlias,
            this.tsiSetInventoryNameFromAliasName,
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
            // tsiSetSupplierDetailFromGSTIN
            // 
            this.tsiSetSupplierDetailFromGSTIN.Name = "tsiSetSupplierDetailFromGSTIN";
            this.tsiSetSupplierDetailFromGSTIN.Size = new System.Drawing.Size(23, 23);
            this.tsiSetSupplierDetailFromGSTIN.Text = "Set Supplier Detail From GSTIN";
            // 
            // tsiSetSupplierNameFromAlias
            // 
            this.tsiSetSupplierNameFromAlias.Name = "tsiSetSupplierNameFromAlias";
            this.tsiSetSupplierNameFromAlias.Size = new System.Drawing.Size(23, 23);
            this.tsiSetSupplierNameFromAlias.Text = "Set Supplier Name From Alias Name";
            // 
            // tsiSetInventoryNameFromAliasName
            // 
            this.tsiSetInventoryNameFromAliasName.Name = "tsiSetInventoryNameFromAliasName";
            this.tsiSetInventoryNameFromAliasName.Size = new System.Drawing.Size(23, 23);
            this.tsiSetInventoryNameFromAliasName.Text = "Set Inventory Name From Alias Name";
            // 
            // debitNotesSpreadsheetRibbon
            // 
            this.debitNotesSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F);
            this.debitNotesSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            this.debitNotesSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.debitNotesSpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.debitNotesSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Metro;
            this.debitNotesSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            this.debitNotesSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F);
            this.debitNotesSpreadsheetRibbon.MenuButtonText = "FILE";
            this.debitNotesSpreadsheetRibbon.MenuButtonWidth = 60;
            this.debitNotesSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.debitNotesSpreadsheetRibbon.Name = "debitNotesSpreadsheetRibbon";
            this.debitNotesSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Silver;
            // 
            // 
            // 
            this.debitNotesSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.debitNotesSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.debitNotesSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            this.debitNotesSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.debitNotesSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            this.debitNotesSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2010;
            this.debitNotesSpreadsheetRibbon.ShowMinimizeButton = false;
            this.debitNotesSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            this.debitNotesSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            this.debitNotesSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            this.debitNotesSpreadsheetRibbon.Spreadsheet = this.debitNotesWithInventorySpreadSheet;
            this.debitNotesSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            this.debitNotesSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            this.debitNotesSpreadsheetRibbon.TabIndex = 116;
            this.debitNotesSpreadsheetRibbon.Text = "DebitNotesWithInventory.xlsx";
            this.debitNotesSpreadsheetRibbon.ThemeName = "Default";
            this.debitNotesSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.debitNotesSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F);
            // 
            // debitNotesWithInventorySpreadSheet
            // 
            this.debitNotesWithInventorySpreadSheet.AllowCellContextMenu = true;
            this.debitNotesWithInventorySpreadSheet.AllowDrop = true;
            this.debitNotesWithInventorySpreadSheet.AllowExtendRowColumnCount = true;
            this.debitNotesWithInventorySpreadSheet.AllowFiltering = true;
            this.debitNotesWithInventorySpreadSheet.AllowFormulaRangeSelection = true;
            this.debitNotesWithInventorySpreadSheet.AllowTabItemContextMenu = true;
            this.debitNotesWithInventorySpreadSheet.AllowZooming = true;
            this.debitNotesWithInventorySpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.debitNotesWithInventorySpreadSheet.BaseThemeName = "";
            this.debitNotesWithInventorySpreadSheet.CopyPaste = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste()
            {
                AllowPasteOptionPopup = true,
                DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste
            };
            this.debitNotesWithInventorySpreadSheet.DefaultColumnCount = 100;
            this.debitNotesWithInventorySpreadSheet.DefaultRowCount = 1001;
            this.debitNotesWithInventorySpreadSheet.DisplayAlerts = true;
            this.debitNotesWithInventorySpreadSheet.FileName = "Book13";
            this.debitNotesWithInventorySpreadSheet.FormulaBarVisibility = true;
            this.debitNotesWithInventorySpreadSheet.FormulaRangeSelectionController = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController()
            {
                AllowMouseSelection = true,
                AllowSelectionOnEditing = true
            };
            this.debitNotesWithInventorySpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.debitNotesWithInventorySpreadSheet.Location = new System.Drawing.Point(0, 161);
            this.debitNotesWithInventorySpreadSheet.Name = "debitNotesWithInventorySpreadSheet";
            this.debitNotesWithInventorySpreadSheet.SelectedTabIndex = 0;
            this.debitNotesWithInventorySpreadSheet.SelectedTabItem = null;
            this.debitNotesWithInventorySpreadSheet.ShowBusyIndicator = true;
            this.debitNotesWithInventorySpreadSheet.Size = new System.Drawing.Size(1244, 280);
            this.debitNotesWithInventorySpreadSheet.TabIndex = 117;
            this.debitNotesWithInventorySpreadSheet.TabItemContextMenu = null;
            this.debitNotesWithInventorySpreadSheet.ThemeName = "Default";
            this.debitNotesWithInventorySpreadSheet.WorkbookLoaded += debitNotesWithInventorySpreadSheet_WorkbookLoaded;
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
            // DebitNotesWithInventoryForm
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
            this.Controls.Add(this.debitNotesWithInventorySpreadSheet);
            this.Controls.Add(this.debitNotesSpreadsheetRibbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DebitNotesWithInventoryForm";
            this.Text = "DebitNotesWithInventoryForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.DebitNotesWithInventoryForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.debitNotesSpreadsheetRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
