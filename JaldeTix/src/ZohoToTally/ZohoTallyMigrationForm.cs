/*
 * Builds a small launcher window whose two buttons are enabled only when the signed-in user's
 * access list contains "ZOHO_TO_TALLY". The configuration button opens a
 * ZohoMasterConfigurationForm with the same ZohoConfiguration object held here. The migration
 * button checks that configuration, then fetches chart-of-accounts ledgers through ZohoLedgerBl
 * and contact ledgers through ZohoContactBl. It fills in missing parents, renames a few parents
 * using GetZohoParentMap, and passes the combined list to ZohoToTallyMasterDataImportForm. Every
 * failure is logged in full, but users see a generic message unless the caller asks for a specific
 * one.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;
using Utility.Interface;
using Utility;

using System.Data;

namespace JaldeTix.ZohoToTally
{
    public partial class ZohoTallyMigrationForm : Form
    {
        /// <summary>
        /// The logger is named after the declaring type, which is found by reflection at field
        /// initialization.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);        
        private IPreProcessorLoader PreProcessorLoader;
        private IPreProcessorUploader PreProcessorUploader;
        private IValidator Validator;
        private IEntityMetadata EntityMetadata;
        private IFileUtility fileUtility;
        private IStringUtility stringUtility;
        private INumberUtility numberUtility;
        private CompanyMaster Company;
        private IUIHelper uiHelper;
        
        private System.Data.DataTable ResultDataTable = new System.Data.DataTable();
        /// <summary>
        /// The constructor replaces this empty dictionary with EntityMetadata.Ledgers, so this
        /// field refers to the same dictionary object as the metadata.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();        
        private UserAuthorizationResult UserAuthorizationResult;        
        /// <summary>
        /// The migration click reads this object again each time, so nothing from it is cached
        /// between clicks.
        /// </summary>
        public IZohoConfiguration ZohoConfiguration;
        
        public ZohoTallyMigrationForm(IFileUtility fileUtility,  IUIHelper uiHelper,
            IEntityMetadata entityMetadata, UserAuthorizationResult userAuthorizationResult, 
            IZohoConfiguration zohoConfiguration)
        {
            InitializeComponent();            
            this.fileUtility = fileUtility;
            this.stringUtility = new StringUtility();
            this.numberUtility = new NumberUtility();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            Company = EntityMetadata.Company;
            // This writes to the metadata object that was passed in, so the caller's object sees
            // "MASTER" too.
            EntityMetadata.TransactionType = "MASTER";
            this.ledgersMap = EntityMetadata.Ledgers;
            this.UserAuthorizationResult = userAuthorizationResult;
            this.ZohoConfiguration = zohoConfiguration;
        }
               
        private void btnZohoConfiguration_Click(object sender, EventArgs e)
        {
            try
            {
                // Show opens the form modelessly, so this handler returns at once and only errors
                // thrown while creating or showing the form reach the catch below.
                Zoho.ZohoMasterConfigurationForm form = new Zoho.ZohoMasterConfigurationForm(ZohoConfiguration);
                form.Show();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling zoho configuration click event. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
        
        /// <summary>
        /// When showDetailException is false, the message argument is only logged by callers and
        /// the user sees fixed support text. If showing the box fails, the rethrow escapes the
        /// caller's catch block.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {                
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// A new map is built on each call. Keys are compared with the default case-sensitive
        /// comparer: a ledger named "Petty Cash" gets parent "Cash-in-Hand", but "petty cash" is
        /// left unchanged.
        /// </summary>
        private Dictionary<string, string> GetZohoParentMap()
        {
            try
            {
                return new Dictionary<string, string>()
                {
                    ["Petty Cash"] = "Cash-in-Hand",
                    ["Inventory Asset"] = "Stock-in-Hand"
                };
            }
            catch (Exception ex)
            {
                _logger.Error("Exception whlie setting Zoho to Tally Ledgers Map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This is true when there is no configuration or the access token is null, empty or
        /// whitespace. OrganizationId is checked separately in the click handler.
        /// </summary>
        private bool HasInValidZohoConfiguration
        {
            get
            {
                return ZohoConfiguration == null || string.IsNullOrWhiteSpace(ZohoConfiguration.AccessToken);
            }
        }

        private void btnZohoToTallyLedgersMigrations_Click(object sender, EventArgs e)
        {
            try
            {
                if(HasInValidZohoConfiguration)
                {
                    ShowErrorMessage("Kindly provide valid Zoho configuration.", true);
                    return;
                }

                if (string.IsNullOrWhiteSpace(ZohoConfiguration.OrganizationId))
                {
                    ShowErrorMessage("Organization Id is invalid in Zoho Master Configuration.", true);
                    return;
                }

                if (string.IsNullOrWhiteSpace(ZohoConfiguration.AccessToken))
                {
                    ShowErrorMessage("Access Token is invalid in Zoho Master Configuration.", true);
                    return;
                }

                IZohoLedgerBl zohoLedgerBl = new ZohoLedgerBl();
                // A null or empty result is allowed here; the combined check further down decides
                // whether to stop.
                List<Ledger> ledgers = zohoLedgerBl.GetChartOfAccounts(ZohoConfiguration);
              
                if (ledgers != null && ledgers.Any())
                {
                    foreach (var ledger in ledgers)
                    {
                        // A blank parent falls back to the account's ZohoAccountType. This runs
                        // before contacts are appended, so contact ledgers never get this
                        // fallback.
                        if (string.IsNullOrWhiteSpace(ledger.Parent))
                        {
                            ledger.Parent = ledger.ZohoAccountType;
                        }
                    }
                }
                
                IZohoContactBl zohoContactBl = new ZohoContactBl();
                List<Ledger> contactLedgers = zohoContactBl.GetZohoContacts(ZohoConfiguration);
                
                // Contacts are added after the accounts. If the accounts call returned null, a new
                // list holds the contacts alone.
                if (contactLedgers != null)
                {
                    ledgers = ledgers ?? new List<Ledger>();
                    ledgers.AddRange(contactLedgers);
                }
                
                // The method stops only when both sources gave nothing. Because false is passed,
                // the user sees the generic support text, not "No Ledgers available".
                if (ledgers == null || !ledgers.Any())
                {
                    ShowErrorMessage("No Ledgers available in Zoho.", false);
                    return;
                }

                var zohoParentMap = GetZohoParentMap();

                // This runs after the account-type fallback, so a name match overrides any earlier
                // parent. It covers contact ledgers too.
                foreach (Ledger ledger in ledgers)
                {
                    if (zohoParentMap != null && ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && zohoParentMap.ContainsKey(ledger.Name))
                    {
                        ledger.Parent = zohoParentMap[ledger.Name];
                    }
                }
                              
                // The list is handed over as the same object, including the parent changes made
                // above. The import form opens modelessly.
                ZohoToTallyMasterDataImportForm zohoToTallyMasterDataImportForm = new ZohoToTallyMasterDataImportForm(fileUtility, uiHelper, EntityMetadata, ledgers);
                zohoToTallyMasterDataImportForm.Show();                              
            }
            catch(WebException webexception)
            {
                // A credentials error is recognized only when the status is ProtocolError and the
                // message matches this exact text. Any other web error takes the generic path and
                // shows the support text.
                if (WebExceptionStatus.ProtocolError.Equals(webexception.Status) && "The remote server returned an error: (401) Unauthorized."
                    .Equals(webexception.Message))
                {
                    _logger.Error("Exception while migrating ledgers from Zoho to Tally. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(webexception));
                    ShowErrorMessage("Invalid Zoho Credentials.", true);
                }
                else
                {
                    string errorMessage = "Exception while migrating ledgers from Zoho to Tally. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(webexception);
                    _logger.Error(errorMessage);
                    ShowErrorMessage(errorMessage);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while migrating ledgers from Zoho to Tally. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
                
        private void ZohoTallyMigrationForm_Load(object sender, EventArgs e)
        {
            try
            {
                // hasAccess stays false when the result is null or its access list is null or
                // empty.
                bool hasAccess = false;

                if(UserAuthorizationResult != null 
                    && UserAuthorizationResult.AccessList != null
                    && UserAuthorizationResult.AccessList.Any())
                {
                    // Access needs an entry that equals "ZOHO_TO_TALLY" exactly.
                    hasAccess = UserAuthorizationResult.AccessList.Contains("ZOHO_TO_TALLY");
                }

                this.btnZohoConfiguration.Enabled = hasAccess;
                this.btnZohoToTallyLedgersMigrations.Enabled = hasAccess;

                // Without access, both buttons are disabled and a message is shown, but the form
                // stays open.
                if (!hasAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                }                
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while loading Zoho To Tally migration form. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
    }
}
