using Syncfusion.WinForms.Controls;

namespace JaldeTix.ECommerce.Meesho
{
    partial class MeeshoToTallyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeeshoToTallyForm));
            this.btnMeeshoB2CSalesReturnToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnMeeshoB2CSalesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnMeeshoB2CSalesReturnToTally
            // 
            this.btnMeeshoB2CSalesReturnToTally.AccessibleName = "Button";
            this.btnMeeshoB2CSalesReturnToTally.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnMeeshoB2CSalesReturnToTally.CausesValidation = false;
            this.btnMeeshoB2CSalesReturnToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnMeeshoB2CSalesReturnToTally.ForeColor = System.Drawing.Color.Black;
            this.btnMeeshoB2CSalesReturnToTally.Location = new System.Drawing.Point(321, 1);
            this.btnMeeshoB2CSalesReturnToTally.Name = "btnMeeshoB2CSalesReturnToTally";
            this.btnMeeshoB2CSalesReturnToTally.Size = new System.Drawing.Size(320, 56);
            this.btnMeeshoB2CSalesReturnToTally.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnMeeshoB2CSalesReturnToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnMeeshoB2CSalesReturnToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnMeeshoB2CSalesReturnToTally.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnMeeshoB2CSalesReturnToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnMeeshoB2CSalesReturnToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnMeeshoB2CSalesReturnToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnMeeshoB2CSalesReturnToTally.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnMeeshoB2CSalesReturnToTally.TabIndex = 36;
            this.btnMeeshoB2CSalesReturnToTally.Text = "Meesho (B2C) To Sales Return";
            this.btnMeeshoB2CSalesReturnToTally.UseVisualStyleBackColor = false;
            this.btnMeeshoB2CSalesReturnToTally.Click += new System.EventHandler(this.btnMeeshoB2CSalesReturnToTally_Click);
            // 
            // btnMeeshoB2CSalesToTally
            // 
            this.btnMeeshoB2CSalesToTally.AccessibleName = "Button";
            this.btnMeeshoB2CSalesToTally.BackColor = System.Drawing.Color.Linen;
            this.btnMeeshoB2CSalesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnMeeshoB2CSalesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnMeeshoB2CSalesToTally.Location = new System.Drawing.Point(0, 1);
            this.btnMeeshoB2CSalesToTally.Name = "btnMeeshoB2CSalesToTally";
            this.btnMeeshoB2CSalesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnMeeshoB2CSalesToTally.Style.BackColor = System.Drawing.Color.Linen;
            this.btnMeeshoB2CSalesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnMeeshoB2CSalesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnMeeshoB2CSalesToTally.Style.FocusedBackColor = System.Drawing.Color.Linen;
            this.btnMeeshoB2CSalesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnMeeshoB2CSalesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnMeeshoB2CSalesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnMeeshoB2CSalesToTally.Style.PressedBackColor = System.Drawing.Color.Linen;
            this.btnMeeshoB2CSalesToTally.TabIndex = 35;
            this.btnMeeshoB2CSalesToTally.Text = "Meesho (B2C) To Sales";
            this.btnMeeshoB2CSalesToTally.UseVisualStyleBackColor = false;
            this.btnMeeshoB2CSalesToTally.Click += new System.EventHandler(this.btnMeeshoB2CSalesToTally_Click);
            // 
            // MeeshoToTallyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Ivory;
            this.ClientSize = new System.Drawing.Size(643, 59);
            this.Controls.Add(this.btnMeeshoB2CSalesReturnToTally);
            this.Controls.Add(this.btnMeeshoB2CSalesToTally);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MeeshoToTallyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Meesho To Tally Form";
            this.ResumeLayout(false);

        }

        #endregion
        private SfButton btnMeeshoB2CSalesReturnToTally;
        private SfButton btnMeeshoB2CSalesToTally;
    }
}
