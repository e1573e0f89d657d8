namespace JaldeTix
{
    partial class LedgerNarrationForm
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
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LedgerNarrationForm));
            this.btnSave = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.ledgerNarrationSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.AccessibleName = "Button";
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnSave.Location = new System.Drawing.Point(634, 405);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(71, 33);
            this.btnSave.Style.BackColor = System.Drawing.Color.Green;
            this.btnSave.Style.DisabledBackColor = System.Drawing.Color.DarkGreen;
            this.btnSave.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnSave.Style.FocusedBackColor = System.Drawing.Color.DarkGreen;
            this.btnSave.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnSave.Style.ForeColor = System.Drawing.Color.White;
            this.btnSave.Style.HoverBackColor = System.Drawing.Color.DarkGreen;
            this.btnSave.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnSave.Style.PressedBackColor = System.Drawing.Color.DarkGreen;
            this.btnSave.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnSave.TabIndex = 37;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(711, 405);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 36;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ledgerNarrationSpreadSheet
            // 
            this.ledgerNarrationSpreadSheet.AllowCellContextMenu = true;
            this.ledgerNarrationSpreadSheet.AllowExtendRowColumnCount = true;
            this.ledgerNarrationSpreadSheet.AllowFiltering = true;
            this.ledgerNarrationSpreadSheet.AllowFormulaRangeSelection = true;
            this.ledgerNarrationSpreadSheet.AllowTabItemContextMenu = true;
            this.ledgerNarrationSpreadSheet.AllowZooming = true;
            this.ledgerNarrationSpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ledgerNarrationSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            this.ledgerNarrationSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.ledgerNarrationSpreadSheet.DefaultColumnCount = 100;
            this.ledgerNarrationSpreadSheet.DefaultRowCount = 1000;
            this.ledgerNarrationSpreadSheet.DisplayAlerts = true;
            this.ledgerNarrationSpreadSheet.FileName = "Book6";
            this.ledgerNarrationSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.ledgerNarrationSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.ledgerNarrationSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.ledgerNarrationSpreadSheet.Location = new System.Drawing.Point(14, 18);
            this.ledgerNarrationSpreadSheet.Name = "ledgerNarrationSpreadSheet";
            this.ledgerNarrationSpreadSheet.SelectedTabIndex = 0;
            this.ledgerNarrationSpreadSheet.SelectedTabItem = null;
            this.ledgerNarrationSpreadSheet.ShowBusyIndicator = true;
            this.ledgerNarrationSpreadSheet.Size = new System.Drawing.Size(768, 354);
            this.ledgerNarrationSpreadSheet.TabIndex = 38;
            this.ledgerNarrationSpreadSheet.TabItemContextMenu = null;
            this.ledgerNarrationSpreadSheet.ThemeName = "Default";
            this.ledgerNarrationSpreadSheet.WorkbookLoaded += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventHandler(this.ledgerNarrationSpreadSheet_WorkbookLoaded);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Gradient;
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
            this.progressBar.Location = new System.Drawing.Point(2, 378);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016White;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(780, 22);
            this.progressBar.TabIndex = 48;
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // LedgerNarrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.ledgerNarrationSpreadSheet);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LedgerNarrationForm";
            this.Text = "Ledger Narration Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.LedgerNarrationForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Syncfusion.WinForms.Controls.SfButton btnSave;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet ledgerNarrationSpreadSheet;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
    }
}
