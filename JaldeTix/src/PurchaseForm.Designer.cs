namespace JaldeTix
{
    public partial class PurchaseForm : System.Windows.Forms.Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchaseForm));
            splitRoundOffButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRoundOff = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiNoRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            splitGenericActoions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            tsiLoadFailEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRefreshLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiSetSupplierDetailFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiSetSupplierNameFromAlias = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            purchaseSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            lblTotalAmount = new System.Windows.Forms.Label();
            lblTotalRecord = new System.Windows.Forms.Label();
            toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            purchaseSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            tsiSetPlaceOfSupplyFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            ((System.ComponentModel.ISupportInitialize)(toggleResetButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(purchaseSpreadsheetRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(progressBar)).BeginInit();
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
            splitRoundOffButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Right;
            splitRoundOffButton.ForeColor = System.Drawing.Color.Black;
            splitRoundOffButton.Location = new System.Drawing.Point(695, 474);
            splitRoundOffButton.MinimumSize = new System.Drawing.Size(75, 23);
            splitRoundOffButton.Name = "splitRoundOffButton";
            splitButtonRenderer1.SplitButton = splitRoundOffButton;
            splitRoundOffButton.Renderer = splitButtonRenderer1;
            splitRoundOffButton.ShowDropDownOnButtonClick = true;
            splitRoundOffButton.Size = new System.Drawing.Size(129, 33);
            splitRoundOffButton.TabIndex = 2;
            splitRoundOffButton.Text = "No Rounding";
            splitRoundOffButton.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(splitRoundOffButton_DropDowItemClicked);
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
            splitGenericActoions.DropDownItems.Add(tsiLoadFailEntries);
            splitGenericActoions.DropDownItems.Add(tsiRefreshLedgers);
            splitGenericActoions.DropDownItems.Add(tsiSetSupplierDetailFromGSTIN);
            splitGenericActoions.DropDownItems.Add(tsiSetSupplierNameFromAlias);
            splitGenericActoions.DropDownItems.Add(tsiSetPlaceOfSupplyFromGSTIN);
            splitGenericActoions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Right;
            splitGenericActoions.ForeColor = System.Drawing.Color.Black;
            splitGenericActoions.Location = new System.Drawing.Point(462, 474);
            splitGenericActoions.MinimumSize = new System.Drawing.Size(75, 23);
            splitGenericActoions.Name = "splitGenericActoions";
            splitButtonRenderer2.SplitButton = splitGenericActoions;
            splitGenericActoions.Renderer = splitButtonRenderer2;
            splitGenericActoions.ShowDropDownOnButtonClick = true;
            splitGenericActoions.Size = new System.Drawing.Size(227, 33);
            splitGenericActoions.TabIndex = 106;
            splitGenericActoions.Text = "Load Failed Entries";
            splitGenericActoions.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(splitGenericActoions_DropDowItemClicked);
            // 
            // tsiLoadFailEntries
            // 
            tsiLoadFailEntries.Name = "tsiLoadFailEntries";
            tsiLoadFailEntries.Size = new System.Drawing.Size(23, 23);
            tsiLoadFailEntries.Text = "Load Failed Entries";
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
            // purchaseSpreadSheet
            // 
            purchaseSpreadSheet.AllowCellContextMenu = true;
            purchaseSpreadSheet.AllowDrop = true;
            purchaseSpreadSheet.AllowExtendRowColumnCount = true;
            purchaseSpreadSheet.AllowFiltering = true;
            purchaseSpreadSheet.AllowFormulaRangeSelection = true;
            purchaseSpreadSheet.AllowTabItemContextMenu = true;
            purchaseSpreadSheet.AllowZooming = true;
            purchaseSpreadSheet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            purchaseSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            purchaseSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            purchaseSpreadSheet.DefaultColumnCount = 101;
            purchaseSpreadSheet.DefaultRowCount = 1001;
            purchaseSpreadSheet.DisplayAlerts = true;
            purchaseSpreadSheet.FileName = "Book5";
            purchaseSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            purchaseSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            purchaseSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            purchaseSpreadSheet.Location = new System.Drawing.Point(1, 156);
            purchaseSpreadSheet.Name = "purchaseSpreadSheet";
            purchaseSpreadSheet.SelectedTabIndex = 0;
            purchaseSpreadSheet.SelectedTabItem = null;
            purchaseSpreadSheet.ShowBusyIndicator = true;
            purchaseSpreadSheet.Size = new System.Drawing.Size(1244, 289);
            purchaseSpreadSheet.TabIndex = 100;
            purchaseSpreadSheet.TabItemContextMenu = null;
            purchaseSpreadSheet.ThemeName = "Default";
            purchaseSpreadSheet.WorkbookLoaded += purchaseSpreadSheet_WorkbookLoaded;
            // 
            // btnVerify
            // 
            btnVerify.AccessibleName = "Button";
            btnVerify.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnVerify.Location = new System.Drawing.Point(950, 474);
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
            btnUpload.Location = new System.Drawing.Point(1033, 474);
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
            // lblTotalAmount
            // 
            lblTotalAmount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblTotalAmount.BackColor = System.Drawing.Color.WhiteSmoke;
            lblTotalAmount.Location = new System.Drawing.Point(116, 475);
            lblTotalAmount.Name = "lblTotalAmount";
            lblTotalAmount.Size = new System.Drawing.Size(222, 32);
            lblTotalAmount.TabIndex = 41;
            lblTotalAmount.Text = "Total Amont: ";
            lblTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalRecord
            // 
            lblTotalRecord.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            lblTotalRecord.Location = new System.Drawing.Point(9, 474);
            lblTotalRecord.Name = "lblTotalRecord";
            lblTotalRecord.Size = new System.Drawing.Size(101, 33);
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
            toggleResetButton.Location = new System.Drawing.Point(1107, 474);
            toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            toggleResetButton.Name = "toggleResetButton";
            toggleResetButton.Size = new System.Drawing.Size(135, 33);
            sliderCollection1.InactiveBackColor = System.Drawing.Color.FromArgb(150, 150, 150);
            sliderCollection1.InactiveHoverColor = System.Drawing.Color.FromArgb(94, 94, 94);
            toggleResetButton.Slider = sliderCollection1;
            toggleResetButton.TabIndex = 7;
            toggleResetButton.ThemeName = "Default";
            toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
            toggleResetButton.ToggleStateChanged += toggleResetButton_ToggleStateChanged;
            // 
            // purchaseSpreadsheetRibbon
            // 
            purchaseSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            purchaseSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            purchaseSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            purchaseSpreadsheetRibbon.HideMenuButtonToolTip = true;
            purchaseSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Metro;
            purchaseSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            purchaseSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            purchaseSpreadsheetRibbon.MenuButtonText = "FILE";
            purchaseSpreadsheetRibbon.MenuButtonWidth = 60;
            purchaseSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(43, 87, 154);
            purchaseSpreadsheetRibbon.Name = "purchaseSpreadsheetRibbon";
            purchaseSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Office2016Colorful;
            // 
            // purchaseSpreadsheetRibbon.OfficeMenu
            // 
            purchaseSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            purchaseSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            purchaseSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            purchaseSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            purchaseSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            purchaseSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Metro;
            purchaseSpreadsheetRibbon.ShowMinimizeButton = false;
            purchaseSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            purchaseSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            purchaseSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            purchaseSpreadsheetRibbon.Spreadsheet = purchaseSpreadSheet;
            purchaseSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            purchaseSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            purchaseSpreadsheetRibbon.TabIndex = 0;
            purchaseSpreadsheetRibbon.Text = "Purchase.xlsx";
            purchaseSpreadsheetRibbon.ThemeName = "Default";
            purchaseSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(68, 68, 68);
            purchaseSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // cbRunTimeChecks
            // 
            cbRunTimeChecks.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            cbRunTimeChecks.Checked = true;
            cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            cbRunTimeChecks.Location = new System.Drawing.Point(341, 474);
            cbRunTimeChecks.Name = "cbRunTimeChecks";
            cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            cbRunTimeChecks.TabIndex = 1;
            cbRunTimeChecks.Text = "Runtime Checks";
            cbRunTimeChecks.CheckStateChanged += cbRunTimeChecks_CheckStateChanged;
            // 
            // progressBar
            // 
            progressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Office2010;
            progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Cake;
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
            progressBar.Location = new System.Drawing.Point(9, 449);
            progressBar.MultipleColors = new System.Drawing.Color[] { System.Drawing.Color.Empty };
            progressBar.Name = "progressBar";
            progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Horizontal;
            progressBar.SegmentWidth = 12;
            progressBar.Size = new System.Drawing.Size(1230, 22);
            progressBar.TabIndex = 101;
            progressBar.Text = "progressBarAdv1";
            progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            progressBar.TextShadow = false;
            progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.XoverY;
            progressBar.ThemeName = "Office2016White";
            progressBar.Value = 100;
            progressBar.WaitingGradientWidth = 400;
            progressBar.ValueChanged += progressBar_ValueChanged;
            // 
            // tsiLoadFailedEntries
            // 
            tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
            tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
            tsiLoadFailedEntries.Text = "Load Failed Entries";
            // 
            // btnShowValidationErrors
            // 
            btnShowValidationErrors.AccessibleName = "Button";
            btnShowValidationErrors.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnShowValidationErrors.Location = new System.Drawing.Point(830, 474);
            btnShowValidationErrors.Name = "btnShowValidationErrors";
            btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            btnShowValidationErrors.TabIndex = 108;
            btnShowValidationErrors.Text = "Show Val. Errors";
            btnShowValidationErrors.Click += btnShowValidationErrors_Click;
            // 
            // tsiSetPlaceOfSupplyFromGSTIN
            // 
            tsiSetPlaceOfSupplyFromGSTIN.Name = "tsiSetPlaceOfSupplyFromGSTIN";
            tsiSetPlaceOfSupplyFromGSTIN.Size = new System.Drawing.Size(23, 23);
            tsiSetPlaceOfSupplyFromGSTIN.Text = "Set Place Of Supply From GSTIN";
            // 
            // PurchaseForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.MistyRose;
            ClientSize = new System.Drawing.Size(1244, 511);
            Controls.Add(btnShowValidationErrors);
            Controls.Add(splitGenericActoions);
            Controls.Add(progressBar);
            Controls.Add(cbRunTimeChecks);
            Controls.Add(purchaseSpreadsheetRibbon);
            Controls.Add(splitRoundOffButton);
            Controls.Add(toggleResetButton);
            Controls.Add(lblTotalAmount);
            Controls.Add(lblTotalRecord);
            Controls.Add(btnVerify);
            Controls.Add(btnUpload);
            Controls.Add(purchaseSpreadSheet);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "PurchaseForm";
            Text = "PurchaseForm";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            FormClosing += PurchaseForm_FormClosing;
            Load += PurchaseForm_Load;
            ((System.ComponentModel.ISupportInitialize)(toggleResetButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(purchaseSpreadsheetRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(progressBar)).EndInit();
            ResumeLayout(false);
        }
    }
}
