/*
 * Lets the user review and edit a list of ledgers, then creates each one on a remote accounting
 * company by sending XML requests through the injected IUIHelper. The constructor removes
 * duplicates and fills in defaults (state from the GST number's prefix or the company's state,
 * country, GST registration type, and a NotStarted status), then the load handler binds the grid
 * to that list and builds its columns by hand. On Create, the company match is checked first; each
 * grid record's Parent then picks one of three embedded XML templates, whose placeholders are
 * filled from the ledger and the company. The response status is written back onto the same ledger
 * objects, the grid is rebound, and NewLedgerCreated is raised. ActionName, TotalRecordsCount and
 * IsFullMessage are shared state that the progress bar's ValueChanged handler reads to build its
 * text, so they must be set before the bar's value changes.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Grid;
using JaldeTix.Helper.Interface;
using Syncfusion.Data;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Interactivity;
using Syncfusion.WinForms.Input.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle;

namespace JaldeTix
{
    public partial class CreateNewLedgerForm : Form
    {
        #region Private Properties

        /// <summary>
        /// The grid's data source; the ledger objects in it are the ones edited in the grid and the
        /// ones that btnCreate_Click later stamps with Status and StatusComments.
        /// </summary>
        private List<LedgerCreation> MissingLedgers { get; set; } = new List<LedgerCreation>();

        /// <summary>
        /// Set once in the constructor from EntityMetadata.Company, which is checked there for
        /// null; its CompanyName and StateName go into every request template.
        /// </summary>
        private CompanyMaster Company;

        private IEntityMetadata EntityMetadata;

        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Escapes each value before it is substituted into an XML template, so characters in names
        /// or addresses do not break the request.
        /// </summary>
        private IStringUtility stringUtility = new StringUtility();

        /// <summary>
        /// Maps the leading digits of a GST number to a state name; it must be filled by
        /// SetGstNumberAndStateMap before GetStateNameFromGstNumber is called, which the
        /// constructor does in that order.
        /// </summary>
        private Dictionary<string, string> GstNumberAndStateMap = new Dictionary<string, string>();

        /// <summary>
        /// Used for the company match check and for sending each request; unlike the other
        /// arguments, the constructor does not check it for null.
        /// </summary>
        private IUIHelper uiHelper;

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// Raised with a null EventArgs after the create loop has run, whatever the individual
        /// ledger statuses turned out to be.
        /// </summary>
        public event EventHandler NewLedgerCreated;

        /// <summary>
        /// Prefix of the progress bar text; read by progressBar_ValueChanged.
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// Denominator in the progress text; the constructor leaves it equal to the number of
        /// distinct ledgers, and ShowProgressBar later overwrites it with the grid's record count.
        /// </summary>
        public int TotalRecordsCount { get; set; }

        /// <summary>
        /// When true, the progress bar shows only ActionName instead of the "x out of y" count.
        /// </summary>
        public bool IsFullMessage { get; set; }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Validates the inputs, then prepares each ledger with defaults so the grid opens with
        /// values already filled in; any of the three missing inputs throws a plain Exception,
        /// after InitializeComponent has already run.
        /// </summary>
        public CreateNewLedgerForm(IUIHelper uiHelper, IEntityMetadata entityMetadata, List<LedgerCreation> missingLedgers)
        {
            InitializeComponent();
            if (missingLedgers == null)
            {
                throw new Exception("Kindly provide missing ledgers.");
            }
            if (entityMetadata == null)
            {
                throw new Exception("EntityMetadata is null");
            }
            if (entityMetadata.Company == null)
            {
                throw new Exception("Company is null");
            }
            this.EntityMetadata = entityMetadata;
            this.Company = this.EntityMetadata.Company;
            this.uiHelper = uiHelper;
            // Duplicates are removed by LedgerCreation's own equality, so whether two rows with
            // the same name collapse depends on how that type compares.
            missingLedgers = missingLedgers.Distinct().ToList();
            // The map has to be filled before the loop below, because GetStateNameFromGstNumber
            // reads it for every ledger.
            SetGstNumberAndStateMap();
            // Fallback state when the company has no state name; a ledger whose GST number yields
            // a known state overrides it.
            var companyState = "Gujarat";
            if (this.Company != null && !string.IsNullOrWhiteSpace(this.Company.StateName))
            {
                companyState = this.Company.StateName;
            }
            // For example, a ledger whose PartyGSTIN starts with "27" gets State "Maharashtra",
            // while one with no GSTIN takes the company's state and is marked Unregistered.
            foreach (var missingLedger in missingLedgers)
            {
                var ledgerState = companyState;
                var missingLedgerStateOnBasisGst = GetStateNameFromGstNumber(missingLedger.PartyGSTIN);
                if (!string.IsNullOrWhiteSpace(missingLedgerStateOnBasisGst))
                {
                    ledgerState = missingLedgerStateOnBasisGst;
                }
                missingLedger.State = ledgerState;
                missingLedger.Country = "India";
                missingLedger.Status = "NotStarted";
                // Registration type follows only from whether a GSTIN is present: empty or
                // whitespace gives Unregistered, anything else gives Regular.
                if (string.IsNullOrWhiteSpace(missingLedger.PartyGSTIN))
                {
                    missingLedger.GSTRegistrationType = "Unregistered";
                }
                else
                {
                    missingLedger.GSTRegistrationType = "Regular";
                }
                this.MissingLedgers.Add(missingLedger);
                // Updated on every pass, so after the loop it equals the number of ledgers kept;
                // with an empty list it stays at its default of zero.
                this.TotalRecordsCount = this.MissingLedgers.Count;
            }
        }

        #endregion Constructor

        #region Private Methods

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exception)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Logs and rethrows, so a failure here reaches btnCreate_Click's catch and is shown as the
        /// generic error message rather than the mismatch message.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Sends one request per grid record in view order, updating each ledger's status and the
        /// progress bar as it goes; any exception stops the loop at that record, and the rows
        /// already processed keep their new status.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                // The company match is checked before any request is sent, so ledgers are not
                // created under a company that differs from the one PririRa has loaded.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                // Records are read from the grid's view, not from MissingLedgers, so the loop
                // follows the rows as the grid currently holds them.
                var gridRecords = missingLedgersGrid.View.Records;
                // Sets the progress maximum and resets the value to zero before the first request,
                // so the count text starts at "0 out of N".
                ShowProgressBar("Creating Missing Ledgers", gridRecords.Count);
                if (gridRecords != null)
                {
                    foreach (RecordEntry record in gridRecords)
                    {
                        TallyResponse tallyResponse = null;
                        var ledger = record.Data as LedgerCreation;
                        string request = string.Empty;
                        // The Parent value picks the template: the two party groups get the
                        // supplier/customer request, "Duties & Taxes" gets the tax request, and
                        // every other parent, including an empty one, gets the purchase/sales
                        // request.
                        if ("Sundry Creditors".Equals(ledger.Parent) || "Sundry Debtors".Equals(ledger.Parent))
                        {
                            request = CreateSupplierCustomerLedgerRequest(ledger);
                        }
                        else if ("Duties & Taxes".Equals(ledger.Parent))
                        {
                            request = CreateTaxLedgerRequest(ledger);
                        }
                        else
                        {
                            request = CreatePurchaseSalesLedgerRequest(ledger);
                        }
                        if (!string.IsNullOrWhiteSpace(request))
                        {
                            tallyResponse = uiHelper.SendRequest(request);
                        }
                        // The response status "Uploaded" is shown as "Created", which is the value
                        // the cell style handler colours green; any other status, such as
                        // "Failed", is shown as returned.
                        ledger.Status = "Uploaded".Equals(tallyResponse.Status) ? "Created" : tallyResponse.Status;
                        ledger.StatusComments = tallyResponse.StatusComments;
                        // One step per record, so after N records the bar reaches its maximum and
                        // the handler switches to the "Refreshing.." text.
                        IncrementProgressBarValue(1);
                    }
                }
                // Rebinds the grid to MissingLedgers after the statuses were written onto the
                // ledger objects.
                BindGrid();
                // Shown once the loop finishes without an exception; the outcome of each ledger is
                // visible in the Status and StatusComments columns.
                ShowSuccessMessage("Ledgers are created successfully.");
                if (NewLedgerCreated != null)
                {
                    this.NewLedgerCreated(this, null);
                }
                // Puts the bar back to its idle text after the event has been raised.
                ResetProgressBar();
            }
            catch (Exception exception)
            {
                string message = "Exception while creating the ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Builds the request for Sundry Creditors and Sundry Debtors ledgers by reading an
        /// embedded XML template and replacing each "@" placeholder with an escaped value from the
        /// ledger or the company.
        /// </summary>
        private string CreateSupplierCustomerLedgerRequest(LedgerCreation ledger)
        {
            try
            {
                // GetManifestResourceStream returns null when the resource name is not found; the
                // StreamReader constructor then throws, and the catch below logs and rethrows it
                // to btnCreate_Click.
                var manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.SupplierCustomerLedgerCreation.xml");
                var streamReader = new StreamReader(manifestResourceStream);
                var requestXml = string.Empty;
                // Disposing the reader also disposes the resource stream it wraps.
                using (streamReader)
                {
                    requestXml = streamReader.ReadToEnd();
                }
                requestXml = requestXml.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(this.Company.CompanyName));
                requestXml = requestXml.Replace("@PartyName", stringUtility.HandleSpecialCharacterForRequest(ledger.Name));
                requestXml = requestXml.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(this.Company.StateName));
                requestXml = requestXml.Replace("@PartyParentGroup", stringUtility.HandleSpecialCharacterForRequest(ledger.Parent));
                requestXml = requestXml.Replace("@PartyState", stringUtility.HandleSpecialCharacterForRequest(ledger.State));
                requestXml = requestXml.Replace("@Address1", stringUtility.HandleSpecialCharacterForRequest(ledger.Address1));
                requestXml = requestXml.Replace("@Address2", stringUtility.HandleSpecialCharacterForRequest(ledger.Address2));
                requestXml = requestXml.Replace("@Address3", stringUtility.HandleSpecialCharacterForRequest(ledger.Address3));
                requestXml = requestXml.Replace("@Address4", stringUtility.HandleSpecialCharacterForRequest(ledger.Address4));
                requestXml = requestXml.Replace("@Pincode", stringUtility.HandleSpecialCharacterForRequest(ledger.PinCode));
                requestXml = requestXml.Replace("@GSTRegisterationType", stringUtility.HandleSpecialCharacterForRequest(ledger.GSTRegistrationType));
                requestXml = requestXml.Replace("@PARTYGSTIN", stringUtility.HandleSpecialCharacterForRequest(ledger.PartyGSTIN));
                // Credit is sent as a positive amount and debit as a negative one; when both are
                // non-zero, the debit check runs second and wins, so Credit 200 with Debit 500
                // sends -500.
                decimal openingBalance = 0;
                if (ledger.CreditOpeningBalance != 0)
                {
                    openingBalance = ledger.CreditOpeningBalance;
                }
                if (ledger.DebitOpeningBalance != 0)
                {
                    openingBalance = ledger.DebitOpeningBalance * -1;
                }
                requestXml = requestXml.Replace("@OpeningBalance", stringUtility.HandleSpecialCharacterForRequest(openingBalance.ToString()));
                return requestXml;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Builds the request for purchase, sales and other non-party, non-tax ledgers from its own
        /// embedded template, using the same read-then-replace steps as the supplier/customer
        /// request.
        /// </summary>
        private string CreatePurchaseSalesLedgerRequest(LedgerCreation ledger)
        {
            try
            {
                var manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.PurchaseSalesLedgerCreation.xml");
                var streamReader = new StreamReader(manifestResourceStream);
                var requestXml = string.Empty;
                using (streamReader)
                {
                    requestXml = streamReader.ReadToEnd();
                }
                requestXml = requestXml.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(this.Company.CompanyName));
                requestXml = requestXml.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(this.Company.StateName));
                requestXml = requestXml.Replace("@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(ledger.Name));
                requestXml = requestXml.Replace("@Parent", stringUtility.HandleSpecialCharacterForRequest(ledger.Parent));
                // IsGstApplicable is substituted as is, without passing through
                // HandleSpecialCharacterForRequest like the other ledger values.
                requestXml = requestXml.Replace("@GSTApplicable", ledger.IsGstApplicable);
                requestXml = requestXml.Replace("@InventoryAffected", stringUtility.HandleSpecialCharacterForRequest(ledger.InventoryAffected));
                requestXml = requestXml.Replace("@HSNName", stringUtility.HandleSpecialCharacterForRequest(ledger.HSNCode));
                // The state and central rates are each half of the entered GST rate, so a GstRate
                // of 18 fills @SGSTRate and @CGSTRate with 9 and @GSTRate with 18.
                requestXml = requestXml.Replace("@SGSTRate", stringUtility.HandleSpecialCharacterForRequest((ledger.GstRate / 2).ToString()));
                requestXml = requestXml.Replace("@CGSTRate", stringUtility.HandleSpecialCharacterForRequest((ledger.GstRate / 2).ToString()));
                requestXml = requestXml.Replace("@GSTRate", stringUtility.HandleSpecialCharacterForRequest(ledger.GstRate.ToString()));
                // A fixed applicable-from date is written in yyyyMMdd form, so the date does not
                // depend on any grid value.
                requestXml = requestXml.Replace("@Applicablefromdate", Convert.ToDateTime("2017-07-01").ToString("yyyyMMdd"));
                requestXml = requestXml.Replace("@GSTNatureofTransaction", stringUtility.HandleSpecialCharacterForRequest(ledger.GstNatureOfTransaction));
                // Fixed text inserted without escaping; it does not vary by ledger.
                requestXml = requestXml.Replace("@AnyState", "\x0004 Any");
                // Same sign rule as the supplier/customer request: credit is positive, debit is
                // negated, and a non-zero debit overrides a credit.
                decimal openingBalance = 0;
                if (ledger.CreditOpeningBalance != 0)
                {
                    openingBalance = ledger.CreditOpeningBalance;
                }
                if (ledger.DebitOpeningBalance != 0)
                {
                    openingBalance = ledger.DebitOpeningBalance * -1;
                }
                requestXml = requestXml.Replace("@OpeningBalance", stringUtility.HandleSpecialCharacterForRequest(openingBalance.ToString()));
                return requestXml;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Builds the request for "Duties &amp; Taxes" ledgers; the ledger name fills both the
        /// ledger and tax name placeholders, and no opening balance or company state is sent.
        /// </summary>
        private string CreateTaxLedgerRequest(LedgerCreation ledger)
        {
            try
            {
                var manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.TaxLedgerCreation.xml");
                var streamReader = new StreamReader(manifestResourceStream);
                var requestXml = string.Empty;
                using (streamReader)
                {
                    requestXml = streamReader.ReadToEnd();
                }
                requestXml = requestXml.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(this.Company.CompanyName));
                requestXml = requestXml.Replace("@LedgerName", stringUtility.HandleSpecialCharacterForRequest(ledger.Name));
                requestXml = requestXml.Replace("@ParentName", stringUtility.HandleSpecialCharacterForRequest(ledger.Parent));
                requestXml = requestXml.Replace("@TaxName", stringUtility.HandleSpecialCharacterForRequest(ledger.Name));
                requestXml = requestXml.Replace("@GSTTaxType", stringUtility.HandleSpecialCharacterForRequest(ledger.GstType));
                // The full GstRate is sent as the rate of calculation, not split in half as in the
                // purchase/sales request.
                requestXml = requestXml.Replace("@RateofCalculation", stringUtility.HandleSpecialCharacterForRequest(ledger.GstRate.ToString()));
                requestXml = requestXml.Replace("@ServiceCategoryApplicable", "\x0004 Not Applicable");
                return requestXml;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
       
        /// <summary>
        /// Returns the state for a GST number's leading digits, or an empty string when the number
        /// is blank, shorter than two characters, or its prefix has no non-blank entry in the map;
        /// for example, "24..." gives "Gujarat".
        /// </summary>
        private string GetStateNameFromGstNumber(string gstNumber)
        {
            try
            {
                var state = string.Empty;
                if (string.IsNullOrWhiteSpace(gstNumber))
                {
                    return state;
                }
                string gstCode = string.Empty;
                if (gstNumber.Length >= 2)
                {
                    gstCode = gstNumber.Substring(0, 2);
                    if (this.GstNumberAndStateMap.ContainsKey(gstCode) && !string.IsNullOrWhiteSpace(this.GstNumberAndStateMap[gstCode]))
                    {
                        state = this.GstNumberAndStateMap[gstCode];
                    }
                    else
                    {
                        // When the two-character prefix is not in the map, a one-character prefix
                        // is looked up as a second try.
                        gstCode = gstNumber.Substring(0, 1);
                        if (this.GstNumberAndStateMap.ContainsKey(gstCode) && !string.IsNullOrWhiteSpace(this.GstNumberAndStateMap[gstCode]))
                        {
                            state = this.GstNumberAndStateMap[gstCode];
                        }
                    }
                }
                return state;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting state name from GST Number. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Sets the title, clipboard behaviour and sizing, binds the data, then adds the columns;
        /// because AutoGenerateColumns is false, only the columns added here are shown.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.CenterToScreen();
                if (this.EntityMetadata != null && !string.IsNullOrWhiteSpace(this.EntityMetadata.CompanyName))
                {
                    // The title shows the company name and port only when EntityMetadata has a
                    // non-blank company name; otherwise the designer's "Create Ledger" stays.
                    this.Text = this.EntityMetadata.CompanyName + " - Create Ledger - ODBC Port: " + this.EntityMetadata.TallyServerPort;
                }
                this.missingLedgersGrid.AutoGenerateColumns = false;
                // Replaces the grid's default clipboard handling with
                // ColumnWiseGridClipboardController for copy and paste.
                ColumnWiseGridClipboardController gridClipboardController = new ColumnWiseGridClipboardController(this.missingLedgersGrid);
                this.missingLedgersGrid.ClipboardController = gridClipboardController;
                this.missingLedgersGrid.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                this.BindGrid();
                // The culture's NumberFormatInfo is cloned so changing decimal digits and
                // separator here does not touch the application's culture; the same copy formats
                // the balance columns and the GST rate column.
                var customPercentFormat = Application.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
                customPercentFormat.PercentDecimalDigits = 2;
                customPercentFormat.PercentDecimalSeparator = ".";
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "Name",
                    Width = 150,
                    HeaderText = "Name"
                });
                // Each combo box column gets its item list from its IDataSourceSelector, which the
                // grid queries per record, and DropDown style lets the user type a value as well
                // as pick one.
                this.missingLedgersGrid.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "Parent",
                    Width = 150,
                    HeaderText = "Parent",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new LedgerCreationParentSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                this.missingLedgersGrid.Columns.Add(new GridNumericColumn()
                {
                    MappingName = "CreditOpeningBalance",
                    HeaderText = "Opening Balance - Credit",
                    FormatMode = FormatMode.Currency,
                    NumberFormatInfo = customPercentFormat
                });
                this.missingLedgersGrid.Columns.Add(new GridNumericColumn()
                {
                    MappingName = "DebitOpeningBalance",
                    HeaderText = "Opening Balance - Debit",
                    FormatMode = FormatMode.Currency,
                    NumberFormatInfo = customPercentFormat
                });
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "Address1",
                    HeaderText = "Address1",
                    Width = 150
                });
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "Address2",
                    HeaderText = "Address2",
                    Width = 150
                });
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "Address3",
                    HeaderText = "Address3",
                    Width = 150
                });
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "Address4",
                    HeaderText = "Address4",
                    Width = 150
                });
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "PinCode",
                    HeaderText = "PinCode",
                    Width = 150
                });
                this.missingLedgersGrid.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "State",
                    HeaderText = "State",
                    ValueMember = "StateName",
                    DisplayMember = "StateName",
                    Width = 225,
                    IDataSourceSelector = new LedgerCreationStateSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "Country",
                    HeaderText = "Country",
                    Width = 150
                });
                this.missingLedgersGrid.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "GstType",
                    HeaderText = "GST Type",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    Width = 225,
                    IDataSourceSelector = new LedgerCreationGstTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                this.missingLedgersGrid.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "GSTRegistrationType",
                    Width = 200,
                    HeaderText = "GSTRegistrationType",
                    ValueMember = "GstRegistrationType",
                    DisplayMember = "GstRegistrationType",
                    IDataSourceSelector = new LedgerCreationGstRegistrationTypeSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                this.missingLedgersGrid.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "GstNatureOfTransaction",
                    Width = 200,
                    HeaderText = "GstNatureOfTransaction",
                    ValueMember = "NatureOfTransaction",
                    DisplayMember = "NatureOfTransaction",
                    IDataSourceSelector = new LedgerCreationNatureOfTransactionSelector(),
                    DropDownStyle = DropDownStyle.DropDown,
                    AutoCompleteMode = AutoCompleteMode.SuggestAppend
                });
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "PartyGSTIN",
                    HeaderText = "PartyGSTIN",
                    Width = 150
                });
                this.missingLedgersGrid.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "IsGstApplicable",
                    HeaderText = "IsGstApplicable",
                    ValueMember = "IsGstApplicable",
                    DisplayMember = "IsGstApplicable",
                    IDataSourceSelector = new InventoryCreationGstApplicableSelector(),
                    DropDownStyle = DropDownStyle.DropDown
                });
                this.missingLedgersGrid.Columns.Add(new GridComboBoxColumn()
                {
                    MappingName = "InventoryAffected",
                    HeaderText = "InventoryAffected",
                    ValueMember = "Name",
                    DisplayMember = "Name",
                    IDataSourceSelector = new LedgerCreationInventoryAffectedSelector(),
                    DropDownStyle = DropDownStyle.DropDown
                });
                // Entry is limited to 0 through 100; CreatePurchaseSalesLedgerRequest halves this
                // value for the state and central rates.
                this.missingLedgersGrid.Columns.Add(new GridNumericColumn()
                {
                    MappingName = "GstRate",
                    HeaderText = "GSTRate(%)",
                    MinValue = 0,
                    MaxValue = 100,
                    FormatMode = FormatMode.Numeric,
                    NumberFormatInfo = customPercentFormat
                });
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "HSNCode",
                    Width = 150,
                    HeaderText = "HSNCode"
                });
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "EmailAddress",
                    HeaderText = "EmailAddress",
                    Width = 150
                });
                // Status and StatusComments are ordinary editable text columns that
                // btnCreate_Click fills after each request.
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "Status",
                    HeaderText = "Status",
                    Width = 150
                });
                this.missingLedgersGrid.Columns.Add(new GridTextColumn()
                {
                    MappingName = "StatusComments",
                    HeaderText = "StatusComments",
                    Width = 150
                });
                // Replaces the designer's starting value of 100 with the idle "No Action In
                // Progress." text.
                ResetProgressBar();
            }
            catch (Exception exception)
            {
                var message = "Exception while loading the creating missing ledger forms. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Rethrows after logging so the calling handler's catch decides what the user sees.
        /// </summary>
        private void BindGrid()
        {
            try
            {
                missingLedgersGrid.DataSource = MissingLedgers;
            }
            catch (Exception exception)
            {
                var message = "Exception while binding the missing ledger grid. " + "Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Only callers that pass true get their own message shown; every other caller, including
        /// the handlers' catch blocks, shows a fixed generic text while the detail goes only to the
        /// log.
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
            catch (Exception exception)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Gives data rows with an even row index an ivory background; header and other row types
        /// are left alone.
        /// </summary>
        private void missingPurchasePartyNameLedgersGrid_QueryRowStyle(object sender, QueryRowStyleEventArgs e)
        {
            try
            {
                if (e.RowType == RowType.DefaultRow)
                {
                    if (e.RowIndex % 2 == 0)
                    {
                        e.Style.BackColor = Color.Ivory;
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while apply row style on missingPurchasePartyNameLedgersGrid. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Colours the Status cell green for "Created" and red for "Failed"; any other status keeps
        /// the default style.
        /// </summary>
        private void missingPurchasePartyNameLedgersGrid_QueryCellStyle(object sender, QueryCellStyleEventArgs e)
        {
            try
            {
                if ("Status".Equals(e.Column.MappingName))
                {
                    if ("Created".Equals(e.DisplayText))
                    {
                        e.Style.BackColor = Color.Green;
                        e.Style.TextColor = Color.White;
                    }
                    else if ("Failed".Equals(e.DisplayText))
                    {
                        e.Style.BackColor = Color.Red;
                        e.Style.TextColor = Color.White;
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while apply cell style on missingPurchasePartyNameLedgersGrid. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Fills the prefix-to-state map with two-character keys; several keys share a state name,
        /// so a reverse lookup from state to code would not be unique.
        /// </summary>
        private void SetGstNumberAndStateMap()
        {
            try
            {
                this.GstNumberAndStateMap["01"] = "Jammu & Kashmir";
                this.GstNumberAndStateMap["02"] = "Himachal Pradesh";
                this.GstNumberAndStateMap["03"] = "Punjab";
                this.GstNumberAndStateMap["04"] = "Chandigarh";
                this.GstNumberAndStateMap["05"] = "Uttarakhand";
                this.GstNumberAndStateMap["06"] = "Haryana";
                this.GstNumberAndStateMap["07"] = "Delhi";
                this.GstNumberAndStateMap["08"] = "Rajasthan";
                this.GstNumberAndStateMap["09"] = "Uttar Pradesh";
                this.GstNumberAndStateMap["10"] = "Bihar";
                this.GstNumberAndStateMap["11"] = "Sikkim";
                this.GstNumberAndStateMap["12"] = "Arunachal Pradesh";
                this.GstNumberAndStateMap["13"] = "Nagaland";
                this.GstNumberAndStateMap["14"] = "Manipur";
                this.GstNumberAndStateMap["15"] = "Mizoram";
                this.GstNumberAndStateMap["16"] = "Tripura";
                this.GstNumberAndStateMap["17"] = "Meghalaya";
                this.GstNumberAndStateMap["18"] = "Assam";
                this.GstNumberAndStateMap["19"] = "West Bengal";
                this.GstNumberAndStateMap["20"] = "Jharkhand";
                this.GstNumberAndStateMap["21"] = "Odisha";
                this.GstNumberAndStateMap["22"] = "Chhattisgarh";
                this.GstNumberAndStateMap["23"] = "Madhya Pradesh";
                this.GstNumberAndStateMap["24"] = "Gujarat";
                this.GstNumberAndStateMap["25"] = "Dadra & Nagar Haveli and Daman & Diu";
                this.GstNumberAndStateMap["26"] = "Dadra & Nagar Haveli and Daman & Diu";
                this.GstNumberAndStateMap["27"] = "Maharashtra";
                this.GstNumberAndStateMap["28"] = "Andhra Pradesh";
                this.GstNumberAndStateMap["29"] = "Karnataka";
                this.GstNumberAndStateMap["30"] = "Goa";
                this.GstNumberAndStateMap["31"] = "Lakshadweep";
                this.GstNumberAndStateMap["32"] = "Kerala";
                this.GstNumberAndStateMap["33"] = "Tamil Nadu";
                this.GstNumberAndStateMap["34"] = "Puducherry";
                this.GstNumberAndStateMap["35"] = "Andaman & Nicobar Islands";
                this.GstNumberAndStateMap["36"] = "Telangana";
                this.GstNumberAndStateMap["37"] = "Andhra Pradesh";
                this.GstNumberAndStateMap["38"] = "Ladakh";
                this.GstNumberAndStateMap["97"] = "Other Territory";
                this.GstNumberAndStateMap["99"] = "Centre Jurisdiction";
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting state and gst number map. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Errors are only logged, so a progress bar failure never stops the create loop that calls
        /// this.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + exception.Message);
            }
        }
        /// <summary>
        /// ActionName is updated before the value is set to zero, so the ValueChanged handler
        /// builds its text with the new name; a blank actionName leaves the old one in place.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }
                progressBar.Value = 0;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + exception.Message);
            }
        }
        /// <summary>
        /// Builds the bar's text from the shared fields on every value change; for example, with
        /// ActionName "Creating Missing Ledgers", 5 records and value 3 it shows "Creating Missing
        /// Ledgers: 3 out of 5 records are processed.", and at 5 it adds "Refreshing..".
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (this.IsFullMessage)
                {
                    e.Text = this.ActionName;
                }
                else
                {
                    if (progressBar.Value < this.TotalRecordsCount)
                    {
                        e.Text = string.Format("{0}: {1} out of {2} records are processed.", this.ActionName, progressBar.Value.ToString(), this.TotalRecordsCount);
                    }
                    else
                    {
                        e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", this.ActionName, progressBar.Value.ToString(), this.TotalRecordsCount);
                    }
                }
                // Marks the event handled so the bar uses the text set here.
                e.Handled = true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + exception.Message);
            }
        }
        /// <summary>
        /// Sets the shared fields before changing Maximum and Value, because the ValueChanged
        /// handler reads them as soon as the value changes.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }
        /// <summary>
        /// IsFullMessage is set before the value is reset, so the handler shows only the idle text
        /// instead of a record count.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                this.IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        #endregion Private Methods

        #region Indicative Code

        /// <summary>
        /// Releases the designer's component container when present, then lets the base form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Controls created and laid out in InitializeComponent; the handlers above read and update
        /// them directly.
        /// </summary>
        private SfDataGrid missingLedgersGrid;
        private SfButton btnClose;
        private SfButton btnCreate;
        private IContainer components;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;

        #endregion
    }
}
