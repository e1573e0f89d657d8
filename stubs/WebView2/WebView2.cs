// Stands in for the WebView2 browser control: setting Source follows the address and the
// redirects it answers with over HTTP, raising NavigationStarting before each step (a handler may
// cancel it), and shows the text of the page it ends on.
using System;
using System.Net.Http;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        public CoreWebView2NavigationStartingEventArgs(string uri) { Uri = uri; }
        public string Uri { get; }
        public bool Cancel { get; set; }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        private readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };
        private Uri source;

        public WebView2() { Controls.Add(page); }

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;

        public Uri Source
        {
            get => source;
            set => Navigate(value);
        }

        private void Navigate(Uri uri)
        {
            for (int step = 0; uri != null && step < 20; step++)
            {
                var args = new CoreWebView2NavigationStartingEventArgs(uri.AbsoluteUri);
                NavigationStarting?.Invoke(this, args);
                if (args.Cancel) return;
                source = uri;
                using (var response = Http.GetAsync(uri).Result)
                {
                    int status = (int)response.StatusCode;
                    if (status >= 300 && status < 400 && response.Headers.Location != null)
                    {
                        uri = response.Headers.Location.IsAbsoluteUri ? response.Headers.Location : new Uri(uri, response.Headers.Location);
                        continue;
                    }
                    page.Text = response.Content.ReadAsStringAsync().Result;
                    return;
                }
            }
        }
    }
}
