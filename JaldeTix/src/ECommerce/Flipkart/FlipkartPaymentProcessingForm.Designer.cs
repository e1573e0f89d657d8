namespace JaldeTix.ECommerce.Flipkart
{
    partial class FlipkartPaymentProcessingForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlipkartPaymentProcessingForm));
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.btnSelectFlipkartPaymentFile = new System.Windows.Forms.Button();
            this.txtFlipkartPaymentFile = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbLedgerName = new Syncfusion.WinForms.ListView.SfComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.cbLedgerName)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLoad
            // 
            this.btnLoad.AccessibleName = "Button";
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.BackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoad.Location = new System.Drawing.Point(844, 51);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(71, 30);
            this.btnLoad.Style.BackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Style.DisabledBackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.FocusedBackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.HoverBackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.PressedBackColor = System.Drawing.Color.SlateBlue;
            this.btnLoad.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnLoad.TabIndex = 113;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = false;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(921, 51);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 30);
            this.btnClose.TabIndex = 114;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSelectFlipkartPaymentFile
            // 
            this.btnSelectFlipkartPaymentFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectFlipkartPaymentFile.Location = new System.Drawing.Point(964, 12);
            this.btnSelectFlipkartPaymentFile.Name = "btnSelectFlipkartPaymentFile";
            this.btnSelectFlipkartPaymentFile.Size = new System.Drawing.Size(28, 23);
            this.btnSelectFlipkartPaymentFile.TabIndex = 112;
            this.btnSelectFlipkartPaymentFile.Text = "...";
            this.btnSelectFlipkartPaymentFile.UseVisualStyleBackColor = true;
            this.btnSelectFlipkartPaymentFile.Click += new System.EventHandler(this.btnSelectFlipkartPaymentFile_Click);
            // 
            // txtFlipkartPaymentFile
            // 
            this.txtFlipkartPaymentFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFlipkartPaymentFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFlipkartPaymentFile.Location = new System.Drawing.Point(119, 12);
            this.txtFlipkartPaymentFile.Name = "txtFlipkartPaymentFile";
            this.txtFlipkartPaymentFile.Size = new System.Drawing.Size(839, 23);
            this.txtFlipkartPaymentFile.TabIndex = 111;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(11, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 17);
            this.label4.TabIndex = 115;
            this.label4.Text = "File Path :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(10, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 17);
            this.label1.TabIndex = 116;
            this.label1.Text = "Ledger Name :";
            // 
            // cbLedgerName
            // 
            this.cbLedgerName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbLedgerName.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbLedgerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbLedgerName.Location = new System.Drawing.Point(119, 51);
            this.cbLedgerName.Margin = new System.Windows.Forms.Padding(4);
            this.cbLedgerName.Name = "cbLedgerName";
            this.cbLedgerName.Size = new System.Drawing.Size(384, 30);
            this.cbLedgerName.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbLedgerName.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbLedgerName.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbLedgerName.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbLedgerName.TabIndex = 117;
            // 
            // FlipkartPaymentProcessingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.ClientSize = new System.Drawing.Size(1004, 93);
            this.Controls.Add(this.cbLedgerName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSelectFlipkartPaymentFile);
            this.Controls.Add(this.txtFlipkartPaymentFile);
            this.Controls.Add(this.label4);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FlipkartPaymentProcessingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Flipkart Payment Processing Form";
            this.Load += new System.EventHandler(this.FlipkartPaymentProcessingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbLedgerName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Button btnSelectFlipkartPaymentFile;
        private System.Windows.Forms.TextBox txtFlipkartPaymentFile;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        protected Syncfusion.WinForms.ListView.SfComboBox cbLedgerName;
    }
}
