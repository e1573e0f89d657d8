using System.Windows.Forms;
using Syncfusion.WinForms.Controls;

namespace JaldeTix
{
    partial class QuickBooksOpeningBalanceDateSelectorForm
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
            this.lblOpeningBalanceDate = new Label { Text = "Opening Balance Date", Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(130, 23) };
            this.dtpOpeningBalanceDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new System.Drawing.Point(148, 12), Size = new System.Drawing.Size(150, 23), TabIndex = 0 };
            this.btnOk = new SfButton { Text = "OK", Location = new System.Drawing.Point(148, 48), Size = new System.Drawing.Size(150, 32), TabIndex = 1 };
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.Controls.Add(this.lblOpeningBalanceDate);
            this.Controls.Add(this.dtpOpeningBalanceDate);
            this.Controls.Add(this.btnOk);
            this.BackColor = System.Drawing.Color.Linen;
            this.ClientSize = new System.Drawing.Size(312, 92);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "QuickBooksOpeningBalanceDateSelectorForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Opening Balance Date";
            this.ResumeLayout(false);
        }

        private Label lblOpeningBalanceDate;
        private DateTimePicker dtpOpeningBalanceDate;
        private SfButton btnOk;
    }
}
