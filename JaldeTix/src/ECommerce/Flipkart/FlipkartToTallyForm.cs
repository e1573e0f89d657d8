/*
 * Acts as a launcher menu for Flipkart-to-Tally processing: seven buttons, laid out by the
 * designer in a three-column grid, each open a separate questionnaire or processing form. Every
 * click handler runs the same gate in the same order. It checks that the user's access list holds
 * FLIPKART_TO_TALLY, then asks the UI helper whether the Tally and PririRa companies match, and
 * only then builds the target form. The file utility, UI helper and entity metadata given to the
 * constructor are passed unchanged to each child form, so all of them share those instances.
 * Failures are logged and reported through ShowErrorMessage.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.Interface;
using JaldeTix.ECommerce.Flipkart.B2B;
using JaldeTix.ECommerce.Flipkart.B2C;
using JaldeTix.Helper.Interface;
using log4net;
using System;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Flipkart
{
    public partial class FlipkartToTallyForm : Form
    {
        #region Logging

        /// <summary>
        /// One logger for the whole class, named after the declaring type found by reflection, so
        /// every entry written by these handlers is tagged with FlipkartToTallyForm.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Variables

        /// <summary>
        /// These three dependencies are set once in the constructor and handed to every child form
        /// the buttons open; no handler replaces them.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// Read only by the access gate in each handler. A null value, a null AccessList or an
        /// empty AccessList all leave the user unauthorised for every button.
        /// </summary>
        private UserAuthorizationResult UserAuthorizationResult;

        #endregion Variables

        #region Public Properties

        /// <summary>
        /// Copied from EntityMetadata.Company.Guid at construction and never refreshed, so it
        /// reflects the company loaded when this form was built.
        /// </summary>
        public Guid CompanyId { get; }

        #endregion

        public FlipkartToTallyForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, UserAuthorizationResult userAuthorizationResult)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            // Dereferences entityMetadata and its Company, so a null for either throws a
            // NullReferenceException here, before InitializeComponent creates any control.
            CompanyId = EntityMetadata.Company.Guid;
            this.UserAuthorizationResult = userAuthorizationResult;
            // Builds the seven buttons and wires their Click events to the handlers below; the
            // handlers only read the fields assigned above, and only when a click happens.
            InitializeComponent();
        }

        /// <summary>
        /// Opens the B2B sales questionnaire. The same sequence recurs in every handler: permission
        /// gate, company match, then a new child form shown without blocking this one.
        /// </summary>
        private void btnFlipkartB2BSalesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAuthorisedToUseApplication = false;
                // Short-circuit order matters: UserAuthorizationResult is checked for null before
                // AccessList is touched, and AccessList before Any and Contains are called on it.
                if ((this.UserAuthorizationResult != null) && (this.UserAuthorizationResult.AccessList != null) && this.UserAuthorizationResult.AccessList.Any())
                {
                    // All seven buttons check this one access code; there is no per-button
                    // permission, so holding it unlocks every Flipkart flow on this form.
                    isAuthorisedToUseApplication = this.UserAuthorizationResult.AccessList.Contains("FLIPKART_TO_TALLY");
                }

                if (!isAuthorisedToUseApplication)
                {
                    // Passing true makes ShowErrorMessage display this exact text instead of the
                    // generic support message; the method then returns without checking the
                    // company.
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // Access is checked first, so an unauthorised user never triggers the company
                // lookup. A lookup failure is rethrown by IsTallyAndPririRaCompanyMatch and
                // lands in this handler's catch.
                bool isTallyAndPririRaCompanyMatch = this.IsTallyAndPririRaCompanyMatch();
                // Only a false result reaches this branch, which tells the user to refresh the
                // company in PririRa and opens nothing.
                if (!isTallyAndPririRaCompanyMatch)
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                FlipkartB2BIntegrationQuestionnaireForm flipkartB2BIntegrationQuestionnaire = new FlipkartB2BIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                // Show is non-modal, so this menu stays usable and each further click creates
                // another independent instance of the questionnaire.
                flipkartB2BIntegrationQuestionnaire.Show();
            }
            catch (Exception exc)
            {
                var errorMessage = "Exception while handling Flipkart B2B Sales To Tally click event. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(errorMessage);
                // Passing true shows the full exception detail to the user as well as writing it
                // to the log.
                ShowErrorMessage(errorMessage, true);
            }
        }

        /// <summary>
        /// Displays either the given message (showDetailException true) or a fixed generic support
        /// message (false, the default). If the dialog itself fails, that is logged and rethrown;
        /// when called from a handler's catch block, the exception then leaves the click handler.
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
            catch (Exception exc)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Thin wrapper over the UI helper's check that logs any exception before rethrowing it, so
        /// the caller's catch still receives the original exception.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                // A bare throw keeps the original stack trace, which the caller then formats
                // through ExceptionUtility.
                throw;
            }
        }

        /// <summary>
        /// Same gate as the B2B sales handler; only the opened form, the B2B sales return
        /// questionnaire, differs.
        /// </summary>
        private void btnFlipkartB2BSalesReturnToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAuthorisedToUseApplication = false;
                if ((this.UserAuthorizationResult != null) && (this.UserAuthorizationResult.AccessList != null) && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAuthorisedToUseApplication = this.UserAuthorizationResult.AccessList.Contains("FLIPKART_TO_TALLY");
                }

                if (!isAuthorisedToUseApplication)
                {
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                bool isTallyAndPririRaCompanyMatch = this.IsTallyAndPririRaCompanyMatch();
                if (!isTallyAndPririRaCompanyMatch)
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                FlipkartB2BSalesReturnIntegrationQuestionnaireForm b2bSalesReturnIntegrationQuestionnaire = new FlipkartB2BSalesReturnIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                b2bSalesReturnIntegrationQuestionnaire.Show();
            }
            catch (Exception exc)
            {
                var errorMessage = "Exception while handling Flipkart B2B Sales To Tally click event. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        /// <summary>
        /// Opens the payment settlement form. Unlike the sales handlers, its catch calls
        /// ShowErrorMessage without true, so the user sees only the generic support message while
        /// the detail goes to the log.
        /// </summary>
        private void btnFlipkartB2BPaymentToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAuthorisedToUseApplication = false;
                if ((this.UserAuthorizationResult != null) && (this.UserAuthorizationResult.AccessList != null) && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAuthorisedToUseApplication = this.UserAuthorizationResult.AccessList.Contains("FLIPKART_TO_TALLY");
                }

                if (!isAuthorisedToUseApplication)
                {
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                bool isTallyAndPririRaCompanyMatch = this.IsTallyAndPririRaCompanyMatch();
                if (!isTallyAndPririRaCompanyMatch)
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Built only after both checks pass, and given the same shared dependency
                // instances as every other child form.
                var flipkartPaymentProcessingForm = new FlipkartPaymentProcessingForm(FileUtility, UiHelper, EntityMetadata);
                flipkartPaymentProcessingForm.Show();
            }
            catch (Exception exc)
            {
                var errorMessage = "Exception while opening the Flipkart Payment Processing. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Same gate again, opening the B2C sales questionnaire; its catch shows full detail to the
        /// user.
        /// </summary>
        private void btnFlipkartB2CSalesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAuthorisedToUseApplication = false;
                if ((this.UserAuthorizationResult != null) && (this.UserAuthorizationResult.AccessList != null) && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAuthorisedToUseApplication = this.UserAuthorizationResult.AccessList.Contains("FLIPKART_TO_TALLY");
                }

                if (!isAuthorisedToUseApplication)
                {
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                bool isTallyAndPririRaCompanyMatch = this.IsTallyAndPririRaCompanyMatch();
                if (!isTallyAndPririRaCompanyMatch)
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                FlipkartB2CIntegrationQuestionnaireForm flipkartB2CIntegrationQuestionnaire = new FlipkartB2CIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                flipkartB2CIntegrationQuestionnaire.Show();
            }
            catch (Exception exc)
            {
                var errorMessage = "Exception while handling Flipkart B2B Sales To Tally click event. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        /// <summary>
        /// Same gate, opening the B2C sales return questionnaire; its catch also passes true for
        /// full detail.
        /// </summary>
        private void btnFlipkartB2CSalesReturnToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAuthorisedToUseApplication = false;
                if ((this.UserAuthorizationResult != null) && (this.UserAuthorizationResult.AccessList != null) && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAuthorisedToUseApplication = this.UserAuthorizationResult.AccessList.Contains("FLIPKART_TO_TALLY");
                }

                if (!isAuthorisedToUseApplication)
                {
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                bool isTallyAndPririRaCompanyMatch = this.IsTallyAndPririRaCompanyMatch();
                if (!isTallyAndPririRaCompanyMatch)
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                FlipkartB2CSalesReturnIntegrationQuestionnaireForm flipkartB2CSalesReturnIntegrationQuestionnaire = new FlipkartB2CSalesReturnIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                flipkartB2CSalesReturnIntegrationQuestionnaire.Show();
            }
            catch (Exception exc)
            {
                var errorMessage = "Exception while handling Flipkart B2B Sales To Tally click event. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, true);
            }
        }

        /// <summary>
        /// TCS/TDS journal flow. Like the payment handler, its catch shows only the generic message
        /// to the user.
        /// </summary>
        private void btnFlipkartTcsTdsToTallyJournal_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAuthorisedToUseApplication = false;
                if ((this.UserAuthorizationResult != null) && (this.UserAuthorizationResult.AccessList != null) && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAuthorisedToUseApplication = this.UserAuthorizationResult.AccessList.Contains("FLIPKART_TO_TALLY");
                }

                if (!isAuthorisedToUseApplication)
                {
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                bool isTallyAndPririRaCompanyMatch = this.IsTallyAndPririRaCompanyMatch();
                if (!isTallyAndPririRaCompanyMatch)
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The form type here is a questionnaire, so this click opens the TCS/TDS input
                // step rather than posting anything directly.
                var flipkartTcsTdsProcessingQuestionnaireForm = new FlipkartTcsTdsProcessingQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                flipkartTcsTdsProcessingQuestionnaireForm.Show();
            }
            catch (Exception exc)
            {
                var errorMessage = "Exception while opening the Flipkart TCS To Tally questionnaire form " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// The fees button opens FlipkartExpenseProcessingQuestionnaireForm; the button label and
        /// variable speak of fees, the form type of expense processing.
        /// </summary>
        private void btnFlipkartFeesToTallyJournal_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAuthorisedToUseApplication = false;
                if ((this.UserAuthorizationResult != null) && (this.UserAuthorizationResult.AccessList != null) && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAuthorisedToUseApplication = this.UserAuthorizationResult.AccessList.Contains("FLIPKART_TO_TALLY");
                }

                if (!isAuthorisedToUseApplication)
                {
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                bool isTallyAndPririRaCompanyMatch = this.IsTallyAndPririRaCompanyMatch();
                if (!isTallyAndPririRaCompanyMatch)
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                var flipkartFeesToTallyJournalQuestionnaireForm = new FlipkartExpenseProcessingQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                flipkartFeesToTallyJournalQuestionnaireForm.Show();
            }
            catch (Exception exc)
            {
                var errorMessage = "Exception while opening the Flipkart Fees To Tally questionnaire form " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(errorMessage);
                // Default argument false: the user gets the generic message, and the exception
                // detail is kept in the log only.
                ShowErrorMessage(errorMessage);
            }
        }
    }
}
