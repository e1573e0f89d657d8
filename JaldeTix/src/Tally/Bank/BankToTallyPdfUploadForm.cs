/*
 * Lets the user pick a PDF bank statement, a parsing template and a Tally bank ledger, then parses
 * the PDF and hands the result to BankOrCashForm. On load the form fills the template list from a
 * fixed set of names and fills the ledger list from cached or freshly fetched bank ledgers. It
 * then checks 'upload all data' and presets the from-date. The Load button validates the three
 * inputs, maps the template name to a strategy built with the import settings, parses the file,
 * opens the next form and closes itself. Every event handler logs failures and reports them
 * through ShowErrorMessage, while the two populate helpers log and rethrow so the load handler
 * reports them.
 */
using BusinessEntity;
using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JaldeTix.Tally.Bank.Stratergy.Pdf;
using Utility;
using Syncfusion.Windows.Forms;
using BusinessEntity.ViewModel;
using Utility.ExceptionHelper;
using JaldeTix.Helper.Interface;
using BusinessEntity.Interface;
using Utility.Interface;
using BusinessLayer;

namespace JaldeTix.Tally.Bank
{
    public partial class BankToTallyPdfUploadForm : Form
    {
        /// <summary>
        /// Logger named after this form's type; each catch block writes the full exception detail
        /// here before any dialog is shown.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The file utility and UI helper are not used by this form except to be passed unchanged
        /// to BankOrCashForm after a successful load; entityMetadata also supplies the ledger map.
        /// </summary>
        private IFileUtility fileUtility = null;
        private IUIHelper uiHelper = null;
        private IEntityMetadata entityMetadata = null;
        /// <summary>
        /// The empty dictionary created here is replaced in the constructor by
        /// entityMetadata.Ledgers; 'BANK/CASH' is the only key this form reads or writes.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        public BankToTallyPdfUploadForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.fileUtility = fileUtility;
            this.uiHelper = uiHelper;
            this.entityMetadata = entityMetadata;
            // Holding the metadata's dictionary means a bank-ledger list fetched in
            // PopulateTallyBankNameDropdown is stored in whatever dictionary Ledgers returned, so
            // other code holding that same instance sees it too.
            this.ledgersMap = this.entityMetadata.Ledgers;
            // Controls are created here after the fields are set, but they are only filled with
            // data in the Load handler.
            InitializeComponent();
        }

        /// <summary>
        /// With showDetailException true the caller's text is shown as is, which is used for
        /// validation prompts and one known exception type. Otherwise a fixed 'contact support'
        /// text replaces it, so exception details only reach the log.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException == true)
                {
                    MessageBox.Show(message, "ERROR",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. " +
                        "Kindly contact the support.", "ERROR",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // If even the dialog fails, the error is logged and rethrown; because callers
                // invoke this from inside their catch blocks, the exception then escapes the
                // calling event handler.
                throw;
            }
        }

        private void btnSelectBankFile_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog lists only .pdf files and requires the chosen file and path to exist;
                // the chosen path is what btnLoad_Click later passes to the parsing strategy.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = "Browse Bank Statement File";
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                dlg.DefaultExt = "csv";
                dlg.Filter = "PDF files (*.pdf)|*.pdf";
                dlg.FilterIndex = 2;
                dlg.RestoreDirectory = true;
                dlg.ReadOnlyChecked = true;
                dlg.ShowReadOnly = true;

                // Cancelling the dialog leaves any earlier path in the text box unchanged.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txtBankFilePath.Text = dlg.FileName;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while selecting the bank statement file. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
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
                string errorMessage = "Exception while closing the bank to tally upload form. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Validation runs in the order file path, template, Tally bank; the first empty or
        /// whitespace-only field gets a prompt and focus and stops the load. No file-existence
        /// check is made here beyond the dialog's own.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(txtBankFilePath.Text))
                {
                    ShowErrorMessage("Kindly select valid Bank Statement File.", true);
                    txtBankFilePath.Focus();
                    return;
                }

                if (string.IsNullOrWhiteSpace(cbTemplateName.Text))
                {
                    ShowErrorMessage("Kindly select valid Bank (Template) Name.", true);
                    cbTemplateName.Focus();
                    return;
                }

                if (string.IsNullOrWhiteSpace(multiColumnBankNameComboBox.Text))
                {
                    ShowErrorMessage("Kindly select valid Tally Bank Name.", true);
                    multiColumnBankNameComboBox.Focus();
                    return;
                }

                IBankPdfStratergy bankPdfStratergy = null;
                // The flag and the from-date are both passed even when 'upload all data' is
                // checked; the date picker being disabled does not change the value sent.
                BankStatementImportSettings importSettings = new BankStatementImportSettings(chkUploadAllData.Checked, dtpFromTransactionDate.Value);

                // Each case string must match a BankName added in PopulateBankNameDropdown
                // character for character. A name listed there but missing here falls to the
                // default and throws, and the general catch then turns that into the generic error
                // dialog.
                switch (cbTemplateName.SelectedValue.ToString())
                {
                    case "State Bank Of India (Savings)":
                        bankPdfStratergy = new SbiBankSavingsPdfStratergy(importSettings);
                        break;
                    case "State Bank Of India (Current)":
                        bankPdfStratergy = new SbiBankCurrentPdfStratergy(importSettings);
                        break;
                    case "Union Bank Of India (Savings)":
                        bankPdfStratergy = new UnionBankSavingsPdfStratergy(importSettings);
                        break;
                    case "Union Bank Of India (Current)":
                        bankPdfStratergy = new UnionBankCurrentPdfStratergy(importSettings);
                        break;
                    case "HDFC Bank (Savings)":
                        bankPdfStratergy = new HdfcBankSavingsPdfStratergy(importSettings);
                        break;
                    case "UCO Bank (Current)":
                        bankPdfStratergy = new UcoBankCurrentPdfStratergy(importSettings);
                        break;
                    case "IDFC First Bank (Current)":
                        bankPdfStratergy = new IdfcFirstBankCurrentPdfStratergy(importSettings);
                        break;
                    case "Bank Of Baroda (Current)":
                        bankPdfStratergy = new BobCurrentPdfStratergy(importSettings);
                        break;
                    case "Bank Of India (Current)":
                        bankPdfStratergy = new BankOfIndiaCurrentPdfStratergy(importSettings);
                        break;
                    case "Canara Bank (Current)":
                        bankPdfStratergy = new CanaraBankCurrentPdfStratergy(importSettings);
                        break;
                    case "Canara Bank (Savings)":
                        bankPdfStratergy = new CanaraBankSavingsPdfStratergy(importSettings);
                        break;
                    case "Federal Bank (Current)":
                        bankPdfStratergy = new FederalBankCurrentPdfStratergy(importSettings);
                        break;
                    case "ICICI Bank (CC)":
                        bankPdfStratergy = new IciciBankCurrentPdfStratergy(importSettings);
                        break;
                    case "ICICI Bank (CAA)":
                        bankPdfStratergy = new IciciBankCaaPdfStratergy(importSettings);
                        break;
                    case "ICICI Bank (Savings)":
                        bankPdfStratergy = new IciciBankSavingsPdfStratergy(importSettings);
                        break;
                    case "ICICI Bank Wealth Management (Savings)":
                        bankPdfStratergy = new IciciBankWealthSavingsPdfStratergy(importSettings);
                        break;
                    case "Axis Bank (Savings)":
                        bankPdfStratergy = new AxisBankSavingsPdfStratergy(importSettings);
                        break;
                    case "Indus Bank (Current)":
                        bankPdfStratergy = new IndusBankCurrentPdfStratergy(importSettings);
                        break;
                    case "IDBI Bank (Current)":
                        bankPdfStratergy = new IdbiBankCurrentPdfStratergy(importSettings);
                        break;
                    case "Kotak Bank (Current)":
                        bankPdfStratergy = new KotakBankCurrentPdfStratergy(importSettings);
                        break;
                    case "Kotak Bank (Current/Prepaid)":
                        bankPdfStratergy = new KotakBankCurrentPrepaidPdfStratergy(importSettings);
                        break;
                    case "RBL Bank (Savings)":
                        bankPdfStratergy = new RblBankSavingsPdfStratergy(importSettings);
                        break;
                    default:
                        throw new Exception("Invalid bank name.");
                }

                if (bankPdfStratergy == null)
                {
                    throw new Exception("Invalid bank name and stratergy.");
                }

                // Parsing happens before anything else changes, so a failure here leaves this form
                // open with its inputs intact for another attempt.
                var bankStatementEntity = bankPdfStratergy.GetBankStatementEntities(txtBankFilePath.Text);
                // The Tally bank is passed by its displayed ledger name (Text), not by the combo's
                // ValueMember.
                var bankForm = new BankOrCashForm(fileUtility, uiHelper, entityMetadata, bankStatementEntity, multiColumnBankNameComboBox.Text);
                bankForm.Show();
                // The next form is shown first and only then is this one closed.
                this.Close();
            }
            catch (InvalidExcelFileSignatureException invalidExcelFileSignatureException)
            {
                // This exception type gets its own message shown to the user (showDetailException
                // true), while any other exception falls to the next catch and gets the generic
                // text.
                string errorMessage = "Exception while loading the bank to tally upload data. " +
                              "Exception: " + ExceptionUtility.GetExceptionDetail(invalidExcelFileSignatureException);
                _logger.Error(errorMessage);
                ShowErrorMessage(invalidExcelFileSignatureException.Message, true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while loading the bank to tally upload data. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Fills the template combo from a fixed list; these strings are both what the user sees
        /// and the keys btnLoad_Click switches on.
        /// </summary>
        private void PopulateBankNameDropdown()
        {
            try
            {
                List<BankName> banks = new List<BankName>();
                banks.Add(new BankName("Axis Bank (Savings)"));
                banks.Add(new BankName("Bank Of Baroda (Current)"));
                banks.Add(new BankName("Bank Of India (Current)"));
                banks.Add(new BankName("Canara Bank (Current)"));
                banks.Add(new BankName("Canara Bank (Savings)"));
                banks.Add(new BankName("Federal Bank (Current)"));
                banks.Add(new BankName("HDFC Bank (Savings)"));
                banks.Add(new BankName("ICICI Bank (CAA)"));
                banks.Add(new BankName("ICICI Bank (CC)"));
                banks.Add(new BankName("ICICI Bank (Savings)"));
                banks.Add(new BankName("ICICI Bank Wealth Management (Savings)"));
                banks.Add(new BankName("IDBI Bank (Current)"));
                banks.Add(new BankName("IDFC First Bank (Current)"));
                banks.Add(new BankName("Indus Bank (Current)"));
                banks.Add(new BankName("Kotak Bank (Current)"));
                banks.Add(new BankName("Kotak Bank (Current/Prepaid)"));
                banks.Add(new BankName("RBL Bank (Savings)"));
                banks.Add(new BankName("State Bank Of India (Current)"));
                banks.Add(new BankName("State Bank Of India (Savings)"));
                banks.Add(new BankName("UCO Bank (Current)"));
                banks.Add(new BankName("Union Bank Of India (Current)"));
                banks.Add(new BankName("Union Bank Of India (Savings)"));

                // Sort uses BankName's own comparison, so the order in which the names are added
                // above does not decide the display order.
                banks.Sort();
                cbTemplateName.DataSource = banks;
                // Value and display both come from the BankName property 'Bank', so
                // SelectedValue.ToString() in btnLoad_Click yields the same string the user sees.
                cbTemplateName.ValueMember = "Bank";
                cbTemplateName.DisplayMember = "Bank";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating bank name dropdown. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Takes the bank ledgers from the 'BANK/CASH' entry of ledgersMap, then copies each
        /// Ledger's id, name, parent and closing balance into a LedgerViewModel bound to the combo.
        /// </summary>
        private void PopulateTallyBankNameDropdown()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                List<Ledger> bankLedgers = null;
                // When the key is absent the ledgers are fetched from LedgerBL and stored under
                // it; while the key is present, including on a later load of a form sharing this
                // map, the stored list is used without another fetch.
                if (!ledgersMap.ContainsKey("BANK/CASH"))
                {
                    bankLedgers = ledgerBL.GetAllBankLedgerNames();
                    ledgersMap["BANK/CASH"] = bankLedgers;
                }
                else
                {
                    bankLedgers = ledgersMap["BANK/CASH"];
                }

                List<LedgerViewModel> allLedgers = new List<LedgerViewModel>();
                foreach (Ledger ledger in bankLedgers)
                {
                    LedgerViewModel ledgerViewModel = new LedgerViewModel();
                    ledgerViewModel.LedgerId = ledger.LedgerId;
                    ledgerViewModel.Name = ledger.Name;
                    ledgerViewModel.Parent = ledger.Parent;
                    ledgerViewModel.ClosingBalance = ledger.ClosingBalance;
                    allLedgers.Add(ledgerViewModel);
                }

                multiColumnBankNameComboBox.DataSource = allLedgers;
                multiColumnBankNameComboBox.ValueMember = "ClosingBalance";
                multiColumnBankNameComboBox.DisplayMember = "Name";
                Syncfusion.Windows.Forms.Grid.GridColHidden columnHideName = new Syncfusion.Windows.Forms.Grid.GridColHidden(1);
                multiColumnBankNameComboBox.ListBox.Grid.ColHiddenEntries.Add(columnHideName);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating tally bank name dropdown. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown so the catch in BankToTallyPdfUploadForm_Load shows the dialog; the
                // error is therefore logged twice, once here and once there.
                throw;
            }
        }

        /// <summary>
        /// Both combos are filled before the checkbox and date are set. Because the designer leaves
        /// the box unchecked, setting it true raises CheckedChanged, which disables the date
        /// picker.
        /// </summary>
        private void BankToTallyPdfUploadForm_Load(object sender, EventArgs e)
        {
            try
            {
                txtBankFilePath.Focus();
                // If either populate call throws, the remaining steps are skipped, leaving the
                // checkbox unchecked and the date picker enabled at its default value.
                PopulateBankNameDropdown();
                PopulateTallyBankNameDropdown();
                chkUploadAllData.Checked = true;
                var date = DateTime.Now;
                // The from-date defaults to the first day of the current month at midnight: day 17
                // of a month becomes day 1 of that same month, 00:00.
                dtpFromTransactionDate.Value = new DateTime(date.Year, date.Month, 1);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while loading the bank to tally upload data. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// The date picker is usable only while 'upload all data' is unchecked; whatever value it
        /// holds is still passed to the import settings either way.
        /// </summary>
        private void chkUploadAllData_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                dtpFromTransactionDate.Enabled = !chkUploadAllData.Checked;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling upload all data check box event. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
    }
}
