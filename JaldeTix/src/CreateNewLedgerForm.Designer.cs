namespace JaldeTix
{
    public partial class CreateNewLedgerForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateNewLedgerForm));
            this.missingLedgersGrid = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.btnCreate = new Syncfusion.WinForms.Controls.SfButton();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            ((System.ComponentModel.ISupportInitialize)(this.missingLedgersGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // missingLedgersGrid
            // 
            this.missingLedgersGrid.AccessibleName = "Table";
            this.missingLedgersGrid.AllowFiltering = true;
            this.missingLedgersGrid.AllowResizingColumns = true;
            this.missingLedgersGrid.AllowSorting = false;
            this.missingLedgersGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.missingLedgersGrid.AutoGenerateColumns = false;
            this.missingLedgersGrid.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.missingLedgersGrid.Location = new System.Drawing.Point(12, 17);
            this.missingLedgersGrid.Name = "missingLedgersGrid";
            this.missingLedgersGrid.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.missingLedgersGrid.Size = new System.Drawing.Size(1204, 399);
            this.missingLedgersGrid.Style.HeaderStyle.BackColor = System.Drawing.Color.Maroon;
            this.missingLedgersGrid.Style.HeaderStyle.FilterIconColor = System.Drawing.Color.White;
            this.missingLedgersGrid.Style.HeaderStyle.Font.Bold = true;
            this.missingLedgersGrid.Style.HeaderStyle.Font.Facename = "Arial";
            this.missingLedgersGrid.Style.HeaderStyle.Font.Size = 9F;
            this.missingLedgersGrid.Style.HeaderStyle.HoverBackColor = System.Drawing.Color.Maroon;
            this.missingLedgersGrid.Style.HeaderStyle.HoverFilterIconColor = System.Drawing.Color.White;
            this.missingLedgersGrid.Style.HeaderStyle.HoverSortIconColor = System.Drawing.Color.White;
            this.missingLedgersGrid.Style.HeaderStyle.HoverTextColor = System.Drawing.Color.White;
            this.missingLedgersGrid.Style.HeaderStyle.PressedBackColor = System.Drawing.Color.Maroon;
            this.missingLedgersGrid.Style.HeaderStyle.PressedFilterIconColor = System.Drawing.Color.White;
            this.missingLedgersGrid.Style.HeaderStyle.PressedSortIconColor = System.Drawing.Color.White;
            this.missingLedgersGrid.Style.HeaderStyle.PressedTextColor = System.Drawing.Color.White;
            this.missingLedgersGrid.Style.HeaderStyle.SortIconColor = System.Drawing.Color.White;
            this.missingLedgersGrid.Style.HeaderStyle.TextColor = System.Drawing.Color.White;
            this.missingLedgersGrid.TabIndex = 0;
            this.missingLedgersGrid.QueryCellStyle += new Syncfusion.WinForms.DataGrid.Events.QueryCellStyleEventHandler(this.missingPurchasePartyNameLedgersGrid_QueryCellStyle);
            this.missingLedgersGrid.QueryRowStyle += new Syncfusion.WinForms.DataGrid.Events.QueryRowStyleEventHandler(this.missingPurchasePartyNameLedgersGrid_QueryRowStyle);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1146, 450);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 33);
            this.btnClose.TabIndex = 31;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.AccessibleName = "Button";
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreate.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnCreate.Location = new System.Drawing.Point(1069, 450);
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
            this.btnCreate.TabIndex = 32;
            this.btnCreate.Text = "Create";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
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
            this.progressBar.Location = new System.Drawing.Point(12, 422);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016White;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1204, 22);
            this.progressBar.TabIndex = 103;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.TextAlignment = Syncfusion.Windows.Forms.Tools.TextAlignment.Center;
            this.progressBar.TextShadow = false;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemeName = "Office2016White";
            this.progressBar.Value = 100;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // CreateNewLedgerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Ivory;
            this.ClientSize = new System.Drawing.Size(1228, 487);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.missingLedgersGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreateNewLedgerForm";
            this.Text = "Create Ledger";
            this.Load += new System.EventHandler(this.CreatePurchasePartyNameLedgersForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.missingLedgersGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
