using System.Windows.Forms;

namespace JaldeTix.ECommerce.Marg.GSTR2
{
    partial class MargGstr2DebitNotesFieldMappingForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MargGstr2DebitNotesFieldMappingForm));
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label6 = new Label();
            label7 = new Label();
            label14 = new Label();
            comboDropDown17 = new Syncfusion.Windows.Forms.Tools.ComboDropDown();
            label16 = new Label();
            comboDropDown18 = new Syncfusion.Windows.Forms.Tools.ComboDropDown();
            label17 = new Label();
            comboDropDown19 = new Syncfusion.Windows.Forms.Tools.ComboDropDown();
            label18 = new Label();
            label19 = new Label();
            btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            btnClose = new Syncfusion.WinForms.Controls.SfButton();
            cbInvoiceDate = new Syncfusion.WinForms.ListView.SfComboBox();
            cbInvoiceNumber = new Syncfusion.WinForms.ListView.SfComboBox();
            cbSupplierName = new Syncfusion.WinForms.ListView.SfComboBox();
            cbPlaceOfSupply = new Syncfusion.WinForms.ListView.SfComboBox();
            cbSupplierGSTIN = new Syncfusion.WinForms.ListView.SfComboBox();
            cbNarration = new Syncfusion.WinForms.ListView.SfComboBox();
            cbDebitNoteNumber = new Syncfusion.WinForms.ListView.SfComboBox();
            label23 = new Label();
            cbDebitNoteDate = new Syncfusion.WinForms.ListView.SfComboBox();
            label22 = new Label();
            ((System.ComponentModel.ISupportInitialize)comboDropDown17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)comboDropDown18).BeginInit();
            ((System.ComponentModel.ISupportInitialize)comboDropDown19).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbInvoiceDate).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbInvoiceNumber).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbSupplierName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbPlaceOfSupply).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbSupplierGSTIN).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbNarration).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbDebitNoteNumber).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbDebitNoteDate).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label1.ForeColor = System.Drawing.Color.Blue;
            label1.Location = new System.Drawing.Point(16, 49);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(86, 17);
            label1.TabIndex = 4;
            label1.Text = "Invoice Date";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label2.ForeColor = System.Drawing.Color.Blue;
            label2.Location = new System.Drawing.Point(613, 49);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(109, 17);
            label2.TabIndex = 24;
            label2.Text = "Supplier Name";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label3.ForeColor = System.Drawing.Color.Blue;
            label3.Location = new System.Drawing.Point(16, 92);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(106, 17);
            label3.TabIndex = 22;
            label3.Text = "Invoice Number";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label6.ForeColor = System.Drawing.Color.Blue;
            label6.Location = new System.Drawing.Point(613, 171);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(109, 17);
            label6.TabIndex = 28;
            label6.Text = "Place Of Supply";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label7.ForeColor = System.Drawing.Color.Blue;
            label7.Location = new System.Drawing.Point(613, 92);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(114, 17);
            label7.TabIndex = 26;
            label7.Text = "Supplier GSTIN";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label14.ForeColor = System.Drawing.Color.Blue;
            label14.Location = new System.Drawing.Point(16, 171);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(67, 17);
            label14.TabIndex = 36;
            label14.Text = "Narration";
            // 
            // comboDropDown17
            // 
            comboDropDown17.BeforeTouchSize = new System.Drawing.Size(182, 21);
            comboDropDown17.Location = new System.Drawing.Point(147, 843);
            comboDropDown17.Name = "comboDropDown17";
            comboDropDown17.Size = new System.Drawing.Size(182, 21);
            comboDropDown17.TabIndex = 81;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label16.ForeColor = System.Drawing.Color.Blue;
            label16.Location = new System.Drawing.Point(12, 843);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(63, 17);
            label16.TabIndex = 80;
            label16.Text = "Discount";
            // 
            // comboDropDown18
            // 
            comboDropDown18.BeforeTouchSize = new System.Drawing.Size(182, 21);
            comboDropDown18.Location = new System.Drawing.Point(147, 815);
            comboDropDown18.Name = "comboDropDown18";
            comboDropDown18.Size = new System.Drawing.Size(182, 21);
            comboDropDown18.TabIndex = 79;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label17.ForeColor = System.Drawing.Color.Blue;
            label17.Location = new System.Drawing.Point(12, 817);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(95, 17);
            label17.TabIndex = 78;
            label17.Text = "Inventory Unit";
            // 
            // comboDropDown19
            // 
            comboDropDown19.BeforeTouchSize = new System.Drawing.Size(182, 21);
            comboDropDown19.Location = new System.Drawing.Point(147, 790);
            comboDropDown19.Name = "comboDropDown19";
            comboDropDown19.Size = new System.Drawing.Size(182, 21);
            comboDropDown19.TabIndex = 77;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label18.ForeColor = System.Drawing.Color.Blue;
            label18.Location = new System.Drawing.Point(12, 790);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(100, 17);
            label18.TabIndex = 76;
            label18.Text = "Inventory Rate";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point);
            label19.ForeColor = System.Drawing.Color.DarkGreen;
            label19.Location = new System.Drawing.Point(474, 9);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(335, 20);
            label19.TabIndex = 99;
            label19.Text = "Marg GSTR2 Debit Notes Field Mapping";
            // 
            // btnLoad
            // 
            btnLoad.AccessibleName = "Button";
            btnLoad.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnLoad.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnLoad.Location = new System.Drawing.Point(1023, 209);
            btnLoad.Name = "btnLoad";
            btnLoad.Size = new System.Drawing.Size(71, 30);
            btnLoad.Style.BackColor = System.Drawing.Color.Green;
            btnLoad.Style.DisabledBackColor = System.Drawing.Color.DarkGreen;
            btnLoad.Style.DisabledForeColor = System.Drawing.Color.White;
            btnLoad.Style.FocusedBackColor = System.Drawing.Color.DarkGreen;
            btnLoad.Style.FocusedForeColor = System.Drawing.Color.White;
            btnLoad.Style.ForeColor = System.Drawing.Color.White;
            btnLoad.Style.HoverBackColor = System.Drawing.Color.DarkGreen;
            btnLoad.Style.HoverForeColor = System.Drawing.Color.White;
            btnLoad.Style.PressedBackColor = System.Drawing.Color.DarkGreen;
            btnLoad.Style.PressedForeColor = System.Drawing.Color.White;
            btnLoad.TabIndex = 18;
            btnLoad.Text = "Load";
            btnLoad.Click += btnLoad_Click;
            // 
            // btnClose
            // 
            btnClose.AccessibleName = "Button";
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            btnClose.Location = new System.Drawing.Point(1100, 209);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(71, 30);
            btnClose.TabIndex = 19;
            btnClose.Text = "Close";
            btnClose.Click += btnClose_Click;
            // 
            // cbInvoiceDate
            // 
            cbInvoiceDate.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            cbInvoiceDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbInvoiceDate.Location = new System.Drawing.Point(152, 49);
            cbInvoiceDate.Margin = new Padding(4);
            cbInvoiceDate.Name = "cbInvoiceDate";
            cbInvoiceDate.Size = new System.Drawing.Size(422, 30);
            cbInvoiceDate.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbInvoiceDate.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbInvoiceDate.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            cbInvoiceDate.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbInvoiceDate.TabIndex = 1;
            // 
            // cbInvoiceNumber
            // 
            cbInvoiceNumber.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            cbInvoiceNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbInvoiceNumber.Location = new System.Drawing.Point(152, 87);
            cbInvoiceNumber.Margin = new Padding(4);
            cbInvoiceNumber.Name = "cbInvoiceNumber";
            cbInvoiceNumber.Size = new System.Drawing.Size(422, 30);
            cbInvoiceNumber.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbInvoiceNumber.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbInvoiceNumber.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            cbInvoiceNumber.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbInvoiceNumber.TabIndex = 2;
            // 
            // cbSupplierName
            // 
            cbSupplierName.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            cbSupplierName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbSupplierName.Location = new System.Drawing.Point(749, 49);
            cbSupplierName.Margin = new Padding(4);
            cbSupplierName.Name = "cbSupplierName";
            cbSupplierName.Size = new System.Drawing.Size(422, 30);
            cbSupplierName.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbSupplierName.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbSupplierName.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            cbSupplierName.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbSupplierName.TabIndex = 4;
            // 
            // cbPlaceOfSupply
            // 
            cbPlaceOfSupply.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            cbPlaceOfSupply.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbPlaceOfSupply.Location = new System.Drawing.Point(749, 165);
            cbPlaceOfSupply.Margin = new Padding(4);
            cbPlaceOfSupply.Name = "cbPlaceOfSupply";
            cbPlaceOfSupply.Size = new System.Drawing.Size(422, 30);
            cbPlaceOfSupply.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbPlaceOfSupply.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbPlaceOfSupply.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            cbPlaceOfSupply.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbPlaceOfSupply.TabIndex = 6;
            // 
            // cbSupplierGSTIN
            // 
            cbSupplierGSTIN.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            cbSupplierGSTIN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbSupplierGSTIN.Location = new System.Drawing.Point(749, 87);
            cbSupplierGSTIN.Margin = new Padding(4);
            cbSupplierGSTIN.Name = "cbSupplierGSTIN";
            cbSupplierGSTIN.Size = new System.Drawing.Size(422, 30);
            cbSupplierGSTIN.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbSupplierGSTIN.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbSupplierGSTIN.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            cbSupplierGSTIN.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbSupplierGSTIN.TabIndex = 5;
            // 
            // cbNarration
            // 
            cbNarration.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            cbNarration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbNarration.Location = new System.Drawing.Point(152, 165);
            cbNarration.Margin = new Padding(4);
            cbNarration.Name = "cbNarration";
            cbNarration.Size = new System.Drawing.Size(422, 30);
            cbNarration.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbNarration.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbNarration.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            cbNarration.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbNarration.TabIndex = 9;
            // 
            // cbDebitNoteNumber
            // 
            cbDebitNoteNumber.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            cbDebitNoteNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbDebitNoteNumber.Location = new System.Drawing.Point(749, 125);
            cbDebitNoteNumber.Margin = new Padding(4);
            cbDebitNoteNumber.Name = "cbDebitNoteNumber";
            cbDebitNoteNumber.Size = new System.Drawing.Size(422, 30);
            cbDebitNoteNumber.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbDebitNoteNumber.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbDebitNoteNumber.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            cbDebitNoteNumber.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbDebitNoteNumber.TabIndex = 117;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label23.ForeColor = System.Drawing.Color.Blue;
            label23.Location = new System.Drawing.Point(613, 131);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(133, 17);
            label23.TabIndex = 119;
            label23.Text = "Debit Note Number";
            // 
            // cbDebitNoteDate
            // 
            cbDebitNoteDate.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            cbDebitNoteDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbDebitNoteDate.Location = new System.Drawing.Point(152, 125);
            cbDebitNoteDate.Margin = new Padding(4);
            cbDebitNoteDate.Name = "cbDebitNoteDate";
            cbDebitNoteDate.Size = new System.Drawing.Size(422, 30);
            cbDebitNoteDate.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbDebitNoteDate.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbDebitNoteDate.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            cbDebitNoteDate.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            cbDebitNoteDate.TabIndex = 116;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            label22.ForeColor = System.Drawing.Color.Blue;
            label22.Location = new System.Drawing.Point(16, 131);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(113, 17);
            label22.TabIndex = 118;
            label22.Text = "Debit Note Date";
            // 
            // MargGstr2DebitNotesFieldMappingForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Cornsilk;
            ClientSize = new System.Drawing.Size(1184, 251);
            Controls.Add(cbDebitNoteNumber);
            Controls.Add(label23);
            Controls.Add(cbDebitNoteDate);
            Controls.Add(label22);
            Controls.Add(cbNarration);
            Controls.Add(cbPlaceOfSupply);
            Controls.Add(cbSupplierGSTIN);
            Controls.Add(cbSupplierName);
            Controls.Add(cbInvoiceNumber);
            Controls.Add(cbInvoiceDate);
            Controls.Add(btnLoad);
            Controls.Add(btnClose);
            Controls.Add(label19);
            Controls.Add(comboDropDown17);
            Controls.Add(label16);
            Controls.Add(comboDropDown18);
            Controls.Add(label17);
            Controls.Add(comboDropDown19);
            Controls.Add(label18);
            Controls.Add(label14);
            Controls.Add(label6);
            Controls.Add(label7);
            Controls.Add(label2);
            Controls.Add(label3);
            Controls.Add(label1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "MargGstr2DebitNotesFieldMappingForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Marg GSTR2 Field Mapping Form";
            Load += MargFieldMappingForm_Load;
            ((System.ComponentModel.ISupportInitialize)comboDropDown17).EndInit();
            ((System.ComponentModel.ISupportInitialize)comboDropDown18).EndInit();
            ((System.ComponentModel.ISupportInitialize)comboDropDown19).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbInvoiceDate).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbInvoiceNumber).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbSupplierName).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbPlaceOfSupply).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbSupplierGSTIN).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbNarration).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbDebitNoteNumber).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbDebitNoteDate).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label14;
        private Syncfusion.Windows.Forms.Tools.ComboDropDown comboDropDown17;
        private System.Windows.Forms.Label label16;
        private Syncfusion.Windows.Forms.Tools.ComboDropDown comboDropDown18;
        private System.Windows.Forms.Label label17;
        private Syncfusion.Windows.Forms.Tools.ComboDropDown comboDropDown19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private Syncfusion.WinForms.ListView.SfComboBox cbInvoiceDate;
        private Syncfusion.WinForms.ListView.SfComboBox cbInvoiceNumber;
        private Syncfusion.WinForms.ListView.SfComboBox cbSupplierName;
        private Syncfusion.WinForms.ListView.SfComboBox cbPlaceOfSupply;
        private Syncfusion.WinForms.ListView.SfComboBox cbSupplierGSTIN;
        private Syncfusion.WinForms.ListView.SfComboBox cbNarration;
        private Syncfusion.WinForms.ListView.SfComboBox cbDebitNoteNumber;
        private Label label23;
        private Syncfusion.WinForms.ListView.SfComboBox cbDebitNoteDate;
        private Label label22;
    }
}
