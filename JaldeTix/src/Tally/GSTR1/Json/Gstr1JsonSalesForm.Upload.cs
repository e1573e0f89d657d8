/*
 * Turns verified spreadsheet rows into Tally XML sales vouchers and runs the verification pass
 * that loads and checks the sheet first. PopulateResultDataTableAndValidateData saves the grid to
 * a timestamped CSV and rebuilds the preprocessors. It then reads the file into ResultDataTable
 * and validates it, offering to create any missing ledgers. Upload handles one row:
 * GetSalesRequest fills an embedded template from the row, the matching party ledger and the
 * company master, and uiHelper sends the result. Ledger lists are cached in ledgersMap;
 * PopulateRequiredLedgers fills only absent keys, and ClearRequiredLedgers drops them so the next
 * populate fetches them again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JaldeTix.Helper.Interface;
using log4net;
using log4net.Core;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Data;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;

namespace JaldeTix.Tally.GSTR1.Json
{
    public partial class Gstr1JsonSalesForm : Form
    {
        /// <summary>
        /// Builds one sales voucher request from a row. It fills the main template's placeholders,
        /// then appends a copy of the dynamic ledger fragment for each non-zero amount column. It
        /// throws for an unknown customer, and any exception is logged and rethrown so Upload can
        /// record it on the row.
        /// </summary>
        private string GetSalesRequest(System.Data.DataRow row)
        {
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                // Both templates are embedded resources looked up by full name; if a name does not
                // match, GetManifestResourceStream returns null and the StreamReader constructor
                // throws.
                StreamReader requestStream = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.Sales.xml"));
                StreamReader requestLedgersStream = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicSales.xml"));

                string requestString = string.Empty;
                string requestLedgersString = string.Empty;

                using (requestStream)
                    requestString = requestStream.ReadToEnd();

                // A blank invoice number means the voucher carries no bill reference, so the first
                // bill-allocation block is cut out, opening tag through closing tag. If either tag
                // is missing, the template is left unchanged.
                if (string.IsNullOrWhiteSpace(row["Invoice_Number"].ToString()))
                {
                    //Remove Bill Allocations list while posting the sales without reference (Bill to Bill)
                    var index = requestString.IndexOf("<BILLALLOCATIONS.LIST>");
                    var lastIndex = requestString.IndexOf("</BILLALLOCATIONS.LIST>");
                    if (index != -1 && lastIndex != -1)
                    {
                        var first = requestString.Substring(0, index);
                        // Adding the closing tag's length skips past that tag, so the tag itself
                        // is removed along with the block.
                        var last = requestString.Substring(lastIndex + "</BILLALLOCATIONS.LIST>".Length);
                        requestString = first + Environment.NewLine + last;
                    }
                }

                using (requestLedgersStream)
                    requestLedgersString = requestLedgersStream.ReadToEnd();

                List<string> dynamicSalesLedgerColumnList = new List<string>();

                int narrationIndex = row.Table.Columns["Narration"].Ordinal;

                // Ledger amount columns are those between Narration and Total, the ones verify
                // adds up: sales, expense, tax, then the round-off column, as many as the sheet
                // holds. For example, with Narration at ordinal 10 and Total at 16, ordinals 11 to
                // 15 are read.
                for (int i = narrationIndex + 1; i < row.Table.Columns["Total"].Ordinal; i++)
                {
                    dynamicSalesLedgerColumnList.Add(row.Table.Columns[i].ColumnName);
                }

                // The total is rounded to two places away from zero and then negated for the party
                // line. For example, 1180.005 becomes 1180.01 and is written as -1180.01, while
                // the ledger amounts below keep the sign they have in the sheet.
                decimal total = Convert.ToDecimal(row["Total"]);
                total = Math.Round(total, 2, MidpointRounding.AwayFromZero);
                total = total * -1;

                string companyName = row["CompanyName"].ToString();
                requestString = requestString.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                // Invoice_Date must convert to a DateTime; it is written as a four-digit year,
                // then a two-digit month and day, with no separators.
                requestString = requestString.Replace("@InvoiceDate", Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyyMMdd"));
                requestString = requestString.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(row["Invoice_Number"].ToString()));
                requestString = requestString.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(row["Customer_Name"].ToString()));
                requestString = requestString.Replace("@CustomerCreditAmount", total.ToString());
                requestString = requestString.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                requestString = requestString.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));
                
                string partyName = row["Customer_Name"].ToString();
                // The customer name is matched case-insensitively against the cached party
                // ledgers; no match throws, and Upload marks the row Failed.
                var partyLedger = GetSalesLedgerByName(partyName);

                if (partyLedger == null)
                {
                    throw new Exception("Invalid Customer Name.");
                }

                // Joins the non-null address parts, escaping each one and putting a comma before
                // every part after the first. An empty-string part still adds a bare comma, and
                // TrimEnd drops any commas left at the end: parts "A", "B", "" and two nulls give
                // "A,B," and then "A,B".
                StringBuilder address = new StringBuilder();
                address.Append(partyLedger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address1) : string.Empty);
                address.Append(partyLedger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address2) : string.Empty);
                address.Append(partyLedger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address3) : string.Empty);
                address.Append(partyLedger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address4) : string.Empty);
                address.Append(partyLedger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address5) : string.Empty);
                string customerAddress = address.ToString().TrimEnd(',');
                // These three stay empty, so the numbered customer address placeholders are
                // cleared and the whole address goes into @CustomerAddress.
                string address1 = string.Empty;
                string address2 = string.Empty;
                string address3 = string.Empty;
                string state = partyLedger.State;
                string partyGstin = partyLedger.PartyGSTIN;
                string customerPlaceOfSupply = row["Place_of_Supply"].ToString();

                // A blank Place_of_Supply in the sheet falls back to the state stored on the party
                // ledger.
                if (string.IsNullOrWhiteSpace(customerPlaceOfSupply))
                {
                    customerPlaceOfSupply = state;
                }

                // A GSTIN given in the sheet takes precedence over the one stored on the party
                // ledger.
                string gstin = row["Customer_GSTIN"].ToString();
                if (!string.IsNullOrWhiteSpace(gstin))
                {
                    partyGstin = gstin;
                }

                // The numbered placeholders must be replaced before @CustomerAddress, because
                // replacing that shorter token first would also hit their prefix and leave a stray
                // digit behind. customerAddress is not escaped again because each of its parts was
                // escaped when it was joined.
                requestString = requestString.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(address1));
                requestString = requestString.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(address2));
                requestString = requestString.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(address3));
                requestString = requestString.Replace("@CustomerAddress", customerAddress);
                requestString = requestString.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(state));
                requestString = requestString.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(partyGstin));
                requestString = requestString.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(customerPlaceOfSupply));

                var company = GetCompanyMaster(companyName);

                // The same order rule applies: @BuyerAddress1 to @BuyerAddress4 are cleared before
                // @BuyerAddress receives the company address.
                requestString = requestString.Replace("@BuyerAddress1", string.Empty);
                requestString = requestString.Replace("@BuyerAddress2", string.Empty);
                requestString = requestString.Replace("@BuyerAddress3", string.Empty);
                requestString = requestString.Replace("@BuyerAddress4", string.Empty);
                requestString = requestString.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(company.Address));

                // A company state containing "Not Applicable" is blanked on the company object, so
                // both BuyerState and CompanyState come out empty.
                if (!string.IsNullOrWhiteSpace(company.StateName) && company.StateName.Contains("Not Applicable"))
                {
                    company.StateName = string.Empty;
                }

                requestString = requestString.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(company.StateName));
                requestString = requestString.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(partyLedger.EmailAddress));
                requestString = requestString.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(company.GSTRegistrationNumber));
                requestString = requestString.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(company.StateName));

                //Ledgers
                foreach (string p in dynamicSalesLedgerColumnList)
                {
                    if (!string.IsNullOrWhiteSpace(row[p].ToString()))
                    {
                        if (decimal.TryParse(row[p].ToString(), out decimal val))
                        {
                            decimal nDecimal = decimal.Zero;
                            if (nDecimal.Equals(val))
                            {
                                continue;
                            }
                        }

                        // The fragment goes in after the last closing ledger-entry tag, so entries
                        // follow the column order. Each Replace then fills only the copy just
                        // inserted, because the placeholders of earlier copies have already been
                        // replaced.
                        var index = requestString.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        requestString = requestString.Insert(index, requestLedgersString);

                        requestString = requestString.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(p));

                        decimal salesAmount = Convert.ToDecimal(row[p]);
                        // Each ledger amount is rounded to two places away from zero, the same way
                        // as the total, before it is written.
                        salesAmount = Math.Round(salesAmount, 2, MidpointRounding.AwayFromZero);
                        requestString = requestString.Replace("@SaleAmount", salesAmount.ToString());
                    }
                }

                return requestString;
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown; Upload catches it and writes it into the
                // row's status columns.
                string exceptionMessage = "Exception while getting contra data. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
        }

        /// <summary>
        /// Finds the first party ledger whose name matches, ignoring case by lowercasing both
        /// sides, and returns null if none matches. It reads the SalesPartyNameLedgers entry that
        /// PopulateRequiredLedgers fills.
        /// </summary>
        private BusinessEntity.Ledger GetSalesLedgerByName(string name)
        {
            try
            {
                return ledgersMap["SalesPartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while getting sales ledger for name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
        }

        /// <summary>
        /// Posts one row to Tally. Only the transaction type "SALES", in any letter case, is
        /// supported. Any failure, including a blank or unknown type, is not rethrown: it sets
        /// Status to "Failed" and puts the message in StatusComments, so a caller looping over rows
        /// continues with the next one.
        /// </summary>
        private void Upload(System.Data.DataRow row)
        {
            try
            {
                var transactionType = row["TransactionType"].ToString();

                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                string request = string.Empty;

                if (transactionType.ToUpper() == "SALES")
                {
                    request = GetSalesRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // An empty request is not sent.
                if (!string.IsNullOrWhiteSpace(request))
                {
                    uiHelper.SendRequest(row, request);
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while uploading the data into tally. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                row["StatusComments"] = exceptionMessage;
                row["Status"] = "Failed";
                _logger.Error(exceptionMessage);
            }
        }

        /// <summary>
        /// When showDetailException is false, the given message is ignored and a generic
        /// contact-support text is shown instead.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Removes the six cached ledger lists so the next PopulateRequiredLedgers call fetches
        /// them all again; a key that is already absent is simply skipped.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap.Remove("TaxLedger");
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap.Remove("SalesAndExpenseLedger");
                }

                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap.Remove("SalesLedger");
                }

                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap.Remove("SalesPartyNameLedgers");
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap.Remove("ExpenseLedgers");
                }

                if (ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    ledgersMap.Remove("SalesRoundingOffLedgers");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills each of the same six keys only if it is absent, so repeated calls reuse the cached
        /// lists instead of querying again.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                BusinessLayer.ILedgerBL ledgerBL = new BusinessLayer.LedgerBL();

                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    ledgersMap["SalesRoundingOffLedgers"] = ledgerBL.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs a full verification and returns true only when both the schema check and the data
        /// check pass. The input-ledger setters run before SetPreProcessors, because the loader is
        /// built from inputLedgers.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                ResetRowAndColumnValidationIndex();

                SaveTemplateFile();

                // The invalid-ledger lists are emptied first, so the counts shown in the prompt
                // reflect this pass only.
                invalidInputSalesPartyNameLedgers.Clear();
                invalidInputSalesLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();

                SetInputSalesLedgers();
                SetInputTaxLedgers();
                SetInputExpenseLedgers();
                SetInputRoundingOffLedgers();

                string folderPath = Path.Combine(AppDataFolder, "Input");
                // The file name is a timestamp to the second, so two runs within the same second
                // write to the same path.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                folderPath = Path.Combine(folderPath, fileName);

                SaveInputFile(folderPath);

                // FilePath must be set before SetPreProcessors, because the loader and uploader
                // are built from EntityMetadata.
                EntityMetadata.FilePath = folderPath;

                SetPreProcessors();

                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();

                // A schema failure shows its detailed message and returns false before any data is
                // read.
                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out string errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    // Names and invoice numbers are trimmed in the sheet only on the verify path,
                    // where showSuccessPopUp is true.
                    TrimColumnValues("Customer_Name");
                    TrimColumnValues("Invoice_Number");

                    // Save again and rebuild the table from that file, because the loader keeps the
                    // rows it read when the table was first built.
                    SaveInputFile(folderPath);
                    ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }

                this.PreProcessorLoader.ReadData(ResultDataTable, folderPath);

                PopulateSummary();

                this.salesSpreadSheet.ActiveSheet.Comments.Clear();
                this.salesSpreadSheet.ActiveGrid.Invalidate();

                // If any party, sales or expense ledgers are missing, the user is offered to
                // create them. Duplicates are removed from party names only. Missing tax ledgers
                // alone do not trigger the prompt and are not counted in it, but they are added to
                // the creation list when it opens.
                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    if (invalidInputSalesPartyNameLedgers != null && invalidInputSalesPartyNameLedgers.Count() > 0 || (invalidInputSalesLedgers != null && invalidInputSalesLedgers.Count() > 0 || invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0))
                    {
                        invalidInputSalesPartyNameLedgers = invalidInputSalesPartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} customer(s) name, {1} sales ledgers and {2} expense ledgers are not available in Tally. Do you want to create it?", invalidInputSalesPartyNameLedgers.Count, invalidInputSalesLedgers.Count, invalidInputExpenseLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // A new debtor gets its GSTIN from the sheet when its name is in the
                            // map; otherwise the GSTIN is left empty.
                            var customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();

                            var ledgerCreation = invalidInputSalesPartyNameLedgers.Select(l => new BusinessEntity.LedgerCreation
                            {
                                Name = l,
                                Parent = "Sundry Debtors",
                                PartyGSTIN = customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l) ? customerGstInSheetMap[l] : string.Empty
                            }).ToList();
                            // Sales ledgers are created under Sales Accounts, expense ledgers
                            // under Direct Expenses and tax ledgers under Duties & Taxes.
                            ledgerCreation = ledgerCreation.Union(invalidInputSalesLedgers.Select(l => new BusinessEntity.LedgerCreation
                            {
                                Name = l,
                                Parent = "Sales Accounts"
                            })).ToList();
                            ledgerCreation = ledgerCreation.Union(invalidInputExpenseLedgers.Select(l => new BusinessEntity.LedgerCreation
                            {
                                Name = l,
                                Parent = "Direct Expenses"
                            })).ToList();

                            ledgerCreation = ledgerCreation.Union(invalidInputTaxLedgers.Select(l => new BusinessEntity.LedgerCreation
                            {
                                Name = l,
                                Parent = "Duties & Taxes"
                            })).ToList();

                            // The creation form opens modelessly and the method returns false
                            // without an error box. Answering No falls through to the error
                            // message below instead.
                            var createNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgerCreation);
                            createNewLedgerForm.NewLedgerCreated += CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            createNewLedgerForm.Show();

                            return false;
                        }
                    }

                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    // The success message appears only when showSuccessPopUp is true; otherwise
                    // success is reported just by returning true.
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (global::Utility.ExceptionHelper.BlankColumnNameException ex)
            {
                // Blank and duplicate column headers are logged with their own messages and
                // rethrown to the caller.
                string exceptionMessage = "Blank column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException ex)
            {
                string exceptionMessage = "Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Creates new loader, uploader and validator instances on each call, using the current
        /// EntityMetadata and inputLedgers, so it must run after both are set.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                this.PreProcessorLoader = new global::PreProcessorLoader.Gstr1SalesPreProcessorLoader(EntityMetadata, inputLedgers);
                this.PreProcessorUploader = new global::PreProcessorUploader.Gstr1SalesPreProcessorUploader(EntityMetadata);
                this.Validator = new global::PreProcessorUploader.Validator.Gstr1SalesValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
