namespace JaldeTix.ECommerce.Jio
{
    partial class JioMartToTallyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JioMartToTallyForm));
            this.btnJioMartSalesReturnToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnJioMartPaymentToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnJioMartTCSToTallyJournal = new Syncfusion.WinForms.Controls.SfButton();
            this.btnJioMartFeesToTallyPurchase = new Syncfusion.WinForms.Controls.SfButton();
            this.btnJioMartSalesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnJioMartSalesReturnToTally
            // 
            this.btnJioMartSalesReturnToTally.AccessibleName = "Button";
            this.btnJioMartSalesReturnToTally.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnJioMartSalesReturnToTally.CausesValidation = false;
            this.btnJioMartSalesReturnToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnJioMartSalesReturnToTally.ForeColor = System.Drawing.Color.Black;
            this.btnJioMartSalesReturnToTally.Location = new System.Drawing.Point(322, 2);
            this.btnJioMartSalesReturnToTally.Name = "btnJioMartSalesReturnToTally";
            this.btnJioMartSalesReturnToTally.Size = new System.Drawing.Size(320, 56);
            this.btnJioMartSalesReturnToTally.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnJioMartSalesReturnToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnJioMartSalesReturnToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnJioMartSalesReturnToTally.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnJioMartSalesReturnToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnJioMartSalesReturnToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnJioMartSalesReturnToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnJioMartSalesReturnToTally.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnJioMartSalesReturnToTally.TabIndex = 32;
            this.btnJioMartSalesReturnToTally.Text = "JioMart To Sales (Return)";
            this.btnJioMartSalesReturnToTally.UseVisualStyleBackColor = false;
            this.btnJioMartSalesReturnToTally.Click += new System.EventHandler(this.btnJioMartSalesReturnToTally_Click);
            // 
            // btnJioMartPaymentToTally
            // 
            this.btnJioMartPaymentToTally.AccessibleName = "Button";
            this.btnJioMartPaymentToTally.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnJioMartPaymentToTally.CausesValidation = false;
            this.btnJioMartPaymentToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnJioMartPaymentToTally.ForeColor = System.Drawing.Color.Black;
            this.btnJioMartPaymentToTally.Location = new System.Drawing.Point(1, 59);
            this.btnJioMartPaymentToTally.Name = "btnJioMartPaymentToTally";
            this.btnJioMartPaymentToTally.Size = new System.Drawing.Size(320, 56);
            this.btnJioMartPaymentToTally.Style.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnJioMartPaymentToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnJioMartPaymentToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnJioMartPaymentToTally.Style.FocusedBackColor = System.Drawing.Color.LemonChiffon;
            this.btnJioMartPaymentToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnJioMartPaymentToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnJioMartPaymentToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnJioMartPaymentToTally.Style.PressedBackColor = System.Drawing.Color.LemonChiffon;
            this.btnJioMartPaymentToTally.TabIndex = 31;
            this.btnJioMartPaymentToTally.Text = "JioMart Payment Settlements";
            this.btnJioMartPaymentToTally.UseVisualStyleBackColor = false;
            this.btnJioMartPaymentToTally.Click += new System.EventHandler(this.btnJioMartPaymentToTally_Click);
            // 
            // btnJioMartTCSToTallyJournal
            // 
            this.btnJioMartTCSToTallyJournal.AccessibleName = "Button";
            this.btnJioMartTCSToTallyJournal.BackColor = System.Drawing.Color.Linen;
            this.btnJioMartTCSToTallyJournal.CausesValidation = false;
            this.btnJioMartTCSToTallyJournal.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnJioMartTCSToTallyJournal.ForeColor = System.Drawing.Color.Black;
            this.btnJioMartTCSToTallyJournal.Location = new System.Drawing.Point(643, 2);
            this.btnJioMartTCSToTallyJournal.Name = "btnJioMartTCSToTallyJournal";
            this.btnJioMartTCSToTallyJournal.Size = new System.Drawing.Size(320, 56);
            this.btnJioMartTCSToTallyJournal.Style.BackColor = System.Drawing.Color.Linen;
            this.btnJioMartTCSToTallyJournal.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnJioMartTCSToTallyJournal.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnJioMartTCSToTallyJournal.Style.FocusedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnJioMartTCSToTallyJournal.Style.ForeColor = System.Drawing.Color.Black;
            this.btnJioMartTCSToTallyJournal.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnJioMartTCSToTallyJournal.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnJioMartTCSToTallyJournal.Style.PressedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnJioMartTCSToTallyJournal.TabIndex = 30;
            this.btnJioMartTCSToTallyJournal.Text = "JioMart TCS/TDS Entries";
            this.btnJioMartTCSToTallyJournal.UseVisualStyleBackColor = false;
            this.btnJioMartTCSToTallyJournal.Click += new System.EventHandler(this.btnJioMartTCSToTallyJournal_Click);
            // 
            // btnJioMartFeesToTallyPurchase
            // 
            this.btnJioMartFeesToTallyPurchase.AccessibleName = "Button";
            this.btnJioMartFeesToTallyPurchase.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnJioMartFeesToTallyPurchase.CausesValidation = false;
            this.btnJioMartFeesToTallyPurchase.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnJioMartFeesToTallyPurchase.ForeColor = System.Drawing.Color.Black;
            this.btnJioMartFeesToTallyPurchase.Location = new System.Drawing.Point(322, 59);
            this.btnJioMartFeesToTallyPurchase.Name = "btnJioMartFeesToTallyPurchase";
            this.btnJioMartFeesToTallyPurchase.Size = new System.Drawing.Size(320, 56);
            this.btnJioMartFeesToTallyPurchase.Style.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnJioMartFeesToTallyPurchase.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnJioMartFeesToTallyPurchase.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnJioMartFeesToTallyPurchase.Style.FocusedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnJioMartFeesToTallyPurchase.Style.ForeColor = System.Drawing.Color.Black;
            this.btnJioMartFeesToTallyPurchase.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnJioMartFeesToTallyPurchase.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnJioMartFeesToTallyPurchase.Style.PressedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnJioMartFeesToTallyPurchase.TabIndex = 29;
            this.btnJioMartFeesToTallyPurchase.Text = "JioMart Fees Entries";
            this.btnJioMartFeesToTallyPurchase.UseVisualStyleBackColor = false;
            this.btnJioMartFeesToTallyPurchase.Click += new System.EventHandler(this.btnJioMartFeesToTallyPurchase_Click);
            // 
            // btnJioMartSalesToTally
            // 
            this.btnJioMartSalesToTally.AccessibleName = "Button";
            this.btnJioMartSalesToTally.BackColor = System.Drawing.Color.Snow;
            this.btnJioMartSalesToTally.CausesValidation = false;
            this.btnJioMartSalesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnJioMartSalesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnJioMartSalesToTally.Location = new System.Drawing.Point(1, 2);
            this.btnJioMartSalesToTally.Name = "btnJioMartSalesToTally";
            this.btnJioMartSalesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnJioMartSalesToTally.Style.BackColor = System.Drawing.Color.Snow;
            this.btnJioMartSalesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnJioMartSalesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnJioMartSalesToTally.Style.FocusedBackColor = System.Drawing.Color.Snow;
            this.btnJioMartSalesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnJioMartSalesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnJioMartSalesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnJioMartSalesToTally.Style.PressedBackColor = System.Drawing.Color.Snow;
            this.btnJioMartSalesToTally.TabIndex = 28;
            this.btnJioMartSalesToTally.Text = "JioMart To Sales";
            this.btnJioMartSalesToTally.UseVisualStyleBackColor = false;
            this.btnJioMartSalesToTally.Click += new System.EventHandler(this.btnJioMartSalesToTally_Click);
            // 
            // JioMartToTallyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Beige;
            this.ClientSize = new System.Drawing.Size(966, 117);
            this.Controls.Add(this.btnJioMartSalesReturnToTally);
            this.Controls.Add(this.btnJioMartPaymentToTally);
            this.Controls.Add(this.btnJioMartTCSToTallyJournal);
            this.Controls.Add(this.btnJioMartFeesToTallyPurchase);
            this.Controls.Add(this.btnJioMartSalesToTally);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "JioMartToTallyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "JioMart To Tally Form";
            this.ResumeLayout(false);
        }

        private Syncfusion.WinForms.Controls.SfButton btnJioMartSalesReturnToTally;
        private Syncfusion.WinForms.Controls.SfButton btnJioMartPaymentToTally;
        private Syncfusion.WinForms.Controls.SfButton btnJioMartTCSToTallyJournal;
        private Syncfusion.WinForms.Controls.SfButton btnJioMartFeesToTallyPurchase;
        private Syncfusion.WinForms.Controls.SfButton btnJioMartSalesToTally;
    }
}
