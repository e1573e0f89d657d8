using System.ComponentModel;

namespace JaldeTix.ECommerce.Navision
{
    partial class NavisionToTallyForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavisionToTallyForm));
            this.btnNavisionDeliveryChallanPurchaseToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnNavisionSalesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnNavisionPurchaseToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnNavisionDeliveryChallanPurchaseToTally
            // 
            this.btnNavisionDeliveryChallanPurchaseToTally.AccessibleName = "Button";
            this.btnNavisionDeliveryChallanPurchaseToTally.BackColor = System.Drawing.Color.Wheat;
            this.btnNavisionDeliveryChallanPurchaseToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnNavisionDeliveryChallanPurchaseToTally.ForeColor = System.Drawing.Color.Black;
            this.btnNavisionDeliveryChallanPurchaseToTally.Location = new System.Drawing.Point(0, 1);
            this.btnNavisionDeliveryChallanPurchaseToTally.Name = "btnNavisionDeliveryChallanPurchaseToTally";
            this.btnNavisionDeliveryChallanPurchaseToTally.Size = new System.Drawing.Size(320, 56);
            this.btnNavisionDeliveryChallanPurchaseToTally.Style.BackColor = System.Drawing.Color.Wheat;
            this.btnNavisionDeliveryChallanPurchaseToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnNavisionDeliveryChallanPurchaseToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnNavisionDeliveryChallanPurchaseToTally.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnNavisionDeliveryChallanPurchaseToTally.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnNavisionDeliveryChallanPurchaseToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnNavisionDeliveryChallanPurchaseToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnNavisionDeliveryChallanPurchaseToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnNavisionDeliveryChallanPurchaseToTally.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnNavisionDeliveryChallanPurchaseToTally.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnNavisionDeliveryChallanPurchaseToTally.TabIndex = 28;
            this.btnNavisionDeliveryChallanPurchaseToTally.Text = "Navision (Delivery Challan) To Purchase";
            this.btnNavisionDeliveryChallanPurchaseToTally.UseVisualStyleBackColor = false;
            this.btnNavisionDeliveryChallanPurchaseToTally.Click += new System.EventHandler(this.btnNavisionDeliveryChallanPurchaseToTally_Click);
            // 
            // btnNavisionSalesToTally
            // 
            this.btnNavisionSalesToTally.AccessibleName = "Button";
            this.btnNavisionSalesToTally.BackColor = System.Drawing.Color.Linen;
            this.btnNavisionSalesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnNavisionSalesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnNavisionSalesToTally.Location = new System.Drawing.Point(642, 1);
            this.btnNavisionSalesToTally.Name = "btnNavisionSalesToTally";
            this.btnNavisionSalesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnNavisionSalesToTally.Style.BackColor = System.Drawing.Color.Linen;
            this.btnNavisionSalesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnNavisionSalesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnNavisionSalesToTally.Style.FocusedBackColor = System.Drawing.Color.Linen;
            this.btnNavisionSalesToTally.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnNavisionSalesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnNavisionSalesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnNavisionSalesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnNavisionSalesToTally.Style.PressedBackColor = System.Drawing.Color.Linen;
            this.btnNavisionSalesToTally.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnNavisionSalesToTally.TabIndex = 27;
            this.btnNavisionSalesToTally.Text = "Navision To Sales";
            this.btnNavisionSalesToTally.UseVisualStyleBackColor = false;
            this.btnNavisionSalesToTally.Click += new System.EventHandler(this.btnNavisionSalesToTally_Click);
            // 
            // btnNavisionPurchaseToTally
            // 
            this.btnNavisionPurchaseToTally.AccessibleName = "Button";
            this.btnNavisionPurchaseToTally.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnNavisionPurchaseToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnNavisionPurchaseToTally.ForeColor = System.Drawing.Color.Black;
            this.btnNavisionPurchaseToTally.Location = new System.Drawing.Point(321, 1);
            this.btnNavisionPurchaseToTally.Name = "btnNavisionPurchaseToTally";
            this.btnNavisionPurchaseToTally.Size = new System.Drawing.Size(320, 56);
            this.btnNavisionPurchaseToTally.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnNavisionPurchaseToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnNavisionPurchaseToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnNavisionPurchaseToTally.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnNavisionPurchaseToTally.Style.FocusedForeColor = System.Drawing.Color.Black;
            this.btnNavisionPurchaseToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnNavisionPurchaseToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnNavisionPurchaseToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnNavisionPurchaseToTally.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnNavisionPurchaseToTally.Style.PressedForeColor = System.Drawing.Color.Black;
            this.btnNavisionPurchaseToTally.TabIndex = 26;
            this.btnNavisionPurchaseToTally.Text = "Navision To Purchase";
            this.btnNavisionPurchaseToTally.UseVisualStyleBackColor = false;
            this.btnNavisionPurchaseToTally.Click += new System.EventHandler(this.btnNavisionPurchaseToTally_Click);
            // 
            // NavisionToTallyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightYellow;
            this.ClientSize = new System.Drawing.Size(965, 59);
            this.Controls.Add(this.btnNavisionDeliveryChallanPurchaseToTally);
            this.Controls.Add(this.btnNavisionSalesToTally);
            this.Controls.Add(this.btnNavisionPurchaseToTally);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NavisionToTallyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NavisionToTallyForm";
            this.ResumeLayout(false);
        }

        #endregion
        private Syncfusion.WinForms.Controls.SfButton btnNavisionDeliveryChallanPurchaseToTally;
        private Syncfusion.WinForms.Controls.SfButton btnNavisionSalesToTally;
        private Syncfusion.WinForms.Controls.SfButton btnNavisionPurchaseToTally;
    }
}
