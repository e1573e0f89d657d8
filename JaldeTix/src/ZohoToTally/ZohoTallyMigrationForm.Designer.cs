using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using System.Drawing;
using Syncfusion.WinForms.Controls;

namespace JaldeTix.ZohoToTally
{
    partial class ZohoTallyMigrationForm
    {
        private IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZohoTallyMigrationForm));
            this.btnZohoConfiguration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnZohoToTallyLedgersMigrations = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            this.btnZohoConfiguration.AccessibleName = "Button";  
                        
            this.btnZohoConfiguration.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnZohoConfiguration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnZohoConfiguration.ForeColor = System.Drawing.Color.Black;

            this.btnZohoConfiguration.Location = new System.Drawing.Point(1, 0);
            this.btnZohoConfiguration.Name = "btnZohoConfiguration";
            this.btnZohoConfiguration.Size = new System.Drawing.Size(320, 56);
            this.btnZohoConfiguration.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnZohoConfiguration.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnZohoConfiguration.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnZohoConfiguration.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnZohoConfiguration.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnZohoConfiguration.Style.ForeColor = System.Drawing.Color.Black;
            this.btnZohoConfiguration.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnZohoConfiguration.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnZohoConfiguration.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnZohoConfiguration.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnZohoConfiguration.TabIndex = 27;
            this.btnZohoConfiguration.Text = "Zoho Configuration";
            this.btnZohoConfiguration.UseVisualStyleBackColor = false;
            this.btnZohoConfiguration.Click += new System.EventHandler(this.btnZohoConfiguration_Click);                       

            this.btnZohoToTallyLedgersMigrations.AccessibleName = "Button";
            this.btnZohoToTallyLedgersMigrations.BackColor = System.Drawing.Color.LavenderBlush;
            this.btnZohoToTallyLedgersMigrations.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnZohoToTallyLedgersMigrations.ForeColor = System.Drawing.Color.Black;
                        
            this.btnZohoToTallyLedgersMigrations.Location = new System.Drawing.Point(322, 0);
            this.btnZohoToTallyLedgersMigrations.Name = "btnZohoToTallyLedgersMigrations";
            this.btnZohoToTallyLedgersMigrations.Size = new System.Drawing.Size(320, 56);
            this.btnZohoToTallyLedgersMigrations.Style.BackColor = System.Drawing.Color.LavenderBlush;
            this.btnZohoToTallyLedgersMigrations.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnZohoToTallyLedgersMigrations.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnZohoToTallyLedgersMigrations.Style.FocusedBackColor = System.Drawing.Color.LavenderBlush;
            this.btnZohoToTallyLedgersMigrations.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnZohoToTallyLedgersMigrations.Style.ForeColor = System.Drawing.Color.Black;
            this.btnZohoToTallyLedgersMigrations.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnZohoToTallyLedgersMigrations.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnZohoToTallyLedgersMigrations.Style.PressedBackColor = System.Drawing.Color.LavenderBlush;
            this.btnZohoToTallyLedgersMigrations.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnZohoToTallyLedgersMigrations.TabIndex = 28;
            this.btnZohoToTallyLedgersMigrations.Text = "Ledgers Migration";
            this.btnZohoToTallyLedgersMigrations.UseVisualStyleBackColor = false;
            this.btnZohoToTallyLedgersMigrations.Click += new System.EventHandler(this.btnZohoToTallyLedgersMigrations_Click);            
                        
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Linen;
            this.ClientSize = new System.Drawing.Size(643, 57);
            this.Controls.Add(this.btnZohoToTallyLedgersMigrations);            
            this.Controls.Add(this.btnZohoConfiguration);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "ZohoTallyMigrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Migration: Zoho -> Tally";
            this.Load += new System.EventHandler(this.ZohoTallyMigrationForm_Load);
            this.ResumeLayout(false);
        }

        private SfButton btnZohoConfiguration;
        private SfButton btnZohoToTallyLedgersMigrations;
    }
}
