/*
 * Click handlers on UploaderForm that each open one import window for the company chosen in
 * multiColumnCompanyNameComboBox, after a fixed chain of guards. Every handler first looks for its
 * own access keys in UserAuthorizationResult.AccessList, then calls IsCompanySelected and
 * IsValidTallyPortNumber, then resolves the company with GetCompany. From that company and the
 * port text it builds an EntityMetadata, a FileUtility and a UIHelper, asks
 * IsTallyAndPririRaCompanyMatch to confirm the company, and hands those same objects to the new
 * form, which is shown modelessly. Any exception raised on the way is logged through _logger and
 * shown with ShowErrorMessage instead of leaving the event handler.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using BusinessLayer.Interface;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Linq;
using log4net;
using System.Windows.Forms;
using Syncfusion.WinForms.Input;
using Utility;
using TallyServiceLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Tally.GSTR1.Json;
using JaldeTix.ECommerce.Jio;
using JaldeTix.ECommerce.Amazon;
using JaldeTix.ECommerce.Navision;
using JaldeTix.ECommerce.Marg;
using Utility.Interface;
using JaldeTix.Tally.Template.JournalByRow;
using JaldeTix.Tally.Template.PurchaseByColumn;
using JaldeTix.Tally.Template.PurchaseWithInventoryByColumn;
using JaldeTix.Tally.Template.SalesWithInventoryByColumn;
using JaldeTix.Tally.Template.PurchaseWithInventoryWithBatchByColumn;
using JaldeTix.Tally.Template.Bank;

namespace JaldeTix
{
    public partial class UploaderForm : Form
    {
        /// <summary>
        /// Opens JournalByRowTemplateFieldMappingForm. Either JOURNAL_BY_COLUMN_TEMPLATE_TO_TALLY
        /// or the broader EXCEL_TO_TALLY key grants access. For example, an AccessList holding only
        /// EXCEL_TO_TALLY passes this check, but the same list is refused by
        /// btnJioMartToTally_Click.
        /// </summary>
        private void btnJournalByRowTempate_Click(object sender, EventArgs e)
        {
            // The whole guard chain sits inside the try. An exception thrown by any check, lookup
            // or form constructor therefore ends in the catch below rather than in the WinForms
            // event dispatcher.
            try
            {
                // Starts false, so a null authorization result, a null AccessList and an empty
                // AccessList all fall through to the access-denied message. The null tests run
                // left to right and stop at the first failure, so AccessList is never read from a
                // null result.
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("JOURNAL_BY_COLUMN_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY"));
                }
                // Access is checked before anything else. A user without the key gets this message
                // even when no company is selected or the port text is invalid.
                if (!isAccessiable)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // Runs before SelectedValue is read below. If SelectedValue were null at that
                // point, ToString() would throw a NullReferenceException, and the user would see
                // the catch message instead of this prompt.
                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                // Runs before the port text is copied into the metadata, so in this handler
                // TallyServerPort only receives text that passed this check. The message tells the
                // user the accepted range is 9000 to 9999.
                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                // GetCompany maps the combo box value to a CompanyMaster. A null result gets the
                // same prompt as an empty selection and stops the handler before any helper object
                // is built.
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                if (_selectedCompany == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                // The metadata carries the selected company plus three empty strings. Only
                // TallyServerPort is filled in afterwards, copied as text straight from the port
                // box.
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                // New FileUtility and UIHelper instances are created on every click, and the
                // UIHelper is bound to this click's metadata. Editing the combo box or the port
                // box after the click does not change what this window was given.
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                // The company match uses the same UIHelper that is later passed to the form, so
                // the form starts with the helper that just confirmed the company. A mismatch
                // returns here before any form is constructed.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // Show() is modeless. The handler returns at once, each click builds another
                // independent window, and exceptions raised later inside that window are not
                // caught by this try.
                JournalByRowTemplateFieldMappingForm journalByRowTemplateFieldMappingForm = new JournalByRowTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                journalByRowTemplateFieldMappingForm.Show();
            }
            catch (Exception ex)
            {
                // The same detailed text goes to the log and to the user. ShowErrorMessage gets
                // false here, while every validation message in this file passes true.
                string error = "Exception while handling the Journal by Row Template form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Opens PurchaseByColumnTemplateFieldMappingForm. PURCHASE_TEMPLATE_TO_TALLY or
        /// EXCEL_TO_TALLY grants access, and the remaining guards follow
        /// btnJournalByRowTempate_Click step for step.
        /// </summary>
        private void btnPurchaseByColumnFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Example: a list holding only PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY is
                    // refused here, because neither Contains test matches. The two with-inventory
                    // template handlers accept that same list.
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("PURCHASE_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY"));
                }
                if (!isAccessiable)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // The company and port guards each return early with their own message, so a click
                // shows at most one validation message.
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                // Same fallback as the other handlers: a null CompanyMaster ends the handler with
                // the selection prompt, so EntityMetadata is only built from a resolved company.
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                if (_selectedCompany == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                // If IsTallyAndPririRaCompanyMatch throws instead of returning false, the catch
                // reports it with the purchase-by-column wording, not the mismatch message.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // The form receives exactly the fileUtility, uiHelper and entityMetadata used for
                // the checks above, and no authorization result.
                PurchaseByColumnTemplateFieldMappingForm purchaseTemplateFieldMappingForm = new PurchaseByColumnTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                purchaseTemplateFieldMappingForm.Show();
            }
            catch (Exception ex)
            {
                string error = "Exception while opening the purchase by column template form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Opens PurchaseWithInventoryByColumnTemplateFieldMappingForm. Its key,
        /// PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY, is also checked by
        /// btnPurchaseWithInventoryWithBatchByColumnFromTemplate_Click, so holding it opens both
        /// template forms.
        /// </summary>
        private void btnPurchaseWithInventoryByColumnFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                // A non-null CompanyMaster is required here. When it is missing, the handler
                // returns before the metadata, the file utility or the helper is created.
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                if (_selectedCompany == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                // A failed match leaves no window open and no state changed on UploaderForm. Only
                // locals were created, so the user can refresh the company and click again.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                PurchaseWithInventoryByColumnTemplateFieldMappingForm purchaseWithInventoryByColumnTemplateFieldMappingForm = new PurchaseWithInventoryByColumnTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                purchaseWithInventoryByColumnTemplateFieldMappingForm.Show();
            }
            catch (Exception ex)
            {
                // The catch text names the with-inventory template form, which tells this handler
                // apart in the log from the other near-identical handlers.
                string error = "Exception while opening the purchase with inventory by column template form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Opens SalesWithInventoryByColumnTemplateFieldMappingForm.
        /// SALES_WITH_INVENTORY_TEMPLATE_TO_TALLY or EXCEL_TO_TALLY grants access, and the objects
        /// handed to the form match those of the purchase template handlers.
        /// </summary>
        private void btnSalesWithInventoryByColumnFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Example: a list with EXCEL_TO_TALLY alone opens this sales form and every
                    // journal, purchase and bank handler in this file. A list holding only
                    // PURCHASE_TEMPLATE_TO_TALLY is refused here.
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("SALES_WITH_INVENTORY_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                if (_selectedCompany == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                // Metadata is created per click. Switching the company and clicking again opens a
                // second window bound to the new company, while the first window keeps its own.
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();

                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // No reference to the new form is kept on UploaderForm. After Show() returns, the
                // window's life is managed by WinForms and by the user closing it.
                SalesWithInventoryByColumnTemplateFieldMappingForm salesWithInventoryByColumnTemplateFieldMappingForm = new SalesWithInventoryByColumnTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                salesWithInventoryByColumnTemplateFieldMappingForm.Show();
            }
            catch (Exception ex)
            {
                string error = "Exception while opening the sales with inventory by column template form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Opens GSTR1JsonFieldMappingForm. Unlike the template handlers, EXCEL_TO_TALLY does not
        /// grant access here: only GSTR_TO_TALLY or GSTR1_JSON_TO_TALLY does.
        /// </summary>
        private void btnGSTR1JsonToSales_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Example: a list holding GSTR1_JSON_TO_TALLY but not GSTR_TO_TALLY still
                    // passes, because the two keys are joined with OR.
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("GSTR_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("GSTR1_JSON_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                // The UIHelper is built on the FileUtility created on the line above, and both
                // reach the GSTR1 form unchanged after the company match.
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                GSTR1JsonFieldMappingForm gstr1JsonFieldMappingForm = new GSTR1JsonFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                gstr1JsonFieldMappingForm.Show();
            }
            catch (Exception ex)
            {
                // The catch wording names the GSTR 1 Json to Sales form, so failures from this
                // handler can be found in the log by that phrase.
                string error = "Exception while opening the GSTR 1 Json to Sales form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        /// <summary>
        /// Opens PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingForm. It is guarded by
        /// PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY or EXCEL_TO_TALLY, the same pair as
        /// btnPurchaseWithInventoryByColumnFromTemplate_Click. Changing the key in only one of
        /// these two handlers would split what is now a single permission.
        /// </summary>
        private void btnPurchaseWithInventoryWithBatchByColumnFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                // A null company here returns with the selection prompt, the same as in
                // btnPurchaseWithInventoryByColumnFromTemplate_Click, whose flow this handler
                // repeats apart from the form type.
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                if (_selectedCompany == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingForm purchaseWithInventoryWithBatchByColumnTemplateFieldMappingForm = new PurchaseWithInventoryWithBatchByColumnTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                purchaseWithInventoryWithBatchByColumnTemplateFieldMappingForm.Show();
            }
            catch (Exception ex)
            {
                // The catch text names the batch template form, separating its log entries from
                // those of the non-batch template handler that checks the same key.
                string error = "Exception while opening the purchase with inventory with batch by column template form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        /// <summary>
        /// Opens PurchaseWithInventoryWithBatchForm. Its key is PURCHASE_WITH_INVENTORY_TO_TALLY,
        /// without TEMPLATE, so a list holding only PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY is
        /// refused here. EXCEL_TO_TALLY is also accepted.
        /// </summary>
        private void btnPurchaseWithInventoryWithBatch_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("PURCHASE_WITH_INVENTORY_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // The form is built from the same three objects as the template forms and gets no
                // UserAuthorizationResult.
                PurchaseWithInventoryWithBatchForm purchaseWithInventoryWithBatchForm = new PurchaseWithInventoryWithBatchForm(fileUtility, uiHelper, entityMetadata);
                purchaseWithInventoryWithBatchForm.Show();
            }
            catch (Exception ex)
            {
                string error = "Exception while opening the Purchase With Inventory With Batch form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        /// <summary>
        /// Opens JioMartToTallyForm. A single key, JIO_TO_TALLY, grants access, and EXCEL_TO_TALLY
        /// does not. A list holding only EXCEL_TO_TALLY gets the access-denied message here.
        /// </summary>
        private void btnJioMartToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("JIO_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                if (_selectedCompany == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // Unlike the template and bank forms, this form also receives
                // UserAuthorizationResult, the same object whose AccessList was just checked. That
                // argument is non-null here, because a null result never gets past the access
                // check.
                JioMartToTallyForm jioMartToTallyForm = new JioMartToTallyForm(fileUtility, uiHelper, entityMetadata, UserAuthorizationResult);
                jioMartToTallyForm.Show();
            }
            catch (Exception ex)
            {
                string error = "Exception while opening the JioMart to Tally form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        /// <summary>
        /// Opens AmazonToTallyForm. Only AMAZON_TO_TALLY grants access, and the guards and company
        /// match run in the same order as in btnJioMartToTally_Click.
        /// </summary>
        private void btnAmazonToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("AMAZON_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                if (_selectedCompany == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // Passes UserAuthorizationResult as the fourth argument, as
                // btnJioMartToTally_Click, btnMargToTally_Click and btnNavisionToTally_Click do.
                AmazonToTallyForm amazonToTallyForm = new AmazonToTallyForm(fileUtility, uiHelper, entityMetadata, UserAuthorizationResult);
                amazonToTallyForm.Show();
            }
            catch (Exception ex)
            {
                // The catch text names the Amazon B2B To Tally form, so log entries from this
                // handler carry that wording rather than the form's type name.
                string error = "Exception while opening the Amazon B2B To Tally form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        /// <summary>
        /// Opens BankOrCashWithForeignCurrencyForm with BANK_TO_TALLY or EXCEL_TO_TALLY.
        /// btnBankOrCashWithForeignCurrencyTemplate_Click checks BANK_TEMPLATE_TO_TALLY instead, so
        /// the direct and template bank forms can be granted separately. EXCEL_TO_TALLY opens both.
        /// </summary>
        private void btnBankOrCashWithForeignCurrency_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("BANK_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // Receives the same three objects as the template forms. The company the form
                // works on is fixed by the entityMetadata built in this click.
                BankOrCashWithForeignCurrencyForm bankOrCashWithForeignCurrencyForm = new BankOrCashWithForeignCurrencyForm(fileUtility, uiHelper, entityMetadata);
                bankOrCashWithForeignCurrencyForm.Show();
            }
            catch (Exception ex)
            {
                string error = "Exception while opening the Bank/Cash With Currency form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        /// <summary>
        /// Opens MargToTallyForm. MARG_TO_TALLY is the only key accepted, and the form also
        /// receives UserAuthorizationResult.
        /// </summary>
        private void btnMargToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("MARG_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                // As in the other platform handlers, a null CompanyMaster stops the handler before
                // EntityMetadata is created.
                if (_selectedCompany == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                MargToTallyForm margToTallyForm = new MargToTallyForm(fileUtility, uiHelper, entityMetadata, UserAuthorizationResult);
                margToTallyForm.Show();
            }
            catch (Exception ex)
            {
                // The catch text names the Marg to Tally form, and the message is both logged and
                // shown, with the flag set to false.
                string error = "Exception while opening the Marg to Tally form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        /// <summary>
        /// Opens NavisionToTallyForm. Any one of NAVISION_TO_TALLY, NAVISION_PURCHASE_TO_TALLY or
        /// NAVISION_SALES_TO_TALLY is enough. For example, a list holding only
        /// NAVISION_SALES_TO_TALLY opens the form.
        /// </summary>
        private void btnNavisionToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // The three keys are ORed, and none of them is EXCEL_TO_TALLY, so a list with
                    // just that general key is refused here.
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("NAVISION_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("NAVISION_PURCHASE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("NAVISION_SALES_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                if (_selectedCompany == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // The form gets the full UserAuthorizationResult, so it still has access to which
                // of the three Navision keys the user holds.
                NavisionToTallyForm navisionToTallyForm = new NavisionToTallyForm(fileUtility, uiHelper, entityMetadata, UserAuthorizationResult);
                navisionToTallyForm.Show();
            }
            catch (Exception ex)
            {
                string error = "Exception while opening the Navision to Tally form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        /// <summary>
        /// Opens BankWithForeignCurrencyTemplateFieldMappingForm. BANK_TEMPLATE_TO_TALLY or
        /// EXCEL_TO_TALLY grants access.
        /// </summary>
        private void btnBankOrCashWithForeignCurrencyTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isAccessiable = false;
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Example: a list holding only BANK_TO_TALLY is refused here but opens
                    // btnBankOrCashWithForeignCurrency_Click. A list with EXCEL_TO_TALLY opens
                    // both bank handlers.
                    isAccessiable = (UserAuthorizationResult.AccessList.Contains("BANK_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY"));
                }
                if (!isAccessiable)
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
                //selected company
                string selectedCompanyId = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                BusinessEntity.CompanyMaster _selectedCompany = GetCompany(selectedCompanyId);
                if (_selectedCompany == null)
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }
                IEntityMetadata entityMetadata = new EntityMetadata(_selectedCompany, "", "", "");
                entityMetadata.TallyServerPort = textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new global::Utility.FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // The template form gets the same fileUtility, uiHelper and entityMetadata that
                // passed the company match, and no authorization result.
                BankWithForeignCurrencyTemplateFieldMappingForm bankOrCashWithForeignCurrencyTemplateFieldMappingForm = new BankWithForeignCurrencyTemplateFieldMappingForm(fileUtility, uiHelper, entityMetadata);
                bankOrCashWithForeignCurrencyTemplateFieldMappingForm.Show();
            }
            catch (Exception ex)
            {
                // The catch text names the Bank/Cash With Foreign Currency Template form,
                // distinguishing it in the log from the non-template bank handler.
                string error = "Exception while opening the Bank/Cash With Foreign Currency Template to Tally form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
    }
}
