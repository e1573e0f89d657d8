namespace JaldeTix.Tally.GSTR2B
{
    partial class Gstr2BPurchaseForm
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Gstr2BPurchaseForm));
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.btnVerify = new Syncfusion.WinForms.Controls.SfButton();
            this.btnUpload = new Syncfusion.WinForms.Controls.SfButton();
            this.btnShowValidationErrors = new Syncfusion.WinForms.Controls.SfButton();
            this.cbRunTimeChecks = new Syncfusion.Windows.Forms.Tools.CheckBoxAdv();
            this.purchaseSpreadsheetRibbon = new Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon();
            this.sbGenericActions = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiLoadFailedEntries = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRefreshLedgers = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiHighlightTotalDifference = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.toggleResetButton = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            this.splitRoundOffButton = new Syncfusion.Windows.Forms.Tools.SplitButton();
            this.tsiNoRounding = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundUp = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundDown = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiRoundOff = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.lblTotalAmount = new System.Windows.Forms.Label();
            this.lblTotalRecord = new System.Windows.Forms.Label();
            this.purchaseSpreadSheet = new Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet();
            this.tsiSetPlaceOfSupplyFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            this.tsiSetSupplierDetailFromGSTIN = new Syncfusion.Windows.Forms.Tools.toolstripitem();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaseSpreadsheetRibbon)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.progressBar.BorderColor = System.Drawing.SystemColors.Control;
            this.progressBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBar.Name = "progressBar";
            // 
            // btnVerify
            // 
            this.btnVerify.AccessibleName = "Button";
            this.btnVerify.Location = new System.Drawing.Point(549, 77);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(115, 36);
            this.btnVerify.Style.HoverBackColor = System.Drawing.Color.CornflowerBlue;
            this.btnVerify.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnVerify.Style.PressedBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnVerify.Style.PressedForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnVerify.TabIndex = 6;
            this.btnVerify.Text = "&Verify";
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // btnUpload
            // 
            this.btnUpload.AccessibleName = "Button";
            this.btnUpload.Location = new System.Drawing.Point(681, 77);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(115, 36);
            this.btnUpload.Style.HoverBackColor = System.Drawing.Color.CornflowerBlue;
            this.btnUpload.Style.HoverForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnUpload.Style.PressedBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnUpload.Style.PressedForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnUpload.TabIndex = 7;
            this.btnUpload.Text = "&Upload";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // cbRunTimeChecks
            // 
            this.cbRunTimeChecks.BeforeTouchSize = new System.Drawing.Size(159, 16);
            this.cbRunTimeChecks.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbRunTimeChecks.Location = new System.Drawing.Point(1, 80);
            this.cbRunTimeChecks.Name = "cbRunTimeChecks";
            this.cbRunTimeChecks.Size = new System.Drawing.Size(159, 32);
            this.cbRunTimeChecks.TabIndex = 4;
            this.cbRunTimeChecks.Text = "Perform Run Time Checks";
            this.cbRunTimeChecks.CheckStateChanged += new System.EventHandler(this.cbRunTimeChecks_CheckChanged);
            // 
            // purchaseSpreadsheetRibbon
            // 
            this.purchaseSpreadsheetRibbon.Controls.Add(this.sbGenericActions);
            this.purchaseSpreadsheetRibbon.Controls.Add(this.toggleResetButton);
            this.purchaseSpreadsheetRibbon.Controls.Add(this.splitRoundOffButton);
            this.purchaseSpreadsheetRibbon.Dock = System.Windows.Forms.DockStyle.Top;
            this.purchaseSpreadsheetRibbon.Location = new System.Drawing.Point(0, 0);
            this.purchaseSpreadsheetRibbon.Name = "purchaseSpreadsheetRibbon";
            this.purchaseSpreadsheetRibbon.RibbonStyle = Syncfusion.Windows.Forms.Tools.RibbonStyle.Office2016;
            this.purchaseSpreadsheetRibbon.Size = new System.Drawing.Size(1144, 116);
            this.purchaseSpreadsheetRibbon.Spreadsheet = this.purchaseSpreadSheet;
            this.purchaseSpreadsheetRibbon.TabIndex = 2;
            this.purchaseSpreadsheetRibbon.Text = "spreadsheetRibbon1";
            // 
            // sbGenericActions
            // 
            this.sbGenericActions.BackColor = System.Drawing.Color.Cornsilk;
            this.sbGenericActions.BeforeTouchSize = new System.Drawing.Size(172, 20);
            this.sbGenericActions.FlatAppearance.BorderColor = System.Drawing.Color.Transparent;
            this.sbGenericActions.FlatAppearance.BorderSize = 0;
            this.sbGenericActions.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.sbGenericActions.DropDownItems.Add(this.tsiLoadFailedEntries);
            this.sbGenericActions.DropDownItems.Add(this.tsiRefreshLedgers);
            this.sbGenericActions.DropDownItems.Add(this.tsiHighlightTotalDifference);
            this.sbGenericActions.DropDownItems.Add(this.tsiSetSupplierDetailFromGSTIN);
            this.sbGenericActions.DropDownItems.Add(this.tsiSetPlaceOfSupplyFromGSTIN);
            this.sbGenericActions.Location = new System.Drawing.Point(183, 84);
            this.sbGenericActions.Name = "sbGenericActions";
            this.sbGenericActions.Size = new System.Drawing.Size(153, 38);
            this.sbGenericActions.TabIndex = 17;
            this.sbGenericActions.Text = "splitButton1";
            this.sbGenericActions.UseVisualStyle = true;
            // 
            // tsiLoadFailedEntries
            // 
            this.tsiLoadFailedEntries.BackColor = System.Drawing.Color.Transparent;
            this.tsiLoadFailedEntries.Text = "Load Failed Entries";
            this.tsiLoadFailedEntries.Click += new System.EventHandler(this.tsiLoadFailedEntries_Click);
            // 
            // tsiRefreshLedgers
            // 
            this.tsiRefreshLedgers.Text = "Refresh Ledgers from Tally";
            this.tsiRefreshLedgers.Click += new System.EventHandler(this.tsiRefreshLedgers_Click);
            // 
            // tsiHighlightTotalDifference
            // 
            this.tsiHighlightTotalDifference.Text = "Highlight Total Difference";
            this.tsiHighlightTotalDifference.Click += new System.EventHandler(this.tsiHighlightTotalDifference_Click);
            // 
            // toggleResetButton
            // 
            this.toggleResetButton.Location = new System.Drawing.Point(183, 44);
            this.toggleResetButton.MinimumSize = new System.Drawing.Size(30, 30);
            this.toggleResetButton.Name = "toggleResetButton";
            this.toggleResetButton.Size = new System.Drawing.Size(150, 38);
            this.toggleResetButton.TabIndex = 15;
            this.toggleResetButton.Text = "Reset using Company Template";
            this.toggleResetButton.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Inactive;
            this.toggleResetButton.ToggleStateChanged += new Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventHandler(this.toggleActive_CheckStateChanged);
            // 
            // splitRoundOffButton
            // 
            this.splitRoundOffButton.BackColor = System.Drawing.Color.AliceBlue;
            this.splitRoundOffButton.BeforeTouchSize = new System.Drawing.Size(172, 20);
            this.splitRoundOffButton.FlatAppearance.BorderColor = System.Drawing.Color.Transparent;
            this.splitRoundOffButton.FlatAppearance.BorderSize = 0;
            this.splitRoundOffButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.splitRoundOffButton.DropDownItems.Add(this.tsiNoRounding);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundUp);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundDown);
            this.splitRoundOffButton.DropDownItems.Add(this.tsiRoundOff);
            this.splitRoundOffButton.Location = new System.Drawing.Point(12, 44);
            this.splitRoundOffButton.Name = "splitRoundOffButton";
            this.splitRoundOffButton.Size = new System.Drawing.Size(150, 38);
            this.splitRoundOffButton.TabIndex = 6;
            this.splitRoundOffButton.Text = "No Rounding";
            this.splitRoundOffButton.UseVisualStyle = true;
            // 
            // tsiNoRounding
            // 
            this.tsiNoRounding.BackColor = System.Drawing.Color.Transparent;
            this.tsiNoRounding.Text = "No Rounding";
            this.tsiNoRounding.Click += new System.EventHandler(this.tsiNoRounding_Click);
            // 
            // tsiRoundUp
            // 
            this.tsiRoundUp.Text = "Round Up";
            this.tsiRoundUp.Click += new System.EventHandler(this.tsiRoundUp_Click);
            // 
            // tsiRoundDown
            // 
            this.tsiRoundDown.Text = "Round Down";
            this.tsiRoundDown.Click += new System.EventHandler(this.tsiRoundDown_Click);
            // 
            // tsiRoundOff
            // 
            this.tsiRoundOff.Text = "Round Off";
            this.tsiRoundOff.Click += new System.EventHandler(this.tsiRoundOff_Click);
            // 
            // lblTotalAmount
            // 
            this.lblTotalAmount.AutoSize = true;
            this.lblTotalAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalAmount.ForeColor = System.Drawing.Color.White;
            this.lblTotalAmount.Location = new System.Drawing.Point(180, 731);
            this.lblTotalAmount.Name = "lblTotalAmount";
            this.lblTotalAmount.Size = new System.Drawing.Size(61, 17);
            this.lblTotalAmount.TabIndex = 9;
            this.lblTotalAmount.Text = "Amount:";
            // 
            // lblTotalRecord
            // 
            this.lblTotalRecord.AutoSize = true;
            this.lblTotalRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalRecord.ForeColor = System.Drawing.Color.White;
            this.lblTotalRecord.Location = new System.Drawing.Point(14, 731);
            this.lblTotalRecord.Name = "lblTotalRecord";
            this.lblTotalRecord.Size = new System.Drawing.Size(61, 17);
            this.lblTotalRecord.TabIndex = 10;
            this.lblTotalRecord.Text = "Records:";
            // 
            // purchaseSpreadSheet
            // 
            this.purchaseSpreadSheet.ClientSize = new System.Drawing.Size(1144, 617);
            this.purchaseSpreadSheet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.purchaseSpreadSheet.Location = new System.Drawing.Point(0, 116);
            this.purchaseSpreadSheet.Name = "purchaseSpreadSheet";
            this.purchaseSpreadSheet.Text = "Purchase";
            // 
            // btnShowValidationErrors
            // 
            this.btnShowValidationErrors.AccessibleName = "Button";
            this.btnShowValidationErrors.Location = new System.Drawing.Point(814, 78);
            this.btnShowValidationErrors.Name = "btnShowValidationErrors";
            this.btnShowValidationErrors.Size = new System.Drawing.Size(302, 35);
            this.btnShowValidationErrors.Style.HoverBackColor = System.Drawing.Color.CornflowerBlue;
            this.btnShowValidationErrors.Style.HoverForeColor = System.Drawing.SystemColors.ButtonFace;
            this.btnShowValidationErrors.Style.PressedBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnShowValidationErrors.Style.PressedForeColor = System.Drawing.Color.CornflowerBlue;
            this.btnShowValidationErrors.TabIndex = 8;
            this.btnShowValidationErrors.Text = "Show Validation Errors";
            this.btnShowValidationErrors.Click += new System.EventHandler(this.btnShowValidationErrors_Click);
            // 
            // tsiSetPlaceOfSupplyFromGSTIN
            // 
            this.tsiSetPlaceOfSupplyFromGSTIN.BackColor = System.Drawing.Color.Transparent;
            this.tsiSetPlaceOfSupplyFromGSTIN.Text = "Set PlaceOfSupply from GSTIN of Supplier";
            this.tsiSetPlaceOfSupplyFromGSTIN.Click += new System.EventHandler(this.tsiSetPlaceOfSupplyFromGSTIN_Click);
            // 
            // tsiSetSupplierDetailFromGSTIN
            // 
            this.tsiSetSupplierDetailFromGSTIN.Text = "Set Supplier Name from GSTIN";
            this.tsiSetSupplierDetailFromGSTIN.Click += new System.EventHandler(this.tsiSetSupplierDetailFromGSTIN_Click);
            // 
            // Gstr2BPurchaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.IndianRed;
            this.ClientSize = new System.Drawing.Size(1144, 755);
            this.Controls.Add(this.btnShowValidationErrors);
            this.Controls.Add(this.purchaseSpreadSheet);
            this.Controls.Add(this.lblTotalRecord);
            this.Controls.Add(this.lblTotalAmount);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.cbRunTimeChecks);
            this.Controls.Add(this.purchaseSpreadsheetRibbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Gstr2BPurchaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GSTR2B Purchase Details";
            this.Load += new System.EventHandler(this.Gstr2BPurchaseForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRunTimeChecks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.purchaseSpreadsheetRibbon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private Syncfusion.Windows.Forms.Tools.CheckBoxAdv cbRunTimeChecks;
        private Syncfusion.Windows.Forms.Spreadsheet.SpreadsheetRibbon purchaseSpreadsheetRibbon;
        private Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet purchaseSpreadSheet;
        private Syncfusion.Windows.Forms.Tools.SplitButton splitRoundOffButton;
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleResetButton;
        private System.Windows.Forms.Label lblTotalAmount;
        private System.Windows.Forms.Label lblTotalRecord;
        private Syncfusion.WinForms.Controls.SfButton btnVerify;
        private Syncfusion.WinForms.Controls.SfButton btnUpload;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiLoadFailedEntries;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiHighlightTotalDifference;
        private Syncfusion.Windows.Forms.Tools.SplitButton sbGenericActions;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundUp;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundDown;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRoundOff;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiNoRounding;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiRefreshLedgers;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetSupplierDetailFromGSTIN;
        private Syncfusion.WinForms.Controls.SfButton btnShowValidationErrors;
        private Syncfusion.Windows.Forms.Tools.toolstripitem tsiSetPlaceOfSupplyFromGSTIN;
    }
}
