namespace JaldeTix
{
    partial class JournalByColumnForm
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
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            Syncfusion.Windows.Forms.Tools.ActiveStateCollection activeStateCollection1 = new Syncfusion.Windows.Forms.Tools.ActiveStateCollection();
            Syncfusion.Windows.Forms.Tools.InactiveStateCollection inactiveStateCollection1 = new Syncfusion.Windows.Forms.Tools.InactiveStateCollection();
            Syncfusion.Windows.Forms.Tools.SliderCollection sliderCollection1 = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalByColumnForm));
            this.journalSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.journalByColumnSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.btnLoadFailedEntries = new Syncfusion.WinForms.Controls.SfButton();
            this.btnRefreshLedgers = new Syncfusion.WinForms.Controls.SfButton();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            ((System.ComponentModel.ISupportInitialize)(this.journalByColumnSpreadsheetRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // journalSpreadSheet
            // 
            this.journalSpreadSheet.AllowCellContextMenu = true;
            this.journalSpreadSheet.AllowDrop = true;
            this.journalSpreadSheet.AllowExtendRowColumnCount = true;
            this.journalSpreadSheet.AllowFiltering = true;
            this.journalSpreadSheet.AllowFormulaRangeSelection = true;
            this.journalSpreadSheet.AllowTabItemContextMenu = true;
            this.journalSpreadSheet.AllowZooming = true;
            this.journalSpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.journalSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            this.journalSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.journalSpreadSheet.DefaultColumnCount = 100;
            this.journalSpreadSheet.DefaultRowCount = 1001;
            this.journalSpreadSheet.DisplayAlerts = true;
            this.journalSpreadSheet.FileName = "Book14";
            this.journalSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.journalSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.journalSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.journalSpreadSheet.Location = new System.Drawing.Point(0, 161);
            this.journalSpreadSheet.Name = "journalSpreadSheet";
            this.journalSpreadSheet.SelectedTabIndex = 0;
            this.journalSpreadSheet.SelectedTabItem = null;
            this.journalSpreadSheet.ShowBusyIndicator = true;
            this.journalSpreadSheet.Size = new System.Drawing.Size(1244, 280);
            this.journalSpreadSheet.TabIndex = 119;
            this.journalSpreadSheet.TabItemContextMenu = null;
            this.journalSpreadSheet.ThemeName = "Default";
            this.journalSpreadSheet.WorkbookLoaded += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventHandler(this.journalSpreadSheet_WorkbookLoaded);
            // 
            // journalByColumnSpreadsheetRibbon
            // 
            this.journalByColumnSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.journalByColumnSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            this.journalByColumnSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.journalByColumnSpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.journalByColumnSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Metro;
            this.journalByColumnSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            this.journalByColumnSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.journalByColumnSpreadsheetRibbon.MenuButtonText = "FILE";
            this.journalByColumnSpreadsheetRibbon.MenuButtonWidth = 60;
            this.journalByColumnSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.journalByColumnSpreadsheetRibbon.Name = "journalByColumnSpreadsheetRibbon";
            this.journalByColumnSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Managed;
            // 
            // journalByColumnSpreadsheetRibbon.OfficeMenu
            // 
            this.journalByColumnSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.journalByColumnSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.journalByColumnSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            this.journalByColumnSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.journalByColumnSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            this.journalByColumnSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2013;
            this.journalByColumnSpreadsheetRibbon.ShowMinimizeButton = false;
            this.journalByColumnSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            this.journalByColumnSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            this.journalByColumnSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            this.journalByColumnSpreadsheetRibbon.Spreadsheet = this.journalSpreadSheet;
            this.journalByColumnSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            this.journalByColumnSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            this.journalByColumnSpreadsheetRibbon.TabIndex = 118;
            this.journalByColumnSpreadsheetRibbon.Text = "JournalByColumn.xlsx";
            this.journalByColumnSpreadsheetRibbon.ThemeName = "Default";
            this.journalByColumnSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.journalByColumnSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // btnLoadFailedEntries
            // 
            this.btnLoadFailedEntries.AccessibleName = "Button";
            this.btnLoadFailedEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoadFailedEntries.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoadFailedEntries.Location = new System.Drawing.Point(422, 474);
            this.btnLoadFailedEntries.Name = "btnLoadFailedEntries";
            this.btnLoadFailedEntries.Size = new System.Drawing.Size(115, 33);
            this.btnLoadFailedEntries.TabIndex = 137;
            this.btnLoadFailedEntries.Text = "Load Failed Entries";
            this.btnLoadFailedEntries.Click += new System.EventHandler(this.btnLoadFailedEntries_Click);
            // 
            // btnRefreshLedgers
            // 
            this.btnRefreshLedgers.AccessibleName = "Button";
            this.btnRefreshLedgers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshLedgers.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnRefreshLedgers.Location = new System.Drawing.Point(543, 475);
            this.btnRefreshLedgers.Name = "btnRefreshLedgers";
            this.btnRefreshLedgers.Size = new System.Drawing.Size(115, 33);
            this.btnRefreshLedgers.TabIndex = 136;
            this.btnRefreshLedgers.Text = "Refresh Ledgers";
            this.btnRefreshLedgers.Click += new System.EventHandler(this.btnRefreshLedgers_Click);
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.Checked = true;
            this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(664, 475);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.TabIndex = 131;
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
            this.toggleResetButton.Location = new System.Drawing.Point(1097, 475);
            this.toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            this.toggleResetButton.Name = "toggleResetButton";
            this.toggleResetButton.Size = new System.Drawing.Size(135, 33);
            this.toggleResetButton.Slider = sliderCollection1;
            this.toggleResetButton.TabIndex = 135;
            this.toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
            this.toggleResetButton.ToggleStateChanged += new Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventHandler(this.toggleResetButton_ToggleStateChanged);
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnVerify.Location = new System.Drawing.Point(905, 475);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(90, 33);
            this.btnVerify.TabIndex = 133;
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
            this.btnUpload.Location = new System.Drawing.Point(1001, 475);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(90, 33);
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
            this.btnUpload.TabIndex = 134;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalRecord.Location = new System.Drawing.Point(7, 472);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(101, 32);
            this.lblTotalRecord.TabIndex = 129;
            this.lblTotalRecord.Text = "Total Records: ";
            this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.progressBar.Location = new System.Drawing.Point(6, 447);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016White;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1226, 22);
            this.progressBar.TabIndex = 128;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // btnShowValidationErrors
            // 
            this.btnShowValidationErrors.AccessibleName = "Button";
            this.btnShowValidationErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnShowValidationErrors.Location = new System.Drawing.Point(785, 475);
            this.btnShowValidationErrors.Name = "btnShowValidationErrors";
            this.btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            this.btnShowValidationErrors.TabIndex = 149;
            this.btnShowValidationErrors.Text = "Show Val. Errors";
            this.btnShowValidationErrors.Click += new System.EventHandler(this.btnShowValidationErrors_Click);
            // 
            // JournalByColumnForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(1244, 511);
            this.Controls.Add(this.btnShowValidationErrors);
            this.Controls.Add(this.btnLoadFailedEntries);
            this.Controls.Add(this.btnRefreshLedgers);
            this.Controls.Add(this.cbRunTimeChecks);
            this.Controls.Add(this.toggleResetButton);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.lblTotalRecord);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.journalSpreadSheet);
            this.Controls.Add(this.journalByColumnSpreadsheetRibbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "JournalByColumnForm";
            this.Text = "Journal (By Column)";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.JournalByColumnForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.journalByColumnSpreadsheetRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);

        }

        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet journalSpreadSheet;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon journalByColumnSpreadsheetRibbon;
        private Syncfusion.WinForms.Controls.SfButton btnLoadFailedEntries;
        private Syncfusion.WinForms.Controls.SfButton btnRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private System.Windows.Forms.Label lblTotalRecord;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
    }
}
