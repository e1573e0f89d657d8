using System.Windows.Forms;
using Syncfusion.WinForms.Controls;

namespace JaldeTix.Zoho
{
    partial class ZohoMasterConfigurationForm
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

        private TextBox AddField(string caption, int row)
        {
            var label = new Label { Text = caption, Location = new System.Drawing.Point(12, 15 + row * 34), Size = new System.Drawing.Size(110, 23) };
            var textBox = new TextBox { Location = new System.Drawing.Point(128, 12 + row * 34), Size = new System.Drawing.Size(360, 23), TabIndex = row };
            this.Controls.Add(label);
            this.Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtOrganizationId = AddField("Organization Id", 0);
            this.txtClientId = AddField("Client Id", 1);
            this.txtClientSecret = AddField("Client Secret", 2);
            this.txtCode = AddField("Code", 3);
            this.txtAccessToken = AddField("Access Token", 4);
            this.txtRefreshToken = AddField("Refresh Token", 5);
            this.btnGenerateToken = new SfButton { Text = "Generate Token", Location = new System.Drawing.Point(128, 218), Size = new System.Drawing.Size(175, 32), TabIndex = 6 };
            this.btnGenerateToken.Click += new System.EventHandler(this.btnGenerateToken_Click);
            this.btnSave = new SfButton { Text = "Save", Location = new System.Drawing.Point(313, 218), Size = new System.Drawing.Size(175, 32), TabIndex = 7 };
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.Controls.Add(this.btnGenerateToken);
            this.Controls.Add(this.btnSave);
            this.BackColor = System.Drawing.Color.Linen;
            this.ClientSize = new System.Drawing.Size(500, 262);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ZohoMasterConfigurationForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Zoho Master Configuration";
            this.FormClosed += new FormClosedEventHandler(this.ZohoMasterConfigurationForm_FormClosed);
            this.ResumeLayout(false);
        }

        private TextBox txtOrganizationId;
        private TextBox txtClientId;
        private TextBox txtClientSecret;
        private TextBox txtCode;
        private TextBox txtAccessToken;
        private TextBox txtRefreshToken;
        private SfButton btnGenerateToken;
        private SfButton btnSave;
    }
}
