namespace JaldeTix.ECommerce.Marg.GSTR2
{
    partial class MargGstr2IntegrationQuestionnaireForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MargGstr2IntegrationQuestionnaireForm));
            this.lblCommonSupplier = new System.Windows.Forms.Label();
            this.lblAccountingWithInventory = new System.Windows.Forms.Label();
            this.lblDefaultMasterSetting = new System.Windows.Forms.Label();
            this.rbYesCommonSuppliers = new System.Windows.Forms.RadioButton();
            this.rbNoCommonSuppliers = new System.Windows.Forms.RadioButton();
            this.panelCommonSupplier = new System.Windows.Forms.Panel();
            this.panelAccoutingWithInventory = new System.Windows.Forms.Panel();
            this.rbYesAccountingWithInventory = new System.Windows.Forms.RadioButton();
            this.rbNoAccountingWithInventory = new System.Windows.Forms.RadioButton();
            this.dgSettingLayout = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.btnNext = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMargGSTR2File = new System.Windows.Forms.TextBox();
            this.btnSelectMargGSTR2File = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbCommonPurchaseLedger = new System.Windows.Forms.RadioButton();
            this.rbPctWisePurchaseLedger = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbCommonGstLedger = new System.Windows.Forms.RadioButton();
            this.rbPctWiseGstLedger = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cbPurchaseLedgerNames = new Syncfusion.WinForms.ListView.SfComboBox();
            this.dgGstLedgerSetting = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label4 = new System.Windows.Forms.Label();
            this.btnDeleteGstLedgerSettings = new Syncfusion.WinForms.Controls.SfButton();
            this.label5 = new System.Windows.Forms.Label();
            this.cbExpenseLedgerNames = new Syncfusion.WinForms.ListView.SfComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbYesIncludeExemptedRecords = new System.Windows.Forms.RadioButton();
            this.rbNoIncludeExemptedRecords = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.panelCommonSupplier.SuspendLayout();
            this.panelAccoutingWithInventory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingLayout)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPurchaseLedgerNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgGstLedgerSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExpenseLedgerNames)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCommonSupplier
            // 
            this.lblCommonSupplier.AutoSize = true;
            this.lblCommonSupplier.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommonSupplier.ForeColor = System.Drawing.Color.Blue;
            this.lblCommonSupplier.Location = new System.Drawing.Point(26, 56);
            this.lblCommonSupplier.Name = "lblCommonSupplier";
            this.lblCommonSupplier.Size = new System.Drawing.Size(247, 17);
            this.lblCommonSupplier.TabIndex = 0;
            this.lblCommonSupplier.Text = "Common Supplier for all transactions?";
            // 
            // lblAccountingWithInventory
            // 
            this.lblAccountingWithInventory.AutoSize = true;
            this.lblAccountingWithInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAccountingWithInventory.ForeColor = System.Drawing.Color.Blue;
            this.lblAccountingWithInventory.Location = new System.Drawing.Point(429, 56);
            this.lblAccountingWithInventory.Name = "lblAccountingWithInventory";
            this.lblAccountingWithInventory.Size = new System.Drawing.Size(176, 17);
            this.lblAccountingWithInventory.TabIndex = 1;
            this.lblAccountingWithInventory.Text = "Accounting with Inventory?";
            // 
            // lblDefaultMasterSetting
            // 
            this.lblDefaultMasterSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDefaultMasterSetting.AutoSize = true;
            this.lblDefaultMasterSetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDefaultMasterSetting.ForeColor = System.Drawing.Color.Blue;
            this.lblDefaultMasterSetting.Location = new System.Drawing.Point(26, 425);
            this.lblDefaultMasterSetting.Name = "lblDefaultMasterSetting";
            this.lblDefaultMasterSetting.Size = new System.Drawing.Size(148, 17);
            this.lblDefaultMasterSetting.TabIndex = 2;
            this.lblDefaultMasterSetting.Text = "Default Master Setting";
            // 
            // rbYesCommonSuppliers
            // 
            this.rbYesCommonSuppliers.AutoSize = true;
            this.rbYesCommonSuppliers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbYesCommonSuppliers.ForeColor = System.Drawing.Color.Green;
            this.rbYesCommonSuppliers.Location = new System.Drawing.Point(3, 5);
            this.rbYesCommonSuppliers.Name = "rbYesCommonSuppliers";
            this.rbYesCommonSuppliers.Size = new System.Drawing.Size(50, 21);
            this.rbYesCommonSuppliers.TabIndex = 3;
            this.rbYesCommonSuppliers.TabStop = true;
            this.rbYesCommonSuppliers.Text = "Yes";
            this.rbYesCommonSuppliers.UseVisualStyleBackColor = true;
            this.rbYesCommonSuppliers.CheckedChanged += new System.EventHandler(this.RbYesCommonSuppliers_CheckedChanged);
            // 
            // rbNoCommonSuppliers
            // 
            this.rbNoCommonSuppliers.AutoSize = true;
            this.rbNoCommonSuppliers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNoCommonSuppliers.ForeColor = System.Drawing.Color.Red;
            this.rbNoCommonSuppliers.Location = new System.Drawing.Point(59, 5);
            this.rbNoCommonSuppliers.Name = "rbNoCommonSuppliers";
            this.rbNoCommonSuppliers.Size = new System.Drawing.Size(44, 21);
            this.rbNoCommonSuppliers.TabIndex = 4;
            this.rbNoCommonSuppliers.TabStop = true;
            this.rbNoCommonSuppliers.Text = "No";
            this.rbNoCommonSuppliers.UseVisualStyleBackColor = true;
            // 
            // panelCommonSupplier
            // 
            this.panelCommonSupplier.Controls.Add(this.rbYesCommonSuppliers);
            this.panelCommonSupplier.Controls.Add(this.rbNoCommonSuppliers);
            this.panelCommonSupplier.Location = new System.Drawing.Point(287, 49);
            this.panelCommonSupplier.Name = "panelCommonSupplier";
            this.panelCommonSupplier.Size = new System.Drawing.Size(111, 29);
            this.panelCommonSupplier.TabIndex = 5;
            // 
            // panelAccoutingWithInventory
            // 
            this.panelAccoutingWithInventory.Controls.Add(this.rbYesAccountingWithInventory);
            this.panelAccoutingWithInventory.Controls.Add(this.rbNoAccountingWithInventory);
            this.panelAccoutingWithInventory.Location = new System.Drawing.Point(611, 49);
            this.panelAccoutingWithInventory.Name = "panelAccoutingWithInventory";
            this.panelAccoutingWithInventory.Size = new System.Drawing.Size(111, 29);
            this.panelAccoutingWithInventory.TabIndex = 6;
            // 
            // rbYesAccountingWithInventory
            // 
            this.rbYesAccountingWithInventory.AutoSize = true;
            this.rbYesAccountingWithInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbYesAccountingWithInventory.ForeColor = System.Drawing.Color.Green;
            this.rbYesAccountingWithInventory.Location = new System.Drawing.Point(3, 5);
            this.rbYesAccountingWithInventory.Name = "rbYesAccountingWithInventory";
            this.rbYesAccountingWithInventory.Size = new System.Drawing.Size(50, 21);
            this.rbYesAccountingWithInventory.TabIndex = 5;
            this.rbYesAccountingWithInventory.TabStop = true;
            this.rbYesAccountingWithInventory.Text = "Yes";
            this.rbYesAccountingWithInventory.UseVisualStyleBackColor = true;
            // 
            // rbNoAccountingWithInventory
            // 
            this.rbNoAccountingWithInventory.AutoSize = true;
            this.rbNoAccountingWithInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNoAccountingWithInventory.ForeColor = System.Drawing.Color.Red;
            this.rbNoAccountingWithInventory.Location = new System.Drawing.Point(59, 5);
            this.rbNoAccountingWithInventory.Name = "rbNoAccountingWithInventory";
            this.rbNoAccountingWithInventory.Size = new System.Drawing.Size(44, 21);
            this.rbNoAccountingWithInventory.TabIndex = 6;
            this.rbNoAccountingWithInventory.TabStop = true;
            this.rbNoAccountingWithInventory.Text = "No";
            this.rbNoAccountingWithInventory.UseVisualStyleBackColor = true;
            // 
            // dgSettingLayout
            // 
            this.dgSettingLayout.AccessibleName = "Table";
            this.dgSettingLayout.AddNewRowPosition = Syncfusion.WinForms.DataGrid.Enums.RowPosition.Bottom;
            this.dgSettingLayout.AddNewRowText = "Add New Row";
            this.dgSettingLayout.AllowResizingColumns = true;
            this.dgSettingLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgSettingLayout.AutoGenerateColumns = false;
            this.dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.dgSettingLayout.Location = new System.Drawing.Point(29, 445);
            this.dgSettingLayout.Name = "dgSettingLayout";
            this.dgSettingLayout.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgSettingLayout.Size = new System.Drawing.Size(1131, 84);
            this.dgSettingLayout.Style.HeaderStyle.Font.Bold = true;
            this.dgSettingLayout.TabIndex = 15;
            // 
            // btnNext
            // 
            this.btnNext.AccessibleName = "Button";
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(1012, 535);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 33);
            this.btnNext.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnNext.Style.FocusedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnNext.Style.ForeColor = System.Drawing.Color.White;
            this.btnNext.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnNext.Style.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnNext.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnNext.TabIndex = 16;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1089, 535);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 17;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(26, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 17);
            this.label1.TabIndex = 40;
            this.label1.Text = "File Path:";
            // 
            // txtMargGSTR2File
            // 
            this.txtMargGSTR2File.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMargGSTR2File.Location = new System.Drawing.Point(117, 12);
            this.txtMargGSTR2File.Name = "txtMargGSTR2File";
            this.txtMargGSTR2File.Size = new System.Drawing.Size(822, 23);
            this.txtMargGSTR2File.TabIndex = 1;
            // 
            // btnSelectMargGSTR2File
            // 
            this.btnSelectMargGSTR2File.Location = new System.Drawing.Point(946, 12);
            this.btnSelectMargGSTR2File.Name = "btnSelectMargGSTR2File";
            this.btnSelectMargGSTR2File.Size = new System.Drawing.Size(28, 22);
            this.btnSelectMargGSTR2File.TabIndex = 2;
            this.btnSelectMargGSTR2File.Text = "...";
            this.btnSelectMargGSTR2File.UseVisualStyleBackColor = true;
            this.btnSelectMargGSTR2File.Click += new System.EventHandler(this.BtnSelectMargGSTR2File_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(26, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 17);
            this.label2.TabIndex = 46;
            this.label2.Text = "Purchase Ledger";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbCommonPurchaseLedger);
            this.panel1.Controls.Add(this.rbPctWisePurchaseLedger);
            this.panel1.Location = new System.Drawing.Point(287, 96);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(394, 29);
            this.panel1.TabIndex = 7;
            // 
            // rbCommonPurchaseLedger
            // 
            this.rbCommonPurchaseLedger.AutoSize = true;
            this.rbCommonPurchaseLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCommonPurchaseLedger.ForeColor = System.Drawing.Color.Black;
            this.rbCommonPurchaseLedger.Location = new System.Drawing.Point(191, 5);
            this.rbCommonPurchaseLedger.Name = "rbCommonPurchaseLedger";
            this.rbCommonPurchaseLedger.Size = new System.Drawing.Size(198, 21);
            this.rbCommonPurchaseLedger.TabIndex = 8;
            this.rbCommonPurchaseLedger.TabStop = true;
            this.rbCommonPurchaseLedger.Text = "Common  Purchase Ledger";
            this.rbCommonPurchaseLedger.UseVisualStyleBackColor = true;
            this.rbCommonPurchaseLedger.CheckedChanged += new System.EventHandler(this.RbCommonPurchaseLedger_CheckedChanged);
            // 
            // rbPctWisePurchaseLedger
            // 
            this.rbPctWisePurchaseLedger.AutoSize = true;
            this.rbPctWisePurchaseLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbPctWisePurchaseLedger.ForeColor = System.Drawing.Color.Black;
            this.rbPctWisePurchaseLedger.Location = new System.Drawing.Point(3, 5);
            this.rbPctWisePurchaseLedger.Name = "rbPctWisePurchaseLedger";
            this.rbPctWisePurchaseLedger.Size = new System.Drawing.Size(182, 21);
            this.rbPctWisePurchaseLedger.TabIndex = 7;
            this.rbPctWisePurchaseLedger.TabStop = true;
            this.rbPctWisePurchaseLedger.Text = "% wise Purchase Ledger";
            this.rbPctWisePurchaseLedger.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbCommonGstLedger);
            this.panel2.Controls.Add(this.rbPctWiseGstLedger);
            this.panel2.Location = new System.Drawing.Point(287, 135);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(394, 29);
            this.panel2.TabIndex = 47;
            // 
            // rbCommonGstLedger
            // 
            this.rbCommonGstLedger.AutoSize = true;
            this.rbCommonGstLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCommonGstLedger.ForeColor = System.Drawing.Color.Black;
            this.rbCommonGstLedger.Location = new System.Drawing.Point(191, 3);
            this.rbCommonGstLedger.Name = "rbCommonGstLedger";
            this.rbCommonGstLedger.Size = new System.Drawing.Size(163, 21);
            this.rbCommonGstLedger.TabIndex = 11;
            this.rbCommonGstLedger.TabStop = true;
            this.rbCommonGstLedger.Text = "Common GST Ledger";
            this.rbCommonGstLedger.UseVisualStyleBackColor = true;
            this.rbCommonGstLedger.CheckedChanged += new System.EventHandler(this.RbCommonGstLedger_CheckedChanged);
            // 
            // rbPctWiseGstLedger
            // 
            this.rbPctWiseGstLedger.AutoSize = true;
            this.rbPctWiseGstLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbPctWiseGstLedger.ForeColor = System.Drawing.Color.Black;
            this.rbPctWiseGstLedger.Location = new System.Drawing.Point(3, 3);
            this.rbPctWiseGstLedger.Name = "rbPctWiseGstLedger";
            this.rbPctWiseGstLedger.Size = new System.Drawing.Size(151, 21);
            this.rbPctWiseGstLedger.TabIndex = 10;
            this.rbPctWiseGstLedger.TabStop = true;
            this.rbPctWiseGstLedger.Text = "% wise GST Ledger";
            this.rbPctWiseGstLedger.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(26, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 17);
            this.label3.TabIndex = 48;
            this.label3.Text = "GST Ledger";
            // 
            // cbPurchaseLedgerNames
            // 
            this.cbPurchaseLedgerNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbPurchaseLedgerNames.Location = new System.Drawing.Point(687, 96);
            this.cbPurchaseLedgerNames.Name = "cbPurchaseLedgerNames";
            this.cbPurchaseLedgerNames.Size = new System.Drawing.Size(216, 29);
            this.cbPurchaseLedgerNames.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbPurchaseLedgerNames.TabIndex = 9;
            this.cbPurchaseLedgerNames.SelectedValueChanged += new System.EventHandler(this.CbPurchaseLedgerNames_SelectedValueChanged);
            // 
            // dgGstLedgerSetting
            // 
            this.dgGstLedgerSetting.AccessibleName = "Table";
            this.dgGstLedgerSetting.AddNewRowPosition = Syncfusion.WinForms.DataGrid.Enums.RowPosition.Bottom;
            this.dgGstLedgerSetting.AddNewRowText = "Add New Row";
            this.dgGstLedgerSetting.AllowDeleting = true;
            this.dgGstLedgerSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgGstLedgerSetting.AutoGenerateColumns = false;
            this.dgGstLedgerSetting.Location = new System.Drawing.Point(29, 249);
            this.dgGstLedgerSetting.Name = "dgGstLedgerSetting";
            this.dgGstLedgerSetting.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgGstLedgerSetting.Size = new System.Drawing.Size(1131, 170);
            this.dgGstLedgerSetting.Style.HeaderStyle.Font.Bold = true;
            this.dgGstLedgerSetting.TabIndex = 14;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(26, 226);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(134, 17);
            this.label4.TabIndex = 51;
            this.label4.Text = "GST Ledger Setting";
            // 
            // btnDeleteGstLedgerSettings
            // 
            this.btnDeleteGstLedgerSettings.AccessibleName = "Button";
            this.btnDeleteGstLedgerSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteGstLedgerSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnDeleteGstLedgerSettings.ForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Location = new System.Drawing.Point(1089, 210);
            this.btnDeleteGstLedgerSettings.Name = "btnDeleteGstLedgerSettings";
            this.btnDeleteGstLedgerSettings.Size = new System.Drawing.Size(71, 33);
            this.btnDeleteGstLedgerSettings.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.FocusedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.ForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Style.PressedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnDeleteGstLedgerSettings.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.TabIndex = 13;
            this.btnDeleteGstLedgerSettings.Text = "Delete";
            this.btnDeleteGstLedgerSettings.UseVisualStyleBackColor = false;
            this.btnDeleteGstLedgerSettings.Click += new System.EventHandler(this.BtnDeleteGstLedgerSettings_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Blue;
            this.label5.Location = new System.Drawing.Point(26, 177);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(170, 17);
            this.label5.TabIndex = 53;
            this.label5.Text = "Shipping Expense Ledger";
            // 
            // cbExpenseLedgerNames
            // 
            this.cbExpenseLedgerNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbExpenseLedgerNames.Location = new System.Drawing.Point(287, 177);
            this.cbExpenseLedgerNames.Name = "cbExpenseLedgerNames";
            this.cbExpenseLedgerNames.Size = new System.Drawing.Size(346, 29);
            this.cbExpenseLedgerNames.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbExpenseLedgerNames.TabIndex = 12;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbYesIncludeExemptedRecords);
            this.panel3.Controls.Add(this.rbNoIncludeExemptedRecords);
            this.panel3.Location = new System.Drawing.Point(927, 49);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(111, 29);
            this.panel3.TabIndex = 55;
            // 
            // rbYesIncludeExemptedRecords
            // 
            this.rbYesIncludeExemptedRecords.AutoSize = true;
            this.rbYesIncludeExemptedRecords.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbYesIncludeExemptedRecords.ForeColor = System.Drawing.Color.Green;
            this.rbYesIncludeExemptedRecords.Location = new System.Drawing.Point(3, 5);
            this.rbYesIncludeExemptedRecords.Name = "rbYesIncludeExemptedRecords";
            this.rbYesIncludeExemptedRecords.Size = new System.Drawing.Size(50, 21);
            this.rbYesIncludeExemptedRecords.TabIndex = 5;
            this.rbYesIncludeExemptedRecords.TabStop = true;
            this.rbYesIncludeExemptedRecords.Text = "Yes";
            this.rbYesIncludeExemptedRecords.UseVisualStyleBackColor = true;
            // 
            // rbNoIncludeExemptedRecords
            // 
            this.rbNoIncludeExemptedRecords.AutoSize = true;
            this.rbNoIncludeExemptedRecords.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNoIncludeExemptedRecords.ForeColor = System.Drawing.Color.Red;
            this.rbNoIncludeExemptedRecords.Location = new System.Drawing.Point(59, 5);
            this.rbNoIncludeExemptedRecords.Name = "rbNoIncludeExemptedRecords";
            this.rbNoIncludeExemptedRecords.Size = new System.Drawing.Size(44, 21);
            this.rbNoIncludeExemptedRecords.TabIndex = 6;
            this.rbNoIncludeExemptedRecords.TabStop = true;
            this.rbNoIncludeExemptedRecords.Text = "No";
            this.rbNoIncludeExemptedRecords.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Blue;
            this.label6.Location = new System.Drawing.Point(745, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(176, 17);
            this.label6.TabIndex = 54;
            this.label6.Text = "Include Exempted Records";
            // 
            // MargGstr2IntegrationQuestionnaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MistyRose;
            this.ClientSize = new System.Drawing.Size(1172, 571);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cbExpenseLedgerNames);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnDeleteGstLedgerSettings);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dgGstLedgerSetting);
            this.Controls.Add(this.cbPurchaseLedgerNames);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSelectMargGSTR2File);
            this.Controls.Add(this.txtMargGSTR2File);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgSettingLayout);
            this.Controls.Add(this.panelAccoutingWithInventory);
            this.Controls.Add(this.panelCommonSupplier);
            this.Controls.Add(this.lblDefaultMasterSetting);
            this.Controls.Add(this.lblAccountingWithInventory);
            this.Controls.Add(this.lblCommonSupplier);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MargGstr2IntegrationQuestionnaireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Marg GSTR2 Integration Questionnaire Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MargIntegrationQuestionnaireForm_Load);
            this.panelCommonSupplier.ResumeLayout(false);
            this.panelCommonSupplier.PerformLayout();
            this.panelAccoutingWithInventory.ResumeLayout(false);
            this.panelAccoutingWithInventory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingLayout)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPurchaseLedgerNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgGstLedgerSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExpenseLedgerNames)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCommonSupplier;
        private System.Windows.Forms.Label lblAccountingWithInventory;
        private System.Windows.Forms.Label lblDefaultMasterSetting;
        private System.Windows.Forms.RadioButton rbYesCommonSuppliers;
        private System.Windows.Forms.RadioButton rbNoCommonSuppliers;
        private System.Windows.Forms.Panel panelCommonSupplier;
        private System.Windows.Forms.Panel panelAccoutingWithInventory;
        private System.Windows.Forms.RadioButton rbYesAccountingWithInventory;
        private System.Windows.Forms.RadioButton rbNoAccountingWithInventory;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgSettingLayout;
        private Syncfusion.WinForms.Controls.SfButton btnNext;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMargGSTR2File;
        private System.Windows.Forms.Button btnSelectMargGSTR2File;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbCommonPurchaseLedger;
        private System.Windows.Forms.RadioButton rbPctWisePurchaseLedger;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbCommonGstLedger;
        private System.Windows.Forms.RadioButton rbPctWiseGstLedger;
        private System.Windows.Forms.Label label3;
        private Syncfusion.WinForms.ListView.SfComboBox cbPurchaseLedgerNames;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgGstLedgerSetting;
        private System.Windows.Forms.Label label4;
        private Syncfusion.WinForms.Controls.SfButton btnDeleteGstLedgerSettings;
        private System.Windows.Forms.Label label5;
        private Syncfusion.WinForms.ListView.SfComboBox cbExpenseLedgerNames;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rbYesIncludeExemptedRecords;
        private System.Windows.Forms.RadioButton rbNoIncludeExemptedRecords;
        private System.Windows.Forms.Label label6;
    }
}
