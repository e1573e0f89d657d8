/*
 * Opens the main form's feature windows, with one click handler for each feature, after gating
 * each one on the checks it needs. The Tally import handlers check the user's access list first,
 * then that a company is chosen, then that the Tally port is valid. They then build an
 * EntityMetadata for that company carrying the port text, plus a FileUtility and a UIHelper over
 * both, and confirm the company through IsTallyAndPririRaCompanyMatch before passing all three
 * objects to the new window. The Zoho and QuickBooks handlers use smaller subsets of these checks
 * and also pass the form's ZohoConfiguration, QuickBooksConfiguration or UserAuthorizationResult.
 * ZohoConfiguration is replaced when a Zoho configuration window raises its closed event, and
 * HasInValidZohoConfiguration reads it before the Zoho import windows open. Each click handler
 * catches any exception, logs it and shows it instead of letting it propagate.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using DeviceManagerUtility;
using DeviceManagerUtility.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Zoho;
using ExcelDataUtility;
using ExcelDataUtility.Interface;
using Intuit.Ipp.OAuth2PlatformClient;
using log4net;
using Newtonsoft.Json.Linq;
using QuickBooksBusinessLayer;
using QuickBooksBusinessLayer.Interface;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Tabula;
using Utility;
using Utility.Interface;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;

namespace JaldeTix
{
    public partial class UploaderForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the credit-notes-with-inventory window only after four gates pass in order:
        /// access, company selection, port, and company match. The first gate that fails shows its
        /// message and returns, so no helper or window is built.
        /// </summary>
        private void btnCreditNotesWithInventory_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts false, so a null authorization result, a null access list or an empty
                // access list all fall through to the no-access message.
                bool hasAccessForCreditNoteWithInventory = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Either the feature's own key or the broader EXCEL_TO_TALLY key grants
                    // access. For example, an access list holding only EXCEL_TO_TALLY opens this
                    // window and every other window in this file gated with that key.
                    hasAccessForCreditNoteWithInventory = UserAuthorizationResult.AccessList.Contains("CREDIT_NOTES_WITH_INVENTORY_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!hasAccessForCreditNoteWithInventory)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                // Runs before the combo box's SelectedValue is read below, so the ToString call
                // there is reached only after this check passes.
                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                // Checked before the port is copied into the metadata, because TallyServerPort
                // receives the raw text box string without any parsing.
                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                // The selected value, turned into text, is the key GetCompany uses to look up the
                // company detail that the metadata wraps.
                var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                var companyDetail = GetCompany(companyGuid);
                // The three trailing arguments are passed empty. For these import windows only the
                // company detail and, on the next line, the port are filled in.
                var entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                // Set after construction on the same object that the UIHelper below receives, so
                // the helper sees this port as well.
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                // A new FileUtility and UIHelper are made on every click, so windows opened by
                // separate clicks never share these helper instances.
                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // This check needs the UIHelper, and through it the metadata with its port. That
                // is why it runs after those objects are built rather than with the earlier gates.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The window receives the same fileUtility, uiHelper and metadata that the match
                // check just used. Show is non-modal, so the handler returns at once and repeated
                // clicks open more windows.
                CreditNotesWithInventoryForm creditNotesWithInventoryForm = new CreditNotesWithInventoryForm(fileUtility, uiHelper, entityMetaData);
                creditNotesWithInventoryForm.Show();
            }
            catch (Exception exception)
            {
                // Catches failures from the company lookup, helper construction, the window's
                // constructor or Show. Exceptions raised later inside the opened window happen
                // after this handler has returned and are not caught here.
                var exceptionMessage = "Exception while opening the Credit Notes With Inventory form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                // Logged with the detail from ExceptionUtility before the same text is shown to
                // the user.
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Uses the same gate order as the credit-notes-with-inventory handler. It differs only in
        /// its access key and the window it opens.
        /// </summary>
        private void btnDebitNotesWithInventory_Click(object sender, EventArgs e)
        {
            try
            {
                // Stays false unless the access list exists, has entries and contains one of the
                // two accepted keys.
                bool hasAccessForDebitNoteWithInventory = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // DEBIT_NOTES_WITH_INVENTORY_TO_TALLY or EXCEL_TO_TALLY grants access. A list
                    // that holds only the credit-note key is refused here.
                    hasAccessForDebitNoteWithInventory = UserAuthorizationResult.AccessList.Contains("DEBIT_NOTES_WITH_INVENTORY_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!hasAccessForDebitNoteWithInventory)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }

                if (!IsCompanySelected())
                {
                    ShowErrorMessage("Please select the company name.", true);
                    return;
                }

                // Must pass before the port text reaches the metadata and the company match check
                // below.
                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                var companyDetail = GetCompany(companyGuid);
                var entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // Uses the helper built from this click's metadata, so the comparison uses the
                // company and port chosen at this moment.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Opens the debit-notes-with-inventory window with this click's helper objects.
                // The main window is not minimized on this path.
                DebitNotesWithInventoryForm debitNotesWithInventoryForm = new DebitNotesWithInventoryForm(fileUtility, uiHelper, entityMetaData);
                debitNotesWithInventoryForm.Show();
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the Debit Notes With Inventory form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the journal selection window behind the same four gates as the note import
        /// handlers.
        /// </summary>
        private void btnJournal_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccessForJournal = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // JOURNAL_TO_TALLY or EXCEL_TO_TALLY grants access. For example, a list
                    // holding only CREDIT_NOTES_TO_TALLY is refused here even though that key
                    // opens the credit-notes window.
                    hasAccessForJournal = UserAuthorizationResult.AccessList.Contains("JOURNAL_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!hasAccessForJournal)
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

                // Reached only when a company is selected and the port has passed validation.
                var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                var companyDetail = GetCompany(companyGuid);
                var entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // A mismatch stops the handler before any journal window is created.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Receives the same three objects as the other import windows, built fresh for
                // this click.
                JournalSelectionForm journalSelectionForm = new JournalSelectionForm(fileUtility, uiHelper, entityMetaData);
                journalSelectionForm.Show();
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the Journal form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the ledger master-data import window behind the access, company, port and match
        /// gates.
        /// </summary>
        private void btnMasterData_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccessForMasterData = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Ledger bulk creation has its own key, CREATE_BULK_LEGDERS, separate from
                    // CREATE_BULK_STOCKS, which the stocks handler checks. Holding one of these
                    // keys does not open the other window unless EXCEL_TO_TALLY is also present.
                    hasAccessForMasterData = UserAuthorizationResult.AccessList.Contains("CREATE_BULK_LEGDERS") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!hasAccessForMasterData)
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

                // Read only after IsCompanySelected has returned true above.
                var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                var companyDetail = GetCompany(companyGuid);
                var entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Opens the ledger import window. The stock import has its own window, opened by
                // btnMasterDataStocks_Click.
                MasterDataImportForm masterDataImportForm = new MasterDataImportForm(fileUtility, uiHelper, entityMetaData);
                masterDataImportForm.Show();
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the Master data form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens a web page through Process.Start, which hands the address to the operating
        /// system's default handler.
        /// </summary>
        private void linkLabelPririRa_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("https://www.product-home.example");
            }
            catch (Exception exception)
            {
                // A failure to start the handler, such as when no program is registered for the
                // address, is logged and shown instead of propagating.
                var exceptionMessage = "Exception while handling the link click command. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the Zoho-to-Tally migration window. Unlike the import handlers, it goes straight
        /// to the company lookup and checks only the company match.
        /// </summary>
        private void btnZohoToTally_Click(object sender, EventArgs e)
        {
            try
            {
                // If nothing is selected and SelectedValue is null, the ToString call throws, and
                // the catch block below logs and shows the exception.
                var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                var companyDetail = GetCompany(companyGuid);
                var entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // This is the only gate on this path, and it uses the helper built from the
                // selected company and the unchecked port text.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Besides the three helper objects, the window receives the
                // UserAuthorizationResult and ZohoConfiguration references held at click time. A
                // later assignment to the form's ZohoConfiguration field changes the field, not
                // the reference this window already holds.
                var zohoTallyMigrationForm = new ZohoToTally.ZohoTallyMigrationForm(fileUtility, uiHelper, entityMetaData, UserAuthorizationResult, ZohoConfiguration);
                zohoTallyMigrationForm.Show();
                // Minimized only after Show returns. If construction or Show throws, the catch
                // runs and the main window keeps its state.
                this.WindowState = FormWindowState.Minimized;

            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening Zoho to Tally Migration form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Handles a closed event carrying a ZohoConfiguration. If the company and port gates pass,
        /// it stores that configuration on the form and opens the Zoho-to-Tally migration window
        /// with it.
        /// </summary>
        private void ZohoMasterConfiguration_ZohoMasterConfigurationFormClosed(object sender, ZohoConfigurationEventArgs e)
        {
            try
            {
                // If either gate fails, the handler returns before the assignment below, so
                // ZohoConfiguration keeps its previous value.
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

                // Reached only after both gates pass, so a company is selected here.
                var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                var companyDetail = GetCompany(companyGuid);
                var entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // Stored on the form before the window is built, so the window and later Zoho
                // handlers all use the configuration from this event.
                ZohoConfiguration = e.ZohoConfiguration;

                // Unlike btnZohoToTally_Click, this path runs no company match check before the
                // window opens, and it does not minimize the main window.
                var zohoTallyMigrationForm = new ZohoToTally.ZohoTallyMigrationForm(fileUtility, uiHelper, entityMetaData, UserAuthorizationResult, ZohoConfiguration);
                zohoTallyMigrationForm.Show();
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while handling the ZohoMasterConfiguration_ZohoMasterConfigurationFormClosed event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the stock master-data import window behind the access, company, port and match
        /// gates.
        /// </summary>
        private void btnMasterDataStocks_Click(object sender, EventArgs e)
        {
            try
            {
                // Stays false unless the access list exists, has entries and contains one of the
                // two accepted keys.
                bool hasAccessForMasterData = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // CREATE_BULK_STOCKS or EXCEL_TO_TALLY grants access. For example, a list
                    // holding only CREATE_BULK_LEGDERS is refused here.
                    hasAccessForMasterData = UserAuthorizationResult.AccessList.Contains("CREATE_BULK_STOCKS") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!hasAccessForMasterData)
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

                // Read only after the selection and port checks have passed.
                var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                var companyDetail = GetCompany(companyGuid);
                var entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // A mismatch returns before any inventory import window is created.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Opens the inventory import window with this click's metadata, file utility and
                // helper.
                MasterDataInventoryImportForm masterDataInventoryImportForm = new MasterDataInventoryImportForm(fileUtility, uiHelper, entityMetaData);
                masterDataInventoryImportForm.Show();
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the Master data form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the debit-notes window, as distinct from the with-inventory variant, behind the
        /// same four gates.
        /// </summary>
        private void btnDebitNotes_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // DEBIT_NOTES_TO_TALLY or EXCEL_TO_TALLY grants access. The with-inventory key
                    // does not open this window.
                    hasAccess = UserAuthorizationResult.AccessList.Contains("DEBIT_NOTES_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!hasAccess)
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

                // Reached only after the access, selection and port checks have passed.
                var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                var companyDetail = GetCompany(companyGuid);
                var entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // The match check runs last because it needs the helper that carries this click's
                // company and port.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Opens the debit-notes window with the three objects built for this click.
                DebitNotesForm debitNotesForm = new DebitNotesForm(fileUtility, uiHelper, entityMetaData);
                debitNotesForm.Show();
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the Debit Notes form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the credit-notes window, as distinct from the with-inventory variant, behind the
        /// same four gates.
        /// </summary>
        private void btnCreditNotes_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // CREDIT_NOTES_TO_TALLY or EXCEL_TO_TALLY grants access. The with-inventory
                    // key does not open this window.
                    hasAccess = UserAuthorizationResult.AccessList.Contains("CREDIT_NOTES_TO_TALLY") || UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if (!hasAccess)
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

                // Read only after the company selection check has passed above.
                var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                var companyDetail = GetCompany(companyGuid);
                var entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // Stops before any window is created when the companies do not match.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Opens the credit-notes window with this click's objects. The main window is not
                // minimized.
                CreditNotesForm creditNotesForm = new CreditNotesForm(fileUtility, uiHelper, entityMetaData);
                creditNotesForm.Show();
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the Credit Notes form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the QuickBooks-to-Tally migration window behind the company, port and match gates.
        /// No access-list key is checked on this path.
        /// </summary>
        private void btnQbToTally_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs first, so the selection is known to exist before SelectedValue is read
                // below.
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

                // Reached only with a company selected and a valid port.
                var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();

                var companyDetail = GetCompany(companyGuid);
                var entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // Uses the helper carrying this click's company and port, like the import
                // handlers.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // The window receives the form's QuickBooksConfiguration and
                // UserAuthorizationResult in that order, the reverse of the order the Zoho
                // migration window takes its configuration and authorization result.
                var quickBooksTallyMigrationForm = new JaldeTix.QBToTally.QuickBooksTallyMigrationForm(fileUtility, uiHelper, entityMetaData, QuickBooksConfiguration, UserAuthorizationResult);
                quickBooksTallyMigrationForm.Show();
                // Minimized only after the migration window has been shown successfully.
                this.WindowState = FormWindowState.Minimized;

            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening QB to Tally Migration form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the QuickBooks-to-Zoho migration window. Here the company is optional and only the
        /// port is checked up front.
        /// </summary>
        private void btnQbToZoho_Click(object sender, EventArgs e)
        {
            try
            {
                // The only gate before the metadata is built. The company may be left unselected
                // on this path.
                if (!IsValidTallyPortNumber())
                {
                    ShowErrorMessage("Tally port number is invalid. Port number is any value between 9000 to 9999", true);
                    return;
                }

                // Starts null and is assigned in both branches below, so it is always set before
                // the port is copied in.
                EntityMetadata entityMetaData = null;
                // With a company selected, the metadata wraps that company's detail. Otherwise it
                // is built with a null company, and the receiving window gets metadata with no
                // company detail.
                if (IsCompanySelected())
                {
                    var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                    var companyDetail = GetCompany(companyGuid);
                    entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    entityMetaData = new EntityMetadata(null, string.Empty, string.Empty, string.Empty);
                }

                // Set in both cases, so the helper always carries the validated port text.
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // Still runs when no company is chosen, so in that case whether the window opens
                // depends on what IsTallyAndPririRaCompanyMatch returns for metadata without a
                // company.
                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Takes both configurations, Zoho first and then QuickBooks, followed by the
                // authorization result, each as referenced at click time.
                var QuickBooksZohoMigrationForm = new JaldeTix.QBToZoho.QuickBooksZohoMigrationForm(fileUtility, uiHelper, entityMetaData, ZohoConfiguration, QuickBooksConfiguration, UserAuthorizationResult);
                QuickBooksZohoMigrationForm.Show();
                // Minimized only after Show returns without an exception.
                this.WindowState = FormWindowState.Minimized;

            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening QB to Zoho Migration form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the account details window for the signed-in user key.
        /// </summary>
        private void btnAccountDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // If UserAuthorizationResult is null, reading UserKey throws a
                // NullReferenceException, which the catch below logs and shows.
                var accountDetailsForm = new AccountDetailsForm(UserAuthorizationResult.UserKey);
                accountDetailsForm.Show();
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the account details form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the Zoho configuration editor, starting from the form's current ZohoConfiguration,
        /// which may be null.
        /// </summary>
        private void btnZohoConfiguration_Click(object sender, EventArgs e)
        {
            try
            {
                var zohoConfigurationForm = new ZohoMasterConfigurationForm(ZohoConfiguration);
                // Subscribed before Show so the closed event is handled whenever the editor raises
                // it. Each click creates a new editor with its own subscription, and the editor is
                // held only in this local variable.
                zohoConfigurationForm.ZohoMasterConfigurationFormClosed += ZohoMasterConfigurationForm_ZohoMasterConfigurationFormClosed;
                zohoConfigurationForm.Show();
            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the zoho configuration form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Replaces the form's ZohoConfiguration with the one carried in the event arguments. Later
        /// clicks on the Zoho handlers read the new value, while windows already open keep the
        /// reference they were given.
        /// </summary>
        private void ZohoMasterConfigurationForm_ZohoMasterConfigurationFormClosed(object sender, ZohoConfigurationEventArgs e)
        {
            try
            {
                ZohoConfiguration = e.ZohoConfiguration;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while handling the zoho configuration saved event. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // Unlike the click handlers, this handler rethrows after logging, so the exception
                // goes back to the code that raised the event.
                throw;
            }
        }

        /// <summary>
        /// True when there is no configuration or its AccessToken is null, empty or whitespace
        /// only. For example, a token of three spaces counts as invalid. Only the token's presence
        /// is checked here.
        /// </summary>
        private bool HasInValidZohoConfiguration
        {
            get
            {
                return ZohoConfiguration == null || String.IsNullOrWhiteSpace(ZohoConfiguration.AccessToken);
            }
        }


        /// <summary>
        /// Opens the Zoho ledger bulk-import window. The Zoho configuration is the only gate, and
        /// the company is optional.
        /// </summary>
        private void btnZohoCreateBulkLedgers_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked first, so the window below always receives a non-null configuration with
                // a non-blank token.
                if (HasInValidZohoConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                // Starts null and is assigned in both branches below before it is used.
                EntityMetadata entityMetaData = null;
                // With no company selected, the metadata is built with a null company instead of
                // stopping the handler.
                if (IsCompanySelected())
                {
                    var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                    var companyDetail = GetCompany(companyGuid);
                    entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    entityMetaData = new EntityMetadata(null, string.Empty, string.Empty, string.Empty);
                }

                // Copied without validation, since no port check runs on this path.
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // No company match check runs here. The window gets the helper objects and the
                // configuration that has just passed the token check.
                ZohoMasterDataImportForm zohoMasterDataImportForm = new ZohoMasterDataImportForm(fileUtility, uiHelper, entityMetaData, ZohoConfiguration);
                zohoMasterDataImportForm.Show();

            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the create zoho bulk ledgers form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the Zoho purchase import window, gated only on the Zoho configuration, with the
        /// company optional.
        /// </summary>
        private void btnPurchaseDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns with a message when the configuration is missing or its token is blank,
                // before any metadata is built.
                if (HasInValidZohoConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                EntityMetadata entityMetaData = null;
                // Wraps the selected company when there is one, and otherwise builds metadata with
                // a null company.
                if (IsCompanySelected())
                {
                    var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                    var companyDetail = GetCompany(companyGuid);
                    entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    entityMetaData = new EntityMetadata(null, string.Empty, string.Empty, string.Empty);
                }

                // The port text is passed on as typed, because this path has no port gate.
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // Receives the configuration checked above. No access or company match check is
                // made before it opens.
                ZohoPurchaseForm zohoPurchaseForm = new ZohoPurchaseForm(fileUtility, uiHelper, entityMetaData, ZohoConfiguration);
                zohoPurchaseForm.Show();

            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the create zoho purchase data form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the Zoho sales import window, gated only on the Zoho configuration, with the
        /// company optional.
        /// </summary>
        private void btnSalesDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing configuration or blank token stops the handler here with a message.
                if (HasInValidZohoConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                EntityMetadata entityMetaData = null;
                // Chooses between company-backed metadata and metadata with a null company,
                // depending on the selection.
                if (IsCompanySelected())
                {
                    var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                    var companyDetail = GetCompany(companyGuid);
                    entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    entityMetaData = new EntityMetadata(null, string.Empty, string.Empty, string.Empty);
                }

                // Set on whichever metadata the branch above produced.
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // Opens the sales window with this click's helpers and the checked configuration.
                ZohoSalesForm zohoSalesForm = new ZohoSalesForm(fileUtility, uiHelper, entityMetaData, ZohoConfiguration);
                zohoSalesForm.Show();

            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the create zoho sales data form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the Zoho purchase-with-inventory import window, gated only on the Zoho
        /// configuration, with the company optional.
        /// </summary>
        private void btnPurchaseWithInventoryDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                // Stops before any objects are built if the configuration or its token is missing.
                if (HasInValidZohoConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                EntityMetadata entityMetaData = null;
                // A null company detail is used when no company is selected.
                if (IsCompanySelected())
                {
                    var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                    var companyDetail = GetCompany(companyGuid);
                    entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    entityMetaData = new EntityMetadata(null, string.Empty, string.Empty, string.Empty);
                }

                // The raw port text is copied, since no port check runs on this path.
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // Receives the configuration that passed the token check above.
                ZohoPurchaseWithInventoryForm zohoPurchaseWithInventoryForm = new ZohoPurchaseWithInventoryForm(fileUtility, uiHelper, entityMetaData, ZohoConfiguration);
                zohoPurchaseWithInventoryForm.Show();

            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the create zoho purchase with inventory data form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the Zoho sales-with-inventory import window, gated only on the Zoho configuration,
        /// with the company optional.
        /// </summary>
        private void btnSalesWithInventoryDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns early with a message for a missing configuration or blank token.
                if (HasInValidZohoConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                EntityMetadata entityMetaData = null;
                // Builds company-backed metadata when a company is selected, and otherwise
                // metadata with a null company.
                if (IsCompanySelected())
                {
                    var companyGuid = multiColumnCompanyNameComboBox.SelectedValue.ToString();
                    var companyDetail = GetCompany(companyGuid);
                    entityMetaData = new EntityMetadata(companyDetail, string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    entityMetaData = new EntityMetadata(null, string.Empty, string.Empty, string.Empty);
                }

                // Copied unvalidated onto whichever metadata was built.
                entityMetaData.TallyServerPort = textBoxTallyOdbcPortNumber.Text;

                IFileUtility fileUtility = new FileUtility();
                var uiHelper = new UIHelper(fileUtility, entityMetaData);

                // Opens the window with this click's helpers and the checked configuration.
                ZohoSalesWithInventoryForm zohoSalesWithInventoryForm = new ZohoSalesWithInventoryForm(fileUtility, uiHelper, entityMetaData, ZohoConfiguration);
                zohoSalesWithInventoryForm.Show();

            }
            catch (Exception exception)
            {
                var exceptionMessage = "Exception while opening the create zoho sales with inventory data form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Opens the application settings window, which is given no company, port, configuration or
        /// authorization data from this form.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            try
            {
                var appSettingsform = new AppSettings.AppSettingsForm();
                appSettingsform.Show();

            }
            catch (Exception exception)
            {
                // A failure while creating or showing the settings window is logged and shown to
                // the user.
                var exceptionMessage = "Exception while loading settings form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }
    }
}
