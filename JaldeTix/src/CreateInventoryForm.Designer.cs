namespace JaldeTix
{
    partial class CreateInventoryForm
    {
        private System.ComponentModel.IContainer components = null;
        private Syncfusion.WinForms.Controls.SfButton btnCreate;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private Syncfusion.WinForms.DataGrid.SfDataGrid missingInventoryGrid;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateInventoryForm));
            this.btnCreate = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.missingInventoryGrid = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            ((System.ComponentModel.ISupportInitialize)(this.missingInventoryGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCreate
            // 
            this.btnCreate.AccessibleName = "Button";
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreate.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnCreate.Location = new System.Drawing.Point(1061, 442);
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
            this.btnClose.Location = new System.Drawing.Point(1137, 442);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 34;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // missingInventoryGrid
            // 
            this.missingInventoryGrid.AccessibleName = "Table";
            this.missingInventoryGrid.AllowResizingColumns = true;
            this.missingInventoryGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.missingInventoryGrid.EditorSelectionBehavior = Syncfusion.WinForms.DataGrid.Enums.EditorSelectionBehavior.SelectAll;
            this.missingInventoryGrid.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.missingInventoryGrid.FrozenColumnCount = 3;
            this.missingInventoryGrid.Location = new System.Drawing.Point(12, 12);
            this.missingInventoryGrid.Name = "missingInventoryGrid";
            this.missingInventoryGrid.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.missingInventoryGrid.Size = new System.Drawing.Size(1196, 391);
            this.missingInventoryGrid.Style.HeaderStyle.BackColor = System.Drawing.Color.Maroon;
            this.missingInventoryGrid.Style.HeaderStyle.FilterIconColor = System.Drawing.Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.Font.Bold = true;
            this.missingInventoryGrid.Style.HeaderStyle.Font.Facename = "Arial";
            this.missingInventoryGrid.Style.HeaderStyle.Font.Size = 9F;
            this.missingInventoryGrid.Style.HeaderStyle.HoverBackColor = System.Drawing.Color.Maroon;
            this.missingInventoryGrid.Style.HeaderStyle.HoverFilterIconColor = System.Drawing.Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.HoverSortIconColor = System.Drawing.Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.HoverTextColor = System.Drawing.Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.PressedBackColor = System.Drawing.Color.Maroon;
            this.missingInventoryGrid.Style.HeaderStyle.PressedFilterIconColor = System.Drawing.Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.PressedSortIconColor = System.Drawing.Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.PressedTextColor = System.Drawing.Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.SortIconColor = System.Drawing.Color.White;
            this.missingInventoryGrid.Style.HeaderStyle.TextColor = System.Drawing.Color.White;
            this.missingInventoryGrid.Style.SelectionStyle.TextColor = System.Drawing.Color.White;
            this.missingInventoryGrid.TabIndex = 33;
            this.missingInventoryGrid.QueryCellStyle += new Syncfusion.WinForms.DataGrid.Events.QueryCellStyleEventHandler(this.missingInventoryGrid_QueryCellStyle);
            this.missingInventoryGrid.QueryRowStyle += new Syncfusion.WinForms.DataGrid.Events.QueryRowStyleEventHandler(this.missingInventoryGrid_QueryRowStyle);
            this.missingInventoryGrid.CurrentCellValidating += new Syncfusion.WinForms.DataGrid.Events.CurrentCellValidatingEventHandler(this.missingInventoryGrid_CurrentCellValidating);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackgroundFallbackStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.VerticalGradient;
            this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Office2016White;
            this.progressBar.BackMultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Red};
            this.progressBar.BackSegments = false;
            this.progressBar.BackTubeStartColor = System.Drawing.Color.White;
            this.progressBar.BorderColor = System.Drawing.Color.LightGray;
            this.progressBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressBar.CustomText = "";
            this.progressBar.CustomWaitingRender = false;
            this.progressBar.FontColor = System.Drawing.Color.Blue;
            this.progressBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.progressBar.ForegroundImage = null;
            this.progressBar.ForeSegments = false;
            this.progressBar.Location = new System.Drawing.Point(12, 414);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016White;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1196, 22);
            this.progressBar.TabIndex = 104;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // CreateInventoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightYellow;
            this.ClientSize = new System.Drawing.Size(1231, 487);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.missingInventoryGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreateInventoryForm";
            this.Text = "Create Inventory";
            this.Load += new System.EventHandler(this.CreateInventoryForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.missingInventoryGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
