using Syncfusion.WinForms.Input.Events;
using Syncfusion.WinForms.ListView;
using System.ComponentModel;
using System.Windows.Forms;

namespace JaldeTix.ECommerce.Zerodha
{
    partial class ZerodhaToTallyForm
    {
        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Syncfusion.WinForms.Controls.SfButton btnZerodhaContractNotesToTally;
        private Syncfusion.WinForms.Controls.SfButton btnZerodhaTaxPnlToTally;
        private Syncfusion.WinForms.Controls.SfButton btnZerodhaDpAmcChargesToTally;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZerodhaToTallyForm));
            this.btnZerodhaContractNotesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnZerodhaTaxPnlToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnZerodhaDpAmcChargesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnZerodhaContractNotesToTally
            // 
            this.btnZerodhaContractNotesToTally.AccessibleName = "Button";
            this.btnZerodhaContractNotesToTally.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnZerodhaContractNotesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnZerodhaContractNotesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnZerodhaContractNotesToTally.Location = new System.Drawing.Point(-2, 1);
            this.btnZerodhaContractNotesToTally.Name = "btnZerodhaContractNotesToTally";
            this.btnZerodhaContractNotesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnZerodhaContractNotesToTally.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnZerodhaContractNotesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnZerodhaContractNotesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnZerodhaContractNotesToTally.Style.FocusedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnZerodhaContractNotesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnZerodhaContractNotesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnZerodhaContractNotesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnZerodhaContractNotesToTally.Style.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnZerodhaContractNotesToTally.TabIndex = 20;
            this.btnZerodhaContractNotesToTally.Text = "Contract Notes";
            this.btnZerodhaContractNotesToTally.UseVisualStyleBackColor = false;
            this.btnZerodhaContractNotesToTally.Click += new System.EventHandler(this.btnZerodhaGstr1ToTally_Click);
            // 
            // btnZerodhaTaxPnlToTally
            // 
            this.btnZerodhaTaxPnlToTally.AccessibleName = "Button";
            this.btnZerodhaTaxPnlToTally.BackColor = System.Drawing.Color.Pink;
            this.btnZerodhaTaxPnlToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnZerodhaTaxPnlToTally.ForeColor = System.Drawing.Color.Black;
            this.btnZerodhaTaxPnlToTally.Location = new System.Drawing.Point(319, 1);
            this.btnZerodhaTaxPnlToTally.Name = "btnZerodhaTaxPnlToTally";
            this.btnZerodhaTaxPnlToTally.Size = new System.Drawing.Size(320, 56);
            this.btnZerodhaTaxPnlToTally.Style.BackColor = System.Drawing.Color.Pink;
            this.btnZerodhaTaxPnlToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnZerodhaTaxPnlToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnZerodhaTaxPnlToTally.Style.FocusedBackColor = System.Drawing.Color.SteelBlue;
            this.btnZerodhaTaxPnlToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnZerodhaTaxPnlToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnZerodhaTaxPnlToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnZerodhaTaxPnlToTally.Style.PressedBackColor = System.Drawing.Color.SteelBlue;
            this.btnZerodhaTaxPnlToTally.TabIndex = 21;
            this.btnZerodhaTaxPnlToTally.Text = "Tax PnL";
            this.btnZerodhaTaxPnlToTally.UseVisualStyleBackColor = false;
            this.btnZerodhaTaxPnlToTally.Click += new System.EventHandler(this.btnZerodhaTaxPnlToTally_Click);
            // 
            // btnZerodhaDpAmcChargesToTally
            // 
            this.btnZerodhaDpAmcChargesToTally.AccessibleName = "Button";
            this.btnZerodhaDpAmcChargesToTally.BackColor = System.Drawing.Color.Thistle;
            this.btnZerodhaDpAmcChargesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnZerodhaDpAmcChargesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnZerodhaDpAmcChargesToTally.Location = new System.Drawing.Point(640, 1);
            this.btnZerodhaDpAmcChargesToTally.Name = "btnZerodhaDpAmcChargesToTally";
            this.btnZerodhaDpAmcChargesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnZerodhaDpAmcChargesToTally.Style.BackColor = System.Drawing.Color.Thistle;
            this.btnZerodhaDpAmcChargesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnZerodhaDpAmcChargesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnZerodhaDpAmcChargesToTally.Style.FocusedBackColor = System.Drawing.Color.Thistle;
            this.btnZerodhaDpAmcChargesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnZerodhaDpAmcChargesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnZerodhaDpAmcChargesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnZerodhaDpAmcChargesToTally.Style.PressedBackColor = System.Drawing.Color.Thistle;
            this.btnZerodhaDpAmcChargesToTally.TabIndex = 22;
            this.btnZerodhaDpAmcChargesToTally.Text = "DP And AMC Charges";
            this.btnZerodhaDpAmcChargesToTally.UseVisualStyleBackColor = false;
            this.btnZerodhaDpAmcChargesToTally.Click += new System.EventHandler(this.btnZerodhaDpAmcChargesToTally_Click);
            // 
            // ZerodhaToTallyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(960, 58);
            this.Controls.Add(this.btnZerodhaDpAmcChargesToTally);
            this.Controls.Add(this.btnZerodhaTaxPnlToTally);
            this.Controls.Add(this.btnZerodhaContractNotesToTally);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ZerodhaToTallyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zerodha To Tally Form";
            this.ResumeLayout(false);
        }
    }
}
