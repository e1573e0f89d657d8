/*
 * Edits a QuickBooks configuration in place: the constructor copies its Realm Id and access token
 * into the boxes. Save checks both boxes, writes the trimmed values and the fixed service URL and
 * minor version onto the same object, then raises the event and closes.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using System;
using System.Windows.Forms;

namespace JaldeTix
{
    /// <summary>
    /// Takes the QuickBooks company (Realm Id) and access token by hand and hands the saved
    /// configuration to the opener.
    /// </summary>
    public partial class QuickBooksConfigurationForm : Form
    {
        private readonly IQuickBooksConfiguration QuickBooksConfiguration;
        public event EventHandler<QuickBookConfigurationEventArgs> QuickBooksConfigurationSavedEvent;

        public QuickBooksConfigurationForm(IQuickBooksConfiguration quickBooksConfiguration)
        {
            InitializeComponent();
            // A null argument gets a fresh configuration. Otherwise the caller's own object is
            // changed on Save.
            QuickBooksConfiguration = quickBooksConfiguration ?? new QuickBooksConfiguration();
            txtRealmId.Text = QuickBooksConfiguration.RealmId;
            txtAccessToken.Text = QuickBooksConfiguration.AccessToken;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty, and the form stays open.
            if (string.IsNullOrWhiteSpace(txtRealmId.Text) || string.IsNullOrWhiteSpace(txtAccessToken.Text))
            {
                MessageBox.Show("Kindly provide valid Realm Id and Access Token. It is invalid.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            QuickBooksConfiguration.RealmId = txtRealmId.Text.Trim();
            QuickBooksConfiguration.AccessToken = txtAccessToken.Text.Trim();
            // The URL and minor version are overwritten on every save, whatever they held before.
            QuickBooksConfiguration.QuickBooksUrl = "https://quickbooks.api.intuit.com";
            QuickBooksConfiguration.MinorVersion = "65";
            // The form stores nothing itself. Without a subscriber, the values only live on the
            // configuration object.
            QuickBooksConfigurationSavedEvent?.Invoke(this, new QuickBookConfigurationEventArgs(QuickBooksConfiguration));
            Close();
        }
    }
}
