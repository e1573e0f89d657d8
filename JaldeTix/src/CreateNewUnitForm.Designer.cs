namespace JaldeTix
{
    partial class CreateNewUnitForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateNewUnitForm));
            this.btnCreate = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.missingUnitsGrid = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            ((System.ComponentModel.ISupportInitialize)(this.missingUnitsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCreate
            // 
            this.btnCreate.AccessibleName = "Button";
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreate.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnCreate.Location = new System.Drawing.Point(1067, 440);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(71, 33);
            this.btnCreate.Style.BackColor = System.Drawing.Color.Green;
            this.btnCreate.Style.DisabledBackColor = System.Drawing.Color.DarkGreen;
            this.btnCreate.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnCreate.Style.FocusedBackColor = System.Drawing.Color.DarkGreen;
            this.btnCreate.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnCreate.Style.ForeColor = System.Drawing.Color.White;
            this.btnCreate.Style.HoverBackColor = System.Drawing.Color.DarkGreen;
            this.btnCreate.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnCreate.Style.PressedBackColor = System.Drawing.Color.DarkGreen;
            this.btnCreate.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnCreate.TabIndex = 35;
            this.btnCreate.Text = "Create";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1153, 440);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 34;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // missingUnitsGrid
            // 
            this.missingUnitsGrid.AccessibleName = "Table";
            this.missingUnitsGrid.AllowFiltering = true;
            this.missingUnitsGrid.AllowResizingColumns = true;
            this.missingUnitsGrid.AllowSorting = false;
            this.missingUnitsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.missingUnitsGrid.AutoGenerateColumns = false;
            this.missingUnitsGrid.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.missingUnitsGrid.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.missingUnitsGrid.Location = new System.Drawing.Point(4, 3);
            this.missingUnitsGrid.Name = "missingUnitsGrid";
            this.missingUnitsGrid.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.missingUnitsGrid.Size = new System.Drawing.Size(1220, 430);
            this.missingUnitsGrid.Style.HeaderStyle.BackColor = System.Drawing.Color.Maroon;
            this.missingUnitsGrid.Style.HeaderStyle.FilterIconColor = System.Drawing.Color.White;
            this.missingUnitsGrid.Style.HeaderStyle.Font.Bold = true;
            this.missingUnitsGrid.Style.HeaderStyle.Font.Facename = "Arial";
            this.missingUnitsGrid.Style.HeaderStyle.Font.Size = 9F;
            this.missingUnitsGrid.Style.HeaderStyle.HoverBackColor = System.Drawing.Color.Maroon;
            this.missingUnitsGrid.Style.HeaderStyle.HoverFilterIconColor = System.Drawing.Color.White;
            this.missingUnitsGrid.Style.HeaderStyle.HoverSortIconColor = System.Drawing.Color.White;
            this.missingUnitsGrid.Style.HeaderStyle.HoverTextColor = System.Drawing.Color.White;
            this.missingUnitsGrid.Style.HeaderStyle.PressedBackColor = System.Drawing.Color.Maroon;
            this.missingUnitsGrid.Style.HeaderStyle.PressedFilterIconColor = System.Drawing.Color.White;
            this.missingUnitsGrid.Style.HeaderStyle.PressedSortIconColor = System.Drawing.Color.White;
            this.missingUnitsGrid.Style.HeaderStyle.PressedTextColor = System.Drawing.Color.White;
            this.missingUnitsGrid.Style.HeaderStyle.SortIconColor = System.Drawing.Color.White;
            this.missingUnitsGrid.Style.HeaderStyle.TextColor = System.Drawing.Color.White;
            this.missingUnitsGrid.TabIndex = 33;
            this.missingUnitsGrid.QueryCellStyle += new Syncfusion.WinForms.DataGrid.Events.QueryCellStyleEventHandler(this.missingUnitsGrid_QueryCellStyle);
            this.missingUnitsGrid.QueryRowStyle += new Syncfusion.WinForms.DataGrid.Events.QueryRowStyleEventHandler(this.missingUnitsGrid_QueryRowStyle);
            // 
            // CreateNewUnitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Ivory;
            this.ClientSize = new System.Drawing.Size(1228, 485);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.missingUnitsGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreateNewUnitForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Unit";
            this.Load += new System.EventHandler(this.CreateNewUnitForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.missingUnitsGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Syncfusion.WinForms.Controls.SfButton btnCreate;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private Syncfusion.WinForms.DataGrid.SfDataGrid missingUnitsGrid;
    }
}
