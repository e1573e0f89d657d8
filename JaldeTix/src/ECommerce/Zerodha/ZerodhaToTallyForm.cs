/*
 * Gates three Zerodha imports behind the ZERODHA_TO_TALLY permission and the company-match check
 * from the UI helper: contract notes, tax PnL, and DP and AMC charges. After both checks pass,
 * each import opens its own processing form non-modally. Each handler passes the injected file
 * utility, UI helper and entity metadata unchanged to the form it creates. Failures are written to
 * the log in full, but the user sees only the generic support notice, because every catch passes
 * false to ShowErrorMessage.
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

namespace JaldeTix.ECommerce.Zerodha
{
    public partial class ZerodhaToTallyForm : Form
    {
        /// <summary>
        /// Passed to each processing form; the constructor also reads the company id and the ledger
        /// map from it.
        /// </summary>
        private BusinessEntity.Interface.IEntityMetadata EntityMetadata;
        private global::Utility.Interface.IFileUtility FileUtility;
        private JaldeTix.Helper.Interface.IUIHelper UiHelper;
        /// <summary>
        /// Taken once from EntityMetadata.Company.Guid; as a Guid value it does not follow later
        /// changes to the metadata.
        /// </summary>
        private readonly Guid _companyId;
        public Guid CompanyId => _companyId;
        /// <summary>
        /// May be null. A null result, a null access list or an empty list each leave the handlers
        /// with no access.
        /// </summary>
        private UserAuthorizationResult UserAuthorizationResult = null;
        private readonly ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The empty dictionary from this initializer is replaced in the constructor by whatever
        /// EntityMetadata.Ledgers returns at that moment.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// entityMetadata and its Company must be non-null. Both are read before
        /// InitializeComponent, so a null throws before the buttons are built.
        /// </summary>
        public ZerodhaToTallyForm(global::Utility.Interface.IFileUtility fileUtility, JaldeTix.Helper.Interface.IUIHelper uiHelper,
            IEntityMetadata entityMetadata, UserAuthorizationResult userAuthorizationResult)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this._companyId = this.EntityMetadata.Company.Guid;
            ledgersMap = this.EntityMetadata.Ledgers;
            UserAuthorizationResult = userAuthorizationResult;
            InitializeComponent();
        }

        /// <summary>
        /// With true, the caller's text is shown; with false, the generic support notice is shown.
        /// A failing dialog is logged and rethrown.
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
        /// Any exception from the UI helper is logged here and then rethrown into the calling
        /// handler's catch, which logs it again.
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
        /// The designer wires this handler to the Contract Notes button; it opens the
        /// contract-notes processing form.
        /// </summary>
        private void btnZerodhaGstr1ToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccessForThisForm = false;

                // All three null and empty checks must pass before Contains is called; otherwise
                // access stays false.
                if (this.UserAuthorizationResult != null && this.UserAuthorizationResult.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    hasAccessForThisForm = this.UserAuthorizationResult.AccessList.Contains("ZERODHA_TO_TALLY");
                }

                if (!hasAccessForThisForm)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // Runs only after access is granted, so a user without access never triggers the
                // company check.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                JaldeTix.StockBroker.Zerodha.ContractNotes.ZerodhaContractNotesProcessingForm zerodhaContractNotesProcessingForm = new JaldeTix.StockBroker.Zerodha.ContractNotes.ZerodhaContractNotesProcessingForm(this.FileUtility, this.UiHelper, this.EntityMetadata);
                // Non-modal, so the handler returns immediately, and repeated clicks open
                // additional contract-notes windows.
                zerodhaContractNotesProcessingForm.Show();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while opening the Zerodha map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                // false hides the exception text from the user; only the log entry above carries
                // the detail.
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Same two checks as the contract-notes handler, with the same ZERODHA_TO_TALLY entry;
        /// opens the tax PnL processing form.
        /// </summary>
        private void btnZerodhaTaxPnlToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccessForThisForm = false;

                if (this.UserAuthorizationResult != null && this.UserAuthorizationResult.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    hasAccessForThisForm = this.UserAuthorizationResult.AccessList.Contains("ZERODHA_TO_TALLY");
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

                JaldeTix.StockBroker.Zerodha.TaxPnl.ZerodhaTaxPnlProcessingForm zerodhaTaxPnlProcessingForm = new JaldeTix.StockBroker.Zerodha.TaxPnl.ZerodhaTaxPnlProcessingForm(this.FileUtility, this.UiHelper, this.EntityMetadata);
                zerodhaTaxPnlProcessingForm.Show();
            }
            catch (Exception ex)
            {
                // All three handlers share this log text, and the dialog shows only the generic
                // notice.
                string exceptionMessage = "Exception while opening the Zerodha map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Handles the DP And AMC Charges button with the same two checks and the same permission
        /// entry as the other two handlers.
        /// </summary>
        private void btnZerodhaDpAmcChargesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccessForThisForm = false;

                if (this.UserAuthorizationResult != null && this.UserAuthorizationResult.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    hasAccessForThisForm = this.UserAuthorizationResult.AccessList.Contains("ZERODHA_TO_TALLY");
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

                JaldeTix.StockBroker.Zerodha.DpAndAmcCharges.ZerodhaDpAndAmcProcessingForm zerodhaDpAndAmcProcessingForm = new JaldeTix.StockBroker.Zerodha.DpAndAmcCharges.ZerodhaDpAndAmcProcessingForm(this.FileUtility, this.UiHelper, this.EntityMetadata);
                // Like the other two handlers, each click creates a new form instance, and the
                // handler does not wait for it to close.
                zerodhaDpAndAmcProcessingForm.Show();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while opening the Zerodha map form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exceptionMessage);
                // false again: the user sees the generic support notice, and the exception detail
                // goes only to the log.
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }
    }
}
