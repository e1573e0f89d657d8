using BusinessEntity;
using log4net;
using System;
using System.Reflection;
using System.Windows.Forms;
using TorbeZaWebClient;
using Utility;

namespace JaldeTix
{
    /// <summary>
    /// Shows the account details the licence server keeps for the signed-in user.
    /// </summary>
    public partial class AccountDetailsForm : Form
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly Guid UserKey;

        public AccountDetailsForm(Guid userKey)
        {
            InitializeComponent();
            UserKey = userKey;
        }

        /// <summary>
        /// When the server gives no details, its reason is shown and the form closes.
        /// </summary>
        private async void AccountDetailsForm_Load(object sender, EventArgs e)
        {
            try
            {
                var accountDetails = await new FacadeClient().GetUserInfo(new UserCriteria { UserKey = UserKey });
                this.lblEmailAddress.Text += accountDetails.EmailAddress;
                this.lblPhoneNumber.Text += accountDetails.PhoneNumber;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting account details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }
    }
}
