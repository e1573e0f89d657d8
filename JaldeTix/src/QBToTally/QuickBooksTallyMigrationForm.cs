/*
 * Launches the QuickBooks-to-Tally migration steps: each button opens a secondary window, and when
 * that window reports back through an event, a handler here fetches data from QuickBooks and
 * passes the result to a Tally-side form. Every business-layer object is built from the
 * QuickBooksConfiguration held at the moment the event fires. Most data buttons first reject a
 * missing configuration or a blank access token, then show a criteria or date form, subscribe a
 * handler to its event and minimise this form. The load handler enables each button from the
 * user's access list. Failures are logged and reported through ShowErrorMessage.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using log4net;
using QuickBooksBusinessLayer;
using QuickBooksBusinessLayer.Interface;
using QuickBooksBusinessLayer.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility.Interface;
using static Utility.ExceptionUtility;

namespace JaldeTix.QBToTally
{
    public partial class QuickBooksTallyMigrationForm : Form
    {
        /// <summary>
        /// Logger named after the declaring type, so every entry from this form is tagged with the
        /// form's class.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Passed unchanged to every Tally-side form this launcher opens, along with fileUtility
        /// and uiHelper.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IUIHelper uiHelper;
        /// <summary>
        /// Public and settable, so other code can replace the configuration after construction.
        /// Each handler reads it when it runs rather than caching it, so a replacement takes effect
        /// on the next click or event.
        /// </summary>
        public IQuickBooksConfiguration QuickBooksConfiguration { get; set; }
        /// <summary>
        /// Read only in the Load handler. A null value is tolerated there and leaves every button
        /// disabled.
        /// </summary>
        private UserAuthorizationResult UserAuthorizationResult;
        /// <summary>
        /// InitializeComponent runs before the dependencies are stored, but it only wires events,
        /// so nothing reads these fields yet. The Load handler, which reads
        /// UserAuthorizationResult, fires later when the form is shown, and by then all five values
        /// are assigned.
        /// </summary>
        public QuickBooksTallyMigrationForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, IQuickBooksConfiguration quickBooksConfiguration, UserAuthorizationResult userAuthorizationResult)
        {
            InitializeComponent();
            this.fileUtility = fileUtility;
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            QuickBooksConfiguration = quickBooksConfiguration;
            UserAuthorizationResult = userAuthorizationResult;
        }

        /// <summary>
        /// True when no configuration object exists or its AccessToken is null, empty or
        /// whitespace. For example, a token of "   " counts as invalid. Only the token is checked;
        /// other configuration values are not validated here.
        /// </summary>
        private bool HasInValidQuickBooksConfiguration => QuickBooksConfiguration == null || string.IsNullOrWhiteSpace(QuickBooksConfiguration.AccessToken);

        /// <summary>
        /// Starts the ledger migration. On a valid configuration it opens the opening-balance date
        /// selector, and the real work happens in
        /// QuickBooksOpeningBalanceDateSelectorForm_OpeningBalanceDateSeleted when that form raises
        /// its event.
        /// </summary>
        private void btnQuickBooksToTallyLedgersMigrations_Click(object sender, EventArgs e)
        {
            try
            {
                // Guard shared by the data buttons. The message is passed with showDetailException
                // true so the user sees this exact text instead of the generic support message.
                if (HasInValidQuickBooksConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                var filterDateForm = new QuickBooksOpeningBalanceDateSelectorForm(QuickBooksConfiguration);
                // The handler is attached before Show so a date chosen on the new form always
                // reaches this form. The selector is shown non-modally, so this method returns
                // immediately.
                filterDateForm.OpeningBalanceDateSeleted += QuickBooksOpeningBalanceDateSelectorForm_OpeningBalanceDateSeleted;
                filterDateForm.Show();
                // This form is minimised while the child window is in use. Nothing in this class
                // restores it; the user restores it manually.
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var error = $"Exception while handling qb to tally ledger migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                // The credential hint is shown verbatim, while the exception details go only to
                // the log.
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling qb to tally ledger migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                // With showDetailException left false, ShowErrorMessage displays its generic
                // support message, so this detailed text appears only in the log.
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Builds the full Tally ledger list for the chosen date. It starts from the QuickBooks
        /// account list, adds one ledger per customer and vendor, drops the two control accounts,
        /// then lets trial-balance figures override closing balances. The result goes to the
        /// master-data import form.
        /// </summary>
        private void QuickBooksOpeningBalanceDateSelectorForm_OpeningBalanceDateSeleted(object sender, OpeningBalanceDateSelectorEventArgs e)
        {
            try
            {
                var openingBalanceDate = e.OpeningBalanceDate;
                // The four fetches share one QBLedgerBl built from the current configuration. The
                // trial balance, customer and vendor data are all taken for the same
                // openingBalanceDate.
                var qBLedgerBl = new QBLedgerBl(QuickBooksConfiguration);
                var trialBalanceEntities = qBLedgerBl.GetTrialBalances(openingBalanceDate);
                var customerEntities = qBLedgerBl.GetCustomerData(openingBalanceDate);
                var vendorEntities = qBLedgerBl.GetVendorData(openingBalanceDate);
                // allLedgers must be a mutable collection, because the loops below add to it and
                // remove from it.
                var allLedgers = qBLedgerBl.GetAccountDetails();

                foreach (var customerEntity in customerEntities)
                {
                    var ledger = new Ledger();
                    ledger.Name = customerEntity.Name;
                    // Customers are placed under Sundry Debtors with their opening balance taken
                    // as-is, for example 500 becomes a ClosingBalance of 500.
                    ledger.Parent = "Sundry Debtors";
                    ledger.ClosingBalance = customerEntity.OpeningBalance;
                    ledger.GSTRegisterationType = customerEntity.GstRegisterationType;
                    ledger.PartyGSTIN = customerEntity.GstIn;
                    allLedgers.Add(ledger);
                }

                foreach (var vendorEntity in vendorEntities)
                {
                    var ledger = new Ledger()
                    {
                        Name = vendorEntity.Name,
                        Parent = "Sundry Creditors",
                        ClosingBalance = decimal.MinusOne * vendorEntity.OpeningBalance,
                        GSTRegisterationType = vendorEntity.GstRegisterationType,
                        PartyGSTIN = vendorEntity.GstIn
                    };

                    allLedgers.Add(ledger);
                }

                // Exact, case-sensitive names removed from the ledger list, whether they came from
                // the account list or from a customer or vendor with the same name.
                var notRequiredLedgerNames = new List<string>()
                {
                    "Accounts Payable (Creditors)",
                    "Accounts Receivable (Debtors)",
                };

                // ToList takes a snapshot of the matches first, so Remove does not change the
                // collection being enumerated. Every matching ledger is removed, duplicates
                // included.
                foreach (Ledger ledger in allLedgers.Where(l => notRequiredLedgerNames.Contains(l.Name)).ToList())
                {
                    allLedgers.Remove(ledger);
                }

                // Runs after the removals, so dropped ledgers are never matched. A ledger with no
                // trial-balance row keeps whatever ClosingBalance it already had, such as a
                // customer's opening balance.
                foreach (var ledger in allLedgers)
                {
                    // Matching is an exact, case-sensitive name comparison, and only the first row
                    // with that AccountName is used. Each ledger must have a non-null Name for
                    // this call.
                    var matchedEntity = trialBalanceEntities.FirstOrDefault(t => ledger.Name.Equals(t.AccountName));
                    if (matchedEntity != null)
                    {
                        // A matched row with both amounts zero forces the balance to zero. This
                        // overrides any customer or vendor opening balance set above, and a
                        // warning is logged.
                        if (matchedEntity.DebitAmount == decimal.Zero && matchedEntity.CreditAmount == decimal.Zero)
                        {
                            ledger.ClosingBalance = decimal.Zero;
                            _logger.Warn($"No Trial Balance found for Ledger {ledger.Name}.");
                        }
                        else
                        {
                            // The debit amount is checked first, so a row with both sides non-zero
                            // takes the debit. For example, debit 1200 gives 1200, and debit 0
                            // with credit 800 gives -800, matching the vendor sign convention
                            // above.
                            if (matchedEntity.DebitAmount != decimal.Zero)
                            {
                                ledger.ClosingBalance = matchedEntity.DebitAmount;
                            }
                            else if (matchedEntity.CreditAmount != decimal.Zero)
                            {
                                ledger.ClosingBalance = matchedEntity.CreditAmount * decimal.MinusOne;
                            }
                        }
                    }
                }

                // The same openingBalanceDate used for the fetches is handed on with the finished
                // list, so the imported balances and the date stay in step.
                var qbMasterDataImportForm = new QuickBooksTallyMasterDataImportForm(fileUtility, uiHelper, EntityMetadata, allLedgers, openingBalanceDate);
                qbMasterDataImportForm.Show();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling opening balance date selected. Exception: {ex.GetExceptionDetail()}");
                // No message box is shown here. The exception is logged and rethrown to whatever
                // raised the date-selected event.
                throw;
            }
        }
        /// <summary>
        /// When showDetailException is true, the given text is shown as-is. Otherwise the text is
        /// ignored and a fixed support message is shown, so callers passing raw exception details
        /// keep them out of the dialog.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    _ = MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    _ = MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {ex.GetExceptionDetail()}");
                // An exception from the dialog itself is logged and propagates to the caller's
                // catch, or past it if that catch is the one calling here.
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            _ = MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Opens the web view with the current configuration object. Follow-up work runs in
        /// QuickBooksWebViewForm_QuickBooksWebViewClosedEvent when that view closes. No
        /// configuration check is made, since this is the step that supplies one.
        /// </summary>
        private void btnQuickBooksConfiguration_Click(object sender, EventArgs e)
        {
            try
            {
                var quickBooksConfigurationForm = new QuickBooksWebViewForm(QuickBooksConfiguration);
                quickBooksConfigurationForm.QuickBooksWebViewClosedEvent += QuickBooksWebViewForm_QuickBooksWebViewClosedEvent;
                quickBooksConfigurationForm.Show();
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling quick books configuration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Runs after the web view closes. It sets the API base address and minor version on the
        /// existing configuration object, then preloads tax data.
        /// </summary>
        private void QuickBooksWebViewForm_QuickBooksWebViewClosedEvent(object sender, EventArgs e)
        {
            try
            {
                // QuickBooksConfiguration must be non-null here. A null value throws, is caught
                // below and ends in the generic error dialog.
                QuickBooksConfiguration.QuickBooksUrl = "https://quickbooks.api.intuit.com";
                QuickBooksConfiguration.MinorVersion = "65";
                // Runs after the address and version are set, because the tax lookup is built from
                // this same configuration.
                SetQuickBooksData();
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling QuickBooksWebViewClosedEvent. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        private void QuickBooksConfigurationForm_QuickBooksConfigurationSavedEvent(object sender, QuickBookConfigurationEventArgs e)
        {
            try
            {
                QuickBooksConfiguration = e.QuickBooksConfiguration;
                SetQuickBooksData();
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var error = $"Exception while setting quick book data after saving the qb configuration. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling QuickBooksConfigurationSavedEvent. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Fills a static tax cache only when it is null or empty. Once populated, later calls skip
        /// the fetch even if the configuration has changed.
        /// </summary>
        private void SetQuickBooksData()
        {
            try
            {
                // The business object is created on every call, even when the cache is already
                // populated and no fetch is made.
                IQBTaxesBl taxBl = new QBTaxesBl(QuickBooksConfiguration);
                if (QuickBookData.TaxEntities == null || !QuickBookData.TaxEntities.Any())
                {
                    _logger.Info("QuickBookData.TaxEntities is null or blank. Getting Tax Rate Details.");
                    // The fetched list is stored on QuickBookData, so other code reading
                    // QuickBookData.TaxEntities sees it without fetching again.
                    QuickBookData.TaxEntities = taxBl.GetTaxRateDetails();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting quick books data. Exception: {ex.GetExceptionDetail()}");
                // Rethrown so the calling event handler decides how to report the failure.
                throw;
            }
        }

        /// <summary>
        /// Unlike the other data buttons, this one does not check the QuickBooks configuration.
        /// Statements are chosen on the selection form and arrive through its
        /// QbBankStatmentSelected event.
        /// </summary>
        private void btnImportBankStatements_Click(object sender, EventArgs e)
        {
            try
            {
                var selectCsvFilesForm = new QuickBooksImportBankStatement();
                selectCsvFilesForm.QbBankStatmentSelected += QuickBooksImportBankStatement_QbBankStatmentSelected;
                selectCsvFilesForm.Show();
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling importing bank statements click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }
        private void QuickBooksImportBankStatement_QbBankStatmentSelected(object sender, ImportBankStatmentEventArgs e)
        {
            try
            {
                // The entities carried in the event arguments go straight to BankOrCashForm; no
                // QuickBooks call is made in this path.
                var bankOrCashForm = new BankOrCashForm(fileUtility, uiHelper, EntityMetadata, e.BankStatementEntities);
                bankOrCashForm.Show();
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling importing bank statements from Qb To Tally. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Runs when the criteria form raises FilterCriteriaDataSetEvent after a
        /// sales-with-inventory click. It fetches matching invoices with those criteria and opens
        /// the Tally form for them.
        /// </summary>
        private void QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForSalesWithInventory(object sender, FilterCriteriaEventArgs e)
        {
            try
            {
                // Built from the configuration as it is when the event fires, which may differ
                // from when the button was clicked.
                var sales = new QBSalesBl(QuickBooksConfiguration);
                var salesWithInventoryEntities = sales.GetSalesWithInventoryInvoices(e.FilterCriteria);

                var salesForm = new SalesWithInventoryForm(fileUtility, uiHelper, EntityMetadata, salesWithInventoryEntities);
                salesForm.Show();
            }
            catch (Exception ex)
            {
                var error = $"Exception while loading sales with inventory data. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Each click creates a new criteria form with one handler attached, so one migration runs
        /// per criteria form.
        /// </summary>
        private void btnSalesWithInventoryDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if (HasInValidQuickBooksConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                var filterCriteriaForm = new QuickBooksFetchCriteriaForm();
                filterCriteriaForm.FilterCriteriaDataSetEvent += QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForSalesWithInventory;
                filterCriteriaForm.Show();
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var error = $"Exception while handling qb to tally sales data migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling qb to tally sales data migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Same flow as the inventory variant, but it fetches plain sales invoices and opens
        /// SalesForm.
        /// </summary>
        private void QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForSales(object sender, FilterCriteriaEventArgs e)
        {
            try
            {
                var sales = new QBSalesBl(QuickBooksConfiguration);
                var salesEntities = sales.GetSalesInvoices(e.FilterCriteria);
                var salesForm = new SalesForm(fileUtility, uiHelper, EntityMetadata, salesEntities);
                salesForm.Show();
            }
            catch (Exception ex)
            {
                var error = $"Exception whilesetting loading sales form data. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// The same guard, criteria form and minimise sequence as the other migration buttons. Only
        /// the handler attached to the criteria form differs.
        /// </summary>
        private void btnSalesDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if (HasInValidQuickBooksConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                var filterCriteriaForm = new QuickBooksFetchCriteriaForm();
                filterCriteriaForm.FilterCriteriaDataSetEvent += QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForSales;
                filterCriteriaForm.Show();
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var error = $"Exception while handling qb to tally sales data migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling qb to tally sales data migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Fetches purchase invoices with inventory detail for the chosen criteria and opens
        /// PurchaseWithInventoryForm with them.
        /// </summary>
        private void QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForPurchaseWithInventory(object sender, FilterCriteriaEventArgs e)
        {
            try
            {
                IQBPurchaseBl purchaseBl = new QBPurchaseBl(QuickBooksConfiguration);
                var purchaseWithInventoryEntities = purchaseBl.GetPurchaseWithInventoryInvoices(e.FilterCriteria);

                var purchaseWithInventoryForm = new PurchaseWithInventoryForm(fileUtility, uiHelper, EntityMetadata, purchaseWithInventoryEntities);
                purchaseWithInventoryForm.Show();
            }
            catch (Exception ex)
            {
                var error = $"Exception while loading purchase with inventory data. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Opens the criteria form wired to the purchase-with-inventory handler. The credential
        /// message appears only for the exact "Unauthorized-401" exception message.
        /// </summary>
        private void btnPurchaseWithInventoryDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if (HasInValidQuickBooksConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                var filterCriteriaForm = new QuickBooksFetchCriteriaForm();
                filterCriteriaForm.FilterCriteriaDataSetEvent += QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForPurchaseWithInventory;
                filterCriteriaForm.Show();
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var error = $"Exception while handling qb to tally purchase with inventory data migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling qb to tally purchase with inventory data migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Fetches plain purchase invoices for the chosen criteria and opens PurchaseForm with
        /// them.
        /// </summary>
        private void QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForPurchase(object sender, FilterCriteriaEventArgs e)
        {
            try
            {
                IQBPurchaseBl purchaseBl = new QBPurchaseBl(QuickBooksConfiguration);
                var purchaseEntities = purchaseBl.GetPurchaseInvoices(e.FilterCriteria);
                var purchaseForm = new PurchaseForm(fileUtility, uiHelper, EntityMetadata, purchaseEntities);
                purchaseForm.Show();
            }
            catch (Exception ex)
            {
                var error = $"Exception while loading purchase data entities. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Opens the criteria form wired to the plain purchase handler and minimises this form.
        /// </summary>
        private void btnPurchaseDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if (HasInValidQuickBooksConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                var filterCriteriaForm = new QuickBooksFetchCriteriaForm();
                filterCriteriaForm.FilterCriteriaDataSetEvent += QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForPurchase;
                filterCriteriaForm.Show();
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var error = $"Exception while handling qb to tally purchase data migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling qb to tally purchase data migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Fetches journal entities for the chosen criteria and shows them in JournalByRowForm. Any
        /// failure goes only to the log and the generic dialog.
        /// </summary>
        private void QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForJournal(object sender, FilterCriteriaEventArgs e)
        {
            try
            {
                IQBJournalBl journalBl = new QBJournalBl(QuickBooksConfiguration);
                var journalEntities = journalBl.GetJournalEntities(e.FilterCriteria);
                var journalByRowForm = new JournalByRowForm(fileUtility, uiHelper, EntityMetadata, journalEntities);
                journalByRowForm.Show();
            }
            catch (Exception ex)
            {
                var error = $"Exception while loading purchase data entities. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Opens the criteria form wired to the journal handler after the configuration guard.
        /// </summary>
        private void btnJournalDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if (HasInValidQuickBooksConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                var filterCriteriaForm = new QuickBooksFetchCriteriaForm();
                filterCriteriaForm.FilterCriteriaDataSetEvent += QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForJournal;
                filterCriteriaForm.Show();
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var error = $"Exception while handling qb to tally journal data migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling qb to tally journal data migration click event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Turns the user's access codes into button states. Each button is enabled by its own code
        /// or by QB_TO_TALLY, which enables all of them.
        /// </summary>
        private void QuickBooksTallyMigrationForm_Load(object sender, EventArgs e)
        {

            try
            {
                bool isAdminUser = false;
                bool hasSalesAccess = false;
                bool hasSalesWithInventoryAccess = false;
                bool hasPurchaseAccess = false;
                bool hasPurchaseWithInventoryAccess = false;
                bool hasBankToTallyAccess = false;
                bool hasJournalAccess = false;
                bool hasDownloadAttachments = false;
                bool hasLedgersMigrationAccess = false;
                bool hasQbConfigurationAccess = false;

                // With a null result, a null list or an empty list, every flag stays false and all
                // buttons end up disabled.
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Contains compares whole entries, so the codes must match exactly as written
                    // here.
                    isAdminUser = UserAuthorizationResult.AccessList.Contains("QB_TO_TALLY");
                }

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasQbConfigurationAccess = UserAuthorizationResult.AccessList.Contains("QB_CONFIGURATION");
                }

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasLedgersMigrationAccess = UserAuthorizationResult.AccessList.Contains("QB_LEDGERS_MIGRATION_TO_TALLY");
                }

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasBankToTallyAccess = UserAuthorizationResult.AccessList.Contains("QB_BANK_TO_TALLY");
                }

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasSalesWithInventoryAccess = UserAuthorizationResult.AccessList.Contains("QB_SALES_WITH_INVENTORY_TO_TALLY");
                }

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasSalesAccess = UserAuthorizationResult.AccessList.Contains("QB_SALES_TO_TALLY");
                }

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasPurchaseWithInventoryAccess = UserAuthorizationResult.AccessList.Contains("QB_PURCHASE_WITH_INVENTORY_TO_TALLY");
                }

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasPurchaseAccess = UserAuthorizationResult.AccessList.Contains("QB_PURCHASE_TO_TALLY");
                }

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasJournalAccess = UserAuthorizationResult.AccessList.Contains("QB_JOURNAL_TO_TALLY");
                }

                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    hasDownloadAttachments = UserAuthorizationResult.AccessList.Contains("QB_DOWNLOAD_ATTACHMENTS");
                }

                // The non-short-circuit | is used on bools, which gives the same result as ||. For
                // example, a list holding only QB_SALES_TO_TALLY enables only
                // btnSalesDataMigration.
                btnQuickBooksConfiguration.Enabled = isAdminUser | hasQbConfigurationAccess;
                btnQuickBooksToTallyLedgersMigrations.Enabled = isAdminUser | hasLedgersMigrationAccess;
                btnImportBankStatements.Enabled = isAdminUser | hasBankToTallyAccess;
                btnSalesWithInventoryDataMigration.Enabled = isAdminUser | hasSalesWithInventoryAccess;
                btnSalesDataMigration.Enabled = isAdminUser | hasSalesAccess;
                btnPurchaseWithInventoryDataMigration.Enabled = isAdminUser | hasPurchaseWithInventoryAccess;
                btnPurchaseDataMigration.Enabled = isAdminUser | hasPurchaseAccess;
                btnJournalDataMigration.Enabled = isAdminUser | hasJournalAccess;
                btnQbDownloadAttachments.Enabled = isAdminUser | hasDownloadAttachments;

                // When no flag is set, the user is told they have no access, but the form stays
                // open with every button disabled.
                if (!(isAdminUser | hasQbConfigurationAccess | hasLedgersMigrationAccess | hasBankToTallyAccess | hasSalesWithInventoryAccess | hasSalesAccess | hasPurchaseWithInventoryAccess | hasPurchaseAccess | hasJournalAccess | hasDownloadAttachments))
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                }
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling the quick books tally migration form load event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }

        /// <summary>
        /// Opens the document download form with the current configuration after the usual guard.
        /// This form is not minimised, and no event is wired back.
        /// </summary>
        private void btnQbDownloadAttachments_Click(object sender, EventArgs e)
        {
            try
            {
                if (HasInValidQuickBooksConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                // The configuration object is handed to the download form directly rather than
                // copied here.
                var quickBooksDocumentsDownloadForm = new QuickBooksDocumentsDownloadForm(QuickBooksConfiguration);
                quickBooksDocumentsDownloadForm.Show();
            }
            catch (Exception ex)
            {
                var error = $"Exception while handling the quick books tally migration form load event. Exception: {ex.GetExceptionDetail()}";
                _logger.Error(error);
                ShowErrorMessage(error);
            }
        }
    }
}
