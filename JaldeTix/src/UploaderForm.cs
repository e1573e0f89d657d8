/*
 * Main window that gates and opens the import forms for a chosen company over an ODBC connection
 * set by port number and 32/64-bit platform. On load it checks the licence through CashValidator,
 * takes the port from the stored Odbc_Port setting, configures BaseBL, loads the companies into
 * the combo and preselects the one CompanyBL reports as selected. Refresh repeats that connection
 * and company load, and it runs from the Refresh button, from port changes and from the bitness
 * toggle, clearing the static ledger and voucher selector caches first. Each click handler shown
 * checks access, company selection, port range and IsTallyAndPririRaCompanyMatch in that order,
 * then opens its form with its own EntityMetadata, FileUtility and UIHelper. The companies field
 * is the shared cache that loading fills and that GetCompany and SetTallySelectedCompany read.
 */
using BusinessEntity;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using LocalDbBusinessLayer;
using PreProcessorUploader.Validator;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity.Interface;
using BusinessEntity.ViewModel;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix
{
    public partial class UploaderForm : Form
    {
        /// <summary>
        /// One log4net logger keyed to the declaring type; every catch block in the form writes its
        /// detail here before rethrowing or showing a dialog.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Copied from the authorization result in the constructor; SetLicenceExpiryDate formats it
        /// into the expiry label during Load.
        /// </summary>
        public DateTime LicenceValidTill;
        /// <summary>
        /// Its AccessList decides which click handlers may open their forms; a null result or a
        /// null or empty list denies every one of them.
        /// </summary>
        UserAuthorizationResult UserAuthorizationResult;
        private System.ComponentModel.IContainer components;
        private Syncfusion.WinForms.Controls.SfButton btnPurchase;
        private Syncfusion.WinForms.Controls.SfButton btnSales;
        private Syncfusion.WinForms.Controls.SfButton btnBankOrCash;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseWithInventory;
        private Syncfusion.WinForms.Controls.SfButton btnSalesWithInventory;
        private System.Windows.Forms.Label lblCompanyName;
        /// <summary>
        /// Active means the 64-bit platform and anything else means 32; Load and Refresh both map
        /// the state this way, and changing it triggers a full Refresh.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.ToggleButton toggleButtonBits;
        /// <summary>
        /// Text is what IsValidTallyPortNumber checks and what the opened forms receive, while the
        /// nullable Value is what Load and Refresh pass to BaseBL; every value change runs Refresh.
        /// </summary>
        private Syncfusion.WinForms.Input.SfNumericTextBox textBoxTallyOdbcPortNumber;
        private System.Windows.Forms.Label lblOdbcPort;
        private Syncfusion.WinForms.Controls.SfButton btnRefresh;
        /// <summary>
        /// Bound to CompanyViewModel rows with CompanyName as both display and value member, so
        /// SelectedValue is the company name string that GetCompany looks up in the companies
        /// cache.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.MultiColumnComboBox multiColumnCompanyNameComboBox;
        private System.Windows.Forms.Label lblLicenceExpiryDate;
        private System.Windows.Forms.Label lblVersion;
        private Syncfusion.WinForms.Controls.SfButton btnCreditNotesWithInventory;
        private Syncfusion.WinForms.Controls.SfButton btnDebitNotesWithInventory;
        private Syncfusion.WinForms.Controls.SfButton btnJournal;
        private Syncfusion.WinForms.Controls.SfButton btnMasterData;
        private System.Windows.Forms.LinkLabel linkLabelPririRa;
        private Syncfusion.WinForms.Controls.SfButton btnMasterDataStocks;
        private Syncfusion.WinForms.Controls.SfButton btnDebitNotes;
        private Syncfusion.WinForms.Controls.SfButton btnCreditNotes;
        private Syncfusion.WinForms.Controls.SfButton btnQbToTally;
        private Syncfusion.WinForms.Controls.SfButton btnZohoToTally;
        private Syncfusion.WinForms.Controls.SfButton btnQbToZoho;
        private Syncfusion.WinForms.Controls.SfButton btnZohoConfiguration;
        private Syncfusion.WinForms.Controls.SfButton btnZohoCreateBulkLedgers;
        private System.Windows.Forms.TabControl tcMainScreen;
        private System.Windows.Forms.TabPage tpExcelToTally;
        private System.Windows.Forms.TabPage tpMigration;
        private Syncfusion.WinForms.Controls.SfButton btnAccountDetails;
        private System.Windows.Forms.TabPage tpECommerceToTally;
        private Syncfusion.WinForms.Controls.SfButton btnSettings;
        private Syncfusion.WinForms.Controls.SfButton btnBankFileImport;
        private System.Windows.Forms.TabPage tpExcelTemplateToTally;
        private Syncfusion.WinForms.Controls.SfButton btnSalesFromTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseFromTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnSalesWithInventoryFromTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseWithInventoryFromTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnBankTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnSalesByColumnFromTemplate;
        private System.Windows.Forms.TabPage tpGSTRToTally;
        private Syncfusion.WinForms.Controls.SfButton btnGSTR2BToPurchase;
        private Syncfusion.WinForms.Controls.SfButton btnGSTR2AToPurchase;
        private System.Windows.Forms.TabPage tpBIReports;
        private Syncfusion.WinForms.Controls.SfButton btnSalesDashboardBI;
        private Syncfusion.WinForms.Controls.SfButton btnGSTR1EInvoiceToSales;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseDashboardBI;
        private Syncfusion.WinForms.Controls.SfButton btnJournalByColumnTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnJournalByRowTempate;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseByColumnFromTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseWithInventoryByColumnFromTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnSalesWithInventoryByColumnFromTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnGSTR1JsonToSales;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseWithInventoryWithBatchByColumnFromTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnPurchaseWithInventoryWithBatch;
        private Syncfusion.WinForms.Controls.SfButton btnJioMartToTally;
        private Syncfusion.WinForms.Controls.SfButton btnAmazonToTally;
        private Syncfusion.WinForms.Controls.SfButton btnBankOrCashWithForeignCurrency;
        private Syncfusion.WinForms.Controls.SfButton btnMargToTally;
        private Syncfusion.WinForms.Controls.SfButton btnNavisionToTally;
        private Syncfusion.WinForms.Controls.SfButton btnBankOrCashWithForeignCurrencyTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnSalesWithInventoryWithBatch;
        private Syncfusion.WinForms.Controls.SfButton btnSalesWithInventoryWithBatchByColumnFromTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnFlipkartToTally;
        private Syncfusion.WinForms.Controls.SfButton btnSalesWithInventoryWithBatchTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnCreditNotesByColumnFromTemplate;
        private Syncfusion.WinForms.Controls.SfButton btnDebitNotesByColumnFromTemplate;
        private System.Windows.Forms.TabPage tpPdfToTally;
        private Syncfusion.WinForms.Controls.SfButton btnBankPdfFileImport;
        private Syncfusion.WinForms.Controls.SfButton btnZerodhaToTally;
        private Syncfusion.WinForms.Controls.SfButton btnJournalWithInventory;
        private Syncfusion.WinForms.Controls.SfButton btnShopifyToTally;
        private Syncfusion.WinForms.Controls.SfButton btnMeeshoToTally;
        /// <summary>
        /// Starts empty rather than null and is replaced wholesale by GetCompanyList on every
        /// populate, so lookups always run against the latest load.
        /// </summary>
        private List<CompanyMaster> companies = new List<CompanyMaster>();
        private IZohoConfiguration ZohoConfiguration { get; set; } = new ZohoConfiguration();
        private IQuickBooksConfiguration QuickBooksConfiguration { get; set; } = new QuickBooksConfiguration();
        /// <summary>
        /// A null userAuthorizationResult throws here, because LicenceValidTill is read from it
        /// with no null check.
        /// </summary>
        public UploaderForm(UserAuthorizationResult userAuthorizationResult)
        {
            // Runs first so the controls exist before any field or handler touches them.
            InitializeComponent();
            this.UserAuthorizationResult = userAuthorizationResult;
            this.LicenceValidTill = this.UserAuthorizationResult.LicenceValidTill;
        }

        /// <summary>
        /// Wraps the Tally and PririRa company comparison so that a failure is logged here and
        /// still rethrown. The calling click handler then catches it and shows only the generic
        /// error dialog.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch(IUIHelper uiHelper)
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace for the caller's catch block.
                throw;
            }
        }

        /// <summary>
        /// The checks run cheapest first, and each failure shows its own message
        /// (showDetailException true) and returns; the company match comes last because it needs
        /// the UIHelper built from the selected company and port.
        /// </summary>
        private void btnPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;

                // A null result, a null list and an empty list all leave hasAccess false.
                if (this.UserAuthorizationResult?.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    // Either the purchase-specific code or the shared Excel code in the list is
                    // enough to open this form.
                    hasAccess = this.UserAuthorizationResult.AccessList.Contains("PURCHASE_TO_TALLY") 
                        || this.UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
                }

                if(!hasAccess)
                {
                    ShowErrorMessage("You do not have an access. Kindly contact support to get an access.", true);
                    return;
                }
                
                // SelectedValue is null before any company is chosen and after a failed refresh
                // unbinds the combo.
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
                // This is the company name, because the combo's value member is CompanyName.
                var companyName = this.multiColumnCompanyNameComboBox.SelectedValue.ToString();
                // GetCompany returns the first cached company with exactly this name, or null when
                // none matches.
                IEntityMetadata entityMetadata = new EntityMetadata(GetCompany(companyName), "", "", "");
                // Stores the port as raw text; IsValidTallyPortNumber has just confirmed it parses
                // to a value from 9000 to 9999.
                entityMetadata.TallyServerPort = this.textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new FileUtility();
                // The same FileUtility and EntityMetadata instances go to both this helper and the
                // form, so the match check and the form work from one set of company and port
                // details.
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                // Show is modeless, so the uploader stays usable and several forms can be open at
                // once; because metadata is built per click, a later change of company or port
                // does not alter forms already open.
                new PurchaseForm(fileUtility, uiHelper, entityMetadata).Show();
            }
            catch (Exception ex)
            {
                // The composed text, with full exception detail, goes only to the log;
                // ShowErrorMessage is called without the flag, so the user sees the generic
                // dialog.
                string exception = "Exception while opening the Purchase form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// Same gate sequence as the purchase handler; only the sales access code and the form that
        /// opens differ.
        /// </summary>
        private void btnSales_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;

                if (this.UserAuthorizationResult?.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = this.UserAuthorizationResult.AccessList.Contains("SALES_TO_TALLY")
                        || this.UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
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
                var companyName = this.multiColumnCompanyNameComboBox.SelectedValue.ToString();
                IEntityMetadata entityMetadata = new EntityMetadata(GetCompany(companyName), "", "", "");
                entityMetadata.TallyServerPort = this.textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                new SalesForm(fileUtility, uiHelper, entityMetadata).Show();
            }
            catch (Exception ex)
            {
                string exception = "Exception while opening the Sales form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// Same gate sequence as the purchase handler, with the purchase-with-inventory access code
        /// and form.
        /// </summary>
        private void btnPurchaseWithInventory_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;

                if (this.UserAuthorizationResult?.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = this.UserAuthorizationResult.AccessList.Contains("PURCHASE_WITH_INVENTORY_TO_TALLY")
                        || this.UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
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
                var companyName = this.multiColumnCompanyNameComboBox.SelectedValue.ToString();
                IEntityMetadata entityMetadata = new EntityMetadata(GetCompany(companyName), "", "", "");
                entityMetadata.TallyServerPort = this.textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                new PurchaseWithInventoryForm(fileUtility, uiHelper, entityMetadata).Show();
            }
            catch (Exception ex)
            {
                string exception = "Exception while opening the Purchase With Inventory form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// Same gate sequence as the purchase handler, with the bank access code and the Bank/Cash
        /// form.
        /// </summary>
        private void btnBankOrCash_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;

                if (this.UserAuthorizationResult?.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = this.UserAuthorizationResult.AccessList.Contains("BANK_TO_TALLY")
                        || this.UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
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
                var companyName = this.multiColumnCompanyNameComboBox.SelectedValue.ToString();
                IEntityMetadata entityMetadata = new EntityMetadata(GetCompany(companyName), "", "", "");
                entityMetadata.TallyServerPort = this.textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                var bankOrCashForm = new BankOrCashForm(fileUtility, uiHelper, entityMetadata);
                bankOrCashForm.Show();
            }
            catch (Exception ex)
            {
                string exception = "Exception while opening the Bank/Cash form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// Same gate sequence as the purchase handler, with the sales-with-inventory access code
        /// and form.
        /// </summary>
        private void btnSalesWithInventory_Click(object sender, EventArgs e)
        {
            try
            {
                bool hasAccess = false;

                if (this.UserAuthorizationResult?.AccessList != null && this.UserAuthorizationResult.AccessList.Any())
                {
                    hasAccess = this.UserAuthorizationResult.AccessList.Contains("SALES_WITH_INVENTORY_TO_TALLY")
                        || this.UserAuthorizationResult.AccessList.Contains("EXCEL_TO_TALLY");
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
                var companyName = this.multiColumnCompanyNameComboBox.SelectedValue.ToString();
                IEntityMetadata entityMetadata = new EntityMetadata(GetCompany(companyName), "", "", "");
                entityMetadata.TallyServerPort = this.textBoxTallyOdbcPortNumber.Text;
                IFileUtility fileUtility = new FileUtility();
                IUIHelper uiHelper = new UIHelper(fileUtility, entityMetadata);

                if (!IsTallyAndPririRaCompanyMatch(uiHelper))
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                var purchaseForm = new SalesWithInventoryForm(fileUtility, uiHelper, entityMetadata);
                purchaseForm.Show();
            }
            catch (Exception ex)
            {
                string exception = "Exception while opening the Sales With Inventory form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// Appends to whatever text the label already holds, so it must run once per form; Load is
        /// its only caller here.
        /// </summary>
        private void SetLicenceExpiryDate()
        {
            try
            {
                // The format gives a two-digit day, the current culture's abbreviated month name
                // and a four-digit year.
                this.lblLicenceExpiryDate.Text += LicenceValidTill.ToString("dd-MMM-yyyy");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting licence expiry date. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The order matters: the licence check ends the process before anything loads, the port
        /// must be set before BaseBL is configured, and companies must be cached before
        /// SetTallySelectedCompany searches them.
        /// </summary>
        private void UploaderForm_Load(object sender, EventArgs e)
        {
            try
            {
                CashValidator cashValidator = new CashValidator();
                // The current time and the expiry text both go to the validator; on false the same
                // text is shown and the process exits.
                if (!cashValidator.HasValidLicence(DateTime.Now, "PririRa Setup has expired. Kindly Contact on support@helpdesk.example to Buy / Renew License."))
                {
                    ShowErrorMessage("PririRa Setup has expired. Kindly Contact on support@helpdesk.example to Buy / Renew License.", true);
                    // Environment.Exit ends the process at once with code 0, so none of the later
                    // steps run.
                    Environment.Exit(0);
                }
                lblVersion.Text = "Version: 3.4.2.0";
                CenterToScreen();
                // The default is written first, so a missing or blank stored setting leaves 9000
                // in place.
                this.textBoxTallyOdbcPortNumber.Text = "9000";  //default value
                this.toggleButtonBits.ToggleState = ToggleButtonState.Active;
                // A stored Odbc_Port value overrides the default only when it is non-null and not
                // whitespace.
                IPririRaAppSettings portSettings = new AppSettingsBl().GetAppSettings("Odbc_Port");
                if (portSettings != null && !string.IsNullOrWhiteSpace(portSettings.AppSettingsValue))
                {
                    this.textBoxTallyOdbcPortNumber.Text = portSettings.AppSettingsValue;
                }
                string portNumber = string.Empty;
                // Value is null when the text did not parse to a number; portNumber then stays
                // empty and is passed to BaseBL as is.
                if (this.textBoxTallyOdbcPortNumber.Value.HasValue)
                {
                    portNumber = this.textBoxTallyOdbcPortNumber.Value.ToString();
                }
                // For example, an Active toggle gives "64" and any other state gives "32".
                string platform = ToggleButtonState.Active.Equals(toggleButtonBits.ToggleState) ? "64" : "32";
                BaseBL baseBL = new BaseBL();
                // BaseBL is given the port and platform before companies are loaded, the same
                // order Refresh uses.
                baseBL.SetTallyInformation(portNumber, platform);
                string connectionString = baseBL.GetTallyConnectionString();
                _logger.Info("Tally Odbc connection String: " + connectionString);
                // The format is applied after the initial text is set; see FormatPortNumberTextBox
                // for why integer-only formatting matters.
                this.FormatPortNumberTextBox();
                this.SetLicenceExpiryDate();
                this.PopulateCompanyNameComboBox();
                // Runs after the combo is populated, because it searches the companies cache that
                // populating fills.
                this.SetTallySelectedCompany();
            }
            catch (TallyNotAvailableException ex)
            {
                string exception = "Exception while loading the Uploader Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
            }
            catch (Exception ex)
            {
                // Any other load failure shows the generic dialog and closes the form.
                string exception = "Exception while loading the Uploader Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                ShowErrorMessage(exception);
                this.Close();
            }
        }

        /// <summary>
        /// Zero decimals and no group separator make 9000 display as "9000" rather than "9,000" or
        /// "9000.00"; int.TryParse with its default integer style rejects both of the latter, so
        /// IsValidTallyPortNumber would fail on them.
        /// </summary>
        private void FormatPortNumberTextBox()
        {
            try
            {
                System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
                numberFormatInfo.NumberDecimalDigits = 0;
                numberFormatInfo.NumberGroupSeparator = string.Empty;
                this.textBoxTallyOdbcPortNumber.NumberFormatInfo = numberFormatInfo;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while formatting port number textbox. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Preselects the company that CompanyBL reports as selected by matching its Guid in the
        /// cache; when no cached company has that Guid, the combo selection is left as it was.
        /// </summary>
        private void SetTallySelectedCompany()
        {
            try
            {
                ICompanyBL companyBL = new CompanyBL();
                Guid selectedCompanyGuid = companyBL.GetSelectedCompanyGuid();
                if (this.companies != null)
                {
                    CompanyMaster companyMaster = this.companies.Where(c => c.Guid.Equals(selectedCompanyGuid))?.FirstOrDefault();
                    if (companyMaster != null)
                    {
                        // The combo is keyed by name, so the match found by Guid is applied
                        // through its CompanyName.
                        this.multiColumnCompanyNameComboBox.SelectedValue = companyMaster.CompanyName;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting tally selected company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reloads the cache and rebinds the combo; with no companies it shows a dialog and closes
        /// the form, but callers such as Load and Refresh then carry on with their next step.
        /// </summary>
        private void PopulateCompanyNameComboBox()
        {
            try
            {
                List<CompanyMaster> companies = this.GetCompanyList();
                // For example, a null list and an empty list are both treated as no companies.
                if (companies == null || companies.Count == 0)
                {
                    // The flag is left false, so the user sees the generic dialog text rather than
                    // this message.
                    this.ShowErrorMessage("There are no available companies. Kindly create the company and retry.");
                    this.Close();
                    return;
                }
                List<CompanyViewModel> companyViewModels = new List<CompanyViewModel>();
                foreach (var company in companies)
                {
                    // Only the name and state are shown in the combo; the full CompanyMaster
                    // records stay in the companies cache.
                    companyViewModels.Add(new CompanyViewModel { CompanyName = company.CompanyName, StateName = company.StateName });
                }
                this.multiColumnCompanyNameComboBox.DataSource = companyViewModels;
                // Display and value member are both CompanyName, so SelectedValue yields the same
                // string the user sees.
                this.multiColumnCompanyNameComboBox.DisplayMember = nameof(CompanyViewModel.CompanyName);
                this.multiColumnCompanyNameComboBox.ValueMember = nameof(CompanyViewModel.CompanyName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating company name combo box. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces the companies field with a fresh load and returns that same list; the caller's
        /// local variable shadows the field name.
        /// </summary>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                ICompanyBL companyBL = new CompanyBL();
                this.companies = companyBL.GetAllCompanies();
                return companies;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting company list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Compares names with string.Equals, an exact ordinal match, and returns the first hit, so
        /// duplicate names resolve to the earliest; a cached company whose CompanyName is null
        /// throws here and the error is logged and rethrown.
        /// </summary>
        private CompanyMaster GetCompany(string companyName)
        {
            try
            {
                return this.companies.FirstOrDefault(c => c.CompanyName.Equals(companyName));
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting company using company name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// With showDetailException true the given text is shown; with false the fixed generic text
        /// replaces it, which is why catch blocks log their detail before calling this.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Selection is judged only by a non-null SelectedValue, which becomes null once the
        /// combo's data source is cleared.
        /// </summary>
        private bool IsCompanySelected()
        {
            try
            {
                return this.multiColumnCompanyNameComboBox.SelectedValue != null;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is company selected. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// For example, "9000" and "9999" pass, while "8999", "10000", "abc" and blank text fail;
        /// the check reads Text, not the numeric Value.
        /// </summary>
        private bool IsValidTallyPortNumber()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(this.textBoxTallyOdbcPortNumber.Text))
                {
                    return false;
                }
                if (!int.TryParse(this.textBoxTallyOdbcPortNumber.Text, out int port))
                {
                    return false;
                }
                if (port < 9000 || port > 9999)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking whether tally port is valid or not. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shared by the Refresh button, port changes and the bitness toggle; it rethrows every
        /// failure so each caller can treat TallyNotAvailableException separately from the rest.
        /// </summary>
        private void Refresh()
        {
            try
            {
                string portNumber = string.Empty;
                // Reads the nullable Value, so text that did not parse leaves portNumber empty and
                // ends the refresh with a message.
                if (this.textBoxTallyOdbcPortNumber.Value.HasValue)
                {
                    portNumber = this.textBoxTallyOdbcPortNumber.Value.ToString();
                }
                string platform = ToggleButtonState.Active.Equals(toggleButtonBits.ToggleState) ? "64" : "32";
                if (string.IsNullOrWhiteSpace(portNumber))
                {
                    this.ShowErrorMessage("Kindly provide valid Port number.", true);
                    return;
                }
                if (string.IsNullOrWhiteSpace(platform))
                {
                    this.ShowErrorMessage("Kindly provide valid platform number.", true);
                    return;
                }
                // Caches are cleared before BaseBL is reconfigured, so no ledger or voucher-type
                // list from the previous connection survives into the new one.
                this.ClearStaticDataCache();
                BaseBL baseBL = new BaseBL();
                // Same configuration step as Load, here with the current port and toggle state.
                baseBL.SetTallyInformation(portNumber, platform);
                string connectionString = baseBL.GetTallyConnectionString();
                _logger.Info("Tally Odbc connection String: " + connectionString);
                this.PopulateCompanyNameComboBox();
                this.SetTallySelectedCompany();
                // Still null when no cached company matched the selected Guid and nothing was
                // selected before.
                if (this.multiColumnCompanyNameComboBox.SelectedValue == null)
                {
                    this.ShowErrorMessage("Kindly select a valid tally company name.", true);
                    return;
                }
                string companyName = this.multiColumnCompanyNameComboBox.SelectedValue.ToString();
                string connected = string.Empty;
                if (!string.IsNullOrWhiteSpace(companyName))
                {
                    // For example, a selected name N gives "Connectivity Refreshed!", a blank
                    // line, then "N is currently connected to PririRa.".
                    connected = Environment.NewLine + companyName + " is currently connected to PririRa.";
                }
                string message = "Connectivity Refreshed!" + Environment.NewLine + connected;
                this.ShowSuccessMessage(message);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while refreshing the pririra application. Excepyion: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the six static selector lists to null; they are static, so the reset is seen by
        /// every form in the process, not just this one.
        /// </summary>
        private void ClearStaticDataCache()
        {
            try
            {
                PurchaseLedgerSelector.PurchaseLedgers = null;
                TaxLedgerSelector.TaxLedgers = null;
                SalesLedgerSelector.SalesLedgers = null;
                LedgerCreationParentSelector.ParentLedgers = null;
                SalesVoucherTypeSelector.SalesChildVoucherTypes = null;
                ZohoLedgerCreationParentSelector.ParentLedgers = null;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while clearing static data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// For an unavailable connection, the exception's own message is shown and the combo is
        /// unbound, so IsCompanySelected blocks every handler until a refresh succeeds; other
        /// failures get the generic dialog.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                this.Refresh();
            }
            catch (TallyNotAvailableException ex)
            {
                string exception = "Exception while refreshing the Uploader Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                this.ShowErrorMessage(ex.Message, true);
                // Dropping the data source clears SelectedValue as well as the list.
                this.multiColumnCompanyNameComboBox.DataSource = null;
            }
            catch (Exception ex)
            {
                string exception = "Exception while refreshing the data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                this.ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// Unlike the error dialog, this has no try block, so a failure here goes straight to the
        /// caller.
        /// </summary>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Every change of the port value runs a full Refresh, including the success dialog; errors
        /// are handled the same way as in the Refresh button handler.
        /// </summary>
        private void textBoxTallyOdbcPortNumber_ValueChanged(object sender, Syncfusion.WinForms.Input.Events.ValueChangedEventArgs e)
        {
            try
            {
                this.Refresh();
            }
            catch (TallyNotAvailableException ex)
            {
                string exception = "Exception while refreshing the Uploader Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                this.ShowErrorMessage(ex.Message, true);
                this.multiColumnCompanyNameComboBox.DataSource = null;
            }
            catch (Exception ex)
            {
                string exception = "Exception while refreshing the data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                this.ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// Switching between 64-bit and 32-bit runs a full Refresh with the new platform string;
        /// errors are handled the same way as in the Refresh button handler.
        /// </summary>
        private void toggleButtonBits_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {
            try
            {
                this.Refresh();
            }
            catch (TallyNotAvailableException ex)
            {
                string exception = "Exception while refreshing the Uploader Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                this.ShowErrorMessage(ex.Message, true);
                this.multiColumnCompanyNameComboBox.DataSource = null;
            }
            catch (Exception ex)
            {
                string exception = "Exception while refreshing the data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exception);
                this.ShowErrorMessage(exception);
            }
        }
    }
}
