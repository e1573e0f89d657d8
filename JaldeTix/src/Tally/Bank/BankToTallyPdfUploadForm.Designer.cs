namespace JaldeTix.Tally.Bank
{
    partial class BankToTallyPdfUploadForm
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
            Syncfusion.Windows.Forms.MetroColorTable metroColorTable1 = new Syncfusion.Windows.Forms.MetroColorTable();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BankToTallyPdfUploadForm));
            this.btnSelectBankFile = new System.Windows.Forms.Button();
            this.txtBankFilePath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.label5 = new System.Windows.Forms.Label();
            this.chkUploadAllData = new System.Windows.Forms.CheckBox();
            this.dtpFromTransactionDate = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.multiColumnBankNameComboBox = new Syncfusion.Windows.Forms.Tools.MultiColumnComboBox();
            this.cbTemplateName = new Syncfusion.WinForms.ListView.SfComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnBankNameComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTemplateName)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelectBankFile
            // 
            this.btnSelectBankFile.Location = new System.Drawing.Point(937, 12);
            this.btnSelectBankFile.Name = "btnSelectBankFile";
            this.btnSelectBankFile.Size = new System.Drawing.Size(28, 22);
            this.btnSelectBankFile.TabIndex = 2;
            this.btnSelectBankFile.Text = "...";
            this.btnSelectBankFile.UseVisualStyleBackColor = true;
            this.btnSelectBankFile.Click += new System.EventHandler(this.btnSelectBankFile_Click);
            // 
            // txtBankFilePath
            // 
            this.txtBankFilePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBankFilePath.Location = new System.Drawing.Point(129, 12);
            this.txtBankFilePath.Name = "txtBankFilePath";
            this.txtBankFilePath.Size = new System.Drawing.Size(801, 21);
            this.txtBankFilePath.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(17, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 17);
            this.label1.TabIndex = 43;
            this.label1.Text = "File Path :";
            // 
            // btnLoad
            // 
            this.btnLoad.AccessibleName = "Button";
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.BackColor = System.Drawing.Color.Blue;
            this.btnLoad.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoad.Location = new System.Drawing.Point(817, 77);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(71, 30);
            this.btnLoad.Style.BackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.DisabledBackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.FocusedBackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.HoverBackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.PressedBackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnLoad.TabIndex = 7;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = false;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(894, 77);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 30);
            this.btnClose.Style.BackColor = System.Drawing.Color.White;
            this.btnClose.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnClose.Style.FocusedBackColor = System.Drawing.Color.White;
            this.btnClose.Style.HoverBackColor = System.Drawing.Color.White;
            this.btnClose.Style.PressedBackColor = System.Drawing.Color.White;
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Blue;
            this.label5.Location = new System.Drawing.Point(12, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(116, 17);
            this.label5.TabIndex = 55;
            this.label5.Text = "Template Name :";
            // 
            // chkUploadAllData
            // 
            this.chkUploadAllData.AutoSize = true;
            this.chkUploadAllData.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkUploadAllData.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.chkUploadAllData.ForeColor = System.Drawing.Color.Blue;
            this.chkUploadAllData.Location = new System.Drawing.Point(12, 81);
            this.chkUploadAllData.Name = "chkUploadAllData";
            this.chkUploadAllData.Size = new System.Drawing.Size(133, 21);
            this.chkUploadAllData.TabIndex = 5;
            this.chkUploadAllData.Text = "Upload All Data :";
            this.chkUploadAllData.UseVisualStyleBackColor = true;
            this.chkUploadAllData.CheckedChanged += new System.EventHandler(this.chkUploadAllData_CheckedChanged);
            // 
            // dtpFromTransactionDate
            // 
            this.dtpFromTransactionDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.dtpFromTransactionDate.Location = new System.Drawing.Point(373, 81);
            this.dtpFromTransactionDate.Name = "dtpFromTransactionDate";
            this.dtpFromTransactionDate.Size = new System.Drawing.Size(239, 21);
            this.dtpFromTransactionDate.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(206, 81);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(161, 17);
            this.label2.TabIndex = 58;
            this.label2.Text = "From Transaction Date :";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(164, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 17);
            this.label3.TabIndex = 59;
            this.label3.Text = "OR";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(375, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(123, 17);
            this.label4.TabIndex = 61;
            this.label4.Text = "Tally Bank Name :";
            // 
            // multiColumnBankNameComboBox
            // 
            this.multiColumnBankNameComboBox.AllowFiltering = false;
            this.multiColumnBankNameComboBox.BeforeTouchSize = new System.Drawing.Size(461, 23);
            this.multiColumnBankNameComboBox.Filter = null;
            this.multiColumnBankNameComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.multiColumnBankNameComboBox.Location = new System.Drawing.Point(504, 43);
            this.multiColumnBankNameComboBox.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.multiColumnBankNameComboBox.Name = "multiColumnBankNameComboBox";
            this.multiColumnBankNameComboBox.ScrollMetroColorTable = metroColorTable1;
            this.multiColumnBankNameComboBox.Size = new System.Drawing.Size(461, 23);
            this.multiColumnBankNameComboBox.TabIndex = 4;
            // 
            // cbTemplateName
            // 
            this.cbTemplateName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbTemplateName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cbTemplateName.Location = new System.Drawing.Point(129, 43);
            this.cbTemplateName.Name = "cbTemplateName";
            this.cbTemplateName.Size = new System.Drawing.Size(238, 23);
            this.cbTemplateName.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cbTemplateName.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cbTemplateName.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbTemplateName.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cbTemplateName.TabIndex = 3;
            // 
            // BankToTallyPdfUploadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(975, 119);
            this.Controls.Add(this.cbTemplateName);
            this.Controls.Add(this.multiColumnBankNameComboBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.chkUploadAllData);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dtpFromTransactionDate);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSelectBankFile);
            this.Controls.Add(this.txtBankFilePath);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BankToTallyPdfUploadForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Upload PDF Bank Statements to Tally";
            this.Load += new System.EventHandler(this.BankToTallyPdfUploadForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.multiColumnBankNameComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTemplateName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnSelectBankFile;
        private System.Windows.Forms.TextBox txtBankFilePath;
        private System.Windows.Forms.Label label1;
        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkUploadAllData;
        private System.Windows.Forms.DateTimePicker dtpFromTransactionDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private Syncfusion.Windows.Forms.Tools.MultiColumnComboBox multiColumnBankNameComboBox;
        private Syncfusion.WinForms.ListView.SfComboBox cbTemplateName;
    }
}
