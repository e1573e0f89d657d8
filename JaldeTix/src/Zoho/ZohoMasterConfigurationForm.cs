/*
 * Holds the Zoho Books sign-in fields in text boxes and changes the caller's configuration object
 * only when Save passes its checks. Generate Token exchanges the client id, secret and code for
 * tokens and only fills the token boxes. Whenever the form closes, saved or not, the same
 * configuration object is handed back through ZohoMasterConfigurationFormClosed.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using log4net;
using System;
using System.Windows.Forms;
using ZohoBusinessLayer;

namespace JaldeTix.Zoho
{
    /// <summary>
    /// Keeps the Zoho Books sign-in in memory: a code is exchanged for the access and refresh
    /// tokens, and Save writes the fields into the configuration the opener holds.
    /// </summary>
    public partial class ZohoMasterConfigurationForm : Form
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IZohoConfiguration ZohoConfiguration;
        public event EventHandler<ZohoConfigurationEventArgs> ZohoMasterConfigurationFormClosed;

        public ZohoMasterConfigurationForm(IZohoConfiguration zohoConfiguration)
        {
            InitializeComponent();
            // With no configuration passed in, a fresh one is made; Save fills that object and the
            // close event is the only way the caller receives it.
            ZohoConfiguration = zohoConfiguration ?? new ZohoConfiguration();
            txtOrganizationId.Text = ZohoConfiguration.OrganizationId;
            txtClientId.Text = ZohoConfiguration.ClientId;
            txtClientSecret.Text = ZohoConfiguration.ClientSecret;
            txtCode.Text = ZohoConfiguration.Code;
            txtAccessToken.Text = ZohoConfiguration.AccessToken;
            txtRefreshToken.Text = ZohoConfiguration.RefreshToken;
        }

        /// <summary>
        /// Returns true and shows the message when the box is blank or whitespace, so callers can
        /// chain checks with || and stop at the first empty field, showing one message.
        /// </summary>
        private bool IsBlank(TextBox textBox, string errorMessage)
        {
            if (!string.IsNullOrWhiteSpace(textBox.Text)) return false;
            MessageBox.Show(errorMessage, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return true;
        }

        private void btnGenerateToken_Click(object sender, EventArgs e)
        {
            try
            {
                // Only these three fields are needed for the exchange; the organization id is
                // checked only at Save.
                if (IsBlank(txtClientId, "Kindly enter valid Client Id.") || IsBlank(txtClientSecret, "Kindly enter valid Client Secret.") || IsBlank(txtCode, "Kindly enter valid Code.")) return;
                var reply = new ZohoAuthBl().GetZohoAuthorizationCode(new ZohoConfiguration { ClientId = txtClientId.Text.Trim(), ClientSecret = txtClientSecret.Text.Trim(), Code = txtCode.Text.Trim() });
                // A null reply or one without an access token is reported as a bad code, and the
                // token boxes keep their old text.
                if (reply == null || string.IsNullOrWhiteSpace(reply.access_token))
                {
                    MessageBox.Show("Kindly enter valid Code.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Only the boxes change here; the configuration keeps its old tokens until Save
                // copies them.
                txtAccessToken.Text = reply.access_token;
                txtRefreshToken.Text = reply.refresh_token;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while generating the zoho access token. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                MessageBox.Show("Invalid Zoho Credentials.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Code and refresh token are not required, so a configuration can be saved with a
            // hand-entered access token.
            if (IsBlank(txtOrganizationId, "Kindly enter valid Organization Id.") || IsBlank(txtClientId, "Kindly enter valid Client Id.")
                || IsBlank(txtClientSecret, "Kindly enter valid Client Secret.") || IsBlank(txtAccessToken, "Kindly enter valid Access Token.")) return;
            ZohoConfiguration.OrganizationId = txtOrganizationId.Text.Trim();
            ZohoConfiguration.ClientId = txtClientId.Text.Trim();
            ZohoConfiguration.ClientSecret = txtClientSecret.Text.Trim();
            ZohoConfiguration.Code = txtCode.Text.Trim();
            ZohoConfiguration.AccessToken = txtAccessToken.Text.Trim();
            ZohoConfiguration.RefreshToken = txtRefreshToken.Text.Trim();
            MessageBox.Show("Zoho Configuration Saved Successfully in Memory.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }

        private void ZohoMasterConfigurationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Also raised when the window is closed without saving; the arguments then carry the
            // configuration with its old values.
            ZohoMasterConfigurationFormClosed?.Invoke(this, new ZohoConfigurationEventArgs(ZohoConfiguration));
        }
    }
}
