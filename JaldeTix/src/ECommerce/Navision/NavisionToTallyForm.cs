/*
 * Opens one of three Navision import forms from a small button form, but only after two checks on
 * each click. Each click handler first looks for a broad or a specific code in the user's access
 * list, then asks the UI helper whether the Tally and PririRa companies match, and only then
 * creates and shows the target form. The file utility, UI helper and entity metadata passed to the
 * constructor are handed unchanged to every form it opens. Any exception while checking or opening
 * is logged with full detail, while the user sees only a generic error dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Interface;
using Utility;
using Utility.Interface;
using log4net;
using JaldeTix.Helper.Interface;

namespace JaldeTix.ECommerce.Navision
{
    public partial class NavisionToTallyForm : Form
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// The empty dictionary here is replaced in the constructor by whatever
        /// EntityMetadata.Ledgers returns.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        private IFileUtility FileUtility;
        private JaldeTix.Helper.Interface.IUIHelper UiHelper;
        private UserAuthorizationResult UserAuthorizationResult;
        public Guid CompanyId { get; }

        /// <summary>
        /// entityMetadata and its Company must be non-null, because both are read before
        /// InitializeComponent runs; an exception here means no controls are created.
        /// </summary>
        public NavisionToTallyForm(IFileUtility fileUtility, JaldeTix.Helper.Interface.IUIHelper uiHelper, IEntityMetadata entityMetadata, UserAuthorizationResult userAuthorizationResult)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            ledgersMap = EntityMetadata.Ledgers;
            UserAuthorizationResult = userAuthorizationResult;

            InitializeComponent();
        }

        /// <summary>
        /// When showDetailException is false, the message argument is not shown and a fixed support
        /// text appears instead. A failure while showing the dialog is logged and rethrown to the
        /// caller.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(text: message, caption: "ERROR", buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(text: "There is some exception while running the application. Kindly contact the support.", caption: "ERROR", buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Logs and rethrows, so a failure here reaches the calling click handler's catch block,
        /// which logs it a second time and shows the generic dialog.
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

        /// <summary>
        /// The access check runs before the company check, so a user without access never triggers
        /// the company comparison; the form opens only when both checks pass.
        /// </summary>
        private void btnNavisionPurchaseToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;
                // A null result, a null list or an empty list all leave hasAccess false, which
                // denies access. For example, a list holding only "NAVISION_SALES_TO_TALLY" is
                // refused here but accepted by the Sales button.
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = UserAuthorizationResult.AccessList.Contains("NAVISION_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("NAVISION_PURCHASE_TO_TALLY");
                }
                if (!hasAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Show is modeless, so this form stays usable, and every click that passes both
                // checks opens another separate instance.
                var obj = new JaldeTix.ECommerce.Navision.Purchase.NavisionPurchaseForm(FileUtility, UiHelper, EntityMetadata);
                obj.Show();
            }
            catch (Exception ex)
            {
                string message = "Exception while opening Navision Purchase form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                // Passing false means the exception detail built above goes only to the log, and
                // the user sees the fixed support text.
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Same sequence as the Purchase handler; here the specific code accepted alongside
        /// "NAVISION_TO_TALLY" is "NAVISION_SALES_TO_TALLY".
        /// </summary>
        private void btnNavisionSalesToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = UserAuthorizationResult.AccessList.Contains("NAVISION_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("NAVISION_SALES_TO_TALLY");
                }
                if (!hasAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                var obj = new JaldeTix.ECommerce.Navision.Sales.NavisionSalesForm(FileUtility, UiHelper, EntityMetadata);
                obj.Show();
            }
            catch (Exception ex)
            {
                string message = "Exception while opening Navision Sales form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Accepts the same two codes as the Purchase handler, so any user allowed to open Navision
        /// Purchase can also open Delivery Challan Purchase.
        /// </summary>
        private void btnNavisionDeliveryChallanPurchaseToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = UserAuthorizationResult.AccessList.Contains("NAVISION_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("NAVISION_PURCHASE_TO_TALLY");
                }
                if (!hasAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Takes the same three dependencies as the other two forms, so all of them share
                // this form's metadata and helpers.
                var obj = new JaldeTix.ECommerce.Navision.Purchase.NavisionDeliveryChallanPurchaseForm(FileUtility, UiHelper, EntityMetadata);
                obj.Show();
            }
            catch (Exception ex)
            {
                string message = "Exception while opening Navision Delivery Challan Purchase form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
    }
}
