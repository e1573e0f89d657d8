namespace JaldeTix
{
    public partial class PurchaseWithInventoryWithBatchForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchaseWithInventoryWithBatchForm));
            splitRoundOffButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRoundOff = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiNoRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            splitGenericActoions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRefreshLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiSetSupplierDetailFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiSetSupplierNameFromAlias = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiSetInventoryNameFromAliasName = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            purchaseWithInventoryWithBatchSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            lblTotalRecord = new System.Windows.Forms.Label();
            lblTotalAmount = new System.Windows.Forms.Label();
            toolstripRecentItem = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            toolstripBaseItem = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            purchaseWithInventoryWithBatchSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            tsiSetPlaceOfSupplyFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            ((System.ComponentModel.ISupportInitialize)toggleResetButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)purchaseWithInventoryWithBatchSpreadsheetRibbon).BeginInit();
            ((System.ComponentModel.ISupportInitialize)progressBar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbRunTimeChecks).BeginInit();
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
            splitRoundOffButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Bottom;
            splitRoundOffButton.ForeColor = System.Drawing.Color.Black;
            splitRoundOffButton.Location = new System.Drawing.Point(695, 476);
            splitRoundOffButton.MinimumSize = new System.Drawing.Size(75, 23);
            splitRoundOffButton.Name = "splitRoundOffButton";
            splitRoundOffButton.Renderer = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer
            {
                SplitButton = splitRoundOffButton
            };
            splitRoundOffButton.ShowDropDownOnButtonClick = true;
            splitRoundOffButton.Size = new System.Drawing.Size(129, 33);
            splitRoundOffButton.TabIndex = 1;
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
            splitGenericActoions.DropDownItems.Add(tsiSetSupplierDetailFromGSTIN);
            splitGenericActoions.DropDownItems.Add(tsiSetSupplierNameFromAlias);
            splitGenericActoions.DropDownItems.Add(tsiSetInventoryNameFromAliasName);
            splitGenericActoions.DropDownItems.Add(tsiSetPlaceOfSupplyFromGSTIN);
            splitGenericActoions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Bottom;
            splitGenericActoions.ForeColor = System.Drawing.Color.Black;
            splitGenericActoions.Location = new System.Drawing.Point(462, 476);
            splitGenericActoions.MinimumSize = new System.Drawing.Size(75, 23);
            splitGenericActoions.Name = "splitGenericActoions";
            splitGenericActoions.Renderer = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer
            {
                SplitButton = splitGenericActoions
            };
            splitGenericActoions.ShowDropDownOnButtonClick = true;
            splitGenericActoions.Size = new System.Drawing.Size(227, 33);
            splitGenericActoions.TabIndex = 107;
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
            // tsiSetSupplierDetailFromGSTIN
            // 
            tsiSetSupplierDetailFromGSTIN.Name = "tsiSetSupplierDetailFromGSTIN";
            tsiSetSupplierDetailFromGSTIN.Size = new System.Drawing.Size(23, 23);
            tsiSetSupplierDetailFromGSTIN.Text = "Set Supplier Detail From GSTIN";
            // 
            // tsiSetSupplierNameFromAlias
            // 
            tsiSetSupplierNameFromAlias.Name = "tsiSetSupplierNameFromAlias";
            tsiSetSupplierNameFromAlias.Size = new System.Drawing.Size(23, 23);
            tsiSetSupplierNameFromAlias.Text = "Set Supplier Name From Alias Name";
            // 
            // tsiSetInventoryNameFromAliasName
            // 
            tsiSetInventoryNameFromAliasName.Name = "tsiSetInventoryNameFromAliasName";
            tsiSetInventoryNameFromAliasName.Size = new System.Drawing.Size(23, 23);
            tsiSetInventoryNameFromAliasName.Text = "Set Inventory Name From Alias Name";
            // 
            // purchaseWithInventoryWithBatchSpreadSheet
            // 
            purchaseWithInventoryWithBatchSpreadSheet.AllowCellContextMenu = true;
            purchaseWithInventoryWithBatchSpreadSheet.AllowDrop = true;
            purchaseWithInventoryWithBatchSpreadSheet.AllowExtendRowColumnCount = true;
            purchaseWithInventoryWithBatchSpreadSheet.AllowFiltering = true;
            purchaseWithInventoryWithBatchSpreadSheet.AllowFormulaRangeSelection = true;
            purchaseWithInventoryWithBatchSpreadSheet.AllowTabItemContextMenu = true;
            purchaseWithInventoryWithBatchSpreadSheet.AllowZooming = true;
            purchaseWithInventoryWithBatchSpreadSheet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            purchaseWithInventoryWithBatchSpreadSheet.BaseThemeName = "";
            purchaseWithInventoryWithBatchSpreadSheet.CopyPaste = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste
            {
                AllowPasteOptionPopup = true,
                DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste
            };
            purchaseWithInventoryWithBatchSpreadSheet.DefaultColumnCount = 101;
            purchaseWithInventoryWithBatchSpreadSheet.DefaultRowCount = 1001;
            purchaseWithInventoryWithBatchSpreadSheet.DisplayAlerts = true;
            purchaseWithInventoryWithBatchSpreadSheet.FileName = "Book6";
            purchaseWithInventoryWithBatchSpreadSheet.FormulaBarVisibility = true;
            purchaseWithInventoryWithBatchSpreadSheet.FormulaRangeSelectionController = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController
            {
                AllowMouseSelection = true,
                AllowSelectionOnEditing = true
            };
            purchaseWithInventoryWithBatchSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            purchaseWithInventoryWithBatchSpreadSheet.Location = new System.Drawing.Point(0, 156);
            purchaseWithInventoryWithBatchSpreadSheet.Name = "purchaseWithInventoryWithBatchSpreadSheet";
            purchaseWithInventoryWithBatchSpreadSheet.SelectedTabIndex = 0;
            purchaseWithInventoryWithBatchSpreadSheet.SelectedTabItem = null;
            purchaseWithInventoryWithBatchSpreadSheet.ShowBusyIndicator = true;
            purchaseWithInventoryWithBatchSpreadSheet.Size = new System.Drawing.Size(1244, 289);
            purchaseWithInventoryWithBatchSpreadSheet.TabIndex = 32;
            purchaseWithInventoryWithBatchSpreadSheet.TabItemContextMenu = null;
            purchaseWithInventoryWithBatchSpreadSheet.ThemeName = "Default";
            purchaseWithInventoryWithBatchSpreadSheet.WorkbookLoaded += purchaseWithInventoryWithBatchSpreadSheet_WorkbookLoaded;

            // 
            // btnVerify
            // 
            btnVerify.AccessibleName = "Button";
            btnVerify.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnVerify.Location = new System.Drawing.Point(950, 476);
            btnVerify.Name = "btnVerify";
            btnVerify.Size = new System.Drawing.Size(77, 33);
            btnVerify.TabIndex = 5;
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
            btnUpload.Location = new System.Drawing.Point(1033, 476);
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
            btnUpload.TabIndex = 6;
            btnUpload.Text = "Upload";
            btnUpload.UseVisualStyleBackColor = false;
            btnUpload.Click += btnUpload_Click;
            // 
            // lblTotalRecord
            // 
            lblTotalRecord.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            lblTotalRecord.Location = new System.Drawing.Point(9, 476);
            lblTotalRecord.Name = "lblTotalRecord";
            lblTotalRecord.Size = new System.Drawing.Size(101, 32);
            lblTotalRecord.TabIndex = 38;
            lblTotalRecord.Text = "Total Records: ";
            lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalAmount
            // 
            lblTotalAmount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblTotalAmount.BackColor = System.Drawing.Color.WhiteSmoke;
            lblTotalAmount.Location = new System.Drawing.Point(116, 476);
            lblTotalAmount.Name = "lblTotalAmount";
            lblTotalAmount.Size = new System.Drawing.Size(173, 32);
            lblTotalAmount.TabIndex = 39;
            lblTotalAmount.Text = "Total Amont: ";
            lblTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolstripRecentItem
            // 
            toolstripRecentItem.AutoSize = false;
            toolstripRecentItem.Name = "toolstripRecentItem";
            toolstripRecentItem.Size = new System.Drawing.Size(135, 23);
            toolstripRecentItem.Text = "Recent";
            // 
            // toolstripBaseItem
            // 
            toolstripBaseItem.AutoSize = false;
            toolstripBaseItem.Name = "toolstripBaseItem";
            toolstripBaseItem.Size = new System.Drawing.Size(135, 23);
            toolstripBaseItem.Text = "Base";
            // 
            // toggleResetButton
            // 
            toggleResetButton.ActiveState = new Syncfusion.Windows.Forms.Tools.ActiveStateCollection
            {
                Text = "Recent Format"
            };
            toggleResetButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            toggleResetButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            toggleResetButton.ForeColor = System.Drawing.Color.Black;
            toggleResetButton.InactiveState = new Syncfusion.Windows.Forms.Tools.InactiveStateCollection
            {
                Text = "Default Format"
            };
            toggleResetButton.Location = new System.Drawing.Point(1107, 476);
            toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            toggleResetButton.Name = "toggleResetButton";
            toggleResetButton.Size = new System.Drawing.Size(135, 33);
            toggleResetButton.Slider = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            toggleResetButton.TabIndex = 7;
            toggleResetButton.ThemeStyle.BorderThickness = 0;
            toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
            toggleResetButton.ToggleStateChanged += toggleResetButton_ToggleStateChanged;
            // 
            // purchaseWithInventoryWithBatchSpreadsheetRibbon
            // 
            purchaseWithInventoryWithBatchSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            purchaseWithInventoryWithBatchSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            purchaseWithInventoryWithBatchSpreadsheetRibbon.HideMenuButtonToolTip = true;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Metro;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            purchaseWithInventoryWithBatchSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            purchaseWithInventoryWithBatchSpreadsheetRibbon.MenuButtonText = "FILE";
            purchaseWithInventoryWithBatchSpreadsheetRibbon.MenuButtonWidth = 60;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(43, 87, 154);
            purchaseWithInventoryWithBatchSpreadsheetRibbon.Name = "purchaseWithInventoryWithBatchSpreadsheetRibbon";
            purchaseWithInventoryWithBatchSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Silver;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            purchaseWithInventoryWithBatchSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            purchaseWithInventoryWithBatchSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2013;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.ShowMinimizeButton = false;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            purchaseWithInventoryWithBatchSpreadsheetRibbon.Spreadsheet = purchaseWithInventoryWithBatchSpreadSheet;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            purchaseWithInventoryWithBatchSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            purchaseWithInventoryWithBatchSpreadsheetRibbon.TabIndex = 40;
            purchaseWithInventoryWithBatchSpreadsheetRibbon.Text = "PurchaseWithInventory.xlsx";
            purchaseWithInventoryWithBatchSpreadsheetRibbon.ThemeName = "Default";
            purchaseWithInventoryWithBatchSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(68, 68, 68);
            purchaseWithInventoryWithBatchSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            // 
            // progressBar
            // 
            progressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Segments;
            progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.SystemPaint;
            progressBar.BackMultipleColors = new System.Drawing.Color[] { System.Drawing.Color.Red };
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
            progressBar.Location = new System.Drawing.Point(12, 448);
            progressBar.MultipleColors = new System.Drawing.Color[] { System.Drawing.Color.Empty };
            progressBar.Name = "progressBar";
            progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.WaitingColorsGradient;
            progressBar.SegmentWidth = 12;
            progressBar.Size = new System.Drawing.Size(1230, 22);
            progressBar.TabIndex = 44;
            progressBar.Text = "progressBarAdv1";
            progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            progressBar.TextShadow = false;
            progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Both;
            progressBar.ThemeName = "Office2016White";
            progressBar.Value = 100;
            progressBar.WaitingGradientWidth = 400;
            progressBar.ValueChanged += progressBar_ValueChanged;
            // 
            // cbRunTimeChecks
            // 
            cbRunTimeChecks.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            cbRunTimeChecks.Checked = true;
            cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            cbRunTimeChecks.Location = new System.Drawing.Point(341, 476);
            cbRunTimeChecks.Name = "cbRunTimeChecks";
            cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            cbRunTimeChecks.TabIndex = 45;
            cbRunTimeChecks.Text = "Runtime Checks";
            cbRunTimeChecks.CheckStateChanged += cbRunTimeChecks_CheckStateChanged;
            // 
            // btnShowValidationErrors
            // 
            btnShowValidationErrors.AccessibleName = "Button";
            btnShowValidationErrors.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnShowValidationErrors.Location = new System.Drawing.Point(830, 476);
            btnShowValidationErrors.Name = "btnShowValidationErrors";
            btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            btnShowValidationErrors.TabIndex = 150;
            btnShowValidationErrors.Text = "Show Val. Errors";
            btnShowValidationErrors.Click += btnShowValidationErrors_Click;
            // 
            // tsiSetPlaceOfSupplyFromGSTIN
            // 
            tsiSetPlaceOfSupplyFromGSTIN.Name = "tsiSetPlaceOfSupplyFromGSTIN";
            tsiSetPlaceOfSupplyFromGSTIN.Size = new System.Drawing.Size(23, 23);
            tsiSetPlaceOfSupplyFromGSTIN.Text = "Set Place Of Supply From GSTIN";
            // 
            // PurchaseWithInventoryWithBatchForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Linen;
            ClientSize = new System.Drawing.Size(1244, 511);
            Controls.Add(btnShowValidationErrors);
            Controls.Add(splitGenericActoions);
            Controls.Add(cbRunTimeChecks);
            Controls.Add(progressBar);
            Controls.Add(purchaseWithInventoryWithBatchSpreadsheetRibbon);
            Controls.Add(splitRoundOffButton);
            Controls.Add(toggleResetButton);
            Controls.Add(lblTotalAmount);
            Controls.Add(lblTotalRecord);
            Controls.Add(btnVerify);
            Controls.Add(btnUpload);
            Controls.Add(purchaseWithInventoryWithBatchSpreadSheet);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "PurchaseWithInventoryWithBatchForm";
            Text = "PurchaseWithInventoryForm";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            FormClosing += PurchaseWithInventoryForm_FormClosing;
            Load += PurchaseWithInventoryForm_Load;
            ((System.ComponentModel.ISupportInitialize)toggleResetButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)purchaseWithInventoryWithBatchSpreadsheetRibbon).EndInit();
            ((System.ComponentModel.ISupportInitialize)progressBar).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbRunTimeChecks).EndInit();
            ResumeLayout(false);
        }
    }
}
