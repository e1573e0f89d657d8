namespace JaldeTix
{
    partial class MasterDataInventoryImportForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer1 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            Syncfusion.Windows.Forms.Tools.ActiveStateCollection activeStateCollection1 = new Syncfusion.Windows.Forms.Tools.ActiveStateCollection();
            Syncfusion.Windows.Forms.Tools.InactiveStateCollection inactiveStateCollection1 = new Syncfusion.Windows.Forms.Tools.InactiveStateCollection();
            Syncfusion.Windows.Forms.Tools.SliderCollection sliderCollection1 = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MasterDataInventoryImportForm));
            this.splitGenericActoions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.masterDataInventorySpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.masterDataInventorySpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            ((System.ComponentModel.ISupportInitialize)(this.masterDataInventorySpreadsheetRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // splitGenericActoions
            // 
            this.splitGenericActoions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitGenericActoions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.splitGenericActoions.BeforeTouchSize = new System.Drawing.Size(227, 33);
            this.splitGenericActoions.DropDownItems.Add(this.tsiLoadFailedEntries);
            this.splitGenericActoions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Top;
            this.splitGenericActoions.ForeColor = System.Drawing.Color.Black;
            this.splitGenericActoions.Location = new System.Drawing.Point(393, 476);
            this.splitGenericActoions.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitGenericActoions.Name = "splitGenericActoions";
            splitButtonRenderer1.SplitButton = this.splitGenericActoions;
            this.splitGenericActoions.Renderer = splitButtonRenderer1;
            this.splitGenericActoions.ShowDropDownOnButtonClick = true;
            this.splitGenericActoions.Size = new System.Drawing.Size(227, 33);
            this.splitGenericActoions.TabIndex = 125;
            this.splitGenericActoions.Text = "Load Failed Entries";
            this.splitGenericActoions.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.splitGenericActoions_DropDowItemClicked);
            // 
            // tsiLoadFailedEntries
            // 
            this.tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
            this.tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
            this.tsiLoadFailedEntries.Text = "Load Failed Entries";
            // 
            // masterDataInventorySpreadsheetRibbon
            // 
            this.masterDataInventorySpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.masterDataInventorySpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            this.masterDataInventorySpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.masterDataInventorySpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.masterDataInventorySpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Office2016;
            this.masterDataInventorySpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            this.masterDataInventorySpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.masterDataInventorySpreadsheetRibbon.MenuButtonText = "FILE";
            this.masterDataInventorySpreadsheetRibbon.MenuButtonWidth = 60;
            this.masterDataInventorySpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.masterDataInventorySpreadsheetRibbon.Name = "masterDataInventorySpreadsheetRibbon";
            this.masterDataInventorySpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Silver;
            // 
            // masterDataInventorySpreadsheetRibbon.OfficeMenu
            // 
            this.masterDataInventorySpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.masterDataInventorySpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.masterDataInventorySpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            this.masterDataInventorySpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.masterDataInventorySpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            this.masterDataInventorySpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2013;
            this.masterDataInventorySpreadsheetRibbon.ShowMinimizeButton = false;
            this.masterDataInventorySpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            this.masterDataInventorySpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            this.masterDataInventorySpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            this.masterDataInventorySpreadsheetRibbon.Spreadsheet = this.masterDataInventorySpreadSheet;
            this.masterDataInventorySpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            this.masterDataInventorySpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            this.masterDataInventorySpreadsheetRibbon.TabIndex = 103;
            this.masterDataInventorySpreadsheetRibbon.Text = "MasterDataInventoryImportSheet.xlsx";
            this.masterDataInventorySpreadsheetRibbon.ThemeName = "Default";
            this.masterDataInventorySpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.masterDataInventorySpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // masterDataInventorySpreadSheet
            // 
            this.masterDataInventorySpreadSheet.AllowCellContextMenu = true;
            this.masterDataInventorySpreadSheet.AllowDrop = true;
            this.masterDataInventorySpreadSheet.AllowExtendRowColumnCount = true;
            this.masterDataInventorySpreadSheet.AllowFiltering = true;
            this.masterDataInventorySpreadSheet.AllowFormulaRangeSelection = true;
            this.masterDataInventorySpreadSheet.AllowTabItemContextMenu = true;
            this.masterDataInventorySpreadSheet.AllowZooming = true;
            this.masterDataInventorySpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.masterDataInventorySpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            this.masterDataInventorySpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.masterDataInventorySpreadSheet.DefaultColumnCount = 101;
            this.masterDataInventorySpreadSheet.DefaultRowCount = 1001;
            this.masterDataInventorySpreadSheet.DisplayAlerts = true;
            this.masterDataInventorySpreadSheet.FileName = "Book21";
            this.masterDataInventorySpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.masterDataInventorySpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.masterDataInventorySpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.masterDataInventorySpreadSheet.Location = new System.Drawing.Point(0, 157);
            this.masterDataInventorySpreadSheet.Name = "masterDataInventorySpreadSheet";
            this.masterDataInventorySpreadSheet.SelectedTabIndex = 0;
            this.masterDataInventorySpreadSheet.SelectedTabItem = null;
            this.masterDataInventorySpreadSheet.ShowBusyIndicator = true;
            this.masterDataInventorySpreadSheet.Size = new System.Drawing.Size(1244, 289);
            this.masterDataInventorySpreadSheet.TabIndex = 104;
            this.masterDataInventorySpreadSheet.TabItemContextMenu = null;
            this.masterDataInventorySpreadSheet.ThemeName = "Default";
            this.masterDataInventorySpreadSheet.WorkbookLoaded += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventHandler(this.masterDataInventorySpreadSheet_WorkbookLoaded);
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.Checked = true;
            this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(626, 476);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.TabIndex = 124;
            this.cbRunTimeChecks.Text = "Runtime Checks";
            this.cbRunTimeChecks.CheckStateChanged += new System.EventHandler(this.cbRunTimeChecks_CheckStateChanged);
            // 
            // toggleResetButton
            // 
            activeStateCollection1.Text = "Recent Format";
            this.toggleResetButton.ActiveState = activeStateCollection1;
            this.toggleResetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.toggleResetButton.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.toggleResetButton.ForeColor = System.Drawing.Color.Black;
            inactiveStateCollection1.Text = "Default Format";
            this.toggleResetButton.InactiveState = inactiveStateCollection1;
            this.toggleResetButton.Location = new System.Drawing.Point(1109, 476);
            this.toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            this.toggleResetButton.Name = "toggleResetButton";
            this.toggleResetButton.Size = new System.Drawing.Size(135, 33);
            sliderCollection1.InactiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            sliderCollection1.InactiveHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(94)))), ((int)(((byte)(94)))));
            this.toggleResetButton.Slider = sliderCollection1;
            this.toggleResetButton.TabIndex = 123;
            this.toggleResetButton.ThemeName = "Default";
            this.toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
            this.toggleResetButton.ToggleStateChanged += new Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventHandler(this.toggleResetButton_ToggleStateChanged);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.VerticalGradient;
            this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Office2016White;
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
            this.progressBar.Location = new System.Drawing.Point(2, 450);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016White;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1242, 22);
            this.progressBar.TabIndex = 122;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalRecord.Location = new System.Drawing.Point(5, 476);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(101, 33);
            this.lblTotalRecord.TabIndex = 121;
            this.lblTotalRecord.Text = "Total Records: ";
            this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnVerify.Location = new System.Drawing.Point(867, 476);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(115, 33);
            this.btnVerify.TabIndex = 119;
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
            this.btnUpload.Location = new System.Drawing.Point(988, 476);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(115, 33);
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
            this.btnUpload.TabIndex = 120;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnShowValidationErrors
            // 
            this.btnShowValidationErrors.AccessibleName = "Button";
            this.btnShowValidationErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnShowValidationErrors.Location = new System.Drawing.Point(747, 476);
            this.btnShowValidationErrors.Name = "btnShowValidationErrors";
            this.btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            this.btnShowValidationErrors.TabIndex = 126;
            this.btnShowValidationErrors.Text = "Show Val. Errors";
            this.btnShowValidationErrors.Click += new System.EventHandler(this.btnShowValidationErrors_Click);
            // 
            // MasterDataInventoryImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightYellow;
            this.ClientSize = new System.Drawing.Size(1244, 511);
            this.Controls.Add(this.btnShowValidationErrors);
            this.Controls.Add(this.splitGenericActoions);
            this.Controls.Add(this.cbRunTimeChecks);
            this.Controls.Add(this.toggleResetButton);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblTotalRecord);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.masterDataInventorySpreadsheetRibbon);
            this.Controls.Add(this.masterDataInventorySpreadSheet);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MasterDataInventoryImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MasterDataInventoryImportForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MasterDataInventoryImportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.masterDataInventorySpreadsheetRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);

        }

        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon masterDataInventorySpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet masterDataInventorySpreadSheet;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitGenericActoions;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private System.Windows.Forms.Label lblTotalRecord;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
    }
}
