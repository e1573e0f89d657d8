namespace JaldeTix
{
    partial class BankOrCashForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Tools.SplitButtonRenderer splitButtonRenderer1 = new Syncfusion.Windows.Forms.Tools.SplitButtonRenderer();
            Syncfusion.Windows.Forms.MetroColorTable metroColorTable1 = new Syncfusion.Windows.Forms.MetroColorTable();
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BankOrCashForm));
            this.splitRunTimeActionsButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiRunTimeActions = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiViewLedgerNarrationMap = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetBlankLedgerValue = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.lblBankName = new System.Windows.Forms.Label();
            this.multiColumnBankNameComboBox = new Syncfusion.Windows.Forms.Tools.MultiColumnComboBox();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.bankOrCashSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.lblOpeningBalance = new System.Windows.Forms.Label();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.lblTotalDebit = new System.Windows.Forms.Label();
            this.lblTotalCredit = new System.Windows.Forms.Label();
            this.lblClosingBalance = new System.Windows.Forms.Label();
            this.btnReset = new Syncfusion.WinForms.Controls.SfButton();
            this.bankOrCashSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.btnRefreshLedgers = new Syncfusion.WinForms.Controls.SfButton();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnBankNameComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankOrCashSpreadsheetRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // splitRunTimeActionsButton
            // 
            this.splitRunTimeActionsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.splitRunTimeActionsButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.splitRunTimeActionsButton.BeforeTouchSize = new System.Drawing.Size(180, 33);
            this.splitRunTimeActionsButton.DropDownItems.Add(this.tsiRunTimeActions);
            this.splitRunTimeActionsButton.DropDownItems.Add(this.tsiViewLedgerNarrationMap);
            this.splitRunTimeActionsButton.DropDownItems.Add(this.tsiSetBlankLedgerValue);
            this.splitRunTimeActionsButton.DropDownItems.Add(this.tsiLoadFailedEntries);
            this.splitRunTimeActionsButton.DropDownPosition = Syncfusion.Windows.Forms.Tools.Position.Top;
            this.splitRunTimeActionsButton.ForeColor = System.Drawing.Color.Black;
            this.splitRunTimeActionsButton.Location = new System.Drawing.Point(697, 452);
            this.splitRunTimeActionsButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.splitRunTimeActionsButton.Name = "splitRunTimeActionsButton";
            splitButtonRenderer1.SplitButton = this.splitRunTimeActionsButton;
            this.splitRunTimeActionsButton.Renderer = splitButtonRenderer1;
            this.splitRunTimeActionsButton.ShowDropDownOnButtonClick = true;
            this.splitRunTimeActionsButton.Size = new System.Drawing.Size(180, 33);
            this.splitRunTimeActionsButton.TabIndex = 4;
            this.splitRunTimeActionsButton.Text = "Run Time Actions";
            this.splitRunTimeActionsButton.DropDowItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.splitRunTimeActionsButton_DropDowItemClicked);
            // 
            // tsiRunTimeActions
            // 
            this.tsiRunTimeActions.Name = "tsiRunTimeActions";
            this.tsiRunTimeActions.Size = new System.Drawing.Size(23, 23);
            this.tsiRunTimeActions.Text = "Run Time Actions";
            // 
            // tsiViewLedgerNarrationMap
            // 
            this.tsiViewLedgerNarrationMap.Name = "tsiViewLedgerNarrationMap";
            this.tsiViewLedgerNarrationMap.Size = new System.Drawing.Size(23, 23);
            this.tsiViewLedgerNarrationMap.Text = "View Ledger Narration Map";
            // 
            // tsiSetBlankLedgerValue
            // 
            this.tsiSetBlankLedgerValue.Name = "tsiSetBlankLedgerValue";
            this.tsiSetBlankLedgerValue.Size = new System.Drawing.Size(23, 23);
            this.tsiSetBlankLedgerValue.Text = "Set Blank Ledger Value";
            // 
            // tsiLoadFailedEntries
            // 
            this.tsiLoadFailedEntries.Name = "tsiLoadFailedEntries";
            this.tsiLoadFailedEntries.Size = new System.Drawing.Size(23, 23);
            this.tsiLoadFailedEntries.Text = "Load Failed Entries";
            // 
            // lblBankName
            // 
            this.lblBankName.AutoSize = true;
            this.lblBankName.Location = new System.Drawing.Point(12, 15);
            this.lblBankName.Name = "lblBankName";
            this.lblBankName.Size = new System.Drawing.Size(66, 13);
            this.lblBankName.TabIndex = 13;
            this.lblBankName.Text = "Bank Name:";
            // 
            // multiColumnBankNameComboBox
            // 
            this.multiColumnBankNameComboBox.AllowFiltering = false;
            this.multiColumnBankNameComboBox.BeforeTouchSize = new System.Drawing.Size(190, 21);
            this.multiColumnBankNameComboBox.Filter = null;
            this.multiColumnBankNameComboBox.Location = new System.Drawing.Point(84, 12);
            this.multiColumnBankNameComboBox.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.multiColumnBankNameComboBox.Name = "multiColumnBankNameComboBox";
            this.multiColumnBankNameComboBox.ScrollMetroColorTable = metroColorTable1;
            this.multiColumnBankNameComboBox.Size = new System.Drawing.Size(190, 21);
            this.multiColumnBankNameComboBox.TabIndex = 1;
            this.multiColumnBankNameComboBox.SelectedIndexChanged += new System.EventHandler(this.multiColumnBankNameComboBox_SelectedIndexChanged);
            // 
            // btnUpload
            // 
            this.btnUpload.AccessibleName = "Button";
            this.btnUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpload.BackColor = System.Drawing.Color.Green;
            this.btnUpload.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnUpload.ForeColor = System.Drawing.Color.White;
            this.btnUpload.Location = new System.Drawing.Point(1004, 452);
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
            this.btnUpload.TabIndex = 6;
            this.btnUpload.Text = "Upload";
            this.btnUpload.UseVisualStyleBackColor = false;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnVerify.Location = new System.Drawing.Point(883, 452);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(115, 33);
            this.btnVerify.TabIndex = 5;
            this.btnVerify.Text = "Verify";
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // bankOrCashSpreadSheet
            // 
            this.bankOrCashSpreadSheet.AllowCellContextMenu = true;
            this.bankOrCashSpreadSheet.AllowDrop = true;
            this.bankOrCashSpreadSheet.AllowExtendRowColumnCount = true;
            this.bankOrCashSpreadSheet.AllowFiltering = true;
            this.bankOrCashSpreadSheet.AllowFormulaRangeSelection = true;
            this.bankOrCashSpreadSheet.AllowTabItemContextMenu = true;
            this.bankOrCashSpreadSheet.AllowZooming = true;
            this.bankOrCashSpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bankOrCashSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            this.bankOrCashSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.bankOrCashSpreadSheet.DefaultColumnCount = 101;
            this.bankOrCashSpreadSheet.DefaultRowCount = 1001;
            this.bankOrCashSpreadSheet.DisplayAlerts = true;
            this.bankOrCashSpreadSheet.FileName = "Book3";
            this.bankOrCashSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.bankOrCashSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.bankOrCashSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.bankOrCashSpreadSheet.Location = new System.Drawing.Point(0, 200);
            this.bankOrCashSpreadSheet.Name = "bankOrCashSpreadSheet";
            this.bankOrCashSpreadSheet.SelectedTabIndex = 0;
            this.bankOrCashSpreadSheet.SelectedTabItem = null;
            this.bankOrCashSpreadSheet.ShowBusyIndicator = true;
            this.bankOrCashSpreadSheet.Size = new System.Drawing.Size(1244, 221);
            this.bankOrCashSpreadSheet.TabIndex = 2;
            this.bankOrCashSpreadSheet.TabItemContextMenu = null;
            this.bankOrCashSpreadSheet.ThemeName = "Default";
            this.bankOrCashSpreadSheet.WorkbookLoaded += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventHandler(this.bankOrCashSpreadSheet_WorkbookLoaded);
            // 
            // lblOpeningBalance
            // 
            this.lblOpeningBalance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblOpeningBalance.Location = new System.Drawing.Point(290, 5);
            this.lblOpeningBalance.Name = "lblOpeningBalance";
            this.lblOpeningBalance.Size = new System.Drawing.Size(200, 32);
            this.lblOpeningBalance.TabIndex = 41;
            this.lblOpeningBalance.Text = "Opening Balance:";
            this.lblOpeningBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTotalRecord.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalRecord.Location = new System.Drawing.Point(12, 455);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(137, 32);
            this.lblTotalRecord.TabIndex = 40;
            this.lblTotalRecord.Text = "Total Records: ";
            this.lblTotalRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalDebit
            // 
            this.lblTotalDebit.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalDebit.Location = new System.Drawing.Point(496, 5);
            this.lblTotalDebit.Name = "lblTotalDebit";
            this.lblTotalDebit.Size = new System.Drawing.Size(200, 32);
            this.lblTotalDebit.TabIndex = 43;
            this.lblTotalDebit.Text = "Total Debit:";
            this.lblTotalDebit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalCredit
            // 
            this.lblTotalCredit.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblTotalCredit.Location = new System.Drawing.Point(702, 5);
            this.lblTotalCredit.Name = "lblTotalCredit";
            this.lblTotalCredit.Size = new System.Drawing.Size(200, 32);
            this.lblTotalCredit.TabIndex = 44;
            this.lblTotalCredit.Text = "Total Credit:";
            this.lblTotalCredit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblClosingBalance
            // 
            this.lblClosingBalance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblClosingBalance.Location = new System.Drawing.Point(908, 5);
            this.lblClosingBalance.Name = "lblClosingBalance";
            this.lblClosingBalance.Size = new System.Drawing.Size(200, 32);
            this.lblClosingBalance.TabIndex = 45;
            this.lblClosingBalance.Text = "Closing Balance:";
            this.lblClosingBalance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnReset
            // 
            this.btnReset.AccessibleName = "Button";
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnReset.Location = new System.Drawing.Point(1125, 452);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(115, 33);
            this.btnReset.TabIndex = 7;
            this.btnReset.Text = "Reset";
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // bankOrCashSpreadsheetRibbon
            // 
            this.bankOrCashSpreadsheetRibbon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bankOrCashSpreadsheetRibbon.CaptionFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bankOrCashSpreadsheetRibbon.Dock = Syncfusion.Windows.Forms.Tools.DockStyleEx.None;
            this.bankOrCashSpreadsheetRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.bankOrCashSpreadsheetRibbon.HideMenuButtonToolTip = true;
            this.bankOrCashSpreadsheetRibbon.LauncherStyle = Syncfusion.Windows.Forms.Tools.LauncherStyle.Metro;
            this.bankOrCashSpreadsheetRibbon.Location = new System.Drawing.Point(-3, 43);
            this.bankOrCashSpreadsheetRibbon.MenuButtonFont = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bankOrCashSpreadsheetRibbon.MenuButtonText = "FILE";
            this.bankOrCashSpreadsheetRibbon.MenuButtonWidth = 60;
            this.bankOrCashSpreadsheetRibbon.MenuColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.bankOrCashSpreadsheetRibbon.Name = "bankOrCashSpreadsheetRibbon";
            this.bankOrCashSpreadsheetRibbon.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Silver;
            // 
            // bankOrCashSpreadsheetRibbon.OfficeMenu
            // 
            this.bankOrCashSpreadsheetRibbon.OfficeMenu.Name = "OfficeMenu";
            this.bankOrCashSpreadsheetRibbon.OfficeMenu.ShowItemToolTips = true;
            this.bankOrCashSpreadsheetRibbon.OfficeMenu.Size = new System.Drawing.Size(12, 65);
            this.bankOrCashSpreadsheetRibbon.QuickPanelImageLayout = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.bankOrCashSpreadsheetRibbon.RibbonHeaderImage = Syncfusion.Windows.Forms.Tools.RibbonHeaderImage.None;
            this.bankOrCashSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2016;
            this.bankOrCashSpreadsheetRibbon.ShowMinimizeButton = false;
            this.bankOrCashSpreadsheetRibbon.ShowQuickItemsDropDownButton = false;
            this.bankOrCashSpreadsheetRibbon.ShowRibbonDisplayOptionButton = false;
            this.bankOrCashSpreadsheetRibbon.Size = new System.Drawing.Size(1244, 155);
            this.bankOrCashSpreadsheetRibbon.Spreadsheet = this.bankOrCashSpreadSheet;
            this.bankOrCashSpreadsheetRibbon.SystemText.QuickAccessDialogDropDownName = "Start menu";
            this.bankOrCashSpreadsheetRibbon.SystemText.RenameDisplayLabelText = "&Display Name:";
            this.bankOrCashSpreadsheetRibbon.TabIndex = 46;
            this.bankOrCashSpreadsheetRibbon.Text = "BankOrCash.xlsx";
            this.bankOrCashSpreadsheetRibbon.ThemeName = "Default";
            this.bankOrCashSpreadsheetRibbon.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.bankOrCashSpreadsheetRibbon.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRunTimeChecks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(129, 33);
            this.cbRunTimeChecks.Checked = true;
            this.cbRunTimeChecks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(562, 452);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(129, 33);
            this.cbRunTimeChecks.TabIndex = 3;
            this.cbRunTimeChecks.Text = "Runtime Checks";
            this.cbRunTimeChecks.CheckStateChanged += new System.EventHandler(this.cbRunTimeChecks_CheckStateChanged);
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
            this.progressBar.Location = new System.Drawing.Point(15, 427);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016White;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1225, 22);
            this.progressBar.TabIndex = 47;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // btnRefreshLedgers
            // 
            this.btnRefreshLedgers.AccessibleName = "Button";
            this.btnRefreshLedgers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshLedgers.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnRefreshLedgers.Location = new System.Drawing.Point(441, 452);
            this.btnRefreshLedgers.Name = "btnRefreshLedgers";
            this.btnRefreshLedgers.Size = new System.Drawing.Size(115, 33);
            this.btnRefreshLedgers.TabIndex = 105;
            this.btnRefreshLedgers.Text = "Refresh Ledgers";
            this.btnRefreshLedgers.Click += new System.EventHandler(this.btnRefreshLedgers_Click);
            // 
            // btnShowValidationErrors
            // 
            this.btnShowValidationErrors.AccessibleName = "Button";
            this.btnShowValidationErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowValidationErrors.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnShowValidationErrors.Location = new System.Drawing.Point(273, 452);
            this.btnShowValidationErrors.Name = "btnShowValidationErrors";
            this.btnShowValidationErrors.Size = new System.Drawing.Size(162, 33);
            this.btnShowValidationErrors.TabIndex = 106;
            this.btnShowValidationErrors.Text = "Show Validation Errors";
            this.btnShowValidationErrors.Click += new System.EventHandler(this.btnShowValidationErrors_Click);
            // 
            // BankOrCashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.ClientSize = new System.Drawing.Size(1244, 493);
            this.Controls.Add(this.btnShowValidationErrors);
            this.Controls.Add(this.btnRefreshLedgers);
            this.Controls.Add(this.splitRunTimeActionsButton);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.cbRunTimeChecks);
            this.Controls.Add(this.bankOrCashSpreadsheetRibbon);
            this.Controls.Add(this.lblClosingBalance);
            this.Controls.Add(this.lblTotalCredit);
            this.Controls.Add(this.lblTotalDebit);
            this.Controls.Add(this.lblOpeningBalance);
            this.Controls.Add(this.lblTotalRecord);
            this.Controls.Add(this.bankOrCashSpreadSheet);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.multiColumnBankNameComboBox);
            this.Controls.Add(this.lblBankName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BankOrCashForm";
            this.Text = "Bank/Cash";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BankOrCashForm_FormClosing);
            this.Load += new System.EventHandler(this.BankOrCashForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnBankNameComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankOrCashSpreadsheetRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblBankName;
        private Syncfusion.Windows.Forms.Tools.MultiColumnComboBox multiColumnBankNameComboBox;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet bankOrCashSpreadSheet;
        private System.Windows.Forms.Label lblOpeningBalance;
        private System.Windows.Forms.Label lblTotalRecord;
        private System.Windows.Forms.Label lblTotalDebit;
        private System.Windows.Forms.Label lblTotalCredit;
        private System.Windows.Forms.Label lblClosingBalance;
        private Syncfusion.WinForms.Controls.SfButton btnReset;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon bankOrCashSpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRunTimeActionsButton;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRunTimeActions;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiViewLedgerNarrationMap;
        private Syncfusion.WinForms.Controls.SfButton btnRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetBlankLedgerValue;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
    }
}
