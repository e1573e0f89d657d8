namespace JaldeTix
{
    partial class JournalWithInventoryByRowForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Tools.ActiveStateCollection activeStateCollection1 = new Syncfusion.Windows.Forms.Tools.ActiveStateCollection();
            Syncfusion.Windows.Forms.Tools.InactiveStateCollection inactiveStateCollection1 = new Syncfusion.Windows.Forms.Tools.InactiveStateCollection();
            Syncfusion.Windows.Forms.Tools.SliderCollection sliderCollection1 = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalWithInventoryByRowForm));
            this.btnLoadFailedEntries = new Syncfusion.WinForms.Controls.SfButton();
            this.btnRefreshLedgers = new Syncfusion.WinForms.Controls.SfButton();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.journalWithInventorySpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.journalWithInventorySpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            this.tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalWithInventorySpreadsheetRibbon)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLoadFailedEntries
            // 
            this.btnLoadFailedEntries.AccessibleName = "Button";
            this.btnLoadFailedEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoadFailedEntries.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoadFailedEntries.Location = new System.Drawing.Point(422, 476);
            this.btnLoadFailedEntries.Name = "btnLoadFailedEntries";
            this.btnLoadFailedEntries.Size = new System.Drawing.Size(115, 33);
            this.btnLoadFailedEntries.TabIndex = 147;
            this.btnLoadFailedEntries.Text = "Load Failed Entries";
            this.btnLoadFailedEntries.Click += new System.EventHandler(this.btnLoadFailedEntries_Click);
            // 
            // btnRefreshLedgers
            // 
            this.btnRefreshLedgers.AccessibleName = "Button";
            this.btnRefreshLedgers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshLedgers.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnRefreshLedgers.Location = new System.Drawing.Point(543, 476);
            this.btnRefreshLedgers.Name = "btnRefreshLedgers";
            this.btnRefreshLedgers.Size = new System.Drawing.Size(115, 33);
            this.btnRefreshLedgers.TabIndex = 146;
            this.btnRefreshLedgers.Text = "Refresh Ledgers";
            this.btnRefreshLedgers.Click += new System.EventHandler(this.btnRefreshLedgers_Click);
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.Checked = true;
            this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(664, 476);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            this.cbRunTimeChecks.TabIndex = 142;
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
            this.toggleResetButton.Location = new System.Drawing.Point(1097, 476);
            this.toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            this.toggleResetButton.Name = "toggleResetButton";
            this.toggleResetButton.Size = new System.Drawing.Size(135, 33);
            this.toggleResetButton.Slider = sliderCollection1;
            this.toggleResetButton.TabIndex = 145;
            this.toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
            this.toggleResetButton.ToggleStateChanged += new Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventHandler(this.toggleResetButton_ToggleStateChanged);
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnVerify.Location = new System.Drawing.Point(905, 476);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(90, 33);
            this.btnVerify.TabIndex = 143;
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
            this.btnUpload.Location = new System.Drawing.Point(1001, 476);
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
            this.btnUpload.TabIndex = 144;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalRecord.Location = new System.Drawing.Point(3, 476);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(101, 32);
            this.lblTotalRecord.TabIndex = 141;
            this.lblTotalRecord.Text = "Total Records: ";
            this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.VerticalGradient;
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
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(242, 242, 242);
            this.progressBar.ForegroundImage = null;
            this.progressBar.ForeSegments = false;
            this.progressBar.Location = new System.Drawing.Point(6, 448);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Tube;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1226, 22);
            this.progressBar.TabIndex = 140;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // journalWithInventorySpreadSheet
            // 
            this.journalWithInventorySpreadSheet.AllowCellContextMenu = true;
            this.journalWithInventorySpreadSheet.AllowDrop = true;
            this.journalWithInventorySpreadSheet.AllowExtendRowColumnCount = true;
            this.journalWithInventorySpreadSheet.AllowFiltering = true;
            this.journalWithInventorySpreadSheet.AllowFormulaRangeSelection = true;
            this.journalWithInventorySpreadSheet.AllowTabItemContextMenu = true;
            this.journalWithInventorySpreadSheet.AllowZooming = true;
            this.journalWithInventorySpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.journalWithInventorySpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.AutomaticallySelect;
            this.journalWithInventorySpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.journalWithInventorySpreadSheet.DefaultColumnCount = 100;
            this.journalWithInventorySpreadSheet.DefaultRowCount = 1001;
            this.journalWithInventorySpreadSheet.DisplayAlerts = true;
            this.journalWithInventorySpreadSheet.FileName = "Book7";
            this.journalWithInventorySpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.journalWithInventorySpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.journalWithInventorySpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.journalWithInventorySpreadSheet.Location = new System.Drawing.Point(0, 162);
            this.journalWithInventorySpreadSheet.Name = "journalWithInventorySpreadSheet";
            this.journalWithInventorySpreadSheet.SelectedTabIndex = 0;
            this.journalWithInventorySpreadSheet.SelectedTabItem = null;
            this.journalWithInventorySpreadSheet.ShowBusyIndicator = true;
            this.journalWithInventorySpreadSheet.Size = new System.Drawing.Size(1244, 280);
            this.journalWithInventorySpreadSheet.TabIndex = 139;
            this.journalWithInventorySpreadSheet.TabItemContextMenu = null;
            this.journalWithInventorySpreadSheet.ThemeName = "Default";
            this.journalWithInventorySpreadSheet.WorkbookLoaded += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventHandler(this.journalWithInventorySpreadSheet_WorkbookLoaded);
            // 
            // journalWithInventorySpreadsheetRibbon
            // 
            this.journalWithInventorySpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.journalWithInventorySpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            this.journalWithInventorySpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.journalWithInventorySpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.journalWithInventorySpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Office12;
            this.journalWithInventorySpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            this.journalWithInventorySpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.journalWithInventorySpreadsheetRibbon.MenuButtonText = "FILE";
            this.journalWithInventorySpreadsheetRibbon.MenuButtonWidth = 60;
            this.journalWithInventorySpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.journalWithInventorySpreadsheetRibbon.Name = "journalWithInventorySpreadsheetRibbon";
            this.journalWithInventorySpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Blue;
            // 
            // 
            // 
            this.journalWithInventorySpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.journalWithInventorySpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.journalWithInventorySpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            this.journalWithInventorySpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.journalWithInventorySpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            this.journalWithInventorySpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2013;
            this.journalWithInventorySpreadsheetRibbon.ShowMinimizeButton = false;
            this.journalWithInventorySpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            this.journalWithInventorySpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            this.journalWithInventorySpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            this.journalWithInventorySpreadsheetRibbon.Spreadsheet = this.journalWithInventorySpreadSheet;
            this.journalWithInventorySpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            this.journalWithInventorySpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            this.journalWithInventorySpreadsheetRibbon.TabIndex = 138;
            this.journalWithInventorySpreadsheetRibbon.Text = "JournalByRow.xlsx";
            this.journalWithInventorySpreadsheetRibbon.ThemeName = "Default";
            this.journalWithInventorySpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.journalWithInventorySpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // btnShowValidationErrors
            // 
            this.btnShowValidationErrors.AccessibleName = "Button";
            this.btnShowValidationErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnShowValidationErrors.Location = new System.Drawing.Point(785, 476);
            this.btnShowValidationErrors.Name = "btnShowValidationErrors";
            this.btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            this.btnShowValidationErrors.TabIndex = 148;
            this.btnShowValidationErrors.Text = "Show Val. Errors";
            this.btnShowValidationErrors.Click += new System.EventHandler(this.btnShowValidationErrors_Click);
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
            // JournalWithInventoryByRowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LavenderBlush;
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
            this.Controls.Add(this.journalWithInventorySpreadSheet);
            this.Controls.Add(this.journalWithInventorySpreadsheetRibbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "JournalWithInventoryByRowForm";
            this.Text = "Journal (By Row)";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.JournalWithInventoryByRowForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleResetButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalWithInventorySpreadsheetRibbon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
