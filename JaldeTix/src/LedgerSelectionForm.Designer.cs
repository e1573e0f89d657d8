namespace JaldeTix
{
    partial class LedgerSelectionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LedgerSelectionForm));
            this.cbLedgerNames = new Syncfusion.WinForms.ListView.SfComboBox();
            this.lblLedgerName = new System.Windows.Forms.Label();
            this.btnSubmit = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            ((System.ComponentModel.ISupportInitialize)(this.cbLedgerNames)).BeginInit();
            this.SuspendLayout();
            // 
            // cbLedgerNames
            // 
            this.cbLedgerNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbLedgerNames.Location = new System.Drawing.Point(92, 12);
            this.cbLedgerNames.Name = "cbLedgerNames";
            this.cbLedgerNames.Size = new System.Drawing.Size(309, 31);
            this.cbLedgerNames.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.cbLedgerNames.TabIndex = 1;
            // 
            // lblLedgerName
            // 
            this.lblLedgerName.AutoSize = true;
            this.lblLedgerName.Location = new System.Drawing.Point(12, 21);
            this.lblLedgerName.Name = "lblLedgerName";
            this.lblLedgerName.Size = new System.Drawing.Size(74, 13);
            this.lblLedgerName.TabIndex = 1;
            this.lblLedgerName.Text = "Ledger Name:";
            // 
            // btnSubmit
            // 
            this.btnSubmit.AccessibleName = "Button";
            this.btnSubmit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSubmit.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnSubmit.Location = new System.Drawing.Point(254, 49);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(71, 33);
            this.btnSubmit.Style.BackColor = System.Drawing.Color.Green;
            this.btnSubmit.Style.DisabledBackColor = System.Drawing.Color.DarkGreen;
            this.btnSubmit.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnSubmit.Style.FocusedBackColor = System.Drawing.Color.DarkGreen;
            this.btnSubmit.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnSubmit.Style.ForeColor = System.Drawing.Color.White;
            this.btnSubmit.Style.HoverBackColor = System.Drawing.Color.DarkGreen;
            this.btnSubmit.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnSubmit.Style.PressedBackColor = System.Drawing.Color.DarkGreen;
            this.btnSubmit.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnSubmit.TabIndex = 2;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(330, 49);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // LedgerSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.ClientSize = new System.Drawing.Size(417, 92);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblLedgerName);
            this.Controls.Add(this.cbLedgerNames);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LedgerSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ledger Selection Form";
            this.Load += new System.EventHandler(this.LedgerSelectionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbLedgerNames)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Syncfusion.WinForms.ListView.SfComboBox cbLedgerNames;
        private System.Windows.Forms.Label lblLedgerName;
        private Syncfusion.WinForms.Controls.SfButton btnSubmit;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
    }
}
