using System.Windows.Forms;
using Syncfusion.WinForms.Controls;

namespace JaldeTix
{
    partial class QuickBooksFetchCriteriaForm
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
            this.lblStartDate = new Label { Text = "From Date", Location = new System.Drawing.Point(12, 15), Size = new System.Drawing.Size(80, 23) };
            this.dtpStartDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new System.Drawing.Point(98, 12), Size = new System.Drawing.Size(150, 23), TabIndex = 0 };
            this.lblEndDate = new Label { Text = "To Date", Location = new System.Drawing.Point(12, 49), Size = new System.Drawing.Size(80, 23) };
            this.dtpEndDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new System.Drawing.Point(98, 46), Size = new System.Drawing.Size(150, 23), TabIndex = 1 };
            this.btnOk = new SfButton { Text = "Fetch", Location = new System.Drawing.Point(98, 82), Size = new System.Drawing.Size(150, 32), TabIndex = 2 };
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.Controls.Add(this.lblStartDate);
            this.Controls.Add(this.dtpStartDate);
            this.Controls.Add(this.lblEndDate);
            this.Controls.Add(this.dtpEndDate);
            this.Controls.Add(this.btnOk);
            this.BackColor = System.Drawing.Color.Linen;
            this.ClientSize = new System.Drawing.Size(262, 126);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "QuickBooksFetchCriteriaForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Fetch Criteria";
            this.ResumeLayout(false);
        }

        private Label lblStartDate;
        private DateTimePicker dtpStartDate;
        private Label lblEndDate;
        private DateTimePicker dtpEndDate;
        private SfButton btnOk;
    }
}
