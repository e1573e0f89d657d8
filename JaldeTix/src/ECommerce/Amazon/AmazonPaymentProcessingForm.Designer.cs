namespace JaldeTix.ECommerce.Amazon
{
    partial class AmazonPaymentProcessingForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AmazonPaymentProcessingForm));
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.btnSelectAmazonPaymentFile = new System.Windows.Forms.Button();
            this.txtAmazonPaymentFile = new System.Windows.Forms.TextBox();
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
            // btnSelectAmazonPaymentFile
            // 
            this.btnSelectAmazonPaymentFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectAmazonPaymentFile.Location = new System.Drawing.Point(964, 12);
            this.btnSelectAmazonPaymentFile.Name = "btnSelectAmazonPaymentFile";
            this.btnSelectAmazonPaymentFile.Size = new System.Drawing.Size(28, 23);
            this.btnSelectAmazonPaymentFile.TabIndex = 112;
            this.btnSelectAmazonPaymentFile.Text = "...";
            this.btnSelectAmazonPaymentFile.UseVisualStyleBackColor = true;
            this.btnSelectAmazonPaymentFile.Click += new System.EventHandler(this.btnSelectAmazonPaymentFile_Click);
            // 
            // txtAmazonPaymentFile
            // 
            this.txtAmazonPaymentFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAmazonPaymentFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAmazonPaymentFile.Location = new System.Drawing.Point(119, 12);
            this.txtAmazonPaymentFile.Name = "txtAmazonPaymentFile";
            this.txtAmazonPaymentFile.Size = new System.Drawing.Size(839, 23);
            this.txtAmazonPaymentFile.TabIndex = 111;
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
            this.cbLedgerName.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.StartsWith;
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
            // AmazonPaymentProcessingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.ClientSize = new System.Drawing.Size(1004, 93);
            this.Controls.Add(this.cbLedgerName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSelectAmazonPaymentFile);
            this.Controls.Add(this.txtAmazonPaymentFile);
            this.Controls.Add(this.label4);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AmazonPaymentProcessingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Amazon Payment Processing Form";
            this.Load += new System.EventHandler(this.AmazonPaymentProcessingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbLedgerName)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Button btnSelectAmazonPaymentFile;
        private System.Windows.Forms.TextBox txtAmazonPaymentFile;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private Syncfusion.WinForms.ListView.SfComboBox cbLedgerName;
    }
}
