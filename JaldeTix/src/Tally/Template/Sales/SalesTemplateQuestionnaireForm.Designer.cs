namespace JaldeTix.Tally.Template.Sales
{
    partial class SalesTemplateQuestionnaireForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SalesTemplateQuestionnaireForm));
            this.lblCommonCustomer = new System.Windows.Forms.Label();
            this.lblDefaultMasterSetting = new System.Windows.Forms.Label();
            this.rbYesCommonCustomer = new System.Windows.Forms.RadioButton();
            this.rbNoCommonCustomer = new System.Windows.Forms.RadioButton();
            this.panelCommonCustomer = new System.Windows.Forms.Panel();
            this.dgSettingLayout = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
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
            this.label5 = new System.Windows.Forms.Label();
            this.cbExpenseLedgerNames = new Syncfusion.WinForms.ListView.SfComboBox();
            this.cbCessLedgerName = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelCommonCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.dgSettingLayout).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSalesLedgerNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgGstLedgerSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExpenseLedgerNames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCessLedgerName)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCommonCustomer
            // 
            this.lblCommonCustomer.AutoSize = true;
            this.lblCommonCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommonCustomer.ForeColor = System.Drawing.Color.Blue;
            this.lblCommonCustomer.Location = new System.Drawing.Point(26, 20);
            this.lblCommonCustomer.Name = "lblCommonCustomer";
            this.lblCommonCustomer.Size = new System.Drawing.Size(255, 17);
            this.lblCommonCustomer.TabIndex = 0;
            this.lblCommonCustomer.Text = "Common Customer for all transactions?";
            // 
            // lblDefaultMasterSetting
            // 
            this.lblDefaultMasterSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDefaultMasterSetting.AutoSize = true;
            this.lblDefaultMasterSetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDefaultMasterSetting.ForeColor = System.Drawing.Color.Blue;
            this.lblDefaultMasterSetting.Location = new System.Drawing.Point(26, 427);
            this.lblDefaultMasterSetting.Name = "lblDefaultMasterSetting";
            this.lblDefaultMasterSetting.Size = new System.Drawing.Size(148, 17);
            this.lblDefaultMasterSetting.TabIndex = 2;
            this.lblDefaultMasterSetting.Text = "Default Master Setting";
            // 
            // rbYesCommonCustomer
            // 
            this.rbYesCommonCustomer.AutoSize = true;
            this.rbYesCommonCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbYesCommonCustomer.ForeColor = System.Drawing.Color.Green;
            this.rbYesCommonCustomer.Location = new System.Drawing.Point(3, 5);
            this.rbYesCommonCustomer.Name = "rbYesCommonCustomer";
            this.rbYesCommonCustomer.Size = new System.Drawing.Size(50, 21);
            this.rbYesCommonCustomer.TabIndex = 3;
            this.rbYesCommonCustomer.TabStop = true;
            this.rbYesCommonCustomer.Text = "Yes";
            this.rbYesCommonCustomer.UseVisualStyleBackColor = true;
            this.rbYesCommonCustomer.CheckedChanged += new System.EventHandler(this.rbYesCommonCustomers_CheckedChanged);
            // 
            // rbNoCommonCustomer
            // 
            this.rbNoCommonCustomer.AutoSize = true;
            this.rbNoCommonCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNoCommonCustomer.ForeColor = System.Drawing.Color.Red;
            this.rbNoCommonCustomer.Location = new System.Drawing.Point(59, 5);
            this.rbNoCommonCustomer.Name = "rbNoCommonCustomer";
            this.rbNoCommonCustomer.Size = new System.Drawing.Size(44, 21);
            this.rbNoCommonCustomer.TabIndex = 4;
            this.rbNoCommonCustomer.TabStop = true;
            this.rbNoCommonCustomer.Text = "No";
            this.rbNoCommonCustomer.UseVisualStyleBackColor = true;
            // 
            // panelCommonCustomer
            // 
            this.panelCommonCustomer.Controls.Add(this.rbYesCommonCustomer);
            this.panelCommonCustomer.Controls.Add(this.rbNoCommonCustomer);
            this.panelCommonCustomer.Location = new System.Drawing.Point(287, 13);
            this.panelCommonCustomer.Name = "panelCommonCustomer";
            this.panelCommonCustomer.Size = new System.Drawing.Size(111, 29);
            this.panelCommonCustomer.TabIndex = 5;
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
            this.dgSettingLayout.Location = new System.Drawing.Point(29, 448);
            this.dgSettingLayout.Name = "dgSettingLayout";
            this.dgSettingLayout.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgSettingLayout.Size = new System.Drawing.Size(1131, 167);
            this.dgSettingLayout.Style.HeaderStyle.Font.Bold = true;
            this.dgSettingLayout.TabIndex = 15;
            // 
            // btnLoad
            // 
            this.btnLoad.AccessibleName = "Button";
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.BackColor = System.Drawing.Color.Green;
            this.btnLoad.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoad.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Location = new System.Drawing.Point(1012, 620);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(71, 33);
            this.btnLoad.Style.BackColor = System.Drawing.Color.Green;
            this.btnLoad.Style.DisabledBackColor = System.Drawing.Color.Green;
            this.btnLoad.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.FocusedBackColor = System.Drawing.Color.Green;
            this.btnLoad.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.HoverBackColor = System.Drawing.Color.Green;
            this.btnLoad.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.PressedBackColor = System.Drawing.Color.Green;
            this.btnLoad.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnLoad.TabIndex = 16;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = false;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1089, 620);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 17;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(26, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 17);
            this.label2.TabIndex = 46;
            this.label2.Text = "Sales Ledger";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbCommonSalesLedger);
            this.panel1.Controls.Add(this.rbPctWiseSalesLedger);
            this.panel1.Location = new System.Drawing.Point(286, 56);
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
            this.rbCommonSalesLedger.TabIndex = 8;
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
            this.rbPctWiseSalesLedger.TabIndex = 7;
            this.rbPctWiseSalesLedger.TabStop = true;
            this.rbPctWiseSalesLedger.Text = "% wise Sales Ledger";
            this.rbPctWiseSalesLedger.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbCommonGstLedger);
            this.panel2.Controls.Add(this.rbPctWiseGstLedger);
            this.panel2.Location = new System.Drawing.Point(286, 99);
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
            this.rbCommonGstLedger.TabIndex = 11;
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
            this.label3.Location = new System.Drawing.Point(26, 99);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(86, 17);
            this.label3.TabIndex = 48;
            this.label3.Text = "GST Ledger";
            // 
            // cbSalesLedgerNames
            // 
            this.cbSalesLedgerNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbSalesLedgerNames.Location = new System.Drawing.Point(638, 56);
            this.cbSalesLedgerNames.Name = "cbSalesLedgerNames";
            this.cbSalesLedgerNames.Size = new System.Drawing.Size(216, 29);
            this.cbSalesLedgerNames.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbSalesLedgerNames.TabIndex = 9;
            this.cbSalesLedgerNames.SelectedValueChanged += new System.EventHandler(this.cbSalesLedgerNames_SelectedValueChanged);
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
            this.dgGstLedgerSetting.Location = new System.Drawing.Point(29, 253);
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
            this.label4.Location = new System.Drawing.Point(26, 230);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(134, 17);
            this.label4.TabIndex = 51;
            this.label4.Text = "GST Ledger Setting";
            // 
            // btnDeleteGstLedgerSettings
            // 
            this.btnDeleteGstLedgerSettings.AccessibleName = "Button";
            this.btnDeleteGstLedgerSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteGstLedgerSettings.BackColor = System.Drawing.Color.Maroon;
            this.btnDeleteGstLedgerSettings.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnDeleteGstLedgerSettings.ForeColor = System.Drawing.Color.White;
            this.btnDeleteGstLedgerSettings.Location = new System.Drawing.Point(1089, 214);
            this.btnDeleteGstLedgerSettings.Name = "btnDeleteGstLedgerSettings";
            this.btnDeleteGstLedgerSettings.Size = new System.Drawing.Size(71, 33);
            this.btnDeleteGstLedgerSettings.Style.BackColor = System.Drawing.Color.Maroon;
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
            this.btnDeleteGstLedgerSettings.Click += new System.EventHandler(this.btnDeleteGstLedgerSettings_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Blue;
            this.label5.Location = new System.Drawing.Point(26, 143);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(170, 17);
            this.label5.TabIndex = 53;
            this.label5.Text = "Shipping Expense Ledger";
            // 
            // cbExpenseLedgerNames
            // 
            this.cbExpenseLedgerNames.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbExpenseLedgerNames.Location = new System.Drawing.Point(286, 141);
            this.cbExpenseLedgerNames.Name = "cbExpenseLedgerNames";
            this.cbExpenseLedgerNames.Size = new System.Drawing.Size(346, 29);
            this.cbExpenseLedgerNames.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbExpenseLedgerNames.TabIndex = 12;
            // 
            // cbCessLedgerName
            // 
            this.cbCessLedgerName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbCessLedgerName.Location = new System.Drawing.Point(286, 180);
            this.cbCessLedgerName.Name = "cbCessLedgerName";
            this.cbCessLedgerName.Size = new System.Drawing.Size(346, 29);
            this.cbCessLedgerName.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbCessLedgerName.TabIndex = 54;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(26, 186);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 17);
            this.label1.TabIndex = 55;
            this.label1.Text = "Cess Ledger";
            // 
            // SalesTemplateQuestionnaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Pink;
            this.ClientSize = new System.Drawing.Size(1172, 656);
            this.Controls.Add(this.cbCessLedgerName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbExpenseLedgerNames);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnDeleteGstLedgerSettings);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.dgGstLedgerSetting);
            this.Controls.Add(this.cbSalesLedgerNames);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgSettingLayout);
            this.Controls.Add(this.panelCommonCustomer);
            this.Controls.Add(this.lblDefaultMasterSetting);
            this.Controls.Add(this.lblCommonCustomer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SalesTemplateQuestionnaireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sales Template Questionnaire Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SalesTemplateQuestionnaireForm_Load);
            this.panelCommonCustomer.ResumeLayout(false);
            this.panelCommonCustomer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSettingLayout)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbSalesLedgerNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgGstLedgerSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExpenseLedgerNames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCessLedgerName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCommonCustomer;
        private System.Windows.Forms.Label lblDefaultMasterSetting;
        private System.Windows.Forms.RadioButton rbYesCommonCustomer;
        private System.Windows.Forms.RadioButton rbNoCommonCustomer;
        private System.Windows.Forms.Panel panelCommonCustomer;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgSettingLayout;
        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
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
        private System.Windows.Forms.Label label5;
        private Syncfusion.WinForms.ListView.SfComboBox cbExpenseLedgerNames;
        private Syncfusion.WinForms.ListView.SfComboBox cbCessLedgerName;
        private System.Windows.Forms.Label label1;
    }
}
