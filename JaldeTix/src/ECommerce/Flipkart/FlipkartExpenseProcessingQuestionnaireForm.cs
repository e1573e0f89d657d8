/*
 * Gathers ledger choices and a Flipkart expense file (an Excel sheet named "Commission Invoice
 * Transactions", or a CSV file), turns each row of that file into a balanced journal entry, and
 * passes the entries to JournalByRowForm. On load, the four ledger boxes are bound to the
 * company's "ALL" ledger names, and the choices saved earlier for this company are restored.
 * Changing the file path re-reads the file so that its column names can be picked as
 * reference-number sources. The Load button checks the company match and the inputs, saves the
 * current choices, reads the file again, builds the journal entries, opens the journal form and
 * then closes this one.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Flipkart;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using ExcelDataUtility;
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Flipkart
{
    public partial class FlipkartExpenseProcessingQuestionnaireForm : Form
    {
        /// <summary>
        /// Logger named after this form's type; every catch block in the form writes to it before
        /// rethrowing or showing a dialog.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Supplies CompanyId and the ledger lists, and is passed on unchanged to JournalByRowForm.
        /// </summary>
        private IEntityMetadata EntityMetadata = null;
        public Guid CompanyId { get; }
        /// <summary>
        /// Ledger lists keyed by category; this form reads the "ALL" and "PurchaseAndExpenseLedger"
        /// keys and may add "ALL" itself. The constructor replaces the initial empty dictionary.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();
        /// <summary>
        /// Only passed on to JournalByRowForm.
        /// </summary>
        private readonly IFileUtility FileUtility;
        private readonly IUIHelper UiHelper;
        /// <summary>
        /// Set on every path change in the text box. btnLoad_Click does not use it and reads the
        /// file again instead.
        /// </summary>
        private DataTable FlipkartExpenseDataTable { get; set; }
        /// <summary>
        /// Column names of the chosen file, bound as the item source of cbReferenceNumber.
        /// </summary>
        List<string> Columns { get; set; } = new List<string>();

        /// <summary>
        /// entityMetadata must be non-null and have a Company, because its Guid and Ledgers are
        /// read before InitializeComponent runs; a null here throws before any control exists.
        /// </summary>
        public FlipkartExpenseProcessingQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;

            CompanyId = EntityMetadata.Company.Guid;
            // This holds the dictionary object that the property returned, so an "ALL" entry added
            // by PopulateRequiredLedgers goes into that same object.
            ledgersMap = EntityMetadata.Ledgers;

            InitializeComponent();
        }

        /// <summary>
        /// The order matters: "ALL" must exist before the ledger boxes are bound, and saved
        /// selections can only be applied once the boxes have their item lists. Any failure is
        /// logged, the user sees the generic support text, and the form closes.
        /// </summary>
        private void FlipkartExpenseProcessingQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateRequiredLedgers();
                PopulateCreditDebitLedgers();
                PopulateFlipkartExpenseLedgers();
            }
            catch (Exception ex)
            {
                string message = $"Exception while loading the Flipkart Mart Processing Expense questionnaire Form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
                Close();
            }
        }

        /// <summary>
        /// Restores the choices that SaveFlipkartExpenseSettings stored for CompanyId by setting
        /// each matching box's SelectedValue. Null entries and entries with blank names are
        /// skipped, and names outside the five known keys are ignored.
        /// </summary>
        private void PopulateFlipkartExpenseLedgers()
        {
            try
            {
                // Uses its own UIHelper instance, as SaveFlipkartExpenseSettings does, rather than
                // the injected UiHelper.
                IUIHelper uiHelper = new UIHelper();
                List<FlipkartExpenseMapping> flipkartExpenseMappings = uiHelper.GetFlipkartExpenseLedgerMapper(CompanyId);

                foreach (FlipkartExpenseMapping flipkartExpenseMapping in flipkartExpenseMappings)
                {
                    if (flipkartExpenseMapping == null || string.IsNullOrWhiteSpace(flipkartExpenseMapping.FlipkartExpenseLedgerName))
                    {
                        continue;
                    }

                    // These key strings must match the ones written by GetFlipkartExpenseMappings
                    // and read by GenerateJournalEntities; changing one means changing all three.
                    switch (flipkartExpenseMapping.FlipkartExpenseLedgerName)
                    {
                        case "TCS_Party_Name_Ledger_Name": cbExpensePartyLedgerName.SelectedValue = flipkartExpenseMapping.FlipkartExpenseLedgerValue; break;
                        case "IGST_TCS_Ledger_Name": cbIGSTExpenseLedgerName.SelectedValue = flipkartExpenseMapping.FlipkartExpenseLedgerValue; break;
                        case "SGST_TCS_Ledger_Name": cbSGSTExpenseLedgerName.SelectedValue = flipkartExpenseMapping.FlipkartExpenseLedgerValue; break;
                        case "CGST_TCS_Ledger_Name": cbCGSTExpenseLedgerName.SelectedValue = flipkartExpenseMapping.FlipkartExpenseLedgerValue; break;
                        case "Reference_Number": cbReferenceNumber.SelectedValue = flipkartExpenseMapping.FlipkartExpenseLedgerValue; break;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating Flipkart fees ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Binds the sorted names of the "PurchaseAndExpenseLedger" ledgers to the given box. If
        /// the map is null or the key is missing, the box is bound to an empty list rather than
        /// left unbound.
        /// </summary>
        private void PopulateExpenseComboBox(Syncfusion.WinForms.ListView.SfComboBox comboBox)
        {
            try
            {
                List<string> purchaseLedgerNames = null;

                if (ledgersMap != null && ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    purchaseLedgerNames = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    purchaseLedgerNames = new List<string>();
                }

                purchaseLedgerNames.Sort();

                comboBox.DataSource = purchaseLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating fees ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// When showDetailException is false, the message argument is not shown: the user sees
        /// fixed support text, and the detail exists only in the log entry the caller already
        /// wrote. Validation failures pass true so the user reads the actual reason.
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
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Binds the sorted names of the "ALL" ledgers to the party box and the three tax boxes.
        /// All four boxes share the same list object as their data source. A null map or a missing
        /// key gives empty boxes.
        /// </summary>
        private void PopulateCreditDebitLedgers()
        {
            try
            {
                List<string> partyLedgerNames = null;

                if (ledgersMap != null && ledgersMap.ContainsKey("ALL"))
                {
                    partyLedgerNames = ledgersMap["ALL"].Select(l => l.Name).ToList();
                }
                else
                {
                    partyLedgerNames = new List<string>();
                }

                partyLedgerNames.Sort();

                cbExpensePartyLedgerName.DataSource = partyLedgerNames;
                cbIGSTExpenseLedgerName.DataSource = partyLedgerNames;
                cbSGSTExpenseLedgerName.DataSource = partyLedgerNames;
                cbCGSTExpenseLedgerName.DataSource = partyLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating fees ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Fetches every ledger through LedgerBL only when "ALL" is absent, and stores the result
        /// in the map so that PopulateCreditDebitLedgers finds it there.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                if (!ledgersMap.ContainsKey("ALL"))
                {
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating required ledgers. Exception {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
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
                string message = $"Exception while closing the form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Checks the displayed Text of the party, IGST, SGST and CGST boxes in that order. It
        /// stops at the first blank one, shows a message naming it and returns false. The
        /// reference-number box is not checked, so a load with no reference columns goes on with an
        /// empty reference.
        /// </summary>
        private bool VerifyLedgers()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(cbExpensePartyLedgerName.Text))
                {
                    ShowErrorMessage("Kindly provide valid Credit Ledger Name.", true);
                    return false;
                }

                if (string.IsNullOrWhiteSpace(cbIGSTExpenseLedgerName.Text))
                {
                    ShowErrorMessage("Kindly provide valid IGST Debit Ledger Name.", true);
                    return false;
                }

                if (string.IsNullOrWhiteSpace(cbSGSTExpenseLedgerName.Text))
                {
                    ShowErrorMessage("Kindly provide valid SGST Debit Ledger Name.", true);
                    return false;
                }

                if (string.IsNullOrWhiteSpace(cbCGSTExpenseLedgerName.Text))
                {
                    ShowErrorMessage("Kindly provide valid CGST Debit Ledger Name.", true);
                    return false;
                }


                return true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while verifying tax ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Reads the path in the text box and chooses a reader by its extension, compared
        /// case-insensitively through ToUpper.
        /// </summary>
        private DataTable ReadFlipkartExpenseFile()
        {
            try
            {
                string fileExtension = Path.GetExtension(this.txtFlipkartExpenseFile.Text);
                // A blank extension is only logged. It then matches no case in the switch, and the
                // method returns null.
                if (String.IsNullOrWhiteSpace(fileExtension))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable dataTable = null;
                switch (fileExtension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        ExcelDataHelper excelDataHelper = new ExcelDataHelper();
                        // From a workbook, only the table named "Commission Invoice Transactions"
                        // is used; if no sheet has that name, the name lookup gives null.
                        dataTable = excelDataHelper.ReadExcelDataV1(this.txtFlipkartExpenseFile.Text, true).Tables["Commission Invoice Transactions"];
                        break;
                    case ".CSV":
                        CsvDataHelper csvDataHelper = new CsvDataHelper();
                        // For CSV, the whole file becomes the table, with no sheet selection.
                        dataTable = csvDataHelper.ReadExcelData(this.txtFlipkartExpenseFile.Text);
                        break;
                }

                // Returns null for any other extension. TextChanged checks for null; a null table
                // in GenerateJournalEntities throws, and btnLoad_Click reports that.
                return dataTable;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while reasing flipkart fees data file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Adds one row's fee and fee tax into purchaseEntity. Ledger and tax lines are looked up
        /// by name and created only if missing, so repeated rows for the same ledger accumulate
        /// into one line. For example, a fee cell of "-100" and a tax cell of "-18" on a
        /// non-integrated row add 100 to the mapped fee ledger and 9 each to the SGST and CGST
        /// lines.
        /// </summary>
        private void PopulatePurchaseEntityData(List<FlipkartExpenseMapping> flipkartExpenseMappings, PurchaseEntity purchaseEntity, DataRow row, bool isIntegratedTransactions, string feesColumnName, string feesTaxColumnName, string ledgerName, string igstLedgerName, string sgstLedgerName, string cgstLedgerName)
        {
            try
            {
                decimal fees = 0;
                // A blank or unparsable cell leaves fees at 0, which skips the whole row. Negation
                // turns the file's negative charges into positive amounts.
                decimal.TryParse(row[feesColumnName].ToString(), out fees);
                fees = fees * -1;

                if (fees != 0)
                {

                    //Populate fees in Purchase Entity object.
                    FlipkartExpenseMapping flipkartExpenseMapping = flipkartExpenseMappings.FirstOrDefault(jfm => ledgerName.Equals(jfm.FlipkartExpenseLedgerName));

                    // ledgerName is a mapping key; its value is the ledger name actually used in
                    // the accounts.
                    string feeLedgerValue = flipkartExpenseMapping.FlipkartExpenseLedgerValue;
                    PurchaseLedgerEntity purchaseFeesLedgerEntity = null;

                    if (!string.IsNullOrWhiteSpace(feeLedgerValue))
                    {
                        // Find or create, so that each ledger name appears only once in
                        // PurchaseLedgerEntities.
                        purchaseFeesLedgerEntity = purchaseEntity.PurchaseLedgerEntities.FirstOrDefault(ple => feeLedgerValue.Equals(ple.PurchaseLedgerName));

                        if (purchaseFeesLedgerEntity == null)
                        {
                            purchaseFeesLedgerEntity = new PurchaseLedgerEntity(feeLedgerValue, 0);
                            purchaseEntity.PurchaseLedgerEntities.Add(purchaseFeesLedgerEntity);
                        }
                    }

                    purchaseFeesLedgerEntity.Amount = purchaseFeesLedgerEntity.Amount + fees;


                    //Populate fees tax in Purchase Entity object.
                    decimal feesTax = 0;
                    // Tax is parsed and negated the same way, and only a nonzero result adds tax
                    // lines.
                    decimal.TryParse(row[feesTaxColumnName].ToString(), out feesTax);
                    feesTax = -1 * feesTax;

                    if (feesTax != 0)
                    {
                        // Integrated transactions put the whole tax on the IGST ledger; otherwise
                        // the tax is split equally between SGST and CGST.
                        if (isIntegratedTransactions)
                        {
                            FlipkartExpenseMapping flipkartExpenseMappingIgstLedger = flipkartExpenseMappings.FirstOrDefault(jfm => igstLedgerName.Equals(jfm.FlipkartExpenseLedgerName));

                            string feeIgstLedgerValue = flipkartExpenseMappingIgstLedger.FlipkartExpenseLedgerValue;
                            TaxEntity taxEntityFeeIgst = null;

                            if (!string.IsNullOrWhiteSpace(feeIgstLedgerValue))
                            {
                                taxEntityFeeIgst = purchaseEntity.TaxEntities.FirstOrDefault(te => feeIgstLedgerValue.Equals(te.TaxName));

                                if (taxEntityFeeIgst == null)
                                {
                                    taxEntityFeeIgst = new TaxEntity()
                                    {
                                        TaxName = feeIgstLedgerValue,
                                    };
                                    purchaseEntity.TaxEntities.Add(taxEntityFeeIgst);
                                }
                            }

                            taxEntityFeeIgst.TaxAmount = taxEntityFeeIgst.TaxAmount + feesTax;
                        }
                        else
                        {
                            FlipkartExpenseMapping flipkartExpenseMappingSgstLedger = flipkartExpenseMappings.FirstOrDefault(jfm => sgstLedgerName.Equals(jfm.FlipkartExpenseLedgerName));

                            string feeSgstLedgerValue = flipkartExpenseMappingSgstLedger.FlipkartExpenseLedgerValue;
                            TaxEntity taxEntityFeeSgst = null;

                            if (!string.IsNullOrWhiteSpace(feeSgstLedgerValue))
                            {
                                taxEntityFeeSgst = purchaseEntity.TaxEntities.FirstOrDefault(te => feeSgstLedgerValue.Equals(te.TaxName));

                                if (taxEntityFeeSgst == null)
                                {
                                    taxEntityFeeSgst = new TaxEntity()
                                    {
                                        TaxName = feeSgstLedgerValue,
                                    };
                                    purchaseEntity.TaxEntities.Add(taxEntityFeeSgst);
                                }
                            }

                            // Half of the tax goes here and the other half to CGST below. Decimal
                            // division keeps fractions, so 0.05 becomes 0.025 on each side.
                            taxEntityFeeSgst.TaxAmount = taxEntityFeeSgst.TaxAmount + ((feesTax) / 2);


                            FlipkartExpenseMapping flipkartExpenseMappingCgstLedger = flipkartExpenseMappings.FirstOrDefault(jfm => cgstLedgerName.Equals(jfm.FlipkartExpenseLedgerName));

                            string feeCgstLedgerValue = flipkartExpenseMappingCgstLedger.FlipkartExpenseLedgerValue;
                            TaxEntity taxEntityFeeCgst = null;

                            if (!string.IsNullOrWhiteSpace(feeCgstLedgerValue))
                            {
                                taxEntityFeeCgst = purchaseEntity.TaxEntities.FirstOrDefault(te => feeCgstLedgerValue.Equals(te.TaxName));

                                if (taxEntityFeeCgst == null)
                                {
                                    taxEntityFeeCgst = new TaxEntity()
                                    {
                                        TaxName = feeCgstLedgerValue,
                                    };
                                    purchaseEntity.TaxEntities.Add(taxEntityFeeCgst);
                                }
                            }

                            taxEntityFeeCgst.TaxAmount = taxEntityFeeCgst.TaxAmount + ((feesTax) / 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating purchase entity data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Builds one JournalEntity per row, with no grouping of rows. The columns "Date", "Fee
        /// Amount (Rs.)", "SGST/UTGST Amount", "CGST Amount", "IGST Amount" and "Fee Name" must
        /// exist; a missing one makes the DataRow indexer throw, and the whole load is aborted.
        /// </summary>
        private List<JournalEntity> GenerateJournalEntities(DataTable flipkartExpenseDataTable, List<FlipkartExpenseMapping> flipkartExpenseMappings)
        {
            try
            {
                List<JournalEntity> journalEntities = new List<JournalEntity>();

                foreach (DataRow row in flipkartExpenseDataTable.Rows)
                {
                    // Every row gets an entity, even one whose amounts are all zero and so carries
                    // no ledger lines. A blank or unparsable Date cell makes Convert.ToDateTime
                    // throw.
                    JournalEntity journalEntity = new JournalEntity();

                    //Date
                    journalEntity.TransactionDate = Convert.ToDateTime(row["Date"]);

                    decimal feeAmount;
                    // A failed parse leaves the amount at 0, so that line is simply left out.
                    decimal.TryParse((row["Fee Amount (Rs.)"]).ToString(), out feeAmount);

                    decimal sGSTAmount;
                    decimal.TryParse((row["SGST/UTGST Amount"]).ToString(), out sGSTAmount);

                    decimal cGSTAmount;
                    decimal.TryParse((row["CGST Amount"]).ToString(), out cGSTAmount);

                    decimal iGSTAmount;
                    decimal.TryParse((row["IGST Amount"]).ToString(), out iGSTAmount);

                    // Absolute values make the file's sign irrelevant. The fee and each tax are
                    // always debits, and their sum is always the credit.
                    sGSTAmount = Math.Abs(sGSTAmount);
                    cGSTAmount = Math.Abs(cGSTAmount);
                    iGSTAmount = Math.Abs(iGSTAmount);
                    feeAmount = Math.Abs(feeAmount);

                    //Debit Fee Amount under proper ledger.
                    if (feeAmount != 0)
                    {
                        // The fee is debited to the ledger named in the row's own "Fee Name" cell,
                        // not to a saved mapping.
                        JournalLedgerEntity debitLedgerEntity = new JournalLedgerEntity(row["Fee Name"].ToString(), @"Debit", feeAmount);
                        journalEntity.JournalLedgerEntities.Add(debitLedgerEntity);
                    }

                    //Debit SGST Amount Under proper ledger.
                    if (sGSTAmount != 0)
                    {
                        // Without an SGST mapping, the debit is still added, but with an empty
                        // ledger name. The CGST and IGST lines below behave the same way.
                        FlipkartExpenseMapping flipkartSGSTLedgerMapping = flipkartExpenseMappings.FirstOrDefault(f => @"SGST_TCS_Ledger_Name".Equals(f.FlipkartExpenseLedgerName));
                        string sgstLedgerValue = string.Empty;
                        if (flipkartSGSTLedgerMapping != null)
                        {
                            sgstLedgerValue = flipkartSGSTLedgerMapping.FlipkartExpenseLedgerValue;
                        }


                        JournalLedgerEntity journalLedgerSGSTAmount = new JournalLedgerEntity(sgstLedgerValue, @"Debit", sGSTAmount);
                        journalEntity.JournalLedgerEntities.Add(journalLedgerSGSTAmount);
                    }

                    //Debit CGST Amount Under proper ledger.
                    if (cGSTAmount != 0)
                    {
                        FlipkartExpenseMapping flipkartCGSTLedgerMapping = flipkartExpenseMappings.FirstOrDefault(f => @"CGST_TCS_Ledger_Name".Equals(f.FlipkartExpenseLedgerName));
                        string cgstLedgerValue = string.Empty;
                        if (flipkartCGSTLedgerMapping != null)
                        {
                            cgstLedgerValue = flipkartCGSTLedgerMapping.FlipkartExpenseLedgerValue;
                        }


                        JournalLedgerEntity journalLedgerCGSTAmount = new JournalLedgerEntity(cgstLedgerValue, @"Debit", cGSTAmount);
                        journalEntity.JournalLedgerEntities.Add(journalLedgerCGSTAmount);
                    }

                    //Debit IGST Amount Under proper ledger.
                    if (iGSTAmount != 0)
                    {
                        FlipkartExpenseMapping flipkartIGSTLedgerMapping = flipkartExpenseMappings.FirstOrDefault(f => @"IGST_TCS_Ledger_Name".Equals(f.FlipkartExpenseLedgerName));
                        string igstLedgerValue = string.Empty;
                        if (flipkartIGSTLedgerMapping != null)
                        {
                            igstLedgerValue = flipkartIGSTLedgerMapping.FlipkartExpenseLedgerValue;
                        }


                        JournalLedgerEntity journalLedgerIGSTAmount = new JournalLedgerEntity(igstLedgerValue, @"Debit", iGSTAmount);
                        journalEntity.JournalLedgerEntities.Add(journalLedgerIGSTAmount);
                    }

                    // The credit equals the sum of the debits, so each entry balances. For
                    // example, a fee of 100, SGST 9, CGST 9 and IGST 0 give debits of 100, 9 and 9
                    // and a credit of 118.
                    decimal totalCreditAmount = feeAmount + sGSTAmount + cGSTAmount + iGSTAmount;
                    if (totalCreditAmount != 0)
                    {
                        string referenceNumber = string.Empty;
                        FlipkartExpenseMapping flipkartReferenceNumberMapping = flipkartExpenseMappings.FirstOrDefault(f => @"Reference_Number".Equals(f.FlipkartExpenseLedgerName));
                        if (flipkartReferenceNumberMapping != null && !string.IsNullOrWhiteSpace(flipkartReferenceNumberMapping.FlipkartExpenseLedgerValue))
                        {
                            // Each comma-separated name in the saved value is used as a column name
                            // of the row. A name that is
                            // not among the table's columns makes the DataRow indexer throw, and
                            // that aborts the whole load.
                            referenceNumber = string.Join(",", flipkartReferenceNumberMapping.FlipkartExpenseLedgerValue.Split(',').Select(c => row[c].ToString()));
                        }

                        // The party ledger comes from the mapping, or is empty if there is none,
                        // and carries the reference built above.
                        FlipkartExpenseMapping flipkartPartyLedgerMapping = flipkartExpenseMappings.FirstOrDefault(f => @"TCS_Party_Name_Ledger_Name".Equals(f.FlipkartExpenseLedgerName));
                        string partyLedgerValue = string.Empty;

                        if (flipkartPartyLedgerMapping != null)
                        {
                            partyLedgerValue = flipkartPartyLedgerMapping.FlipkartExpenseLedgerValue;
                        }

                        JournalLedgerEntity creditLedgerEntity = new JournalLedgerEntity(partyLedgerValue, @"Credit", totalCreditAmount, referenceNumber);
                        journalEntity.JournalLedgerEntities.Add(creditLedgerEntity);
                    }

                    journalEntities.Add(journalEntity);
                }

                return journalEntities;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while generating journal entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Delegates to the injected UiHelper; failures are logged and rethrown to btnLoad_Click,
        /// which reports them.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while matching Tally and PririRa Company. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }


        /// <summary>
        /// Each check that fails shows its reason and returns, leaving the form open for
        /// correction. Any exception is shown with full detail, and the form stays open.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                //1. Verify all the form fields
                if (string.IsNullOrWhiteSpace(txtFlipkartExpenseFile.Text))
                {
                    ShowErrorMessage("Kindly enter a valid Flipkart expense file.", true);
                    return;
                }


                if (!VerifyLedgers())
                {
                    _logger.Info("Verification for Ledgers failed. Skip further processing.");
                    return;
                }

                List<FlipkartExpenseMapping> flipkartExpenseMappings = GetFlipkartExpenseMappings();
                // Choices are saved before the file is read, so they persist even if reading or
                // building fails. SaveFlipkartExpenseSettings handles its own errors, so the load
                // continues after a failed save.
                SaveFlipkartExpenseSettings(flipkartExpenseMappings);

                // Read again from the current path rather than taken from
                // FlipkartExpenseDataTable.
                DataTable flipkartExpenseDataTable = ReadFlipkartExpenseFile();

                // Uses the mappings just built from the form, not ones read back from storage.
                List<JournalEntity> journalEntities = GenerateJournalEntities(flipkartExpenseDataTable, flipkartExpenseMappings);

                JournalByRowForm journalByRowForm = new JournalByRowForm(FileUtility, UiHelper, EntityMetadata, journalEntities);
                // Shown non-modally; this form closes right after, while the journal form keeps
                // the entities.
                journalByRowForm.Show();

                this.Close();
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling Load button click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }

        /// <summary>
        /// Always adds the four ledger entries, with a null value for any box that has no
        /// selection. Reference_Number is added only when at least one column is selected, joined
        /// with commas, for example "A,B", which is the format that GenerateJournalEntities splits
        /// back into column names.
        /// </summary>
        private List<FlipkartExpenseMapping> GetFlipkartExpenseMappings()
        {
            try
            {
                List<FlipkartExpenseMapping> flipkartExpenseMappings = new List<FlipkartExpenseMapping>();
                flipkartExpenseMappings.Add(new FlipkartExpenseMapping("TCS_Party_Name_Ledger_Name", this.cbExpensePartyLedgerName.SelectedValue?.ToString()));
                flipkartExpenseMappings.Add(new FlipkartExpenseMapping("IGST_TCS_Ledger_Name", this.cbIGSTExpenseLedgerName.SelectedValue?.ToString()));
                flipkartExpenseMappings.Add(new FlipkartExpenseMapping("SGST_TCS_Ledger_Name", this.cbSGSTExpenseLedgerName.SelectedValue?.ToString()));
                flipkartExpenseMappings.Add(new FlipkartExpenseMapping("CGST_TCS_Ledger_Name", this.cbCGSTExpenseLedgerName.SelectedValue?.ToString()));

                if (cbReferenceNumber.SelectedItems != null)
                {
                    ObservableCollection<object> selectedItems = cbReferenceNumber.SelectedItems;

                    if (selectedItems != null && selectedItems.Any())
                    {
                        var listReferenceNumbers = selectedItems.Select(v => v.ToString()).ToList();
                        flipkartExpenseMappings.Add(new FlipkartExpenseMapping("Reference_Number", string.Join(",", listReferenceNumbers)));
                    }
                }


                return flipkartExpenseMappings;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting Flipkart Expense Mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces this company's saved mappings: it deletes the existing ones, then adds the
        /// given list with Environment.UserName recorded. Errors are shown with full detail and are
        /// not rethrown.
        /// </summary>
        private void SaveFlipkartExpenseSettings(List<FlipkartExpenseMapping> flipkartExpenseMappings)
        {
            try
            {
                IUIHelper uiHelper = new UIHelper();
                uiHelper.DeleteFlipkartExpenseLedgerMapper(this.CompanyId);
                uiHelper.AddFlipkartExpenseLedgerMapper(this.CompanyId, flipkartExpenseMappings, Environment.UserName);
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling Load button click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }



        /// <summary>
        /// FilterIndex is 1-based, so 2 preselects the Excel filter. Choosing a file sets the text
        /// box, which raises TextChanged and reads the file.
        /// </summary>
        private void btnSelectFlipkartExpenseFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Title = "Browse Flipkart Expense File",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    DefaultExt = "csv",
                    Filter = "csv files (*.csv)|*.csv|excel files (*.xls,*.xlsx)|*.xls*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    ReadOnlyChecked = true,
                    ShowReadOnly = true
                };

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtFlipkartExpenseFile.Text = openFileDialog.FileName;
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception while selecting flipkart fees file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Runs on every change to the text, including each keystroke when the path is typed. It
        /// reads the file, appends its column names to Columns and rebinds the reference box.
        /// Errors show the generic text and are not rethrown.
        /// </summary>
        private void txtFlipkartExpenseFile_TextChanged(object sender, EventArgs e)
        {
            try
            {
                FlipkartExpenseDataTable = ReadFlipkartExpenseFile();
                if (FlipkartExpenseDataTable != null && FlipkartExpenseDataTable.Columns.Count > 0)
                {
                    foreach (DataColumn column in FlipkartExpenseDataTable.Columns)
                    {
                        Columns.Add(column.ColumnName);
                    }
                }
                BindComboBoxToColumns(cbReferenceNumber);

            }
            catch (Exception ex)
            {
                string message = $"Exception while handling the expense file text change event of the form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Uses Columns as the item source, turns on token display, and sets DropDownList so that
        /// only listed column names can be chosen. GetFlipkartExpenseMappings later reads the
        /// chosen names from SelectedItems.
        /// </summary>
        private void BindComboBoxToColumns(Syncfusion.WinForms.ListView.SfComboBox comboBox)
        {
            try
            {
                comboBox.DataSource = Columns;
                comboBox.EnableToken = true;
                comboBox.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while binf combo box columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

    }

}
