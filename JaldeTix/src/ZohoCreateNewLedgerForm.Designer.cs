using System.Windows.Forms;
using Syncfusion.WinForms.Controls;

namespace JaldeTix
{
    partial class ZohoCreateNewLedgerForm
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
            this.ledgersGrid = new DataGridView();
            this.btnCreate = new SfButton();
            this.SuspendLayout();
            this.ledgersGrid.AllowUserToAddRows = false;
            this.ledgersGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ledgersGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.ledgersGrid.Location = new System.Drawing.Point(0, 0);
            this.ledgersGrid.Name = "ledgersGrid";
            this.ledgersGrid.Size = new System.Drawing.Size(800, 400);
            this.btnCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCreate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnCreate.Location = new System.Drawing.Point(640, 406);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(150, 36);
            this.btnCreate.Text = "Create";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            this.Controls.Add(this.ledgersGrid);
            this.Controls.Add(this.btnCreate);
            this.BackColor = System.Drawing.Color.Linen;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "ZohoCreateNewLedgerForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Create Ledgers in Zoho";
            this.ResumeLayout(false);
        }

        private DataGridView ledgersGrid;
        private SfButton btnCreate;
    }
}
