/*
 * Gates the two Shopify B2C import entry points behind a permission check and a company-match
 * check, then opens the B2C questionnaire form. The constructor stores the injected file utility,
 * UI helper and entity metadata, and each button handler passes them unchanged to the
 * questionnaire it creates. Both handlers follow the same sequence: access-list lookup, then
 * company match, then a non-modal Show. Any exception is logged and shown to the user with its
 * full detail.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using log4net;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Shopify
{
    public partial class ShopifyToTallyForm : Form
    {
        /// <summary>
        /// Passed on to every questionnaire opened from here; it is also where the constructor
        /// reads the company id.
        /// </summary>
        private BusinessEntity.Interface.IEntityMetadata EntityMetadata;
        private global::Utility.Interface.IFileUtility FileUtility;
        private JaldeTix.Helper.Interface.IUIHelper UiHelper;
        /// <summary>
        /// Read from EntityMetadata.Company.Guid once, in the constructor. Guid is a value type, so
        /// a later change to the metadata's company does not update this field.
        /// </summary>
        private readonly Guid _companyId;
        public Guid CompanyId => _companyId;
        /// <summary>
        /// May be null. The click handlers treat a null result, a null access list or an empty list
        /// all as having no access.
        /// </summary>
        private UserAuthorizationResult UserAuthorizationResult = null;
        private readonly ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// entityMetadata and its Company must be non-null. Company.Guid is read before
        /// InitializeComponent, so a null would throw before any button exists.
        /// </summary>
        public ShopifyToTallyForm(global::Utility.Interface.IFileUtility fileUtility, JaldeTix.Helper.Interface.IUIHelper uiHelper,
            IEntityMetadata entityMetadata, UserAuthorizationResult userAuthorizationResult)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this._companyId = this.EntityMetadata.Company.Guid;
            UserAuthorizationResult = userAuthorizationResult;
            InitializeComponent();
        }

        /// <summary>
        /// When showDetailException is true, the given message is shown as it is; otherwise the
        /// generic support notice replaces it. If the dialog itself fails, the error is logged and
        /// rethrown to the caller.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException == true)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Delegates to the UI helper. An exception is logged here and rethrown, so the click
        /// handler's catch logs it a second time.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Opens the B2C sales questionnaire only after both checks pass. Each failed check shows
        /// its own message and returns without opening anything.
        /// </summary>
        private void btnShopifyB2CSalesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccessForThisForm = false;

                // The null checks come before Any(), so a missing result or list never reaches
                // Contains.
                if (this.UserAuthorizationResult != null && this.UserAuthorizationResult.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    hasAccessForThisForm = this.UserAuthorizationResult.AccessList.Contains("SHOPIFY_TO_TALLY");
                }

                if (!hasAccessForThisForm)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // This runs after the access check, so a user without access sees the access
                // message and the company check is never called.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                JaldeTix.ECommerce.Shopify.B2C.ShopifyB2CIntegrationQuestionnaireForm shopifyB2CIntegrationForm = new JaldeTix.ECommerce.Shopify.B2C.ShopifyB2CIntegrationQuestionnaireForm(this.FileUtility, this.UiHelper, this.EntityMetadata);
                // Show is non-modal, so the handler returns at once, and each further click
                // creates and opens another questionnaire window.
                shopifyB2CIntegrationForm.Show();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling Shopify B2B Sales To Tally click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                // Passing true puts the full exception detail from GetExceptionDetail in the
                // dialog instead of the generic notice.
                this.ShowErrorMessage(exceptionMessage, true);
            }
        }

        /// <summary>
        /// Uses the same checks and the same SHOPIFY_TO_TALLY entry as the sales handler, so a user
        /// allowed one button is allowed both.
        /// </summary>
        private void btnShopifyB2CSalesReturnToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccessForThisForm = false;

                if (this.UserAuthorizationResult != null && this.UserAuthorizationResult.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    hasAccessForThisForm = this.UserAuthorizationResult.AccessList.Contains("SHOPIFY_TO_TALLY");
                }

                if (!hasAccessForThisForm)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // The sales questionnaire, told that it imports returns.
                new JaldeTix.ECommerce.Shopify.B2C.ShopifyB2CIntegrationQuestionnaireForm(this.FileUtility, this.UiHelper, this.EntityMetadata, true).Show();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling Shopify B2B Sales To Tally click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, true);
            }
        }
    }
}
