/*
 * Builds Tally purchase-voucher XML from the rows of a verified purchase sheet, sends it, and runs
 * the verify step that produces those rows. PopulateResultDataTableAndValidateData saves the sheet
 * to a timestamped CSV, creates fresh pre-processors with SetPreProcessors, loads ResultDataTable
 * and validates it; it can offer to create missing ledgers. Upload is called per row, routes
 * PURCHASE rows to GetPurchaseRequest, and records failures on the row itself. Ledger lists are
 * cached in the shared ledgersMap: PopulateRequiredLedgers must run before GetPurchaseLedgerByName
 * is used, and ClearRequiredLedgers forces the next populate to reload them.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using Newtonsoft.Json;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class Gstr2BPurchaseForm : Form
    {
        /// <summary>
        /// Fills the Purchase.xml template's placeholders from one row and the cached ledger and
        /// company data, then appends one DynamicPurchase.xml block for each nonzero ledger column
        /// between Narration and Total; any exception is logged and rethrown to the caller.
        /// </summary>
        private string GetPurchaseRequest(DataRow row)
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                var purchaseRequestResoureName = "JaldeTix.XmlRequestTemplate.Purchase.xml";
                var purchaseLedgerRequestResoureName = "JaldeTix.XmlRequestTemplate.DynamicPurchase.xml";
                StreamReader purchaseReader = new StreamReader(assembly.GetManifestResourceStream(purchaseRequestResoureName));
                StreamReader purchaseLedgerReader = new StreamReader(assembly.GetManifestResourceStream(purchaseLedgerRequestResoureName));
                string purchaseRequest = string.Empty;
                string purchaseLedgerRequest = string.Empty;
                using (purchaseReader)
                {
                    purchaseRequest = purchaseReader.ReadToEnd();
                }
                using (purchaseLedgerReader)
                {
                    purchaseLedgerRequest = purchaseLedgerReader.ReadToEnd();
                }
                // Despite its name, this list holds the ledger columns whose amounts are posted,
                // not columns that are skipped.
                var ledgersToSkipForTally = new List<string>();
                var startIndex = row.Table.Columns["Narration"].Ordinal;

                // The ledger amount columns are those between Narration and Total, the ones
                // verify adds up: the purchase, expense and tax columns, then the round-off
                // column. For example, with Narration at ordinal 10 and Total at 18, columns 11
                // to 17 are read.
                for (int index = startIndex + 1; index < row.Table.Columns["Total"].Ordinal; index++)
                {
                    ledgersToSkipForTally.Add(row.Table.Columns[index].ColumnName);
                }

                var companyName = row["CompanyName"].ToString();
                purchaseRequest = purchaseRequest.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                purchaseRequest = purchaseRequest.Replace("@InvoiceDate", Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyyMMdd"));
                purchaseRequest = purchaseRequest.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(row["Invoice_Number"].ToString()));
                purchaseRequest = purchaseRequest.Replace("@SupplierName", stringUtility.HandleSpecialCharacterForRequest(row["Supplier_Name"].ToString()));

                // A Total that is blank or does not parse leaves totalAmount at zero, because
                // TryParse sets its out value to 0 on failure; a parsed value is rounded half away
                // from zero, so 1234.565 becomes 1234.57.
                decimal totalAmount = 0m;
                if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()))
                {
                    if (decimal.TryParse(row["Total"].ToString(), out totalAmount))
                    {
                        totalAmount = decimal.Round(totalAmount, 2, MidpointRounding.AwayFromZero);
                    }
                }

                purchaseRequest = purchaseRequest.Replace("@SupplierCreditAmount", stringUtility.HandleSpecialCharacterForRequest(totalAmount.ToString()));
                purchaseRequest = purchaseRequest.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                purchaseRequest = purchaseRequest.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));

                #region supplier ledger
                //getting creditor ledger info
                var partyNameLedgerName = row["Supplier_Name"].ToString();
                // The supplier must exist in the cached party ledgers, matched ignoring case;
                // otherwise the row fails with this message, which Upload stores in
                // StatusComments.
                var partyLedger = GetPurchaseLedgerByName(partyNameLedgerName);
                if (partyLedger == null)
                {
                    throw new Exception("Invalid Supplier Name.");
                }

                //populating supplier ledger info
                var addressArray = new StringBuilder();
                // Each part is escaped here, before joining, so addressLine is not escaped again
                // when inserted; with Address1 "A", Address2 null and Address3 "B" the result is
                // "A,B", and TrimEnd removes any trailing comma.
                addressArray.Append(partyLedger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address1) : string.Empty);
                addressArray.Append(partyLedger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address2) : string.Empty);
                addressArray.Append(partyLedger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address3) : string.Empty);
                addressArray.Append(partyLedger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address4) : string.Empty);
                addressArray.Append(partyLedger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address5) : string.Empty);
                var addressLine = addressArray.ToString().TrimEnd(',');
                // This stays empty, so @SupplierAddress1 is always replaced with an empty string.
                var partyAddresLine1 = string.Empty;
                var partyState = partyLedger.State;
                var partyGSTIN = partyLedger.PartyGSTIN;
                // Values from the sheet take priority: a blank Place_of_Supply falls back to the
                // ledger's state, and a non-blank Supplier_GSTIN replaces the ledger's GSTIN.
                var partyPlaceOfSupply = row["Place_of_Supply"].ToString();
                if(string.IsNullOrWhiteSpace(partyPlaceOfSupply))
                {
                    partyPlaceOfSupply = partyState;
                }

                var supplierGstinFromSource = row["Supplier_GSTIN"].ToString();
                if (!string.IsNullOrWhiteSpace(supplierGstinFromSource))
                {
                    partyGSTIN = supplierGstinFromSource;
                }

                // @SupplierAddress1 must be replaced before @SupplierAddress, since the shorter
                // placeholder is a prefix of the longer one and would otherwise leave a stray "1"
                // after the address.
                purchaseRequest = purchaseRequest.Replace("@SupplierAddress1", stringUtility.HandleSpecialCharacterForRequest(partyAddresLine1));
                purchaseRequest = purchaseRequest.Replace("@SupplierAddress", addressLine);
                purchaseRequest = purchaseRequest.Replace("@SupplierState", stringUtility.HandleSpecialCharacterForRequest(partyState));
                purchaseRequest = purchaseRequest.Replace("@SupplierGSTIN", stringUtility.HandleSpecialCharacterForRequest(partyGSTIN));
                purchaseRequest = purchaseRequest.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(partyPlaceOfSupply));
                #endregion

                #region buyer ledger
                // The same ordering rule applies to the buyer: the numbered @BuyerAddress1 to 4
                // placeholders are cleared before @BuyerAddress is filled with the company's
                // address.
                var buyer = GetCompanyMaster(companyName);
                purchaseRequest = purchaseRequest.Replace("@BuyerAddress1", string.Empty);
                purchaseRequest = purchaseRequest.Replace("@BuyerAddress2", string.Empty);
                purchaseRequest = purchaseRequest.Replace("@BuyerAddress3", string.Empty);
                purchaseRequest = purchaseRequest.Replace("@BuyerAddress4", string.Empty);
                purchaseRequest = purchaseRequest.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(buyer.Address));

                // A state containing "Not Applicable" is blanked on the buyer object, and that
                // blank value is used for both @BuyerState and @CompanyState below.
                if (!string.IsNullOrWhiteSpace(buyer.StateName) && buyer.StateName.Contains("Not Applicable"))
                {
                    buyer.StateName = string.Empty;
                }
                purchaseRequest = purchaseRequest.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(buyer.StateName));

                purchaseRequest = purchaseRequest.Replace("@BuyerEmail", stringUtility.HandleSpecialCharacterForRequest(buyer.EMailAddress));
                purchaseRequest = purchaseRequest.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(buyer.GSTRegistrationNumber));
                purchaseRequest = purchaseRequest.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(buyer.StateName));
                #endregion


                #region purchase ledger
                foreach (var ledgerName in ledgersToSkipForTally)
                {
                    #region populating purchase ledger entry xml rows
                    // Blank cells add no entry. A cell that parses to zero is skipped. A cell that
                    // does not parse is not skipped, so Convert.ToDecimal below throws and Upload
                    // marks the row Failed.
                    if (!string.IsNullOrWhiteSpace(row[ledgerName].ToString()))
                    {
                        if (decimal.TryParse(row[ledgerName].ToString(), out decimal value))
                        {
                            if (decimal.Zero.Equals(value))
                            {
                                //skip field if amount is zero
                                continue;
                            }
                        }
                        // Each ledger block goes in right after the last closing
                        // LEDGERENTRIES.LIST tag, so blocks follow column order. Earlier blocks
                        // already had their placeholders replaced, so the two Replace calls below
                        // only affect the block just inserted.
                        var gstFormIndex = purchaseRequest.LastIndexOf("</LEDGERENTRIES.LIST>");
                        gstFormIndex += "</LEDGERENTRIES.LIST>".Length;
                        purchaseRequest = purchaseRequest.Insert(gstFormIndex, purchaseLedgerRequest);

                        purchaseRequest = purchaseRequest.Replace("@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(ledgerName));
                        var amountToBeInsertedInTally = Convert.ToDecimal(row[ledgerName]);
                        amountToBeInsertedInTally = decimal.Round(amountToBeInsertedInTally, 2, MidpointRounding.AwayFromZero);
                        // Ledger lines carry the opposite sign to the supplier credit amount,
                        // which keeps the positive Total; for example, 1000.005 rounds to 1000.01
                        // and is written as -1000.01.
                        amountToBeInsertedInTally = amountToBeInsertedInTally * -1;
                        purchaseRequest = purchaseRequest.Replace("@PurchaseAmount", amountToBeInsertedInTally.ToString());
                    }
                    #endregion
                }

                #endregion

                return purchaseRequest;
            }
            catch (Exception ex)
            {
                var message = "Exception while getting purchase data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Compares both names in lower case and returns null when nothing matches. It reads the
        /// PurchasePartyNameLedgers entry, so PopulateRequiredLedgers must have filled it first.
        /// </summary>
        private Ledger GetPurchaseLedgerByName(string name)
        {
            try
            {
                return ledgersMap["PurchasePartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception ex)
            {
                var message = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Matches the transaction type ignoring case, and only PURCHASE is accepted. Every
        /// exception is caught here and written to the row's Status and StatusComments columns
        /// instead of being rethrown, so a failed row does not stop the rows after it.
        /// </summary>
        private void Upload(DataRow row)
        {
            try
            {
                var tranType = row["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(tranType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                var requestXml = string.Empty;

                switch (tranType.ToUpper())
                {
                    case "PURCHASE":
                        requestXml = GetPurchaseRequest(row);
                        break;
                    default:
                        throw new Exception("Invalid Transaction Type.");
                }
                // The request is sent only when a non-blank XML string was built;
                // uiHelper.SendRequest receives the row as well, together with the XML.
                if (!string.IsNullOrWhiteSpace(requestXml))
                {
                    uiHelper.SendRequest(row, requestXml);
                }
            }
            catch (Exception ex)
            {
                var message = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                row["StatusComments"] = message;
                row["Status"] = "Failed";
                _logger.Error(message);
            }
        }

        /// <summary>
        /// The caller's message is shown only when showDetailException is true; otherwise a generic
        /// contact-support text hides it. Verification failures pass true so the user sees the
        /// details.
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

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Removes the same six cache keys that PopulateRequiredLedgers fills, so that its next
        /// call reloads every list from LedgerBL instead of keeping the cached one.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap.Remove("TaxLedger");
                }
                if (ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap.Remove("PurchaseAndExpenseLedger");
                }
                if (ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap.Remove("PurchaseLedger");
                }
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap.Remove("PurchasePartyNameLedgers");
                }
                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap.Remove("ExpenseLedgers");
                }
                if (ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    ledgersMap.Remove("PurchaseRoundingOffLedgers");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Loads each ledger list only when its key is missing from ledgersMap, so repeated calls
        /// reuse the cached lists; a LedgerBL failure is logged and rethrown.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();

                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }
                if (!ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
                }
                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    ledgersMap["PurchaseRoundingOffLedgers"] = ledgerBL.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Verify pipeline. It returns true only when the loader's input check and the row
        /// validation both pass. It returns false after showing an error, or after opening the
        /// ledger creation form. The showSuccessPopUp flag also enables name trimming and the final
        /// success message.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                ResetRowAndColumnValidationIndex();
                SaveTemplateFile();
                // The invalid-ledger lists are emptied before the Set calls and the validation
                // below run, so the missing-ledger prompt reflects only the current sheet.
                invalidInputPurchasePartyNameLedgers.Clear();
                invalidInputPurchaseLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();
                SetInputPurchaseLedgers();
                SetInputTaxLedgers();
                SetInputExpenseLedgers();
                SetInputRoundingOffLedgers();
                var input = Path.Combine(AppDataFolder, "Input");
                // Each verify writes a new CSV in the Input folder under AppDataFolder, named by
                // the current day, month, year, hour, minute and second, and EntityMetadata then
                // points at that file.
                var inputFile = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                input = Path.Combine(input, inputFile);
                SaveInputFile(input);
                EntityMetadata.FilePath = input;
                // The pre-processors are recreated after FilePath is set, so they are built with
                // metadata that already names the new input file.
                SetPreProcessors();
                ResultDataTable = PreProcessorLoader.CreateTableSchema();
                // On failure the loader's own message is shown in full and the method stops before
                // any rows are read.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out string msg))
                {
                    ShowErrorMessage(msg, true);
                    return false;
                }

                if(showSuccessPopUp)
                {
                    // Surrounding spaces are trimmed from supplier names and invoice numbers so
                    // they match ledger names and each other; this happens only on the user-facing
                    // verify pass.
                    TrimColumnValues("Supplier_Name");
                    TrimColumnValues("Invoice_Number");

                    // Save again and rebuild the table from that file, because the loader keeps the
                    // rows it read when the table was first built.
                    SaveInputFile(input);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }

                // Rows are read only after the schema checks pass. The summary and grid are then
                // refreshed, and old cell comments are cleared so that validation can add new
                // ones.
                PreProcessorLoader.ReadData(ResultDataTable, input);
                PopulateSummary();
                purchaseSpreadSheet.ActiveSheet.Comments.Clear();
                purchaseSpreadSheet.ActiveGrid.Invalidate();
                if (!ValidateInputDataAndSetError(out string errorMessage))
                {
                    // The create-ledger prompt appears only for missing suppliers, purchase
                    // ledgers or expense ledgers. Missing tax ledgers do not trigger it, but they
                    // are added to the creation list when the user accepts.
                    if ((invalidInputPurchasePartyNameLedgers != null && invalidInputPurchasePartyNameLedgers.Count() > 0) ||
                        (invalidInputPurchaseLedgers != null && invalidInputPurchaseLedgers.Count() > 0) ||
                        (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0))
                    {
                        // Only supplier names are made distinct here, because the same supplier
                        // can appear on many invoice rows.
                        invalidInputPurchasePartyNameLedgers = invalidInputPurchasePartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} supplier(s) name, {1} purchase ledgers and {2} expense ledgers are not available in Tally. Do you want to create it?",
                            invalidInputPurchasePartyNameLedgers.Count,
                            invalidInputPurchaseLedgers.Count,
                            invalidInputExpenseLedgers.Count),
                            "Missing Ledger", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            var supplierGstInSheetMap = PopulateSupplierGstInMapFromSheet();

                            // New supplier ledgers go under Sundry Creditors and take the GSTIN
                            // read from the sheet for that name, or an empty string when the sheet
                            // has none. The other lists go under Purchase Accounts, Direct
                            // Expenses and Duties & Taxes.
                            var invalidInputLedgers = invalidInputPurchasePartyNameLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Sundry Creditors", PartyGSTIN = supplierGstInSheetMap != null && supplierGstInSheetMap.ContainsKey(l) ? supplierGstInSheetMap[l] : string.Empty }).ToList();
                            invalidInputLedgers = invalidInputLedgers.Union(invalidInputPurchaseLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Purchase Accounts" })).ToList();
                            invalidInputLedgers = invalidInputLedgers.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Direct Expenses" })).ToList();
                            invalidInputLedgers = invalidInputLedgers.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Duties & Taxes" })).ToList();

                            // The form is shown without blocking and the method returns false, so
                            // verification counts as failed. Any follow-up after ledgers are
                            // created is left to the NewLedgerCreated handler.
                            CreateNewLedgerForm form = new CreateNewLedgerForm(uiHelper, EntityMetadata, invalidInputLedgers);
                            form.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                            form.Show();
                            return false;
                        }
                    }
                    // This point is reached when the user declines creation or when no ledger
                    // names are missing. The validation message is then shown in full.
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (BlankColumnNameException blankColumnEx)
            {
                string message = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(blankColumnEx);
                _logger.Error(message);
                throw;
            }
            catch (DuplicateColumnException duplicateColumnEx)
            {
                string message = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnEx);
                _logger.Error(message);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces all three pre-processors on every call. The loader receives inputLedgers along
        /// with EntityMetadata, so the Set calls that run first in verify must already have
        /// prepared those ledgers.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
               
                PreProcessorLoader = new Gstr2BPurchasePreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new Gstr2BPurchasePreProcessorUploader(EntityMetadata);
                Validator = new Gstr2BPurchaseValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
