/*
 * Lets a user map each kind of Jio fee in a fee statement to a purchase or expense ledger and to
 * its GST tax ledgers, then turns the statement into purchase entries. On load it makes sure the
 * shared ledger dictionary holds the tax and purchase-and-expense lists, binds sorted ledger names
 * to the 8 fee combos and 24 tax combos, and restores the mappings saved for the company. The Load
 * button checks through IUIHelper that the companies match, checks that the required combos are
 * filled, saves the current mappings, reads the Excel or CSV file into a DataTable, and builds one
 * PurchaseEntity per row. Those entities go to a new PurchaseForm, and this form closes.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Jio;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using ExcelDataUtility;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Jio
{
    public partial class JioFeesProcessingQuestionnaireForm : Form
    {
        /// <summary>
        /// One log4net logger for the class, named after the declaring type; every catch block in
        /// the form writes its error text here before rethrowing or showing a message.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// EntityMetadata supplies the company and the ledger dictionary in the constructor and is
        /// passed on to PurchaseForm; FileUtility is only passed on to PurchaseForm.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        /// <summary>
        /// The injected helper is used for the company check and passed to PurchaseForm, while
        /// reading and saving the fee mappings go through UIHelper instances created where they are
        /// used.
        /// </summary>
        private IUIHelper UiHelper;
        /// <summary>
        /// Set once in the constructor from EntityMetadata.Company.Guid; it is the key both for
        /// reading the saved mappings on form load and for deleting and re-adding them when Load is
        /// pressed.
        /// </summary>
        public System.Guid CompanyId { get; }
        /// <summary>
        /// Ledger lists by category key. The constructor replaces this initial empty dictionary
        /// with EntityMetadata.Ledgers, so lists added by PopulateRequiredLedgers go into the
        /// instance that property returned. Only the keys TaxLedger and PurchaseAndExpenseLedger
        /// are read in this form.
        /// </summary>
        private Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();


        /// <summary>
        /// Stores the collaborators and reads the company id and ledger dictionary before
        /// InitializeComponent, so both are ready when the Load event fires. EntityMetadata and its
        /// Company are dereferenced here, so neither may be null.
        /// </summary>
        public JioFeesProcessingQuestionnaireForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this.CompanyId = this.EntityMetadata.Company.Guid;
            this.ledgersMap = this.EntityMetadata.Ledgers;

            // Builds the controls and wires the Load, button and browse handlers; the combos stay
            // unbound until the Load event runs.
            InitializeComponent();
        }

        /// <summary>
        /// The order matters. The ledger dictionary is completed first, the combos are then bound
        /// to sorted name lists, and only after that are saved mappings applied as SelectedValue,
        /// so each saved name has a bound item to match. Any exception from these steps is logged,
        /// the generic support message is shown, and the form closes.
        /// </summary>
        private void JioFeesProcessingQuestionnaireForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.PopulateRequiredLedgers();
                this.PopulateFeesLedgers();
                this.PopulateTaxesLedgers();
                this.PopulateJioFeesLedgers();
            }
            catch (System.Exception ex)
            {
                string exception = "Exception while loading the Jio Mart Processing Fees questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exception);
                this.ShowErrorMessage(exception);
                // Closing here keeps the form from staying open with partly bound combos after a
                // failed load.
                this.Close();
            }
        }

        /// <summary>
        /// Restores the last choices saved for this company. The switch uses each mapping's
        /// JioFeesLedgerName to pick the control that receives its value. Null entries, entries
        /// with a blank name, and names not listed in the switch are ignored.
        /// </summary>
        private void PopulateJioFeesLedgers()
        {
            try
            {
                // The saved list for CompanyId is read through a newly created UIHelper.
                List<JioFeesMapping> jioFeesMappings = ((IUIHelper)new UIHelper()).GetJioFeesLedgerMapper(this.CompanyId);
                foreach (JioFeesMapping jioFeesMapping in jioFeesMappings)
                {
                    if (jioFeesMapping == null || string.IsNullOrWhiteSpace(jioFeesMapping.JioFeesLedgerName))
                    {
                        continue;
                    }

                    // Case labels must match the keys written by GetJioFeesMappings, or a saved
                    // value will not be restored to its combo.
                    switch (jioFeesMapping.JioFeesLedgerName)
                    {
                        case "Is_Integrated_Tax":
                            {
                                // The comparison is exact and case-sensitive. Only the string Yes
                                // checks the Yes button, and anything else, such as null, No or
                                // yes, checks No.
                                if ("Yes".Equals(jioFeesMapping.JioFeesLedgerValue))
                                {
                                    this.rbYesIntegratedTax.Checked = true;
                                }
                                else
                                {
                                    this.rbNoIntegratedTax.Checked = true;
                                }

                                break;
                            }
                        case "Seller_Commission_Fee_Ledger_Name":
                            {
                                // The stored ledger name is assigned to SelectedValue.
                                // GetJioFeesMappings saves SelectedValue, so a name chosen from
                                // this list is set back the same way. Every remaining case follows
                                // this pattern with a different combo.
                                this.cbSellerCommission.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Seller_Commission_Fee_SGST":
                            {
                                this.cbSellerCommissionSGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Seller_Commission_Fee_CGST":
                            {
                                this.cbSellerCommissionCGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Seller_Commission_Fee_IGST":
                            {
                                this.cbSellerCommissionIGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Fixed_Fee_Ledger_Name":
                            {
                                this.cbFixedFee.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Fixed_Fee_SGST":
                            {
                                this.cbFixedFeeSGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Fixed_Fee_CGST":
                            {
                                this.cbFixedFeeCGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Fixed_Fee_IGST":
                            {
                                this.cbFixedFeeIGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Collection_Fee_Ledger_Name":
                            {
                                this.cbCollectionFee.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Collection_Fee_SGST":
                            {
                                this.cbCollectionFeeSGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Collection_Fee_CGST":
                            {
                                this.cbCollectionFeeCGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Collection_Fee_IGST":
                            {
                                this.cbCollectionFeeIGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Shipping_Fee_Ledger_Name":
                            {
                                this.cbShippingFee.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Shipping_Fee_SGST":
                            {
                                this.cbShippingFeeSGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Shipping_Fee_CGST":
                            {
                                this.cbShippingFeeCGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Shipping_Fee_IGST":
                            {
                                this.cbShippingFeeIGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Cancellation_Fee_Ledger_Name":
                            {
                                this.cbCancellationFee.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Cancellation_Fee_SGST":
                            {
                                this.cbCancellationFeeSGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Cancellation_Fee_CGST":
                            {
                                this.cbCancellationFeeCGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Cancellation_Fee_IGST":
                            {
                                this.cbCancellationFeeIGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Shipping_Penalty_Fee_Ledger_Name":
                            {
                                this.cbShippingPenalty.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Shipping_Penalty_Fee_SGST":
                            {
                                this.cbShippingPenaltySGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Shipping_Penalty_Fee_CGST":
                            {
                                this.cbShippingPenaltyCGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Shipping_Penalty_Fee_IGST":
                            {
                                this.cbShippingPenaltyIGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Pick_Pack_Fee_Ledger_Name":
                            {
                                this.cbPickAndPackFee.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Pick_Pack_Fee_SGST":
                            {
                                this.cbPickAndPackFeeSGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Pick_Pack_Fee_CGST":
                            {
                                this.cbPickAndPackFeeCGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Pick_Pack_Fee_IGST":
                            {
                                this.cbPickAndPackFeeIGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Reverse_Shipping_Fee_Ledger_Name":
                            {
                                this.cbReverseShippingFee.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Reverse_Shipping_Fee_SGST":
                            {
                                this.cbReverseShippingFeeSGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Reverse_Shipping_Fee_CGST":
                            {
                                this.cbReverseShippingFeeCGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                        case "Reverse_Shipping_Fee_IGST":
                            {
                                this.cbReverseShippingFeeIGST.SelectedValue = jioFeesMapping.JioFeesLedgerValue;
                                break;
                            }
                    }
                }
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while populating Jio fees ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown so the Load handler's catch shows the message and closes the form.
                throw;
            }
        }

        /// <summary>
        /// Binds one fee combo to the names in the PurchaseAndExpenseLedger list, sorted with the
        /// default string comparison. When the dictionary is null or the key is absent, the combo
        /// gets an empty list instead. Each call builds its own List, so no two combos share one
        /// data source object.
        /// </summary>
        private void PopulateFeesComboBox(Syncfusion.WinForms.ListView.SfComboBox comboBox)
        {
            try
            {
                List<string> ledgerNames = null;
                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    // For example, ledgers named Shipping, Commission and Ads are listed in the
                    // combo as Ads, Commission, Shipping once Sort has run.
                    ledgerNames = this.ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNames = new List<string>();
                }
                ledgerNames.Sort();
                comboBox.DataSource = ledgerNames;
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while populating fees ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works the same way as PopulateFeesComboBox but reads the TaxLedger list, so every SGST,
        /// CGST and IGST combo offers the same sorted tax ledger names.
        /// </summary>
        private void PopulateTaxComboBox(Syncfusion.WinForms.ListView.SfComboBox comboBox)
        {
            try
            {
                List<string> ledgerNames = null;
                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgerNames = this.ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                }
                else
                {
                    ledgerNames = new List<string>();
                }
                ledgerNames.Sort();
                comboBox.DataSource = ledgerNames;
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while populating tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The given message is shown only when showDetailException is true. Otherwise the user
        /// sees a fixed text asking them to contact support, and the detail stays only in the log.
        /// The form-load handler, the close button and file browsing pass false, while validation,
        /// saving and the Load button pass true.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    System.Windows.Forms.MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds the eight fee combos, one per fee row, to purchase and expense ledger names.
        /// </summary>
        private void PopulateFeesLedgers()
        {
            try
            {
                PopulateFeesComboBox(this.cbSellerCommission);
                PopulateFeesComboBox(this.cbFixedFee);
                PopulateFeesComboBox(this.cbCollectionFee);
                PopulateFeesComboBox(this.cbShippingFee);
                PopulateFeesComboBox(this.cbCancellationFee);
                PopulateFeesComboBox(this.cbShippingPenalty);
                PopulateFeesComboBox(this.cbPickAndPackFee);
                PopulateFeesComboBox(this.cbReverseShippingFee);
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while populating Fees ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Binds all 24 tax combos, three per fee row, because the integrated-tax choice decides
        /// later which of the IGST or the SGST and CGST combos are required.
        /// </summary>
        private void PopulateTaxesLedgers()
        {
            try
            {
                PopulateTaxComboBox(this.cbSellerCommissionCGST);
                PopulateTaxComboBox(this.cbSellerCommissionIGST);
                PopulateTaxComboBox(this.cbSellerCommissionSGST);

                PopulateTaxComboBox(this.cbFixedFeeCGST);
                PopulateTaxComboBox(this.cbFixedFeeIGST);
                PopulateTaxComboBox(this.cbFixedFeeSGST);

                PopulateTaxComboBox(this.cbCollectionFeeCGST);
                PopulateTaxComboBox(this.cbCollectionFeeIGST);
                PopulateTaxComboBox(this.cbCollectionFeeSGST);

                PopulateTaxComboBox(this.cbShippingFeeCGST);
                PopulateTaxComboBox(this.cbShippingFeeIGST);
                PopulateTaxComboBox(this.cbShippingFeeSGST);

                PopulateTaxComboBox(this.cbCancellationFeeCGST);
                PopulateTaxComboBox(this.cbCancellationFeeIGST);
                PopulateTaxComboBox(this.cbCancellationFeeSGST);

                PopulateTaxComboBox(this.cbShippingPenaltyCGST);
                PopulateTaxComboBox(this.cbShippingPenaltyIGST);
                PopulateTaxComboBox(this.cbShippingPenaltySGST);

                PopulateTaxComboBox(this.cbPickAndPackFeeCGST);
                PopulateTaxComboBox(this.cbPickAndPackFeeIGST);
                PopulateTaxComboBox(this.cbPickAndPackFeeSGST);

                PopulateTaxComboBox(this.cbReverseShippingFeeCGST);
                PopulateTaxComboBox(this.cbReverseShippingFeeIGST);
                PopulateTaxComboBox(this.cbReverseShippingFeeSGST);
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while populating tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills in only the categories missing from ledgersMap, so lists already present in
        /// EntityMetadata.Ledgers are kept and not fetched again. Each missing list is loaded
        /// through a new LedgerBL instance.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                // The key TaxLedger must match the one read by PopulateTaxComboBox, or every tax
                // combo would be bound to an empty list.
                if (!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    // Tax Ledgers
                    this.ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }
                // PurchaseAndExpenseLedger is filled from GetAllPurchaseLedgerNames, and it is the
                // list every fee combo shows.
                if (!this.ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    // Purchase and Expense Ledgers
                    this.ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
                }
                if (!this.ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    // Purchase Ledgers
                    this.ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }
                if (!this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    // Expense Ledgers
                    this.ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Closes without saving. Mappings are stored only by the Load button.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception ex)
            {
                string exception = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exception);
                this.ShowErrorMessage(exception);
            }
        }


        /// <summary>
        /// Checks only that the required combos have non-blank Text, not that the text names a
        /// bound ledger. All eight fee ledgers are always required. The tax ledgers depend on the
        /// radio buttons: with Yes the eight IGST combos are required, and otherwise the sixteen
        /// SGST and CGST combos are. The first blank field stops the check with its own message.
        /// </summary>
        private bool VerifyLedgers()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(this.cbSellerCommission.Text))
                {
                    this.ShowErrorMessage("Kindly enter valid Seller Commission Fee Ledger Name", true);
                    return false;
                }
                if (string.IsNullOrWhiteSpace(this.cbFixedFee.Text))
                {
                    this.ShowErrorMessage("Kindly enter valid Fixed Fee Ledger Name", true);
                    return false;
                }
                if (string.IsNullOrWhiteSpace(this.cbCollectionFee.Text))
                {
                    this.ShowErrorMessage("Kindly enter valid Collection Fee Ledger Name", true);
                    return false;
                }
                if (string.IsNullOrWhiteSpace(this.cbShippingFee.Text))
                {
                    this.ShowErrorMessage("Kindly enter valid Shipping Fee Ledger Name", true);
                    return false;
                }
                if (string.IsNullOrWhiteSpace(this.cbCancellationFee.Text))
                {
                    this.ShowErrorMessage("Kindly enter valid Cancellation Fee Ledger Name", true);
                    return false;
                }
                if (string.IsNullOrWhiteSpace(this.cbShippingPenalty.Text))
                {
                    this.ShowErrorMessage("Kindly enter valid Shipping Penalty Fee Ledger Name", true);
                    return false;
                }
                if (string.IsNullOrWhiteSpace(this.cbPickAndPackFee.Text))
                {
                    this.ShowErrorMessage("Kindly enter valid Pick & Pack Fee Ledger Name", true);
                    return false;
                }
                if (string.IsNullOrWhiteSpace(this.cbReverseShippingFee.Text))
                {
                    this.ShowErrorMessage("Kindly enter valid Reverse Shipping Fee Ledger Name", true);
                    return false;
                }
                // Checked is false both when No is chosen and when neither button is checked, so
                // either way the SGST and CGST branch runs. This matches GetJioFeesMappings, which
                // stores No unless Yes is checked, so PopulatePurchaseEntityData then splits the
                // GST into halves.
                if (this.rbYesIntegratedTax.Checked)
                {
                    if (string.IsNullOrWhiteSpace(this.cbSellerCommissionIGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Seller Commission IGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbFixedFeeIGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Fixed IGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbCollectionFeeIGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Collection IGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbShippingFeeIGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Shipping IGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbCancellationFeeIGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Cancellation IGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbShippingPenaltyIGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Shipping Penalty IGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbPickAndPackFeeIGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Pick & Pack IGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbReverseShippingFeeIGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Reverse Shipping IGST Ledger Name", true);
                        return false;
                    }
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(this.cbSellerCommissionSGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Seller Commission SGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbSellerCommissionCGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Seller Commission CGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbFixedFeeSGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Fixed SGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbFixedFeeCGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Fixed CGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbCollectionFeeSGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Collection SGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbCollectionFeeCGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Collection CGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbShippingFeeSGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Shipping SGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbShippingFeeCGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Shipping CGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbCancellationFeeSGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Cancellation SGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbCancellationFeeCGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Cancellation CGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbShippingPenaltySGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Shipping Penalty SGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbShippingPenaltyCGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Shipping Penalty CGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbPickAndPackFeeSGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Pick & Pack SGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbPickAndPackFeeCGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Pick & Pack CGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbReverseShippingFeeSGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Reverse Shipping SGST Ledger Name", true);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(this.cbReverseShippingFeeCGST.Text))
                    {
                        this.ShowErrorMessage("Kindly enter valid Reverse Shipping CGST Ledger Name", true);
                        return false;
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while verifying tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Picks a reader from the file extension, compared case-insensitively through ToUpper.
        /// Files ending in .xls or .xlsx go to ExcelDataHelper, and its first table is taken; files
        /// ending in .csv go to CsvDataHelper. For any other extension, or none, no reader runs and
        /// the method returns null.
        /// </summary>
        private DataTable ReadJioFeesFile()
        {
            try
            {
                string fileExt = Path.GetExtension(this.txtJioFeesFile.Text);
                // A missing extension is only logged. Path.GetExtension then returns an empty
                // string, which matches no case in the switch below.
                if (string.IsNullOrWhiteSpace(fileExt))
                {
                    this._logger.Info("File has invalid extension.");
                }
                DataTable dtJioFees = null;
                switch (fileExt.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        {
                            // Only Tables[0] of the returned DataSet is used; any further tables
                            // are ignored.
                            dtJioFees = new ExcelDataHelper().ReadExcelDataV1(this.txtJioFeesFile.Text, true).Tables[0];
                            break;
                        }
                    case ".CSV":
                        {
                            dtJioFees = new CsvDataHelper().ReadExcelData(this.txtJioFeesFile.Text);
                            break;
                        }
                }
                return dtJioFees;
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while reasing jio fees data file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Adds one fee type from one statement row to purchaseEntity. The fee and its GST are read
        /// from the two named columns, negated, and skipped when zero. The fee is added to the
        /// purchase ledger mapped under ledgerName, and the GST goes either whole to the IGST
        /// ledger or in equal halves to the SGST and CGST ledgers. Lines are matched by ledger or
        /// tax name, so two fee types mapped to one ledger add into the same line.
        /// </summary>
        private void PopulatePurchaseEntityData(List<JioFeesMapping> jioFeesMappings, PurchaseEntity purchaseEntity, DataRow row, bool isIntegratedTransactions, string feesColumnName, string feesTaxColumnName, string ledgerName, string igstLedgerName, string sgstLedgerName, string cgstLedgerName)
        {
            try
            {
                decimal fee = 0;
                // A failed parse, such as a blank or text cell, leaves fee at 0, so this fee type
                // is skipped for the row. Parsing uses the current culture. A column name that is
                // not in the table throws, and the error reaches the message in btnLoad_Click.
                decimal.TryParse(row[feesColumnName].ToString(), out fee);
                // The sign is flipped, so a statement value of -118.50 becomes an amount of
                // 118.50, and a positive statement value becomes negative.
                fee = decimal.MinusOne * fee;
                // The GST column is read only inside this block, so GST is not recorded for a row
                // whose fee is zero.
                if (fee != 0)
                {
                    // The mapping list holds the names saved from the combos, and the fee ledger
                    // is found by its key, such as Fixed_Fee_Ledger_Name.
                    JioFeesMapping feeLedgerNameMapping = jioFeesMappings.FirstOrDefault(jfm => ledgerName.Equals(jfm.JioFeesLedgerName));
                    string feeLedgerValue = feeLedgerNameMapping.JioFeesLedgerValue;
                    PurchaseLedgerEntity purchaseFeeLedger = null;
                    if (!string.IsNullOrWhiteSpace(feeLedgerValue))
                    {

                        // An existing line with the same ledger name is reused, compared with
                        // case-sensitive Equals. For example, statement values of -20 for the
                        // fixed fee and -10 for the collection fee, both mapped to one ledger, end
                        // up as a single line of 30.
                        purchaseFeeLedger = purchaseEntity.PurchaseLedgerEntities.FirstOrDefault(ple => feeLedgerValue.Equals(ple.PurchaseLedgerName));

                        if (purchaseFeeLedger == null)
                        {
                            // A new line starts at 0 and receives the fee on the next statement.
                            purchaseFeeLedger = new PurchaseLedgerEntity(feeLedgerValue, 0);
                            purchaseEntity.PurchaseLedgerEntities.Add(purchaseFeeLedger);
                        }
                    }
                    purchaseFeeLedger.Amount += fee;

                    decimal feeTax = 0;
                    decimal.TryParse(row[feesTaxColumnName].ToString(), out feeTax);
                    // The sign is flipped here the same way as for the fee, so a GST value of -18
                    // becomes 18.
                    feeTax = decimal.MinusOne * feeTax;
                    if (feeTax != 0)
                    {
                        // isIntegratedTransactions comes from the saved choice and is the same for
                        // every row of the file, not read from the row.
                        if (isIntegratedTransactions)
                        {
                            // Use IGST
                            JioFeesMapping feeTaxIgstLedgerNameMapping = jioFeesMappings.FirstOrDefault(jfm => igstLedgerName.Equals(jfm.JioFeesLedgerName));
                            string feeIgstLedgerValue = feeTaxIgstLedgerNameMapping.JioFeesLedgerValue;
                            BusinessEntity.QuickBooks.TaxEntity taxFeeIgstLedger = null;
                            if (!string.IsNullOrWhiteSpace(feeIgstLedgerValue))
                            {
                                taxFeeIgstLedger = purchaseEntity.TaxEntities.FirstOrDefault(te => feeIgstLedgerValue.Equals(te.TaxName));
                                if (taxFeeIgstLedger == null)
                                {
                                    taxFeeIgstLedger = new BusinessEntity.QuickBooks.TaxEntity()
                                    {
                                        TaxName = feeIgstLedgerValue
                                    };
                                    purchaseEntity.TaxEntities.Add(taxFeeIgstLedger);
                                }

                            }
                            // IGST takes the whole tax. A statement GST of -18 adds 18 to the
                            // mapped IGST ledger.
                            taxFeeIgstLedger.TaxAmount += feeTax;
                        }
                        else
                        {
                            // Use SGST + CGST
                            JioFeesMapping feeTaxSgstLedgerNameMapping = jioFeesMappings.FirstOrDefault(jfm => sgstLedgerName.Equals(jfm.JioFeesLedgerName));
                            string feeSgstLedgerValue = feeTaxSgstLedgerNameMapping.JioFeesLedgerValue;
                            BusinessEntity.QuickBooks.TaxEntity taxFeeSgstLedger = null;
                            if (!string.IsNullOrWhiteSpace(feeSgstLedgerValue))
                            {
                                taxFeeSgstLedger = purchaseEntity.TaxEntities.FirstOrDefault(te => feeSgstLedgerValue.Equals(te.TaxName));
                                if (taxFeeSgstLedger == null)
                                {
                                    taxFeeSgstLedger = new BusinessEntity.QuickBooks.TaxEntity()
                                    {
                                        TaxName = feeSgstLedgerValue
                                    };
                                    purchaseEntity.TaxEntities.Add(taxFeeSgstLedger);
                                }
                            }
                            // SGST and CGST each take half. A statement GST of -18 adds 9 to each,
                            // and -0.05 adds 0.025 to each, because decimal division keeps the
                            // extra digit.
                            taxFeeSgstLedger.TaxAmount += feeTax / 2;

                            // When SGST and CGST map to the same tax ledger, this lookup finds the
                            // line created just above, so both halves land on it.
                            JioFeesMapping feeTaxCgstLedgerNameMapping = jioFeesMappings.FirstOrDefault(jfm => cgstLedgerName.Equals(jfm.JioFeesLedgerName));
                            string feeCgstLedgerValue = feeTaxCgstLedgerNameMapping.JioFeesLedgerValue;
                            BusinessEntity.QuickBooks.TaxEntity taxFeeCgstLedger = null;
                            if (!string.IsNullOrWhiteSpace(feeCgstLedgerValue))
                            {
                                taxFeeCgstLedger = purchaseEntity.TaxEntities.FirstOrDefault(te => feeCgstLedgerValue.Equals(te.TaxName));
                                if (taxFeeCgstLedger == null)
                                {
                                    taxFeeCgstLedger = new BusinessEntity.QuickBooks.TaxEntity()
                                    {
                                        TaxName = feeCgstLedgerValue
                                    };
                                    purchaseEntity.TaxEntities.Add(taxFeeCgstLedger);
                                }
                            }
                            taxFeeCgstLedger.TaxAmount += feeTax / 2;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while populating purchase entity data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Turns each row of the statement table into one PurchaseEntity, with no grouping across
        /// rows, so two rows with the same invoice number produce two entities. If the mappings
        /// have no Is_Integrated_Tax entry, the returned list is empty; GetJioFeesMappings always
        /// adds one.
        /// </summary>
        private List<PurchaseEntity> GeneratePurchaseEntities(DataTable jioFeesDataTable, List<JioFeesMapping> jioFeesMappings)
        {
            try
            {
                List<PurchaseEntity> purchaseEntities = new List<PurchaseEntity>();
                // The integrated-tax flag is looked up once for the whole table.
                JioFeesMapping igstFeeNameMapping = jioFeesMappings.FirstOrDefault(jfm => "Is_Integrated_Tax".Equals(jfm.JioFeesLedgerName));
                if (igstFeeNameMapping != null)
                {
                    // The flag is read from the mapping rather than from the radio button. When
                    // called from btnLoad_Click, both come from the same choice.
                    bool isIntegratedTransactions = "Yes".Equals(igstFeeNameMapping.JioFeesLedgerValue);
                    foreach (DataRow row in jioFeesDataTable.Rows)
                    {
                        PurchaseEntity purchaseEntity = new PurchaseEntity();
                        // Each row must have the columns Invoice Created At, Service Invoice
                        // Number, Shipment Number and Payment Mode. Convert.ToDateTime parses a
                        // string cell with the current culture.
                        purchaseEntity.InvoiceDate = System.Convert.ToDateTime(row["Invoice Created At"]);
                        purchaseEntity.InvoiceNumber = row["Service Invoice Number"].ToString();
                        // The narration is the shipment number, a space, and then the payment
                        // mode.
                        purchaseEntity.Narration = row["Shipment Number"].ToString() + " " + row["Payment Mode"].ToString();

                        // seller commission fee
                        PopulatePurchaseEntityData(jioFeesMappings, purchaseEntity, row, isIntegratedTransactions, "Seller commission", "seller_commission GST", "Seller_Commission_Fee_Ledger_Name", "Seller_Commission_Fee_IGST", "Seller_Commission_Fee_SGST", "Seller_Commission_Fee_CGST");

                        // fixed fee
                        PopulatePurchaseEntityData(jioFeesMappings, purchaseEntity, row, isIntegratedTransactions, "Fixed fee", "Fixed fee GST", "Fixed_Fee_Ledger_Name", "Fixed_Fee_IGST", "Fixed_Fee_SGST", "Fixed_Fee_CGST");

                        // collection fee
                        PopulatePurchaseEntityData(jioFeesMappings, purchaseEntity, row, isIntegratedTransactions, "Collection fee", "Collection fee GST", "Collection_Fee_Ledger_Name", "Collection_Fee_IGST", "Collection_Fee_SGST", "Collection_Fee_CGST");

                        // shipping fee
                        PopulatePurchaseEntityData(jioFeesMappings, purchaseEntity, row, isIntegratedTransactions, "Shipping fee", "Shipping fee GST", "Shipping_Fee_Ledger_Name", "Shipping_Fee_IGST", "Shipping_Fee_SGST", "Shipping_Fee_CGST");

                        // cancellation fee
                        PopulatePurchaseEntityData(jioFeesMappings, purchaseEntity, row, isIntegratedTransactions, "Cancellation charges", "Cancellation charges GST", "Cancellation_Fee_Ledger_Name", "Cancellation_Fee_IGST", "Cancellation_Fee_SGST", "Cancellation_Fee_CGST");

                        // shipping penalty fee
                        PopulatePurchaseEntityData(jioFeesMappings, purchaseEntity, row, isIntegratedTransactions, "Shipping penalty", "Shipping penalty GST", "Shipping_Penalty_Fee_Ledger_Name", "Shipping_Penalty_Fee_IGST", "Shipping_Penalty_Fee_SGST", "Shipping_Penalty_Fee_CGST");

                        // pick and pack fee
                        PopulatePurchaseEntityData(jioFeesMappings, purchaseEntity, row, isIntegratedTransactions, "Pick And Pack Fee", "Pick And Pack Fee GST", "Pick_Pack_Fee_Ledger_Name", "Pick_Pack_Fee_IGST", "Pick_Pack_Fee_SGST", "Pick_Pack_Fee_CGST");

                        // reverse shipping fee
                        PopulatePurchaseEntityData(jioFeesMappings, purchaseEntity, row, isIntegratedTransactions, "Reverse shipping fee", "Reverse shipping fee GST", "Reverse_Shipping_Fee_Ledger_Name", "Reverse_Shipping_Fee_IGST", "Reverse_Shipping_Fee_SGST", "Reverse_Shipping_Fee_CGST");
                        // The invoice total the purchase sheet checks its lines against: the fees and their GST.
                        purchaseEntity.TotalAmount = purchaseEntity.PurchaseLedgerEntities.Sum(l => l.Amount) + purchaseEntity.TaxEntities.Sum(t => t.TaxAmount);

                        // Entities are added in the statement's row order.
                        purchaseEntities.Add(purchaseEntity);
                    }
                }
                return purchaseEntities;
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while generating purchase entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Delegates to the injected UiHelper. When this returns false, the Load button stops
        /// before any validation or saving.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Runs the whole import in order: company check, non-blank file path, VerifyLedgers,
        /// collecting the mappings, saving them, reading the file, building the entities, and then
        /// opening PurchaseForm and closing this form. Saving comes before reading, so the chosen
        /// ledgers are stored even if the file cannot be read. Any exception on the way ends up in
        /// this catch, which shows the detailed message and leaves the form open.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // Only blankness is checked here; otherwise the path is passed as typed to
                // ReadJioFeesFile.
                if (string.IsNullOrWhiteSpace(this.txtJioFeesFile.Text))
                {
                    this.ShowErrorMessage("Kindly enter a valid Jio Fees file.", true);
                    return;
                }
                if (!this.VerifyLedgers())
                {
                    this._logger.Info("Verification for Ledgers failed. Skip further processing.");
                    return;
                }

                // The mappings are built from each combo's current SelectedValue, while
                // VerifyLedgers checked Text.
                List<JioFeesMapping> jioFeesMappings = GetJioFeesMappings();

                // SaveJioFeesSettings logs and shows its own errors without rethrowing, so a
                // failed save does not stop the import.
                SaveJioFeesSettings(jioFeesMappings);

                DataTable dtJioFees = ReadJioFeesFile();

                List<PurchaseEntity> purchaseEntities = GeneratePurchaseEntities(dtJioFees, jioFeesMappings);

                // PurchaseForm receives the same collaborators and the built entities. It is shown
                // without waiting, and this form then closes.
                PurchaseForm purchaseForm = new PurchaseForm(this.FileUtility, this.UiHelper, this.EntityMetadata, purchaseEntities);
                purchaseForm.Show();
                this.Close();
            }
            catch (System.Exception ex)
            {

                string exception = "Exception while handling Load button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exception);
                this.ShowErrorMessage(exception, true);
            }
        }

        /// <summary>
        /// Captures the form's state as 33 key and value pairs: the integrated-tax flag as Yes or
        /// No, then the fee, SGST, CGST and IGST ledger for each of the eight fee rows. The keys
        /// must match the switch in PopulateJioFeesLedgers and the names passed by
        /// GeneratePurchaseEntities. A combo with no selected item gives a null value.
        /// </summary>
        private List<JioFeesMapping> GetJioFeesMappings()
        {
            try
            {

                List<JioFeesMapping> jioFeesMappings = new List<JioFeesMapping>() {
             new JioFeesMapping("Is_Integrated_Tax", this.rbYesIntegratedTax.Checked ? "Yes" : "No"),
             new JioFeesMapping("Seller_Commission_Fee_Ledger_Name", this.cbSellerCommission.SelectedValue?.ToString()),
             new JioFeesMapping("Seller_Commission_Fee_SGST", this.cbSellerCommissionSGST.SelectedValue?.ToString()),
             new JioFeesMapping("Seller_Commission_Fee_CGST", this.cbSellerCommissionCGST.SelectedValue?.ToString()),
             new JioFeesMapping("Seller_Commission_Fee_IGST", this.cbSellerCommissionIGST.SelectedValue?.ToString()),
             new JioFeesMapping("Fixed_Fee_Ledger_Name", this.cbFixedFee.SelectedValue?.ToString()),
             new JioFeesMapping("Fixed_Fee_SGST", this.cbFixedFeeSGST.SelectedValue?.ToString()),
             new JioFeesMapping("Fixed_Fee_CGST", this.cbFixedFeeCGST.SelectedValue?.ToString()),
             new JioFeesMapping("Fixed_Fee_IGST", this.cbFixedFeeIGST.SelectedValue?.ToString()),
             new JioFeesMapping("Collection_Fee_Ledger_Name", this.cbCollectionFee.SelectedValue?.ToString()),
             new JioFeesMapping("Collection_Fee_SGST", this.cbCollectionFeeSGST.SelectedValue?.ToString()),
             new JioFeesMapping("Collection_Fee_CGST", this.cbCollectionFeeCGST.SelectedValue?.ToString()),
             new JioFeesMapping("Collection_Fee_IGST", this.cbCollectionFeeIGST.SelectedValue?.ToString()),
             new JioFeesMapping("Shipping_Fee_Ledger_Name", this.cbShippingFee.SelectedValue?.ToString()),
             new JioFeesMapping("Shipping_Fee_SGST", this.cbShippingFeeSGST.SelectedValue?.ToString()),
             new JioFeesMapping("Shipping_Fee_CGST", this.cbShippingFeeCGST.SelectedValue?.ToString()),
             new JioFeesMapping("Shipping_Fee_IGST", this.cbShippingFeeIGST.SelectedValue?.ToString()),
             new JioFeesMapping("Cancellation_Fee_Ledger_Name", this.cbCancellationFee.SelectedValue?.ToString()),
             new JioFeesMapping("Cancellation_Fee_SGST", this.cbCancellationFeeSGST.SelectedValue?.ToString()),
             new JioFeesMapping("Cancellation_Fee_CGST", this.cbCancellationFeeCGST.SelectedValue?.ToString()),
             new JioFeesMapping("Cancellation_Fee_IGST", this.cbCancellationFeeIGST.SelectedValue?.ToString()),
             new JioFeesMapping("Shipping_Penalty_Fee_Ledger_Name", this.cbShippingPenalty.SelectedValue?.ToString()),
             new JioFeesMapping("Shipping_Penalty_Fee_SGST", this.cbShippingPenaltySGST.SelectedValue?.ToString()),
             new JioFeesMapping("Shipping_Penalty_Fee_CGST", this.cbShippingPenaltyCGST.SelectedValue?.ToString()),
             new JioFeesMapping("Shipping_Penalty_Fee_IGST", this.cbShippingPenaltyIGST.SelectedValue?.ToString()),
             new JioFeesMapping("Pick_Pack_Fee_Ledger_Name", this.cbPickAndPackFee.SelectedValue?.ToString()),
             new JioFeesMapping("Pick_Pack_Fee_SGST", this.cbPickAndPackFeeSGST.SelectedValue?.ToString()),
             new JioFeesMapping("Pick_Pack_Fee_CGST", this.cbPickAndPackFeeCGST.SelectedValue?.ToString()),
             new JioFeesMapping("Pick_Pack_Fee_IGST", this.cbPickAndPackFeeIGST.SelectedValue?.ToString()),
             new JioFeesMapping("Reverse_Shipping_Fee_Ledger_Name", this.cbReverseShippingFee.SelectedValue?.ToString()),
             new JioFeesMapping("Reverse_Shipping_Fee_SGST", this.cbReverseShippingFeeSGST.SelectedValue?.ToString()),
             new JioFeesMapping("Reverse_Shipping_Fee_CGST", this.cbReverseShippingFeeCGST.SelectedValue?.ToString()),
             new JioFeesMapping("Reverse_Shipping_Fee_IGST", this.cbReverseShippingFeeIGST.SelectedValue?.ToString())
            };
                return jioFeesMappings;
            }
            catch (System.Exception ex)
            {
                this._logger.Error("Exception while getting Jio Fees Mappings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces the stored mappings for CompanyId by deleting all of them and then adding the
        /// new list, stamped with the user name from Environment.UserName. Errors are logged and
        /// shown with their detail but are not rethrown.
        /// </summary>
        private void SaveJioFeesSettings(List<JioFeesMapping> jioFeesMappings)
        {
            try
            {
                IUIHelper uIHelper = new UIHelper();
                uIHelper.DeleteJioFeesLedgerMapper(this.CompanyId);
                uIHelper.AddJioFeesLedgerMapper(this.CompanyId, jioFeesMappings, System.Environment.UserName);
            }
            catch (System.Exception ex)
            {

                string exception = "Exception while handling Load button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exception);
                this.ShowErrorMessage(exception, true);
            }
        }

        /// <summary>
        /// FilterIndex is 1-based, so 2 preselects the Excel filter, and its *.xls* pattern matches
        /// both .xls and .xlsx. DefaultExt adds .csv to a name typed without an extension. Only an
        /// OK result writes the chosen path into the text box; Cancel leaves it unchanged.
        /// </summary>
        private void btnSelectJioFeesFile_Click(object sender, EventArgs e)
        {
            try
            {
                // CheckFileExists and CheckPathExists make the dialog reject a path that does not
                // exist; a path typed straight into txtJioFeesFile gets no such check.
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Title = "Browse Jio Fees File",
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
                    this.txtJioFeesFile.Text = openFileDialog.FileName;
                }
            }
            catch (System.Exception ex)
            {
                string exception = "Exception while selecting jio fees file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(exception);
                this.ShowErrorMessage(exception);
            }

        }

    }
}
