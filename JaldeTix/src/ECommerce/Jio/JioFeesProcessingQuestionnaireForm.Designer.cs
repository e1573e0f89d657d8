namespace JaldeTix.ECommerce.Jio
{
    partial class JioFeesProcessingQuestionnaireForm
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

        private void SetupComboBox(Syncfusion.WinForms.ListView.SfComboBox comboBox, string name, int x, int y, int width, int tabIndex)
        {
            comboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            comboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            comboBox.Location = new System.Drawing.Point(x, y);
            comboBox.Name = name;
            comboBox.Size = new System.Drawing.Size(width, 29);
            comboBox.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            ((Syncfusion.WinForms.ListView.Styles.ComboBoxEditorStyleInfo)comboBox.Style.ReadOnlyEditorStyle).Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            comboBox.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            comboBox.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            comboBox.TabIndex = tabIndex;
        }

        private void SetupLabel(System.Windows.Forms.Label label, string name, string text, int x, int y, int width, int tabIndex)
        {
            label.AutoSize = true;
            label.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label.ForeColor = System.Drawing.Color.Blue;
            label.Location = new System.Drawing.Point(x, y);
            label.Name = name;
            label.Size = new System.Drawing.Size(width, 17);
            label.TabIndex = tabIndex;
            label.Text = text;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JioFeesProcessingQuestionnaireForm));
            this.panelCommonCustomer = new System.Windows.Forms.Panel();
            this.rbYesIntegratedTax = new System.Windows.Forms.RadioButton();
            this.rbNoIntegratedTax = new System.Windows.Forms.RadioButton();
            this.lblTaxType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbSellerCommission = new Syncfusion.WinForms.ListView.SfComboBox();
            this.cbSellerCommissionSGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbSellerCommissionCGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSellerCommissionIGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbFixedFeeIGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbFixedFeeCGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbFixedFeeSGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbFixedFee = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbCollectionFeeIGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbCollectionFeeCGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbCollectionFeeSGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbCollectionFee = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cbShippingFeeIGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cbShippingFeeCGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cbShippingFeeSGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cbShippingFee = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cbCancellationFeeIGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cbCancellationFeeCGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cbCancellationFeeSGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cbCancellationFee = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cbShippingPenaltyIGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cbShippingPenaltyCGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbShippingPenaltySGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cbShippingPenalty = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cbPickAndPackFeeIGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cbPickAndPackFeeCGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.cbPickAndPackFeeSGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cbPickAndPackFee = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.btnSelectJioFeesFile = new System.Windows.Forms.Button();
            this.txtJioFeesFile = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.cbReverseShippingFeeIGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.cbReverseShippingFeeCGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.cbReverseShippingFeeSGST = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.cbReverseShippingFee = new Syncfusion.WinForms.ListView.SfComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.panelCommonCustomer.SuspendLayout();
            Syncfusion.WinForms.ListView.SfComboBox[] comboBoxes = new Syncfusion.WinForms.ListView.SfComboBox[]
            {
                this.cbSellerCommission, this.cbSellerCommissionSGST, this.cbSellerCommissionCGST, this.cbSellerCommissionIGST,
                this.cbFixedFeeIGST, this.cbFixedFeeCGST, this.cbFixedFeeSGST, this.cbFixedFee,
                this.cbCollectionFeeIGST, this.cbCollectionFeeCGST, this.cbCollectionFeeSGST, this.cbCollectionFee,
                this.cbShippingFeeIGST, this.cbShippingFeeCGST, this.cbShippingFeeSGST, this.cbShippingFee,
                this.cbCancellationFeeIGST, this.cbCancellationFeeCGST, this.cbCancellationFeeSGST, this.cbCancellationFee,
                this.cbShippingPenaltyIGST, this.cbShippingPenaltyCGST, this.cbShippingPenaltySGST, this.cbShippingPenalty,
                this.cbPickAndPackFeeIGST, this.cbPickAndPackFeeCGST, this.cbPickAndPackFeeSGST, this.cbPickAndPackFee,
                this.cbReverseShippingFeeIGST, this.cbReverseShippingFeeCGST, this.cbReverseShippingFeeSGST, this.cbReverseShippingFee
            };
            foreach (Syncfusion.WinForms.ListView.SfComboBox comboBox in comboBoxes)
            {
                ((System.ComponentModel.ISupportInitialize)(comboBox)).BeginInit();
            }
            this.SuspendLayout();
            // 
            // panelCommonCustomer
            // 
            this.panelCommonCustomer.Controls.Add(this.rbYesIntegratedTax);
            this.panelCommonCustomer.Controls.Add(this.rbNoIntegratedTax);
            this.panelCommonCustomer.Location = new System.Drawing.Point(141, 65);
            this.panelCommonCustomer.Name = "panelCommonCustomer";
            this.panelCommonCustomer.Size = new System.Drawing.Size(111, 29);
            this.panelCommonCustomer.TabIndex = 7;
            // 
            // rbYesIntegratedTax
            // 
            this.rbYesIntegratedTax.AutoSize = true;
            this.rbYesIntegratedTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbYesIntegratedTax.ForeColor = System.Drawing.Color.Green;
            this.rbYesIntegratedTax.Location = new System.Drawing.Point(3, 5);
            this.rbYesIntegratedTax.Name = "rbYesIntegratedTax";
            this.rbYesIntegratedTax.Size = new System.Drawing.Size(50, 21);
            this.rbYesIntegratedTax.TabIndex = 3;
            this.rbYesIntegratedTax.TabStop = true;
            this.rbYesIntegratedTax.Text = "Yes";
            this.rbYesIntegratedTax.UseVisualStyleBackColor = true;
            // 
            // rbNoIntegratedTax
            // 
            this.rbNoIntegratedTax.AutoSize = true;
            this.rbNoIntegratedTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbNoIntegratedTax.ForeColor = System.Drawing.Color.Red;
            this.rbNoIntegratedTax.Location = new System.Drawing.Point(59, 5);
            this.rbNoIntegratedTax.Name = "rbNoIntegratedTax";
            this.rbNoIntegratedTax.Size = new System.Drawing.Size(44, 21);
            this.rbNoIntegratedTax.TabIndex = 4;
            this.rbNoIntegratedTax.TabStop = true;
            this.rbNoIntegratedTax.Text = "No";
            this.rbNoIntegratedTax.UseVisualStyleBackColor = true;

            SetupLabel(this.lblTaxType, "lblTaxType", "Integrated Tax:", 8, 70, 103, 6);

            // Seller commission row
            SetupLabel(this.label1, "label1", "Seller Commission:", 8, 113, 127, 8);
            SetupComboBox(this.cbSellerCommission, "cbSellerCommission", 141, 108, 346, 5);
            SetupComboBox(this.cbSellerCommissionSGST, "cbSellerCommissionSGST", 560, 108, 174, 6);
            SetupLabel(this.label2, "label2", "SGST:", 504, 113, 50, 14);
            SetupComboBox(this.cbSellerCommissionCGST, "cbSellerCommissionCGST", 813, 108, 174, 7);
            SetupLabel(this.label3, "label3", "CGST:", 757, 113, 50, 16);
            SetupComboBox(this.cbSellerCommissionIGST, "cbSellerCommissionIGST", 1065, 108, 174, 8);
            SetupLabel(this.label4, "label4", "IGST:", 1009, 113, 44, 18);

            // Fixed fee row
            SetupComboBox(this.cbFixedFeeIGST, "cbFixedFeeIGST", 1065, 152, 174, 12);
            SetupLabel(this.label5, "label5", "IGST:", 1009, 157, 44, 26);
            SetupComboBox(this.cbFixedFeeCGST, "cbFixedFeeCGST", 813, 152, 174, 11);
            SetupLabel(this.label6, "label6", "CGST:", 757, 157, 50, 24);
            SetupComboBox(this.cbFixedFeeSGST, "cbFixedFeeSGST", 560, 152, 174, 10);
            SetupLabel(this.label7, "label7", "SGST:", 504, 157, 50, 22);
            SetupComboBox(this.cbFixedFee, "cbFixedFee", 141, 152, 346, 9);
            SetupLabel(this.label8, "label8", "Fixed Fee:", 8, 157, 73, 20);

            // Collection fee row
            SetupComboBox(this.cbCollectionFeeIGST, "cbCollectionFeeIGST", 1065, 198, 174, 16);
            SetupLabel(this.label9, "label9", "IGST:", 1009, 203, 44, 34);
            SetupComboBox(this.cbCollectionFeeCGST, "cbCollectionFeeCGST", 813, 198, 174, 15);
            SetupLabel(this.label10, "label10", "CGST:", 757, 203, 50, 32);
            SetupComboBox(this.cbCollectionFeeSGST, "cbCollectionFeeSGST", 560, 198, 174, 14);
            SetupLabel(this.label11, "label11", "SGST:", 504, 203, 50, 30);
            SetupComboBox(this.cbCollectionFee, "cbCollectionFee", 141, 198, 346, 13);
            SetupLabel(this.label12, "label12", "Collection Fee:", 8, 203, 101, 28);

            // Shipping fee row
            SetupComboBox(this.cbShippingFeeIGST, "cbShippingFeeIGST", 1065, 244, 174, 20);
            SetupLabel(this.label13, "label13", "IGST:", 1009, 249, 44, 42);
            SetupComboBox(this.cbShippingFeeCGST, "cbShippingFeeCGST", 813, 244, 174, 19);
            SetupLabel(this.label14, "label14", "CGST:", 757, 249, 50, 40);
            SetupComboBox(this.cbShippingFeeSGST, "cbShippingFeeSGST", 560, 244, 174, 18);
            SetupLabel(this.label15, "label15", "SGST:", 504, 249, 50, 38);
            SetupComboBox(this.cbShippingFee, "cbShippingFee", 141, 244, 346, 17);
            SetupLabel(this.label16, "label16", "Shipping Fee:", 8, 249, 95, 36);

            // Cancellation fee row
            SetupComboBox(this.cbCancellationFeeIGST, "cbCancellationFeeIGST", 1065, 289, 174, 24);
            SetupLabel(this.label17, "label17", "IGST:", 1009, 294, 44, 50);
            SetupComboBox(this.cbCancellationFeeCGST, "cbCancellationFeeCGST", 813, 289, 174, 23);
            SetupLabel(this.label18, "label18", "CGST:", 757, 294, 50, 48);
            SetupComboBox(this.cbCancellationFeeSGST, "cbCancellationFeeSGST", 560, 289, 174, 22);
            SetupLabel(this.label19, "label19", "SGST:", 504, 294, 50, 46);
            SetupComboBox(this.cbCancellationFee, "cbCancellationFee", 141, 289, 346, 21);
            SetupLabel(this.label20, "label20", "Cancellation Fee:", 8, 294, 117, 44);

            // Shipping penalty row
            SetupComboBox(this.cbShippingPenaltyIGST, "cbShippingPenaltyIGST", 1065, 336, 174, 28);
            SetupLabel(this.label21, "label21", "IGST:", 1009, 341, 44, 58);
            SetupComboBox(this.cbShippingPenaltyCGST, "cbShippingPenaltyCGST", 813, 336, 174, 27);
            SetupLabel(this.label22, "label22", "CGST:", 757, 341, 50, 56);
            SetupComboBox(this.cbShippingPenaltySGST, "cbShippingPenaltySGST", 560, 336, 174, 26);
            SetupLabel(this.label23, "label23", "SGST:", 504, 341, 50, 54);
            SetupComboBox(this.cbShippingPenalty, "cbShippingPenalty", 141, 336, 346, 25);
            SetupLabel(this.label24, "label24", "Shipping Penalty:", 8, 341, 118, 52);

            // Pick and pack fee row
            SetupComboBox(this.cbPickAndPackFeeIGST, "cbPickAndPackFeeIGST", 1065, 382, 174, 32);
            SetupLabel(this.label25, "label25", "IGST:", 1009, 387, 44, 66);
            SetupComboBox(this.cbPickAndPackFeeCGST, "cbPickAndPackFeeCGST", 813, 382, 174, 31);
            SetupLabel(this.label26, "label26", "CGST:", 757, 387, 50, 64);
            SetupComboBox(this.cbPickAndPackFeeSGST, "cbPickAndPackFeeSGST", 560, 382, 174, 30);
            SetupLabel(this.label27, "label27", "SGST:", 504, 387, 50, 62);
            SetupComboBox(this.cbPickAndPackFee, "cbPickAndPackFee", 141, 382, 346, 29);
            SetupLabel(this.label28, "label28", "Pick && Pack Fee:", 8, 387, 114, 60);
            // 
            // btnLoad
            // 
            this.btnLoad.AccessibleName = "Button";
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoad.Location = new System.Drawing.Point(1091, 466);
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
            this.btnLoad.TabIndex = 37;
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1168, 466);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 30);
            this.btnClose.Style.BackColor = System.Drawing.Color.White;
            this.btnClose.TabIndex = 38;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSelectJioFeesFile
            // 
            this.btnSelectJioFeesFile.Location = new System.Drawing.Point(1211, 24);
            this.btnSelectJioFeesFile.Name = "btnSelectJioFeesFile";
            this.btnSelectJioFeesFile.Size = new System.Drawing.Size(28, 23);
            this.btnSelectJioFeesFile.TabIndex = 2;
            this.btnSelectJioFeesFile.Text = "...";
            this.btnSelectJioFeesFile.UseVisualStyleBackColor = true;
            this.btnSelectJioFeesFile.Click += new System.EventHandler(this.btnSelectJioFeesFile_Click);
            // 
            // txtJioFeesFile
            // 
            this.txtJioFeesFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtJioFeesFile.Location = new System.Drawing.Point(141, 24);
            this.txtJioFeesFile.Name = "txtJioFeesFile";
            this.txtJioFeesFile.Size = new System.Drawing.Size(1064, 23);
            this.txtJioFeesFile.TabIndex = 1;

            SetupLabel(this.label29, "label29", "File Path:", 8, 24, 67, 72);

            // Reverse shipping fee row
            SetupComboBox(this.cbReverseShippingFeeIGST, "cbReverseShippingFeeIGST", 1065, 427, 174, 36);
            SetupLabel(this.label30, "label30", "IGST:", 1009, 432, 44, 80);
            SetupComboBox(this.cbReverseShippingFeeCGST, "cbReverseShippingFeeCGST", 813, 427, 174, 35);
            SetupLabel(this.label31, "label31", "CGST:", 757, 432, 50, 79);
            SetupComboBox(this.cbReverseShippingFeeSGST, "cbReverseShippingFeeSGST", 560, 427, 174, 34);
            SetupLabel(this.label32, "label32", "SGST:", 504, 432, 50, 78);
            SetupComboBox(this.cbReverseShippingFee, "cbReverseShippingFee", 141, 427, 346, 33);
            SetupLabel(this.label33, "label33", "Reverse Shipping :", 8, 432, 128, 77);
            // 
            // JioFeesProcessingQuestionnaireForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(1256, 508);
            this.Controls.Add(this.cbReverseShippingFeeIGST);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.cbReverseShippingFeeCGST);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.cbReverseShippingFeeSGST);
            this.Controls.Add(this.label32);
            this.Controls.Add(this.cbReverseShippingFee);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.btnSelectJioFeesFile);
            this.Controls.Add(this.txtJioFeesFile);
            this.Controls.Add(this.label29);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.cbPickAndPackFeeIGST);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.cbPickAndPackFeeCGST);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.cbPickAndPackFeeSGST);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.cbPickAndPackFee);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.cbShippingPenaltyIGST);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.cbShippingPenaltyCGST);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.cbShippingPenaltySGST);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.cbShippingPenalty);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.cbCancellationFeeIGST);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.cbCancellationFeeCGST);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.cbCancellationFeeSGST);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.cbCancellationFee);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.cbShippingFeeIGST);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cbShippingFeeCGST);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.cbShippingFeeSGST);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.cbShippingFee);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.cbCollectionFeeIGST);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cbCollectionFeeCGST);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cbCollectionFeeSGST);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.cbCollectionFee);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cbFixedFeeIGST);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbFixedFeeCGST);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cbFixedFeeSGST);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbFixedFee);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbSellerCommissionIGST);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbSellerCommissionCGST);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbSellerCommissionSGST);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbSellerCommission);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelCommonCustomer);
            this.Controls.Add(this.lblTaxType);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "JioFeesProcessingQuestionnaireForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Jio Fees Processing Questionnaire Form";
            this.Load += new System.EventHandler(this.JioFeesProcessingQuestionnaireForm_Load);
            this.panelCommonCustomer.ResumeLayout(false);
            this.panelCommonCustomer.PerformLayout();
            foreach (Syncfusion.WinForms.ListView.SfComboBox comboBox in comboBoxes)
            {
                ((System.ComponentModel.ISupportInitialize)(comboBox)).EndInit();
            }
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panelCommonCustomer;
        private System.Windows.Forms.RadioButton rbYesIntegratedTax;
        private System.Windows.Forms.RadioButton rbNoIntegratedTax;
        private System.Windows.Forms.Label lblTaxType;
        private System.Windows.Forms.Label label1;
        private Syncfusion.WinForms.ListView.SfComboBox cbSellerCommission;
        private Syncfusion.WinForms.ListView.SfComboBox cbSellerCommissionSGST;
        private System.Windows.Forms.Label label2;
        private Syncfusion.WinForms.ListView.SfComboBox cbSellerCommissionCGST;
        private System.Windows.Forms.Label label3;
        private Syncfusion.WinForms.ListView.SfComboBox cbSellerCommissionIGST;
        private System.Windows.Forms.Label label4;
        private Syncfusion.WinForms.ListView.SfComboBox cbFixedFeeIGST;
        private System.Windows.Forms.Label label5;
        private Syncfusion.WinForms.ListView.SfComboBox cbFixedFeeCGST;
        private System.Windows.Forms.Label label6;
        private Syncfusion.WinForms.ListView.SfComboBox cbFixedFeeSGST;
        private System.Windows.Forms.Label label7;
        private Syncfusion.WinForms.ListView.SfComboBox cbFixedFee;
        private System.Windows.Forms.Label label8;
        private Syncfusion.WinForms.ListView.SfComboBox cbCollectionFeeIGST;
        private System.Windows.Forms.Label label9;
        private Syncfusion.WinForms.ListView.SfComboBox cbCollectionFeeCGST;
        private System.Windows.Forms.Label label10;
        private Syncfusion.WinForms.ListView.SfComboBox cbCollectionFeeSGST;
        private System.Windows.Forms.Label label11;
        private Syncfusion.WinForms.ListView.SfComboBox cbCollectionFee;
        private System.Windows.Forms.Label label12;
        private Syncfusion.WinForms.ListView.SfComboBox cbShippingFeeIGST;
        private System.Windows.Forms.Label label13;
        private Syncfusion.WinForms.ListView.SfComboBox cbShippingFeeCGST;
        private System.Windows.Forms.Label label14;
        private Syncfusion.WinForms.ListView.SfComboBox cbShippingFeeSGST;
        private System.Windows.Forms.Label label15;
        private Syncfusion.WinForms.ListView.SfComboBox cbShippingFee;
        private System.Windows.Forms.Label label16;
        private Syncfusion.WinForms.ListView.SfComboBox cbCancellationFeeIGST;
        private System.Windows.Forms.Label label17;
        private Syncfusion.WinForms.ListView.SfComboBox cbCancellationFeeCGST;
        private System.Windows.Forms.Label label18;
        private Syncfusion.WinForms.ListView.SfComboBox cbCancellationFeeSGST;
        private System.Windows.Forms.Label label19;
        private Syncfusion.WinForms.ListView.SfComboBox cbCancellationFee;
        private System.Windows.Forms.Label label20;
        private Syncfusion.WinForms.ListView.SfComboBox cbShippingPenaltyIGST;
        private System.Windows.Forms.Label label21;
        private Syncfusion.WinForms.ListView.SfComboBox cbShippingPenaltyCGST;
        private System.Windows.Forms.Label label22;
        private Syncfusion.WinForms.ListView.SfComboBox cbShippingPenaltySGST;
        private System.Windows.Forms.Label label23;
        private Syncfusion.WinForms.ListView.SfComboBox cbShippingPenalty;
        private System.Windows.Forms.Label label24;
        private Syncfusion.WinForms.ListView.SfComboBox cbPickAndPackFeeIGST;
        private System.Windows.Forms.Label label25;
        private Syncfusion.WinForms.ListView.SfComboBox cbPickAndPackFeeCGST;
        private System.Windows.Forms.Label label26;
        private Syncfusion.WinForms.ListView.SfComboBox cbPickAndPackFeeSGST;
        private System.Windows.Forms.Label label27;
        private Syncfusion.WinForms.ListView.SfComboBox cbPickAndPackFee;
        private System.Windows.Forms.Label label28;
        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Button btnSelectJioFeesFile;
        private System.Windows.Forms.TextBox txtJioFeesFile;
        private System.Windows.Forms.Label label29;
        private Syncfusion.WinForms.ListView.SfComboBox cbReverseShippingFeeIGST;
        private System.Windows.Forms.Label label30;
        private Syncfusion.WinForms.ListView.SfComboBox cbReverseShippingFeeCGST;
        private System.Windows.Forms.Label label31;
        private Syncfusion.WinForms.ListView.SfComboBox cbReverseShippingFeeSGST;
        private System.Windows.Forms.Label label32;
        private Syncfusion.WinForms.ListView.SfComboBox cbReverseShippingFee;
        private System.Windows.Forms.Label label33;
    }
}
