namespace JaldeTix.QBToTally
{
    partial class QuickBooksDocumentsDownloadForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickBooksDocumentsDownloadForm));
            this.btnQuickBooksDownloadFolderBrowser = new System.Windows.Forms.Button();
            this.txtQuickBooksDownloadFolder = new System.Windows.Forms.TextBox();
            this.lblAppEnvironment = new System.Windows.Forms.Label();
            this.btnDownload = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpToDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // btnQuickBooksDownloadFolderBrowser
            // 
            this.btnQuickBooksDownloadFolderBrowser.Location = new System.Drawing.Point(1030, 13);
            this.btnQuickBooksDownloadFolderBrowser.Name = "btnQuickBooksDownloadFolderBrowser";
            this.btnQuickBooksDownloadFolderBrowser.Size = new System.Drawing.Size(27, 21);
            this.btnQuickBooksDownloadFolderBrowser.TabIndex = 2;
            this.btnQuickBooksDownloadFolderBrowser.Text = "...";
            this.btnQuickBooksDownloadFolderBrowser.UseVisualStyleBackColor = true;
            this.btnQuickBooksDownloadFolderBrowser.Click += new System.EventHandler(this.btnQuickBooksDownloadFolderBrowser_Click);
            // 
            // txtQuickBooksDownloadFolder
            // 
            this.txtQuickBooksDownloadFolder.Location = new System.Drawing.Point(112, 13);
            this.txtQuickBooksDownloadFolder.Name = "txtQuickBooksDownloadFolder";
            this.txtQuickBooksDownloadFolder.Size = new System.Drawing.Size(912, 20);
            this.txtQuickBooksDownloadFolder.TabIndex = 1;
            // 
            // lblAppEnvironment
            // 
            this.lblAppEnvironment.AutoSize = true;
            this.lblAppEnvironment.BackColor = System.Drawing.Color.SeaShell;
            this.lblAppEnvironment.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAppEnvironment.ForeColor = System.Drawing.Color.Blue;
            this.lblAppEnvironment.Location = new System.Drawing.Point(17, 13);
            this.lblAppEnvironment.Name = "lblAppEnvironment";
            this.lblAppEnvironment.Size = new System.Drawing.Size(89, 17);
            this.lblAppEnvironment.TabIndex = 62;
            this.lblAppEnvironment.Text = "Folder Path :";
            // 
            // btnDownload
            // 
            this.btnDownload.AccessibleName = "Button";
            this.btnDownload.BackColor = System.Drawing.Color.Green;
            this.btnDownload.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.btnDownload.ForeColor = System.Drawing.Color.White;
            this.btnDownload.Location = new System.Drawing.Point(532, 45);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(87, 23);
            this.btnDownload.Style.BackColor = System.Drawing.Color.Green;
            this.btnDownload.Style.DisabledBackColor = System.Drawing.Color.Green;
            this.btnDownload.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnDownload.Style.FocusedBackColor = System.Drawing.Color.Green;
            this.btnDownload.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnDownload.Style.ForeColor = System.Drawing.Color.White;
            this.btnDownload.Style.HoverBackColor = System.Drawing.Color.Green;
            this.btnDownload.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnDownload.Style.PressedBackColor = System.Drawing.Color.Green;
            this.btnDownload.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnDownload.TabIndex = 5;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = false;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(717, -291);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 23);
            this.btnClose.TabIndex = 68;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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
            this.progressBar.Location = new System.Drawing.Point(20, 82);
            this.progressBar.MultipleColors = new System.Drawing.Color[] {
        System.Drawing.Color.Empty};
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Office2016White;
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(1037, 22);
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
            // dtpFromDate
            // 
            this.dtpFromDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.dtpFromDate.Location = new System.Drawing.Point(105, 45);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(162, 23);
            this.dtpFromDate.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(17, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 17);
            this.label2.TabIndex = 105;
            this.label2.Text = "From Date :";
            // 
            // dtpToDate
            // 
            this.dtpToDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.dtpToDate.Location = new System.Drawing.Point(347, 45);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(162, 23);
            this.dtpToDate.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(274, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 17);
            this.label1.TabIndex = 107;
            this.label1.Text = "To Date :";
            // 
            // QuickBooksDocumentsDownloadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SeaShell;
            this.ClientSize = new System.Drawing.Size(1066, 116);
            this.Controls.Add(this.dtpFromDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dtpToDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnQuickBooksDownloadFolderBrowser);
            this.Controls.Add(this.txtQuickBooksDownloadFolder);
            this.Controls.Add(this.lblAppEnvironment);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "QuickBooksDocumentsDownloadForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QuickBooks Download Documents";
            this.Load += new System.EventHandler(this.QuickBooksDocumentsDownloadForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnQuickBooksDownloadFolderBrowser;
        private System.Windows.Forms.TextBox txtQuickBooksDownloadFolder;
        private System.Windows.Forms.Label lblAppEnvironment;
        private Syncfusion.WinForms.Controls.SfButton btnDownload;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private System.Windows.Forms.DateTimePicker dtpFromDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtpToDate;
        private System.Windows.Forms.Label label1;
    }
}
