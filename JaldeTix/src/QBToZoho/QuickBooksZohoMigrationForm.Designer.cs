namespace JaldeTix.QBToZoho
{
    partial class QuickBooksZohoMigrationForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickBooksZohoMigrationForm));
            this.btnZohoConfiguration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnQuickBooksConfiguration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnQuickBooksToZohoLedgersMigrations = new Syncfusion.WinForms.Controls.SfButton();
            this.btnPurchaseWithInventoryDataMigration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnSalesDataMigration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnSalesWithInventoryDataMigration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnJournalDataMigration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnPurchaseDataMigration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnImportBankStatements = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnZohoConfiguration
            // 
            this.btnZohoConfiguration.AccessibleName = "Button";
            this.btnZohoConfiguration.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnZohoConfiguration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnZohoConfiguration.ForeColor = System.Drawing.Color.Black;
            this.btnZohoConfiguration.Location = new System.Drawing.Point(320, 1);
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
            this.btnZohoConfiguration.TabIndex = 28;
            this.btnZohoConfiguration.Text = "Zoho Configuration";
            this.btnZohoConfiguration.UseVisualStyleBackColor = false;
            this.btnZohoConfiguration.Click += new System.EventHandler(this.btnZohoConfiguration_Click);
            // 
            // btnQuickBooksConfiguration
            // 
            this.btnQuickBooksConfiguration.AccessibleName = "Button";
            this.btnQuickBooksConfiguration.BackColor = System.Drawing.Color.LightYellow;
            this.btnQuickBooksConfiguration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnQuickBooksConfiguration.ForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksConfiguration.Location = new System.Drawing.Point(-1, 1);
            this.btnQuickBooksConfiguration.Name = "btnQuickBooksConfiguration";
            this.btnQuickBooksConfiguration.Size = new System.Drawing.Size(320, 56);
            this.btnQuickBooksConfiguration.Style.BackColor = System.Drawing.Color.LightYellow;
            this.btnQuickBooksConfiguration.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnQuickBooksConfiguration.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksConfiguration.Style.FocusedBackColor = System.Drawing.Color.LightYellow;
            this.btnQuickBooksConfiguration.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksConfiguration.Style.ForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksConfiguration.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnQuickBooksConfiguration.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksConfiguration.Style.PressedBackColor = System.Drawing.Color.LightYellow;
            this.btnQuickBooksConfiguration.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksConfiguration.TabIndex = 29;
            this.btnQuickBooksConfiguration.Text = "QuickBooks Configuration";
            this.btnQuickBooksConfiguration.UseVisualStyleBackColor = false;
            this.btnQuickBooksConfiguration.Click += new System.EventHandler(this.btnQuickBooksConfiguration_Click);
            // 
            // btnQuickBooksToZohoLedgersMigrations
            // 
            this.btnQuickBooksToZohoLedgersMigrations.AccessibleName = "Button";
            this.btnQuickBooksToZohoLedgersMigrations.BackColor = System.Drawing.Color.LavenderBlush;
            this.btnQuickBooksToZohoLedgersMigrations.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnQuickBooksToZohoLedgersMigrations.ForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToZohoLedgersMigrations.Location = new System.Drawing.Point(642, 1);
            this.btnQuickBooksToZohoLedgersMigrations.Name = "btnQuickBooksToZohoLedgersMigrations";
            this.btnQuickBooksToZohoLedgersMigrations.Size = new System.Drawing.Size(320, 56);
            this.btnQuickBooksToZohoLedgersMigrations.Style.BackColor = System.Drawing.Color.LavenderBlush;
            this.btnQuickBooksToZohoLedgersMigrations.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnQuickBooksToZohoLedgersMigrations.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToZohoLedgersMigrations.Style.FocusedBackColor = System.Drawing.Color.LavenderBlush;
            this.btnQuickBooksToZohoLedgersMigrations.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToZohoLedgersMigrations.Style.ForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToZohoLedgersMigrations.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnQuickBooksToZohoLedgersMigrations.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToZohoLedgersMigrations.Style.PressedBackColor = System.Drawing.Color.LavenderBlush;
            this.btnQuickBooksToZohoLedgersMigrations.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToZohoLedgersMigrations.TabIndex = 30;
            this.btnQuickBooksToZohoLedgersMigrations.Text = "Ledgers Migration";
            this.btnQuickBooksToZohoLedgersMigrations.UseVisualStyleBackColor = false;
            this.btnQuickBooksToZohoLedgersMigrations.Click += new System.EventHandler(this.btnQuickBooksToZohoLedgersMigrations_Click);
            // 
            // btnPurchaseWithInventoryDataMigration
            // 
            this.btnPurchaseWithInventoryDataMigration.AccessibleName = "Button";
            this.btnPurchaseWithInventoryDataMigration.BackColor = System.Drawing.Color.PeachPuff;
            this.btnPurchaseWithInventoryDataMigration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnPurchaseWithInventoryDataMigration.ForeColor = System.Drawing.Color.Black;
            this.btnPurchaseWithInventoryDataMigration.Location = new System.Drawing.Point(641, 58);
            this.btnPurchaseWithInventoryDataMigration.Name = "btnPurchaseWithInventoryDataMigration";
            this.btnPurchaseWithInventoryDataMigration.Size = new System.Drawing.Size(320, 56);
            this.btnPurchaseWithInventoryDataMigration.Style.BackColor = System.Drawing.Color.PeachPuff;
            this.btnPurchaseWithInventoryDataMigration.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnPurchaseWithInventoryDataMigration.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnPurchaseWithInventoryDataMigration.Style.FocusedBackColor = System.Drawing.Color.PeachPuff;
            this.btnPurchaseWithInventoryDataMigration.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnPurchaseWithInventoryDataMigration.Style.ForeColor = System.Drawing.Color.Black;
            this.btnPurchaseWithInventoryDataMigration.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnPurchaseWithInventoryDataMigration.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnPurchaseWithInventoryDataMigration.Style.PressedBackColor = System.Drawing.Color.PeachPuff;
            this.btnPurchaseWithInventoryDataMigration.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnPurchaseWithInventoryDataMigration.TabIndex = 33;
            this.btnPurchaseWithInventoryDataMigration.Text = "Purchase With Inventory Data";
            this.btnPurchaseWithInventoryDataMigration.UseVisualStyleBackColor = false;
            this.btnPurchaseWithInventoryDataMigration.Click += new System.EventHandler(this.btnPurchaseWithInventoryDataMigration_Click);
            // 
            // btnSalesDataMigration
            // 
            this.btnSalesDataMigration.AccessibleName = "Button";
            this.btnSalesDataMigration.BackColor = System.Drawing.Color.Pink;
            this.btnSalesDataMigration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnSalesDataMigration.ForeColor = System.Drawing.Color.Black;
            this.btnSalesDataMigration.Location = new System.Drawing.Point(320, 58);
            this.btnSalesDataMigration.Name = "btnSalesDataMigration";
            this.btnSalesDataMigration.Size = new System.Drawing.Size(320, 56);
            this.btnSalesDataMigration.Style.BackColor = System.Drawing.Color.Pink;
            this.btnSalesDataMigration.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnSalesDataMigration.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnSalesDataMigration.Style.FocusedBackColor = System.Drawing.Color.Pink;
            this.btnSalesDataMigration.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnSalesDataMigration.Style.ForeColor = System.Drawing.Color.Black;
            this.btnSalesDataMigration.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnSalesDataMigration.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnSalesDataMigration.Style.PressedBackColor = System.Drawing.Color.Pink;
            this.btnSalesDataMigration.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnSalesDataMigration.TabIndex = 32;
            this.btnSalesDataMigration.Text = "Sales Data";
            this.btnSalesDataMigration.UseVisualStyleBackColor = false;
            this.btnSalesDataMigration.Click += new System.EventHandler(this.btnSalesDataMigration_Click);
            // 
            // btnSalesWithInventoryDataMigration
            // 
            this.btnSalesWithInventoryDataMigration.AccessibleName = "Button";
            this.btnSalesWithInventoryDataMigration.BackColor = System.Drawing.Color.Snow;
            this.btnSalesWithInventoryDataMigration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnSalesWithInventoryDataMigration.ForeColor = System.Drawing.Color.Black;
            this.btnSalesWithInventoryDataMigration.Location = new System.Drawing.Point(-1, 58);
            this.btnSalesWithInventoryDataMigration.Name = "btnSalesWithInventoryDataMigration";
            this.btnSalesWithInventoryDataMigration.Size = new System.Drawing.Size(320, 56);
            this.btnSalesWithInventoryDataMigration.Style.BackColor = System.Drawing.Color.Snow;
            this.btnSalesWithInventoryDataMigration.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnSalesWithInventoryDataMigration.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnSalesWithInventoryDataMigration.Style.FocusedBackColor = System.Drawing.Color.Snow;
            this.btnSalesWithInventoryDataMigration.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnSalesWithInventoryDataMigration.Style.ForeColor = System.Drawing.Color.Black;
            this.btnSalesWithInventoryDataMigration.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnSalesWithInventoryDataMigration.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnSalesWithInventoryDataMigration.Style.PressedBackColor = System.Drawing.Color.Snow;
            this.btnSalesWithInventoryDataMigration.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnSalesWithInventoryDataMigration.TabIndex = 31;
            this.btnSalesWithInventoryDataMigration.Text = "Sales With Inventory Data";
            this.btnSalesWithInventoryDataMigration.UseVisualStyleBackColor = false;
            this.btnSalesWithInventoryDataMigration.Click += new System.EventHandler(this.btnSalesWithInventoryDataMigration_Click);
            // 
            // btnJournalDataMigration
            // 
            this.btnJournalDataMigration.AccessibleName = "Button";
            this.btnJournalDataMigration.BackColor = System.Drawing.Color.Lavender;
            this.btnJournalDataMigration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnJournalDataMigration.ForeColor = System.Drawing.Color.Black;
            this.btnJournalDataMigration.Location = new System.Drawing.Point(320, 115);
            this.btnJournalDataMigration.Name = "btnJournalDataMigration";
            this.btnJournalDataMigration.Size = new System.Drawing.Size(320, 56);
            this.btnJournalDataMigration.Style.BackColor = System.Drawing.Color.Lavender;
            this.btnJournalDataMigration.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnJournalDataMigration.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnJournalDataMigration.Style.FocusedBackColor = System.Drawing.Color.Lavender;
            this.btnJournalDataMigration.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnJournalDataMigration.Style.ForeColor = System.Drawing.Color.Black;
            this.btnJournalDataMigration.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnJournalDataMigration.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnJournalDataMigration.Style.PressedBackColor = System.Drawing.Color.Lavender;
            this.btnJournalDataMigration.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnJournalDataMigration.TabIndex = 35;
            this.btnJournalDataMigration.Text = "Journal Data";
            this.btnJournalDataMigration.UseVisualStyleBackColor = false;
            this.btnJournalDataMigration.Click += new System.EventHandler(this.btnJournalDataMigration_Click);
            // 
            // btnPurchaseDataMigration
            // 
            this.btnPurchaseDataMigration.AccessibleName = "Button";
            this.btnPurchaseDataMigration.BackColor = System.Drawing.Color.MistyRose;
            this.btnPurchaseDataMigration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnPurchaseDataMigration.ForeColor = System.Drawing.Color.Black;
            this.btnPurchaseDataMigration.Location = new System.Drawing.Point(-1, 115);
            this.btnPurchaseDataMigration.Name = "btnPurchaseDataMigration";
            this.btnPurchaseDataMigration.Size = new System.Drawing.Size(320, 56);
            this.btnPurchaseDataMigration.Style.BackColor = System.Drawing.Color.MistyRose;
            this.btnPurchaseDataMigration.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnPurchaseDataMigration.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnPurchaseDataMigration.Style.FocusedBackColor = System.Drawing.Color.MistyRose;
            this.btnPurchaseDataMigration.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnPurchaseDataMigration.Style.ForeColor = System.Drawing.Color.Black;
            this.btnPurchaseDataMigration.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnPurchaseDataMigration.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnPurchaseDataMigration.Style.PressedBackColor = System.Drawing.Color.MistyRose;
            this.btnPurchaseDataMigration.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnPurchaseDataMigration.TabIndex = 34;
            this.btnPurchaseDataMigration.Text = "Purchase Data";
            this.btnPurchaseDataMigration.UseVisualStyleBackColor = false;
            this.btnPurchaseDataMigration.Click += new System.EventHandler(this.btnPurchaseDataMigration_Click);
            // 
            // btnImportBankStatements
            // 
            this.btnImportBankStatements.AccessibleName = "Button";
            this.btnImportBankStatements.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnImportBankStatements.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnImportBankStatements.ForeColor = System.Drawing.Color.Black;
            this.btnImportBankStatements.Location = new System.Drawing.Point(641, 115);
            this.btnImportBankStatements.Name = "btnImportBankStatements";
            this.btnImportBankStatements.Size = new System.Drawing.Size(320, 56);
            this.btnImportBankStatements.Style.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnImportBankStatements.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnImportBankStatements.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnImportBankStatements.Style.FocusedBackColor = System.Drawing.Color.LemonChiffon;
            this.btnImportBankStatements.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnImportBankStatements.Style.ForeColor = System.Drawing.Color.Black;
            this.btnImportBankStatements.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnImportBankStatements.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnImportBankStatements.Style.PressedBackColor = System.Drawing.Color.LemonChiffon;
            this.btnImportBankStatements.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnImportBankStatements.TabIndex = 36;
            this.btnImportBankStatements.Text = "Import Bank Statements";
            this.btnImportBankStatements.UseVisualStyleBackColor = false;
            this.btnImportBankStatements.Click += new System.EventHandler(this.btnImportBankStatements_Click);
            // 
            // QuickBooksZohoMigrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(964, 173);
            this.Controls.Add(this.btnImportBankStatements);
            this.Controls.Add(this.btnJournalDataMigration);
            this.Controls.Add(this.btnPurchaseDataMigration);
            this.Controls.Add(this.btnPurchaseWithInventoryDataMigration);
            this.Controls.Add(this.btnSalesDataMigration);
            this.Controls.Add(this.btnSalesWithInventoryDataMigration);
            this.Controls.Add(this.btnQuickBooksToZohoLedgersMigrations);
            this.Controls.Add(this.btnQuickBooksConfiguration);
            this.Controls.Add(this.btnZohoConfiguration);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "QuickBooksZohoMigrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Migration: QuickBooks -> Zoho";
            this.Load += new System.EventHandler(this.QuickBooksZohoMigrationForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private Syncfusion.WinForms.Controls.SfButton btnZohoConfiguration;
        private Syncfusion.WinForms.Controls.SfButton btnQuickBooksConfiguration;
        private Syncfusion.WinForms.Controls.SfButton btnQuickBooksToZohoLedgersMigrations;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseWithInventoryDataMigration;
        private Syncfusion.WinForms.Controls.SfButton btnSalesDataMigration;
        private Syncfusion.WinForms.Controls.SfButton btnSalesWithInventoryDataMigration;
        private Syncfusion.WinForms.Controls.SfButton btnJournalDataMigration;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseDataMigration;
        private Syncfusion.WinForms.Controls.SfButton btnImportBankStatements;
    }
}
