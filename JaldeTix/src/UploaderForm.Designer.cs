namespace JaldeTix
{
    partial class UploaderForm
    {

        private void InitializeComponent()
        {
            Syncfusion.Windows.Forms.Tools.ActiveStateCollection appearance1 = new Syncfusion.Windows.Forms.Tools.ActiveStateCollection();
            Syncfusion.Windows.Forms.Tools.InactiveStateCollection appearance2 = new Syncfusion.Windows.Forms.Tools.InactiveStateCollection();
            Syncfusion.Windows.Forms.Tools.SliderCollection slider1 = new Syncfusion.Windows.Forms.Tools.SliderCollection();
            Syncfusion.Windows.Forms.MetroColorTable colorTable1 = new Syncfusion.Windows.Forms.MetroColorTable();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploaderForm));
            btnPurchase = new Syncfusion.WinForms.Controls.SfButton();
            btnSales = new Syncfusion.WinForms.Controls.SfButton();
            btnBankOrCash = new Syncfusion.WinForms.Controls.SfButton();
            btnPurchaseWithInventory = new Syncfusion.WinForms.Controls.SfButton();
            btnSalesWithInventory = new Syncfusion.WinForms.Controls.SfButton();
            lblCompanyName = new System.Windows.Forms.Label();
            toggleButtonBits = new Syncfusion.Windows.Forms.Tools.ToggleButton();
            textBoxTallyOdbcPortNumber = new Syncfusion.WinForms.Input.SfNumericTextBox();
            lblOdbcPort = new System.Windows.Forms.Label();
            btnRefresh = new Syncfusion.WinForms.Controls.SfButton();
            multiColumnCompanyNameComboBox = new Syncfusion.Windows.Forms.Tools.MultiColumnComboBox();
            lblLicenceExpiryDate = new System.Windows.Forms.Label();
            lblVersion = new System.Windows.Forms.Label();
            btnCreditNotesWithInventory = new Syncfusion.WinForms.Controls.SfButton();
            btnDebitNotesWithInventory = new Syncfusion.WinForms.Controls.SfButton();
            btnJournal = new Syncfusion.WinForms.Controls.SfButton();
            btnMasterData = new Syncfusion.WinForms.Controls.SfButton();
            linkLabelPririRa = new System.Windows.Forms.LinkLabel();
            btnMasterDataStocks = new Syncfusion.WinForms.Controls.SfButton();
            btnDebitNotes = new Syncfusion.WinForms.Controls.SfButton();
            btnCreditNotes = new Syncfusion.WinForms.Controls.SfButton();
            btnQbToZoho = new Syncfusion.WinForms.Controls.SfButton();
            btnZohoToTally = new Syncfusion.WinForms.Controls.SfButton();
            btnQbToTally = new Syncfusion.WinForms.Controls.SfButton();
            btnZohoConfiguration = new Syncfusion.WinForms.Controls.SfButton();
            btnZohoCreateBulkLedgers = new Syncfusion.WinForms.Controls.SfButton();
            tcMainScreen = new System.Windows.Forms.TabControl();
            tpExcelToTally = new System.Windows.Forms.TabPage();
            btnJournalWithInventory = new Syncfusion.WinForms.Controls.SfButton();
            btnSalesWithInventoryWithBatch = new Syncfusion.WinForms.Controls.SfButton();
            btnBankOrCashWithForeignCurrency = new Syncfusion.WinForms.Controls.SfButton();
            btnPurchaseWithInventoryWithBatch = new Syncfusion.WinForms.Controls.SfButton();
            btnBankFileImport = new Syncfusion.WinForms.Controls.SfButton();
            btnSettings = new Syncfusion.WinForms.Controls.SfButton();
            btnAccountDetails = new Syncfusion.WinForms.Controls.SfButton();
            tpExcelTemplateToTally = new System.Windows.Forms.TabPage();
            btnDebitNotesByColumnFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnCreditNotesByColumnFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnSalesWithInventoryWithBatchTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnSalesWithInventoryWithBatchByColumnFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnBankOrCashWithForeignCurrencyTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnSalesWithInventoryByColumnFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnPurchaseWithInventoryByColumnFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnPurchaseByColumnFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnJournalByRowTempate = new Syncfusion.WinForms.Controls.SfButton();
            btnJournalByColumnTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnSalesByColumnFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnBankTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnPurchaseWithInventoryFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnSalesWithInventoryFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnSalesFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            btnPurchaseFromTemplate = new Syncfusion.WinForms.Controls.SfButton();
            tpPdfToTally = new System.Windows.Forms.TabPage();
            btnBankPdfFileImport = new Syncfusion.WinForms.Controls.SfButton();
            tpGSTRToTally = new System.Windows.Forms.TabPage();
            btnGSTR1JsonToSales = new Syncfusion.WinForms.Controls.SfButton();
            btnGSTR1EInvoiceToSales = new Syncfusion.WinForms.Controls.SfButton();
            btnGSTR2AToPurchase = new Syncfusion.WinForms.Controls.SfButton();
            btnGSTR2BToPurchase = new Syncfusion.WinForms.Controls.SfButton();
            tpECommerceToTally = new System.Windows.Forms.TabPage();
            btnShopifyToTally = new Syncfusion.WinForms.Controls.SfButton();
            btnZerodhaToTally = new Syncfusion.WinForms.Controls.SfButton();
            btnFlipkartToTally = new Syncfusion.WinForms.Controls.SfButton();
            btnNavisionToTally = new Syncfusion.WinForms.Controls.SfButton();
            btnMargToTally = new Syncfusion.WinForms.Controls.SfButton();
            btnAmazonToTally = new Syncfusion.WinForms.Controls.SfButton();
            btnJioMartToTally = new Syncfusion.WinForms.Controls.SfButton();
            tpBIReports = new System.Windows.Forms.TabPage();
            btnPurchaseDashboardBI = new Syncfusion.WinForms.Controls.SfButton();
            btnSalesDashboardBI = new Syncfusion.WinForms.Controls.SfButton();
            tpMigration = new System.Windows.Forms.TabPage();
            btnMeeshoToTally = new Syncfusion.WinForms.Controls.SfButton();
            ((System.ComponentModel.ISupportInitialize)toggleButtonBits).BeginInit();
            ((System.ComponentModel.ISupportInitialize)multiColumnCompanyNameComboBox).BeginInit();
            tcMainScreen.SuspendLayout();
            tpExcelToTally.SuspendLayout();
            tpExcelTemplateToTally.SuspendLayout();
            tpPdfToTally.SuspendLayout();
            tpGSTRToTally.SuspendLayout();
            tpECommerceToTally.SuspendLayout();
            tpBIReports.SuspendLayout();
            tpMigration.SuspendLayout();
            SuspendLayout();
            // 
            // btnPurchase
            // 
            btnPurchase.AccessibleName = "Button";
            btnPurchase.BackColor = System.Drawing.Color.MistyRose;
            btnPurchase.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnPurchase.Location = new System.Drawing.Point(1, 36);
            btnPurchase.Name = "btnPurchase";
            btnPurchase.Size = new System.Drawing.Size(320, 56);
            btnPurchase.Style.BackColor = System.Drawing.Color.MistyRose;
            btnPurchase.Style.DisabledBackColor = System.Drawing.Color.MistyRose;
            btnPurchase.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnPurchase.Style.FocusedBackColor = System.Drawing.Color.MistyRose;
            btnPurchase.Style.ForeColor = System.Drawing.Color.Black;
            btnPurchase.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnPurchase.Style.HoverForeColor = System.Drawing.Color.Black;
            btnPurchase.Style.PressedBackColor = System.Drawing.Color.MistyRose;
            btnPurchase.TabIndex = 6;
            btnPurchase.Text = "Purchase";
            btnPurchase.UseVisualStyleBackColor = false;
            btnPurchase.Click += btnPurchase_Click;
            // 
            // btnSales
            // 
            btnSales.AccessibleName = "Button";
            btnSales.BackColor = System.Drawing.Color.Pink;
            btnSales.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnSales.Location = new System.Drawing.Point(321, 36);
            btnSales.Name = "btnSales";
            btnSales.Size = new System.Drawing.Size(320, 56);
            btnSales.Style.BackColor = System.Drawing.Color.Pink;
            btnSales.Style.DisabledBackColor = System.Drawing.Color.Pink;
            btnSales.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSales.Style.FocusedBackColor = System.Drawing.Color.Pink;
            btnSales.Style.ForeColor = System.Drawing.Color.Black;
            btnSales.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnSales.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSales.Style.PressedBackColor = System.Drawing.Color.Pink;
            btnSales.TabIndex = 7;
            btnSales.Text = "Sales";
            btnSales.UseVisualStyleBackColor = false;
            btnSales.Click += btnSales_Click;
            // 
            // btnBankOrCash
            // 
            btnBankOrCash.AccessibleName = "Button";
            btnBankOrCash.BackColor = System.Drawing.Color.LemonChiffon;
            btnBankOrCash.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnBankOrCash.Location = new System.Drawing.Point(642, 36);
            btnBankOrCash.Name = "btnBankOrCash";
            btnBankOrCash.Size = new System.Drawing.Size(320, 56);
            btnBankOrCash.Style.BackColor = System.Drawing.Color.LemonChiffon;
            btnBankOrCash.Style.DisabledBackColor = System.Drawing.Color.LemonChiffon;
            btnBankOrCash.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnBankOrCash.Style.FocusedBackColor = System.Drawing.Color.LemonChiffon;
            btnBankOrCash.Style.FocusedForeColor = System.Drawing.Color.Black;
            btnBankOrCash.Style.ForeColor = System.Drawing.Color.Black;
            btnBankOrCash.Style.HoverForeColor = System.Drawing.Color.Black;
            btnBankOrCash.Style.PressedBackColor = System.Drawing.Color.LemonChiffon;
            btnBankOrCash.TabIndex = 8;
            btnBankOrCash.Text = "Bank/Cash";
            btnBankOrCash.UseVisualStyleBackColor = false;
            btnBankOrCash.Click += btnBankOrCash_Click;
            // 
            // btnPurchaseWithInventory
            // 
            btnPurchaseWithInventory.AccessibleName = "Button";
            btnPurchaseWithInventory.BackColor = System.Drawing.Color.PeachPuff;
            btnPurchaseWithInventory.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnPurchaseWithInventory.Location = new System.Drawing.Point(1, 93);
            btnPurchaseWithInventory.Name = "btnPurchaseWithInventory";
            btnPurchaseWithInventory.Size = new System.Drawing.Size(320, 56);
            btnPurchaseWithInventory.Style.BackColor = System.Drawing.Color.PeachPuff;
            btnPurchaseWithInventory.Style.DisabledBackColor = System.Drawing.Color.PeachPuff;
            btnPurchaseWithInventory.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventory.Style.FocusedBackColor = System.Drawing.Color.PeachPuff;
            btnPurchaseWithInventory.Style.ForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventory.Style.HoverForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventory.Style.PressedBackColor = System.Drawing.Color.PeachPuff;
            btnPurchaseWithInventory.TabIndex = 9;
            btnPurchaseWithInventory.Text = "Purchase With Inventory";
            btnPurchaseWithInventory.UseVisualStyleBackColor = false;
            btnPurchaseWithInventory.Click += btnPurchaseWithInventory_Click;
            // 
            // btnSalesWithInventory
            // 
            btnSalesWithInventory.AccessibleName = "Button";
            btnSalesWithInventory.BackColor = System.Drawing.Color.Snow;
            btnSalesWithInventory.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnSalesWithInventory.Location = new System.Drawing.Point(321, 93);
            btnSalesWithInventory.Name = "btnSalesWithInventory";
            btnSalesWithInventory.Size = new System.Drawing.Size(320, 56);
            btnSalesWithInventory.Style.BackColor = System.Drawing.Color.Snow;
            btnSalesWithInventory.Style.DisabledBackColor = System.Drawing.Color.Snow;
            btnSalesWithInventory.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSalesWithInventory.Style.FocusedBackColor = System.Drawing.Color.Snow;
            btnSalesWithInventory.Style.FocusedForeColor = System.Drawing.Color.Black;
            btnSalesWithInventory.Style.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventory.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSalesWithInventory.Style.PressedBackColor = System.Drawing.Color.Snow;
            btnSalesWithInventory.TabIndex = 10;
            btnSalesWithInventory.Text = "Sales With Inventory";
            btnSalesWithInventory.UseVisualStyleBackColor = false;
            btnSalesWithInventory.Click += btnSalesWithInventory_Click;
            // 
            // lblCompanyName
            // 
            lblCompanyName.AutoSize = true;
            lblCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblCompanyName.ForeColor = System.Drawing.Color.BlueViolet;
            lblCompanyName.Location = new System.Drawing.Point(3, 9);
            lblCompanyName.Name = "lblCompanyName";
            lblCompanyName.Size = new System.Drawing.Size(120, 18);
            lblCompanyName.TabIndex = 17;
            lblCompanyName.Text = "Company Name:";
            // 
            // toggleButtonBits
            // 
            appearance1.BackColor = System.Drawing.Color.BlueViolet;
            appearance1.BorderColor = System.Drawing.Color.Transparent;
            appearance1.HoverColor = System.Drawing.Color.BlueViolet;
            appearance1.Text = "64 Bit";
            toggleButtonBits.ActiveState = appearance1;
            toggleButtonBits.Font = new System.Drawing.Font("Segoe UI", 11F);
            toggleButtonBits.ForeColor = System.Drawing.Color.Black;
            appearance2.BackColor = System.Drawing.Color.SteelBlue;
            appearance2.BorderColor = System.Drawing.Color.Transparent;
            appearance2.ForeColor = System.Drawing.Color.White;
            appearance2.HoverColor = System.Drawing.Color.SteelBlue;
            appearance2.Text = "32 Bit";
            toggleButtonBits.InactiveState = appearance2;
            toggleButtonBits.Location = new System.Drawing.Point(658, 6);
            toggleButtonBits.MinimumSize = new System.Drawing.Size(52, 20);
            toggleButtonBits.Name = "toggleButtonBits";
            toggleButtonBits.Size = new System.Drawing.Size(100, 26);
            toggleButtonBits.Slider = slider1;
            toggleButtonBits.TabIndex = 3;
            toggleButtonBits.ToggleState = Syncfusion.Windows.Forms.Tools.ToggleButtonState.Active;
            toggleButtonBits.ToggleStateChanged += toggleButtonBits_ToggleStateChanged;
            // 
            // textBoxTallyOdbcPortNumber
            // 
            textBoxTallyOdbcPortNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBoxTallyOdbcPortNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            textBoxTallyOdbcPortNumber.ForeColor = System.Drawing.SystemColors.WindowText;
            textBoxTallyOdbcPortNumber.HideTrailingZeros = true;
            textBoxTallyOdbcPortNumber.Location = new System.Drawing.Point(605, 6);
            textBoxTallyOdbcPortNumber.MaxLength = 4;
            textBoxTallyOdbcPortNumber.MaxValue = 9999D;
            textBoxTallyOdbcPortNumber.MinValue = 9000D;
            textBoxTallyOdbcPortNumber.Name = "textBoxTallyOdbcPortNumber";
            textBoxTallyOdbcPortNumber.Size = new System.Drawing.Size(47, 26);
            textBoxTallyOdbcPortNumber.TabIndex = 2;
            textBoxTallyOdbcPortNumber.Text = "9,000";
            textBoxTallyOdbcPortNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            textBoxTallyOdbcPortNumber.Value = 9000D;
            textBoxTallyOdbcPortNumber.WatermarkText = "ODBC Port";
            textBoxTallyOdbcPortNumber.ValueChanged += textBoxTallyOdbcPortNumber_ValueChanged;
            // 
            // lblOdbcPort
            // 
            lblOdbcPort.AutoSize = true;
            lblOdbcPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblOdbcPort.ForeColor = System.Drawing.Color.BlueViolet;
            lblOdbcPort.Location = new System.Drawing.Point(513, 10);
            lblOdbcPort.Name = "lblOdbcPort";
            lblOdbcPort.Size = new System.Drawing.Size(88, 18);
            lblOdbcPort.TabIndex = 21;
            lblOdbcPort.Text = "ODBC Port:";
            // 
            // btnRefresh
            // 
            btnRefresh.AccessibleName = "Button";
            btnRefresh.BackColor = System.Drawing.Color.FromArgb(192, 192, 0);
            btnRefresh.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnRefresh.ForeColor = System.Drawing.Color.White;
            btnRefresh.Location = new System.Drawing.Point(764, 6);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new System.Drawing.Size(95, 26);
            btnRefresh.Style.BackColor = System.Drawing.Color.FromArgb(192, 192, 0);
            btnRefresh.Style.FocusedBackColor = System.Drawing.Color.FromArgb(192, 192, 0);
            btnRefresh.Style.FocusedForeColor = System.Drawing.Color.White;
            btnRefresh.Style.ForeColor = System.Drawing.Color.White;
            btnRefresh.Style.HoverBackColor = System.Drawing.Color.FromArgb(192, 192, 0);
            btnRefresh.Style.HoverForeColor = System.Drawing.Color.White;
            btnRefresh.Style.PressedBackColor = System.Drawing.Color.FromArgb(192, 192, 0);
            btnRefresh.Style.PressedForeColor = System.Drawing.Color.White;
            btnRefresh.TabIndex = 4;
            btnRefresh.Text = "Refresh";
            btnRefresh.UseVisualStyleBackColor = false;
            btnRefresh.Click += btnRefresh_Click;
            // 
            // multiColumnCompanyNameComboBox
            // 
            multiColumnCompanyNameComboBox.AllowFiltering = false;
            multiColumnCompanyNameComboBox.BeforeTouchSize = new System.Drawing.Size(190, 26);
            multiColumnCompanyNameComboBox.Filter = null;
            multiColumnCompanyNameComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            multiColumnCompanyNameComboBox.Location = new System.Drawing.Point(122, 6);
            multiColumnCompanyNameComboBox.MetroColor = System.Drawing.Color.FromArgb(22, 165, 220);
            multiColumnCompanyNameComboBox.Name = "multiColumnCompanyNameComboBox";
            multiColumnCompanyNameComboBox.ScrollMetroColorTable = colorTable1;
            multiColumnCompanyNameComboBox.Size = new System.Drawing.Size(190, 26);
            multiColumnCompanyNameComboBox.TabIndex = 1;
            // 
            // lblLicenceExpiryDate
            // 
            lblLicenceExpiryDate.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            lblLicenceExpiryDate.AutoSize = true;
            lblLicenceExpiryDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblLicenceExpiryDate.ForeColor = System.Drawing.Color.BlueViolet;
            lblLicenceExpiryDate.Location = new System.Drawing.Point(4, 420);
            lblLicenceExpiryDate.Name = "lblLicenceExpiryDate";
            lblLicenceExpiryDate.Size = new System.Drawing.Size(121, 15);
            lblLicenceExpiryDate.TabIndex = 23;
            lblLicenceExpiryDate.Text = "Licence Expiry Date: ";
            // 
            // lblVersion
            // 
            lblVersion.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            lblVersion.AutoSize = true;
            lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblVersion.ForeColor = System.Drawing.Color.BlueViolet;
            lblVersion.Location = new System.Drawing.Point(872, 420);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new System.Drawing.Size(0, 15);
            lblVersion.TabIndex = 24;
            // 
            // btnCreditNotesWithInventory
            // 
            btnCreditNotesWithInventory.AccessibleName = "Button";
            btnCreditNotesWithInventory.BackColor = System.Drawing.Color.BlanchedAlmond;
            btnCreditNotesWithInventory.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnCreditNotesWithInventory.Location = new System.Drawing.Point(321, 150);
            btnCreditNotesWithInventory.Name = "btnCreditNotesWithInventory";
            btnCreditNotesWithInventory.Size = new System.Drawing.Size(320, 56);
            btnCreditNotesWithInventory.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            btnCreditNotesWithInventory.Style.DisabledBackColor = System.Drawing.Color.BlanchedAlmond;
            btnCreditNotesWithInventory.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnCreditNotesWithInventory.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            btnCreditNotesWithInventory.Style.ForeColor = System.Drawing.Color.Black;
            btnCreditNotesWithInventory.Style.HoverForeColor = System.Drawing.Color.Black;
            btnCreditNotesWithInventory.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            btnCreditNotesWithInventory.TabIndex = 13;
            btnCreditNotesWithInventory.Text = "Credit Notes With Inventory";
            btnCreditNotesWithInventory.UseVisualStyleBackColor = false;
            btnCreditNotesWithInventory.Click += btnCreditNotesWithInventory_Click;
            // 
            // btnDebitNotesWithInventory
            // 
            btnDebitNotesWithInventory.AccessibleName = "Button";
            btnDebitNotesWithInventory.BackColor = System.Drawing.Color.Thistle;
            btnDebitNotesWithInventory.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnDebitNotesWithInventory.Location = new System.Drawing.Point(1, 150);
            btnDebitNotesWithInventory.Name = "btnDebitNotesWithInventory";
            btnDebitNotesWithInventory.Size = new System.Drawing.Size(320, 56);
            btnDebitNotesWithInventory.Style.BackColor = System.Drawing.Color.Thistle;
            btnDebitNotesWithInventory.Style.DisabledBackColor = System.Drawing.Color.Thistle;
            btnDebitNotesWithInventory.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnDebitNotesWithInventory.Style.FocusedBackColor = System.Drawing.Color.Thistle;
            btnDebitNotesWithInventory.Style.ForeColor = System.Drawing.Color.Black;
            btnDebitNotesWithInventory.Style.HoverForeColor = System.Drawing.Color.Black;
            btnDebitNotesWithInventory.Style.PressedBackColor = System.Drawing.Color.Thistle;
            btnDebitNotesWithInventory.TabIndex = 12;
            btnDebitNotesWithInventory.Text = "Debit Notes With Inventory";
            btnDebitNotesWithInventory.UseVisualStyleBackColor = false;
            btnDebitNotesWithInventory.Click += btnDebitNotesWithInventory_Click;
            // 
            // btnJournal
            // 
            btnJournal.AccessibleName = "Button";
            btnJournal.BackColor = System.Drawing.Color.Lavender;
            btnJournal.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnJournal.Location = new System.Drawing.Point(642, 207);
            btnJournal.Name = "btnJournal";
            btnJournal.Size = new System.Drawing.Size(320, 56);
            btnJournal.Style.BackColor = System.Drawing.Color.Lavender;
            btnJournal.Style.DisabledBackColor = System.Drawing.Color.Lavender;
            btnJournal.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnJournal.Style.FocusedBackColor = System.Drawing.Color.Lavender;
            btnJournal.Style.ForeColor = System.Drawing.Color.Black;
            btnJournal.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnJournal.Style.HoverForeColor = System.Drawing.Color.Black;
            btnJournal.Style.PressedBackColor = System.Drawing.Color.Lavender;
            btnJournal.TabIndex = 11;
            btnJournal.Text = "Journal";
            btnJournal.UseVisualStyleBackColor = false;
            btnJournal.Click += btnJournal_Click;
            // 
            // btnMasterData
            // 
            btnMasterData.AccessibleName = "Button";
            btnMasterData.BackColor = System.Drawing.Color.LavenderBlush;
            btnMasterData.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnMasterData.Location = new System.Drawing.Point(0, 322);
            btnMasterData.Name = "btnMasterData";
            btnMasterData.Size = new System.Drawing.Size(320, 56);
            btnMasterData.Style.BackColor = System.Drawing.Color.LavenderBlush;
            btnMasterData.Style.DisabledBackColor = System.Drawing.Color.LavenderBlush;
            btnMasterData.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnMasterData.Style.FocusedBackColor = System.Drawing.Color.LavenderBlush;
            btnMasterData.Style.ForeColor = System.Drawing.Color.Black;
            btnMasterData.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnMasterData.Style.HoverForeColor = System.Drawing.Color.Black;
            btnMasterData.Style.PressedBackColor = System.Drawing.Color.LavenderBlush;
            btnMasterData.TabIndex = 17;
            btnMasterData.Text = "Create Bulk Ledgers";
            btnMasterData.UseVisualStyleBackColor = false;
            btnMasterData.Click += btnMasterData_Click;
            // 
            // linkLabelPririRa
            // 
            linkLabelPririRa.ActiveLinkColor = System.Drawing.Color.BlueViolet;
            linkLabelPririRa.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
            linkLabelPririRa.AutoSize = true;
            linkLabelPririRa.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            linkLabelPririRa.ForeColor = System.Drawing.Color.BlueViolet;
            linkLabelPririRa.LinkColor = System.Drawing.Color.BlueViolet;
            linkLabelPririRa.Location = new System.Drawing.Point(432, 418);
            linkLabelPririRa.Name = "linkLabelPririRa";
            linkLabelPririRa.Size = new System.Drawing.Size(112, 17);
            linkLabelPririRa.TabIndex = 20;
            linkLabelPririRa.TabStop = true;
            linkLabelPririRa.Text = "www.ledgerbridge.example";
            linkLabelPririRa.LinkClicked += linkLabelPririRa_LinkClicked;
            // 
            // btnMasterDataStocks
            // 
            btnMasterDataStocks.AccessibleName = "Button";
            btnMasterDataStocks.BackColor = System.Drawing.Color.LightYellow;
            btnMasterDataStocks.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnMasterDataStocks.Location = new System.Drawing.Point(321, 322);
            btnMasterDataStocks.Name = "btnMasterDataStocks";
            btnMasterDataStocks.Size = new System.Drawing.Size(320, 56);
            btnMasterDataStocks.Style.BackColor = System.Drawing.Color.LightYellow;
            btnMasterDataStocks.Style.DisabledBackColor = System.Drawing.Color.LightYellow;
            btnMasterDataStocks.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnMasterDataStocks.Style.FocusedBackColor = System.Drawing.Color.LightYellow;
            btnMasterDataStocks.Style.ForeColor = System.Drawing.Color.Black;
            btnMasterDataStocks.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnMasterDataStocks.Style.HoverForeColor = System.Drawing.Color.Black;
            btnMasterDataStocks.Style.PressedBackColor = System.Drawing.Color.LightYellow;
            btnMasterDataStocks.TabIndex = 18;
            btnMasterDataStocks.Text = "Create Bulk Stocks";
            btnMasterDataStocks.UseVisualStyleBackColor = false;
            btnMasterDataStocks.Click += btnMasterDataStocks_Click;
            // 
            // btnDebitNotes
            // 
            btnDebitNotes.AccessibleName = "Button";
            btnDebitNotes.BackColor = System.Drawing.Color.LightBlue;
            btnDebitNotes.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnDebitNotes.Location = new System.Drawing.Point(1, 207);
            btnDebitNotes.Name = "btnDebitNotes";
            btnDebitNotes.Size = new System.Drawing.Size(320, 56);
            btnDebitNotes.Style.BackColor = System.Drawing.Color.LightBlue;
            btnDebitNotes.Style.DisabledBackColor = System.Drawing.Color.LightBlue;
            btnDebitNotes.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnDebitNotes.Style.FocusedBackColor = System.Drawing.Color.LightBlue;
            btnDebitNotes.Style.ForeColor = System.Drawing.Color.Black;
            btnDebitNotes.Style.HoverForeColor = System.Drawing.Color.Black;
            btnDebitNotes.Style.PressedBackColor = System.Drawing.Color.LightBlue;
            btnDebitNotes.TabIndex = 15;
            btnDebitNotes.Text = "Debit Notes";
            btnDebitNotes.UseVisualStyleBackColor = false;
            btnDebitNotes.Click += btnDebitNotes_Click;
            // 
            // btnCreditNotes
            // 
            btnCreditNotes.AccessibleName = "Button";
            btnCreditNotes.BackColor = System.Drawing.Color.Bisque;
            btnCreditNotes.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnCreditNotes.Location = new System.Drawing.Point(321, 207);
            btnCreditNotes.Name = "btnCreditNotes";
            btnCreditNotes.Size = new System.Drawing.Size(320, 56);
            btnCreditNotes.Style.BackColor = System.Drawing.Color.Bisque;
            btnCreditNotes.Style.DisabledBackColor = System.Drawing.Color.Bisque;
            btnCreditNotes.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnCreditNotes.Style.FocusedBackColor = System.Drawing.Color.Bisque;
            btnCreditNotes.Style.ForeColor = System.Drawing.Color.Black;
            btnCreditNotes.Style.HoverForeColor = System.Drawing.Color.Black;
            btnCreditNotes.Style.PressedBackColor = System.Drawing.Color.Bisque;
            btnCreditNotes.TabIndex = 16;
            btnCreditNotes.Text = "Credit Notes";
            btnCreditNotes.UseVisualStyleBackColor = false;
            btnCreditNotes.Click += btnCreditNotes_Click;
            // 
            // btnQbToZoho
            // 
            btnQbToZoho.AccessibleName = "Button";
            btnQbToZoho.BackColor = System.Drawing.Color.LightPink;
            btnQbToZoho.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnQbToZoho.ImageSize = new System.Drawing.Size(320, 56);
            btnQbToZoho.Location = new System.Drawing.Point(645, 2);
            btnQbToZoho.Name = "btnQbToZoho";
            btnQbToZoho.Size = new System.Drawing.Size(320, 56);
            btnQbToZoho.Style.BackColor = System.Drawing.Color.LightPink;
            btnQbToZoho.Style.DisabledBackColor = System.Drawing.Color.LightPink;
            btnQbToZoho.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnQbToZoho.Style.FocusedBackColor = System.Drawing.Color.LightPink;
            btnQbToZoho.Style.ForeColor = System.Drawing.Color.Black;
            btnQbToZoho.Style.HoverForeColor = System.Drawing.Color.Black;
            btnQbToZoho.Style.PressedBackColor = System.Drawing.Color.LightPink;
            btnQbToZoho.TabIndex = 31;
            btnQbToZoho.Text = "QuickBooks To Zoho";
            btnQbToZoho.UseVisualStyleBackColor = false;
            btnQbToZoho.Click += btnQbToZoho_Click;
            // 
            // btnZohoToTally
            // 
            btnZohoToTally.AccessibleName = "Button";
            btnZohoToTally.BackColor = System.Drawing.Color.LemonChiffon;
            btnZohoToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnZohoToTally.ImageSize = new System.Drawing.Size(320, 56);
            btnZohoToTally.Location = new System.Drawing.Point(324, 2);
            btnZohoToTally.Name = "btnZohoToTally";
            btnZohoToTally.Size = new System.Drawing.Size(320, 56);
            btnZohoToTally.Style.BackColor = System.Drawing.Color.LemonChiffon;
            btnZohoToTally.Style.DisabledBackColor = System.Drawing.Color.LemonChiffon;
            btnZohoToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnZohoToTally.Style.FocusedBackColor = System.Drawing.Color.LemonChiffon;
            btnZohoToTally.Style.ForeColor = System.Drawing.Color.Black;
            btnZohoToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            btnZohoToTally.Style.PressedBackColor = System.Drawing.Color.LemonChiffon;
            btnZohoToTally.TabIndex = 30;
            btnZohoToTally.Text = "Zoho To Tally";
            btnZohoToTally.UseVisualStyleBackColor = false;
            btnZohoToTally.Click += btnZohoToTally_Click;
            // 
            // btnQbToTally
            // 
            btnQbToTally.AccessibleName = "Button";
            btnQbToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnQbToTally.ImageSize = new System.Drawing.Size(320, 56);
            btnQbToTally.Location = new System.Drawing.Point(2, 2);
            btnQbToTally.Name = "btnQbToTally";
            btnQbToTally.Size = new System.Drawing.Size(320, 56);
            btnQbToTally.Style.BackColor = System.Drawing.Color.LightBlue;
            btnQbToTally.Style.DisabledBackColor = System.Drawing.Color.LightBlue;
            btnQbToTally.Style.FocusedBackColor = System.Drawing.Color.LightBlue;
            btnQbToTally.Style.PressedBackColor = System.Drawing.Color.LightBlue;
            btnQbToTally.TabIndex = 18;
            btnQbToTally.Text = "QuickBooks To Tally";
            btnQbToTally.Click += btnQbToTally_Click;
            // 
            // btnZohoConfiguration
            // 
            btnZohoConfiguration.AccessibleName = "Button";
            btnZohoConfiguration.BackColor = System.Drawing.Color.PaleTurquoise;
            btnZohoConfiguration.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnZohoConfiguration.ImageSize = new System.Drawing.Size(320, 56);
            btnZohoConfiguration.Location = new System.Drawing.Point(2, 60);
            btnZohoConfiguration.Name = "btnZohoConfiguration";
            btnZohoConfiguration.Size = new System.Drawing.Size(320, 56);
            btnZohoConfiguration.Style.BackColor = System.Drawing.Color.PaleTurquoise;
            btnZohoConfiguration.Style.DisabledBackColor = System.Drawing.Color.PaleTurquoise;
            btnZohoConfiguration.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnZohoConfiguration.Style.FocusedBackColor = System.Drawing.Color.PaleTurquoise;
            btnZohoConfiguration.Style.ForeColor = System.Drawing.Color.Black;
            btnZohoConfiguration.Style.HoverForeColor = System.Drawing.Color.Black;
            btnZohoConfiguration.Style.PressedBackColor = System.Drawing.Color.PaleTurquoise;
            btnZohoConfiguration.TabIndex = 32;
            btnZohoConfiguration.Text = "Zoho Configuration";
            btnZohoConfiguration.UseVisualStyleBackColor = false;
            btnZohoConfiguration.Click += btnZohoConfiguration_Click;
            // 
            // btnZohoCreateBulkLedgers
            // 
            btnZohoCreateBulkLedgers.AccessibleName = "Button";
            btnZohoCreateBulkLedgers.BackColor = System.Drawing.Color.Wheat;
            btnZohoCreateBulkLedgers.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnZohoCreateBulkLedgers.ImageSize = new System.Drawing.Size(320, 56);
            btnZohoCreateBulkLedgers.Location = new System.Drawing.Point(324, 60);
            btnZohoCreateBulkLedgers.Name = "btnZohoCreateBulkLedgers";
            btnZohoCreateBulkLedgers.Size = new System.Drawing.Size(320, 56);
            btnZohoCreateBulkLedgers.Style.BackColor = System.Drawing.Color.Wheat;
            btnZohoCreateBulkLedgers.Style.DisabledBackColor = System.Drawing.Color.Wheat;
            btnZohoCreateBulkLedgers.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnZohoCreateBulkLedgers.Style.FocusedBackColor = System.Drawing.Color.Wheat;
            btnZohoCreateBulkLedgers.Style.ForeColor = System.Drawing.Color.Black;
            btnZohoCreateBulkLedgers.Style.HoverForeColor = System.Drawing.Color.Black;
            btnZohoCreateBulkLedgers.Style.PressedBackColor = System.Drawing.Color.Wheat;
            btnZohoCreateBulkLedgers.TabIndex = 33;
            btnZohoCreateBulkLedgers.Text = "Zoho Bulk Ledgers";
            btnZohoCreateBulkLedgers.UseVisualStyleBackColor = false;
            btnZohoCreateBulkLedgers.Click += btnZohoCreateBulkLedgers_Click;
            // 
            // tcMainScreen
            // 
            tcMainScreen.Controls.Add(tpExcelToTally);
            tcMainScreen.Controls.Add(tpExcelTemplateToTally);
            tcMainScreen.Controls.Add(tpPdfToTally);
            tcMainScreen.Controls.Add(tpGSTRToTally);
            tcMainScreen.Controls.Add(tpECommerceToTally);
            tcMainScreen.Controls.Add(tpBIReports);
            tcMainScreen.Controls.Add(tpMigration);
            tcMainScreen.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tcMainScreen.Location = new System.Drawing.Point(7, 2);
            tcMainScreen.Name = "tcMainScreen";
            tcMainScreen.SelectedIndex = 0;
            tcMainScreen.Size = new System.Drawing.Size(973, 415);
            tcMainScreen.TabIndex = 32;
            // 
            // tpExcelToTally
            // 
            tpExcelToTally.BackColor = System.Drawing.SystemColors.Control;
            tpExcelToTally.Controls.Add(btnJournalWithInventory);
            tpExcelToTally.Controls.Add(btnSalesWithInventoryWithBatch);
            tpExcelToTally.Controls.Add(btnBankOrCashWithForeignCurrency);
            tpExcelToTally.Controls.Add(btnPurchaseWithInventoryWithBatch);
            tpExcelToTally.Controls.Add(btnBankFileImport);
            tpExcelToTally.Controls.Add(btnSettings);
            tpExcelToTally.Controls.Add(btnAccountDetails);
            tpExcelToTally.Controls.Add(btnCreditNotes);
            tpExcelToTally.Controls.Add(btnPurchase);
            tpExcelToTally.Controls.Add(btnDebitNotes);
            tpExcelToTally.Controls.Add(multiColumnCompanyNameComboBox);
            tpExcelToTally.Controls.Add(btnRefresh);
            tpExcelToTally.Controls.Add(btnSales);
            tpExcelToTally.Controls.Add(lblOdbcPort);
            tpExcelToTally.Controls.Add(btnMasterDataStocks);
            tpExcelToTally.Controls.Add(textBoxTallyOdbcPortNumber);
            tpExcelToTally.Controls.Add(btnBankOrCash);
            tpExcelToTally.Controls.Add(toggleButtonBits);
            tpExcelToTally.Controls.Add(btnPurchaseWithInventory);
            tpExcelToTally.Controls.Add(lblCompanyName);
            tpExcelToTally.Controls.Add(btnMasterData);
            tpExcelToTally.Controls.Add(btnSalesWithInventory);
            tpExcelToTally.Controls.Add(btnCreditNotesWithInventory);
            tpExcelToTally.Controls.Add(btnJournal);
            tpExcelToTally.Controls.Add(btnDebitNotesWithInventory);
            tpExcelToTally.Location = new System.Drawing.Point(4, 25);
            tpExcelToTally.Name = "tpExcelToTally";
            tpExcelToTally.Padding = new System.Windows.Forms.Padding(3);
            tpExcelToTally.Size = new System.Drawing.Size(965, 386);
            tpExcelToTally.TabIndex = 0;
            tpExcelToTally.Text = "Excel To Tally";
            // 
            // btnJournalWithInventory
            // 
            btnJournalWithInventory.AccessibleName = "Button";
            btnJournalWithInventory.BackColor = System.Drawing.Color.LightSteelBlue;
            btnJournalWithInventory.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnJournalWithInventory.Location = new System.Drawing.Point(642, 265);
            btnJournalWithInventory.Name = "btnJournalWithInventory";
            btnJournalWithInventory.Size = new System.Drawing.Size(320, 56);
            btnJournalWithInventory.Style.BackColor = System.Drawing.Color.LightSteelBlue;
            btnJournalWithInventory.Style.DisabledBackColor = System.Drawing.Color.LightSteelBlue;
            btnJournalWithInventory.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnJournalWithInventory.Style.FocusedBackColor = System.Drawing.Color.LightSteelBlue;
            btnJournalWithInventory.Style.ForeColor = System.Drawing.Color.Black;
            btnJournalWithInventory.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnJournalWithInventory.Style.HoverForeColor = System.Drawing.Color.Black;
            btnJournalWithInventory.Style.PressedBackColor = System.Drawing.Color.LightSteelBlue;
            btnJournalWithInventory.TabIndex = 38;
            btnJournalWithInventory.Text = "Journal With Inventory";
            btnJournalWithInventory.UseVisualStyleBackColor = false;
            btnJournalWithInventory.Click += btnJournalWithInventory_Click;
            // 
            // btnSalesWithInventoryWithBatch
            // 
            btnSalesWithInventoryWithBatch.AccessibleName = "Button";
            btnSalesWithInventoryWithBatch.BackColor = System.Drawing.Color.Beige;
            btnSalesWithInventoryWithBatch.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnSalesWithInventoryWithBatch.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatch.Location = new System.Drawing.Point(321, 265);
            btnSalesWithInventoryWithBatch.Name = "btnSalesWithInventoryWithBatch";
            btnSalesWithInventoryWithBatch.Size = new System.Drawing.Size(320, 56);
            btnSalesWithInventoryWithBatch.Style.BackColor = System.Drawing.Color.Beige;
            btnSalesWithInventoryWithBatch.Style.DisabledBackColor = System.Drawing.Color.Beige;
            btnSalesWithInventoryWithBatch.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatch.Style.FocusedBackColor = System.Drawing.Color.Beige;
            btnSalesWithInventoryWithBatch.Style.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatch.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnSalesWithInventoryWithBatch.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatch.Style.PressedBackColor = System.Drawing.Color.Beige;
            btnSalesWithInventoryWithBatch.TabIndex = 37;
            btnSalesWithInventoryWithBatch.Text = "Sales With Inventory (Batch Details)";
            btnSalesWithInventoryWithBatch.UseVisualStyleBackColor = false;
            btnSalesWithInventoryWithBatch.Click += btnSalesWithInventoryWithBatch_Click;
            // 
            // btnBankOrCashWithForeignCurrency
            // 
            btnBankOrCashWithForeignCurrency.AccessibleName = "Button";
            btnBankOrCashWithForeignCurrency.BackColor = System.Drawing.Color.Ivory;
            btnBankOrCashWithForeignCurrency.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnBankOrCashWithForeignCurrency.Location = new System.Drawing.Point(642, 150);
            btnBankOrCashWithForeignCurrency.Name = "btnBankOrCashWithForeignCurrency";
            btnBankOrCashWithForeignCurrency.Size = new System.Drawing.Size(320, 56);
            btnBankOrCashWithForeignCurrency.Style.BackColor = System.Drawing.Color.Ivory;
            btnBankOrCashWithForeignCurrency.Style.DisabledBackColor = System.Drawing.Color.Ivory;
            btnBankOrCashWithForeignCurrency.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnBankOrCashWithForeignCurrency.Style.FocusedBackColor = System.Drawing.Color.Ivory;
            btnBankOrCashWithForeignCurrency.Style.FocusedForeColor = System.Drawing.Color.Black;
            btnBankOrCashWithForeignCurrency.Style.ForeColor = System.Drawing.Color.Black;
            btnBankOrCashWithForeignCurrency.Style.HoverForeColor = System.Drawing.Color.Black;
            btnBankOrCashWithForeignCurrency.Style.PressedBackColor = System.Drawing.Color.Ivory;
            btnBankOrCashWithForeignCurrency.TabIndex = 36;
            btnBankOrCashWithForeignCurrency.Text = "Bank/Cash With Foreign Currency";
            btnBankOrCashWithForeignCurrency.UseVisualStyleBackColor = false;
            btnBankOrCashWithForeignCurrency.Click += btnBankOrCashWithForeignCurrency_Click;
            // 
            // btnPurchaseWithInventoryWithBatch
            // 
            btnPurchaseWithInventoryWithBatch.AccessibleName = "Button";
            btnPurchaseWithInventoryWithBatch.BackColor = System.Drawing.Color.Linen;
            btnPurchaseWithInventoryWithBatch.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnPurchaseWithInventoryWithBatch.ForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryWithBatch.Location = new System.Drawing.Point(1, 265);
            btnPurchaseWithInventoryWithBatch.Name = "btnPurchaseWithInventoryWithBatch";
            btnPurchaseWithInventoryWithBatch.Size = new System.Drawing.Size(320, 56);
            btnPurchaseWithInventoryWithBatch.Style.BackColor = System.Drawing.Color.Linen;
            btnPurchaseWithInventoryWithBatch.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnPurchaseWithInventoryWithBatch.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryWithBatch.Style.FocusedBackColor = System.Drawing.Color.Linen;
            btnPurchaseWithInventoryWithBatch.Style.ForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryWithBatch.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnPurchaseWithInventoryWithBatch.Style.HoverForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryWithBatch.Style.PressedBackColor = System.Drawing.Color.Linen;
            btnPurchaseWithInventoryWithBatch.TabIndex = 35;
            btnPurchaseWithInventoryWithBatch.Text = "Purchase With Inventory (Batch Details)";
            btnPurchaseWithInventoryWithBatch.UseVisualStyleBackColor = false;
            btnPurchaseWithInventoryWithBatch.Click += btnPurchaseWithInventoryWithBatch_Click;
            // 
            // btnBankFileImport
            // 
            btnBankFileImport.AccessibleName = "Button";
            btnBankFileImport.BackColor = System.Drawing.Color.Wheat;
            btnBankFileImport.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnBankFileImport.Location = new System.Drawing.Point(642, 93);
            btnBankFileImport.Name = "btnBankFileImport";
            btnBankFileImport.Size = new System.Drawing.Size(320, 56);
            btnBankFileImport.Style.BackColor = System.Drawing.Color.Wheat;
            btnBankFileImport.Style.DisabledBackColor = System.Drawing.Color.Wheat;
            btnBankFileImport.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnBankFileImport.Style.FocusedBackColor = System.Drawing.Color.Wheat;
            btnBankFileImport.Style.FocusedForeColor = System.Drawing.Color.Black;
            btnBankFileImport.Style.ForeColor = System.Drawing.Color.Black;
            btnBankFileImport.Style.HoverForeColor = System.Drawing.Color.Black;
            btnBankFileImport.Style.PressedBackColor = System.Drawing.Color.Wheat;
            btnBankFileImport.TabIndex = 22;
            btnBankFileImport.Text = "Bank (File Import)";
            btnBankFileImport.UseVisualStyleBackColor = false;
            btnBankFileImport.Click += btnBankFileImport_Click;
            // 
            // btnSettings
            // 
            btnSettings.AccessibleName = "Button";
            btnSettings.BackColor = System.Drawing.Color.Snow;
            btnSettings.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnSettings.Location = new System.Drawing.Point(642, 322);
            btnSettings.Name = "btnSettings";
            btnSettings.Size = new System.Drawing.Size(320, 56);
            btnSettings.Style.BackColor = System.Drawing.Color.Snow;
            btnSettings.Style.DisabledBackColor = System.Drawing.Color.Snow;
            btnSettings.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSettings.Style.FocusedBackColor = System.Drawing.Color.Snow;
            btnSettings.Style.ForeColor = System.Drawing.Color.Black;
            btnSettings.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnSettings.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSettings.Style.PressedBackColor = System.Drawing.Color.Snow;
            btnSettings.TabIndex = 19;
            btnSettings.Text = "Settings";
            btnSettings.UseVisualStyleBackColor = false;
            btnSettings.Click += btnSettings_Click;
            // 
            // btnAccountDetails
            // 
            btnAccountDetails.AccessibleName = "Button";
            btnAccountDetails.BackColor = System.Drawing.Color.Violet;
            btnAccountDetails.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnAccountDetails.ForeColor = System.Drawing.Color.White;
            btnAccountDetails.Location = new System.Drawing.Point(864, 6);
            btnAccountDetails.Name = "btnAccountDetails";
            btnAccountDetails.Size = new System.Drawing.Size(95, 26);
            btnAccountDetails.Style.BackColor = System.Drawing.Color.Violet;
            btnAccountDetails.Style.FocusedBackColor = System.Drawing.Color.Violet;
            btnAccountDetails.Style.FocusedForeColor = System.Drawing.Color.White;
            btnAccountDetails.Style.ForeColor = System.Drawing.Color.White;
            btnAccountDetails.Style.HoverBackColor = System.Drawing.Color.Violet;
            btnAccountDetails.Style.HoverForeColor = System.Drawing.Color.White;
            btnAccountDetails.Style.PressedBackColor = System.Drawing.Color.Violet;
            btnAccountDetails.Style.PressedForeColor = System.Drawing.Color.White;
            btnAccountDetails.TabIndex = 5;
            btnAccountDetails.Text = "Account Details";
            btnAccountDetails.UseVisualStyleBackColor = false;
            btnAccountDetails.Click += btnAccountDetails_Click;
            // 
            // tpExcelTemplateToTally
            // 
            tpExcelTemplateToTally.BackColor = System.Drawing.SystemColors.Control;
            tpExcelTemplateToTally.Controls.Add(btnDebitNotesByColumnFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnCreditNotesByColumnFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnSalesWithInventoryWithBatchTemplate);
            tpExcelTemplateToTally.Controls.Add(btnSalesWithInventoryWithBatchByColumnFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnBankOrCashWithForeignCurrencyTemplate);
            tpExcelTemplateToTally.Controls.Add(btnPurchaseWithInventoryWithBatchByColumnFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnSalesWithInventoryByColumnFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnPurchaseWithInventoryByColumnFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnPurchaseByColumnFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnJournalByRowTempate);
            tpExcelTemplateToTally.Controls.Add(btnJournalByColumnTemplate);
            tpExcelTemplateToTally.Controls.Add(btnSalesByColumnFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnBankTemplate);
            tpExcelTemplateToTally.Controls.Add(btnPurchaseWithInventoryFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnSalesWithInventoryFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnSalesFromTemplate);
            tpExcelTemplateToTally.Controls.Add(btnPurchaseFromTemplate);
            tpExcelTemplateToTally.Location = new System.Drawing.Point(4, 25);
            tpExcelTemplateToTally.Name = "tpExcelTemplateToTally";
            tpExcelTemplateToTally.Size = new System.Drawing.Size(965, 386);
            tpExcelTemplateToTally.TabIndex = 4;
            tpExcelTemplateToTally.Text = "Excel (Template) To Tally";
            // 
            // btnDebitNotesByColumnFromTemplate
            // 
            btnDebitNotesByColumnFromTemplate.AccessibleName = "Button";
            btnDebitNotesByColumnFromTemplate.BackColor = System.Drawing.Color.LightBlue;
            btnDebitNotesByColumnFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnDebitNotesByColumnFromTemplate.Location = new System.Drawing.Point(324, 288);
            btnDebitNotesByColumnFromTemplate.Name = "btnDebitNotesByColumnFromTemplate";
            btnDebitNotesByColumnFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnDebitNotesByColumnFromTemplate.Style.BackColor = System.Drawing.Color.LightBlue;
            btnDebitNotesByColumnFromTemplate.Style.DisabledBackColor = System.Drawing.Color.LightBlue;
            btnDebitNotesByColumnFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnDebitNotesByColumnFromTemplate.Style.FocusedBackColor = System.Drawing.Color.LightBlue;
            btnDebitNotesByColumnFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnDebitNotesByColumnFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnDebitNotesByColumnFromTemplate.Style.PressedBackColor = System.Drawing.Color.LightBlue;
            btnDebitNotesByColumnFromTemplate.TabIndex = 39;
            btnDebitNotesByColumnFromTemplate.Text = "Debit Notes By Column (Template)";
            btnDebitNotesByColumnFromTemplate.UseVisualStyleBackColor = false;
            btnDebitNotesByColumnFromTemplate.Click += btnDebitNotesByColumnFromTemplate_Click;
            // 
            // btnCreditNotesByColumnFromTemplate
            // 
            btnCreditNotesByColumnFromTemplate.AccessibleName = "Button";
            btnCreditNotesByColumnFromTemplate.BackColor = System.Drawing.Color.Bisque;
            btnCreditNotesByColumnFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnCreditNotesByColumnFromTemplate.ForeColor = System.Drawing.Color.Black;
            btnCreditNotesByColumnFromTemplate.Location = new System.Drawing.Point(3, 288);
            btnCreditNotesByColumnFromTemplate.Name = "btnCreditNotesByColumnFromTemplate";
            btnCreditNotesByColumnFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnCreditNotesByColumnFromTemplate.Style.BackColor = System.Drawing.Color.Bisque;
            btnCreditNotesByColumnFromTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnCreditNotesByColumnFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnCreditNotesByColumnFromTemplate.Style.FocusedBackColor = System.Drawing.Color.Bisque;
            btnCreditNotesByColumnFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnCreditNotesByColumnFromTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnCreditNotesByColumnFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnCreditNotesByColumnFromTemplate.Style.PressedBackColor = System.Drawing.Color.Bisque;
            btnCreditNotesByColumnFromTemplate.TabIndex = 38;
            btnCreditNotesByColumnFromTemplate.Text = "Credit Notes By Column (Template)";
            btnCreditNotesByColumnFromTemplate.UseVisualStyleBackColor = false;
            btnCreditNotesByColumnFromTemplate.Click += btnCreditNotesByColumnFromTemplate_Click;
            // 
            // btnSalesWithInventoryWithBatchTemplate
            // 
            btnSalesWithInventoryWithBatchTemplate.AccessibleName = "Button";
            btnSalesWithInventoryWithBatchTemplate.BackColor = System.Drawing.Color.Snow;
            btnSalesWithInventoryWithBatchTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnSalesWithInventoryWithBatchTemplate.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatchTemplate.Location = new System.Drawing.Point(645, 232);
            btnSalesWithInventoryWithBatchTemplate.Name = "btnSalesWithInventoryWithBatchTemplate";
            btnSalesWithInventoryWithBatchTemplate.Size = new System.Drawing.Size(320, 56);
            btnSalesWithInventoryWithBatchTemplate.Style.BackColor = System.Drawing.Color.Snow;
            btnSalesWithInventoryWithBatchTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnSalesWithInventoryWithBatchTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatchTemplate.Style.FocusedBackColor = System.Drawing.Color.Snow;
            btnSalesWithInventoryWithBatchTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatchTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnSalesWithInventoryWithBatchTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatchTemplate.Style.PressedBackColor = System.Drawing.Color.Snow;
            btnSalesWithInventoryWithBatchTemplate.TabIndex = 37;
            btnSalesWithInventoryWithBatchTemplate.Text = "Sales With Inventory With Batch (Template)";
            btnSalesWithInventoryWithBatchTemplate.UseVisualStyleBackColor = false;
            btnSalesWithInventoryWithBatchTemplate.Click += btnSalesWithInventoryWithBatchTemplate_Click;
            // 
            // btnSalesWithInventoryWithBatchByColumnFromTemplate
            // 
            btnSalesWithInventoryWithBatchByColumnFromTemplate.AccessibleName = "Button";
            btnSalesWithInventoryWithBatchByColumnFromTemplate.BackColor = System.Drawing.Color.Beige;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 10.5F);
            btnSalesWithInventoryWithBatchByColumnFromTemplate.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Location = new System.Drawing.Point(3, 232);
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Name = "btnSalesWithInventoryWithBatchByColumnFromTemplate";
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Style.BackColor = System.Drawing.Color.Beige;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Style.FocusedBackColor = System.Drawing.Color.Beige;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Style.PressedBackColor = System.Drawing.Color.Beige;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.TabIndex = 36;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Text = "Sales Inv With Batch By Column (Template)";
            btnSalesWithInventoryWithBatchByColumnFromTemplate.UseVisualStyleBackColor = false;
            btnSalesWithInventoryWithBatchByColumnFromTemplate.Click += btnSalesWithInventoryWithBatchByColumnFromTemplate_Click;
            // 
            // btnBankOrCashWithForeignCurrencyTemplate
            // 
            btnBankOrCashWithForeignCurrencyTemplate.AccessibleName = "Button";
            btnBankOrCashWithForeignCurrencyTemplate.BackColor = System.Drawing.Color.Ivory;
            btnBankOrCashWithForeignCurrencyTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnBankOrCashWithForeignCurrencyTemplate.Location = new System.Drawing.Point(645, 60);
            btnBankOrCashWithForeignCurrencyTemplate.Name = "btnBankOrCashWithForeignCurrencyTemplate";
            btnBankOrCashWithForeignCurrencyTemplate.Size = new System.Drawing.Size(320, 56);
            btnBankOrCashWithForeignCurrencyTemplate.Style.BackColor = System.Drawing.Color.Ivory;
            btnBankOrCashWithForeignCurrencyTemplate.Style.DisabledBackColor = System.Drawing.Color.LemonChiffon;
            btnBankOrCashWithForeignCurrencyTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnBankOrCashWithForeignCurrencyTemplate.Style.FocusedBackColor = System.Drawing.Color.LemonChiffon;
            btnBankOrCashWithForeignCurrencyTemplate.Style.FocusedForeColor = System.Drawing.Color.Black;
            btnBankOrCashWithForeignCurrencyTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnBankOrCashWithForeignCurrencyTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnBankOrCashWithForeignCurrencyTemplate.Style.PressedBackColor = System.Drawing.Color.LemonChiffon;
            btnBankOrCashWithForeignCurrencyTemplate.TabIndex = 35;
            btnBankOrCashWithForeignCurrencyTemplate.Text = "Bank/Cash With Foreign Currency (Template)";
            btnBankOrCashWithForeignCurrencyTemplate.UseVisualStyleBackColor = false;
            btnBankOrCashWithForeignCurrencyTemplate.Click += btnBankOrCashWithForeignCurrencyTemplate_Click;
            // 
            // btnPurchaseWithInventoryWithBatchByColumnFromTemplate
            // 
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.AccessibleName = "Button";
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.BackColor = System.Drawing.Color.Bisque;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 10.5F);
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.ForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Location = new System.Drawing.Point(324, 232);
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Name = "btnPurchaseWithInventoryWithBatchByColumnFromTemplate";
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Style.BackColor = System.Drawing.Color.Bisque;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Style.FocusedBackColor = System.Drawing.Color.Linen;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Style.PressedBackColor = System.Drawing.Color.Linen;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.TabIndex = 34;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Text = "Purchase Inv With Batch By Column (Template)";
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.UseVisualStyleBackColor = false;
            btnPurchaseWithInventoryWithBatchByColumnFromTemplate.Click += btnPurchaseWithInventoryWithBatchByColumnFromTemplate_Click;
            // 
            // btnSalesWithInventoryByColumnFromTemplate
            // 
            btnSalesWithInventoryByColumnFromTemplate.AccessibleName = "Button";
            btnSalesWithInventoryByColumnFromTemplate.BackColor = System.Drawing.Color.FloralWhite;
            btnSalesWithInventoryByColumnFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 10.5F);
            btnSalesWithInventoryByColumnFromTemplate.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryByColumnFromTemplate.Location = new System.Drawing.Point(324, 174);
            btnSalesWithInventoryByColumnFromTemplate.Name = "btnSalesWithInventoryByColumnFromTemplate";
            btnSalesWithInventoryByColumnFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnSalesWithInventoryByColumnFromTemplate.Style.BackColor = System.Drawing.Color.FloralWhite;
            btnSalesWithInventoryByColumnFromTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnSalesWithInventoryByColumnFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryByColumnFromTemplate.Style.FocusedBackColor = System.Drawing.Color.SeaShell;
            btnSalesWithInventoryByColumnFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryByColumnFromTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnSalesWithInventoryByColumnFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryByColumnFromTemplate.Style.PressedBackColor = System.Drawing.Color.SeaShell;
            btnSalesWithInventoryByColumnFromTemplate.TabIndex = 33;
            btnSalesWithInventoryByColumnFromTemplate.Text = "Sales With Inventory By Column (Template)";
            btnSalesWithInventoryByColumnFromTemplate.UseVisualStyleBackColor = false;
            btnSalesWithInventoryByColumnFromTemplate.Click += btnSalesWithInventoryByColumnFromTemplate_Click;
            // 
            // btnPurchaseWithInventoryByColumnFromTemplate
            // 
            btnPurchaseWithInventoryByColumnFromTemplate.AccessibleName = "Button";
            btnPurchaseWithInventoryByColumnFromTemplate.BackColor = System.Drawing.Color.SeaShell;
            btnPurchaseWithInventoryByColumnFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 10.5F);
            btnPurchaseWithInventoryByColumnFromTemplate.ForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryByColumnFromTemplate.Location = new System.Drawing.Point(3, 174);
            btnPurchaseWithInventoryByColumnFromTemplate.Name = "btnPurchaseWithInventoryByColumnFromTemplate";
            btnPurchaseWithInventoryByColumnFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnPurchaseWithInventoryByColumnFromTemplate.Style.BackColor = System.Drawing.Color.SeaShell;
            btnPurchaseWithInventoryByColumnFromTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnPurchaseWithInventoryByColumnFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryByColumnFromTemplate.Style.FocusedBackColor = System.Drawing.Color.SeaShell;
            btnPurchaseWithInventoryByColumnFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryByColumnFromTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnPurchaseWithInventoryByColumnFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryByColumnFromTemplate.Style.PressedBackColor = System.Drawing.Color.SeaShell;
            btnPurchaseWithInventoryByColumnFromTemplate.TabIndex = 32;
            btnPurchaseWithInventoryByColumnFromTemplate.Text = "Purchase With Inventory By Column (Template)";
            btnPurchaseWithInventoryByColumnFromTemplate.UseVisualStyleBackColor = false;
            btnPurchaseWithInventoryByColumnFromTemplate.Click += btnPurchaseWithInventoryByColumnFromTemplate_Click;
            // 
            // btnPurchaseByColumnFromTemplate
            // 
            btnPurchaseByColumnFromTemplate.AccessibleName = "Button";
            btnPurchaseByColumnFromTemplate.BackColor = System.Drawing.Color.Cornsilk;
            btnPurchaseByColumnFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnPurchaseByColumnFromTemplate.ForeColor = System.Drawing.Color.Black;
            btnPurchaseByColumnFromTemplate.Location = new System.Drawing.Point(3, 117);
            btnPurchaseByColumnFromTemplate.Name = "btnPurchaseByColumnFromTemplate";
            btnPurchaseByColumnFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnPurchaseByColumnFromTemplate.Style.BackColor = System.Drawing.Color.Cornsilk;
            btnPurchaseByColumnFromTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnPurchaseByColumnFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnPurchaseByColumnFromTemplate.Style.FocusedBackColor = System.Drawing.Color.Cornsilk;
            btnPurchaseByColumnFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnPurchaseByColumnFromTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnPurchaseByColumnFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnPurchaseByColumnFromTemplate.Style.PressedBackColor = System.Drawing.Color.Cornsilk;
            btnPurchaseByColumnFromTemplate.TabIndex = 31;
            btnPurchaseByColumnFromTemplate.Text = "Purchase By Column (Template)";
            btnPurchaseByColumnFromTemplate.UseVisualStyleBackColor = false;
            btnPurchaseByColumnFromTemplate.Click += btnPurchaseByColumnFromTemplate_Click;
            // 
            // btnJournalByRowTempate
            // 
            btnJournalByRowTempate.AccessibleName = "Button";
            btnJournalByRowTempate.BackColor = System.Drawing.Color.Lavender;
            btnJournalByRowTempate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnJournalByRowTempate.Location = new System.Drawing.Point(645, 174);
            btnJournalByRowTempate.Name = "btnJournalByRowTempate";
            btnJournalByRowTempate.Size = new System.Drawing.Size(320, 56);
            btnJournalByRowTempate.Style.BackColor = System.Drawing.Color.Lavender;
            btnJournalByRowTempate.Style.DisabledBackColor = System.Drawing.Color.Lavender;
            btnJournalByRowTempate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnJournalByRowTempate.Style.FocusedBackColor = System.Drawing.Color.Lavender;
            btnJournalByRowTempate.Style.ForeColor = System.Drawing.Color.Black;
            btnJournalByRowTempate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnJournalByRowTempate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnJournalByRowTempate.Style.PressedBackColor = System.Drawing.Color.Lavender;
            btnJournalByRowTempate.TabIndex = 30;
            btnJournalByRowTempate.Text = "Journal - By Row (Template)";
            btnJournalByRowTempate.UseVisualStyleBackColor = false;
            btnJournalByRowTempate.Click += btnJournalByRowTempate_Click;
            // 
            // btnJournalByColumnTemplate
            // 
            btnJournalByColumnTemplate.AccessibleName = "Button";
            btnJournalByColumnTemplate.BackColor = System.Drawing.Color.LavenderBlush;
            btnJournalByColumnTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnJournalByColumnTemplate.Location = new System.Drawing.Point(645, 117);
            btnJournalByColumnTemplate.Name = "btnJournalByColumnTemplate";
            btnJournalByColumnTemplate.Size = new System.Drawing.Size(320, 56);
            btnJournalByColumnTemplate.Style.BackColor = System.Drawing.Color.LavenderBlush;
            btnJournalByColumnTemplate.Style.DisabledBackColor = System.Drawing.Color.LavenderBlush;
            btnJournalByColumnTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnJournalByColumnTemplate.Style.FocusedBackColor = System.Drawing.Color.LavenderBlush;
            btnJournalByColumnTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnJournalByColumnTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnJournalByColumnTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnJournalByColumnTemplate.Style.PressedBackColor = System.Drawing.Color.LavenderBlush;
            btnJournalByColumnTemplate.TabIndex = 29;
            btnJournalByColumnTemplate.Text = "Journal - By Column (Template)";
            btnJournalByColumnTemplate.UseVisualStyleBackColor = false;
            btnJournalByColumnTemplate.Click += btnJournalByColumnTemplate_Click;
            // 
            // btnSalesByColumnFromTemplate
            // 
            btnSalesByColumnFromTemplate.AccessibleName = "Button";
            btnSalesByColumnFromTemplate.BackColor = System.Drawing.Color.OldLace;
            btnSalesByColumnFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnSalesByColumnFromTemplate.ForeColor = System.Drawing.Color.Black;
            btnSalesByColumnFromTemplate.Location = new System.Drawing.Point(324, 117);
            btnSalesByColumnFromTemplate.Name = "btnSalesByColumnFromTemplate";
            btnSalesByColumnFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnSalesByColumnFromTemplate.Style.BackColor = System.Drawing.Color.OldLace;
            btnSalesByColumnFromTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnSalesByColumnFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSalesByColumnFromTemplate.Style.FocusedBackColor = System.Drawing.Color.OldLace;
            btnSalesByColumnFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnSalesByColumnFromTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnSalesByColumnFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSalesByColumnFromTemplate.Style.PressedBackColor = System.Drawing.Color.OldLace;
            btnSalesByColumnFromTemplate.TabIndex = 25;
            btnSalesByColumnFromTemplate.Text = "Sales By Column (Template)";
            btnSalesByColumnFromTemplate.UseVisualStyleBackColor = false;
            btnSalesByColumnFromTemplate.Click += btnSalesByColumnFromTemplate_Click;
            // 
            // btnBankTemplate
            // 
            btnBankTemplate.AccessibleName = "Button";
            btnBankTemplate.BackColor = System.Drawing.Color.LemonChiffon;
            btnBankTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnBankTemplate.Location = new System.Drawing.Point(645, 3);
            btnBankTemplate.Name = "btnBankTemplate";
            btnBankTemplate.Size = new System.Drawing.Size(320, 56);
            btnBankTemplate.Style.BackColor = System.Drawing.Color.LemonChiffon;
            btnBankTemplate.Style.DisabledBackColor = System.Drawing.Color.LemonChiffon;
            btnBankTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnBankTemplate.Style.FocusedBackColor = System.Drawing.Color.LemonChiffon;
            btnBankTemplate.Style.FocusedForeColor = System.Drawing.Color.Black;
            btnBankTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnBankTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnBankTemplate.Style.PressedBackColor = System.Drawing.Color.LemonChiffon;
            btnBankTemplate.TabIndex = 24;
            btnBankTemplate.Text = "Bank/Cash (Template)";
            btnBankTemplate.UseVisualStyleBackColor = false;
            btnBankTemplate.Click += btnBankTemplate_Click;
            // 
            // btnPurchaseWithInventoryFromTemplate
            // 
            btnPurchaseWithInventoryFromTemplate.AccessibleName = "Button";
            btnPurchaseWithInventoryFromTemplate.BackColor = System.Drawing.Color.PeachPuff;
            btnPurchaseWithInventoryFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnPurchaseWithInventoryFromTemplate.Location = new System.Drawing.Point(3, 60);
            btnPurchaseWithInventoryFromTemplate.Name = "btnPurchaseWithInventoryFromTemplate";
            btnPurchaseWithInventoryFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnPurchaseWithInventoryFromTemplate.Style.BackColor = System.Drawing.Color.PeachPuff;
            btnPurchaseWithInventoryFromTemplate.Style.DisabledBackColor = System.Drawing.Color.PeachPuff;
            btnPurchaseWithInventoryFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryFromTemplate.Style.FocusedBackColor = System.Drawing.Color.PeachPuff;
            btnPurchaseWithInventoryFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnPurchaseWithInventoryFromTemplate.Style.PressedBackColor = System.Drawing.Color.PeachPuff;
            btnPurchaseWithInventoryFromTemplate.TabIndex = 23;
            btnPurchaseWithInventoryFromTemplate.Text = "Purchase With Inventory (Template)";
            btnPurchaseWithInventoryFromTemplate.UseVisualStyleBackColor = false;
            btnPurchaseWithInventoryFromTemplate.Click += btnPurchaseWithInventoryFromTemplate_Click;
            // 
            // btnSalesWithInventoryFromTemplate
            // 
            btnSalesWithInventoryFromTemplate.AccessibleName = "Button";
            btnSalesWithInventoryFromTemplate.BackColor = System.Drawing.Color.Snow;
            btnSalesWithInventoryFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnSalesWithInventoryFromTemplate.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryFromTemplate.Location = new System.Drawing.Point(324, 60);
            btnSalesWithInventoryFromTemplate.Name = "btnSalesWithInventoryFromTemplate";
            btnSalesWithInventoryFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnSalesWithInventoryFromTemplate.Style.BackColor = System.Drawing.Color.Snow;
            btnSalesWithInventoryFromTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnSalesWithInventoryFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryFromTemplate.Style.FocusedBackColor = System.Drawing.Color.Snow;
            btnSalesWithInventoryFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryFromTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnSalesWithInventoryFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSalesWithInventoryFromTemplate.Style.PressedBackColor = System.Drawing.Color.Snow;
            btnSalesWithInventoryFromTemplate.TabIndex = 22;
            btnSalesWithInventoryFromTemplate.Text = "Sales With Inventory (Template)";
            btnSalesWithInventoryFromTemplate.UseVisualStyleBackColor = false;
            btnSalesWithInventoryFromTemplate.Click += btnSalesWithInventoryFromTemplate_Click;
            // 
            // btnSalesFromTemplate
            // 
            btnSalesFromTemplate.AccessibleName = "Button";
            btnSalesFromTemplate.BackColor = System.Drawing.Color.Pink;
            btnSalesFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnSalesFromTemplate.ForeColor = System.Drawing.Color.Black;
            btnSalesFromTemplate.Location = new System.Drawing.Point(324, 3);
            btnSalesFromTemplate.Name = "btnSalesFromTemplate";
            btnSalesFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnSalesFromTemplate.Style.BackColor = System.Drawing.Color.Pink;
            btnSalesFromTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnSalesFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSalesFromTemplate.Style.FocusedBackColor = System.Drawing.Color.Pink;
            btnSalesFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnSalesFromTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnSalesFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSalesFromTemplate.Style.PressedBackColor = System.Drawing.Color.Pink;
            btnSalesFromTemplate.TabIndex = 21;
            btnSalesFromTemplate.Text = "Sales (Template)";
            btnSalesFromTemplate.UseVisualStyleBackColor = false;
            btnSalesFromTemplate.Click += btnSalesFromTemplate_Click;
            // 
            // btnPurchaseFromTemplate
            // 
            btnPurchaseFromTemplate.AccessibleName = "Button";
            btnPurchaseFromTemplate.BackColor = System.Drawing.Color.MistyRose;
            btnPurchaseFromTemplate.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnPurchaseFromTemplate.ForeColor = System.Drawing.Color.Black;
            btnPurchaseFromTemplate.Location = new System.Drawing.Point(3, 3);
            btnPurchaseFromTemplate.Name = "btnPurchaseFromTemplate";
            btnPurchaseFromTemplate.Size = new System.Drawing.Size(320, 56);
            btnPurchaseFromTemplate.Style.BackColor = System.Drawing.Color.MistyRose;
            btnPurchaseFromTemplate.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnPurchaseFromTemplate.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnPurchaseFromTemplate.Style.FocusedBackColor = System.Drawing.Color.MistyRose;
            btnPurchaseFromTemplate.Style.ForeColor = System.Drawing.Color.Black;
            btnPurchaseFromTemplate.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnPurchaseFromTemplate.Style.HoverForeColor = System.Drawing.Color.Black;
            btnPurchaseFromTemplate.Style.PressedBackColor = System.Drawing.Color.MistyRose;
            btnPurchaseFromTemplate.TabIndex = 20;
            btnPurchaseFromTemplate.Text = "Purchase (Template)";
            btnPurchaseFromTemplate.UseVisualStyleBackColor = false;
            btnPurchaseFromTemplate.Click += btnPurchaseFromTemplate_Click;
            // 
            // tpPdfToTally
            // 
            tpPdfToTally.BackColor = System.Drawing.SystemColors.Control;
            tpPdfToTally.Controls.Add(btnBankPdfFileImport);
            tpPdfToTally.Location = new System.Drawing.Point(4, 25);
            tpPdfToTally.Name = "tpPdfToTally";
            tpPdfToTally.Size = new System.Drawing.Size(965, 386);
            tpPdfToTally.TabIndex = 7;
            tpPdfToTally.Text = "PDF To Tally";
            // 
            // btnBankPdfFileImport
            // 
            btnBankPdfFileImport.AccessibleName = "Button";
            btnBankPdfFileImport.BackColor = System.Drawing.Color.Wheat;
            btnBankPdfFileImport.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnBankPdfFileImport.Location = new System.Drawing.Point(1, 2);
            btnBankPdfFileImport.Name = "btnBankPdfFileImport";
            btnBankPdfFileImport.Size = new System.Drawing.Size(320, 56);
            btnBankPdfFileImport.Style.BackColor = System.Drawing.Color.Wheat;
            btnBankPdfFileImport.Style.DisabledBackColor = System.Drawing.Color.Wheat;
            btnBankPdfFileImport.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnBankPdfFileImport.Style.FocusedBackColor = System.Drawing.Color.Wheat;
            btnBankPdfFileImport.Style.FocusedForeColor = System.Drawing.Color.Black;
            btnBankPdfFileImport.Style.ForeColor = System.Drawing.Color.Black;
            btnBankPdfFileImport.Style.HoverForeColor = System.Drawing.Color.Black;
            btnBankPdfFileImport.Style.PressedBackColor = System.Drawing.Color.Wheat;
            btnBankPdfFileImport.TabIndex = 23;
            btnBankPdfFileImport.Text = "Bank (File Import)";
            btnBankPdfFileImport.UseVisualStyleBackColor = false;
            btnBankPdfFileImport.Click += btnBankPdfFileImport_Click;
            // 
            // tpGSTRToTally
            // 
            tpGSTRToTally.BackColor = System.Drawing.SystemColors.Control;
            tpGSTRToTally.Controls.Add(btnGSTR1JsonToSales);
            tpGSTRToTally.Controls.Add(btnGSTR1EInvoiceToSales);
            tpGSTRToTally.Controls.Add(btnGSTR2AToPurchase);
            tpGSTRToTally.Controls.Add(btnGSTR2BToPurchase);
            tpGSTRToTally.Location = new System.Drawing.Point(4, 25);
            tpGSTRToTally.Name = "tpGSTRToTally";
            tpGSTRToTally.Size = new System.Drawing.Size(965, 386);
            tpGSTRToTally.TabIndex = 5;
            tpGSTRToTally.Text = "GSTR To Tally";
            // 
            // btnGSTR1JsonToSales
            // 
            btnGSTR1JsonToSales.AccessibleName = "Button";
            btnGSTR1JsonToSales.BackColor = System.Drawing.Color.LavenderBlush;
            btnGSTR1JsonToSales.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnGSTR1JsonToSales.Location = new System.Drawing.Point(1, 57);
            btnGSTR1JsonToSales.Name = "btnGSTR1JsonToSales";
            btnGSTR1JsonToSales.Size = new System.Drawing.Size(320, 56);
            btnGSTR1JsonToSales.Style.BackColor = System.Drawing.Color.LavenderBlush;
            btnGSTR1JsonToSales.Style.DisabledBackColor = System.Drawing.Color.Pink;
            btnGSTR1JsonToSales.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnGSTR1JsonToSales.Style.FocusedBackColor = System.Drawing.Color.Pink;
            btnGSTR1JsonToSales.Style.ForeColor = System.Drawing.Color.Black;
            btnGSTR1JsonToSales.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnGSTR1JsonToSales.Style.HoverForeColor = System.Drawing.Color.Black;
            btnGSTR1JsonToSales.Style.PressedBackColor = System.Drawing.Color.Pink;
            btnGSTR1JsonToSales.TabIndex = 18;
            btnGSTR1JsonToSales.Text = "GSTR1 (JSON) To Sales";
            btnGSTR1JsonToSales.UseVisualStyleBackColor = false;
            btnGSTR1JsonToSales.Click += btnGSTR1JsonToSales_Click;
            // 
            // btnGSTR1EInvoiceToSales
            // 
            btnGSTR1EInvoiceToSales.AccessibleName = "Button";
            btnGSTR1EInvoiceToSales.BackColor = System.Drawing.Color.Pink;
            btnGSTR1EInvoiceToSales.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnGSTR1EInvoiceToSales.Location = new System.Drawing.Point(643, 0);
            btnGSTR1EInvoiceToSales.Name = "btnGSTR1EInvoiceToSales";
            btnGSTR1EInvoiceToSales.Size = new System.Drawing.Size(320, 56);
            btnGSTR1EInvoiceToSales.Style.BackColor = System.Drawing.Color.Pink;
            btnGSTR1EInvoiceToSales.Style.DisabledBackColor = System.Drawing.Color.Pink;
            btnGSTR1EInvoiceToSales.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnGSTR1EInvoiceToSales.Style.FocusedBackColor = System.Drawing.Color.Pink;
            btnGSTR1EInvoiceToSales.Style.ForeColor = System.Drawing.Color.Black;
            btnGSTR1EInvoiceToSales.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnGSTR1EInvoiceToSales.Style.HoverForeColor = System.Drawing.Color.Black;
            btnGSTR1EInvoiceToSales.Style.PressedBackColor = System.Drawing.Color.Pink;
            btnGSTR1EInvoiceToSales.TabIndex = 17;
            btnGSTR1EInvoiceToSales.Text = "GSTR1 (E-Invoice) To Sales";
            btnGSTR1EInvoiceToSales.UseVisualStyleBackColor = false;
            btnGSTR1EInvoiceToSales.Click += btnGSTR1EInvoiceToSales_Click;
            // 
            // btnGSTR2AToPurchase
            // 
            btnGSTR2AToPurchase.AccessibleName = "Button";
            btnGSTR2AToPurchase.BackColor = System.Drawing.Color.LightCoral;
            btnGSTR2AToPurchase.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnGSTR2AToPurchase.Location = new System.Drawing.Point(1, 0);
            btnGSTR2AToPurchase.Name = "btnGSTR2AToPurchase";
            btnGSTR2AToPurchase.Size = new System.Drawing.Size(320, 56);
            btnGSTR2AToPurchase.Style.BackColor = System.Drawing.Color.LightCoral;
            btnGSTR2AToPurchase.Style.DisabledBackColor = System.Drawing.Color.LightCoral;
            btnGSTR2AToPurchase.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnGSTR2AToPurchase.Style.FocusedBackColor = System.Drawing.Color.LightCoral;
            btnGSTR2AToPurchase.Style.ForeColor = System.Drawing.Color.Black;
            btnGSTR2AToPurchase.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnGSTR2AToPurchase.Style.HoverForeColor = System.Drawing.Color.Black;
            btnGSTR2AToPurchase.Style.PressedBackColor = System.Drawing.Color.LightCoral;
            btnGSTR2AToPurchase.TabIndex = 16;
            btnGSTR2AToPurchase.Text = "GSTR2A To Purchase";
            btnGSTR2AToPurchase.UseVisualStyleBackColor = false;
            btnGSTR2AToPurchase.Click += btnGSTR2AToPurchase_Click;
            // 
            // btnGSTR2BToPurchase
            // 
            btnGSTR2BToPurchase.AccessibleName = "Button";
            btnGSTR2BToPurchase.BackColor = System.Drawing.Color.MistyRose;
            btnGSTR2BToPurchase.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnGSTR2BToPurchase.Location = new System.Drawing.Point(322, 0);
            btnGSTR2BToPurchase.Name = "btnGSTR2BToPurchase";
            btnGSTR2BToPurchase.Size = new System.Drawing.Size(320, 56);
            btnGSTR2BToPurchase.Style.BackColor = System.Drawing.Color.MistyRose;
            btnGSTR2BToPurchase.Style.DisabledBackColor = System.Drawing.Color.MistyRose;
            btnGSTR2BToPurchase.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnGSTR2BToPurchase.Style.FocusedBackColor = System.Drawing.Color.MistyRose;
            btnGSTR2BToPurchase.Style.ForeColor = System.Drawing.Color.Black;
            btnGSTR2BToPurchase.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnGSTR2BToPurchase.Style.HoverForeColor = System.Drawing.Color.Black;
            btnGSTR2BToPurchase.Style.PressedBackColor = System.Drawing.Color.MistyRose;
            btnGSTR2BToPurchase.TabIndex = 15;
            btnGSTR2BToPurchase.Text = "GSTR2B To Purchase";
            btnGSTR2BToPurchase.UseVisualStyleBackColor = false;
            btnGSTR2BToPurchase.Click += btnGSTR2BToPurchase_Click;
            // 
            // tpECommerceToTally
            // 
            tpECommerceToTally.BackColor = System.Drawing.SystemColors.Control;
            tpECommerceToTally.Controls.Add(btnMeeshoToTally);
            tpECommerceToTally.Controls.Add(btnShopifyToTally);
            tpECommerceToTally.Controls.Add(btnZerodhaToTally);
            tpECommerceToTally.Controls.Add(btnFlipkartToTally);
            tpECommerceToTally.Controls.Add(btnNavisionToTally);
            tpECommerceToTally.Controls.Add(btnMargToTally);
            tpECommerceToTally.Controls.Add(btnAmazonToTally);
            tpECommerceToTally.Controls.Add(btnJioMartToTally);
            tpECommerceToTally.Location = new System.Drawing.Point(4, 25);
            tpECommerceToTally.Name = "tpECommerceToTally";
            tpECommerceToTally.Size = new System.Drawing.Size(965, 386);
            tpECommerceToTally.TabIndex = 3;
            tpECommerceToTally.Text = "ECommerce To Tally";
            // 
            // btnShopifyToTally
            // 
            btnShopifyToTally.AccessibleName = "Button";
            btnShopifyToTally.BackColor = System.Drawing.Color.PaleGoldenrod;
            btnShopifyToTally.CausesValidation = false;
            btnShopifyToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnShopifyToTally.ForeColor = System.Drawing.Color.Black;
            btnShopifyToTally.Location = new System.Drawing.Point(3, 117);
            btnShopifyToTally.Name = "btnShopifyToTally";
            btnShopifyToTally.Size = new System.Drawing.Size(320, 56);
            btnShopifyToTally.Style.BackColor = System.Drawing.Color.PaleGoldenrod;
            btnShopifyToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnShopifyToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnShopifyToTally.Style.FocusedBackColor = System.Drawing.Color.PaleGoldenrod;
            btnShopifyToTally.Style.ForeColor = System.Drawing.Color.Black;
            btnShopifyToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnShopifyToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            btnShopifyToTally.Style.PressedBackColor = System.Drawing.Color.PaleGoldenrod;
            btnShopifyToTally.TabIndex = 39;
            btnShopifyToTally.Text = "Shopify To Tally";
            btnShopifyToTally.UseVisualStyleBackColor = false;
            btnShopifyToTally.Click += btnShopifyToTally_Click;
            // 
            // btnZerodhaToTally
            // 
            btnZerodhaToTally.AccessibleName = "Button";
            btnZerodhaToTally.BackColor = System.Drawing.Color.Lavender;
            btnZerodhaToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnZerodhaToTally.ForeColor = System.Drawing.Color.Black;
            btnZerodhaToTally.Location = new System.Drawing.Point(645, 60);
            btnZerodhaToTally.Name = "btnZerodhaToTally";
            btnZerodhaToTally.Size = new System.Drawing.Size(320, 56);
            btnZerodhaToTally.Style.BackColor = System.Drawing.Color.Lavender;
            btnZerodhaToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnZerodhaToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnZerodhaToTally.Style.FocusedBackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            btnZerodhaToTally.Style.ForeColor = System.Drawing.Color.Black;
            btnZerodhaToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnZerodhaToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            btnZerodhaToTally.Style.PressedBackColor = System.Drawing.Color.FromArgb(128, 128, 255);
            btnZerodhaToTally.TabIndex = 38;
            btnZerodhaToTally.Text = "Zerodha To Tally";
            btnZerodhaToTally.UseVisualStyleBackColor = false;
            btnZerodhaToTally.Click += btnZerodhaToTally_Click;
            // 
            // btnFlipkartToTally
            // 
            btnFlipkartToTally.AccessibleName = "Button";
            btnFlipkartToTally.BackColor = System.Drawing.Color.LightYellow;
            btnFlipkartToTally.CausesValidation = false;
            btnFlipkartToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnFlipkartToTally.ForeColor = System.Drawing.Color.Black;
            btnFlipkartToTally.Location = new System.Drawing.Point(324, 3);
            btnFlipkartToTally.Name = "btnFlipkartToTally";
            btnFlipkartToTally.Size = new System.Drawing.Size(320, 56);
            btnFlipkartToTally.Style.BackColor = System.Drawing.Color.LightYellow;
            btnFlipkartToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnFlipkartToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnFlipkartToTally.Style.FocusedBackColor = System.Drawing.Color.LightYellow;
            btnFlipkartToTally.Style.ForeColor = System.Drawing.Color.Black;
            btnFlipkartToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnFlipkartToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            btnFlipkartToTally.Style.PressedBackColor = System.Drawing.Color.LightYellow;
            btnFlipkartToTally.TabIndex = 37;
            btnFlipkartToTally.Text = "Flipkart To Tally";
            btnFlipkartToTally.UseVisualStyleBackColor = false;
            btnFlipkartToTally.Click += btnFlipkartToTally_Click;
            // 
            // btnNavisionToTally
            // 
            btnNavisionToTally.AccessibleName = "Button";
            btnNavisionToTally.BackColor = System.Drawing.Color.BlanchedAlmond;
            btnNavisionToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnNavisionToTally.ForeColor = System.Drawing.Color.Black;
            btnNavisionToTally.Location = new System.Drawing.Point(324, 60);
            btnNavisionToTally.Name = "btnNavisionToTally";
            btnNavisionToTally.Size = new System.Drawing.Size(320, 56);
            btnNavisionToTally.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            btnNavisionToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnNavisionToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnNavisionToTally.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            btnNavisionToTally.Style.FocusedForeColor = System.Drawing.Color.Black;
            btnNavisionToTally.Style.ForeColor = System.Drawing.Color.Black;
            btnNavisionToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnNavisionToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            btnNavisionToTally.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            btnNavisionToTally.Style.PressedForeColor = System.Drawing.Color.Black;
            btnNavisionToTally.TabIndex = 36;
            btnNavisionToTally.Text = "Navision To Tally";
            btnNavisionToTally.UseVisualStyleBackColor = false;
            btnNavisionToTally.Click += btnNavisionToTally_Click;
            // 
            // btnMargToTally
            // 
            btnMargToTally.AccessibleName = "Button";
            btnMargToTally.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            btnMargToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnMargToTally.ForeColor = System.Drawing.Color.Black;
            btnMargToTally.Location = new System.Drawing.Point(3, 60);
            btnMargToTally.Name = "btnMargToTally";
            btnMargToTally.Size = new System.Drawing.Size(320, 56);
            btnMargToTally.Style.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            btnMargToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnMargToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnMargToTally.Style.FocusedBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            btnMargToTally.Style.ForeColor = System.Drawing.Color.Black;
            btnMargToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnMargToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            btnMargToTally.Style.PressedBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            btnMargToTally.TabIndex = 35;
            btnMargToTally.Text = "Marg To Tally";
            btnMargToTally.UseVisualStyleBackColor = false;
            btnMargToTally.Click += btnMargToTally_Click;
            // 
            // btnAmazonToTally
            // 
            btnAmazonToTally.AccessibleName = "Button";
            btnAmazonToTally.BackColor = System.Drawing.Color.SeaShell;
            btnAmazonToTally.CausesValidation = false;
            btnAmazonToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnAmazonToTally.ForeColor = System.Drawing.Color.Black;
            btnAmazonToTally.Location = new System.Drawing.Point(3, 3);
            btnAmazonToTally.Name = "btnAmazonToTally";
            btnAmazonToTally.Size = new System.Drawing.Size(320, 56);
            btnAmazonToTally.Style.BackColor = System.Drawing.Color.SeaShell;
            btnAmazonToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnAmazonToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnAmazonToTally.Style.FocusedBackColor = System.Drawing.Color.SeaShell;
            btnAmazonToTally.Style.ForeColor = System.Drawing.Color.Black;
            btnAmazonToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnAmazonToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            btnAmazonToTally.Style.PressedBackColor = System.Drawing.Color.SeaShell;
            btnAmazonToTally.TabIndex = 34;
            btnAmazonToTally.Text = "Amazon To Tally";
            btnAmazonToTally.UseVisualStyleBackColor = false;
            btnAmazonToTally.Click += btnAmazonToTally_Click;
            // 
            // btnJioMartToTally
            // 
            btnJioMartToTally.AccessibleName = "Button";
            btnJioMartToTally.BackColor = System.Drawing.Color.Beige;
            btnJioMartToTally.CausesValidation = false;
            btnJioMartToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnJioMartToTally.ForeColor = System.Drawing.Color.Black;
            btnJioMartToTally.Location = new System.Drawing.Point(645, 3);
            btnJioMartToTally.Name = "btnJioMartToTally";
            btnJioMartToTally.Size = new System.Drawing.Size(320, 56);
            btnJioMartToTally.Style.BackColor = System.Drawing.Color.Beige;
            btnJioMartToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnJioMartToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnJioMartToTally.Style.FocusedBackColor = System.Drawing.Color.Beige;
            btnJioMartToTally.Style.ForeColor = System.Drawing.Color.Black;
            btnJioMartToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnJioMartToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            btnJioMartToTally.Style.PressedBackColor = System.Drawing.Color.Beige;
            btnJioMartToTally.TabIndex = 33;
            btnJioMartToTally.Text = "JioMart To Tally";
            btnJioMartToTally.UseVisualStyleBackColor = false;
            btnJioMartToTally.Click += btnJioMartToTally_Click;
            // 
            // tpBIReports
            // 
            tpBIReports.BackColor = System.Drawing.SystemColors.Control;
            tpBIReports.Controls.Add(btnPurchaseDashboardBI);
            tpBIReports.Controls.Add(btnSalesDashboardBI);
            tpBIReports.Location = new System.Drawing.Point(4, 25);
            tpBIReports.Name = "tpBIReports";
            tpBIReports.Size = new System.Drawing.Size(965, 386);
            tpBIReports.TabIndex = 6;
            tpBIReports.Text = "BI Reports";
            // 
            // btnPurchaseDashboardBI
            // 
            btnPurchaseDashboardBI.AccessibleName = "Button";
            btnPurchaseDashboardBI.BackColor = System.Drawing.Color.MistyRose;
            btnPurchaseDashboardBI.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnPurchaseDashboardBI.ForeColor = System.Drawing.Color.Black;
            btnPurchaseDashboardBI.Location = new System.Drawing.Point(321, 0);
            btnPurchaseDashboardBI.Name = "btnPurchaseDashboardBI";
            btnPurchaseDashboardBI.Size = new System.Drawing.Size(320, 56);
            btnPurchaseDashboardBI.Style.BackColor = System.Drawing.Color.MistyRose;
            btnPurchaseDashboardBI.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnPurchaseDashboardBI.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnPurchaseDashboardBI.Style.FocusedBackColor = System.Drawing.Color.MistyRose;
            btnPurchaseDashboardBI.Style.ForeColor = System.Drawing.Color.Black;
            btnPurchaseDashboardBI.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnPurchaseDashboardBI.Style.HoverForeColor = System.Drawing.Color.Black;
            btnPurchaseDashboardBI.Style.PressedBackColor = System.Drawing.Color.MistyRose;
            btnPurchaseDashboardBI.TabIndex = 21;
            btnPurchaseDashboardBI.Text = "Purchase Dashboard";
            btnPurchaseDashboardBI.UseVisualStyleBackColor = false;
            btnPurchaseDashboardBI.Click += btnPurchaseDashboardBI_Click;
            // 
            // btnSalesDashboardBI
            // 
            btnSalesDashboardBI.AccessibleName = "Button";
            btnSalesDashboardBI.BackColor = System.Drawing.Color.Pink;
            btnSalesDashboardBI.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnSalesDashboardBI.Location = new System.Drawing.Point(0, 0);
            btnSalesDashboardBI.Name = "btnSalesDashboardBI";
            btnSalesDashboardBI.Size = new System.Drawing.Size(320, 56);
            btnSalesDashboardBI.Style.BackColor = System.Drawing.Color.Pink;
            btnSalesDashboardBI.Style.DisabledBackColor = System.Drawing.Color.Pink;
            btnSalesDashboardBI.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnSalesDashboardBI.Style.FocusedBackColor = System.Drawing.Color.Pink;
            btnSalesDashboardBI.Style.ForeColor = System.Drawing.Color.Black;
            btnSalesDashboardBI.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnSalesDashboardBI.Style.HoverForeColor = System.Drawing.Color.Black;
            btnSalesDashboardBI.Style.PressedBackColor = System.Drawing.Color.Pink;
            btnSalesDashboardBI.TabIndex = 8;
            btnSalesDashboardBI.Text = "Sales Dashboard";
            btnSalesDashboardBI.UseVisualStyleBackColor = false;
            btnSalesDashboardBI.Click += btnSalesDashboardBI_Click;
            // 
            // tpMigration
            // 
            tpMigration.BackColor = System.Drawing.SystemColors.Control;
            tpMigration.Controls.Add(btnQbToTally);
            tpMigration.Controls.Add(btnZohoToTally);
            tpMigration.Controls.Add(btnQbToZoho);
            tpMigration.Controls.Add(btnZohoConfiguration);
            tpMigration.Controls.Add(btnZohoCreateBulkLedgers);
            tpMigration.Location = new System.Drawing.Point(4, 25);
            tpMigration.Name = "tpMigration";
            tpMigration.Padding = new System.Windows.Forms.Padding(3);
            tpMigration.Size = new System.Drawing.Size(965, 386);
            tpMigration.TabIndex = 1;
            tpMigration.Text = "Migration";
            // 
            // btnMeeshoToTally
            // 
            btnMeeshoToTally.AccessibleName = "Button";
            btnMeeshoToTally.BackColor = System.Drawing.Color.Thistle;
            btnMeeshoToTally.CausesValidation = false;
            btnMeeshoToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            btnMeeshoToTally.ForeColor = System.Drawing.Color.Black;
            btnMeeshoToTally.Location = new System.Drawing.Point(324, 117);
            btnMeeshoToTally.Name = "btnMeeshoToTally";
            btnMeeshoToTally.Size = new System.Drawing.Size(320, 56);
            btnMeeshoToTally.Style.BackColor = System.Drawing.Color.Thistle;
            btnMeeshoToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            btnMeeshoToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            btnMeeshoToTally.Style.FocusedBackColor = System.Drawing.Color.Thistle;
            btnMeeshoToTally.Style.ForeColor = System.Drawing.Color.Black;
            btnMeeshoToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            btnMeeshoToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            btnMeeshoToTally.Style.PressedBackColor = System.Drawing.Color.Thistle;
            btnMeeshoToTally.TabIndex = 40;
            btnMeeshoToTally.Text = "Meesho To Tally";
            btnMeeshoToTally.UseVisualStyleBackColor = false;
            btnMeeshoToTally.Click += btnMeeshoToTally_Click;
            // 
            // UploaderForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(982, 437);
            Controls.Add(tcMainScreen);
            Controls.Add(linkLabelPririRa);
            Controls.Add(lblVersion);
            Controls.Add(lblLicenceExpiryDate);
            ForeColor = System.Drawing.Color.Cornsilk;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(1100, 600);
            Name = "UploaderForm";
            Text = "PririRa";
            Load += UploaderForm_Load;
            ((System.ComponentModel.ISupportInitialize)toggleButtonBits).EndInit();
            ((System.ComponentModel.ISupportInitialize)multiColumnCompanyNameComboBox).EndInit();
            tcMainScreen.ResumeLayout(false);
            tpExcelToTally.ResumeLayout(false);
            tpExcelToTally.PerformLayout();
            tpExcelTemplateToTally.ResumeLayout(false);
            tpPdfToTally.ResumeLayout(false);
            tpGSTRToTally.ResumeLayout(false);
            tpECommerceToTally.ResumeLayout(false);
            tpBIReports.ResumeLayout(false);
            tpMigration.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
