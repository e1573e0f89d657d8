/*
 * Acts as a launcher that opens one Marg-to-Tally import form per data kind: GSTR1 sales, GSTR2
 * purchases, bank payments and receipts, GSTR1 credit notes and GSTR2 debit notes. Every click
 * handler runs the same gate in the same order. It first checks for the "MARG_TO_TALLY" entry in
 * the user's access list, then checks that the Tally and PririRa companies match, and only then
 * opens the target form. The constructor's file utility, UI helper and entity metadata are handed
 * unchanged to whichever form is opened. Failures are logged in full, while the user sees only a
 * generic error dialog.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.ECommerce.Marg.BankTransactions;
using JaldeTix.ECommerce.Marg.GSTR1;
using JaldeTix.ECommerce.Marg.GSTR1CreditNotes;
using JaldeTix.ECommerce.Marg.GSTR2;
using JaldeTix.ECommerce.Marg.GSTR2DebitNotes;
using JaldeTix.Helper.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Marg
{
    /// <summary>
    /// This form exposes functionalities to import Marg data to Tally
    /// </summary>
    public partial class MargToTallyForm : Form
    {
        #region Decalaration

        /// <summary>
        /// Passed as-is to every child form; the constructor also reads its Company and Ledgers, so
        /// a null value fails during construction.
        /// </summary>
        IEntityMetadata EntityMetadata;

        /// <summary>
        /// Logger named after the declaring type, so entries from this form can be filtered by
        /// class name.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        readonly IFileUtility FileUtility;
        private readonly IUIHelper UiHelper;
        /// <summary>
        /// The empty dictionary from this initializer is replaced in the constructor by the ledger
        /// map held in EntityMetadata.
        /// </summary>
        readonly Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Read once in the constructor; as a Guid value it does not follow later changes to
        /// EntityMetadata.Company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// May be null; the click handlers treat a null object, a null list or an empty list the
        /// same way, as having no access.
        /// </summary>
        private UserAuthorizationResult UserAuthorizationResult;

        #endregion

        #region Constructor

        /// <summary>
        /// Dependencies and CompanyId are set before InitializeComponent, so a null entityMetadata
        /// throws before any control is built.
        /// </summary>
        public MargToTallyForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, UserAuthorizationResult userAuthorizationResult)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            this.ledgersMap = EntityMetadata.Ledgers;
            this.UserAuthorizationResult = userAuthorizationResult;
            InitializeComponent();
        }

        #endregion

        #region Private

        /// <summary>
        /// When showDetailException is true the caller's text is shown; otherwise the text is
        /// ignored and a fixed support message appears. If the dialog itself fails, the error is
        /// logged and rethrown to the caller.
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
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Logs and rethrows any failure from the UI helper, so the calling click handler's catch
        /// block ends up reporting it.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Events

        private void btnMargGstr1ToTally_Click(object sender, EventArgs e)
        {
            try
            {
                // Access starts as denied and becomes granted only when the list is non-empty and
                // contains "MARG_TO_TALLY".
                bool isAccess = false;
                if (this.UserAuthorizationResult != null && this.UserAuthorizationResult.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAccess = this.UserAuthorizationResult.AccessList.Contains("MARG_TO_TALLY");
                }

                if (!isAccess)
                {
                    // Passes true so the user sees this specific reason instead of the generic
                    // support text.
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);

                    return;
                }

                // Reached only after the access check passes, so users without access never
                // trigger the company comparison.
                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);

                    return;
                }

                // Each click builds a new instance; Show is modeless, so repeated clicks open
                // several forms and this launcher stays usable.
                MargGstr1IntegrationQuestionnaireForm margMapForm = new MargGstr1IntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                margMapForm.Show();
            }
            catch (Exception ex)
            {
                // The full exception detail goes only to the log; ShowErrorMessage is called with
                // its default false, so the user sees the generic support message.
                string errorMessage = "Exception while opening the Marg map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Same gate as the GSTR1 handler; it differs only in opening the GSTR2 questionnaire form.
        /// </summary>
        private void btnMargGstr2ToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccess = false;
                if (this.UserAuthorizationResult != null && this.UserAuthorizationResult.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAccess = this.UserAuthorizationResult.AccessList.Contains("MARG_TO_TALLY");
                }

                if (!isAccess)
                {
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);

                    return;
                }

                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);

                    return;
                }

                MargGstr2IntegrationQuestionnaireForm margMapForm = new MargGstr2IntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                margMapForm.Show();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while opening the Marg map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Same gate as the other handlers, followed by the bank transactions form; its log text
        /// speaks of importing bank statements.
        /// </summary>
        private void btnMargBankToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccess = false;
                if (this.UserAuthorizationResult != null && this.UserAuthorizationResult.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAccess = this.UserAuthorizationResult.AccessList.Contains("MARG_TO_TALLY");
                }

                if (!isAccess)
                {
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);

                    return;
                }

                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);

                    return;
                }

                // Gets the same three shared dependencies as the questionnaire forms and is also
                // shown modelessly.
                MargBankTransactionsForm margBankTransactionsFormForm = new MargBankTransactionsForm(FileUtility, UiHelper, EntityMetadata);
                margBankTransactionsFormForm.Show();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while importing Marg Bank Statements. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Same gate as the other handlers; on success it opens the GSTR1 credit notes
        /// questionnaire form.
        /// </summary>
        private void btnMargGstr1CreditNotesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccess = false;
                if (this.UserAuthorizationResult != null && this.UserAuthorizationResult.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAccess = this.UserAuthorizationResult.AccessList.Contains("MARG_TO_TALLY");
                }

                if (!isAccess)
                {
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);

                    return;
                }

                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);

                    return;
                }

                MargGstr1CreditNotesIntegrationQuestionnaireForm margMapForm = new MargGstr1CreditNotesIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                margMapForm.Show();
            }
            catch (Exception ex)
            {
                // The message names the credit notes import, which lets log entries be told apart
                // from the other handlers' failures.
                string errorMessage = "Exception while importing Marg GSTR1 to Credit Notes. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Same gate as the other handlers; on success it opens the GSTR2 debit notes questionnaire
        /// form.
        /// </summary>
        private void btnMargGstr2DebitNotesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccess = false;
                if (this.UserAuthorizationResult != null && this.UserAuthorizationResult.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    isAccess = this.UserAuthorizationResult.AccessList.Contains("MARG_TO_TALLY");
                }

                if (!isAccess)
                {
                    this.ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);

                    return;
                }

                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);

                    return;
                }

                MargGstr2DebitNotesIntegrationQuestionnaireForm margMapForm = new MargGstr2DebitNotesIntegrationQuestionnaireForm(FileUtility, UiHelper, EntityMetadata);
                margMapForm.Show();
            }
            catch (Exception ex)
            {
                // As in the other handlers, the detail is logged while the dialog shows only the
                // fixed support text.
                string errorMessage = "Exception while importing Marg GSTR2 to Debit Notes. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        #endregion
    }
}
