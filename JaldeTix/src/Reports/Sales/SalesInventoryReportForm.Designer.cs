namespace JaldeTix.Reports.Sales
{
    partial class SalesInventoryReportForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SalesInventoryReportForm));
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpToDate = new System.Windows.Forms.DateTimePicker();
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            this.salesInventoryUnitChart = new Syncfusion.Windows.Forms.Chart.ChartControl();
            this.label3 = new System.Windows.Forms.Label();
            this.txtInventoryCount = new Syncfusion.WinForms.Input.SfNumericTextBox();
            this.salesInventoryAmountChart = new Syncfusion.Windows.Forms.Chart.ChartControl();
            this.panelSearchCriteria = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblTotalUnitsSold = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblTotalSalesAmount = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelSalesReport = new System.Windows.Forms.Panel();
            this.salesAmountByYearChartControl = new Syncfusion.Windows.Forms.Chart.ChartControl();
            this.salesInventoryAmountByTenorChart = new Syncfusion.Windows.Forms.Chart.ChartControl();
            this.topCustomerAmountChart = new Syncfusion.Windows.Forms.Chart.ChartControl();
            this.panelSearchCriteria.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelSalesReport.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.dtpFromDate.Location = new System.Drawing.Point(100, 8);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(162, 23);
            this.dtpFromDate.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(12, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 17);
            this.label2.TabIndex = 59;
            this.label2.Text = "From Date :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(269, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 17);
            this.label1.TabIndex = 61;
            this.label1.Text = "To Date :";
            // 
            // dtpToDate
            // 
            this.dtpToDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.dtpToDate.Location = new System.Drawing.Point(342, 8);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(162, 23);
            this.dtpToDate.TabIndex = 60;
            // 
            // btnLoad
            // 
            this.btnLoad.AccessibleName = "Button";
            this.btnLoad.BackColor = System.Drawing.Color.LightBlue;
            this.btnLoad.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoad.Location = new System.Drawing.Point(704, 8);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(71, 23);
            this.btnLoad.Style.BackColor = System.Drawing.Color.LightBlue;
            this.btnLoad.Style.DisabledBackColor = System.Drawing.Color.LightBlue;
            this.btnLoad.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.FocusedBackColor = System.Drawing.Color.LightBlue;
            this.btnLoad.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.HoverBackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.PressedBackColor = System.Drawing.Color.LightBlue;
            this.btnLoad.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnLoad.TabIndex = 62;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = false;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // salesInventoryUnitChart
            // 
            this.salesInventoryUnitChart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.salesInventoryUnitChart.BackInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.GhostWhite);
            this.salesInventoryUnitChart.ChartArea.CursorLocation = new System.Drawing.Point(0, 0);
            this.salesInventoryUnitChart.ChartArea.CursorReDraw = false;
            this.salesInventoryUnitChart.DisplayChartContextMenu = false;
            this.salesInventoryUnitChart.DisplaySeriesContextMenu = false;
            this.salesInventoryUnitChart.EnableMouseRotation = true;
            this.salesInventoryUnitChart.EnableXZooming = true;
            this.salesInventoryUnitChart.IsWindowLess = false;
            this.salesInventoryUnitChart.Legend.Location = new System.Drawing.Point(58, 75);
            this.salesInventoryUnitChart.Legend.Orientation = Syncfusion.Windows.Forms.Chart.ChartOrientation.Horizontal;
            this.salesInventoryUnitChart.Legend.Position = Syncfusion.Windows.Forms.Chart.ChartDock.Top;
            this.salesInventoryUnitChart.Legend.Visible = false;
            this.salesInventoryUnitChart.Localize = null;
            this.salesInventoryUnitChart.Location = new System.Drawing.Point(231, 0);
            this.salesInventoryUnitChart.Name = "salesInventoryUnitChart";
            this.salesInventoryUnitChart.PrimaryXAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.salesInventoryUnitChart.PrimaryXAxis.Margin = true;
            this.salesInventoryUnitChart.PrimaryYAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.salesInventoryUnitChart.PrimaryYAxis.Margin = true;
            this.salesInventoryUnitChart.ShowToolTips = true;
            this.salesInventoryUnitChart.Size = new System.Drawing.Size(500, 335);
            this.salesInventoryUnitChart.TabIndex = 63;
            this.salesInventoryUnitChart.Text = "Inventory Units Sales Report";
            this.salesInventoryUnitChart.Title.Name = "Default";
            this.salesInventoryUnitChart.Titles.Add(this.salesInventoryUnitChart.Title);
            this.salesInventoryUnitChart.VisualTheme = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(510, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 17);
            this.label3.TabIndex = 64;
            this.label3.Text = "Inventory #";
            // 
            // txtInventoryCount
            // 
            this.txtInventoryCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtInventoryCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInventoryCount.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtInventoryCount.HideTrailingZeros = true;
            this.txtInventoryCount.Location = new System.Drawing.Point(594, 8);
            this.txtInventoryCount.MaxLength = 5;
            this.txtInventoryCount.MaxValue = 10000D;
            this.txtInventoryCount.MinValue = 0D;
            this.txtInventoryCount.Name = "txtInventoryCount";
            this.txtInventoryCount.Size = new System.Drawing.Size(90, 23);
            this.txtInventoryCount.TabIndex = 65;
            this.txtInventoryCount.Text = "10";
            this.txtInventoryCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtInventoryCount.Value = 10D;
            this.txtInventoryCount.WatermarkText = "ODBC Port";
            // 
            // salesInventoryAmountChart
            // 
            this.salesInventoryAmountChart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.salesInventoryAmountChart.BackInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.GhostWhite);
            this.salesInventoryAmountChart.ChartArea.CursorLocation = new System.Drawing.Point(0, 0);
            this.salesInventoryAmountChart.ChartArea.CursorReDraw = false;
            this.salesInventoryAmountChart.DisplayChartContextMenu = false;
            this.salesInventoryAmountChart.DisplaySeriesContextMenu = false;
            this.salesInventoryAmountChart.EnableMouseRotation = true;
            this.salesInventoryAmountChart.EnableXZooming = true;
            this.salesInventoryAmountChart.IsWindowLess = false;
            this.salesInventoryAmountChart.Legend.Location = new System.Drawing.Point(58, 75);
            this.salesInventoryAmountChart.Legend.Orientation = Syncfusion.Windows.Forms.Chart.ChartOrientation.Horizontal;
            this.salesInventoryAmountChart.Legend.Position = Syncfusion.Windows.Forms.Chart.ChartDock.Top;
            this.salesInventoryAmountChart.Legend.Visible = false;
            this.salesInventoryAmountChart.Localize = null;
            this.salesInventoryAmountChart.Location = new System.Drawing.Point(725, 0);
            this.salesInventoryAmountChart.Name = "salesInventoryAmountChart";
            this.salesInventoryAmountChart.PrimaryXAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.salesInventoryAmountChart.PrimaryXAxis.Margin = true;
            this.salesInventoryAmountChart.PrimaryYAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.salesInventoryAmountChart.PrimaryYAxis.Margin = true;
            this.salesInventoryAmountChart.ShowToolTips = true;
            this.salesInventoryAmountChart.Size = new System.Drawing.Size(500, 335);
            this.salesInventoryAmountChart.TabIndex = 66;
            this.salesInventoryAmountChart.Text = "Inventory Amount Sales Report";
            this.salesInventoryAmountChart.Title.Name = "Default";
            this.salesInventoryAmountChart.Titles.Add(this.salesInventoryAmountChart.Title);
            this.salesInventoryAmountChart.VisualTheme = "";
            // 
            // panelSearchCriteria
            // 
            this.panelSearchCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSearchCriteria.BackColor = System.Drawing.Color.DarkSlateBlue;
            this.panelSearchCriteria.Controls.Add(this.dtpFromDate);
            this.panelSearchCriteria.Controls.Add(this.label2);
            this.panelSearchCriteria.Controls.Add(this.txtInventoryCount);
            this.panelSearchCriteria.Controls.Add(this.dtpToDate);
            this.panelSearchCriteria.Controls.Add(this.label3);
            this.panelSearchCriteria.Controls.Add(this.label1);
            this.panelSearchCriteria.Controls.Add(this.btnLoad);
            this.panelSearchCriteria.Location = new System.Drawing.Point(-1, 0);
            this.panelSearchCriteria.Name = "panelSearchCriteria";
            this.panelSearchCriteria.Size = new System.Drawing.Size(1256, 39);
            this.panelSearchCriteria.TabIndex = 67;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(225, 416);
            this.panel1.TabIndex = 68;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.lblTotalUnitsSold);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Location = new System.Drawing.Point(6, 154);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(219, 145);
            this.panel3.TabIndex = 69;
            // 
            // lblTotalUnitsSold
            // 
            this.lblTotalUnitsSold.BackColor = System.Drawing.Color.White;
            this.lblTotalUnitsSold.Font = new System.Drawing.Font("Microsoft Sans Serif", 50F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalUnitsSold.Location = new System.Drawing.Point(-6, 27);
            this.lblTotalUnitsSold.Name = "lblTotalUnitsSold";
            this.lblTotalUnitsSold.Size = new System.Drawing.Size(225, 114);
            this.lblTotalUnitsSold.TabIndex = 1;
            this.lblTotalUnitsSold.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(-3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(225, 24);
            this.label6.TabIndex = 0;
            this.label6.Text = "Total Units Sold";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.lblTotalSalesAmount);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Location = new System.Drawing.Point(6, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(219, 145);
            this.panel2.TabIndex = 0;
            // 
            // lblTotalSalesAmount
            // 
            this.lblTotalSalesAmount.BackColor = System.Drawing.Color.White;
            this.lblTotalSalesAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 50F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalSalesAmount.Location = new System.Drawing.Point(-6, 27);
            this.lblTotalSalesAmount.Name = "lblTotalSalesAmount";
            this.lblTotalSalesAmount.Size = new System.Drawing.Size(225, 114);
            this.lblTotalSalesAmount.TabIndex = 1;
            this.lblTotalSalesAmount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(-3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(225, 24);
            this.label4.TabIndex = 0;
            this.label4.Text = "Total Sales Amount";
            // 
            // panelSalesReport
            // 
            this.panelSalesReport.AutoScroll = true;
            this.panelSalesReport.Controls.Add(this.salesAmountByYearChartControl);
            this.panelSalesReport.Controls.Add(this.salesInventoryAmountByTenorChart);
            this.panelSalesReport.Controls.Add(this.topCustomerAmountChart);
            this.panelSalesReport.Controls.Add(this.salesInventoryAmountChart);
            this.panelSalesReport.Controls.Add(this.panel1);
            this.panelSalesReport.Controls.Add(this.salesInventoryUnitChart);
            this.panelSalesReport.Location = new System.Drawing.Point(-1, 41);
            this.panelSalesReport.Name = "panelSalesReport";
            this.panelSalesReport.Size = new System.Drawing.Size(1256, 1496);
            this.panelSalesReport.TabIndex = 69;
            // 
            // salesAmountByYearChartControl
            // 
            this.salesAmountByYearChartControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.salesAmountByYearChartControl.BackInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.GhostWhite);
            this.salesAmountByYearChartControl.ChartArea.CursorLocation = new System.Drawing.Point(0, 0);
            this.salesAmountByYearChartControl.ChartArea.CursorReDraw = false;
            this.salesAmountByYearChartControl.DisplayChartContextMenu = false;
            this.salesAmountByYearChartControl.DisplaySeriesContextMenu = false;
            this.salesAmountByYearChartControl.EnableMouseRotation = true;
            this.salesAmountByYearChartControl.EnableXZooming = true;
            this.salesAmountByYearChartControl.IsWindowLess = false;
            this.salesAmountByYearChartControl.Legend.Location = new System.Drawing.Point(58, 75);
            this.salesAmountByYearChartControl.Legend.Orientation = Syncfusion.Windows.Forms.Chart.ChartOrientation.Horizontal;
            this.salesAmountByYearChartControl.Legend.Position = Syncfusion.Windows.Forms.Chart.ChartDock.Top;
            this.salesAmountByYearChartControl.Legend.Visible = false;
            this.salesAmountByYearChartControl.Localize = null;
            this.salesAmountByYearChartControl.Location = new System.Drawing.Point(231, 1130);
            this.salesAmountByYearChartControl.Name = "salesAmountByYearChartControl";
            this.salesAmountByYearChartControl.PrimaryXAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.salesAmountByYearChartControl.PrimaryXAxis.Margin = true;
            this.salesAmountByYearChartControl.PrimaryYAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.salesAmountByYearChartControl.PrimaryYAxis.Margin = true;
            this.salesAmountByYearChartControl.ShowToolTips = true;
            this.salesAmountByYearChartControl.Size = new System.Drawing.Size(976, 335);
            this.salesAmountByYearChartControl.TabIndex = 71;
            this.salesAmountByYearChartControl.Text = "Sales Amount (By Year) Report";
            this.salesAmountByYearChartControl.Title.Name = "Default";
            this.salesAmountByYearChartControl.Titles.Add(this.salesAmountByYearChartControl.Title);
            this.salesAmountByYearChartControl.VisualTheme = "";
            this.salesAmountByYearChartControl.ChartFormatAxisLabel += new Syncfusion.Windows.Forms.Chart.ChartFormatAxisLabelEventHandler(this.salesAmountByYearChartControl_ChartFormatAxisLabel);
            // 
            // salesInventoryAmountByTenorChart
            // 
            this.salesInventoryAmountByTenorChart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.salesInventoryAmountByTenorChart.BackInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.GhostWhite);
            this.salesInventoryAmountByTenorChart.ChartArea.CursorLocation = new System.Drawing.Point(0, 0);
            this.salesInventoryAmountByTenorChart.ChartArea.CursorReDraw = false;
            this.salesInventoryAmountByTenorChart.DisplayChartContextMenu = false;
            this.salesInventoryAmountByTenorChart.DisplaySeriesContextMenu = false;
            this.salesInventoryAmountByTenorChart.EnableMouseRotation = true;
            this.salesInventoryAmountByTenorChart.EnableXZooming = true;
            this.salesInventoryAmountByTenorChart.IsWindowLess = false;
            this.salesInventoryAmountByTenorChart.Legend.Location = new System.Drawing.Point(58, 75);
            this.salesInventoryAmountByTenorChart.Legend.Orientation = Syncfusion.Windows.Forms.Chart.ChartOrientation.Horizontal;
            this.salesInventoryAmountByTenorChart.Legend.Position = Syncfusion.Windows.Forms.Chart.ChartDock.Top;
            this.salesInventoryAmountByTenorChart.Legend.Visible = false;
            this.salesInventoryAmountByTenorChart.Localize = null;
            this.salesInventoryAmountByTenorChart.Location = new System.Drawing.Point(231, 771);
            this.salesInventoryAmountByTenorChart.Name = "salesInventoryAmountByTenorChart";
            this.salesInventoryAmountByTenorChart.PrimaryXAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.salesInventoryAmountByTenorChart.PrimaryXAxis.Margin = true;
            this.salesInventoryAmountByTenorChart.PrimaryYAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.salesInventoryAmountByTenorChart.PrimaryYAxis.Margin = true;
            this.salesInventoryAmountByTenorChart.ShowToolTips = true;
            this.salesInventoryAmountByTenorChart.Size = new System.Drawing.Size(976, 335);
            this.salesInventoryAmountByTenorChart.TabIndex = 70;
            this.salesInventoryAmountByTenorChart.Text = "Sales Amount (Month - Year) Report";
            this.salesInventoryAmountByTenorChart.Title.Name = "Default";
            this.salesInventoryAmountByTenorChart.Titles.Add(this.salesInventoryAmountByTenorChart.Title);
            this.salesInventoryAmountByTenorChart.VisualTheme = "";
            // 
            // topCustomerAmountChart
            // 
            this.topCustomerAmountChart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.topCustomerAmountChart.BackInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.GhostWhite);
            this.topCustomerAmountChart.ChartArea.CursorLocation = new System.Drawing.Point(0, 0);
            this.topCustomerAmountChart.ChartArea.CursorReDraw = false;
            this.topCustomerAmountChart.DisplayChartContextMenu = false;
            this.topCustomerAmountChart.DisplaySeriesContextMenu = false;
            this.topCustomerAmountChart.EnableMouseRotation = true;
            this.topCustomerAmountChart.EnableXZooming = true;
            this.topCustomerAmountChart.IsWindowLess = false;
            this.topCustomerAmountChart.Legend.Location = new System.Drawing.Point(58, 75);
            this.topCustomerAmountChart.Legend.Orientation = Syncfusion.Windows.Forms.Chart.ChartOrientation.Horizontal;
            this.topCustomerAmountChart.Legend.Position = Syncfusion.Windows.Forms.Chart.ChartDock.Top;
            this.topCustomerAmountChart.Legend.Visible = false;
            this.topCustomerAmountChart.Localize = null;
            this.topCustomerAmountChart.Location = new System.Drawing.Point(231, 330);
            this.topCustomerAmountChart.Name = "topCustomerAmountChart";
            this.topCustomerAmountChart.PrimaryXAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.topCustomerAmountChart.PrimaryXAxis.Margin = true;
            this.topCustomerAmountChart.PrimaryYAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.topCustomerAmountChart.PrimaryYAxis.Margin = true;
            this.topCustomerAmountChart.ShowToolTips = true;
            this.topCustomerAmountChart.Size = new System.Drawing.Size(976, 409);
            this.topCustomerAmountChart.TabIndex = 69;
            this.topCustomerAmountChart.Text = "Top Customers Report";
            this.topCustomerAmountChart.Title.Name = "Default";
            this.topCustomerAmountChart.Titles.Add(this.topCustomerAmountChart.Title);
            this.topCustomerAmountChart.VisualTheme = "";
            // 
            // SalesInventoryReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.GhostWhite;
            this.ClientSize = new System.Drawing.Size(1255, 749);
            this.Controls.Add(this.panelSalesReport);
            this.Controls.Add(this.panelSearchCriteria);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SalesInventoryReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sales Inventory Report Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SalesInventoryReportForm_Load);
            this.panelSearchCriteria.ResumeLayout(false);
            this.panelSearchCriteria.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelSalesReport.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DateTimePicker dtpFromDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtpToDate;
        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.Windows.Forms.Chart.ChartControl salesInventoryUnitChart;
        private System.Windows.Forms.Label label3;
        private Syncfusion.WinForms.Input.SfNumericTextBox txtInventoryCount;
        private Syncfusion.Windows.Forms.Chart.ChartControl salesInventoryAmountChart;
        private System.Windows.Forms.Panel panelSearchCriteria;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblTotalSalesAmount;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panelSalesReport;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblTotalUnitsSold;
        private System.Windows.Forms.Label label6;
        private Syncfusion.Windows.Forms.Chart.ChartControl topCustomerAmountChart;
        private Syncfusion.Windows.Forms.Chart.ChartControl salesInventoryAmountByTenorChart;
        private Syncfusion.Windows.Forms.Chart.ChartControl salesAmountByYearChartControl;
    }
}
