using System.Windows.Forms;
using Syncfusion.WinForms.Controls;

namespace JaldeTix
{
    partial class QuickBooksImportBankStatement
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
            this.btnSelectFiles = new SfButton();
            this.SuspendLayout();
            this.btnSelectFiles.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnSelectFiles.Location = new System.Drawing.Point(1, 0);
            this.btnSelectFiles.Name = "btnSelectFiles";
            this.btnSelectFiles.Size = new System.Drawing.Size(320, 56);
            this.btnSelectFiles.Text = "Select Bank Statement Files";
            this.btnSelectFiles.Click += new System.EventHandler(this.btnSelectFiles_Click);
            this.Controls.Add(this.btnSelectFiles);
            this.BackColor = System.Drawing.Color.Linen;
            this.ClientSize = new System.Drawing.Size(322, 57);
            this.MinimizeBox = false;
            this.Name = "QuickBooksImportBankStatement";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Import Bank Statements";
            this.ResumeLayout(false);
        }

        private SfButton btnSelectFiles;
    }
}
