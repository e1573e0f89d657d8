/*
 * Opens one import, template-mapping or BI report window for the company chosen in the company
 * combo box, with one click handler per window. Every handler runs the same gates in the same
 * order. First it checks an access key against UserAuthorizationResult.AccessList, then that a
 * company is selected, then the Tally port. It then builds an EntityMetadata holding the company
 * and the port text, a FileUtility, and a UIHelper made from both. Only once that helper exists
 * can the Tally/PririRa company match be checked, because the check takes the helper. If any gate
 * fails, the handler shows a message and returns before any window is created.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using System;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using JaldeTix.Tally.Bank;
using JaldeTix.Tally.Template.Purchase;
using JaldeTix.Tally.Template.Sales;
using JaldeTix.Tally.Template.SalesWithInventory;
using JaldeTix.Tally.Template.PurchaseWithInventory;
using JaldeTix.Tally.GSTR2B;
using JaldeTix.Tally.GSTR2A;
using JaldeTix.Reports.Sales;
using JaldeTix.Reports.Purchase;
using JaldeTix.Tally.GSTR1.EInvoice;
using JaldeTix.Tally.Template.Bank;
using JaldeTix.Tally.Template.SalesByColumn;
using JaldeTix.Tally.Template.JournalByColumn;

namespace JaldeTix
{
    public partial class UploaderForm : Form
    {
        /// <summary>
        /// Opens the bank statement import window. Access is granted by either BANK_TO_TALLY or the
        /// broader EXCEL_TO_TALLY key, so a user holding only EXCEL_TO_TALLY also reaches this
        /// window. Anything thrown in the body, including by the window's constructor, is logged
        /// and shown to the user rather than passed up to the caller.
        /// </summary>
        private void btnBankFileImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts false, so a null authorization result, a null access list or an empty
                // list all fall through to the denial below. Only a list containing one of the two
                // keys sets it to true.
                bool isValidAccess = false;
                // The Any() guard skips the Contains calls for an empty list; the result is the
                // same as for a list without either key.
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("BANK_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                // Access is checked before the company and port, so an unauthorised user hears
                // about access first, whatever else is unset on the form.
                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                // Only the true/false result is used here. The port text itself is later stored as
                // the raw string from the text box, not as a parsed number.
                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                // Relies on IsCompanySelected having passed. If SelectedValue were null, ToString
                // would throw a NullReferenceException, which the catch block below reports as a
                // failure to open the form.
                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // In this handler the company looked up for the selected GUID goes straight into
                // the metadata constructor. The three trailing arguments are empty strings here,
                // as in every handler in this file.
                IEntityMetadata entityMetadata = new EntityMetadata(this.GetCompany(companyGuidString), "", "", "");
                // The port has to be on the metadata before UIHelper is built, because the helper
                // receives this same metadata instance.
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                // A new FileUtility and UIHelper are created on every click, so windows opened by
                // separate clicks never share these helper instances.
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                // This is the last gate because it needs the helper. When the companies differ, no
                // window is created and the user is asked to refresh the company.
                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                BankToTallyUploadForm bankToTallyUploadForm = new BankToTallyUploadForm(fileUtility, uiHelper, entityMetadata);
                // Show is modeless, so the handler returns at once and the new window runs
                // alongside the uploader form. A second click opens a second, independent window.
                bankToTallyUploadForm.Show();
            }
            catch (Exception exception)
            {
                // The exception detail is built once and used for both the log entry and the
                // on-screen message, so the user sees the same text that is logged. Validation
                // messages above pass true to ShowErrorMessage and this exception path passes
                // false; every handler here that reports exceptions on screen keeps that split.
                string exceptionMessage = "Exception while opening the Bank File Import form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Opens the purchase template field-mapping window; PURCHASE_TEMPLATE_TO_TALLY or
        /// EXCEL_TO_TALLY grants access. Unlike the bank file import handler, it puts the company
        /// lookup in a local and rejects a null result before building metadata.
        /// </summary>
        private void btnPurchaseFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Example: a list of ["EXCEL_TO_TALLY"] makes this true. A list of
                    // ["SALES_TEMPLATE_TO_TALLY"] leaves it false, because only the two keys named
                    // on this line are tested.
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("PURCHASE_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // A blank selection stops here, before the port is looked at, so an invalid port
                // goes unreported until a company is picked.
                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // A GUID that is selected but matches no company gives null here. That case gets
                // the same message as having no selection, so the user sees "select the company"
                // either way.
                CompanyMaster companMaster = this.GetCompany(companyGuidString);
                if (companMaster == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                // Only a non-null company reaches this point, because the null case returned just
                // above.
                IEntityMetadata entityMetadata = new EntityMetadata(companMaster, "", "", "");
                // The port string is read at click time. Editing the port text box later does not
                // change the value stored on this metadata.
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                // The helper passed here is the same one the mapping form receives below, so the
                // window works with the company and port that passed this check.
                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The mapping form takes the three objects in the order file utility, helper,
                // metadata. The sales, inventory, bank, column, journal and GSTR mapping forms in
                // this file take them in the same order.
                PurchaseTemplateFieldMappingForm purchaseTemplateFieldMappingForm = new PurchaseTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                purchaseTemplateFieldMappingForm.Show();
            }
            catch (Exception exception)
            {
                // The message names the purchase template form, so the log shows which button
                // failed.
                string exceptionMessage = "Exception while opening the purchase template form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Opens the sales template field-mapping window; SALES_TEMPLATE_TO_TALLY or EXCEL_TO_TALLY
        /// grants access. The same SALES_TEMPLATE_TO_TALLY key also opens the sales-by-column
        /// window further down, so granting one grants both.
        /// </summary>
        private void btnSalesFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("SALES_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // Same order as every other handler: access, company, port. Whichever check fails
                // first decides which message the user sees.
                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // A null result is treated as "no company selected" and ends the click without
                // touching Tally.
                CompanyMaster companyMaster = this.GetCompany(companyGuidString);
                if (companyMaster == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                IEntityMetadata entityMetadata = new EntityMetadata(companyMaster, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                // The check runs with the port already set on the metadata held by uiHelper, so a
                // mismatch is judged against the port typed at click time.
                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                SalesTemplateFieldMappingForm salesTemplateFieldMappingForm = new SalesTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                // The handler keeps no reference to the new form once this method returns.
                salesTemplateFieldMappingForm.Show();
            }
            catch (Exception exception)
            {
                // Exceptions from any step, from the company lookup through the form's
                // constructor, are reported with this sales template message.
                string exceptionMessage = "Exception while opening the sales template form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Opens the sales-with-inventory template field-mapping window;
        /// SALES_WITH_INVENTORY_TEMPLATE_TO_TALLY or EXCEL_TO_TALLY grants access. It runs the same
        /// gates as the plain sales template handler, including the null company check.
        /// </summary>
        private void btnSalesWithInventoryFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Holding only SALES_TEMPLATE_TO_TALLY does not satisfy this line; the plain
                    // and with-inventory sales windows have separate keys and share only
                    // EXCEL_TO_TALLY.
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("SALES_WITH_INVENTORY_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // The company is resolved once and the same object is used for the metadata, so
                // the window and the match check see the same company.
                CompanyMaster companyMaster = this.GetCompany(companyGuidString);
                if (companyMaster == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                IEntityMetadata entityMetadata = new EntityMetadata(companyMaster, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The local reuses the name salesTemplateFieldMappingForm but holds the
                // with-inventory mapping form. Only the type on this line decides which window
                // opens.
                SalesWithInventoryTemplateFieldMappingForm salesTemplateFieldMappingForm = new SalesWithInventoryTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                salesTemplateFieldMappingForm.Show();
            }
            catch (Exception exception)
            {
                // The message names the with-inventory form, which tells it apart in the log from
                // the plain sales template failures above.
                string exceptionMessage = "Exception while opening the sales with inventory template form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Opens the purchase-with-inventory template field-mapping window;
        /// PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY or EXCEL_TO_TALLY grants access. Its gates are
        /// the same as the purchase template handler's, including rejecting a null company.
        /// </summary>
        private void btnPurchaseWithInventoryFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // The with-inventory purchase key is separate from PURCHASE_TEMPLATE_TO_TALLY;
                    // a user holding only the plain purchase key is denied here.
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // If the selected GUID has no company, the user is told to select a company rather
                // than being shown an exception.
                CompanyMaster companyMaster = this.GetCompany(companyGuidString);
                if (companyMaster == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                IEntityMetadata entityMetadata = new EntityMetadata(companyMaster, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                // A mismatch returns before the mapping form is constructed, so that form never
                // runs against a company that failed this check.
                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The form gets fresh file utility and helper instances, built for this click
                // only.
                PurchaseWithInventoryTemplateFieldMappingForm formPurchaseWithInventoryTemplateFieldMappingForm = new PurchaseWithInventoryTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                formPurchaseWithInventoryTemplateFieldMappingForm.Show();
            }
            catch (Exception exception)
            {
                string exceptionMessage = "Exception while opening the purchase with inventory template form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Opens the bank template field-mapping window, which is separate from the bank file
        /// import window above. It uses the BANK_TEMPLATE_TO_TALLY key rather than BANK_TO_TALLY,
        /// and it rejects a null company, which the import handler does not do.
        /// </summary>
        private void btnBankTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Example: a list of ["BANK_TO_TALLY"] opens the bank file import window but
                    // fails here. EXCEL_TO_TALLY opens both.
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("BANK_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // The lookup result decides the outcome: null ends the click with the selection
                // message, and anything else is wrapped in metadata below.
                CompanyMaster companyMaster = this.GetCompany(companyGuidString);
                if (companyMaster == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                IEntityMetadata entityMetadata = new EntityMetadata(companyMaster, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                // The same helper instance is used for this check and handed to the bank template
                // form.
                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                BankTemplateFieldMappingForm bankTemplateFieldMappingForm = new BankTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                bankTemplateFieldMappingForm.Show();
            }
            catch (Exception exception)
            {
                // The bank template failure message differs from the bank file import one, so the
                // log shows which of the two bank buttons raised it.
                string exceptionMessage = "Exception while opening the bank template form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Opens the sales-by-column template field-mapping window. It checks
        /// SALES_TEMPLATE_TO_TALLY, the same key as the sales template handler, or EXCEL_TO_TALLY,
        /// so no key grants this window without also granting that one.
        /// </summary>
        private void btnSalesByColumnFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // This key test matches the sales template handler's key test exactly, so
                    // changing the key name for one of the two windows means editing both lines.
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("SALES_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // The null company is rejected before any helper is created.
                CompanyMaster companyMaster = this.GetCompany(companyGuidString);
                if (companyMaster == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                IEntityMetadata entityMetadata = new EntityMetadata(companyMaster, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The column-based mapping form takes the same constructor arguments, in the same
                // order, as the other template mapping forms.
                SalesByColumnTemplateFieldMappingForm salesByColumnTemplateFieldMappingForm = new SalesByColumnTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                salesByColumnTemplateFieldMappingForm.Show();
            }
            catch (Exception exception)
            {
                // The message says "sales by column", which separates its log entries from the
                // plain sales template handler that shares its access key.
                string exceptionMessage = "Exception while opening the sales by column template form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        #region- GSTR 2B to Purchase -

        /// <summary>
        /// Opens the GSTR 2B to purchase mapping window. Access comes from GSTR_TO_TALLY or
        /// GSTR2B_TO_TALLY; EXCEL_TO_TALLY does not count here. The company lookup goes straight
        /// into the metadata without a local null check, as in the bank file import handler.
        /// </summary>
        private void btnGSTR2BToPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Example: a user with ["EXCEL_TO_TALLY"] opens eight of the windows in this
                    // file but is denied here. A user with ["GSTR_TO_TALLY"] opens all three GSTR
                    // windows.
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("GSTR_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("GSTR2B_TO_TALLY");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // The GetCompany result goes directly into the metadata constructor; any exception
                // it causes is reported through the catch below with the GSTR 2B message.
                IEntityMetadata entityMetadata = new EntityMetadata(this.GetCompany(companyGuidString), "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                // As in the other handlers, a mismatch stops the click before the GSTR 2B form is
                // built.
                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                GSTR2BFieldMappingForm gstr2BFieldMappingForm = new GSTR2BFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                // The GSTR 2B form is constructed with the same argument order as the template
                // mapping forms.
                gstr2BFieldMappingForm.Show();
            }
            catch (Exception exception)
            {
                // The GSTR 2B wording in this message tells it apart from the GSTR 2A handler,
                // whose steps are otherwise the same.
                string exceptionMessage = "Exception while opening the GSTR 2B to Purchase form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        #endregion

        #region- GSTR 2A to Purchase-

        /// <summary>
        /// Opens the GSTR 2A to purchase mapping window; GSTR_TO_TALLY or GSTR2A_TO_TALLY grants
        /// access. Apart from the key and the form type, its steps are the same as the GSTR 2B
        /// handler's.
        /// </summary>
        private void btnGSTR2AToPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // GSTR2B_TO_TALLY alone does not open this window; only the shared
                    // GSTR_TO_TALLY key covers both GSTR purchase windows.
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("GSTR_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("GSTR2A_TO_TALLY");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // The company lookup is passed straight into the metadata, as in the GSTR 2B
                // handler.
                IEntityMetadata entityMetadata = new EntityMetadata(this.GetCompany(companyGuidString), "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Each click builds a new GSTR 2A form with its own helpers.
                GSTR2AFieldMappingForm gstr2AFieldMappingForm = new GSTR2AFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                gstr2AFieldMappingForm.Show();
            }
            catch (Exception exception)
            {
                string exceptionMessage = "Exception while opening the GSTR 2A to Purchase form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        #endregion

        /// <summary>
        /// Opens the sales BI report window; TALLY_BI_REPORTS or TALLY_SALES_BI_REPORTS grants
        /// access. The report form takes only the metadata and the helper, in that order, but a
        /// FileUtility is still created because UIHelper is built from it.
        /// </summary>
        private void btnSalesDashboardBI_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // TALLY_BI_REPORTS covers both this window and the purchase BI window, while
                    // TALLY_SALES_BI_REPORTS covers only this one.
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("TALLY_BI_REPORTS") || UserAuthorizationResult.AccessList.Contains("TALLY_SALES_BI_REPORTS");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // The company lookup goes directly into the metadata here, with no local null
                // check.
                IEntityMetadata entityMetadata = new EntityMetadata(this.GetCompany(companyGuidString), "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                // The match check runs before the report form is constructed, so the report window
                // never opens for a company that fails it.
                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The argument order is metadata first, then helper, which is the reverse of the
                // mapping forms' order.
                SalesInventoryReportForm salesInventoryReportForm = new SalesInventoryReportForm(entityMetadata, uiHelper);
                salesInventoryReportForm.Show();
            }
            catch (Exception exception)
            {
                // Unlike the mapping handlers, this handler logs the exception and then rethrows
                // it with `throw;`, which keeps the original stack trace. No message box is shown
                // from here, so what the user sees depends on how exceptions raised from UI event
                // handlers are handled by the application.
                _logger.Error("Exception while getting sales BI report form. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #region - GSTR1 EInvoice To Sales -

        /// <summary>
        /// Opens the GSTR 1 e-invoice to sales mapping window; GSTR_TO_TALLY or
        /// GSTR1_EINVOICE_TO_TALLY grants access. Like the other GSTR handlers, it does not accept
        /// EXCEL_TO_TALLY and it passes the company lookup straight into the metadata.
        /// </summary>
        private void btnGSTR1EInvoiceToSales_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // GSTR_TO_TALLY is the one key shared by all three GSTR windows; each also has
                    // its own narrower key.
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("GSTR_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("GSTR1_EINVOICE_TO_TALLY");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // The lookup result is used as is to build the metadata for the e-invoice window.
                IEntityMetadata entityMetadata = new EntityMetadata(this.GetCompany(companyGuidString), "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The e-invoice form takes the same three objects, in the same order, as the GSTR
                // purchase forms.
                GSTR1EInvoiceFieldMappingForm gstr1EInvoiceFieldMappingForm = new GSTR1EInvoiceFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                gstr1EInvoiceFieldMappingForm.Show();
            }
            catch (Exception exception)
            {
                // Exceptions here are logged and shown, not rethrown; of the handlers in this
                // file, only the two BI handlers rethrow.
                string exceptionMessage = "Exception while opening the GSTR 1 EInvoice to Sales form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        #endregion

        /// <summary>
        /// Opens the purchase BI report window; TALLY_BI_REPORTS or TALLY_PURCHASE_BI_REPORTS
        /// grants access. It mirrors the sales BI handler, including the metadata-then-helper
        /// argument order and rethrowing after logging.
        /// </summary>
        private void btnPurchaseDashboardBI_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // TALLY_SALES_BI_REPORTS does not open this window; only the shared
                    // TALLY_BI_REPORTS key covers both dashboards.
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("TALLY_BI_REPORTS") || UserAuthorizationResult.AccessList.Contains("TALLY_PURCHASE_BI_REPORTS");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                IEntityMetadata entityMetadata = new EntityMetadata(this.GetCompany(companyGuidString), "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The report form receives the same metadata instance that the company match check
                // just ran against through uiHelper.
                PurchaseInventoryReportForm purchaseInventoryReportForm = new PurchaseInventoryReportForm(entityMetadata, uiHelper);
                purchaseInventoryReportForm.Show();
            }
            catch (Exception exception)
            {
                // As in the sales BI handler, the exception is logged and rethrown rather than
                // shown here, so it leaves this method.
                _logger.Error("Exception while getting purchase BI report form. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Opens the journal-by-column template field-mapping window;
        /// JOURNAL_BY_COLUMN_TEMPLATE_TO_TALLY or EXCEL_TO_TALLY grants access. Its steps match the
        /// template handlers that reject a null company before building metadata.
        /// </summary>
        private void btnJournalByColumnTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isValidAccess = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isValidAccess = UserAuthorizationResult.AccessList.Contains("JOURNAL_BY_COLUMN_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!isValidAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string companyGuidString = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // A null lookup is reported as a missing selection, which keeps exceptions out of
                // this path for unknown GUIDs.
                CompanyMaster companyMaster = this.GetCompany(companyGuidString);
                if (companyMaster == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                IEntityMetadata entityMetadata = new EntityMetadata(companyMaster, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!this.IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The journal form gets the same argument order as the other template mapping
                // forms, so the objects built above pass through unchanged.
                JournalByColumnTemplateFieldMappingForm journalByColumnTemplateFieldMappingForm = new JournalByColumnTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                journalByColumnTemplateFieldMappingForm.Show();
            }
            catch (Exception exception)
            {
                // This message says "handling" rather than "opening", but it is logged and shown
                // the same way as the other template handlers' messages.
                string exceptionMessage = "Exception while handling the Journal by Column Template form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }
    }
}
