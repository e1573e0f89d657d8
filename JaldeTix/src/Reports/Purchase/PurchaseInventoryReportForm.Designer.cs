namespace JaldeTix.Reports.Purchase
{
    partial class PurchaseInventoryReportForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchaseInventoryReportForm));
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpToDate = new System.Windows.Forms.DateTimePicker();
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            this.purchaseInventoryUnitChart = new Syncfusion.Windows.Forms.Chart.ChartControl();
            this.label3 = new System.Windows.Forms.Label();
            this.txtInventoryCount = new Syncfusion.WinForms.Input.SfNumericTextBox();
            this.purchaseInventoryAmountChart = new Syncfusion.Windows.Forms.Chart.ChartControl();
            this.SuspendLayout();
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.dtpFromDate.Location = new System.Drawing.Point(100, 13);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(162, 23);
            this.dtpFromDate.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(12, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 17);
            this.label2.TabIndex = 59;
            this.label2.Text = "From Date :";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(269, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 17);
            this.label1.TabIndex = 61;
            this.label1.Text = "To Date :";
            // 
            // dtpToDate
            // 
            this.dtpToDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.dtpToDate.Location = new System.Drawing.Point(342, 13);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(162, 23);
            this.dtpToDate.TabIndex = 60;
            // 
            // btnLoad
            // 
            this.btnLoad.AccessibleName = "Button";
            this.btnLoad.BackColor = System.Drawing.Color.Blue;
            this.btnLoad.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoad.Location = new System.Drawing.Point(690, 13);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(71, 23);
            this.btnLoad.Style.BackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.DisabledBackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.FocusedBackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.HoverBackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.PressedBackColor = System.Drawing.Color.Blue;
            this.btnLoad.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnLoad.TabIndex = 62;
            this.btnLoad.Text = "Load";
            this.btnLoad.UseVisualStyleBackColor = false;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // purchaseInventoryUnitChart
            // 
            this.purchaseInventoryUnitChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.purchaseInventoryUnitChart.BackInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.MistyRose);
            this.purchaseInventoryUnitChart.ChartArea.CursorLocation = new System.Drawing.Point(0, 0);
            this.purchaseInventoryUnitChart.ChartArea.CursorReDraw = false;
            this.purchaseInventoryUnitChart.DisplayChartContextMenu = false;
            this.purchaseInventoryUnitChart.DisplaySeriesContextMenu = false;
            this.purchaseInventoryUnitChart.EnableMouseRotation = true;
            this.purchaseInventoryUnitChart.EnableXZooming = true;
            this.purchaseInventoryUnitChart.IsWindowLess = false;
            this.purchaseInventoryUnitChart.Legend.Location = new System.Drawing.Point(58, 75);
            this.purchaseInventoryUnitChart.Legend.Orientation = Syncfusion.Windows.Forms.Chart.ChartOrientation.Vertical;
            this.purchaseInventoryUnitChart.Legend.Position = Syncfusion.Windows.Forms.Chart.ChartDock.Left;
            this.purchaseInventoryUnitChart.Legend.Visible = false;
            this.purchaseInventoryUnitChart.Localize = null;
            this.purchaseInventoryUnitChart.Location = new System.Drawing.Point(12, 57);
            this.purchaseInventoryUnitChart.Name = "purchaseInventoryUnitChart";
            this.purchaseInventoryUnitChart.PrimaryXAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.purchaseInventoryUnitChart.PrimaryXAxis.Margin = true;
            this.purchaseInventoryUnitChart.PrimaryYAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.purchaseInventoryUnitChart.PrimaryYAxis.Margin = true;
            this.purchaseInventoryUnitChart.ShowToolTips = true;
            this.purchaseInventoryUnitChart.Size = new System.Drawing.Size(590, 381);
            this.purchaseInventoryUnitChart.TabIndex = 63;
            this.purchaseInventoryUnitChart.Text = "Inventory Units Purchase Report";
            this.purchaseInventoryUnitChart.Title.Name = "Default";
            this.purchaseInventoryUnitChart.Titles.Add(this.purchaseInventoryUnitChart.Title);
            this.purchaseInventoryUnitChart.VisualTheme = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(510, 15);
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
            this.txtInventoryCount.Location = new System.Drawing.Point(594, 13);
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
            // purchaseInventoryAmountChart
            // 
            this.purchaseInventoryAmountChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.purchaseInventoryAmountChart.BackInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.MistyRose);
            this.purchaseInventoryAmountChart.ChartArea.CursorLocation = new System.Drawing.Point(0, 0);
            this.purchaseInventoryAmountChart.ChartArea.CursorReDraw = false;
            this.purchaseInventoryAmountChart.DisplayChartContextMenu = false;
            this.purchaseInventoryAmountChart.DisplaySeriesContextMenu = false;
            this.purchaseInventoryAmountChart.EnableMouseRotation = true;
            this.purchaseInventoryAmountChart.EnableXZooming = true;
            this.purchaseInventoryAmountChart.IsWindowLess = false;
            this.purchaseInventoryAmountChart.Legend.Location = new System.Drawing.Point(58, 75);
            this.purchaseInventoryAmountChart.Legend.Orientation = Syncfusion.Windows.Forms.Chart.ChartOrientation.Vertical;
            this.purchaseInventoryAmountChart.Legend.Position = Syncfusion.Windows.Forms.Chart.ChartDock.Left;
            this.purchaseInventoryAmountChart.Legend.Visible = false;
            this.purchaseInventoryAmountChart.Localize = null;
            this.purchaseInventoryAmountChart.Location = new System.Drawing.Point(653, 57);
            this.purchaseInventoryAmountChart.Name = "purchaseInventoryAmountChart";
            this.purchaseInventoryAmountChart.PrimaryXAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.purchaseInventoryAmountChart.PrimaryXAxis.Margin = true;
            this.purchaseInventoryAmountChart.PrimaryYAxis.LogLabelsDisplayMode = Syncfusion.Windows.Forms.Chart.LogLabelsDisplayMode.Default;
            this.purchaseInventoryAmountChart.PrimaryYAxis.Margin = true;
            this.purchaseInventoryAmountChart.ShowToolTips = true;
            this.purchaseInventoryAmountChart.Size = new System.Drawing.Size(590, 381);
            this.purchaseInventoryAmountChart.TabIndex = 67;
            this.purchaseInventoryAmountChart.Text = "Inventory Amount Purchase Report";
            this.purchaseInventoryAmountChart.Title.Name = "Default";
            this.purchaseInventoryAmountChart.Titles.Add(this.purchaseInventoryAmountChart.Title);
            this.purchaseInventoryAmountChart.VisualTheme = "";
            // 
            // PurchaseInventoryReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.MistyRose;
            this.ClientSize = new System.Drawing.Size(1255, 450);
            this.Controls.Add(this.purchaseInventoryAmountChart);
            this.Controls.Add(this.txtInventoryCount);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.purchaseInventoryUnitChart);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dtpToDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dtpFromDate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PurchaseInventoryReportForm";
            this.Text = "Purchase Inventory Report Form";
            this.Load += new System.EventHandler(this.PurchaseInventoryReportForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DateTimePicker dtpFromDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtpToDate;
        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.Windows.Forms.Chart.ChartControl purchaseInventoryUnitChart;
        private System.Windows.Forms.Label label3;
        private Syncfusion.WinForms.Input.SfNumericTextBox txtInventoryCount;
        private Syncfusion.Windows.Forms.Chart.ChartControl purchaseInventoryAmountChart;
    }
}
