using System.Windows.Forms;
using Syncfusion.WinForms.Controls;

namespace JaldeTix
{
    partial class QuickBooksConfigurationForm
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
            this.SuspendLayout();
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblRealmId = new Label { Text = "Realm Id", Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(90, 23) };
            this.txtRealmId = new TextBox { Location = new System.Drawing.Point(108, 12), Size = new System.Drawing.Size(360, 23), TabIndex = 0 };
            this.lblAccessToken = new Label { Text = "Access Token", Location = new System.Drawing.Point(12, 49), Size = new System.Drawing.Size(90, 23) };
            this.txtAccessToken = new TextBox { Location = new System.Drawing.Point(108, 46), Size = new System.Drawing.Size(360, 23), TabIndex = 1 };
            this.btnSave = new SfButton { Text = "Save", Location = new System.Drawing.Point(318, 82), Size = new System.Drawing.Size(150, 32), TabIndex = 2 };
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Controls.Add(this.lblRealmId);
            this.Controls.Add(this.txtRealmId);
            this.Controls.Add(this.lblAccessToken);
            this.Controls.Add(this.txtAccessToken);
            this.Controls.Add(this.btnSave);
            this.BackColor = System.Drawing.Color.Linen;
            this.ClientSize = new System.Drawing.Size(480, 126);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "QuickBooksConfigurationForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Quick Books Configuration";
            this.ResumeLayout(false);
        }

        private Label lblRealmId;
        private TextBox txtRealmId;
        private Label lblAccessToken;
        private TextBox txtAccessToken;
        private SfButton btnSave;
    }
}
