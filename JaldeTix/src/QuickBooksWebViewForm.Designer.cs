using System.Windows.Forms;

namespace JaldeTix
{
    partial class QuickBooksWebViewForm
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
            this.webView = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.SuspendLayout();
            this.webView.Dock = DockStyle.Fill;
            this.webView.Name = "webView";
            this.webView.NavigationStarting += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs>(this.webView_NavigationStarting);
            this.Controls.Add(this.webView);
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Name = "QuickBooksWebViewForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Quick Books Sign In";
            this.Load += new System.EventHandler(this.QuickBooksWebViewForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.QuickBooksWebViewForm_FormClosed);
            this.ResumeLayout(false);
        }

        private Microsoft.Web.WebView2.WinForms.WebView2 webView;
    }
}
