using System.ComponentModel;
using System.Windows.Forms;

namespace JaldeTix.Tally.GSTR1.Json
{
    partial class GSTR1JsonFieldMappingForm
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnSelectGSTR1JsonFile;
        private TextBox txtGSTR1JsonFile;
        private Label lblGSTR1FilePath;
        private GroupBox grpGSTR1MappingFile;
        private Label label2;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgTaxLedgerMapping;
        private Label label1;
        private Syncfusion.WinForms.DataGrid.SfDataGrid dgSalesLedgerMapping;
        private Syncfusion.WinForms.Controls.SfButton btnNext;
        private Syncfusion.WinForms.Controls.SfButton btnClose;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JaldeTix.Tally.GSTR1.Json.GSTR1JsonFieldMappingForm));
            this.btnSelectGSTR1JsonFile = new System.Windows.Forms.Button();
            this.txtGSTR1JsonFile = new System.Windows.Forms.TextBox();
            this.lblGSTR1FilePath = new System.Windows.Forms.Label();
            this.grpGSTR1MappingFile = new System.Windows.Forms.GroupBox();
            this.dgTaxLedgerMapping = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.dgSalesLedgerMapping = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.btnNext = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.grpGSTR1MappingFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTaxLedgerMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgSalesLedgerMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelectGSTR1JsonFile
            // 
            this.btnSelectGSTR1JsonFile.Location = new System.Drawing.Point(912, 9);
            this.btnSelectGSTR1JsonFile.Name = "btnSelectGSTR1JsonFile";
            this.btnSelectGSTR1JsonFile.Size = new System.Drawing.Size(28, 23);
            this.btnSelectGSTR1JsonFile.TabIndex = 48;
            this.btnSelectGSTR1JsonFile.Text = "...";
            this.btnSelectGSTR1JsonFile.UseVisualStyleBackColor = true;
            this.btnSelectGSTR1JsonFile.Click += new System.EventHandler(this.btnSelectGSTR1File_Click);
            // 
            // txtGSTR1JsonFile
            // 
            this.txtGSTR1JsonFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGSTR1JsonFile.Location = new System.Drawing.Point(84, 9);
            this.txtGSTR1JsonFile.Name = "txtGSTR1JsonFile";
            this.txtGSTR1JsonFile.Size = new System.Drawing.Size(822, 23);
            this.txtGSTR1JsonFile.TabIndex = 47;
            // 
            // lblGSTR1FilePath
            // 
            this.lblGSTR1FilePath.AutoSize = true;
            this.lblGSTR1FilePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGSTR1FilePath.ForeColor = System.Drawing.Color.Purple;
            this.lblGSTR1FilePath.Location = new System.Drawing.Point(11, 12);
            this.lblGSTR1FilePath.Name = "lblGSTR1FilePath";
            this.lblGSTR1FilePath.Size = new System.Drawing.Size(67, 17);
            this.lblGSTR1FilePath.TabIndex = 46;
            this.lblGSTR1FilePath.Text = "File Path:";
            // 
            // grpGSTR1MappingFile
            // 
            this.grpGSTR1MappingFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.grpGSTR1MappingFile.Controls.Add(this.dgTaxLedgerMapping);
            this.grpGSTR1MappingFile.Controls.Add(this.label2);
            this.grpGSTR1MappingFile.Controls.Add(this.dgSalesLedgerMapping);
            this.grpGSTR1MappingFile.Controls.Add(this.label1);
            this.grpGSTR1MappingFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpGSTR1MappingFile.ForeColor = System.Drawing.Color.Purple;
            this.grpGSTR1MappingFile.Location = new System.Drawing.Point(9, 43);
            this.grpGSTR1MappingFile.Name = "grpGSTR1MappingFile";
            this.grpGSTR1MappingFile.Size = new System.Drawing.Size(1125, 304);
            this.grpGSTR1MappingFile.TabIndex = 49;
            this.grpGSTR1MappingFile.TabStop = false;
            this.grpGSTR1MappingFile.Text = "GSTR1 Mapping File";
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
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Purple;
            this.label2.Location = new System.Drawing.Point(12, 154);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(138, 17);
            this.label2.TabIndex = 55;
            this.label2.Text = "Tax Ledger Mapping";
            // 
            // dgSalesLedgerMapping
            // 
            this.dgSalesLedgerMapping.AccessibleName = "Table";
            this.dgSalesLedgerMapping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgSalesLedgerMapping.AutoGenerateColumns = false;
            this.dgSalesLedgerMapping.Location = new System.Drawing.Point(15, 45);
            this.dgSalesLedgerMapping.Name = "dgSalesLedgerMapping";
            this.dgSalesLedgerMapping.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.dgSalesLedgerMapping.Size = new System.Drawing.Size(1093, 90);
            this.dgSalesLedgerMapping.Style.HeaderStyle.FilterIconColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(29)))), ((int)(((byte)(29)))));
            this.dgSalesLedgerMapping.TabIndex = 54;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Purple;
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 17);
            this.label1.TabIndex = 53;
            this.label1.Text = "Sales Ledger Mapping";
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
            // GSTR1JsonFieldMappingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MistyRose;
            this.ClientSize = new System.Drawing.Size(1146, 394);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpGSTR1MappingFile);
            this.Controls.Add(this.btnSelectGSTR1JsonFile);
            this.Controls.Add(this.txtGSTR1JsonFile);
            this.Controls.Add(this.lblGSTR1FilePath);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GSTR1JsonFieldMappingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GSTR1 Field Mapping Form";
            this.Load += new System.EventHandler(this.GSTR1FieldMappingForm_Load);
            this.grpGSTR1MappingFile.ResumeLayout(false);
            this.grpGSTR1MappingFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTaxLedgerMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgSalesLedgerMapping)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
