/*
 * Drives the sales import. The edited spreadsheet is saved to a timestamped CSV and passed through
 * the pre-processor loader, which builds and checks ResultDataTable, and the rows are then checked
 * against the Tally ledgers, with any missing ledgers offered for creation. A single row is turned
 * into an XML voucher request by filling placeholders in embedded templates, and the request is
 * sent through uiHelper; failures are written onto the row instead of being thrown. The
 * ledger-created handler reloads ledgersMap and rebuilds the dropdown lists in the template. A
 * separate total check compares each row's Total with the sum of its amount columns and flags
 * mismatches with cell comments.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using BusinessLayer.Interface;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Properties;
using PreProcessorLoader.Interface;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Utility;
using global::Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix
{
    public partial class SalesForm : Form
    {
        /// <summary>
        /// Function is used to populate the data into result data table for verify and upload.
        /// </summary>
        /// <returns></returns>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp = false)
        {
            // Returns true only when both the template/schema validation and the row-data
            // validation pass. On false, the user has already been shown either an error or the
            // create-ledger form. With showSuccessPopUp set (the verify path), key text columns
            // are trimmed first and a success message is shown at the end.
            try
            {
                // Clears the row and column error markers left by the previous run, so that
                // validation starts from a clean state.
                ResetRowAndColumnValidationIndex();
                // The template is saved before anything is read, so the file on disk matches what
                // is on screen.
                SaveTemplateFile();
                // clearing all on inputSalesLedgers
                invalidInputSalesPartyNameLedgers.Clear();
                // These lists collect ledger names that ValidateInputDataAndSetError cannot find.
                // Clearing them keeps counts from a previous run out of the missing-ledger prompt
                // below.
                invalidInputSalesLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();
                // The input ledger sets must be filled before SetPreProcessors registers them with
                // the loader; the schema built afterwards depends on them.
                SetInputSalesLedgers();
                SetInputTaxLedgers();
                SetInputExpenseLedgers();
                SetInputRoundingOffLedgers();

                // Each run writes a new CSV under AppDataFolder\Input named from the current time.
                // For example, 14:05:09 on 3 March 2024 gives 03032024_140509.csv. Two runs within
                // the same second share that path.
                string inputDataFolder = Path.Combine(AppDataFolder, "Input");
                string inputDataFilePath = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputDataFilePath = Path.Combine(inputDataFolder, inputDataFilePath);
                // The path is stored on EntityMetadata so later steps, such as the create-ledger
                // form, use the same file.
                SaveInputFile(inputDataFilePath);
                EntityMetadata.FilePath = inputDataFilePath;

                // setting pre-processors - registering the input ledgers
                SetPreProcessors();
                // The schema has to exist before ValidateInput can check the template's columns
                // against it.
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                // validating process for template and data
                if (PreProcessorLoader.ValidateInput(ResultDataTable, out string validationMessage) == false)
                {
                    // A schema failure stops the run before any data is read.
                    ShowErrorMessage(validationMessage);
                    return false;
                }

                // Trimming runs only on the verify path, after schema validation but before
                // ReadData. The sheet is saved again and the table rebuilt from that file, because
                // the loader keeps the rows it read when the table was first built.
                if (showSuccessPopUp)
                {
                    // Leading and trailing spaces are cut from customer names and invoice numbers
                    // here, so that a name matches its ledger and invoice numbers compare as the
                    // sheet intends.
                    TrimColumnValues("Customer_Name");
                    TrimColumnValues("Invoice_Number");
                    // Saved to the same path, so ReadData below reads the trimmed values.
                    SaveInputFile(inputDataFilePath);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }

                // reading data
                PreProcessorLoader.ReadData(ResultDataTable, inputDataFilePath);

                // The summary labels reflect every row read, including rows that fail the
                // validation that follows.
                PopulateSummary();
                // Old cell comments are removed before validation adds fresh ones.
                salesSpreadSheet.ActiveSheet.Comments.Clear();
                salesSpreadSheet.ActiveGrid.Invalidate();

                // validating input data
                if (ValidateInputDataAndSetError(out string validationErrorInputData) == false)
                {
                    // The prompt appears only when at least one party, sales, expense or tax
                    // ledger is missing. Any other validation failure goes straight to the error
                    // message below.
                    if ((invalidInputSalesPartyNameLedgers != null && invalidInputSalesPartyNameLedgers.Count() > 0) ||
                        (invalidInputSalesLedgers != null && invalidInputSalesLedgers.Count() > 0) ||
                        (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0) ||
                        (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0))
                    {
                        // The same customer can appear on many invoices, so party names are made
                        // distinct before being counted and created.
                        invalidInputSalesPartyNameLedgers = invalidInputSalesPartyNameLedgers.Distinct().ToList();
                        // showing the button to create new ledgers
                        var result = MessageBox.Show(string.Format("{0} customer(s) name, {1} sales ledgers, {2} tax ledgers and {3} expense ledgers are not available in Tally. Do you want to create it?",
                            invalidInputSalesPartyNameLedgers.Count, invalidInputSalesLedgers.Count, invalidInputTaxLedgers.Count, invalidInputExpenseLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        // Answering No falls through to the plain validation error. Answering Yes
                        // opens the creation form and returns false without that error.
                        if (result == DialogResult.Yes)
                        {
                            // creating customer ledger & sales ledger see the mapping of customer name and ledger_name
                            Dictionary<string, string> customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();
                            // Each missing customer becomes a ledger under Sundry Debtors. It
                            // takes its GSTIN from the sheet when the customer-to-GSTIN map has an
                            // entry for it, and an empty string otherwise.
                            List<LedgerCreation> ledgers = invalidInputSalesPartyNameLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Sundry Debtors",
                                PartyGSTIN = (customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l)) ? customerGstInSheetMap[l] : string.Empty,
                            }).ToList();

                            // Missing sales, expense and tax ledgers are appended with the parent
                            // groups Sales Accounts, Direct Expenses and Duties & Taxes.
                            ledgers = ledgers.Union(invalidInputSalesLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Sales Accounts",
                            })).ToList();

                            ledgers = ledgers.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Direct Expenses",
                            })).ToList();

                            ledgers = ledgers.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Duties & Taxes",
                            })).ToList();

                            // The form receives uiHelper and EntityMetadata, so it can reach the
                            // same connection and input file.
                            CreateNewLedgerForm objCreateNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgers);
                            // When ledgers are created, the handler reloads ledgersMap and
                            // refreshes the sheet's dropdowns and highlights.
                            objCreateNewLedgerForm.NewLedgerCreated += new EventHandler(CreateSalesPartyNameLedgersForm_NewLedgerCreated);
                            // Show is modeless, so this method returns straight away. Creation
                            // finishes later, through the event.
                            objCreateNewLedgerForm.Show();
                            return false;
                        }
                    }

                    // The second argument differs from the plain schema-error call above; its
                    // effect lies inside ShowErrorMessage.
                    ShowErrorMessage(validationErrorInputData, true);
                    return false;
                }

                // On the upload path (false), success is silent, and the caller acts on the
                // returned true.
                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (BlankColumnNameException ex)
            {
                // Both column-shape exceptions are logged with their own message and rethrown, so
                // the caller decides how to report them.
                string exceptionDetail = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                throw;
            }
            catch (DuplicateColumnException dex)
            {
                string exceptionDetail = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dex);
                _logger.Error(exceptionDetail);
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and rethrown unchanged.
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Function is used to get the company name.
        /// </summary>
        /// <param name="companyName"></param>
        /// <returns></returns>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            // Returns the first company whose name equals companyName exactly, case included, or
            // null when none matches.
            try
            {
                // companyName is the receiver of Equals, so a null name throws here; the catch
                // below logs it and rethrows.
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception ex)
            {
                string exceptionDetail = "Exception while getting company name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                throw;
            }
        }

        /// <summary>
        /// Function is used to get sales ledger by name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private Ledger GetSalesLedgerByName(string name)
        {
            // Matches a customer name against the party ledgers without regard to case. For
            // example, "acme traders" finds a ledger named "ACME Traders". Returns null when there
            // is no match.
            try
            {
                // the name is assumed to be customer name
                return ledgersMap["SalesPartyNameLedgers"].FirstOrDefault(s => name.ToLower().Equals(s.Name.ToLower()));
            }
            catch (Exception ex)
            {
                string exceptionDetail = "Exception while getting Sales ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                throw;
            }
        }

        /// <summary>
        /// Function is used to get the sales transaction request template.
        /// </summary>
        /// <returns></returns>
        private string GetSalesTransactionsRequest()
        {
            try
            {
                // Reads the sales-transaction export template from the resources embedded in this
                // assembly and returns it as one string.
                Assembly asm = Assembly.GetExecutingAssembly();
                StreamReader str = new StreamReader(asm.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.SalesTransactionExport.xml"));
                string XmlREsult = string.Empty;
                using (str)
                {
                    XmlREsult = str.ReadToEnd();
                }

                return XmlREsult;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting sales transaction data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Function is used to get the request string for new sales transaction.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private string GetSalesRequest(System.Data.DataRow row)
        {
            try
            {
                // Builds a sales voucher request for one ResultDataTable row. The fixed Sales.xml
                // template is filled in, and then one copy of DynamicSales.xml is appended for
                // each non-zero ledger amount.
                Assembly asm = Assembly.GetExecutingAssembly();
                StreamReader strSales = new StreamReader(asm.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.Sales.xml"));
                StreamReader strDynamicSales = new StreamReader(asm.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicSales.xml"));
                string salesRequestTemplate = string.Empty;
                string dynamicSalesRequestTemplate = string.Empty;

                using (strSales)
                {
                    salesRequestTemplate = strSales.ReadToEnd();
                }

                // adding this check as we are adding dummy column
                if (string.IsNullOrWhiteSpace(row["Invoice_Number"].ToString()))
                {
                    // A row with no invoice number should carry no bill allocation. The first
                    // BILLALLOCATIONS.LIST block, tags included, is cut out and a newline is left
                    // in its place. If either tag is absent, the template stays unchanged.
                    var startTag = salesRequestTemplate.IndexOf("<BILLALLOCATIONS.LIST>");
                    var endTag = salesRequestTemplate.IndexOf("</BILLALLOCATIONS.LIST>");
                    if (startTag != -1 && endTag != -1)
                    {
                        var start = salesRequestTemplate.Substring(0, startTag);
                        // Skips past the closing tag, so nothing of the block remains. For
                        // "A<BILLALLOCATIONS.LIST>x</BILLALLOCATIONS.LIST>B" the result is "A", a
                        // newline, then "B".
                        var end = salesRequestTemplate.Substring(endTag + ("</BILLALLOCATIONS.LIST>".Length));
                        salesRequestTemplate = start + Environment.NewLine + end;
                    }
                }

                using (strDynamicSales)
                {
                    dynamicSalesRequestTemplate = strDynamicSales.ReadToEnd();
                }

                // reading all dynamic sales ledger name
                List<string> columnNames = new List<string>();
                // Ledger amount columns sit directly after Narration, in the order: sales,
                // expense, tax, then one round-off column.
                int beginIndex = row.Table.Columns["Narration"].Ordinal;
                int totalSalesLedger = PreProcessorLoader.GetInputLedgers()["Sales"].Count();
                int totalExpenseLedger = PreProcessorLoader.GetInputLedgers()["Expenses / Income"].Count();
                int totalTaxLedger = PreProcessorLoader.GetInputLedgers()["Duties and Taxes"].Count();
                // There is always exactly one round-off column, so it is counted as 1 rather than
                // taken from the loader.
                int totalRoundedOffLedger = 1;
                // With Narration at ordinal 5 and 2 sales, 1 expense and 2 tax ledgers, i runs
                // from 6 to 11, which selects six columns.
                for (int i = beginIndex + 1; i <= beginIndex + totalSalesLedger + totalExpenseLedger + totalTaxLedger + totalRoundedOffLedger; i++)
                {
                    columnNames.Add(row.Table.Columns[i].ColumnName);
                }

                // Total is rounded to two places with halves away from zero, then negated. For
                // example, 1234.565 becomes 1234.57 and then -1234.57, the customer's side of the
                // voucher.
                decimal creditAmount = Convert.ToDecimal(row["Total"]);
                creditAmount = decimal.Round(creditAmount, 2, MidpointRounding.AwayFromZero);
                creditAmount = creditAmount * (decimal)-1.0;

                // replacing company name
                string companyName = row["CompanyName"].ToString();
                // Values taken from the row pass through HandleSpecialCharacterForRequest before
                // they go into the XML text.
                salesRequestTemplate = salesRequestTemplate.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));

                // Invoice_Date must convert to a DateTime; it is written in yyyyMMdd form, so 5
                // March 2024 becomes 20240305.
                salesRequestTemplate = salesRequestTemplate.Replace("@InvoiceDate", System.Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyyMMdd"));
                salesRequestTemplate = salesRequestTemplate.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(row["Invoice_Number"].ToString()));
                salesRequestTemplate = salesRequestTemplate.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(row["Customer_Name"].ToString()));
                salesRequestTemplate = salesRequestTemplate.Replace("@CustomerCreditAmount", creditAmount.ToString());
                salesRequestTemplate = salesRequestTemplate.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                salesRequestTemplate = salesRequestTemplate.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));

                // getting client ledger
                string salesPartyLedgerName = row["Customer_Name"].ToString();
                // The customer name has to match an existing party ledger, because the address,
                // state and e-mail come from that ledger.
                Ledger ledger = GetSalesLedgerByName(salesPartyLedgerName);

                // With no ledger the request cannot be filled. The exception is logged by the
                // catch below and reaches Upload, which marks the row Failed.
                if (ledger == null)
                {
                    throw new Exception("Invalid Customer Name.");
                }

                // Each address line is escaped on its own and joined by commas; null lines are
                // skipped. Address1 "12 Road", Address2 null and Address3 "City" give "12
                // Road,City".
                StringBuilder sbCustomeAddress = new StringBuilder();
                sbCustomeAddress.Append(ledger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(ledger.Address1) : string.Empty);
                sbCustomeAddress.Append(ledger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address2) : string.Empty);
                sbCustomeAddress.Append(ledger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address3) : string.Empty);
                sbCustomeAddress.Append(ledger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address4) : string.Empty);
                sbCustomeAddress.Append(ledger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address5) : string.Empty);

                // TrimEnd removes trailing commas only.
                string customerAddress = sbCustomeAddress.ToString().TrimEnd(',');
                string customerAddress1 = string.Empty;
                string customerAddress2 = string.Empty;
                string customerAddress3 = string.Empty;
                string customerState = ledger.State;
                string customerGSTIN = ledger.PartyGSTIN;

                // An empty Place_of_Supply falls back to the state stored on the customer ledger.
                string placeOfSupplyState = row["Place_of_Supply"].ToString();
                if (string.IsNullOrWhiteSpace(placeOfSupplyState))
                {
                    placeOfSupplyState = customerState;
                }

                // A GSTIN typed in the sheet takes priority over the one stored on the ledger.
                string gstInSheet = row["Customer_GSTIN"].ToString();
                if (!string.IsNullOrWhiteSpace(gstInSheet))
                {
                    customerGSTIN = gstInSheet;
                }

                // The numbered placeholders must be replaced before @CustomerAddress. Otherwise
                // @CustomerAddress1 would first become the address followed by the digit 1.
                salesRequestTemplate = salesRequestTemplate.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(customerAddress1));
                salesRequestTemplate = salesRequestTemplate.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(customerAddress2));
                salesRequestTemplate = salesRequestTemplate.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(customerAddress3));
                // customerAddress is not escaped again here, because each part was already escaped
                // when it was appended.
                salesRequestTemplate = salesRequestTemplate.Replace("@CustomerAddress", customerAddress);
                salesRequestTemplate = salesRequestTemplate.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(customerState));
                salesRequestTemplate = salesRequestTemplate.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(customerGSTIN));
                salesRequestTemplate = salesRequestTemplate.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupplyState));

                // getting the company detail
                var company = GetCompanyMaster(companyName);
                // Same ordering rule as the customer address: the numbered @BuyerAddress
                // placeholders are blanked before the plain one is filled from the company record.
                salesRequestTemplate = salesRequestTemplate.Replace("@BuyerAddress1", string.Empty);
                salesRequestTemplate = salesRequestTemplate.Replace("@BuyerAddress2", string.Empty);
                salesRequestTemplate = salesRequestTemplate.Replace("@BuyerAddress3", string.Empty);
                salesRequestTemplate = salesRequestTemplate.Replace("@BuyerAddress4", string.Empty);
                salesRequestTemplate = salesRequestTemplate.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(company.Address));

                // A company state containing "Not Applicable" is blanked on the company object
                // itself, before it fills both @BuyerState and @CompanyState.
                if (!string.IsNullOrWhiteSpace(company.StateName) && company.StateName.Contains("Not Applicable"))
                {
                    company.StateName = string.Empty;
                }
                salesRequestTemplate = salesRequestTemplate.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(company.StateName));
                salesRequestTemplate = salesRequestTemplate.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(ledger.EmailAddress));
                salesRequestTemplate = salesRequestTemplate.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(company.GSTRegistrationNumber));
                salesRequestTemplate = salesRequestTemplate.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(company.StateName));

                // For each ledger column with a value, a copy of the dynamic ledger entry is
                // added. Empty cells and cells that parse to zero, such as "0.00", are skipped.
                foreach (string columnName in columnNames)
                {
                    if (!string.IsNullOrWhiteSpace(row[columnName].ToString()))
                    {
                        // A non-empty value that does not parse is not skipped. It reaches
                        // Convert.ToDecimal below, which throws, so the row fails.
                        if (decimal.TryParse(row[columnName].ToString(), out decimal salesValue))
                        {
                            decimal salesSampleValue = 0.0M;
                            if (salesSampleValue.Equals(salesValue))
                            {
                                continue;
                            }
                        }

                        // Each new entry goes straight after the last </LEDGERENTRIES.LIST>, so
                        // the entries follow the column order.
                        int insertLocation = salesRequestTemplate.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        // Replace works on the whole string, but the placeholders in earlier
                        // entries were already filled. Only the new copy still carries
                        // @SalesLedgerName and @SaleAmount, so the column header becomes that
                        // entry's ledger name.
                        salesRequestTemplate = salesRequestTemplate.Insert(insertLocation, dynamicSalesRequestTemplate);

                        // replacing the ledger name
                        salesRequestTemplate = salesRequestTemplate.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(columnName));

                        // replacing the ledger value
                        decimal saleAmount = Convert.ToDecimal(row[columnName]);
                        // Ledger amounts are rounded to two places, like the credit amount, but
                        // keep their sign as typed.
                        saleAmount = decimal.Round(saleAmount, 2, MidpointRounding.AwayFromZero);
                        salesRequestTemplate = salesRequestTemplate.Replace("@SaleAmount", saleAmount.ToString());
                    }
                }

                return salesRequestTemplate;
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so Upload records the message on the row.
                string exceptionDetail = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionDetail);
                throw;
            }
        }

        /// <summary>
        /// Function is used to upload the data to tally.
        /// </summary>
        /// <param name="row"></param>
        private void Upload(System.Data.DataRow row)
        {
            try
            {
                // Builds and sends the request for one row. Any exception is caught here and
                // written to the row's Status and StatusComments, so one bad row does not stop the
                // others.
                string transactionType = row["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                string request = string.Empty;
                // Only "SALES", in any case, is handled. Any other type fails the row with
                // "Invalid Transaction Type."
                if (transactionType.ToUpper() == "SALES")
                {
                    request = GetSalesRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                if (!string.IsNullOrWhiteSpace(request))
                {
                    // SendRequest receives the row as well as the request.
                    uiHelper.SendRequest(row, request);
                }
            }
            catch (Exception ex)
            {
                // The row is set to Failed, and the full exception detail goes into StatusComments
                // as well as the log.
                string exceptionDetail = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                row["StatusComments"] = exceptionDetail;
                row["Status"] = "Failed";
                _logger.Error(exceptionDetail);
            }
        }

        /// <summary>
        /// Function is used to set customer name dropdown values on the csv.
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            // Adds a dropdown of known customer names to the Customer_Name column of the CSV
            // template on disk, then saves the template. Nothing is done when party ledgers are
            // not loaded.
            try
            {
                // setting customer name from the tally.
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    return;
                }

                // The template file is opened separately through XlsIO and not through the
                // on-screen spreadsheet control. The ExcelEngine is released by the using block.
                using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    Syncfusion.XlsIO.IApplication xlApplication = excelEngine.Excel;
                    xlApplication.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    xlApplication.Workbooks.Add(this.CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorkbook workbook = xlApplication.Workbooks[0];

                    // actualDataStartRow is the first data row. The header row is the row before
                    // it.
                    int dataStartRow = actualDataStartRow;
                    Syncfusion.XlsIO.IWorksheet wsInputData = workbook.Worksheets[0];

                    // The on-screen grid's row count sets the last row that receives the
                    // validation, and a count of 0 means no column is looked for.
                    int rowsCount = salesSpreadSheet.ActiveGrid.RowCount;
                    int colIndex = -1;
                    if (rowsCount > 0)
                    {
                        // not considering first column as it is for counter (starting from 1)
                        int colCount = wsInputData.UsedRange.Columns.Count();
                        // Columns 1 to colCount - 1 of the header row are compared with
                        // Customer_Name, ignoring case, and the first match is used.
                        for (int i = 1; i < colCount; i++)
                        {
                            // data starts from 3rd row
                            if ("Customer_Name".ToUpper().Equals(
                                 wsInputData.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                colIndex = i;
                                break;
                            }
                        }
                    }

                    // if valid column is not found dropdown will not be set for customer name
                    if (colIndex != -1)
                    {
                        // The validation covers the Customer_Name column from the first data row
                        // down to the grid's row count.
                        IDataValidation dataValidation = wsInputData.Range[dataStartRow, colIndex, rowsCount, colIndex].DataValidation;
                        // Names are sorted so the dropdown lists them alphabetically.
                        List<string> customerName = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name).ToList();
                        customerName.Sort();

                        // creating new sheet
                        // recreate it if it already presents.
                        if (workbook.Worksheets.Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }

                        // The list lives on a hidden sheet that is created once and then cleared
                        // on each call, so names from earlier calls, such as ones since renamed,
                        // do not remain.
                        IWorksheet ws = workbook.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        ws.Clear();
                        ws.Visibility = WorksheetVisibility.Hidden;

                        // With no customer names, the sheet stays empty and no list validation is
                        // applied.
                        if (customerName.Count > 0)
                        {
                            var rng = ws.Range;
                            int counter = 0;
                            foreach (string name in customerName)
                            {
                                // Names fill column A from row 1 down, one per row.
                                rng[++counter, 1].Value = name;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            // The dropdown source is the used range of the hidden sheet, which is
                            // exactly the names just written.
                            dataValidation.DataRange = ws.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // With the error box off, a name that is not in the list can still be
                            // typed in.
                            dataValidation.ShowErrorBox = false;
                        }
                    }

                    // Saving back over CsvTemplateFilePath keeps the hidden sheet and validation
                    // for later loads of the template.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Method used to populate the summary for the data.
        ///     row count
        ///     total amount
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                // Does nothing until ResultDataTable has been built.
                if (ResultDataTable != null)
                {
                    // The record count covers every row in the table, whether or not its Total is
                    // usable.
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();

                    decimal totalAmountSummary = 0.0M;
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (System.Data.DataRow row in ResultDataTable.Rows)
                        {
                            // Blank, DBNull and non-numeric totals are left out of the sum. Totals
                            // "100", "", "abc" and "50.5" add up to 150.5 over four records.
                            if (row["Total"] != null
                                && !string.IsNullOrWhiteSpace(row["Total"].ToString())
                                && decimal.TryParse(row["Total"].ToString(), out decimal amount))
                            {
                                totalAmountSummary += amount;
                            }
                        }
                    }

                    // The amount is formatted by GetLocalCurrencyData before it is shown.
                    string totalAmountExpression = stringUtility.GetLocalCurrencyData(totalAmountSummary);
                    lblTotalAmount.Text = "Total Amount: " + totalAmountExpression;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Function is used to handle new ledger created event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateSalesPartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                // reload the ledgers
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    // Each ledger list already present in ledgersMap is fetched again through a
                    // new LedgerBL, so the newly created ledgers are included. Keys that are
                    // absent stay absent.
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                // resetting sales party name dropdown on csv
                SetCustomerNameDropdownValues();
                // The dropdowns are rebuilt after the reload, so they list the new ledgers.
                // Highlighting and ledger validation run last, against the refreshed data.
                SetSalesLedgerNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                HighlightMissingCustomerNames();
                ValidationInputLedgers();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading Sales party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Function is used to validate total check and highlight error if exist.
        /// </summary>
        private void ValidateTotalCheck()
        {
            try
            {
                // Rebuilds ResultDataTable from a fresh CSV, as the verify path does. Then, for
                // each data row, the displayed Total is compared with the sum of the numeric cells
                // between Narration and Total, and each problem gets a cell comment.
                invalidInputSalesPartyNameLedgers.Clear();
                invalidInputSalesLedgers.Clear();
                invalidInputTaxLedgers.Clear();

                // A new timestamped CSV is written, so the check reads exactly what is on screen.
                string inputDataFolder = Path.Combine(AppDataFolder, "Input");
                string inputDataFilePath = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputDataFilePath = Path.Combine(inputDataFolder, inputDataFilePath);
                SaveInputFile(inputDataFilePath);
                EntityMetadata.FilePath = inputDataFilePath;

                // setting pre-processors - registering the input ledgers
                SetPreProcessors();
                // The schema must be built before ValidateInput checks the template against it.
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                // validating process for template and data
                if (PreProcessorLoader.ValidateInput(ResultDataTable, out string validationResult) == false)
                {
                    // A template that fails validation ends the check before any data is read.
                    ShowErrorMessage(validationResult);
                    return;
                }

                // reading data
                PreProcessorLoader.ReadData(ResultDataTable, inputDataFilePath);

                // Comments from earlier runs are cleared, so only this run's findings stay on the
                // sheet.
                PopulateSummary();
                salesSpreadSheet.ActiveSheet.Comments.Clear();
                salesSpreadSheet.ActiveGrid.Invalidate();

                // making all the index -1, so that we dont use it without initializing it.
                totalColumnIndex = -1;
                // These indexes are set by the header scan below, and -1 marks a header that was
                // not found.
                narrationColumnIndex = -1;
                roundOffColumnIndex = -1;

                // iterate over each cell and highlight if invalid
                if (salesSpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    validationResult = "Sales sheet is invalid and has does not have column values.";
                    ShowErrorMessage(validationResult);
                }

                // input sheet structure is  <Month Name><Customer Name><Invoice number><Date><Total><Narration><sales ledgers><expense ledgers><tax ledgers>
                // identifying the start index of data (only considering <total> column, and it should be mandatory)
                int colCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Columns[i] counts from 0, while Range counts columns from 1. So a match at i
                // gives Total column i + 1, and the column just before it, number i, is taken as
                // round-off.
                for (int i = 0; i < colCount; i++)
                {
                    // Headers are read from the row at index 1 of the sheet's row list, the same
                    // row GetTaxColumnsInSheet reads ledger names from.
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                        roundOffColumnIndex = i;
                    }

                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                }

                // Without both Total and Narration the summing range cannot be set, so the check
                // stops with a message.
                if (totalColumnIndex == -1)
                {
                    validationResult = "Total column does not exists.";
                    ShowErrorMessage(validationResult);
                    return;
                }

                if (narrationColumnIndex == -1)
                {
                    validationResult = "Narration column does not exists.";
                    ShowErrorMessage(validationResult);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    validationResult = "RoundOff column does not exists.";
                    ShowErrorMessage(validationResult);
                    return;
                }

                // from the data start row
                int lastRow = salesSpreadSheet.ActiveGrid.RowCount;
                // Rows are checked from the first data row up to the grid's row count.
                for (int rowIndex = actualDataStartRow; rowIndex < lastRow + 1; rowIndex++)
                {
                    // The first row that is blank across all used columns ends the check, and rows
                    // after it are not looked at.
                    if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, colCount].IsBlank)
                    {
                        break;
                    }

                    // reading total
                    string total = salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                    // totalValue stays 0 unless TryParse succeeds, and only the last branch uses
                    // it.
                    decimal totalValue = 0.0M;
                    // A blank or non-numeric Total gets a comment on its cell, and that row is not
                    // summed.
                    if (string.IsNullOrWhiteSpace(total))
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                    }
                    else if (!decimal.TryParse(total, out totalValue))
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                    }
                    else
                    {
                        // checking total with total columns
                        decimal actualTotal = 0.0M;
                        // Columns run from Narration up to, but not including, Total, so the
                        // round-off column is summed too. Text such as the narration fails
                        // TryParse and is skipped. With Narration in column 6 and Total in column
                        // 10, cells "note", 100, 18 and -0.5 sum to 117.5.
                        for (int i = narrationColumnIndex; i < totalColumnIndex; i++)
                        {
                            string value = salesSpreadSheet.ActiveSheet.Range[rowIndex, i].DisplayText;
                            // Cells that are empty or not numbers add nothing, and they get no
                            // comment of their own.
                            if (!string.IsNullOrWhiteSpace(value) && decimal.TryParse(value, out decimal amount))
                            {
                                actualTotal = actualTotal + amount;
                            }
                        }

                        // The decimals must match exactly, with no tolerance, so 117.50 and 117.5
                        // match but 117.49 does not. The comment shows the computed sum.
                        if ((totalValue - actualTotal) != 0)
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total credit amount is: {0}", actualTotal.ToString());
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        }
                    }
                }

                // This success message is shown even when cells were commented, so the comments
                // are the result to look at.
                ShowSuccessMessage("Total check completed successfully.");
            }
            catch (DuplicateColumnException dex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dex));
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating total check. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Function is used to handle the workbook loaded event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void salesSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                // Makes the first worksheet active and sets the sheet's row limit whenever a
                // workbook with at least one sheet is loaded.
                if (salesSpreadSheet.Workbook != null && salesSpreadSheet.Workbook.Worksheets != null
                    && salesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // Other steps, such as ValidateTotalCheck, read ActiveSheet, so the first
                    // worksheet is made active here.
                    salesSpreadSheet.ActiveSheet = salesSpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }

                // Grid setup runs only when at least one grid was loaded.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // Status colours, data types, cell events and number formats are set before
                    // LoadSalesEntities runs.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();

                    // events
                    SetCellEvents();

                    SetNumberFormat();

                    LoadSalesEntities();
                }
            }
            catch (Exception ex)
            {
                // As an event handler, it shows the error to the user and does not rethrow.
                string exceptionError = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionError);
                ShowErrorMessage(exceptionError, false);
            }
        }

        /// <summary>
        /// Function is used to get all the tax columns in the sheet.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                // Maps each tax ledger name to its 1-based sheet column. A column counts as a tax
                // column when its first row reads "Duties and Taxes", and its name comes from the
                // row at index 1. An empty used range gives an empty map.
                var result = new Dictionary<string, int>();
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return result;
                }

                int colCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < colCount; i++)
                {
                    // The first row holds ledger categories, and the row after it holds the ledger
                    // names.
                    if ("Duties and Taxes".Equals(salesSpreadSheet.ActiveSheet.Rows.First().Columns[i].DisplayText))
                    {
                        // Index i counts from 0 and sheet columns count from 1, hence i + 1. Tax
                        // headers at i = 7 and 8 map to columns 8 and 9, and if a name appears
                        // twice, the later column wins.
                        result[salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText] = i + 1;
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while lgetting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
