namespace JaldeTix.ECommerce.Flipkart
{
    partial class FlipkartToTallyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlipkartToTallyForm));
            this.btnFlipkartB2BSalesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnFlipkartB2BSalesReturnToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnFlipkartB2BPaymentToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnFlipkartB2CSalesReturnToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnFlipkartB2CSalesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnFlipkartTcsTdsToTallyJournal = new Syncfusion.WinForms.Controls.SfButton();
            this.btnFlipkartFeesToTallyJournal = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnFlipkartB2BSalesToTally
            // 
            this.btnFlipkartB2BSalesToTally.AccessibleName = "Button";
            this.btnFlipkartB2BSalesToTally.BackColor = System.Drawing.Color.Linen;
            this.btnFlipkartB2BSalesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnFlipkartB2BSalesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BSalesToTally.Location = new System.Drawing.Point(0, 0);
            this.btnFlipkartB2BSalesToTally.Name = "btnFlipkartB2BSalesToTally";
            this.btnFlipkartB2BSalesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnFlipkartB2BSalesToTally.Style.BackColor = System.Drawing.Color.Linen;
            this.btnFlipkartB2BSalesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnFlipkartB2BSalesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BSalesToTally.Style.FocusedBackColor = System.Drawing.Color.Linen;
            this.btnFlipkartB2BSalesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BSalesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnFlipkartB2BSalesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BSalesToTally.Style.PressedBackColor = System.Drawing.Color.Linen;
            this.btnFlipkartB2BSalesToTally.TabIndex = 14;
            this.btnFlipkartB2BSalesToTally.Text = "Flipkart (B2B) To Sales";
            this.btnFlipkartB2BSalesToTally.UseVisualStyleBackColor = false;
            this.btnFlipkartB2BSalesToTally.Click += new System.EventHandler(this.btnFlipkartB2BSalesToTally_Click);
            // 
            // btnFlipkartB2BSalesReturnToTally
            // 
            this.btnFlipkartB2BSalesReturnToTally.AccessibleName = "Button";
            this.btnFlipkartB2BSalesReturnToTally.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnFlipkartB2BSalesReturnToTally.CausesValidation = false;
            this.btnFlipkartB2BSalesReturnToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnFlipkartB2BSalesReturnToTally.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BSalesReturnToTally.Location = new System.Drawing.Point(321, 0);
            this.btnFlipkartB2BSalesReturnToTally.Name = "btnFlipkartB2BSalesReturnToTally";
            this.btnFlipkartB2BSalesReturnToTally.Size = new System.Drawing.Size(320, 56);
            this.btnFlipkartB2BSalesReturnToTally.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnFlipkartB2BSalesReturnToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnFlipkartB2BSalesReturnToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BSalesReturnToTally.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnFlipkartB2BSalesReturnToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BSalesReturnToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnFlipkartB2BSalesReturnToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BSalesReturnToTally.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnFlipkartB2BSalesReturnToTally.TabIndex = 33;
            this.btnFlipkartB2BSalesReturnToTally.Text = "Flipkart (B2B) To Sales Return";
            this.btnFlipkartB2BSalesReturnToTally.UseVisualStyleBackColor = false;
            this.btnFlipkartB2BSalesReturnToTally.Click += new System.EventHandler(this.btnFlipkartB2BSalesReturnToTally_Click);
            // 
            // btnFlipkartB2BPaymentToTally
            // 
            this.btnFlipkartB2BPaymentToTally.AccessibleName = "Button";
            this.btnFlipkartB2BPaymentToTally.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnFlipkartB2BPaymentToTally.CausesValidation = false;
            this.btnFlipkartB2BPaymentToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnFlipkartB2BPaymentToTally.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BPaymentToTally.Location = new System.Drawing.Point(642, 0);
            this.btnFlipkartB2BPaymentToTally.Name = "btnFlipkartB2BPaymentToTally";
            this.btnFlipkartB2BPaymentToTally.Size = new System.Drawing.Size(320, 56);
            this.btnFlipkartB2BPaymentToTally.Style.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnFlipkartB2BPaymentToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnFlipkartB2BPaymentToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BPaymentToTally.Style.FocusedBackColor = System.Drawing.Color.LemonChiffon;
            this.btnFlipkartB2BPaymentToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BPaymentToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnFlipkartB2BPaymentToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2BPaymentToTally.Style.PressedBackColor = System.Drawing.Color.LemonChiffon;
            this.btnFlipkartB2BPaymentToTally.TabIndex = 34;
            this.btnFlipkartB2BPaymentToTally.Text = "Flipkart Payment Settlements";
            this.btnFlipkartB2BPaymentToTally.UseVisualStyleBackColor = false;
            this.btnFlipkartB2BPaymentToTally.Click += new System.EventHandler(this.btnFlipkartB2BPaymentToTally_Click);
            // 
            // btnFlipkartB2CSalesReturnToTally
            // 
            this.btnFlipkartB2CSalesReturnToTally.AccessibleName = "Button";
            this.btnFlipkartB2CSalesReturnToTally.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnFlipkartB2CSalesReturnToTally.CausesValidation = false;
            this.btnFlipkartB2CSalesReturnToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnFlipkartB2CSalesReturnToTally.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2CSalesReturnToTally.Location = new System.Drawing.Point(321, 57);
            this.btnFlipkartB2CSalesReturnToTally.Name = "btnFlipkartB2CSalesReturnToTally";
            this.btnFlipkartB2CSalesReturnToTally.Size = new System.Drawing.Size(320, 56);
            this.btnFlipkartB2CSalesReturnToTally.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnFlipkartB2CSalesReturnToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnFlipkartB2CSalesReturnToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2CSalesReturnToTally.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnFlipkartB2CSalesReturnToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2CSalesReturnToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnFlipkartB2CSalesReturnToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2CSalesReturnToTally.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnFlipkartB2CSalesReturnToTally.TabIndex = 36;
            this.btnFlipkartB2CSalesReturnToTally.Text = "Flipkart (B2C) To Sales Return";
            this.btnFlipkartB2CSalesReturnToTally.UseVisualStyleBackColor = false;
            this.btnFlipkartB2CSalesReturnToTally.Click += new System.EventHandler(this.btnFlipkartB2CSalesReturnToTally_Click);
            // 
            // btnFlipkartB2CSalesToTally
            // 
            this.btnFlipkartB2CSalesToTally.AccessibleName = "Button";
            this.btnFlipkartB2CSalesToTally.BackColor = System.Drawing.Color.Linen;
            this.btnFlipkartB2CSalesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnFlipkartB2CSalesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2CSalesToTally.Location = new System.Drawing.Point(0, 57);
            this.btnFlipkartB2CSalesToTally.Name = "btnFlipkartB2CSalesToTally";
            this.btnFlipkartB2CSalesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnFlipkartB2CSalesToTally.Style.BackColor = System.Drawing.Color.Linen;
            this.btnFlipkartB2CSalesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnFlipkartB2CSalesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2CSalesToTally.Style.FocusedBackColor = System.Drawing.Color.Linen;
            this.btnFlipkartB2CSalesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2CSalesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnFlipkartB2CSalesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnFlipkartB2CSalesToTally.Style.PressedBackColor = System.Drawing.Color.Linen;
            this.btnFlipkartB2CSalesToTally.TabIndex = 35;
            this.btnFlipkartB2CSalesToTally.Text = "Flipkart (B2C) To Sales";
            this.btnFlipkartB2CSalesToTally.UseVisualStyleBackColor = false;
            this.btnFlipkartB2CSalesToTally.Click += new System.EventHandler(this.btnFlipkartB2CSalesToTally_Click);
            // 
            // btnFlipkartTcsTdsToTallyJournal
            // 
            this.btnFlipkartTcsTdsToTallyJournal.AccessibleName = "Button";
            this.btnFlipkartTcsTdsToTallyJournal.BackColor = System.Drawing.Color.Linen;
            this.btnFlipkartTcsTdsToTallyJournal.CausesValidation = false;
            this.btnFlipkartTcsTdsToTallyJournal.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnFlipkartTcsTdsToTallyJournal.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartTcsTdsToTallyJournal.Location = new System.Drawing.Point(642, 57);
            this.btnFlipkartTcsTdsToTallyJournal.Name = "btnFlipkartTcsTdsToTallyJournal";
            this.btnFlipkartTcsTdsToTallyJournal.Size = new System.Drawing.Size(320, 56);
            this.btnFlipkartTcsTdsToTallyJournal.Style.BackColor = System.Drawing.Color.Linen;
            this.btnFlipkartTcsTdsToTallyJournal.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnFlipkartTcsTdsToTallyJournal.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnFlipkartTcsTdsToTallyJournal.Style.FocusedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnFlipkartTcsTdsToTallyJournal.Style.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartTcsTdsToTallyJournal.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnFlipkartTcsTdsToTallyJournal.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnFlipkartTcsTdsToTallyJournal.Style.PressedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnFlipkartTcsTdsToTallyJournal.TabIndex = 37;
            this.btnFlipkartTcsTdsToTallyJournal.Text = "Flipkart TCS/TDS Entries";
            this.btnFlipkartTcsTdsToTallyJournal.UseVisualStyleBackColor = false;
            this.btnFlipkartTcsTdsToTallyJournal.Click += new System.EventHandler(this.btnFlipkartTcsTdsToTallyJournal_Click);
            // 
            // btnFlipkartFeesToTallyJournal
            // 
            this.btnFlipkartFeesToTallyJournal.AccessibleName = "Button";
            this.btnFlipkartFeesToTallyJournal.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnFlipkartFeesToTallyJournal.CausesValidation = false;
            this.btnFlipkartFeesToTallyJournal.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnFlipkartFeesToTallyJournal.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartFeesToTallyJournal.Location = new System.Drawing.Point(321, 114);
            this.btnFlipkartFeesToTallyJournal.Name = "btnFlipkartFeesToTallyJournal";
            this.btnFlipkartFeesToTallyJournal.Size = new System.Drawing.Size(320, 56);
            this.btnFlipkartFeesToTallyJournal.Style.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnFlipkartFeesToTallyJournal.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnFlipkartFeesToTallyJournal.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnFlipkartFeesToTallyJournal.Style.FocusedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnFlipkartFeesToTallyJournal.Style.ForeColor = System.Drawing.Color.Black;
            this.btnFlipkartFeesToTallyJournal.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnFlipkartFeesToTallyJournal.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnFlipkartFeesToTallyJournal.Style.PressedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnFlipkartFeesToTallyJournal.TabIndex = 38;
            this.btnFlipkartFeesToTallyJournal.Text = "Flipkart Fees Entries";
            this.btnFlipkartFeesToTallyJournal.UseVisualStyleBackColor = false;
            this.btnFlipkartFeesToTallyJournal.Click += new System.EventHandler(this.btnFlipkartFeesToTallyJournal_Click);
            // 
            // FlipkartToTallyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Ivory;
            this.ClientSize = new System.Drawing.Size(964, 171);
            this.Controls.Add(this.btnFlipkartFeesToTallyJournal);
            this.Controls.Add(this.btnFlipkartTcsTdsToTallyJournal);
            this.Controls.Add(this.btnFlipkartB2CSalesReturnToTally);
            this.Controls.Add(this.btnFlipkartB2CSalesToTally);
            this.Controls.Add(this.btnFlipkartB2BPaymentToTally);
            this.Controls.Add(this.btnFlipkartB2BSalesReturnToTally);
            this.Controls.Add(this.btnFlipkartB2BSalesToTally);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FlipkartToTallyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Flipkart To Tally Form";
            this.ResumeLayout(false);

        }

        #endregion

        private Syncfusion.WinForms.Controls.SfButton btnFlipkartB2BSalesToTally;
        private Syncfusion.WinForms.Controls.SfButton btnFlipkartB2BSalesReturnToTally;
        private Syncfusion.WinForms.Controls.SfButton btnFlipkartB2BPaymentToTally;
        private Syncfusion.WinForms.Controls.SfButton btnFlipkartB2CSalesReturnToTally;
        private Syncfusion.WinForms.Controls.SfButton btnFlipkartB2CSalesToTally;
        private Syncfusion.WinForms.Controls.SfButton btnFlipkartTcsTdsToTallyJournal;
        private Syncfusion.WinForms.Controls.SfButton btnFlipkartFeesToTallyJournal;
    }
}
