namespace JaldeTix.AppSettings
{
    partial class AppSettingsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppSettingsForm));
            this.lblOdbcPort = new System.Windows.Forms.Label();
            this.textBoxTallyOdbcPortNumber = new Syncfusion.WinForms.Input.SfNumericTextBox();
            this.btnSave = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // lblOdbcPort
            // 
            this.lblOdbcPort.AutoSize = true;
            this.lblOdbcPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.lblOdbcPort.ForeColor = System.Drawing.Color.BlueViolet;
            this.lblOdbcPort.Location = new System.Drawing.Point(12, 15);
            this.lblOdbcPort.Name = "lblOdbcPort";
            this.lblOdbcPort.Size = new System.Drawing.Size(110, 18);
            this.lblOdbcPort.TabIndex = 0;
            this.lblOdbcPort.Text = "Tally ODBC Port";
            // 
            // textBoxTallyOdbcPortNumber
            // 
            this.textBoxTallyOdbcPortNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.textBoxTallyOdbcPortNumber.HideTrailingZeros = true;
            this.textBoxTallyOdbcPortNumber.Location = new System.Drawing.Point(140, 12);
            this.textBoxTallyOdbcPortNumber.MaxLength = 4;
            this.textBoxTallyOdbcPortNumber.Name = "textBoxTallyOdbcPortNumber";
            this.textBoxTallyOdbcPortNumber.Size = new System.Drawing.Size(60, 24);
            this.textBoxTallyOdbcPortNumber.TabIndex = 1;
            this.textBoxTallyOdbcPortNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxTallyOdbcPortNumber.WatermarkText = "ODBC Port";
            // 
            // btnSave
            // 
            this.btnSave.AccessibleName = "Button";
            this.btnSave.BackColor = System.Drawing.Color.Lavender;
            this.btnSave.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnSave.Location = new System.Drawing.Point(140, 50);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 32);
            this.btnSave.Style.BackColor = System.Drawing.Color.Lavender;
            this.btnSave.Style.ForeColor = System.Drawing.Color.Black;
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // AppSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 95);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.textBoxTallyOdbcPortNumber);
            this.Controls.Add(this.lblOdbcPort);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AppSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.AppSettingsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblOdbcPort;
        private Syncfusion.WinForms.Input.SfNumericTextBox textBoxTallyOdbcPortNumber;
        private Syncfusion.WinForms.Controls.SfButton btnSave;
    }
}
