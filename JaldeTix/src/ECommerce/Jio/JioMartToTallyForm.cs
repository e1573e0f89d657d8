/*
 * Serves as a menu for turning JioMart data into Tally entries: each of the five buttons opens a
 * different processing or questionnaire window. Every click handler runs the same gate in the same
 * order: the user's access list must contain "JIO_TO_TALLY", then UiHelper must report that the
 * Tally and PririRa companies match, and only then is the child form built. Each child form
 * receives the FileUtility, UiHelper and EntityMetadata this form was given. Any exception inside
 * a handler is logged in full, while the user sees only a generic support message.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Jio
{
    public partial class JioMartToTallyForm : Form
    {
        /// <summary>
        /// Logger named after the declaring type, so entries from this form can be filtered by
        /// class.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Passed unchanged to every child form; the constructor reads its Company and Ledgers, so
        /// a null argument fails there with a NullReferenceException.
        /// </summary>
        private IEntityMetadata EntityMetadata = null;
        public Guid CompanyId { get; private set; }

        private IFileUtility FileUtility = null;
        private IUIHelper UiHelper = null;

        /// <summary>
        /// Starts empty but is replaced in the constructor with whatever EntityMetadata.Ledgers
        /// returns.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// When this is null, or its AccessList is null or empty, every button stops at the
        /// no-access message.
        /// </summary>
        private UserAuthorizationResult UserAuthorizationResult = null;
        public JioMartToTallyForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, UserAuthorizationResult userAuthorizationResult)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            // Copied once at construction; later changes to the metadata's company do not update
            // this property.
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            UserAuthorizationResult = userAuthorizationResult;

            // Runs after the dependencies are assigned, so the Click handlers it wires never see
            // unset fields.
            InitializeComponent();
        }

        /// <summary>
        /// With showDetailException true the given text is shown; with false it is ignored and a
        /// fixed support message appears instead. The handlers pass false for exception text, so
        /// those details reach only the log.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show($"There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // Rethrows after logging, so a dialog failure inside a handler's catch block
                // escapes the Click handler.
                throw;
            }
        }

        /// <summary>
        /// Wraps the UiHelper check; a failure is logged and rethrown, and the calling handler's
        /// catch then shows the generic message.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while matching Tally and PririRa Company. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void btnJioMartFeesToTallyPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;
                // The null and empty checks run before Contains, so a missing list counts as no
                // access rather than throwing.
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // All five buttons check this single access code, so one grant enables every
                    // JioMart operation.
                    hasAccess = UserAuthorizationResult.AccessList.Contains("JIO_TO_TALLY");
                }
                if (!hasAccess)
                {
                    // Passes true so the user reads this exact text instead of the generic support
                    // message.
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // The company check comes after the access check, so a user without access never
                // triggers the Tally lookup.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                JioFeesProcessingQuestionnaireForm jioFeesProcessingQuestionnaireForm = new JioFeesProcessingQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                // Show is non-modal, so this menu stays usable; each click creates a new window,
                // and repeated clicks open several at once.
                jioFeesProcessingQuestionnaireForm.Show();
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while opening the Jio Fees To Tally questionnaire form Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                // Passing false keeps the exception text out of the dialog; the full detail is in
                // the log entry written just above.
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Opens the TCS/TDS questionnaire after the same access and company checks as the fees
        /// button.
        /// </summary>
        private void btnJioMartTCSToTallyJournal_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = UserAuthorizationResult.AccessList.Contains("JIO_TO_TALLY");
                }
                if (!hasAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Receives the same three dependencies as the other child forms; this form keeps
                // no reference to it.
                JioTcsTdsProcessingQuestionnaireForm jioTcsTdsProcessingQuestionnaireForm = new JioTcsTdsProcessingQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                jioTcsTdsProcessingQuestionnaireForm.Show();
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while opening the Jio TCS To Tally questionnaire form Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Opens the sales questionnaire behind the "JioMart To Sales" button, gated like the other
        /// handlers.
        /// </summary>
        private void btnJioMartSalesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = UserAuthorizationResult.AccessList.Contains("JIO_TO_TALLY");
                }
                if (!hasAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                JioIntegrationQuestionnaireForm jioIntegrationQuestionnaireForm = new JioIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                jioIntegrationQuestionnaireForm.Show();
            }
            catch (Exception ex)
            {
                // The log text differs from the other handlers, which tells which button failed;
                // the user still sees the same generic dialog.
                var errorMessage = $"Exception while opening the Jio To Tally questionnaire form Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Opens the payment settlement form behind the "JioMart Payment Settlements" button, after
        /// the same two checks.
        /// </summary>
        private void btnJioMartPaymentToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = UserAuthorizationResult.AccessList.Contains("JIO_TO_TALLY");
                }
                if (!hasAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Unlike the other child forms, this one is a processing form rather than a
                // questionnaire form, but it takes the same three constructor arguments.
                JioPaymentProcessingForm jioIntegrationQuestionnaireForm = new JioPaymentProcessingForm(FileUtility, UiHelper, EntityMetadata);
                jioIntegrationQuestionnaireForm.Show();
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while opening the Jio Payment Processing. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Opens the sales return questionnaire behind the "JioMart To Sales (Return)" button,
        /// using the same access code and company check.
        /// </summary>
        private void btnJioMartSalesReturnToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = UserAuthorizationResult.AccessList.Contains("JIO_TO_TALLY");
                }
                if (!hasAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                var jioSalesReturnIntegrationQuestionnaireForm = new JioSalesReturnIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                jioSalesReturnIntegrationQuestionnaireForm.Show();
            }
            catch (Exception ex)
            {
                // The message names the sales return form, so a log reader can tell this failure
                // from one in the plain sales handler.
                var errorMessage = $"Exception while opening the Jio Sales Return form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
    }
}
