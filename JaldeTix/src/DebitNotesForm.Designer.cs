namespace JaldeTix
{
    partial class DebitNotesForm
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
            Syncfusion.Windows.Forms.Tools.ActiveStateCollection activeStateCollection1 = new Syncfusion.Windows.Forms.Tools.ActiveStateCollection();
            Syncfusion.Windows.Forms.Tools.InactiveStateCollection inactiveStateCollection1 = new Syncfusion.Windows.Forms.Tools.InactiveStateCollection();
            Syncfusion.Windows.Forms.Tools.SliderCollection sliderCollection1 = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebitNotesForm));
            splitGenericActoions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRefreshLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiSetSupplierDetailFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiSetSupplierNameFromAlias = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            splitRoundOffButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiNormalRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            tsiNoRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            lblTotalAmount = new System.Windows.Forms.Label();
            lblTotalRecord = new System.Windows.Forms.Label();
            progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            debitNotesSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            debitNotesSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            tsiSetPlaceOfSupplyFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            ((System.ComponentModel.ISupportInitialize)cbRunTimeChecks).BeginInit();
            ((System.ComponentModel.ISupportInitialize)toggleResetButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)progressBar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)debitNotesSpreadsheetRibbon).BeginInit();
            SuspendLayout();
            // 
            // splitGenericActoions
            // 
            splitGenericActoions.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            splitGenericActoions.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            splitGenericActoions.BeforeTouchSize = new System.Drawing.Size(227, 33);
            splitGenericActoions.DropDownItems.AddRange(new Syncfusion.Windows.Forms.Tools.toolstripitem[] { tsiLoadFailedEntries, tsiRefreshLedgers, tsiSetSupplierDetailFromGSTIN, tsiSetSupplierNameFromAlias, tsiSetPlaceOfSupplyFromGSTIN });
            splitGenericActoions.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Right;
            splitGenericActoions.ForeColor = System.Drawing.Color.Black;
            splitGenericActoions.Location = new System.Drawing.Point(450, 476);
            splitGenericActoions.MinimumSize = new System.Drawing.Size(75, 23);
            splitGenericActoions.Name = "splitGenericActoions";
            splitButtonRenderer1.SplitButton = splitGenericActoions;
            splitGenericActoions.Renderer = splitButtonRenderer1;
            splitGenericActoions.ShowDropDownOnButtonClick = true;
            splitGenericActoions.Size = new System.Drawing.Size(227, 33);
            splitGenericActoions.TabIndex = 137;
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
            // splitRoundOffButton
            // 
            splitRoundOffButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            splitRoundOffButton.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            splitRoundOffButton.BeforeTouchSize = new System.Drawing.Size(129, 33);
            splitRoundOffButton.DropDownItems.AddRange(new Syncfusion.Windows.Forms.Tools.toolstripitem[] { tsiRoundUp, tsiRoundDown, tsiNormalRounding, tsiNoRounding });
            splitRoundOffButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Right;
            splitRoundOffButton.ForeColor = System.Drawing.Color.Black;
            splitRoundOffButton.Location = new System.Drawing.Point(683, 476);
            splitRoundOffButton.MinimumSize = new System.Drawing.Size(75, 23);
            splitRoundOffButton.Name = "splitRoundOffButton";
            splitButtonRenderer2.SplitButton = splitRoundOffButton;
            splitRoundOffButton.Renderer = splitButtonRenderer2;
            splitRoundOffButton.ShowDropDownOnButtonClick = true;
            splitRoundOffButton.Size = new System.Drawing.Size(129, 33);
            splitRoundOffButton.TabIndex = 133;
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
            // tsiNormalRounding
            // 
            tsiNormalRounding.Name = "tsiNormalRounding";
            tsiNormalRounding.Size = new System.Drawing.Size(23, 23);
            tsiNormalRounding.Text = "Normal Rounding";
            // 
            // tsiNoRounding
            // 
            tsiNoRounding.Name = "tsiNoRounding";
            tsiNoRounding.Size = new System.Drawing.Size(23, 23);
            tsiNoRounding.Text = "No Rounding";
            // 
            // cbRunTimeChecks
            // 
            cbRunTimeChecks.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(242, 242, 242);
            cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(115, 33);
            cbRunTimeChecks.Checked = true;
            cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            cbRunTimeChecks.Location = new System.Drawing.Point(329, 476);
            cbRunTimeChecks.Name = "cbRunTimeChecks";
            cbRunTimeChecks.Size = new System.Drawing.Size(115, 33);
            cbRunTimeChecks.TabIndex = 132;
            cbRunTimeChecks.Text = "Runtime Checks";
            cbRunTimeChecks.CheckStateChanged += cbRunTimeChecks_CheckStateChanged;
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
            toggleResetButton.Location = new System.Drawing.Point(1097, 476);
            toggleResetButton.MinimumSize = new System.Drawing.Size(52, 20);
            toggleResetButton.Name = "toggleResetButton";
            toggleResetButton.Size = new System.Drawing.Size(135, 33);
            toggleResetButton.Slider = sliderCollection1;
            toggleResetButton.TabIndex = 136;
            toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Inactive;
            toggleResetButton.ToggleStateChanged += toggleResetButton_ToggleStateChanged;
            // 
            // btnVerify
            // 
            btnVerify.AccessibleName = "Button";
            btnVerify.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnVerify.Location = new System.Drawing.Point(940, 476);
            btnVerify.Name = "btnVerify";
            btnVerify.Size = new System.Drawing.Size(77, 33);
            btnVerify.TabIndex = 134;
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
            btnUpload.Location = new System.Drawing.Point(1023, 476);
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
            btnUpload.TabIndex = 135;
            btnUpload.Text = "Upload";
            btnUpload.UseVisualStyleBackColor = false;
            btnUpload.Click += btnUpload_Click;
            // 
            // lblTotalAmount
            // 
            lblTotalAmount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblTotalAmount.BackColor = System.Drawing.Color.WhiteSmoke;
            lblTotalAmount.Location = new System.Drawing.Point(114, 476);
            lblTotalAmount.Name = "lblTotalAmount";
            lblTotalAmount.Size = new System.Drawing.Size(173, 32);
            lblTotalAmount.TabIndex = 131;
            lblTotalAmount.Text = "Total Amont: ";
            lblTotalAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalRecord
            // 
            lblTotalRecord.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            lblTotalRecord.Location = new System.Drawing.Point(7, 476);
            lblTotalRecord.Name = "lblTotalRecord";
            lblTotalRecord.Size = new System.Drawing.Size(101, 32);
            lblTotalRecord.TabIndex = 130;
            lblTotalRecord.Text = "Total Records: ";
            lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar
            // 
            progressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Segments;
            progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.AroundTheBoundsWithBlocks;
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
            progressBar.Location = new System.Drawing.Point(6, 448);
            progressBar.MultipleColors = new System.Drawing.Color[] { System.Drawing.Color.Empty };
            progressBar.Name = "progressBar";
            progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.SyncfusionBlocks;
            progressBar.SegmentWidth = 12;
            progressBar.Size = new System.Drawing.Size(1226, 22);
            progressBar.TabIndex = 129;
            progressBar.Text = "progressBarAdv1";
            progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            progressBar.TextShadow = false;
            progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Percentage;
            progressBar.ThemeName = "Office2016White";
            progressBar.Value = 100;
            progressBar.WaitingGradientWidth = 400;
            progressBar.ValueChanged += progressBar_ValueChanged;
            // 
            // debitNotesSpreadSheet
            // 
            debitNotesSpreadSheet.AllowCellContextMenu = true;
            debitNotesSpreadSheet.AllowDrop = true;
            debitNotesSpreadSheet.AllowExtendRowColumnCount = true;
            debitNotesSpreadSheet.AllowFiltering = true;
            debitNotesSpreadSheet.AllowFormulaRangeSelection = true;
            debitNotesSpreadSheet.AllowTabItemContextMenu = true;
            debitNotesSpreadSheet.AllowZooming = true;
            debitNotesSpreadSheet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            debitNotesSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            debitNotesSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            debitNotesSpreadSheet.DefaultColumnCount = 100;
            debitNotesSpreadSheet.DefaultRowCount = 1001;
            debitNotesSpreadSheet.DisplayAlerts = true;
            debitNotesSpreadSheet.FileName = "Book12";
            debitNotesSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            debitNotesSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            debitNotesSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            debitNotesSpreadSheet.Location = new System.Drawing.Point(0, 162);
            debitNotesSpreadSheet.Name = "debitNotesSpreadSheet";
            debitNotesSpreadSheet.SelectedTabIndex = 0;
            debitNotesSpreadSheet.SelectedTabItem = null;
            debitNotesSpreadSheet.ShowBusyIndicator = true;
            debitNotesSpreadSheet.Size = new System.Drawing.Size(1244, 280);
            debitNotesSpreadSheet.TabIndex = 128;
            debitNotesSpreadSheet.TabItemContextMenu = null;
            debitNotesSpreadSheet.ThemeName = "Default";
            debitNotesSpreadSheet.WorkbookLoaded += debitNotesSpreadSheet_WorkbookLoaded;
            // 
            // debitNotesSpreadsheetRibbon
            // 
            debitNotesSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            debitNotesSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.Top;
            debitNotesSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            debitNotesSpreadsheetRibbon.HideMenuButtonToolTip = true;
            debitNotesSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.LOB;
            debitNotesSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            debitNotesSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            debitNotesSpreadsheetRibbon.MenuButtonText = "FILE";
            debitNotesSpreadsheetRibbon.MenuButtonWidth = 60;
            debitNotesSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(43, 87, 154);
            debitNotesSpreadsheetRibbon.Name = "debitNotesSpreadsheetRibbon";
            debitNotesSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Managed;
            debitNotesSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            debitNotesSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            debitNotesSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            debitNotesSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            debitNotesSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            debitNotesSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2013;
            debitNotesSpreadsheetRibbon.ShowMinimizeButton = false;
            debitNotesSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            debitNotesSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            debitNotesSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            debitNotesSpreadsheetRibbon.Spreadsheet = debitNotesSpreadSheet;
            debitNotesSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            debitNotesSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            debitNotesSpreadsheetRibbon.TabIndex = 127;
            debitNotesSpreadsheetRibbon.Text = "DebitNotes.xlsx";
            debitNotesSpreadsheetRibbon.ThemeName = "Default";
            debitNotesSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(68, 68, 68);
            debitNotesSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            // 
            // btnShowValidationErrors
            // 
            btnShowValidationErrors.AccessibleName = "Button";
            btnShowValidationErrors.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnShowValidationErrors.Location = new System.Drawing.Point(820, 476);
            btnShowValidationErrors.Name = "btnShowValidationErrors";
            btnShowValidationErrors.Size = new System.Drawing.Size(114, 33);
            btnShowValidationErrors.TabIndex = 138;
            btnShowValidationErrors.Text = "Show Val. Errors";
            btnShowValidationErrors.Click += btnShowValidationErrors_Click;
            // 
            // tsiSetPlaceOfSupplyFromGSTIN
            // 
            tsiSetPlaceOfSupplyFromGSTIN.Name = "tsiSetPlaceOfSupplyFromGSTIN";
            tsiSetPlaceOfSupplyFromGSTIN.Size = new System.Drawing.Size(23, 23);
            tsiSetPlaceOfSupplyFromGSTIN.Text = "Set Place Of Supply From GSTIN";
            // 
            // DebitNotesForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.LightBlue;
            ClientSize = new System.Drawing.Size(1244, 511);
            Controls.Add(btnShowValidationErrors);
            Controls.Add(splitGenericActoions);
            Controls.Add(cbRunTimeChecks);
            Controls.Add(splitRoundOffButton);
            Controls.Add(toggleResetButton);
            Controls.Add(btnVerify);
            Controls.Add(btnUpload);
            Controls.Add(lblTotalAmount);
            Controls.Add(lblTotalRecord);
            Controls.Add(progressBar);
            Controls.Add(debitNotesSpreadSheet);
            Controls.Add(debitNotesSpreadsheetRibbon);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "DebitNotesForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "DebitNotesForm";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            Load += DebitNotesForm_Load;
            ((System.ComponentModel.ISupportInitialize)cbRunTimeChecks).EndInit();
            ((System.ComponentModel.ISupportInitialize)toggleResetButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)progressBar).EndInit();
            ((System.ComponentModel.ISupportInitialize)debitNotesSpreadsheetRibbon).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
