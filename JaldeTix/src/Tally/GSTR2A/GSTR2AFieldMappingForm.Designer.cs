namespace JaldeTix.Tally.GSTR2A
{
    partial class GSTR2AFieldMappingForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GSTR2AFieldMappingForm));
            this.btnSelectGSTR2AFile = new System.Windows.Forms.Button();
            this.txtGSTR2AFile = new System.Windows.Forms.TextBox();
            this.lblGSTR2AFilePath = new System.Windows.Forms.Label();
            this.grpGSTR2AMappingFile = new System.Windows.Forms.GroupBox();
            this.dgTaxLedgerMapping = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.dgPurchaseLedgerMapping = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.btnNext = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.grpGSTR2AMappingFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTaxLedgerMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgPurchaseLedgerMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelectGSTR2AFile
            // 
            this.btnSelectGSTR2AFile.Location = new System.Drawing.Point(912, 9);
            this.btnSelectGSTR2AFile.Name = "btnSelectGSTR2AFile";
            this.btnSelectGSTR2AFile.Size = new System.Drawing.Size(28, 23);
            this.btnSelectGSTR2AFile.TabIndex = 48;
            this.btnSelectGSTR2AFile.Text = "...";
            this.btnSelectGSTR2AFile.UseVisualStyleBackColor = true;
            this.btnSelectGSTR2AFile.Click += new System.EventHandler(this.btnSelectGSTR2AFile_Click);
            // 
            // txtGSTR2AFile
            // 
            this.txtGSTR2AFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGSTR2AFile.Location = new System.Drawing.Point(84, 9);
            this.txtGSTR2AFile.Name = "txtGSTR2AFile";
            this.txtGSTR2AFile.Size = new System.Drawing.Size(822, 23);
            this.txtGSTR2AFile.TabIndex = 47;
            // 
            // lblGSTR2AFilePath
            // 
            this.lblGSTR2AFilePath.AutoSize = true;
            this.lblGSTR2AFilePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGSTR2AFilePath.ForeColor = System.Drawing.Color.Purple;
            this.lblGSTR2AFilePath.Location = new System.Drawing.Point(11, 12);
            this.lblGSTR2AFilePath.Name = "lblGSTR2AFilePath";
            this.lblGSTR2AFilePath.Size = new System.Drawing.Size(67, 17);
            this.lblGSTR2AFilePath.TabIndex = 46;
            this.lblGSTR2AFilePath.Text = "File Path:";
            // 
            // grpGSTR2AMappingFile
            // 
            this.grpGSTR2AMappingFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpGSTR2AMappingFile.Controls.Add(this.dgTaxLedgerMapping);
            this.grpGSTR2AMappingFile.Controls.Add(this.label2);
            this.grpGSTR2AMappingFile.Controls.Add(this.dgPurchaseLedgerMapping);
            this.grpGSTR2AMappingFile.Controls.Add(this.label1);
            this.grpGSTR2AMappingFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpGSTR2AMappingFile.ForeColor = System.Drawing.Color.Purple;
            this.grpGSTR2AMappingFile.Location = new System.Drawing.Point(9, 43);
            this.grpGSTR2AMappingFile.Name = "grpGSTR2AMappingFile";
            this.grpGSTR2AMappingFile.Size = new System.Drawing.Size(1125, 304);
            this.grpGSTR2AMappingFile.TabIndex = 49;
            this.grpGSTR2AMappingFile.TabStop = false;
            this.grpGSTR2AMappingFile.Text = "GSTR2A Mapping File";
            // 
            // dgTaxLedgerMapping
            // 
            this.dgTaxLedgerMapping.AccessibleName = "Table";
            this.dgTaxLedgerMapping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgTaxLedgerMapping.AutoGenerateColumns = false;
            this.dgTaxLedgerMapping.Location = new System.Drawing.Point(15, 174);
            this.dgTaxLedgerMapping.Name = "dgTaxLedgerMapping";
            this.dgTaxLedgerMapping.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgTaxLedgerMapping.Size = new System.Drawing.Size(1093, 118);
            this.dgTaxLedgerMapping.Style.HeaderStyle.FilterIconColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(29)))), ((int)(((byte)(29)))));
            this.dgTaxLedgerMapping.TabIndex = 56;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Purple;
            this.label2.Location = new System.Drawing.Point(12, 154);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(138, 17);
            this.label2.TabIndex = 55;
            this.label2.Text = "Tax Ledger Mapping";
            // 
            // dgPurchaseLedgerMapping
            // 
            this.dgPurchaseLedgerMapping.AccessibleName = "Table";
            this.dgPurchaseLedgerMapping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgPurchaseLedgerMapping.AutoGenerateColumns = false;
            this.dgPurchaseLedgerMapping.Location = new System.Drawing.Point(15, 45);
            this.dgPurchaseLedgerMapping.Name = "dgPurchaseLedgerMapping";
            this.dgPurchaseLedgerMapping.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgPurchaseLedgerMapping.Size = new System.Drawing.Size(1093, 90);
            this.dgPurchaseLedgerMapping.Style.HeaderStyle.FilterIconColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(29)))), ((int)(((byte)(29)))));
            this.dgPurchaseLedgerMapping.TabIndex = 54;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Purple;
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 17);
            this.label1.TabIndex = 53;
            this.label1.Text = "Purchase Ledger Mapping";
            // 
            // btnNext
            // 
            this.btnNext.AccessibleName = "Button";
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.BackColor = System.Drawing.Color.IndianRed;
            this.btnNext.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(978, 354);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(71, 33);
            this.btnNext.Style.BackColor = System.Drawing.Color.IndianRed;
            this.btnNext.Style.DisabledBackColor = System.Drawing.Color.IndianRed;
            this.btnNext.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnNext.Style.FocusedBackColor = System.Drawing.Color.IndianRed;
            this.btnNext.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnNext.Style.ForeColor = System.Drawing.Color.White;
            this.btnNext.Style.HoverBackColor = System.Drawing.Color.IndianRed;
            this.btnNext.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnNext.Style.PressedBackColor = System.Drawing.Color.IndianRed;
            this.btnNext.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnNext.TabIndex = 51;
            this.btnNext.Text = "Load";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1055, 354);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 50;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // GSTR2AFieldMappingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MistyRose;
            this.ClientSize = new System.Drawing.Size(1146, 394);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpGSTR2AMappingFile);
            this.Controls.Add(this.btnSelectGSTR2AFile);
            this.Controls.Add(this.txtGSTR2AFile);
            this.Controls.Add(this.lblGSTR2AFilePath);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GSTR2AFieldMappingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GSTR2A Field Mapping Form";
            this.Load += new System.EventHandler(this.GSTR2AFieldMappingForm_Load);
            this.grpGSTR2AMappingFile.ResumeLayout(false);
            this.grpGSTR2AMappingFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTaxLedgerMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgPurchaseLedgerMapping)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnSelectGSTR2AFile;
        private System.Windows.Forms.TextBox txtGSTR2AFile;
        private System.Windows.Forms.Label lblGSTR2AFilePath;
        private System.Windows.Forms.GroupBox grpGSTR2AMappingFile;
        private System.Windows.Forms.Label label1;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgPurchaseLedgerMapping;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgTaxLedgerMapping;
        private System.Windows.Forms.Label label2;
        private Syncfusion.WinForms.Controls.SfButton btnNext;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
    }
}
