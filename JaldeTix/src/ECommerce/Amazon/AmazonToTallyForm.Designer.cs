namespace JaldeTix.ECommerce.Amazon
{
    partial class AmazonToTallyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AmazonToTallyForm));
            this.btnAmazonB2BSalesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnAmazonB2BSalesReturnToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnAmazonB2BPaymentToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnAmazonB2CSalesReturnToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnAmazonB2CSalesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnAmazonTcsTdsToTallyJournal = new Syncfusion.WinForms.Controls.SfButton();
            this.btnAmazonVendorSalesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnAmazonB2BSalesToTally
            // 
            this.btnAmazonB2BSalesToTally.AccessibleName = "Button";
            this.btnAmazonB2BSalesToTally.BackColor = System.Drawing.Color.Linen;
            this.btnAmazonB2BSalesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnAmazonB2BSalesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BSalesToTally.Location = new System.Drawing.Point(0, 0);
            this.btnAmazonB2BSalesToTally.Name = "btnAmazonB2BSalesToTally";
            this.btnAmazonB2BSalesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnAmazonB2BSalesToTally.Style.BackColor = System.Drawing.Color.Linen;
            this.btnAmazonB2BSalesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnAmazonB2BSalesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BSalesToTally.Style.FocusedBackColor = System.Drawing.Color.Linen;
            this.btnAmazonB2BSalesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BSalesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnAmazonB2BSalesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BSalesToTally.Style.PressedBackColor = System.Drawing.Color.Linen;
            this.btnAmazonB2BSalesToTally.TabIndex = 14;
            this.btnAmazonB2BSalesToTally.Text = "Amazon (B2B) To Sales";
            this.btnAmazonB2BSalesToTally.UseVisualStyleBackColor = false;
            this.btnAmazonB2BSalesToTally.Click += new System.EventHandler(this.btnAmazonB2BSalesToTally_Click);
            // 
            // btnAmazonB2BSalesReturnToTally
            // 
            this.btnAmazonB2BSalesReturnToTally.AccessibleName = "Button";
            this.btnAmazonB2BSalesReturnToTally.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnAmazonB2BSalesReturnToTally.CausesValidation = false;
            this.btnAmazonB2BSalesReturnToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnAmazonB2BSalesReturnToTally.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BSalesReturnToTally.Location = new System.Drawing.Point(321, 0);
            this.btnAmazonB2BSalesReturnToTally.Name = "btnAmazonB2BSalesReturnToTally";
            this.btnAmazonB2BSalesReturnToTally.Size = new System.Drawing.Size(320, 56);
            this.btnAmazonB2BSalesReturnToTally.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnAmazonB2BSalesReturnToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnAmazonB2BSalesReturnToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BSalesReturnToTally.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnAmazonB2BSalesReturnToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BSalesReturnToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnAmazonB2BSalesReturnToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BSalesReturnToTally.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnAmazonB2BSalesReturnToTally.TabIndex = 33;
            this.btnAmazonB2BSalesReturnToTally.Text = "Amazon (B2B) To Sales Return";
            this.btnAmazonB2BSalesReturnToTally.UseVisualStyleBackColor = false;
            this.btnAmazonB2BSalesReturnToTally.Click += new System.EventHandler(this.btnAmazonB2BSalesReturnToTally_Click);
            // 
            // btnAmazonB2BPaymentToTally
            // 
            this.btnAmazonB2BPaymentToTally.AccessibleName = "Button";
            this.btnAmazonB2BPaymentToTally.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnAmazonB2BPaymentToTally.CausesValidation = false;
            this.btnAmazonB2BPaymentToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnAmazonB2BPaymentToTally.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BPaymentToTally.Location = new System.Drawing.Point(642, 0);
            this.btnAmazonB2BPaymentToTally.Name = "btnAmazonB2BPaymentToTally";
            this.btnAmazonB2BPaymentToTally.Size = new System.Drawing.Size(320, 56);
            this.btnAmazonB2BPaymentToTally.Style.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnAmazonB2BPaymentToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnAmazonB2BPaymentToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BPaymentToTally.Style.FocusedBackColor = System.Drawing.Color.LemonChiffon;
            this.btnAmazonB2BPaymentToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BPaymentToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnAmazonB2BPaymentToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2BPaymentToTally.Style.PressedBackColor = System.Drawing.Color.LemonChiffon;
            this.btnAmazonB2BPaymentToTally.TabIndex = 34;
            this.btnAmazonB2BPaymentToTally.Text = "Amazon Payment Settlements";
            this.btnAmazonB2BPaymentToTally.UseVisualStyleBackColor = false;
            this.btnAmazonB2BPaymentToTally.Click += new System.EventHandler(this.btnAmazonB2BPaymentToTally_Click);
            // 
            // btnAmazonB2CSalesReturnToTally
            // 
            this.btnAmazonB2CSalesReturnToTally.AccessibleName = "Button";
            this.btnAmazonB2CSalesReturnToTally.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnAmazonB2CSalesReturnToTally.CausesValidation = false;
            this.btnAmazonB2CSalesReturnToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnAmazonB2CSalesReturnToTally.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2CSalesReturnToTally.Location = new System.Drawing.Point(321, 57);
            this.btnAmazonB2CSalesReturnToTally.Name = "btnAmazonB2CSalesReturnToTally";
            this.btnAmazonB2CSalesReturnToTally.Size = new System.Drawing.Size(320, 56);
            this.btnAmazonB2CSalesReturnToTally.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnAmazonB2CSalesReturnToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnAmazonB2CSalesReturnToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2CSalesReturnToTally.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnAmazonB2CSalesReturnToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2CSalesReturnToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnAmazonB2CSalesReturnToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2CSalesReturnToTally.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnAmazonB2CSalesReturnToTally.TabIndex = 36;
            this.btnAmazonB2CSalesReturnToTally.Text = "Amazon (B2C) To Sales Return";
            this.btnAmazonB2CSalesReturnToTally.UseVisualStyleBackColor = false;
            this.btnAmazonB2CSalesReturnToTally.Click += new System.EventHandler(this.btnAmazonB2CSalesReturnToTally_Click);
            // 
            // btnAmazonB2CSalesToTally
            // 
            this.btnAmazonB2CSalesToTally.AccessibleName = "Button";
            this.btnAmazonB2CSalesToTally.BackColor = System.Drawing.Color.Linen;
            this.btnAmazonB2CSalesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnAmazonB2CSalesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2CSalesToTally.Location = new System.Drawing.Point(0, 57);
            this.btnAmazonB2CSalesToTally.Name = "btnAmazonB2CSalesToTally";
            this.btnAmazonB2CSalesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnAmazonB2CSalesToTally.Style.BackColor = System.Drawing.Color.Linen;
            this.btnAmazonB2CSalesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnAmazonB2CSalesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2CSalesToTally.Style.FocusedBackColor = System.Drawing.Color.Linen;
            this.btnAmazonB2CSalesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2CSalesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnAmazonB2CSalesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnAmazonB2CSalesToTally.Style.PressedBackColor = System.Drawing.Color.Linen;
            this.btnAmazonB2CSalesToTally.TabIndex = 35;
            this.btnAmazonB2CSalesToTally.Text = "Amazon (B2C) To Sales";
            this.btnAmazonB2CSalesToTally.UseVisualStyleBackColor = false;
            this.btnAmazonB2CSalesToTally.Click += new System.EventHandler(this.btnAmazonB2CSalesToTally_Click);
            // 
            // btnAmazonTcsTdsToTallyJournal
            // 
            this.btnAmazonTcsTdsToTallyJournal.AccessibleName = "Button";
            this.btnAmazonTcsTdsToTallyJournal.BackColor = System.Drawing.Color.Linen;
            this.btnAmazonTcsTdsToTallyJournal.CausesValidation = false;
            this.btnAmazonTcsTdsToTallyJournal.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnAmazonTcsTdsToTallyJournal.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonTcsTdsToTallyJournal.Location = new System.Drawing.Point(642, 57);
            this.btnAmazonTcsTdsToTallyJournal.Name = "btnAmazonTcsTdsToTallyJournal";
            this.btnAmazonTcsTdsToTallyJournal.Size = new System.Drawing.Size(320, 56);
            this.btnAmazonTcsTdsToTallyJournal.Style.BackColor = System.Drawing.Color.Linen;
            this.btnAmazonTcsTdsToTallyJournal.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnAmazonTcsTdsToTallyJournal.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnAmazonTcsTdsToTallyJournal.Style.FocusedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnAmazonTcsTdsToTallyJournal.Style.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonTcsTdsToTallyJournal.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnAmazonTcsTdsToTallyJournal.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnAmazonTcsTdsToTallyJournal.Style.PressedBackColor = System.Drawing.Color.WhiteSmoke;
            this.btnAmazonTcsTdsToTallyJournal.TabIndex = 37;
            this.btnAmazonTcsTdsToTallyJournal.Text = "Amazon TCS/TDS Entries";
            this.btnAmazonTcsTdsToTallyJournal.UseVisualStyleBackColor = false;
            this.btnAmazonTcsTdsToTallyJournal.Click += new System.EventHandler(this.btnAmazonTcsTdsToTallyJournal_Click);
            // 
            // btnAmazonVendorSalesToTally
            // 
            this.btnAmazonVendorSalesToTally.AccessibleName = "Button";
            this.btnAmazonVendorSalesToTally.BackColor = System.Drawing.Color.Snow;
            this.btnAmazonVendorSalesToTally.CausesValidation = false;
            this.btnAmazonVendorSalesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnAmazonVendorSalesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonVendorSalesToTally.Location = new System.Drawing.Point(321, 114);
            this.btnAmazonVendorSalesToTally.Name = "btnAmazonVendorSalesToTally";
            this.btnAmazonVendorSalesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnAmazonVendorSalesToTally.Style.BackColor = System.Drawing.Color.Snow;
            this.btnAmazonVendorSalesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnAmazonVendorSalesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnAmazonVendorSalesToTally.Style.FocusedBackColor = System.Drawing.Color.Snow;
            this.btnAmazonVendorSalesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnAmazonVendorSalesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnAmazonVendorSalesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnAmazonVendorSalesToTally.Style.PressedBackColor = System.Drawing.Color.Snow;
            this.btnAmazonVendorSalesToTally.TabIndex = 38;
            this.btnAmazonVendorSalesToTally.Text = "Amazon Vendor To Sales";
            this.btnAmazonVendorSalesToTally.UseVisualStyleBackColor = false;
            this.btnAmazonVendorSalesToTally.Click += new System.EventHandler(this.btnAmazonVendorSalesToTally_Click);
            // 
            // AmazonToTallyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Ivory;
            this.ClientSize = new System.Drawing.Size(964, 171);
            this.Controls.Add(this.btnAmazonVendorSalesToTally);
            this.Controls.Add(this.btnAmazonTcsTdsToTallyJournal);
            this.Controls.Add(this.btnAmazonB2CSalesReturnToTally);
            this.Controls.Add(this.btnAmazonB2CSalesToTally);
            this.Controls.Add(this.btnAmazonB2BPaymentToTally);
            this.Controls.Add(this.btnAmazonB2BSalesReturnToTally);
            this.Controls.Add(this.btnAmazonB2BSalesToTally);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AmazonToTallyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Amazon To Tally Form";
            this.ResumeLayout(false);
        }

        private Syncfusion.WinForms.Controls.SfButton btnAmazonB2BSalesToTally;
        private Syncfusion.WinForms.Controls.SfButton btnAmazonB2BSalesReturnToTally;
        private Syncfusion.WinForms.Controls.SfButton btnAmazonB2BPaymentToTally;
        private Syncfusion.WinForms.Controls.SfButton btnAmazonB2CSalesReturnToTally;
        private Syncfusion.WinForms.Controls.SfButton btnAmazonB2CSalesToTally;
        private Syncfusion.WinForms.Controls.SfButton btnAmazonTcsTdsToTallyJournal;
        private Syncfusion.WinForms.Controls.SfButton btnAmazonVendorSalesToTally;
    }
}
