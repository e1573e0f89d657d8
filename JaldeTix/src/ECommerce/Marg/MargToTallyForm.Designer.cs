namespace JaldeTix.ECommerce.Marg
{
    partial class MargToTallyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MargToTallyForm));
            this.btnMargBankToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnMargGstr2ToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnMargGstr1ToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnMargGstr1CreditNotesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnMargGstr2DebitNotesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnMargBankToTally
            // 
            this.btnMargBankToTally.AccessibleName = "Button";
            this.btnMargBankToTally.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnMargBankToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnMargBankToTally.Location = new System.Drawing.Point(641, 1);
            this.btnMargBankToTally.Name = "btnMargBankToTally";
            this.btnMargBankToTally.Size = new System.Drawing.Size(320, 56);
            this.btnMargBankToTally.Style.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnMargBankToTally.Style.DisabledBackColor = System.Drawing.Color.LemonChiffon;
            this.btnMargBankToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnMargBankToTally.Style.FocusedBackColor = System.Drawing.Color.LemonChiffon;
            this.btnMargBankToTally.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnMargBankToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnMargBankToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnMargBankToTally.Style.PressedBackColor = System.Drawing.Color.LemonChiffon;
            this.btnMargBankToTally.TabIndex = 22;
            this.btnMargBankToTally.Text = "Marg (Payment/Receipt) To Bank";
            this.btnMargBankToTally.UseVisualStyleBackColor = false;
            this.btnMargBankToTally.Click += new System.EventHandler(this.btnMargBankToTally_Click);
            // 
            // btnMargGstr2ToTally
            // 
            this.btnMargGstr2ToTally.AccessibleName = "Button";
            this.btnMargGstr2ToTally.BackColor = System.Drawing.Color.MistyRose;
            this.btnMargGstr2ToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnMargGstr2ToTally.ForeColor = System.Drawing.Color.Black;
            this.btnMargGstr2ToTally.Location = new System.Drawing.Point(320, 1);
            this.btnMargGstr2ToTally.Name = "btnMargGstr2ToTally";
            this.btnMargGstr2ToTally.Size = new System.Drawing.Size(320, 56);
            this.btnMargGstr2ToTally.Style.BackColor = System.Drawing.Color.MistyRose;
            this.btnMargGstr2ToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnMargGstr2ToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnMargGstr2ToTally.Style.FocusedBackColor = System.Drawing.Color.MistyRose;
            this.btnMargGstr2ToTally.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnMargGstr2ToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnMargGstr2ToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnMargGstr2ToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnMargGstr2ToTally.Style.PressedBackColor = System.Drawing.Color.MistyRose;
            this.btnMargGstr2ToTally.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnMargGstr2ToTally.TabIndex = 21;
            this.btnMargGstr2ToTally.Text = "Marg (GSTR2) To Purchase";
            this.btnMargGstr2ToTally.UseVisualStyleBackColor = false;
            this.btnMargGstr2ToTally.Click += new System.EventHandler(this.btnMargGstr2ToTally_Click);
            // 
            // btnMargGstr1ToTally
            // 
            this.btnMargGstr1ToTally.AccessibleName = "Button";
            this.btnMargGstr1ToTally.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btnMargGstr1ToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnMargGstr1ToTally.ForeColor = System.Drawing.Color.Black;
            this.btnMargGstr1ToTally.Location = new System.Drawing.Point(-2, 1);
            this.btnMargGstr1ToTally.Name = "btnMargGstr1ToTally";
            this.btnMargGstr1ToTally.Size = new System.Drawing.Size(320, 56);
            this.btnMargGstr1ToTally.Style.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btnMargGstr1ToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnMargGstr1ToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnMargGstr1ToTally.Style.FocusedBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btnMargGstr1ToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnMargGstr1ToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnMargGstr1ToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnMargGstr1ToTally.Style.PressedBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            this.btnMargGstr1ToTally.TabIndex = 20;
            this.btnMargGstr1ToTally.Text = "Marg (GSTR1) To Sales";
            this.btnMargGstr1ToTally.UseVisualStyleBackColor = false;
            this.btnMargGstr1ToTally.Click += new System.EventHandler(this.btnMargGstr1ToTally_Click);
            // 
            // btnMargGstr1CreditNotesToTally
            // 
            this.btnMargGstr1CreditNotesToTally.AccessibleName = "Button";
            this.btnMargGstr1CreditNotesToTally.BackColor = System.Drawing.Color.SeaShell;
            this.btnMargGstr1CreditNotesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnMargGstr1CreditNotesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnMargGstr1CreditNotesToTally.Location = new System.Drawing.Point(-2, 58);
            this.btnMargGstr1CreditNotesToTally.Name = "btnMargGstr1CreditNotesToTally";
            this.btnMargGstr1CreditNotesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnMargGstr1CreditNotesToTally.Style.BackColor = System.Drawing.Color.SeaShell;
            this.btnMargGstr1CreditNotesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnMargGstr1CreditNotesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnMargGstr1CreditNotesToTally.Style.FocusedBackColor = System.Drawing.Color.SeaShell;
            this.btnMargGstr1CreditNotesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnMargGstr1CreditNotesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnMargGstr1CreditNotesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnMargGstr1CreditNotesToTally.Style.PressedBackColor = System.Drawing.Color.SeaShell;
            this.btnMargGstr1CreditNotesToTally.TabIndex = 23;
            this.btnMargGstr1CreditNotesToTally.Text = "Marg (GSTR1) To Credit Notes";
            this.btnMargGstr1CreditNotesToTally.UseVisualStyleBackColor = false;
            this.btnMargGstr1CreditNotesToTally.Click += new System.EventHandler(this.btnMargGstr1CreditNotesToTally_Click);
            // 
            // btnMargGstr2DebitNotesToTally
            // 
            this.btnMargGstr2DebitNotesToTally.AccessibleName = "Button";
            this.btnMargGstr2DebitNotesToTally.BackColor = System.Drawing.Color.FloralWhite;
            this.btnMargGstr2DebitNotesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnMargGstr2DebitNotesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnMargGstr2DebitNotesToTally.Location = new System.Drawing.Point(320, 58);
            this.btnMargGstr2DebitNotesToTally.Name = "btnMargGstr2DebitNotesToTally";
            this.btnMargGstr2DebitNotesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnMargGstr2DebitNotesToTally.Style.BackColor = System.Drawing.Color.FloralWhite;
            this.btnMargGstr2DebitNotesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnMargGstr2DebitNotesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnMargGstr2DebitNotesToTally.Style.FocusedBackColor = System.Drawing.Color.FloralWhite;
            this.btnMargGstr2DebitNotesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnMargGstr2DebitNotesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnMargGstr2DebitNotesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnMargGstr2DebitNotesToTally.Style.PressedBackColor = System.Drawing.Color.FloralWhite;
            this.btnMargGstr2DebitNotesToTally.TabIndex = 24;
            this.btnMargGstr2DebitNotesToTally.Text = "Marg (GSTR2) To Debit Notes";
            this.btnMargGstr2DebitNotesToTally.UseVisualStyleBackColor = false;
            this.btnMargGstr2DebitNotesToTally.Click += new System.EventHandler(this.btnMargGstr2DebitNotesToTally_Click);
            // 
            // MargToTallyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(964, 116);
            this.Controls.Add(this.btnMargGstr2DebitNotesToTally);
            this.Controls.Add(this.btnMargGstr1CreditNotesToTally);
            this.Controls.Add(this.btnMargBankToTally);
            this.Controls.Add(this.btnMargGstr2ToTally);
            this.Controls.Add(this.btnMargGstr1ToTally);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MargToTallyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Marg To Tally Form";
            this.ResumeLayout(false);

        }

        #endregion

        private Syncfusion.WinForms.Controls.SfButton btnMargBankToTally;
        private Syncfusion.WinForms.Controls.SfButton btnMargGstr2ToTally;
        private Syncfusion.WinForms.Controls.SfButton btnMargGstr1ToTally;
        private Syncfusion.WinForms.Controls.SfButton btnMargGstr1CreditNotesToTally;
        private Syncfusion.WinForms.Controls.SfButton btnMargGstr2DebitNotesToTally;
    }
}
