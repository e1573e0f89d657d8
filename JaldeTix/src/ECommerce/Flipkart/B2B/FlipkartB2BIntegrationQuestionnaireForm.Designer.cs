namespace JaldeTix.ECommerce.Flipkart.B2B
{
    partial class FlipkartB2BIntegrationQuestionnaireForm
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
            this.lblCommonCustomer = new System.Windows.Forms.Label();
            this.lblAccountingWithInventory = new System.Windows.Forms.Label();
            this.lblDefaultMasterSetting = new System.Windows.Forms.Label();
            this.rbYesCommonCustomers = new System.Windows.Forms.RadioButton();
            this.rbNoCommonCustomers = new System.Windows.Forms.RadioButton();
            this.panelCommonCustomer = new System.Windows.Forms.Panel();
            this.panelAccoutingWithInventory = new System.Windows.Forms.Panel();
            this.rbYesAccountingWithInventory = new System.Windows.Forms.RadioButton();
            this.rbNoAccountingWithInventory = new System.Windows.Forms.RadioButton();
            this.dgSettingLayout = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.btnNext = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFlipkartB2BFile = new System.Windows.Forms.TextBox();
            this.btnSelectFlipkartB2BFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbCommonSalesLedger = new System.Windows.Forms.RadioButton();
            this.rbPctWiseSalesLedger = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbCommonGstLedger = new System.Windows.Forms.RadioButton();
            this.rbPctWiseGstLedger = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSalesLedgerNames = new Syncfusion.WinForms.ListView.SfComboBox();
            this.dgGstLedgerSetting = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label4 = new System.Windows.Forms.Label();
            this.btnDeleteGstLedgerSettings = new Syncfusion.WinForms.Controls.SfButton();
            this.panelCommonCustomer.SuspendLayout();
            this.panelAccoutingWithInventory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingLayout)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSalesLedgerNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgGstLedgerSetting)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCommonCustomer
            // 
            this.lblCommonCustomer.AutoSize = true;
            this.lblCommonCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommonCustomer.ForeColor = System.Drawing.Color.Blue;
            this.lblCommonCustomer.Location = new System.Drawing.Point(26, 56);
            this.lblCommonCustomer.Name = "lblCommonCustomer";
            this.lblCommonCustomer.Size = new System.Drawing.Size(255, 17);
            this.lblCommonCustomer.TabIndex = 0;
            this.lblCommonCustomer.Text = "Common Customer for all transactions?";
            // 
            // lblAccountingWithInventory
            // 
            this.lblAccountingWithInventory.AutoSize = true;
            this.lblAccountingWithInventory.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAccountingWithInventory.ForeColor = System.Drawing.Color.Blue;
            this.lblAccountingWithInventory.Location = new System.Drawing.Point(457, 54);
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
            this.lblDefaultMasterSetting.Location = new System.Drawing.Point(26, 387);
            this.lblDefaultMasterSetting.Name = "lblDefaultMasterSetting";
            this.lblDefaultMasterSetting.Size = new System.Drawing.Size(148, 17);
            this.lblDefaultMasterSetting.TabIndex = 2;
            this.lblDefaultMasterSetting.Text = "Default Master Setting";
            // 
            // rbYesCommonCustomers
            // 
            this.rbYesCommonCustomers.AutoSize = true;
            this.rbYesCommonCustomers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbYesCommonCustomers.ForeColor = System.Drawing.Color.Green;
            this.rbYesCommonCustomers.Location = new System.Drawing.Point(3, 5);
            this.rbYesCommonCustomers.Name = "rbYesCommonCustomers";
            this.rbYesCommonCustomers.Size = new System.Drawing.Size(50, 21);
            this.rbYesCommonCustomers.TabIndex = 3;
            this.rbYesCommonCustomers.TabStop = true;
            this.rbYesCommonCustomers.Text = "Yes";
            this.rbYesCommonCustomers.UseVisualStyleBackColor = true;
            this.rbYesCommonCustomers.CheckedChanged += new System.EventHandler(this.rbYesCommonCustomers_CheckedChanged);
            // 
            // rbNoCommonCustomers
            // 
            this.rbNoCommonCustomers.AutoSize = true;
            this.rbNoCommonCustomers.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNoCommonCustomers.ForeColor = System.Drawing.Color.Red;
            this.rbNoCommonCustomers.Location = new System.Drawing.Point(59, 5);
            this.rbNoCommonCustomers.Name = "rbNoCommonCustomers";
            this.rbNoCommonCustomers.Size = new System.Drawing.Size(44, 21);
            this.rbNoCommonCustomers.TabIndex = 4;
            this.rbNoCommonCustomers.TabStop = true;
            this.rbNoCommonCustomers.Text = "No";
            this.rbNoCommonCustomers.UseVisualStyleBackColor = true;
            // 
            // panelCommonCustomer
            // 
            this.panelCommonCustomer.Controls.Add(this.rbYesCommonCustomers);
            this.panelCommonCustomer.Controls.Add(this.rbNoCommonCustomers);
            this.panelCommonCustomer.Location = new System.Drawing.Point(287, 49);
            this.panelCommonCustomer.Name = "panelCommonCustomer";
            this.panelCommonCustomer.Size = new System.Drawing.Size(111, 29);
            this.panelCommonCustomer.TabIndex = 5;
            // 
            // panelAccoutingWithInventory
            // 
            this.panelAccoutingWithInventory.Controls.Add(this.rbYesAccountingWithInventory);
            this.panelAccoutingWithInventory.Controls.Add(this.rbNoAccountingWithInventory);
            this.panelAccoutingWithInventory.Location = new System.Drawing.Point(718, 47);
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
            this.rbYesAccountingWithInventory.TabIndex = 3;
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
            this.rbNoAccountingWithInventory.TabIndex = 4;
            this.rbNoAccountingWithInventory.TabStop = true;
            this.rbNoAccountingWithInventory.Text = "No";
            this.rbNoAccountingWithInventory.UseVisualStyleBackColor = true;
            // 
            // dgSettingLayout
            // 
            this.dgSettingLayout.AccessibleName = "Table";
            this.dgSettingLayout.AddNewRowPosition = Syncfusion.WinForms.DataGrid.Enums.RowPosition.Top;
            this.dgSettingLayout.AddNewRowText = "Add New Row";
            this.dgSettingLayout.AllowResizingColumns = true;
            this.dgSettingLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgSettingLayout.AutoGenerateColumns = false;
            this.dgSettingLayout.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.dgSettingLayout.Location = new System.Drawing.Point(29, 407);
            this.dgSettingLayout.Name = "dgSettingLayout";
            this.dgSettingLayout.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgSettingLayout.Size = new System.Drawing.Size(1131, 151);
            this.dgSettingLayout.Style.HeaderStyle.Font.Bold = true;
            this.dgSettingLayout.TabIndex = 7;
            // 
            // btnNext
            // 
            this.btnNext.AccessibleName = "Button";
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(1012, 564);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 33);
            this.btnNext.Style.BackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Style.DisabledBackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnNext.Style.FocusedBackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnNext.Style.ForeColor = System.Drawing.Color.White;
            this.btnNext.Style.HoverBackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnNext.Style.PressedBackColor = System.Drawing.Color.DarkBlue;
            this.btnNext.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnNext.TabIndex = 39;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1089, 564);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 38;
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
            // txtFlipkartB2BFile
            // 
            this.txtFlipkartB2BFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFlipkartB2BFile.Location = new System.Drawing.Point(117, 12);
            this.txtFlipkartB2BFile.Name = "txtFlipkartB2BFile";
            this.txtFlipkartB2BFile.Size = new System.Drawing.Size(822, 23);
            this.txtFlipkartB2BFile.TabIndex = 41;
            // 
            // btnSelectFlipkartB2BFile
            // 
            this.btnSelectFlipkartB2BFile.Location = new System.Drawing.Point(946, 12);
            this.btnSelectFlipkartB2BFile.Name = "btnSelectFlipkartB2BFile";
            this.btnSelectFlipkartB2BFile.Size = new System.Drawing.Size(28, 22);
            this.btnSelectFlipkartB2BFile.TabIndex = 45;
            this.btnSelectFlipkartB2BFile.Text = "...";
            this.btnSelectFlipkartB2BFile.UseVisualStyleBackColor = true;
            this.btnSelectFlipkartB2BFile.Click += new System.EventHandler(this.btnSelectFlipkartB2BFile_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(26, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 17);
            this.label2.TabIndex = 46;
            this.label2.Text = "Sales Ledger";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbCommonSalesLedger);
            this.panel1.Controls.Add(this.rbPctWiseSalesLedger);
            this.panel1.Location = new System.Drawing.Point(287, 96);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(346, 29);
            this.panel1.TabIndex = 7;
            // 
            // rbCommonSalesLedger
            // 
            this.rbCommonSalesLedger.AutoSize = true;
            this.rbCommonSalesLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCommonSalesLedger.ForeColor = System.Drawing.Color.Black;
            this.rbCommonSalesLedger.Location = new System.Drawing.Point(166, 5);
            this.rbCommonSalesLedger.Name = "rbCommonSalesLedger";
            this.rbCommonSalesLedger.Size = new System.Drawing.Size(173, 21);
            this.rbCommonSalesLedger.TabIndex = 3;
            this.rbCommonSalesLedger.TabStop = true;
            this.rbCommonSalesLedger.Text = "Common  Sales Ledger";
            this.rbCommonSalesLedger.UseVisualStyleBackColor = true;
            this.rbCommonSalesLedger.CheckedChanged += new System.EventHandler(this.rbCommonSalesLedger_CheckedChanged);
            // 
            // rbPctWiseSalesLedger
            // 
            this.rbPctWiseSalesLedger.AutoSize = true;
            this.rbPctWiseSalesLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbPctWiseSalesLedger.ForeColor = System.Drawing.Color.Black;
            this.rbPctWiseSalesLedger.Location = new System.Drawing.Point(3, 5);
            this.rbPctWiseSalesLedger.Name = "rbPctWiseSalesLedger";
            this.rbPctWiseSalesLedger.Size = new System.Drawing.Size(157, 21);
            this.rbPctWiseSalesLedger.TabIndex = 4;
            this.rbPctWiseSalesLedger.TabStop = true;
            this.rbPctWiseSalesLedger.Text = "% wise Sales Ledger";
            this.rbPctWiseSalesLedger.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbCommonGstLedger);
            this.panel2.Controls.Add(this.rbPctWiseGstLedger);
            this.panel2.Location = new System.Drawing.Point(287, 135);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(346, 29);
            this.panel2.TabIndex = 47;
            // 
            // rbCommonGstLedger
            // 
            this.rbCommonGstLedger.AutoSize = true;
            this.rbCommonGstLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCommonGstLedger.ForeColor = System.Drawing.Color.Black;
            this.rbCommonGstLedger.Location = new System.Drawing.Point(166, 3);
            this.rbCommonGstLedger.Name = "rbCommonGstLedger";
            this.rbCommonGstLedger.Size = new System.Drawing.Size(163, 21);
            this.rbCommonGstLedger.TabIndex = 3;
            this.rbCommonGstLedger.TabStop = true;
            this.rbCommonGstLedger.Text = "Common GST Ledger";
            this.rbCommonGstLedger.UseVisualStyleBackColor = true;
            this.rbCommonGstLedger.CheckedChanged += new System.EventHandler(this.rbCommonGstLedger_CheckedChanged);
            // 
            // rbPctWiseGstLedger
            // 
            this.rbPctWiseGstLedger.AutoSize = true;
            this.rbPctWiseGstLedger.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbPctWiseGstLedger.ForeColor = System.Drawing.Color.Black;
            this.rbPctWiseGstLedger.Location = new System.Drawing.Point(3, 3);
            this.rbPctWiseGstLedger.Name = "rbPctWiseGstLedger";
            this.rbPctWiseGstLedger.Size = new System.Drawing.Size(151, 21);
            this.rbPctWiseGstLedger.TabIndex = 4;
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
            // cbSalesLedgerNames
            // 
            this.cbSalesLedgerNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbSalesLedgerNames.Location = new System.Drawing.Point(639, 96);
            this.cbSalesLedgerNames.Name = "cbSalesLedgerNames";
            this.cbSalesLedgerNames.Size = new System.Drawing.Size(216, 29);
            this.cbSalesLedgerNames.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbSalesLedgerNames.TabIndex = 49;
            this.cbSalesLedgerNames.SelectedValueChanged += new System.EventHandler(this.cbSalesLedgerNames_SelectedValueChanged);
            // 
            // dgGstLedgerSetting
            // 
            this.dgGstLedgerSetting.AccessibleName = "Table";
            this.dgGstLedgerSetting.AddNewRowPosition = Syncfusion.WinForms.DataGrid.Enums.RowPosition.Top;
            this.dgGstLedgerSetting.AddNewRowText = "Add New Row";
            this.dgGstLedgerSetting.AllowDeleting = true;
            this.dgGstLedgerSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgGstLedgerSetting.AutoGenerateColumns = false;
            this.dgGstLedgerSetting.Location = new System.Drawing.Point(29, 201);
            this.dgGstLedgerSetting.Name = "dgGstLedgerSetting";
            this.dgGstLedgerSetting.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgGstLedgerSetting.Size = new System.Drawing.Size(1131, 170);
            this.dgGstLedgerSetting.Style.HeaderStyle.Font.Bold = true;
            this.dgGstLedgerSetting.TabIndex = 50;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(26, 178);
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
            this.btnDeleteGstLedgerSettings.Location = new System.Drawing.Point(1089, 162);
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
            this.btnDeleteGstLedgerSettings.TabIndex = 52;
            this.btnDeleteGstLedgerSettings.Text = "Delete";
            this.btnDeleteGstLedgerSettings.UseVisualStyleBackColor = false;
            this.btnDeleteGstLedgerSettings.Click += new System.EventHandler(this.btnDeleteGstLedgerSettings_Click);
            // 
            // FlipkartB2BIntegrationQuestionnaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(1172, 600);
            this.Controls.Add(this.btnDeleteGstLedgerSettings);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dgGstLedgerSetting);
            this.Controls.Add(this.cbSalesLedgerNames);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnSelectFlipkartB2BFile);
            this.Controls.Add(this.txtFlipkartB2BFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgSettingLayout);
            this.Controls.Add(this.panelAccoutingWithInventory);
            this.Controls.Add(this.panelCommonCustomer);
            this.Controls.Add(this.lblDefaultMasterSetting);
            this.Controls.Add(this.lblAccountingWithInventory);
            this.Controls.Add(this.lblCommonCustomer);
            this.Name = "FlipkartB2BIntegrationQuestionnaireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Flipkart B2B Integration Questionnaire Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FlipkartIntegrationQuestionnaireForm_Load);
            this.panelCommonCustomer.ResumeLayout(false);
            this.panelCommonCustomer.PerformLayout();
            this.panelAccoutingWithInventory.ResumeLayout(false);
            this.panelAccoutingWithInventory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingLayout)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSalesLedgerNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgGstLedgerSetting)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblCommonCustomer;
        private System.Windows.Forms.Label lblAccountingWithInventory;
        private System.Windows.Forms.Label lblDefaultMasterSetting;
        private System.Windows.Forms.RadioButton rbYesCommonCustomers;
        private System.Windows.Forms.RadioButton rbNoCommonCustomers;
        private System.Windows.Forms.Panel panelCommonCustomer;
        private System.Windows.Forms.Panel panelAccoutingWithInventory;
        private System.Windows.Forms.RadioButton rbYesAccountingWithInventory;
        private System.Windows.Forms.RadioButton rbNoAccountingWithInventory;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgSettingLayout;
        private Syncfusion.WinForms.Controls.SfButton btnNext;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFlipkartB2BFile;
        private System.Windows.Forms.Button btnSelectFlipkartB2BFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbCommonSalesLedger;
        private System.Windows.Forms.RadioButton rbPctWiseSalesLedger;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbCommonGstLedger;
        private System.Windows.Forms.RadioButton rbPctWiseGstLedger;
        private System.Windows.Forms.Label label3;
        private Syncfusion.WinForms.ListView.SfComboBox cbSalesLedgerNames;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgGstLedgerSetting;
        private System.Windows.Forms.Label label4;
        private Syncfusion.WinForms.Controls.SfButton btnDeleteGstLedgerSettings;
    }
}
