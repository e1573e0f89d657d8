/*
 * Acts as a launcher for the Amazon-to-Tally import screens: each button click runs the same two
 * gates and then opens a separate questionnaire or processing form. The first gate checks that the
 * user's access list holds the required access key. The second asks UiHelper whether the Tally and
 * PririRa companies match. The file utility, UI helper and entity metadata injected into the
 * constructor are passed unchanged to every child form. Any exception in a handler is caught
 * there, logged, and shown through ShowErrorMessage, so a failed click does not close this form.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.ECommerce.Amazon.B2B;
using JaldeTix.ECommerce.Amazon.B2C;
using JaldeTix.ECommerce.Amazon.Vendor;
using JaldeTix.Helper.Interface;
using log4net;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Amazon
{
    public partial class AmazonToTallyForm : Form
    {
        /// <summary>
        /// A single logger, named after this form's type, is shared by the handlers and helpers.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These dependencies are set once in the constructor and only forwarded to the child
        /// forms; this class never replaces them.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// May be null; every handler treats a null result, a null AccessList or an empty
        /// AccessList as "no access".
        /// </summary>
        private UserAuthorizationResult UserAuthorizationResult;

        public Guid CompanyId { get; }

        public AmazonToTallyForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, UserAuthorizationResult userAuthorizationResult)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            // Dereferences EntityMetadata.Company, so a null metadata or company makes
            // construction throw before InitializeComponent runs. The Guid is captured once and
            // not re-read.
            CompanyId = EntityMetadata.Company.Guid;
            this.UserAuthorizationResult = userAuthorizationResult;
            // Controls and their Click wiring are created only after the dependencies are stored,
            // so no handler can run against unset fields.
            InitializeComponent();
        }

        private void btnAmazonB2BSalesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                // Defaults to denied; it is only set from the access list when the list exists and
                // is non-empty.
                bool isAccessApproved = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Requires an exact entry equal to "AMAZON_TO_TALLY". For example, a list
                    // holding only "AMAZON_VENDOR_TO_TALLY" is denied here but accepted by the
                    // vendor button.
                    isAccessApproved = UserAuthorizationResult.AccessList.Contains("AMAZON_TO_TALLY");
                }

                if (!isAccessApproved)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // Runs only after access is approved, so unauthorized users never trigger the
                // company lookup. If the lookup throws, the exception is rethrown and lands in
                // this handler's catch block.
                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Show is non-modal and returns immediately, so each further click opens another
                // independent instance of the child form.
                var mergeAmazonB2BForm = new AmazonB2BIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                mergeAmazonB2BForm.Show();
            }
            catch (Exception ex)
            {
                // Passing true shows this full message, including the exception detail, to the
                // user as well as logging it.
                string errorMessage = $"Exception while handling Amazon B2B Sales To Tally click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        /// <summary>
        /// With showDetailException true, the caller's text is shown verbatim. With false, a fixed
        /// generic text is shown and the caller's text is visible only in the log. If the dialog
        /// itself fails, the error is logged and rethrown; inside a handler's catch, that exception
        /// escapes the click handler.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // The result decides whether any child form opens. An exception from the helper is
                // logged here and rethrown, so it is logged a second time by the calling handler.
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while matching Tally and PririRa Company. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void btnAmazonB2BSalesReturnToTally_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same gate as the B2B sales button: only an exact "AMAZON_TO_TALLY"
                // entry approves access.
                bool isAccessApproved = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessApproved = UserAuthorizationResult.AccessList.Contains("AMAZON_TO_TALLY");
                }

                if (!isAccessApproved)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                var mergeAmazonB2BForm = new AmazonB2BSalesReturnIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                mergeAmazonB2BForm.Show();
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling Amazon B2B Sales To Tally click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        private void btnAmazonB2BPaymentToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessApproved = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessApproved = UserAuthorizationResult.AccessList.Contains("AMAZON_TO_TALLY");
                }

                if (!isAccessApproved)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Opens the payment settlement processing form with the same shared dependencies,
                // non-modally.
                var amazonPaymentToTallyForm = new AmazonPaymentProcessingForm(FileUtility, UiHelper, EntityMetadata);
                amazonPaymentToTallyForm.Show();
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while opening the Amazon Payment Processing. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                // Passing false means the user sees only the generic support message. The detailed
                // exception text is available only in the log.
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void btnAmazonB2CSalesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                // Applies the same null, empty and exact-key access rules as the other Amazon
                // buttons.
                bool isAccessApproved = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessApproved = UserAuthorizationResult.AccessList.Contains("AMAZON_TO_TALLY");
                }

                if (!isAccessApproved)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Opens the B2C sales questionnaire. Like the others, it gets no user
                // authorization data and no company Guid, only the shared dependencies.
                var mergeAmazonB2CForm = new AmazonB2CIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                mergeAmazonB2CForm.Show();
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling Amazon B2B Sales To Tally click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        private void btnAmazonB2CSalesReturnToTally_Click(object sender, EventArgs e)
        {
            try
            {
                // Applies the same access and company gates before opening the B2C sales return
                // questionnaire.
                bool isAccessApproved = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessApproved = UserAuthorizationResult.AccessList.Contains("AMAZON_TO_TALLY");
                }

                if (!isAccessApproved)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                var mergeAmazonB2CForm = new AmazonB2CSalesReturnIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                mergeAmazonB2CForm.Show();
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling Amazon B2B Sales To Tally click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        private void btnAmazonTcsTdsToTallyJournal_Click(object sender, EventArgs e)
        {
            try
            {
                // The TCS/TDS journal button is gated by the same single access key as the sales
                // buttons.
                bool isAccessApproved = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessApproved = UserAuthorizationResult.AccessList.Contains("AMAZON_TO_TALLY");
                }

                if (!isAccessApproved)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                var amazonTcsTdsQuestionnaireForm = new AmazonTcsTdsProcessingQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                amazonTcsTdsQuestionnaireForm.Show();
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while opening the Amazon TCS To Tally questionnaire form Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                // As with payments, a failure here shows the generic message rather than the
                // exception detail.
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void btnAmazonVendorSalesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessApproved = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // This is the only handler that accepts either key. A user holding just
                    // "AMAZON_VENDOR_TO_TALLY" can open the vendor screen but none of the other
                    // Amazon screens.
                    isAccessApproved = UserAuthorizationResult.AccessList.Contains("AMAZON_TO_TALLY") ||
                        UserAuthorizationResult.AccessList.Contains("AMAZON_VENDOR_TO_TALLY");
                }

                if (!isAccessApproved)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // The company match is still required for vendor access, even when approval came
                // from the vendor-only key.
                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                var mergeAmazonVendorInvoiceForm = new AmazonVendorIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                mergeAmazonVendorInvoiceForm.Show();
            }
            catch (Exception ex)
            {
                // The full exception detail is shown to the user here, unlike the payment and
                // TCS/TDS handlers.
                string errorMessage = $"Exception while handling Amazon Vendor Sales To Tally click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }
    }
}
