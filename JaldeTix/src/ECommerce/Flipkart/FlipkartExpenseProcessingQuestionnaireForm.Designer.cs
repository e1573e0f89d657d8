namespace JaldeTix.ECommerce.Flipkart
{
    partial class FlipkartExpenseProcessingQuestionnaireForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlipkartExpenseProcessingQuestionnaireForm));
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.btnSelectFlipkartExpenseFile = new System.Windows.Forms.Button();
            this.txtFlipkartExpenseFile = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.cbCGSTExpenseLedgerName = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbSGSTExpenseLedgerName = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbIGSTExpenseLedgerName = new Syncfusion.WinForms.ListView.SfComboBox();
            this.cbExpensePartyLedgerName = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbReferenceNumber = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label24 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cbCGSTExpenseLedgerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSGSTExpenseLedgerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIGSTExpenseLedgerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExpensePartyLedgerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReferenceNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLoad
            // 
            this.btnLoad.AccessibleName = "Button";
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoad.Location = new System.Drawing.Point(1091, 242);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(71, 30);
            this.btnLoad.Style.BackColor = System.Drawing.Color.Green;
            this.btnLoad.Style.DisabledBackColor = System.Drawing.Color.DarkGreen;
            this.btnLoad.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.FocusedBackColor = System.Drawing.Color.DarkGreen;
            this.btnLoad.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.HoverBackColor = System.Drawing.Color.DarkGreen;
            this.btnLoad.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.PressedBackColor = System.Drawing.Color.DarkGreen;
            this.btnLoad.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnLoad.TabIndex = 8;
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1168, 242);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 30);
            this.btnClose.Style.BackColor = System.Drawing.Color.White;
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSelectFlipkartExpenseFile
            // 
            this.btnSelectFlipkartExpenseFile.Location = new System.Drawing.Point(1211, 24);
            this.btnSelectFlipkartExpenseFile.Name = "btnSelectFlipkartExpenseFile";
            this.btnSelectFlipkartExpenseFile.Size = new System.Drawing.Size(28, 23);
            this.btnSelectFlipkartExpenseFile.TabIndex = 2;
            this.btnSelectFlipkartExpenseFile.Text = "...";
            this.btnSelectFlipkartExpenseFile.UseVisualStyleBackColor = true;
            this.btnSelectFlipkartExpenseFile.Click += new System.EventHandler(this.btnSelectFlipkartExpenseFile_Click);
            // 
            // txtFlipkartExpenseFile
            // 
            this.txtFlipkartExpenseFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFlipkartExpenseFile.Location = new System.Drawing.Point(152, 24);
            this.txtFlipkartExpenseFile.Name = "txtFlipkartExpenseFile";
            this.txtFlipkartExpenseFile.Size = new System.Drawing.Size(1053, 23);
            this.txtFlipkartExpenseFile.TabIndex = 1;
            this.txtFlipkartExpenseFile.TextChanged += new System.EventHandler(this.txtFlipkartExpenseFile_TextChanged);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.ForeColor = System.Drawing.Color.Blue;
            this.label29.Location = new System.Drawing.Point(8, 24);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(67, 17);
            this.label29.TabIndex = 72;
            this.label29.Text = "File Path:";
            // 
            // cbCGSTExpenseLedgerName
            // 
            this.cbCGSTExpenseLedgerName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbCGSTExpenseLedgerName.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbCGSTExpenseLedgerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCGSTExpenseLedgerName.Location = new System.Drawing.Point(152, 194);
            this.cbCGSTExpenseLedgerName.Margin = new System.Windows.Forms.Padding(4);
            this.cbCGSTExpenseLedgerName.Name = "cbCGSTExpenseLedgerName";
            this.cbCGSTExpenseLedgerName.Size = new System.Drawing.Size(384, 30);
            this.cbCGSTExpenseLedgerName.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCGSTExpenseLedgerName.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCGSTExpenseLedgerName.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbCGSTExpenseLedgerName.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCGSTExpenseLedgerName.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(8, 201);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(140, 17);
            this.label4.TabIndex = 89;
            this.label4.Text = "CGST Ledger Name:";
            // 
            // cbSGSTExpenseLedgerName
            // 
            this.cbSGSTExpenseLedgerName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbSGSTExpenseLedgerName.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbSGSTExpenseLedgerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSGSTExpenseLedgerName.Location = new System.Drawing.Point(152, 148);
            this.cbSGSTExpenseLedgerName.Margin = new System.Windows.Forms.Padding(4);
            this.cbSGSTExpenseLedgerName.Name = "cbSGSTExpenseLedgerName";
            this.cbSGSTExpenseLedgerName.Size = new System.Drawing.Size(384, 30);
            this.cbSGSTExpenseLedgerName.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSGSTExpenseLedgerName.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSGSTExpenseLedgerName.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbSGSTExpenseLedgerName.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSGSTExpenseLedgerName.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(8, 156);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(140, 17);
            this.label3.TabIndex = 88;
            this.label3.Text = "SGST Ledger Name:";
            // 
            // cbIGSTExpenseLedgerName
            // 
            this.cbIGSTExpenseLedgerName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbIGSTExpenseLedgerName.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbIGSTExpenseLedgerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbIGSTExpenseLedgerName.Location = new System.Drawing.Point(152, 103);
            this.cbIGSTExpenseLedgerName.Margin = new System.Windows.Forms.Padding(4);
            this.cbIGSTExpenseLedgerName.Name = "cbIGSTExpenseLedgerName";
            this.cbIGSTExpenseLedgerName.Size = new System.Drawing.Size(384, 30);
            this.cbIGSTExpenseLedgerName.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbIGSTExpenseLedgerName.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbIGSTExpenseLedgerName.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbIGSTExpenseLedgerName.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbIGSTExpenseLedgerName.TabIndex = 4;
            // 
            // cbExpensePartyLedgerName
            // 
            this.cbExpensePartyLedgerName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbExpensePartyLedgerName.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbExpensePartyLedgerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbExpensePartyLedgerName.Location = new System.Drawing.Point(152, 59);
            this.cbExpensePartyLedgerName.Margin = new System.Windows.Forms.Padding(4);
            this.cbExpensePartyLedgerName.Name = "cbExpensePartyLedgerName";
            this.cbExpensePartyLedgerName.Size = new System.Drawing.Size(384, 30);
            this.cbExpensePartyLedgerName.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbExpensePartyLedgerName.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbExpensePartyLedgerName.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbExpensePartyLedgerName.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbExpensePartyLedgerName.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(8, 110);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 17);
            this.label2.TabIndex = 87;
            this.label2.Text = "IGST Ledger Name:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(8, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(135, 17);
            this.label1.TabIndex = 86;
            this.label1.Text = "Party Ledger Name:";
            // 
            // cbReferenceNumber
            // 
            this.cbReferenceNumber.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbReferenceNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbReferenceNumber.Location = new System.Drawing.Point(152, 242);
            this.cbReferenceNumber.Margin = new System.Windows.Forms.Padding(4);
            this.cbReferenceNumber.Name = "cbReferenceNumber";
            this.cbReferenceNumber.Size = new System.Drawing.Size(384, 30);
            this.cbReferenceNumber.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbReferenceNumber.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbReferenceNumber.Style.TokenStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.cbReferenceNumber.Style.TokenStyle.BorderColor = System.Drawing.Color.Black;
            this.cbReferenceNumber.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbReferenceNumber.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbReferenceNumber.TabIndex = 7;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = System.Drawing.Color.Blue;
            this.label24.Location = new System.Drawing.Point(8, 243);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(132, 17);
            this.label24.TabIndex = 129;
            this.label24.Text = "Reference Number:";
            // 
            // FlipkartExpenseProcessingQuestionnaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1256, 287);
            this.Controls.Add(this.cbReferenceNumber);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.cbCGSTExpenseLedgerName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbSGSTExpenseLedgerName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbIGSTExpenseLedgerName);
            this.Controls.Add(this.cbExpensePartyLedgerName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSelectFlipkartExpenseFile);
            this.Controls.Add(this.txtFlipkartExpenseFile);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FlipkartExpenseProcessingQuestionnaireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Flipkart Expense Processing Questionnaire Form";
            this.Load += new System.EventHandler(this.FlipkartExpenseProcessingQuestionnaireForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbCGSTExpenseLedgerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSGSTExpenseLedgerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbIGSTExpenseLedgerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbExpensePartyLedgerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReferenceNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Button btnSelectFlipkartExpenseFile;
        private System.Windows.Forms.TextBox txtFlipkartExpenseFile;
        private System.Windows.Forms.Label label29;
        private Syncfusion.WinForms.ListView.SfComboBox cbCGSTExpenseLedgerName;
        private System.Windows.Forms.Label label4;
        private Syncfusion.WinForms.ListView.SfComboBox cbSGSTExpenseLedgerName;
        private System.Windows.Forms.Label label3;
        private Syncfusion.WinForms.ListView.SfComboBox cbIGSTExpenseLedgerName;
        private Syncfusion.WinForms.ListView.SfComboBox cbExpensePartyLedgerName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Syncfusion.WinForms.ListView.SfComboBox cbReferenceNumber;
        private System.Windows.Forms.Label label24;
    }
}
