/*
 * Runs the QuickBooks Online sign-in inside an embedded browser and stores the resulting realm id
 * and access token in a configuration object the caller shares. On load, the auth object is set up
 * and the browser is pointed at its authorization address for the Accounting scope. Every
 * navigation is checked; the first one whose query carries a code is stopped and handed to the
 * same auth object, which turns it into tokens. When the form closes, the closed event fires only
 * if the configuration then holds an access token.
 */
using BusinessEntity.Interface;
using Intuit.Ipp.OAuth2PlatformClient;
using log4net;
using Microsoft.Web.WebView2.Core;
using QuickBooksBusinessLayer;
using QuickBooksBusinessLayer.Interface;
using System;
using System.Windows.Forms;

namespace JaldeTix
{
    /// <summary>
    /// Shows the QuickBooks sign-in page. When the page sends the browser to the callback address,
    /// the code in it is exchanged for tokens, which go into the configuration, and the form closes.
    /// </summary>
    public partial class QuickBooksWebViewForm : Form
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IQuickBooksConfiguration QuickBooksConfiguration;
        /// <summary>
        /// One instance serves the whole sign-in: it is set up in Load and later reads the callback
        /// query and returns the tokens, so these calls must go to the same object.
        /// </summary>
        private readonly IQBAuthBl qbAuthBl = new QBAuthBl();
        public event EventHandler QuickBooksWebViewClosedEvent;

        public QuickBooksWebViewForm(IQuickBooksConfiguration quickBooksConfiguration)
        {
            InitializeComponent();
            QuickBooksConfiguration = quickBooksConfiguration;
        }

        private void QuickBooksWebViewForm_Load(object sender, EventArgs e)
        {
            try
            {
                // InitQboLocal runs before GetAuthorizationURL. A failure in either shows an error
                // but leaves the empty browser window open.
                qbAuthBl.InitQboLocal();
                webView.Source = new Uri(qbAuthBl.GetAuthorizationURL(OidcScopes.Accounting));
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while opening the quick books sign in. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                MessageBox.Show("Quickbooks Online failed to authenticate.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void webView_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            var query = new Uri(e.Uri).Query;
            // Navigations without a code parameter, such as the sign-in pages themselves, are let
            // through untouched.
            if (new System.Net.Http.Formatting.FormDataCollection(query.TrimStart('?')).ReadAsNameValueCollection()["code"] == null) return;
            // Cancelled so the browser never loads the callback address; the query has already
            // been captured above.
            e.Cancel = true;
            if (!qbAuthBl.ParseQueryParameters(query))
            {
                MessageBox.Show("Quickbooks Online failed to authenticate.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure the form stays open and the configuration is left unchanged.
                return;
            }
            var tokens = qbAuthBl.GetQboAuthTokens();
            QuickBooksConfiguration.RealmId = tokens.RealmId;
            QuickBooksConfiguration.AccessToken = tokens.AccessToken;
            Close();
        }

        private void QuickBooksWebViewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Because this tests the configuration and not how the form closed, a token that was
            // already present also raises the event.
            if (!string.IsNullOrWhiteSpace(QuickBooksConfiguration?.AccessToken)) QuickBooksWebViewClosedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
