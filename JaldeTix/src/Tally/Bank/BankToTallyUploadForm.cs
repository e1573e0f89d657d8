/*
 * Takes a bank statement file path, a statement template and a Tally bank ledger from the user,
 * parses the file with a template-specific strategy, and passes the parsed entries to
 * BankOrCashForm. When the form loads, the template dropdown is filled from a fixed list and the
 * ledger dropdown from the shared ledger map; if the map has no bank ledgers yet, they are fetched
 * through LedgerBL and stored under "BANK/CASH". The Load button checks the three inputs, maps the
 * selected template text to a strategy through a switch, opens the next form and then closes this
 * one. The template names in PopulateBankNameDropdown must match the switch cases exactly.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.ViewModel;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using JaldeTix.Tally.Bank.Stratergy;
using JaldeTix.Tally.Bank.Stratergy.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;
using Syncfusion.Windows.Forms.Grid;

namespace JaldeTix.Tally.Bank
{
    public partial class BankToTallyUploadForm : Form
    {
        /// <summary>
        /// Logger for this form's type. Each catch block writes the full exception detail here
        /// before any dialog is shown.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType); // gets the logger

        /// <summary>
        /// This and the next two services are not used directly by this form; Load passes them on
        /// unchanged to BankOrCashForm.
        /// </summary>
        private IFileUtility fileUtility;

        private IUIHelper uiHelper;

        private IEntityMetadata entityMetadata;

        /// <summary>
        /// The empty dictionary created here is replaced in the constructor, which assigns
        /// entityMetadata.Ledgers to this field.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="BankToTallyUploadForm"/> class.
        /// </summary>
        public BankToTallyUploadForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.fileUtility = fileUtility;
            this.uiHelper = uiHelper;
            this.entityMetadata = entityMetadata;

            // Taking the ledger map from the shared metadata lets PopulateTallyBankNameDropdown
            // reuse bank ledgers that are already in the map, so it only queries LedgerBL when the
            // "BANK/CASH" key is missing.
            this.ledgersMap = this.entityMetadata.Ledgers;

            // Creates the controls and wires the Click, CheckedChanged and Load handlers. The
            // dropdowns are filled later, in the Load handler, not here.
            InitializeComponent();
        }

        /// <summary>
        /// Shows the error message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="showDetailException">if set to <c>true</c> [show detail exception].</param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // With showDetailException false, the passed message is ignored and only a generic
                // support notice is shown. Validation calls pass true so the user reads the exact
                // text, while catch blocks pass false after logging the full detail.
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
                // Rethrowing means a failure to show the dialog leaves the calling event handler's
                // catch block with this exception.
                throw;
            }
        }

        private void btnSelectBankFile_Click(object sender, EventArgs e)
        {
            try
            {
                // FilterIndex is 1-based, so 2 preselects the Excel filter; the pattern "*.xls*"
                // matches both .xls and .xlsx. The CSV filter stays available as the first entry.
                OpenFileDialog browseFileDialog = new OpenFileDialog()
                {
                    Title = "Browse Bank Statement File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                if (browseFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only the path is stored here. The file is not opened until Load, where the
                    // chosen strategy reads it.
                    this.txtBankFilePath.Text = browseFileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while selecting the bank statement file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);

                this._logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while closing the bank to tally upload form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);

                this._logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in order and stop at the first empty field. Each one only tests
                // for blank text, so a typed path that points nowhere passes here and fails later,
                // when the strategy reads the file.
                if (string.IsNullOrWhiteSpace(this.txtBankFilePath.Text))
                {
                    ShowErrorMessage("Kindly select valid Bank Statement File.", true);
                    this.txtBankFilePath.Focus();
                    return;
                }
                else if (string.IsNullOrWhiteSpace(this.cbTemplateName.Text))
                {
                    ShowErrorMessage("Kindly select valid Bank (Template) Name.", true);
                    this.cbTemplateName.Focus();
                    return;
                }
                else if (string.IsNullOrWhiteSpace(this.multiColumnBankNameComboBox.Text))
                {
                    ShowErrorMessage("Kindly select valid Tally Bank Name.", true);
                    this.cbTemplateName.Focus();
                    return;
                }

                IBankStratergy bankStratergy = null;
                // Both the checkbox state and the picker date are passed on, even when the
                // checkbox is ticked and the picker is disabled. The strategy receives both values
                // and decides how to filter rows.
                var bankStatementImportSettings = new BankStatementImportSettings(this.chkUploadAllData.Checked, this.dtpFromTransactionDate.Value);

                // SelectedValue holds the BankName.Bank string, because PopulateBankNameDropdown
                // sets ValueMember to "Bank".
                var selectedBankName = this.cbTemplateName.SelectedValue.ToString();
                // Each case string must equal an entry added in PopulateBankNameDropdown,
                // including any suffix in parentheses, for example "ICICI Bank (CC)". Any text
                // that matches no case falls to the default and throws. The generic catch below
                // then shows only the support notice.
                switch (selectedBankName)
                {
                    case "State Bank Of India":
                        bankStratergy = new SbiBankStratergy(bankStatementImportSettings);
                        break;
                    case "HDFC Bank":
                        bankStratergy = new HdfcBankStratergy(bankStatementImportSettings);
                        break;
                    case "Bank Of India":
                        bankStratergy = new BoiBankStratergy(bankStatementImportSettings);
                        break;
                    case "ICICI Bank (CC)":
                        bankStratergy = new IciciBankCashCreditStratergy(bankStatementImportSettings);
                        break;
                    case "ICICI Bank (Current)":
                        bankStratergy = new IciciBankCurrentStratergy(bankStatementImportSettings);
                        break;
                    case "ICICI Bank (Savings)":
                        bankStratergy = new IciciBankSavingsStratergy(bankStatementImportSettings);
                        break;
                    case "Union Bank Of India":
                        bankStratergy = new UnionBankStratergy(bankStatementImportSettings);
                        break;
                    case "Axis Bank (Current)":
                        bankStratergy = new AxisBankCurrentStratergy(bankStatementImportSettings);
                        break;
                    case "Yes Bank (Savings)":
                        bankStratergy = new YesBankSavingsStratergy(bankStatementImportSettings);
                        break;
                    case "Punjab National Bank (Savings)":
                        bankStratergy = new PunjabNationalBankSavingsStratergy(bankStatementImportSettings);
                        break;
                    case "IDFC First Bank (Savings)":
                        bankStratergy = new IdfcFirstBankSavingsStratergy(bankStatementImportSettings);
                        break;
                    case "Bank Of Baroda (Savings)":
                        bankStratergy = new BankOfBarodaSavingsStratergy(bankStatementImportSettings);
                        break;
                    case "Indian Bank (Savings)":
                        bankStratergy = new IndianBankSavingsStratergy(bankStatementImportSettings);
                        break;
                    case "Indian Bank (Current)":
                        bankStratergy = new IndianBankCurrentStratergy(bankStatementImportSettings);
                        break;
                    case "Indus Bank (Current)":
                        bankStratergy = new IndusBankCurrentStratergy(bankStatementImportSettings);
                        break;
                    case "Kotak Mahindra Bank (Savings)":
                        bankStratergy = new KotakMahindraBankSavingsStratergy(bankStatementImportSettings);
                        break;
                    case "Kotak Mahindra Bank (Current)":
                        bankStratergy = new KotakMahindraBankCurrentStratergy(bankStatementImportSettings);
                        break;
                    case "IDBI Bank (Current)":
                        bankStratergy = new IdbiBankCurrentStratergy(bankStatementImportSettings);
                        break;
                    case "City Union Bank":
                        bankStratergy = new CityUnionBankStratergy(bankStatementImportSettings);
                        break;
                    default:
                        throw new Exception("Invalid bank name.");
                }

                if (bankStratergy == null)
                {
                    throw new Exception("Invalid bank name and stratergy.");
                }

                // The strategy reads the file at the typed path and returns the parsed statement
                // entries. Any exception it raises skips opening the next form, so this form stays
                // open.
                var bankStatememtEntities = bankStratergy.GetBankStatementEntities(this.txtBankFilePath.Text);

                // The Tally bank ledger is passed by its display text, the ledger Name. The
                // ClosingBalance value member is not passed.
                BankOrCashForm bankOrCashForm = new BankOrCashForm(this.fileUtility, this.uiHelper, this.entityMetadata, bankStatememtEntities, this.multiColumnBankNameComboBox.Text);
                bankOrCashForm.Show();

                // The next form is shown without blocking before this form closes. The user
                // therefore moves straight from choosing the file to working with the parsed
                // entries.
                Close();
            }
            catch (InvalidExcelFileSignatureException invalidExcelFileSignatureException)
            {
                var errorMessage = "Exception while loading the bank to tally upload data. Exception: " + ExceptionUtility.GetExceptionDetail(invalidExcelFileSignatureException);

                this._logger.Error(errorMessage);
                // This catch comes before the general one, so a bad Excel signature shows the
                // exception's own message to the user. All other failures show the generic notice.
                ShowErrorMessage(invalidExcelFileSignatureException.Message, true);
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while loading the bank to tally upload data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);

                this._logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        private void PopulateBankNameDropdown()
        {
            try
            {
                // populating bank name dropdown
                var banksSupportedList = new List<BankName>();

                // The order of these additions does not matter, because the list is sorted below.
                banksSupportedList.Add(new BankName("Axis Bank (Current)"));
                banksSupportedList.Add(new BankName("Bank Of Baroda (Savings)"));
                banksSupportedList.Add(new BankName("Bank Of India"));
                banksSupportedList.Add(new BankName("City Union Bank"));
                banksSupportedList.Add(new BankName("HDFC Bank"));
                banksSupportedList.Add(new BankName("ICICI Bank (CC)"));
                banksSupportedList.Add(new BankName("ICICI Bank (Current)"));
                banksSupportedList.Add(new BankName("ICICI Bank (Savings)"));
                banksSupportedList.Add(new BankName("IDBI Bank (Current)"));
                banksSupportedList.Add(new BankName("IDFC First Bank (Savings)"));
                banksSupportedList.Add(new BankName("Indian Bank (Current)"));
                banksSupportedList.Add(new BankName("Indian Bank (Savings)"));
                banksSupportedList.Add(new BankName("Indus Bank (Current)"));
                banksSupportedList.Add(new BankName("Kotak Mahindra Bank (Savings)"));
                banksSupportedList.Add(new BankName("Kotak Mahindra Bank (Current)"));
                banksSupportedList.Add(new BankName("Punjab National Bank (Savings)"));
                banksSupportedList.Add(new BankName("State Bank Of India"));
                banksSupportedList.Add(new BankName("Union Bank Of India"));
                banksSupportedList.Add(new BankName("Yes Bank (Savings)"));

                // Sort with no comparer uses BankName's default comparison. If BankName has no
                // such comparison, Sort throws InvalidOperationException, and that exception is
                // logged and rethrown to the Load handler.
                banksSupportedList.Sort();

                // ValueMember and DisplayMember are both "Bank", so the text the user sees is the
                // same string that the switch in btnLoad_Click compares.
                this.cbTemplateName.DataSource = banksSupportedList;
                this.cbTemplateName.ValueMember = "Bank";
                this.cbTemplateName.DisplayMember = "Bank";
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating bank name dropdown. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateTallyBankNameDropdown()
        {
            try
            {
                // populating tally bank name dropdown
                ILedgerBL ledgersBL = new LedgerBL();

                List<Ledger> bankLedgers = null;
                // The "BANK/CASH" entry caches bank ledgers. The first call fetches them and
                // stores the result; later calls read the stored list, treating a stored null as
                // an empty list.
                if (!this.ledgersMap.ContainsKey("BANK/CASH"))
                {
                    bankLedgers = ledgersBL.GetAllBankLedgerNames();
                    this.ledgersMap["BANK/CASH"] = bankLedgers;
                }
                else
                {
                    bankLedgers = this.ledgersMap["BANK/CASH"] ?? new List<Ledger>();
                }

                // Four fields are copied into view models, and the dropdown grid builds its
                // columns from the view model's properties.
                var bankNameList = new List<LedgerViewModel>();
                foreach (var ledger in bankLedgers)
                {
                    var ledgerViewModel = new LedgerViewModel();

                    ledgerViewModel.LedgerId = ledger.LedgerId;
                    ledgerViewModel.Name = ledger.Name;
                    ledgerViewModel.Parent = ledger.Parent;
                    ledgerViewModel.ClosingBalance = ledger.ClosingBalance;

                    bankNameList.Add(ledgerViewModel);
                }

                this.multiColumnBankNameComboBox.DataSource = bankNameList;
                // The value member is the closing balance and the display member is the name. Load
                // reads the control's Text, which gives the ledger name.
                this.multiColumnBankNameComboBox.ValueMember = "ClosingBalance";
                this.multiColumnBankNameComboBox.DisplayMember = "Name";

                // how to hide particular columns in multicolumncombobox?: https://help.syncfusion.com/windowsforms/grid/cannotdisplayaparticularcolumninthemulticolumncombobox
                GridColHidden colHidden = new GridColHidden(1);
                // Hides the dropdown grid's column at index 1.
                this.multiColumnBankNameComboBox.ListBox.Grid.ColHiddenEntries.Add(colHidden);
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating tally bank name dropdown. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void BankToTallyUploadForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.txtBankFilePath.Focus();

                // The template list is filled before the ledger list. Both helpers rethrow, so if
                // either fails, the catch below reports the error and the form stays open with
                // whatever was filled so far.
                this.PopulateBankNameDropdown();

                this.PopulateTallyBankNameDropdown();

                // The designer leaves the checkbox unchecked, so setting it to true here fires
                // CheckedChanged. That handler disables the date picker.
                this.chkUploadAllData.Checked = true;

                // setting datetimepicker default value to beginning of the current month
                var currentDateTime = DateTime.Now;
                // Any date in a month becomes the 1st of that month at midnight. For example, the
                // 17th becomes the 1st of the same month and year.
                dtpFromTransactionDate.Value = new DateTime(currentDateTime.Year, currentDateTime.Month, 1);
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while loading the bank to tally upload data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);

                this._logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        private void chkUploadAllData_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The picker can be edited only when the checkbox is unticked, though its value is
                // still read in Load either way.
                this.dtpFromTransactionDate.Enabled = !this.chkUploadAllData.Checked;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling upload all data check box event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);

                this._logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
    }
}
