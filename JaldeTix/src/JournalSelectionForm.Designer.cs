namespace JaldeTix
{
    partial class JournalSelectionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalSelectionForm));
            this.btnJournalByRow = new Syncfusion.WinForms.Controls.SfButton();
            this.btnJournalByColumn = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnJournalByRow
            // 
            this.btnJournalByRow.AccessibleName = "Button";
            this.btnJournalByRow.BackColor = System.Drawing.Color.Lavender;
            this.btnJournalByRow.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnJournalByRow.Location = new System.Drawing.Point(1, 0);
            this.btnJournalByRow.Name = "btnJournalByRow";
            this.btnJournalByRow.Size = new System.Drawing.Size(320, 56);
            this.btnJournalByRow.Style.BackColor = System.Drawing.Color.Lavender;
            this.btnJournalByRow.Style.DisabledBackColor = System.Drawing.Color.Lavender;
            this.btnJournalByRow.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnJournalByRow.Style.FocusedBackColor = System.Drawing.Color.Lavender;
            this.btnJournalByRow.Style.ForeColor = System.Drawing.Color.Black;
            this.btnJournalByRow.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnJournalByRow.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnJournalByRow.Style.PressedBackColor = System.Drawing.Color.Lavender;
            this.btnJournalByRow.TabIndex = 27;
            this.btnJournalByRow.Text = "Journal (By Row)";
            this.btnJournalByRow.UseVisualStyleBackColor = false;
            this.btnJournalByRow.Click += new System.EventHandler(this.btnJournalByRow_Click);
            // 
            // btnJournalByColumn
            // 
            this.btnJournalByColumn.AccessibleName = "Button";
            this.btnJournalByColumn.BackColor = System.Drawing.Color.LavenderBlush;
            this.btnJournalByColumn.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnJournalByColumn.Location = new System.Drawing.Point(323, 0);
            this.btnJournalByColumn.Name = "btnJournalByColumn";
            this.btnJournalByColumn.Size = new System.Drawing.Size(320, 56);
            this.btnJournalByColumn.Style.BackColor = System.Drawing.Color.LavenderBlush;
            this.btnJournalByColumn.Style.DisabledBackColor = System.Drawing.Color.LavenderBlush;
            this.btnJournalByColumn.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnJournalByColumn.Style.FocusedBackColor = System.Drawing.Color.LavenderBlush;
            this.btnJournalByColumn.Style.ForeColor = System.Drawing.Color.Black;
            this.btnJournalByColumn.Style.HoverBackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.btnJournalByColumn.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnJournalByColumn.Style.PressedBackColor = System.Drawing.Color.LavenderBlush;
            this.btnJournalByColumn.TabIndex = 28;
            this.btnJournalByColumn.Text = "Journal (By Column)";
            this.btnJournalByColumn.UseVisualStyleBackColor = false;
            this.btnJournalByColumn.Click += new System.EventHandler(this.btnJournalByColumn_Click);
            // 
            // JournalSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(645, 57);
            this.Controls.Add(this.btnJournalByColumn);
            this.Controls.Add(this.btnJournalByRow);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "JournalSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "JournalSelectionForm";
            this.ResumeLayout(false);

        }

        #endregion

        private Syncfusion.WinForms.Controls.SfButton btnJournalByRow;
        private Syncfusion.WinForms.Controls.SfButton btnJournalByColumn;
    }
}
