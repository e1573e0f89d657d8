namespace JaldeTix.Tally.Template
{
    partial class TemplateFieldMappingForm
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
            this.lblTemplateFile = new System.Windows.Forms.Label();
            this.txtTemplateFile = new System.Windows.Forms.TextBox();
            this.btnSelectTemplateFile = new System.Windows.Forms.Button();
            this.lblTemplateName = new System.Windows.Forms.Label();
            this.cbTemplateName = new System.Windows.Forms.ComboBox();
            this.pnlFieldMapping = new System.Windows.Forms.TableLayoutPanel();
            this.btnNext = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // lblTemplateFile
            // 
            this.lblTemplateFile.AutoSize = true;
            this.lblTemplateFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblTemplateFile.ForeColor = System.Drawing.Color.Purple;
            this.lblTemplateFile.Location = new System.Drawing.Point(11, 12);
            this.lblTemplateFile.Name = "lblTemplateFile";
            this.lblTemplateFile.Text = "File Path";
            // 
            // txtTemplateFile
            // 
            this.txtTemplateFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.txtTemplateFile.Location = new System.Drawing.Point(130, 9);
            this.txtTemplateFile.Name = "txtTemplateFile";
            this.txtTemplateFile.ReadOnly = true;
            this.txtTemplateFile.Size = new System.Drawing.Size(420, 23);
            this.txtTemplateFile.TabIndex = 0;
            // 
            // btnSelectTemplateFile
            // 
            this.btnSelectTemplateFile.Location = new System.Drawing.Point(556, 9);
            this.btnSelectTemplateFile.Name = "btnSelectTemplateFile";
            this.btnSelectTemplateFile.Size = new System.Drawing.Size(28, 23);
            this.btnSelectTemplateFile.TabIndex = 1;
            this.btnSelectTemplateFile.Text = "...";
            this.btnSelectTemplateFile.UseVisualStyleBackColor = true;
            this.btnSelectTemplateFile.Click += new System.EventHandler(this.btnSelectTemplateFile_Click);
            // 
            // lblTemplateName
            // 
            this.lblTemplateName.AutoSize = true;
            this.lblTemplateName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblTemplateName.ForeColor = System.Drawing.Color.Purple;
            this.lblTemplateName.Location = new System.Drawing.Point(11, 43);
            this.lblTemplateName.Name = "lblTemplateName";
            this.lblTemplateName.Text = "Template Name";
            // 
            // cbTemplateName
            // 
            this.cbTemplateName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.cbTemplateName.Location = new System.Drawing.Point(130, 40);
            this.cbTemplateName.Name = "cbTemplateName";
            this.cbTemplateName.Size = new System.Drawing.Size(240, 23);
            this.cbTemplateName.TabIndex = 2;
            this.cbTemplateName.SelectedIndexChanged += new System.EventHandler(this.cbTemplateName_SelectedIndexChanged);
            // 
            // pnlFieldMapping
            // 
            this.pnlFieldMapping.AutoScroll = true;
            this.pnlFieldMapping.ColumnCount = 2;
            this.pnlFieldMapping.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.pnlFieldMapping.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlFieldMapping.Location = new System.Drawing.Point(11, 75);
            this.pnlFieldMapping.Name = "pnlFieldMapping";
            this.pnlFieldMapping.Size = new System.Drawing.Size(573, 420);
            this.pnlFieldMapping.TabIndex = 3;
            // 
            // btnNext
            // 
            this.btnNext.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnNext.Location = new System.Drawing.Point(398, 505);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(90, 28);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(494, 505);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 28);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // TemplateFieldMappingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 545);
            this.Controls.Add(this.lblTemplateFile);
            this.Controls.Add(this.txtTemplateFile);
            this.Controls.Add(this.btnSelectTemplateFile);
            this.Controls.Add(this.lblTemplateName);
            this.Controls.Add(this.cbTemplateName);
            this.Controls.Add(this.pnlFieldMapping);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "TemplateFieldMappingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.TemplateFieldMappingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTemplateFile;
        private System.Windows.Forms.TextBox txtTemplateFile;
        private System.Windows.Forms.Button btnSelectTemplateFile;
        private System.Windows.Forms.Label lblTemplateName;
        private System.Windows.Forms.ComboBox cbTemplateName;
        private System.Windows.Forms.TableLayoutPanel pnlFieldMapping;
        private Syncfusion.WinForms.Controls.SfButton btnNext;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
    }
}
