/*
 * Gates the two Meesho B2C buttons before the import questionnaire opens. Each click first looks
 * for the MEESHO_TO_TALLY entry in the injected authorization result, then asks the UI helper
 * whether the Tally and PririRa companies match. Only when both pass does it open
 * MeeshoB2CIntegrationQuestionnaireForm with the file utility, UI helper and entity metadata this
 * form received; the returns button also passes true. A failed check shows its own message and
 * stops, and any exception is logged and shown with its detail.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.ECommerce.Meesho.B2C;
using JaldeTix.Helper.Interface;
using log4net;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Meesho;

public partial class MeeshoToTallyForm : Form
{
    private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType!);
    private IEntityMetadata EntityMetadata;
    private IFileUtility FileUtility;
    private IUIHelper UiHelper;
    UserAuthorizationResult UserAuthorizationResult;
    public Guid CompanyId { get; }

    public MeeshoToTallyForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, UserAuthorizationResult userAuthorizationResult)
    {
        EntityMetadata = entityMetadata;
        FileUtility = fileUtility;
        UiHelper = uiHelper;
        // Read once here, before InitializeComponent, so a null entityMetadata or Company throws
        // in the constructor and the form is never built.
        CompanyId = EntityMetadata.Company.Guid;
        UserAuthorizationResult = userAuthorizationResult;
        InitializeComponent();
    }
    /// <summary>
    /// When showDetailException is false, the given message is dropped and a generic support notice
    /// is shown instead; every call in this class passes true.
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
        catch (Exception exception)
        {
            _logger.Error($"Exception while showing error message dialog. Exception: {exception.GetExceptionDetail()}");
            // Rethrown from inside a click handler's catch block, so it leaves the handler
            // uncaught.
            throw;
        }
    }
    private bool IsTallyAndPririRaCompanyMatch()
    {
        try
        {
            // Any exception from the helper is logged here, then rethrown to the click handler's
            // catch, which logs it again and shows its detail.
            return UiHelper.IsTallyAndPririRaCompanyMatch();
        }
        catch (Exception exception)
        {
            this._logger.Error($"Exception while matching Tally and PririRa Company. Exception: {exception.GetExceptionDetail()}");
            throw;
        }
    }

    private void btnMeeshoB2CSalesToTally_Click(object sender, EventArgs e)
    {
        try
        {
            bool isAllowed = false;
            // A null result, a null list or an empty list all leave isAllowed false, so the user
            // is refused.
            if(UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
            {
                // Only users whose access list holds the entry "MEESHO_TO_TALLY" get past this
                // check.
                isAllowed = UserAuthorizationResult.AccessList.Contains("MEESHO_TO_TALLY");
            }
            if(!isAllowed)
            {
                ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", showDetailException:true);
                return;
            }
            if (!IsTallyAndPririRaCompanyMatch())
            {
                ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", showDetailException: true);
                return;
            }
            // Show rather than ShowDialog, so this form stays usable and each further click opens
            // another questionnaire window.
            MeeshoB2CIntegrationQuestionnaireForm meeshoIntegrationForm = new MeeshoB2CIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
            meeshoIntegrationForm.Show();
        }
        catch (Exception ex)
        {
            // The exception detail goes into both the log and the dialog text.
            string message = $"Exception while handling Meesho B2B Sales To Tally click event. Exception: {ex.GetExceptionDetail()}";
            _logger.Error(message);
            ShowErrorMessage(message, showDetailException: true);
        }
    }

    private void btnMeeshoB2CSalesReturnToTally_Click(object sender, EventArgs e)
    {
        try
        {
            bool isAllowed = false;
            if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
            {
                // Same access rule as the sales button: both need the same entry.
                isAllowed = UserAuthorizationResult.AccessList.Contains("MEESHO_TO_TALLY");
            }
            if (!isAllowed)
            {
                ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", showDetailException: true);
                return;
            }
            if (!IsTallyAndPririRaCompanyMatch())
            {
                ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", showDetailException: true);
                return;
            }
            // The sales questionnaire, told that it imports returns.
            new MeeshoB2CIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata, true).Show();
        }
        catch (Exception ex)
        {
            // The text is identical to the sales handler's, so this log line alone does not tell
            // which button was clicked.
            string message = $"Exception while handling Meesho B2B Sales To Tally click event. Exception: {ex.GetExceptionDetail()}";
            _logger.Error(message);
            ShowErrorMessage(message, showDetailException: true);
        }
    }
}
