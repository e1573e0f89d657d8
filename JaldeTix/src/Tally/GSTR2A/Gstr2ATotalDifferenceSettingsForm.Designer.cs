namespace JaldeTix.Tally.GSTR2A
{
    partial class Gstr2ATotalDifferenceSettingsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Gstr2ATotalDifferenceSettingsForm));
            this.cbThresholdCriteria = new Syncfusion.WinForms.ListView.SfComboBox();
            this.sfNumericThresholdValue = new Syncfusion.WinForms.Input.SfNumericTextBox();
            this.btnApplyThreshold = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.lblThreshold = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cbThresholdCriteria)).BeginInit();
            this.SuspendLayout();
            // 
            // cbThresholdCriteria
            // 
            this.cbThresholdCriteria.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbThresholdCriteria.Location = new System.Drawing.Point(147, 12);
            this.cbThresholdCriteria.Name = "cbThresholdCriteria";
            this.cbThresholdCriteria.Size = new System.Drawing.Size(296, 30);
            this.cbThresholdCriteria.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbThresholdCriteria.TabIndex = 2;
            this.cbThresholdCriteria.SelectedIndexChanged += new System.EventHandler(this.cbThresholdCriteria_SelectedIndexChanged);
            // 
            // sfNumericThresholdValue
            // 
            this.sfNumericThresholdValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sfNumericThresholdValue.ForeColor = System.Drawing.SystemColors.WindowText;
            this.sfNumericThresholdValue.Location = new System.Drawing.Point(449, 12);
            this.sfNumericThresholdValue.Name = "sfNumericThresholdValue";
            this.sfNumericThresholdValue.Size = new System.Drawing.Size(98, 30);
            this.sfNumericThresholdValue.TabIndex = 3;
            // 
            // btnApplyThreshold
            // 
            this.btnApplyThreshold.AccessibleName = "Button";
            this.btnApplyThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyThreshold.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnApplyThreshold.Location = new System.Drawing.Point(399, 48);
            this.btnApplyThreshold.Name = "btnApplyThreshold";
            this.btnApplyThreshold.Size = new System.Drawing.Size(71, 33);
            this.btnApplyThreshold.Style.BackColor = System.Drawing.Color.Green;
            this.btnApplyThreshold.Style.DisabledBackColor = System.Drawing.Color.DarkGreen;
            this.btnApplyThreshold.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnApplyThreshold.Style.FocusedBackColor = System.Drawing.Color.DarkGreen;
            this.btnApplyThreshold.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnApplyThreshold.Style.ForeColor = System.Drawing.Color.White;
            this.btnApplyThreshold.Style.HoverBackColor = System.Drawing.Color.DarkGreen;
            this.btnApplyThreshold.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnApplyThreshold.Style.PressedBackColor = System.Drawing.Color.DarkGreen;
            this.btnApplyThreshold.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnApplyThreshold.TabIndex = 34;
            this.btnApplyThreshold.Text = "Apply";
            this.btnApplyThreshold.Click += new System.EventHandler(this.btnApplyThreshold_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(476, 48);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 33;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblThreshold
            // 
            this.lblThreshold.AutoSize = true;
            this.lblThreshold.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblThreshold.ForeColor = System.Drawing.Color.Purple;
            this.lblThreshold.Location = new System.Drawing.Point(12, 12);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Size = new System.Drawing.Size(116, 17);
            this.lblThreshold.TabIndex = 35;
            this.lblThreshold.Text = "Threshold Value:";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(131, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(10, 10);
            this.label3.TabIndex = 36;
            this.label3.Text = "*";
            // 
            // Gstr2ATotalDifferenceSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MistyRose;
            this.ClientSize = new System.Drawing.Size(553, 89);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblThreshold);
            this.Controls.Add(this.btnApplyThreshold);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.sfNumericThresholdValue);
            this.Controls.Add(this.cbThresholdCriteria);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Gstr2ATotalDifferenceSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gstr2ATotalDifferenceSettings";
            this.Load += new System.EventHandler(this.Gstr2ATotalDifferenceSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cbThresholdCriteria)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Syncfusion.WinForms.ListView.SfComboBox cbThresholdCriteria;
        private Syncfusion.WinForms.Input.SfNumericTextBox sfNumericThresholdValue;
        private Syncfusion.WinForms.Controls.SfButton btnApplyThreshold;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private System.Windows.Forms.Label lblThreshold;
        private System.Windows.Forms.Label label3;
    }
}
