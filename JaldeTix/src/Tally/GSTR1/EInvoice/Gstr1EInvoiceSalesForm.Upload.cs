/*
 * Builds sales voucher XML for each sheet row from two embedded templates and passes it to
 * uiHelper. It also runs the verify flow, which saves the grid to a CSV, loads and validates it,
 * and offers to create ledgers that are missing. The string-keyed ledgersMap cache is shared by
 * these methods. PopulateRequiredLedgers fills any of its six entries that are absent,
 * ClearRequiredLedgers removes all six, and GetSalesLedgerByName reads the party-name entry, so
 * PopulateRequiredLedgers must run before any upload. Upload does not rethrow: any failure is
 * written into the row's Status and StatusComments columns.
 */
using BusinessEntity;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Util = Utility;

namespace JaldeTix.Tally.GSTR1.EInvoice
{
    public partial class Gstr1EInvoiceSalesForm : Form
    {
        #region private method

        private string GetSalesRequest(DataRow row)
        {
            try
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                // Both names must match embedded resources. For a missing resource
                // GetManifestResourceStream returns null, and the StreamReader constructor then
                // throws.
                StreamReader salesReader = new StreamReader(executingAssembly.GetManifestResourceStream(@"JaldeTix.XmlRequestTemplate.Sales.xml"));
                StreamReader dynamicSalesReader = new StreamReader(executingAssembly.GetManifestResourceStream(@"JaldeTix.XmlRequestTemplate.DynamicSales.xml"));

                string xmlData = string.Empty;
                string dynamicAdditionalSalesData = string.Empty;

                // The using block disposes salesReader through its alias, so the stream is closed
                // once the template text has been read.
                using (StreamReader xmlReader = salesReader)
                {
                    xmlData = salesReader.ReadToEnd();
                }

                // With no invoice number, the whole bill allocation block is cut out of the
                // template, tags included. IndexOf finds only the first block. If either tag is
                // absent, the template is left unchanged.
                if (string.IsNullOrWhiteSpace(row["Invoice_Number"].ToString()))
                {
                    int indexStart = xmlData.IndexOf(@"<BILLALLOCATIONS.LIST>");
                    int indexEnd = xmlData.IndexOf(@"</BILLALLOCATIONS.LIST>");

                    if (indexStart != -1 && indexEnd != -1)
                    {
                        string firstPart = xmlData.Substring(0, indexStart);
                        // Adding the closing tag's length puts the cut after the closing tag, so
                        // the tag itself is dropped along with the block.
                        string secondPart = xmlData.Substring((indexEnd + "</BILLALLOCATIONS.LIST>".Length));

                        xmlData = firstPart + Environment.NewLine + secondPart;
                    }
                }

                using (StreamReader dynamicXmlReader = dynamicSalesReader)
                {
                    dynamicAdditionalSalesData = dynamicSalesReader.ReadToEnd();
                }

                List<string> inputLedgers = new List<string>();
                // Columns["Narration"] returns null when the column is absent, so a table without
                // Narration or Total fails here with a NullReferenceException.
                int inputLedgersStartIndex = row.Table.Columns["Narration"].Ordinal;

                // The ledger columns are those between Narration and Total, the ones verify adds
                // up: the sales, expense and tax columns the sheet holds once unused ones are
                // deleted and mapped ones inserted, then the rounding-off column. For example,
                // with Narration at ordinal 10 and Total at 16, columns 11 to 15 are read.
                for (int index = inputLedgersStartIndex + 1; index < row.Table.Columns["Total"].Ordinal; index++)
                {
                    inputLedgers.Add(row.Table.Columns[index].ColumnName);
                }

                // Total is rounded to two places with midpoint away from zero and then negated.
                // For example, 1180.005 becomes 1180.01 and then -1180.01. Ledger amounts below
                // keep the sign they have in the sheet.
                Decimal customerCreditAmount = Convert.ToDecimal(row["Total"]);
                customerCreditAmount = Decimal.Round(customerCreditAmount, 2, MidpointRounding.AwayFromZero);
                customerCreditAmount *= -1; // revert sign

                string companyName = row["CompanyName"].ToString();
                // Order matters in these replacements: @CustomerAddress and @BuyerAddress are
                // replaced only after their numbered forms. Replacing the shorter name first would
                // also match the front of "@CustomerAddress1" and leave a stray "1" behind.
                xmlData = xmlData.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                // The date is written as eight digits: year, month, day.
                xmlData = xmlData.Replace("@InvoiceDate", Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyyMMdd"));
                xmlData = xmlData.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(row["Invoice_Number"].ToString()));
                xmlData = xmlData.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(row["Customer_Name"].ToString()));
                xmlData = xmlData.Replace("@CustomerCreditAmount", customerCreditAmount.ToString());
                xmlData = xmlData.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                xmlData = xmlData.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));

                string partyName = row["Customer_Name"].ToString();
                // The party ledger must exist in the cached party-name list; the match ignores
                // case.
                Ledger partyLedger = GetSalesLedgerByName(partyName);

                if (partyLedger == null)
                {
                    throw new Exception("Invalid Customer Name.");
                }

                // Non-null address parts are escaped and joined with commas. For example, Address1
                // "A", Address2 "B" and the rest null give "A,B".
                StringBuilder customerAddressStringBuilder = new StringBuilder();
                customerAddressStringBuilder.Append(partyLedger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address1) : string.Empty);
                customerAddressStringBuilder.Append(partyLedger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address2) : string.Empty);
                customerAddressStringBuilder.Append(partyLedger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address3) : string.Empty);
                customerAddressStringBuilder.Append(partyLedger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address4) : string.Empty);
                customerAddressStringBuilder.Append(partyLedger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address5) : string.Empty);
                string customerAddress = customerAddressStringBuilder.ToString().TrimEnd(',');

                // The three numbered customer address placeholders are always filled with empty
                // text; the joined address goes into @CustomerAddress alone.
                string customerAddress1 = string.Empty;
                string customerAddress2 = string.Empty;
                string customerAddress3 = string.Empty;
                string customerState = partyLedger.State;
                string customerGstIn = partyLedger.PartyGSTIN;

                // A blank place of supply in the row falls back to the party ledger's state.
                string placeOfSupply = row["Place_of_Supply"].ToString();

                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = customerState;
                }

                // A GSTIN given in the row overrides the one stored on the party ledger.
                string invoiceCustomerGstIn = row["Customer_GSTIN"].ToString();

                if (!string.IsNullOrWhiteSpace(invoiceCustomerGstIn))
                {
                    customerGstIn = invoiceCustomerGstIn;
                }

                xmlData = xmlData.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(customerAddress1));
                xmlData = xmlData.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(customerAddress2));
                xmlData = xmlData.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(customerAddress3));
                // customerAddress was escaped part by part as it was built, so it is inserted as
                // is; escaping it again would escape it twice.
                xmlData = xmlData.Replace("@CustomerAddress", customerAddress);
                xmlData = xmlData.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(customerState));
                xmlData = xmlData.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(customerGstIn));
                xmlData = xmlData.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));

                // The company master for the row's company supplies the buyer address, the state
                // and the company GSTIN.
                CompanyMaster companyMaster = GetCompanyMaster(companyName);

                xmlData = xmlData.Replace("@BuyerAddress1", string.Empty);
                xmlData = xmlData.Replace("@BuyerAddress2", string.Empty);
                xmlData = xmlData.Replace("@BuyerAddress3", string.Empty);
                xmlData = xmlData.Replace("@BuyerAddress4", string.Empty);
                xmlData = xmlData.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(companyMaster.Address));

                // A state containing "Not Applicable" is set to empty on the returned object, so
                // both @BuyerState and @CompanyState get empty text.
                if (!string.IsNullOrWhiteSpace(companyMaster.StateName) && companyMaster.StateName.Contains("Not Applicable"))
                {
                    companyMaster.StateName = string.Empty;
                }

                xmlData = xmlData.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));
                xmlData = xmlData.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(partyLedger.EmailAddress));
                xmlData = xmlData.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(companyMaster.GSTRegistrationNumber));
                xmlData = xmlData.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                // Blank cells are skipped, and so are cells that parse to zero. Text that does not
                // parse still goes on: Convert.ToDecimal then throws, and the row fails.
                foreach (string ledgerName in inputLedgers)
                {
                    if (!string.IsNullOrWhiteSpace(row[ledgerName].ToString()))
                    {
                        decimal amount = decimal.Zero;

                        bool isParsable = decimal.TryParse(row[ledgerName].ToString(), out amount);

                        if (isParsable)
                        {
                            if (decimal.Zero.Equals(amount))
                            {
                                continue;
                            }
                        }

                        // Each fragment goes after the last closing ledger-entry tag, so entries
                        // follow the column order. Its placeholders are filled at once, which
                        // leaves no earlier fragment holding @SalesLedgerName for the next
                        // Replace. For example, "Sales" 1000, "CGST" 90 and a rounding column of 0
                        // add two fragments.
                        int index = xmlData.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        xmlData = xmlData.Insert(index, dynamicAdditionalSalesData);
                        xmlData = xmlData.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(ledgerName));

                        Decimal saleAmount = Convert.ToDecimal(row[ledgerName]);
                        // Each ledger amount is rounded to two places the same way as Total, with
                        // midpoint away from zero.
                        saleAmount = Decimal.Round(saleAmount, 2, MidpointRounding.AwayFromZero);
                        xmlData = xmlData.Replace("@SaleAmount", saleAmount.ToString());
                    }
                }

                return xmlData;
            }
            catch (Exception exception)
            {
                // The error is logged and rethrown unchanged, so Upload writes it into the row's
                // status.
                string error = "Exception while getting contra data. Exception: " + Util.ExceptionUtility.GetExceptionDetail(exception);

                _logger.Error(error);

                throw;
            }
        }

        /// <summary>
        /// Finds a party ledger by name, comparing in lower case on both sides, and returns null
        /// when none matches. A KeyNotFoundException is thrown if PopulateRequiredLedgers has not
        /// yet filled the party-name entry.
        /// </summary>
        private Ledger GetSalesLedgerByName(string name)
        {
            try
            {
                return ledgersMap["SalesPartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception exception)
            {
                string error = "Exception while getting sales ledger for name. Exception: " + Util.ExceptionUtility.GetExceptionDetail(exception);

                _logger.Error(error);

                throw;
            }
        }

        /// <summary>
        /// Accepts only the "SALES" transaction type, in any letter case. Every exception,
        /// including those from GetSalesRequest and SendRequest, is caught: its detail goes into
        /// StatusComments and Status is set to "Failed", so the caller is never thrown to.
        /// </summary>
        private void Upload(DataRow row)
        {
            try
            {
                string transactionType = row["TransactionType"].ToString();

                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                string finalXmlData = string.Empty;

                if (transactionType.ToUpper() == "SALES")
                {
                    finalXmlData = GetSalesRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // Empty request text is not sent.
                if (!string.IsNullOrWhiteSpace(finalXmlData))
                {
                    // The row goes along with the XML, so uiHelper knows which row the request
                    // belongs to.
                    uiHelper.SendRequest(row, finalXmlData);
                }
            }
            catch (Exception exception)
            {
                string error = "Exception while uploading the data into tally. Exception: " + Util.ExceptionUtility.GetExceptionDetail(exception);
                row["StatusComments"] = error;
                row["Status"] = "Failed";
                _logger.Error(error);
            }
        }

        /// <summary>
        /// Shows the given message only when showDetailException is true. Otherwise the message is
        /// ignored and generic text asking the user to contact support is shown.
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
                _logger.Error("Exception while showing error message dialog. Exception: " + Util.ExceptionUtility.GetExceptionDetail(exception));

                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Removes the same six cache keys that PopulateRequiredLedgers fills, so the next populate
        /// call reloads every list from LedgerBL.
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
            catch (Exception exception)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + Util.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Loads only the keys that are missing, so repeated calls reuse the cached lists. To
        /// refresh them, call ClearRequiredLedgers first.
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
            catch (Exception exception)
            {
                _logger.Error("Exception while populating party names. Exception " + Util.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs verification and returns true only when both the schema check and the data check
        /// pass. The grid is saved to a new CSV in the Input folder, named by timestamp, and
        /// becomes EntityMetadata.FilePath. SetPreProcessors runs next, so the loader is built for
        /// that file. When showSuccessPopUp is true, the run also trims the key columns and shows a
        /// success message.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // reset validation index
                ResetRowAndColumnValidationIndex();

                // save template file
                SaveTemplateFile();

                // The invalid-ledger lists are emptied so that only this run's problems are
                // reported and offered for creation.
                invalidInputSalesPartyNameLedgers.Clear();
                invalidInputSalesLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();

                SetInputSalesLedgers();
                SetInputTaxLedgers();
                SetInputExpenseLedgers();
                SetInputRoundingOffLedgers();

                string directoryPath = Path.Combine(AppDataFolder, @"Input");
                string filename = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                string filePath = Path.Combine(directoryPath, filename);

                SaveInputFile(filePath);

                EntityMetadata.FilePath = filePath;
                SetPreProcessors();
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                string validationMessage;

                // A schema failure shows the loader's message and returns false before any rows
                // are read.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out validationMessage))
                {
                    ShowErrorMessage(validationMessage, showDetailException: true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    TrimColumnValues("Customer_Name");
                    TrimColumnValues("Invoice_Number");

                    // Save again and rebuild the table from that file, because the loader keeps the
                    // rows it read when the table was first built.
                    SaveInputFile(filePath);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }

                // Rows are read from the saved CSV into the table, so the table reflects the sheet
                // as saved.
                PreProcessorLoader.ReadData(ResultDataTable, filePath);

                PopulateSummary();

                // Cell comments from earlier runs are cleared and the grid redrawn before the new
                // data is validated.
                salesSpreadSheet.ActiveSheet.Comments.Clear();
                salesSpreadSheet.ActiveGrid.Invalidate();

                string errorMessage;

                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    // The creation prompt appears only when party, sales or expense ledgers are
                    // missing. If only tax ledgers are missing, the error message is shown
                    // directly, though tax ledgers are included in the list when the prompt does
                    // appear. Only party names are de-duplicated.
                    if ((invalidInputSalesPartyNameLedgers != null && invalidInputSalesPartyNameLedgers.Count() > 0) || (invalidInputSalesLedgers != null && invalidInputSalesLedgers.Count() > 0) || (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0))
                    {
                        invalidInputSalesPartyNameLedgers = invalidInputSalesPartyNameLedgers.Distinct().ToList();

                        if (MessageBox.Show($"{invalidInputSalesPartyNameLedgers.Count} customer(s) name, {invalidInputSalesLedgers.Count} sales ledgers and {invalidInputExpenseLedgers.Count} expense ledgers are not available in Tally. Do you want to create it?", "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            Dictionary<string, string> customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();

                            // Each missing ledger gets a parent group by kind. A party ledger
                            // takes its GSTIN from the sheet map when its name is present there,
                            // and empty text otherwise.
                            List<LedgerCreation> ledgerCreations = invalidInputSalesPartyNameLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Sundry Debtors", PartyGSTIN = customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l) ? customerGstInSheetMap[l] : string.Empty }).ToList();
                            ledgerCreations = ledgerCreations.Union(invalidInputSalesLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Sales Accounts" })).ToList();
                            ledgerCreations = ledgerCreations.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Direct Expenses" })).ToList();
                            ledgerCreations = ledgerCreations.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Duties & Taxes" })).ToList();

                            // The creation form opens modeless and this call returns false at
                            // once. The event handler takes over after the ledgers are created.
                            // Answering No falls through to the error message.
                            CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgerCreations);
                            createNewLedgerForm.NewLedgerCreated += CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            createNewLedgerForm.Show();

                            return false;
                        }
                    }

                    ShowErrorMessage(errorMessage, showDetailException: true);

                    return false;
                }

                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (Util.ExceptionHelper.BlankColumnNameException blankColumnException)
            {
                string error = "Blank column exist in input data table. Exception: " + Util.ExceptionUtility.GetExceptionDetail(blankColumnException);

                _logger.Error(error);

                throw;
            }
            catch (Util.ExceptionHelper.DuplicateColumnException duplicateColumnException)
            {
                string error = "Duplicate column exist in input data table. Exception: " + Util.ExceptionUtility.GetExceptionDetail(duplicateColumnException);

                _logger.Error(error);

                throw;
            }
            catch (Exception exception)
            {
                string error = "Exception while populating the result datatable. Exception: " + Util.ExceptionUtility.GetExceptionDetail(exception);

                _logger.Error(error);

                throw;
            }
        }

        /// <summary>
        /// Builds a new GSTR1 sales loader, uploader and validator on each call. The loader gets
        /// EntityMetadata, with its FilePath already set, and the form's inputLedgers.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                PreProcessorLoader = new global::PreProcessorLoader.Gstr1SalesPreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new global::PreProcessorUploader.Gstr1SalesPreProcessorUploader(EntityMetadata);
                Validator = new global::PreProcessorUploader.Validator.Gstr1SalesValidator();
            }
            catch (Exception exception)
            {
                string error = "Exception while setting pre processors. Exception: " + Util.ExceptionUtility.GetExceptionDetail(exception);

                _logger.Error(error);

                throw;
            }
        }

        #endregion
    }
}
