namespace JaldeTix.QBToTally
{
    partial class QuickBooksTallyMigrationForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickBooksTallyMigrationForm));
            this.btnQuickBooksToTallyLedgersMigrations = new Syncfusion.WinForms.Controls.SfButton();
            this.btnQuickBooksConfiguration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnImportBankStatements = new Syncfusion.WinForms.Controls.SfButton();
            this.btnSalesWithInventoryDataMigration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnSalesDataMigration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnPurchaseWithInventoryDataMigration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnPurchaseDataMigration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnJournalDataMigration = new Syncfusion.WinForms.Controls.SfButton();
            this.btnQbDownloadAttachments = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnQuickBooksToTallyLedgersMigrations
            // 
            this.btnQuickBooksToTallyLedgersMigrations.AccessibleName = "Button";
            this.btnQuickBooksToTallyLedgersMigrations.BackColor = System.Drawing.Color.LavenderBlush;
            this.btnQuickBooksToTallyLedgersMigrations.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnQuickBooksToTallyLedgersMigrations.ForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToTallyLedgersMigrations.Location = new System.Drawing.Point(322, 1);
            this.btnQuickBooksToTallyLedgersMigrations.Name = "btnQuickBooksToTallyLedgersMigrations";
            this.btnQuickBooksToTallyLedgersMigrations.Size = new System.Drawing.Size(320, 56);
            this.btnQuickBooksToTallyLedgersMigrations.Style.BackColor = System.Drawing.Color.LavenderBlush;
            this.btnQuickBooksToTallyLedgersMigrations.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnQuickBooksToTallyLedgersMigrations.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToTallyLedgersMigrations.Style.FocusedBackColor = System.Drawing.Color.LavenderBlush;
            this.btnQuickBooksToTallyLedgersMigrations.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToTallyLedgersMigrations.Style.ForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToTallyLedgersMigrations.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnQuickBooksToTallyLedgersMigrations.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToTallyLedgersMigrations.Style.PressedBackColor = System.Drawing.Color.LavenderBlush;
            this.btnQuickBooksToTallyLedgersMigrations.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksToTallyLedgersMigrations.TabIndex = 2;
            this.btnQuickBooksToTallyLedgersMigrations.Text = "Ledgers Migration";
            this.btnQuickBooksToTallyLedgersMigrations.UseVisualStyleBackColor = false;
            this.btnQuickBooksToTallyLedgersMigrations.Click += new System.EventHandler(this.btnQuickBooksToTallyLedgersMigrations_Click);
            // 
            // btnQuickBooksConfiguration
            // 
            this.btnQuickBooksConfiguration.AccessibleName = "Button";
            this.btnQuickBooksConfiguration.BackColor = System.Drawing.Color.LightYellow;
            this.btnQuickBooksConfiguration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnQuickBooksConfiguration.ForeColor = System.Drawing.Color.Black;
            this.btnQuickBooksConfiguration.Location = new System.Drawing.Point(1, 1);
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
            this.btnQuickBooksConfiguration.TabIndex = 1;
            this.btnQuickBooksConfiguration.Text = "QuickBooks Configuration";
            this.btnQuickBooksConfiguration.UseVisualStyleBackColor = false;
            this.btnQuickBooksConfiguration.Click += new System.EventHandler(this.btnQuickBooksConfiguration_Click);
            // 
            // btnImportBankStatements
            // 
            this.btnImportBankStatements.AccessibleName = "Button";
            this.btnImportBankStatements.BackColor = System.Drawing.Color.LemonChiffon;
            this.btnImportBankStatements.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnImportBankStatements.ForeColor = System.Drawing.Color.Black;
            this.btnImportBankStatements.Location = new System.Drawing.Point(643, 1);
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
            this.btnImportBankStatements.TabIndex = 3;
            this.btnImportBankStatements.Text = "Import Bank Statements";
            this.btnImportBankStatements.UseVisualStyleBackColor = false;
            this.btnImportBankStatements.Click += new System.EventHandler(this.btnImportBankStatements_Click);
            // 
            // btnSalesWithInventoryDataMigration
            // 
            this.btnSalesWithInventoryDataMigration.AccessibleName = "Button";
            this.btnSalesWithInventoryDataMigration.BackColor = System.Drawing.Color.Snow;
            this.btnSalesWithInventoryDataMigration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnSalesWithInventoryDataMigration.ForeColor = System.Drawing.Color.Black;
            this.btnSalesWithInventoryDataMigration.Location = new System.Drawing.Point(1, 58);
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
            this.btnSalesWithInventoryDataMigration.TabIndex = 4;
            this.btnSalesWithInventoryDataMigration.Text = "Sales With Inventory Data";
            this.btnSalesWithInventoryDataMigration.UseVisualStyleBackColor = false;
            this.btnSalesWithInventoryDataMigration.Click += new System.EventHandler(this.btnSalesWithInventoryDataMigration_Click);
            // 
            // btnSalesDataMigration
            // 
            this.btnSalesDataMigration.AccessibleName = "Button";
            this.btnSalesDataMigration.BackColor = System.Drawing.Color.Pink;
            this.btnSalesDataMigration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnSalesDataMigration.ForeColor = System.Drawing.Color.Black;
            this.btnSalesDataMigration.Location = new System.Drawing.Point(322, 58);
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
            this.btnSalesDataMigration.TabIndex = 5;
            this.btnSalesDataMigration.Text = "Sales Data";
            this.btnSalesDataMigration.UseVisualStyleBackColor = false;
            this.btnSalesDataMigration.Click += new System.EventHandler(this.btnSalesDataMigration_Click);
            // 
            // btnPurchaseWithInventoryDataMigration
            // 
            this.btnPurchaseWithInventoryDataMigration.AccessibleName = "Button";
            this.btnPurchaseWithInventoryDataMigration.BackColor = System.Drawing.Color.PeachPuff;
            this.btnPurchaseWithInventoryDataMigration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnPurchaseWithInventoryDataMigration.ForeColor = System.Drawing.Color.Black;
            this.btnPurchaseWithInventoryDataMigration.Location = new System.Drawing.Point(643, 58);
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
            this.btnPurchaseWithInventoryDataMigration.TabIndex = 6;
            this.btnPurchaseWithInventoryDataMigration.Text = "Purchase With Inventory Data";
            this.btnPurchaseWithInventoryDataMigration.UseVisualStyleBackColor = false;
            this.btnPurchaseWithInventoryDataMigration.Click += new System.EventHandler(this.btnPurchaseWithInventoryDataMigration_Click);
            // 
            // btnPurchaseDataMigration
            // 
            this.btnPurchaseDataMigration.AccessibleName = "Button";
            this.btnPurchaseDataMigration.BackColor = System.Drawing.Color.MistyRose;
            this.btnPurchaseDataMigration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnPurchaseDataMigration.ForeColor = System.Drawing.Color.Black;
            this.btnPurchaseDataMigration.Location = new System.Drawing.Point(1, 115);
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
            this.btnPurchaseDataMigration.TabIndex = 7;
            this.btnPurchaseDataMigration.Text = "Purchase Data";
            this.btnPurchaseDataMigration.UseVisualStyleBackColor = false;
            this.btnPurchaseDataMigration.Click += new System.EventHandler(this.btnPurchaseDataMigration_Click);
            // 
            // btnJournalDataMigration
            // 
            this.btnJournalDataMigration.AccessibleName = "Button";
            this.btnJournalDataMigration.BackColor = System.Drawing.Color.Lavender;
            this.btnJournalDataMigration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnJournalDataMigration.ForeColor = System.Drawing.Color.Black;
            this.btnJournalDataMigration.Location = new System.Drawing.Point(322, 115);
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
            this.btnJournalDataMigration.TabIndex = 8;
            this.btnJournalDataMigration.Text = "Journal Data";
            this.btnJournalDataMigration.UseVisualStyleBackColor = false;
            this.btnJournalDataMigration.Click += new System.EventHandler(this.btnJournalDataMigration_Click);
            // 
            // btnQbDownloadAttachments
            // 
            this.btnQbDownloadAttachments.AccessibleName = "Button";
            this.btnQbDownloadAttachments.BackColor = System.Drawing.Color.SeaShell;
            this.btnQbDownloadAttachments.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnQbDownloadAttachments.ForeColor = System.Drawing.Color.Black;
            this.btnQbDownloadAttachments.Location = new System.Drawing.Point(643, 115);
            this.btnQbDownloadAttachments.Name = "btnQbDownloadAttachments";
            this.btnQbDownloadAttachments.Size = new System.Drawing.Size(320, 56);
            this.btnQbDownloadAttachments.Style.BackColor = System.Drawing.Color.SeaShell;
            this.btnQbDownloadAttachments.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnQbDownloadAttachments.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnQbDownloadAttachments.Style.FocusedBackColor = System.Drawing.Color.SeaShell;
            this.btnQbDownloadAttachments.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnQbDownloadAttachments.Style.ForeColor = System.Drawing.Color.Black;
            this.btnQbDownloadAttachments.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnQbDownloadAttachments.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnQbDownloadAttachments.Style.PressedBackColor = System.Drawing.Color.SeaShell;
            this.btnQbDownloadAttachments.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnQbDownloadAttachments.TabIndex = 9;
            this.btnQbDownloadAttachments.Text = "Download Attachments";
            this.btnQbDownloadAttachments.UseVisualStyleBackColor = false;
            this.btnQbDownloadAttachments.Click += new System.EventHandler(this.btnQbDownloadAttachments_Click);
            // 
            // QuickBooksTallyMigrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(964, 172);
            this.Controls.Add(this.btnQbDownloadAttachments);
            this.Controls.Add(this.btnJournalDataMigration);
            this.Controls.Add(this.btnPurchaseDataMigration);
            this.Controls.Add(this.btnPurchaseWithInventoryDataMigration);
            this.Controls.Add(this.btnSalesDataMigration);
            this.Controls.Add(this.btnSalesWithInventoryDataMigration);
            this.Controls.Add(this.btnImportBankStatements);
            this.Controls.Add(this.btnQuickBooksToTallyLedgersMigrations);
            this.Controls.Add(this.btnQuickBooksConfiguration);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "QuickBooksTallyMigrationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Migration: QuickBooks -> Tally";
            this.Load += new System.EventHandler(this.QuickBooksTallyMigrationForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private Syncfusion.WinForms.Controls.SfButton btnQuickBooksToTallyLedgersMigrations;
        private Syncfusion.WinForms.Controls.SfButton btnQuickBooksConfiguration;
        private Syncfusion.WinForms.Controls.SfButton btnImportBankStatements;
        private Syncfusion.WinForms.Controls.SfButton btnSalesWithInventoryDataMigration;
        private Syncfusion.WinForms.Controls.SfButton btnSalesDataMigration;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseWithInventoryDataMigration;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseDataMigration;
        private Syncfusion.WinForms.Controls.SfButton btnJournalDataMigration;
        private Syncfusion.WinForms.Controls.SfButton btnQbDownloadAttachments;
    }
}
