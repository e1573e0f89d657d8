using System.Windows.Forms;

namespace JaldeTix.ECommerce.Shopify
{
    partial class ShopifyToTallyForm
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private Syncfusion.WinForms.Controls.SfButton btnShopifyB2CSalesReturnToTally;
        private Syncfusion.WinForms.Controls.SfButton btnShopifyB2CSalesToTally;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShopifyToTallyForm));
            this.btnShopifyB2CSalesReturnToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.btnShopifyB2CSalesToTally = new Syncfusion.WinForms.Controls.SfButton();
            this.SuspendLayout();
            // 
            // btnShopifyB2CSalesReturnToTally
            // 
            this.btnShopifyB2CSalesReturnToTally.AccessibleName = "Button";
            this.btnShopifyB2CSalesReturnToTally.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnShopifyB2CSalesReturnToTally.CausesValidation = false;
            this.btnShopifyB2CSalesReturnToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnShopifyB2CSalesReturnToTally.ForeColor = System.Drawing.Color.Black;
            this.btnShopifyB2CSalesReturnToTally.Location = new System.Drawing.Point(321, 1);
            this.btnShopifyB2CSalesReturnToTally.Name = "btnShopifyB2CSalesReturnToTally";
            this.btnShopifyB2CSalesReturnToTally.Size = new System.Drawing.Size(320, 56);
            this.btnShopifyB2CSalesReturnToTally.Style.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnShopifyB2CSalesReturnToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnShopifyB2CSalesReturnToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnShopifyB2CSalesReturnToTally.Style.FocusedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnShopifyB2CSalesReturnToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnShopifyB2CSalesReturnToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnShopifyB2CSalesReturnToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnShopifyB2CSalesReturnToTally.Style.PressedBackColor = System.Drawing.Color.BlanchedAlmond;
            this.btnShopifyB2CSalesReturnToTally.TabIndex = 36;
            this.btnShopifyB2CSalesReturnToTally.Text = "Shopify (B2C) To Sales Return";
            this.btnShopifyB2CSalesReturnToTally.UseVisualStyleBackColor = false;
            this.btnShopifyB2CSalesReturnToTally.Click += new System.EventHandler(this.btnShopifyB2CSalesReturnToTally_Click);
            // 
            // btnShopifyB2CSalesToTally
            // 
            this.btnShopifyB2CSalesToTally.AccessibleName = "Button";
            this.btnShopifyB2CSalesToTally.BackColor = System.Drawing.Color.Linen;
            this.btnShopifyB2CSalesToTally.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnShopifyB2CSalesToTally.ForeColor = System.Drawing.Color.Black;
            this.btnShopifyB2CSalesToTally.Location = new System.Drawing.Point(0, 1);
            this.btnShopifyB2CSalesToTally.Name = "btnShopifyB2CSalesToTally";
            this.btnShopifyB2CSalesToTally.Size = new System.Drawing.Size(320, 56);
            this.btnShopifyB2CSalesToTally.Style.BackColor = System.Drawing.Color.Linen;
            this.btnShopifyB2CSalesToTally.Style.DisabledBackColor = System.Drawing.SystemColors.ControlDark;
            this.btnShopifyB2CSalesToTally.Style.DisabledForeColor = System.Drawing.Color.Black;
            this.btnShopifyB2CSalesToTally.Style.FocusedBackColor = System.Drawing.Color.Linen;
            this.btnShopifyB2CSalesToTally.Style.ForeColor = System.Drawing.Color.Black;
            this.btnShopifyB2CSalesToTally.Style.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.btnShopifyB2CSalesToTally.Style.HoverForeColor = System.Drawing.Color.Black;
            this.btnShopifyB2CSalesToTally.Style.PressedBackColor = System.Drawing.Color.Linen;
            this.btnShopifyB2CSalesToTally.TabIndex = 35;
            this.btnShopifyB2CSalesToTally.Text = "Shopify (B2C) To Sales";
            this.btnShopifyB2CSalesToTally.UseVisualStyleBackColor = false;
            this.btnShopifyB2CSalesToTally.Click += new System.EventHandler(this.btnShopifyB2CSalesToTally_Click);
            // 
            // ShopifyToTallyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Ivory;
            this.ClientSize = new System.Drawing.Size(643, 59);
            this.Controls.Add(this.btnShopifyB2CSalesReturnToTally);
            this.Controls.Add(this.btnShopifyB2CSalesToTally);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ShopifyToTallyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Shopify To Tally Form";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
