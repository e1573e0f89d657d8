namespace JaldeTix
{
    partial class ParentLedgerMapForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste spreadsheetCopyPaste1 = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetCopyPaste();
            Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController formulaRangeSelectionController1 = new Syncfusion.Windows.Forms.Spreadsheet.FormulaRangeSelectionController();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParentLedgerMapForm));
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.ledgerMapSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.btnSave = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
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
            this.progressBar.Location = new System.Drawing.Point(10, 384);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016White;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(780, 22);
            this.progressBar.TabIndex = 52;
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // ledgerMapSpreadSheet
            // 
            this.ledgerMapSpreadSheet.AllowCellContextMenu = true;
            this.ledgerMapSpreadSheet.AllowExtendRowColumnCount = true;
            this.ledgerMapSpreadSheet.AllowFiltering = true;
            this.ledgerMapSpreadSheet.AllowFormulaRangeSelection = true;
            this.ledgerMapSpreadSheet.AllowTabItemContextMenu = true;
            this.ledgerMapSpreadSheet.AllowZooming = true;
            this.ledgerMapSpreadSheet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ledgerMapSpreadSheet.BaseThemeName = "";
            spreadsheetCopyPaste1.AllowPasteOptionPopup = true;
            spreadsheetCopyPaste1.DefaultPasteOption = Syncfusion.Windows.Forms.Spreadsheet.PasteOptions.Paste;
            this.ledgerMapSpreadSheet.CopyPaste = spreadsheetCopyPaste1;
            this.ledgerMapSpreadSheet.DefaultColumnCount = 100;
            this.ledgerMapSpreadSheet.DefaultRowCount = 1000;
            this.ledgerMapSpreadSheet.DisplayAlerts = true;
            this.ledgerMapSpreadSheet.FileName = "Book10";
            this.ledgerMapSpreadSheet.FormulaBarVisibility = true;
            formulaRangeSelectionController1.AllowMouseSelection = true;
            formulaRangeSelectionController1.AllowSelectionOnEditing = true;
            this.ledgerMapSpreadSheet.FormulaRangeSelectionController = formulaRangeSelectionController1;
            this.ledgerMapSpreadSheet.IsCustomTabItemContextMenuEnabled = false;
            this.ledgerMapSpreadSheet.Location = new System.Drawing.Point(22, 15);
            this.ledgerMapSpreadSheet.Name = "ledgerMapSpreadSheet";
            this.ledgerMapSpreadSheet.SelectedTabIndex = 0;
            this.ledgerMapSpreadSheet.SelectedTabItem = null;
            this.ledgerMapSpreadSheet.ShowBusyIndicator = true;
            this.ledgerMapSpreadSheet.Size = new System.Drawing.Size(768, 362);
            this.ledgerMapSpreadSheet.TabIndex = 51;
            this.ledgerMapSpreadSheet.TabItemContextMenu = null;
            this.ledgerMapSpreadSheet.ThemeName = "Default";
            // 
            // btnSave
            // 
            this.btnSave.AccessibleName = "Button";
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnSave.Location = new System.Drawing.Point(642, 412);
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
            this.btnSave.TabIndex = 50;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(719, 412);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 49;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ParentLedgerMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LavenderBlush;
            this.ClientSize = new System.Drawing.Size(800, 453);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.ledgerMapSpreadSheet);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ParentLedgerMapForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ParentLedgerMapForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ParentLedgerMapForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet ledgerMapSpreadSheet;
        private Syncfusion.WinForms.Controls.SfButton btnSave;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
    }
}
