/*
 * Acts as the menu window for moving QuickBooks data into Zoho: it holds the QuickBooks and Zoho
 * configurations and uses them to open the later forms. Each configuration button opens a
 * non-modal form and takes back the new configuration through that form's event. The five data
 * buttons check that both configurations have an access token and then open a picker form (an
 * opening-balance date for ledgers, or fetch criteria for sales, purchase and journal data). Their
 * event handlers fetch the data from QuickBooks and pass it to a Zoho import form. The bank
 * statement button skips the configuration check. On load, every button is enabled only if the
 * user's access list contains "QB_TO_ZOHO".
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessEntity.Zoho;
using JaldeTix.Helper.Interface;
using JaldeTix.Zoho;
using QuickBooksBusinessLayer;
using QuickBooksBusinessLayer.Interface;
using QuickBooksBusinessLayer.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.QBToZoho
{
    public partial class QuickBooksZohoMigrationForm : Form
    {
        #region Member variables

        /// <summary>
        /// One logger for the whole type, named after the declaring class; every catch block writes
        /// the full exception detail to it before showing a dialog.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        private IUIHelper UiHelper;
        /// <summary>
        /// Read only in the Load handler; a null value, or a null or empty access list, leaves
        /// every button disabled.
        /// </summary>
        private UserAuthorizationResult UserAuthorizationResult;
        /// <summary>
        /// Replaced when the Zoho configuration form raises its closed event; the validity check
        /// and every Zoho form opened from here read the current value.
        /// </summary>
        public IZohoConfiguration ZohoConfiguration { get; set; }
        /// <summary>
        /// The default instance is always overwritten by the constructor, which can assign null;
        /// HasInValidQuickBooksConfiguration treats null as invalid.
        /// </summary>
        public IQuickBooksConfiguration QuickBooksConfiguration { get; set; } = new QuickBooksConfiguration();

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the dependencies that are passed on to each child form. The two configurations
        /// can change later through the configuration forms, but the utilities, metadata and
        /// authorization result stay fixed.
        /// </summary>
        public QuickBooksZohoMigrationForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, IZohoConfiguration zohoConfiguration, IQuickBooksConfiguration quickBooksConfiguration, UserAuthorizationResult userAuthorizationResult)
        {
            // Builds the buttons and wires their Click handlers and the Load handler; none of them
            // run until the form is shown, so the fields set below are in place by then.
            InitializeComponent();
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            ZohoConfiguration = zohoConfiguration;
            QuickBooksConfiguration = quickBooksConfiguration;
            UserAuthorizationResult = userAuthorizationResult;
        }

        #endregion

        /// <summary>
        /// Handles the quick books configuration button click event and shows the input dialog to get the quick book configuration details.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuickBooksConfiguration_Click(object sender, EventArgs e)
        {
            try
            {
                // A new configuration form is built on each click and seeded with the current
                // configuration, so each subscription below is on a fresh instance and one save
                // raises the handler once.
                var quickBooksConfigurationForm = new QuickBooksConfigurationForm(QuickBooksConfiguration);
                quickBooksConfigurationForm.QuickBooksConfigurationSavedEvent += QuickBooksConfigurationForm_QuickBooksConfigurationSavedEvent;
                // Show is non-modal and returns at once; the new configuration arrives later
                // through the saved event, not as a return value.
                quickBooksConfigurationForm.Show();
            }
            catch (Exception ex)
            {
                // The full detail goes only to the log; ShowErrorMessage is called without its
                // flag, so the user sees the generic support text.
                var message = $"Exception while handling quick books configuration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Handles the quick book configuration saved event which set the quick book configuration returned by the parameter e.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickBooksConfigurationForm_QuickBooksConfigurationSavedEvent(object sender, QuickBookConfigurationEventArgs e)
        {
            try
            {
                // Replaces the whole configuration object. It must be assigned before
                // SetQuickBooksData, because that method builds its tax service from this
                // property.
                QuickBooksConfiguration = e.QuickBooksConfiguration;
                SetQuickBooksData();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling the quick book configuration saved event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // Rethrows after logging, so the failure reaches the code in the configuration
                // form that raised the event.
                throw;
            }
        }

        /// <summary>
        /// Sets the quick books data.
        /// </summary>
        private void SetQuickBooksData()
        {
            try
            {
                // The tax service is built from the configuration that was just saved, even when
                // the tax data is already loaded and the service goes unused.
                IQBTaxesBl taxesBl = new QBTaxesBl(QuickBooksConfiguration);
                // Fetches tax rates only while the shared QuickBookData.TaxEntities is null or
                // empty. Once it holds data, later configuration saves do not reload it.
                if (QuickBookData.TaxEntities == null || !QuickBookData.TaxEntities.Any())
                {
                    // Get the tax rate details and assign it to the global variable
                    _logger.Info("QuickBookData.TaxEntities is null or blank. Getting Tax Rate Details.");
                    QuickBookData.TaxEntities = taxesBl.GetTaxRateDetails();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting quick books data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Handles the zoho configuration click event and shows the input dialog to get the zoho configuration details.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnZohoConfiguration_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as the QuickBooks button: a fresh form per click, seeded with the
                // current Zoho configuration, with the result returned through an event.
                var zohoConfigurationForm = new ZohoMasterConfigurationForm(ZohoConfiguration);
                zohoConfigurationForm.ZohoMasterConfigurationFormClosed += ZohoMasterConfigurationForm_ZohoMasterConfigurationFormClosed;
                zohoConfigurationForm.Show();
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling zoho configuration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Handles the zoho configuration saved event which set the zoho configuration returned by the parameter e.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZohoMasterConfigurationForm_ZohoMasterConfigurationFormClosed(object sender, ZohoConfigurationEventArgs e)
        {
            try
            {
                // Only stores the configuration; unlike the QuickBooks path, no data is loaded
                // after a Zoho configuration change.
                ZohoConfiguration = e.ZohoConfiguration;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling the zoho configuration saved event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
      
        /// <summary>
        /// Handles the Quick Books To Zoho Ledgers Migration Button Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuickBooksToZohoLedgersMigrations_Click(object sender, EventArgs e)
        {
            try
            {
                // Both checks must pass before the date selector opens, so the user has to save
                // both configurations first. Only a missing or blank access token counts as
                // invalid.
                if (HasInValidQuickBooksConfiguration)
                {                    
                    // The flag is true, so this exact text is shown instead of the generic support
                    // message.
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                if (HasInValidZohoConfiguration)
                {                    
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                // Only opens the date selector; the ledger building happens in its
                // OpeningBalanceDateSeleted handler, which gets the chosen date.
                var openingBalanceDateSelected = new QuickBooksOpeningBalanceDateSelectorForm(QuickBooksConfiguration);
                openingBalanceDateSelected.OpeningBalanceDateSeleted += QuickBooksOpeningBalanceDateSelectorForm_OpeningBalanceDateSeleted;
                openingBalanceDateSelected.Show();
            }
            catch (Exception ex)
            {
                var message = $"Exception while migrating ledgers from QB to Zoho. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Handles the Quick Books Opening Balance Date Selector event and initiates the ledger migration process from QuickBooks to Zoho.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickBooksOpeningBalanceDateSelectorForm_OpeningBalanceDateSeleted(object sender, OpeningBalanceDateSelectorEventArgs e)
        {
            try
            {                
                // The same date drives the trial balance, customer and vendor queries; the account
                // list fetched below does not depend on it.
                var openingBalanceDate = e.OpeningBalanceDate;
                IQBLedgerBl qbLedgerBl = new QBLedgerBl(QuickBooksConfiguration);
                // The four QuickBooks calls run one after another; if any of them throws, the
                // handler logs and rethrows, and the import form is never opened.
                var trialBalances = qbLedgerBl.GetTrialBalances(openingBalanceDate);
                var customerDetails = qbLedgerBl.GetCustomerData(openingBalanceDate);
                var vendorDetails = qbLedgerBl.GetVendorData(openingBalanceDate);                
                var accountDetails = qbLedgerBl.GetAccountDetails();




                ////Create New Ledgers using CustomerEntity 

                foreach (CustomerEntity customer in customerDetails)
                {
                    // Each customer becomes a ledger under "Sundry Debtors" carrying its opening
                    // balance as a positive (debit) value, e.g. an opening balance of 500 gives
                    // ClosingBalance 500.
                    var newLedger = new BusinessEntity.Ledger();
                    newLedger.Name = customer.Name;
                    newLedger.Parent = "Sundry Debtors";
                    newLedger.ClosingBalance = customer.OpeningBalance;
                    newLedger.GSTRegisterationType = customer.GstRegisterationType;
                    newLedger.PartyGSTIN = customer.GstIn;                                   
                    // accountDetails is changed in place; both loops append to the list returned
                    // by GetAccountDetails.
                    accountDetails.Add(newLedger);
                }



                ////Create New Ledgers using VendorEntity 
                foreach (VendorEntity vendor in vendorDetails)
                {
                    // Each vendor becomes a ledger under "Sundry Creditors", with GST registration
                    // type and GSTIN copied as for customers.
                    var newLedger = new BusinessEntity.Ledger();
                    newLedger.Name = vendor.Name;
                    newLedger.Parent = "Sundry Creditors";
                    // The sign is flipped so that creditor balances are stored as negatives, e.g.
                    // an opening balance of 300 becomes -300. This matches the trial-balance step
                    // below, where a credit amount is also stored as negative.
                    newLedger.ClosingBalance = -1*vendor.OpeningBalance;
                    newLedger.GSTRegisterationType = vendor.GstRegisterationType;                    
                    newLedger.PartyGSTIN = vendor.GstIn;                    
                    accountDetails.Add(newLedger);
                }


                /// Removing Legders which are not required       
                var notRequiredLedgerNames = new List<string> { "Accounts Payable (Creditors)", "Accounts Receivable (Debtors)" };

                // ToList takes a snapshot of the matches first; removing items from accountDetails
                // while enumerating it directly would throw InvalidOperationException. A name that
                // appears more than once has all of its copies removed.
                foreach (var ledger in accountDetails.Where(l => notRequiredLedgerNames.Contains(l.Name)).ToList())
                {
                    accountDetails.Remove(ledger);
                }


                /// Updating the ledgers with the Opening balance                
                foreach (var ledger in accountDetails)
                {
                    // Finds the first trial-balance row whose AccountName equals the ledger name
                    // using exact, case-sensitive comparison. If no row matches, the ledger keeps
                    // the balance it already had, such as a customer's or vendor's opening
                    // balance.
                    var trialBalance = trialBalances.FirstOrDefault(
                      delegate (TrialBalanceEntity t) { return ledger.Name.Equals(t.AccountName); });


                    if (trialBalance != null)
                    {

                        // A matched row changes the balance in one of two ways. If either amount
                        // is non-zero, that amount is used: debit 1200 with credit 0 gives 1200,
                        // and debit 0 with credit 800 gives -800. Otherwise the balance is reset
                        // to zero.
                        if (! trialBalance.DebitAmount.Equals(0.0m) || !trialBalance.CreditAmount.Equals(0.0m))
                        {
                            // Debit takes precedence: if both amounts are non-zero, for example
                            // debit 50 and credit 20, the ledger gets 50 and the credit is
                            // ignored.
                            if (!trialBalance.DebitAmount.Equals(0.0m))
                            {
                                ledger.ClosingBalance = trialBalance.DebitAmount;
                            }
                            else if (!trialBalance.CreditAmount.Equals(0.0m))
                            {
                                // Credit balances are stored as negative values, the same
                                // convention used for vendor ledgers above.
                                ledger.ClosingBalance = -trialBalance.CreditAmount;
                            }
                        }
                        else
                        {
                            // This is reached only when a row matched and both of its amounts are
                            // zero. Ledgers with no matching row are left unchanged and produce no
                            // warning.
                            ledger.ClosingBalance = 0.0m;
                            _logger.Warn($"No Trial Balance found for Ledger {ledger.Name}.");
                        }
                    }
                }

                // Passes the adjusted ledger list, the chosen date and the current Zoho
                // configuration to the import form, which takes over the Zoho side.
                QuickBooksZohoMasterDataImportForm quickBooksZohoMasterDataImportForm = new QuickBooksZohoMasterDataImportForm(FileUtility, UiHelper, EntityMetadata, ZohoConfiguration, accountDetails, openingBalanceDate);
                quickBooksZohoMasterDataImportForm.Show();
            }
            catch (Exception ex)
            {
                // Rethrows after logging, so the error reaches the date selector form that raised
                // the event.
                _logger.Error($"Exception while handling opening balance date selected. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Handles the quick books zoho migration form load logic
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickBooksZohoMigrationForm_Load(object sender, EventArgs e)
        {
            try
            {
                // If user authorization result is null, then don't give any user accecss.
                var canAccessScreen = false;

                // The short-circuit order lets a null result or a null list skip the Contains
                // call, leaving access denied.
                if (UserAuthorizationResult != null && UserAuthorizationResult.AccessList != null && UserAuthorizationResult.AccessList.Any())
                {
                    // Access depends on this single entry; it gives all-or-nothing control over
                    // every button on the form.
                    canAccessScreen = UserAuthorizationResult.AccessList.Contains("QB_TO_ZOHO");
                }

                // Every button shares the same flag, so any new button added to the designer needs
                // its own line here, or it stays enabled for everyone.
                btnQuickBooksConfiguration.Enabled = canAccessScreen;
                btnZohoConfiguration.Enabled = canAccessScreen;
                btnQuickBooksToZohoLedgersMigrations.Enabled = canAccessScreen;
                btnImportBankStatements.Enabled = canAccessScreen;
                btnSalesWithInventoryDataMigration.Enabled = canAccessScreen;
                btnSalesDataMigration.Enabled = canAccessScreen;
                btnPurchaseWithInventoryDataMigration.Enabled = canAccessScreen;
                btnPurchaseDataMigration.Enabled = canAccessScreen;
                btnJournalDataMigration.Enabled = canAccessScreen;

                if (!canAccessScreen)
                {
                    // The flag is true, so the user sees this access message rather than the
                    // generic one; the form itself stays open with its buttons disabled.
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                }
            }
            catch (Exception ex)
            {
                // As in the other handlers, the detail is logged, while the dialog shows only the
                // generic text.
                var message = $"Exception while handling the quick books tally migration form load event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Returns true if the quick books configuration is not specified., otherwise returns false.
        /// </summary>
        private bool HasInValidQuickBooksConfiguration
        {
            get
            {
                // Only a null configuration or a null, empty or whitespace AccessToken counts as
                // invalid; other configuration fields are not checked here.
                return QuickBooksConfiguration == null || string.IsNullOrWhiteSpace(QuickBooksConfiguration.AccessToken);
            }
        }

        /// <summary>
        /// Returns true if the zoho configuration is not specified., otherwise returns false.
        /// </summary>
        private bool HasInValidZohoConfiguration
        {
            get
            {
                // Same rule as the QuickBooks check, applied to the Zoho configuration's
                // AccessToken.
                return ZohoConfiguration == null || string.IsNullOrWhiteSpace(ZohoConfiguration.AccessToken);
            }
        }

        /// <summary>
        /// Handles the Sales with inventory migration by\Button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSalesWithInventoryDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if (HasInValidQuickBooksConfiguration)
                {                    
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                if (HasInValidZohoConfiguration)
                {                    
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                // The criteria form is built without any configuration; the QuickBooks
                // configuration is read only later, inside the handler, when the criteria arrive.
                var quickBooksFetchCriteriaForm = new QuickBooksFetchCriteriaForm();
                // Each click creates a new criteria form with its own handler, so one set of
                // criteria triggers exactly one fetch.
                quickBooksFetchCriteriaForm.FilterCriteriaDataSetEvent += QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForSalesWithInventory; ;
                quickBooksFetchCriteriaForm.Show();
                // Minimizes this menu once the criteria form is shown; the menu is not restored
                // automatically afterwards.
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                // This block runs only when the exception's Message is exactly "Unauthorized-401".
                // Full detail is logged, and the user is shown a fixed message about the Realm Id
                // and Access Token.
                var message = $"Exception while handling qb to zoho sales data migration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling qb to zoho sales data migration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Handles the QuickBooks Fetch Criteria Form's FilterCriteriaEvent for fetch the Sales With inventory details from qb and upload it to zoho.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForSalesWithInventory(object sender, FilterCriteriaEventArgs e)
        {
            try
            {                                                                                                                          
                // Get the data from quickbooks.
                var salesWithInventoryEntities = ((IQBSalesBl)new QBSalesBl(QuickBooksConfiguration)).GetSalesWithInventoryInvoices(e.FilterCriteria);
                // A new sales service is built from the current QuickBooks configuration on each
                // fetch, so a configuration saved after the click still applies. The fetched
                // entities and the Zoho configuration go to the upload form.
                var ZohoSalesWithInventoryForm = new ZohoSalesWithInventoryForm(FileUtility,UiHelper,EntityMetadata, salesWithInventoryEntities,ZohoConfiguration);
                ZohoSalesWithInventoryForm.Show();
            }
            catch (Exception ex)
            {
                var message = $"Exception while loading sales with inventory data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Handles the Sales migration by\Button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSalesDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if (HasInValidQuickBooksConfiguration)
                {                    
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                if (HasInValidZohoConfiguration)
                {                   
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                var quickBooksFetchCriteriaForm = new QuickBooksFetchCriteriaForm();
                quickBooksFetchCriteriaForm.FilterCriteriaDataSetEvent += QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForSales; ;
                quickBooksFetchCriteriaForm.Show();
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var message = $"Exception while handling qb to zoho sales data migration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling qb to zoho sales data migration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Handles the QuickBooks Fetch Criteria Form's FilterCriteriaEvent for fetch the Sales details from qb and upload it to zoho.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForSales(object sender, FilterCriteriaEventArgs e)
        {
            try
            {
                // Same flow as the inventory variant, but it calls GetSalesInvoices with the
                // criteria the user entered.
                var salesEntities = ((IQBSalesBl)new QBSalesBl(QuickBooksConfiguration)).GetSalesInvoices(e.FilterCriteria);
                // The Zoho sales form receives the fetched invoices and the Zoho configuration
                // current at the time the criteria are submitted.
                var ZohoSalesForm = new ZohoSalesForm(FileUtility, UiHelper,EntityMetadata, salesEntities,ZohoConfiguration);
                ZohoSalesForm.Show();                
            }
            catch (Exception ex)
            {
                // Errors are caught and shown here rather than rethrown, unlike the configuration
                // and ledger handlers.
                var message = $"Exception whilesetting loading sales form data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Handles the Purchase With inventory migration by\Button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPurchaseWithInventoryDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                // Same two configuration checks as the other data buttons; nothing is fetched
                // until the user submits criteria.
                if (HasInValidQuickBooksConfiguration)
                {                    
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                if (HasInValidZohoConfiguration)
                {                    
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                var quickBooksFetchCriteriaForm = new QuickBooksFetchCriteriaForm();
                quickBooksFetchCriteriaForm.FilterCriteriaDataSetEvent += QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForPurchaseWithInventory; ;
                quickBooksFetchCriteriaForm.Show();
                // As in the sales buttons, this form is minimized once the picker is shown.
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var message = $"Exception while handling qb to zoho purchase with inventory data migration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling qb to zoho purchase with inventory data migration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Handles the QuickBooks Fetch Criteria Form's FilterCriteriaEvent for fetch the Purchase With inventory details from qb and upload it to zoho.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForPurchaseWithInventory(object sender, FilterCriteriaEventArgs e)
        {
            try
            {                
                // Get the data from quickbooks.
                var purchaseWithInventoryEntities = ((IQBPurchaseBl)new QBPurchaseBl(QuickBooksConfiguration)).GetPurchaseWithInventoryInvoices(e.FilterCriteria);
                // The purchase-with-inventory invoices come from a new purchase service built on
                // the current QuickBooks configuration, and are passed with the Zoho configuration
                // to the upload form.
                var zohoPurchaseWithInventoryForm = new ZohoPurchaseWithInventoryForm(FileUtility, UiHelper,EntityMetadata, purchaseWithInventoryEntities,ZohoConfiguration);
                zohoPurchaseWithInventoryForm.Show();
            }
            catch (Exception ex)
            {
                var message = $"Exception while loading purchase with inventory data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Handles the Purchase migration by\Button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPurchaseDataMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if (HasInValidQuickBooksConfiguration)
                {                    
                    ShowErrorMessage("Kindly provide valid Quick Books configuration.", true);
                    return;
                }

                if (HasInValidZohoConfiguration)
                {                    
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                var quickBooksFetchCriteriaForm = new QuickBooksFetchCriteriaForm();
                // Subscribes the plain purchase handler, which calls GetPurchaseInvoices rather
                // than the inventory variant.
                quickBooksFetchCriteriaForm.FilterCriteriaDataSetEvent += QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForPurchase; ;
                quickBooksFetchCriteriaForm.Show();
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var message = $"Exception while handling qb to zoho purchase data migration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling qb to zoho purchase data migration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Handles the QuickBooks Fetch Criteria Form's FilterCriteriaEvent for fetch the Purchase details from qb and upload it to zoho.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForPurchase(object sender, FilterCriteriaEventArgs e)
        {
            try
            {
                // Get the data from quickbooks.
                var purchaseEntities = ((IQBPurchaseBl)new QBPurchaseBl(QuickBooksConfiguration)).GetPurchaseInvoices(e.FilterCriteria);
                // Unlike the inventory form, this form receives purchase invoices fetched with
                // GetPurchaseInvoices.
                var zohoPurchaseForm = new ZohoPurchaseForm(FileUtility, UiHelper,EntityMetadata, purchaseEntities,ZohoConfiguration);
                zohoPurchaseForm.Show();                
            }
            catch (Exception ex)
            {
                var message = $"Exception while loading purchase data entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }


        /// <summary>
        /// Handles the journal button the same way as the other data buttons: it checks both
        /// configurations, opens the criteria form and routes the criteria to the journal handler.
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

                if (HasInValidZohoConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }
                var quickBooksFetchCriteriaForm = new QuickBooksFetchCriteriaForm();
                // Only the journal handler is attached, so the fetch runs through QBJournalBl
                // rather than the sales or purchase services.
                quickBooksFetchCriteriaForm.FilterCriteriaDataSetEvent += QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForJournal;                
                quickBooksFetchCriteriaForm.Show();
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex) when ("Unauthorized-401".Equals(ex.Message))
            {
                var message = $"Exception while handling qb to zoho journal data migration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                // Shown only for an exception whose Message is exactly "Unauthorized-401"; any
                // other exception falls through to the generic handler below.
                ShowErrorMessage("Kindly provide valid Realm Id and Access Token. It is invalid.", true);
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling qb to zoho journal data migration click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }

        }

        /// <summary>
        /// Handles the QuickBooks Fetch Criteria Form's FilterCriteriaEvent for fetch the Journal details from qb and upload it to zoho.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickBooksFetchCriteriaForm_FilterCriteriaDataSetEvent_ForJournal(object sender, FilterCriteriaEventArgs e)
        {
            try
            {
                // Get the data from quickbooks.
                var journalEntities = ((IQBJournalBl)new QBJournalBl(QuickBooksConfiguration)).GetJournalEntities(e.FilterCriteria);
                // The argument order differs from the sales and purchase forms: here the Zoho
                // configuration comes before the journal entities.
                var zohoJournalByRowForm = new ZohoJournalByRowForm(FileUtility, UiHelper, EntityMetadata, ZohoConfiguration, journalEntities);
                zohoJournalByRowForm.Show();                
            }
            catch (Exception ex)
            {
                // Logged detail only; the dialog shows the generic support text because no flag is
                // passed.
                var message = $"Exception while loading purchase data entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }


        /// <summary>
        /// Handles the Import Bank Statements by\Button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImportBankStatements_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // This button does not check either configuration, and the import form is
                    // built without one, so it can be used before any configuration is saved.
                    var quickBooksImportBankStatement = new QuickBooksImportBankStatement();
                    quickBooksImportBankStatement.QbBankStatmentSelected += this.QuickBooksImportBankStatement_QbBankStatmentSelected;
                    quickBooksImportBankStatement.Show();
                    // Minimizes this menu once the import form is shown, the same as the data
                    // buttons.
                    WindowState = FormWindowState.Minimized;
                }
                catch (Exception ex)
                {
                    var message = $"Exception while handling importing bank statements click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                    _logger.Error(message);
                    ShowErrorMessage(message);
                }
            }
            catch (Exception ex)
            {
                var message = $"Exception while importing bank statments from Qb to Zoho. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Handles the QuickBooks Import Bank Statement Form's QbBankStatmentSelected and shows the selected bank statement entries.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickBooksImportBankStatement_QbBankStatmentSelected(object sender, ImportBankStatmentEventArgs e)
        {
            try
            {
                // The bank or cash form receives only the selected statement entries and the
                // shared utilities; no Zoho or QuickBooks configuration is passed on.
                var bankOrCashForm = new BankOrCashForm(FileUtility, UiHelper, EntityMetadata, e.BankStatementEntities);
                bankOrCashForm.Show();                   
            }
            catch (Exception ex)
            {
                var message = $"Exception while handling importing bank statements from Qb To Tally. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Shows an error message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="showDetailException"></param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // With the flag set, the given text is shown as-is. Without it, the text is
                // ignored and a fixed support message is shown, so callers that pass exception
                // detail expose it only in the log.
                if (showDetailException)
                {
                    MessageBox.Show($"{message}", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // This is the only text users see for unexpected exceptions caught in this
                    // form.
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // Rethrows, so a failure to show the dialog escapes the caller's catch block and
                // propagates out of that event handler.
                throw;
            }
        }
    }
}
