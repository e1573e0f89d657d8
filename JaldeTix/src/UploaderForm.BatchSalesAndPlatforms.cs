/*
 * Opens the import windows for sales with inventory and batch, credit and debit notes, bank PDFs,
 * journals with inventory, several e-commerce sources and Zerodha, each from its own button on the
 * uploader form. Every handler runs the same gate in the same order: a permission code in
 * UserAuthorizationResult.AccessList, a selected company, a valid Tally port, then a match between
 * the Tally company and the PririRa company checked through a UIHelper. Only after the first three
 * checks pass does a handler build an EntityMetadata from the company and port and pair it with a
 * new FileUtility and UIHelper. If the match check also passes, it shows the target form
 * non-modally. Any failed check stops the handler with a message, and most handlers also log and
 * report unexpected exceptions. The Dispose override releases the designer component container
 * before the base form is disposed.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.ECommerce.Flipkart;
using JaldeTix.ECommerce.Meesho;
using JaldeTix.ECommerce.Shopify;
using JaldeTix.ECommerce.Zerodha;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Tally.Bank;
using JaldeTix.Tally.Template.SalesWithInventoryWithBatch;
using System;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using JaldeTix.Tally.Template.CreditNotesByColumn;
using JaldeTix.Tally.Template.DebitNotesByColumn;
using JaldeTix.Tally.Template.SalesWithInventoryWithBatchByColumn;

namespace JaldeTix
{
    public partial class UploaderForm : Form
    {
        #region Button Events
        /// <summary>
        /// Opens SalesWithInventoryWithBatchForm. Either the dedicated sales-with-inventory code or
        /// the general EXCEL_TO_TALLY code grants access, so a user holding only the broad Excel
        /// permission also gets in.
        /// </summary>
        private void btnSalesWithInventoryWithBatch_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts false so that a missing authorization result, a null access list or an
                // empty list all fall through to the access-denied message below.
                bool IsAccess = false;

                // The null tests must stay ahead of Contains: && short-circuits, so AccessList is
                // never read when UserAuthorizationResult is null. Any() does not change the
                // outcome, because Contains on an empty list is already false; it only skips the
                // two lookups.
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Example: with AccessList = ["EXCEL_TO_TALLY"], the first Contains is false
                    // and the second is true, so IsAccess becomes true and the handler moves on to
                    // the company check.
                    IsAccess = UserAuthorizationResult.AccessList.Contains("SALES_WITH_INVENTORY_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!IsAccess)
                {
                    // Each guard shows its message and returns at once, so only the first failed
                    // check is reported and nothing after it runs, and no form is created.
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // This check runs before SelectedValue is read and converted with ToString below,
                // so it has to keep its place ahead of that read.
                if (!IsCompanySelected())
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                // The port text is later copied into TallyServerPort as a raw string without
                // parsing, so this check is the only point in this handler where the port is
                // validated before it reaches the metadata.
                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                // The selected value is the company GUID in string form, used as the key for
                // GetCompany.
                string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                CompanyMaster Company = GetCompany(CompanyGUID);

                // The metadata is built fresh on every click from the chosen company and the
                // current port text, so a port or company change takes effect the next time the
                // button is pressed.
                IEntityMetadata _Metadata = new EntityMetadata(Company)
                {
                    TallyServerPort = textBoxTallyOdbcPortNumber.Text
                };

                // A new FileUtility and UIHelper are made per click. The helper wraps the metadata
                // just built, so the match check below sees the same company and port that the
                // form will receive.
                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

                // The match check needs the UIHelper, which is why it comes after the metadata and
                // helper are built rather than with the earlier guards.
                bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
                if (!isTallyAndPririRaCompanyMatch)
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The form receives the same fileUtility, uiHelper and metadata instances used for
                // the match check. Show is non-modal: the handler returns immediately, and each
                // click opens another independent window.
                SalesWithInventoryWithBatchForm uploaderForm = new SalesWithInventoryWithBatchForm(fileUtility, uiHelper, _Metadata);
                uploaderForm.Show();
            }
            catch (Exception ex)
            {
                // Any exception from the company lookup, metadata construction, the match check or
                // form construction lands here. The full detail from ExceptionUtility goes to the
                // log and to the user; this call passes false where the validation messages pass
                // true.
                string message = $"Exception while opening the Sales With Inventory With Batch form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Opens the by-column field-mapping form for sales with inventory and batch. Besides the
        /// shared guards, it also rejects a null company from GetCompany, so an unresolved GUID
        /// never reaches EntityMetadata.
        /// </summary>
        private void btnSalesWithInventoryWithBatchByColumnFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Either of two codes is enough; the second is the shared EXCEL_TO_TALLY code
                    // also accepted by the other Excel-based handlers in this file.
                    IsAccess = UserAuthorizationResult.AccessList.Contains("PURCHASE_WITH_INVENTORY_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!IsAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                CompanyMaster company = GetCompany(CompanyGUID);
                // A null result from GetCompany is reported with the same message as no selection,
                // because either way there is no usable company to build metadata from.
                if (company == null)
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                // Built only after the null test, so EntityMetadata here always receives a
                // non-null company.
                IEntityMetadata _Metadata = new EntityMetadata(company)
                {
                    TallyServerPort = textBoxTallyOdbcPortNumber.Text
                };

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

                bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
                if (!isTallyAndPririRaCompanyMatch)
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Like the other template handlers, this one passes only the three shared objects;
                // no UserAuthorizationResult goes to the mapping form.
                SalesWithInventoryWithBatchByColumnTemplateFieldMappingForm uploaderForm = new SalesWithInventoryWithBatchByColumnTemplateFieldMappingForm(fileUtility, uiHelper, _Metadata);
                uploaderForm.Show();
            }
            catch (Exception ex)
            {
                // The message text names the by-column template form, so log entries can be told
                // apart from those of the row-based sales handlers.
                string message = $"Exception while opening the sales with inventory with batch by column template form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        #region E-Commerce Clicks
        /// <summary>
        /// Opens the Flipkart import form. Only FLIPKART_TO_TALLY grants access; the general
        /// EXCEL_TO_TALLY code does not open this form.
        /// </summary>
        private void btnFlipkartToTally_Click(object sender, EventArgs e)
        {
            bool IsAccess = false;

            if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
            {
                // A single code is tested, so a user needs that exact entry in AccessList; an
                // empty or null list leaves IsAccess false.
                IsAccess = UserAuthorizationResult.AccessList.Contains("FLIPKART_TO_TALLY");
            }

            if (!IsAccess)
            {
                ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                return;
            }

            if (!IsCompanySelected())
            {
                ShowErrorMessage(message: "Please select the company name.", true);
                return;
            }

            if (!IsValidTallyPortNumber())
            {
                ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                return;
            }

            // SelectedValue is read only after IsCompanySelected has returned true in the guard
            // above.
            string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();

            // The company is resolved and tested for null before any metadata or helper is
            // created, so a failed lookup leaves nothing half-built.
            CompanyMaster company = GetCompany(CompanyGUID);
            if (company == null)
            {
                ShowErrorMessage(message: "Please select the company name.", true);
                return;
            }

            // The port goes into the metadata as the text box holds it, after
            // IsValidTallyPortNumber has accepted it.
            IEntityMetadata _Metadata = new EntityMetadata(company)
            {
                TallyServerPort = textBoxTallyOdbcPortNumber.Text
            };

            IFileUtility fileUtility = new FileUtility();
            IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

            // Runs last among the checks because it is the only one that needs the UIHelper and
            // metadata.
            bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
            if (!isTallyAndPririRaCompanyMatch)
            {
                ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                return;
            }

            // Unlike the template forms, the e-commerce forms also receive UserAuthorizationResult
            // in addition to the three shared objects.
            FlipkartToTallyForm flipkartToTallyForm = new FlipkartToTallyForm(fileUtility, uiHelper, _Metadata, UserAuthorizationResult);
            flipkartToTallyForm.Show();
        }
        #endregion
        /// <summary>
        /// Opens the row-based field-mapping form for sales with inventory and batch; it runs the
        /// same guards as the by-column handler, including the null-company test.
        /// </summary>
        private void btnSalesWithInventoryWithBatchTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Accepts the template-specific code or the general EXCEL_TO_TALLY code; a
                    // user with either one passes.
                    IsAccess = UserAuthorizationResult.AccessList.Contains("SALES_WITH_INVENTORY_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!IsAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                CompanyMaster company = GetCompany(CompanyGUID);
                // Same null-company rule as the other template handlers: an unresolved GUID is
                // reported as no selection.
                if (company == null)
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                IEntityMetadata _Metadata = new EntityMetadata(company)
                {
                    TallyServerPort = textBoxTallyOdbcPortNumber.Text
                };

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

                bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
                if (!isTallyAndPririRaCompanyMatch)
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The mapping form gets the shared objects and is shown non-modally; the handler's
                // work ends here.
                SalesWithInventoryWithBatchTemplateFieldMappingForm uploaderForm = new SalesWithInventoryWithBatchTemplateFieldMappingForm(fileUtility, uiHelper, _Metadata);
                uploaderForm.Show();
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the template form named in the text before the same
                // text is shown to the user.
                string message = $"Exception while opening the sales with inventory with batch template form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Opens the by-column field-mapping form for credit notes, behind the same sequence of
        /// guards as the sales template handlers.
        /// </summary>
        private void btnCreditNotesByColumnFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // CREDIT_NOTES_TEMPLATE_TO_TALLY or EXCEL_TO_TALLY grants access; a list
                    // holding neither leaves IsAccess false.
                    IsAccess = UserAuthorizationResult.AccessList.Contains("CREDIT_NOTES_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!IsAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                CompanyMaster company = GetCompany(CompanyGUID);

                // Here the null test sits directly after the lookup, before the metadata is built,
                // so the metadata never gets a null company.
                if (company == null)
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                IEntityMetadata _Metadata = new EntityMetadata(company)
                {
                    TallyServerPort = textBoxTallyOdbcPortNumber.Text
                };

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

                bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
                if (!isTallyAndPririRaCompanyMatch)
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The credit-notes mapping form receives the shared fileUtility, uiHelper and
                // metadata; no authorization result is passed.
                CreditNotesByColumnTemplateFieldMappingForm uploaderForm = new CreditNotesByColumnTemplateFieldMappingForm(fileUtility, uiHelper, _Metadata);
                uploaderForm.Show();
            }
            catch (Exception ex)
            {
                // The exception detail is logged first, then shown with false as the second
                // argument, as in the other handlers.
                string message = $"Exception while opening the credit notes by column template form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
        /// <summary>
        /// Opens the by-column field-mapping form for debit notes; it mirrors the credit-notes
        /// handler step for step, differing only in access code, target form and message text.
        /// </summary>
        private void btnDebitNotesByColumnFromTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // DEBIT_NOTES_TEMPLATE_TO_TALLY or EXCEL_TO_TALLY grants access.
                    IsAccess = UserAuthorizationResult.AccessList.Contains("DEBIT_NOTES_TEMPLATE_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!IsAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                CompanyMaster company = GetCompany(CompanyGUID);

                if (company == null)
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                IEntityMetadata _Metadata = new EntityMetadata(company)
                {
                    TallyServerPort = textBoxTallyOdbcPortNumber.Text
                };

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

                bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
                if (!isTallyAndPririRaCompanyMatch)
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Shown non-modally, so several debit-note mapping windows can be open at once if
                // the button is clicked repeatedly.
                DebitNotesByColumnTemplateFieldMappingForm uploaderForm = new DebitNotesByColumnTemplateFieldMappingForm(fileUtility, uiHelper, _Metadata);
                uploaderForm.Show();
            }
            catch (Exception ex)
            {
                string message = $"Exception while opening the debit notes by column template form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
        /// <summary>
        /// Opens the bank PDF upload form. Access comes from BANK_TO_TALLY or PDF_TO_TALLY; the
        /// general EXCEL_TO_TALLY code does not open this form.
        /// </summary>
        private void btnBankPdfFileImport_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Example: AccessList = ["PDF_TO_TALLY"] makes the first Contains false and
                    // the second true, so IsAccess is true.
                    IsAccess = UserAuthorizationResult.AccessList.Contains("BANK_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("PDF_TO_TALLY");
                }

                if (!IsAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // The company lookup is done inline while constructing the metadata; the port is
                // set in the same initializer.
                IEntityMetadata _Metadata = new EntityMetadata(GetCompany(CompanyGUID))
                {
                    TallyServerPort = textBoxTallyOdbcPortNumber.Text
                };
                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

                bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
                if (!isTallyAndPririRaCompanyMatch)
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The bank form receives the same three objects as the template forms, with no
                // authorization result.
                BankToTallyPdfUploadForm uploaderForm = new BankToTallyPdfUploadForm(fileUtility, uiHelper, _Metadata);
                uploaderForm.Show();
            }
            catch (Exception ex)
            {
                // The log and message text name the Bank File Import form.
                string message = $"Exception while opening the Bank File Import form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
        /// <summary>
        /// Opens the row-based journal-with-inventory form, accepting
        /// JOURNAL_WITH_INVENTORY_TO_TALLY or the general EXCEL_TO_TALLY code.
        /// </summary>
        private void btnJournalWithInventory_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Either code passes the gate; the check uses the same null and empty guards
                    // as every other handler.
                    IsAccess = UserAuthorizationResult.AccessList.Contains("JOURNAL_WITH_INVENTORY_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!IsAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // As in the bank handler, GetCompany is called inline inside the EntityMetadata
                // constructor call.
                IEntityMetadata _Metadata = new EntityMetadata(GetCompany(CompanyGUID))
                {
                    TallyServerPort = textBoxTallyOdbcPortNumber.Text
                };
                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

                bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
                if (!isTallyAndPririRaCompanyMatch)
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // JournalWithInventoryByRowForm gets the shared objects and is shown without
                // blocking the uploader form.
                JournalWithInventoryByRowForm uploaderForm = new JournalWithInventoryByRowForm(fileUtility, uiHelper, _Metadata);
                uploaderForm.Show();
            }
            catch (Exception ex)
            {
                string message = $"Exception while opening the Journal with inventory form by row. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Opens the Zerodha import form. Only ZERODHA_TO_TALLY grants access here.
        /// </summary>
        private void btnZerodhaToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // One code only; EXCEL_TO_TALLY, PDF_TO_TALLY or the other e-commerce codes do
                    // not open this form.
                    IsAccess = UserAuthorizationResult.AccessList.Contains("ZERODHA_TO_TALLY");
                }

                if (!IsAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                // A null company stops the handler with the select-company message before metadata
                // is built.
                CompanyMaster company = GetCompany(CompanyGUID);
                if (company == null)
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                IEntityMetadata _Metadata = new EntityMetadata(company)
                {
                    TallyServerPort = textBoxTallyOdbcPortNumber.Text
                };

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

                bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
                if (!isTallyAndPririRaCompanyMatch)
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Like the other e-commerce forms, the Zerodha form also receives
                // UserAuthorizationResult.
                ZerodhaToTallyForm zerodhaToTallyForm = new ZerodhaToTallyForm(fileUtility, uiHelper, _Metadata, UserAuthorizationResult);
                zerodhaToTallyForm.Show();
            }
            catch (Exception ex)
            {
                // Logged and shown with the Zerodha form named in the text.
                string message = $"Exception while opening the Zerodha to Tally form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Opens the Shopify import form. Only SHOPIFY_TO_TALLY grants access.
        /// </summary>
        private void btnShopifyToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // A user with Flipkart or Meesho access alone still fails this check; each
                    // platform has its own code.
                    IsAccess = UserAuthorizationResult.AccessList.Contains("SHOPIFY_TO_TALLY");
                }

                if (!IsAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                CompanyMaster company = GetCompany(CompanyGUID);
                if (company == null)
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                IEntityMetadata _Metadata = new EntityMetadata(company)
                {
                    TallyServerPort = textBoxTallyOdbcPortNumber.Text
                };

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

                bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
                if (!isTallyAndPririRaCompanyMatch)
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Receives the three shared objects plus UserAuthorizationResult, and is shown
                // non-modally.
                ShopifyToTallyForm shopifyToTallyForm = new ShopifyToTallyForm(fileUtility, uiHelper, _Metadata, UserAuthorizationResult);
                shopifyToTallyForm.Show();
            }
            catch (Exception ex)
            {
                string message = $"Exception while opening the Shopify To Tally form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
        /// <summary>
        /// Opens the Meesho import form, behind the same guards as the Shopify and Zerodha
        /// handlers.
        /// </summary>
        private void btnMeeshoToTally_Click(object sender, EventArgs e)
        {
            try
            {
                bool IsAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Only MEESHO_TO_TALLY grants access.
                    IsAccess = UserAuthorizationResult.AccessList.Contains("MEESHO_TO_TALLY");
                }

                if (!IsAccess)
                {
                    ShowErrorMessage(message: "You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage(message: "Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                string CompanyGUID = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                CompanyMaster company = GetCompany(CompanyGUID);
                if (company == null)
                {
                    ShowErrorMessage(message: "Please select the company name.", true);
                    return;
                }

                IEntityMetadata _Metadata = new EntityMetadata(company)
                {
                    TallyServerPort = textBoxTallyOdbcPortNumber.Text
                };

                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, _Metadata);

                bool isTallyAndPririRaCompanyMatch = IsTallyAndPririRaCompanyMatch(uiHelper);
                if (!isTallyAndPririRaCompanyMatch)
                {
                    ShowErrorMessage(message: "Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The Meesho form also receives UserAuthorizationResult; the handler returns as
                // soon as it is shown.
                MeeshoToTallyForm meeshoToTallyForm = new MeeshoToTallyForm(fileUtility, uiHelper, _Metadata, UserAuthorizationResult);
                meeshoToTallyForm.Show();
            }
            catch (Exception ex)
            {
                // Any exception while opening the form is logged and then shown to the user.
                string message = $"Exception while opening the Meesho To Tally form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
        #endregion

        /// <summary>
        /// Standard Windows Forms dispose override for the uploader form; the forms opened by the
        /// handlers above are separate windows and are not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is the designer container and may be null. It is disposed only on the
            // explicit path where disposing is true, not when Dispose(false) runs from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both cases so the base Form releases its own resources whether or not the
            // container was disposed.
            base.Dispose(disposing);
        }

    }
}
