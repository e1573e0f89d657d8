/*
 * Builds Tally sales-with-inventory vouchers with batch details from rows of the form's
 * spreadsheet, sends them, and prepares the Excel template the user fills in. Upload picks a
 * request builder from the first row's TransactionType. The builder fills three embedded XML
 * templates from the rows, the looked-up customer ledger and the company master, then hands the
 * XML to uiHelper.SendRequest; failures mark every row Failed instead of propagating. On load, the
 * form fills shared caches (ledgersMap, stockItems, units, salesChildVoucherTypes, Godowns) once,
 * rewrites the template at CsvTemplateFilePath with hidden list sheets and dropdown validations,
 * and then opens it in the spreadsheet control. After an upload, ResultDataTable statuses are
 * painted back into the sheet row by row from actualDataStartRow, and the failed rows can be
 * reloaded on their own into a new timestamped workbook.
 */
using BusinessEntity;
using BusinessLayer;
using BusinessLayer.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using System.Reflection;
using System.IO;
using Utility;

namespace JaldeTix
{
    public partial class SalesWithInventoryWithBatchForm : Form
    {
        #region Upload
        /// <summary>
        /// Method to upload data into tally
        /// </summary>
        private void Upload(List<DataRow> rows)
        {
            // Errors thrown below are not rethrown. The catch writes them to every row's Status
            // and StatusComments, so callers learn the outcome only from the rows themselves.
            try
            {
                if (rows == null || rows.Count == 0)
                {
                    throw new Exception("rows are null or there are no row in collection.");
                }
                // All rows passed in form one voucher, so the transaction type, like every header
                // field later on, is read from the first row only.
                string transactionType = rows[0]["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                string request = string.Empty;
                // The comparison is exact and case-sensitive. "Sales With Inventory" would take
                // the else branch and fail the whole batch.
                if(transactionType.Equals("SALES WITH INVENTORY"))
                {
                    request = GetSalesWithInventoryWithBatchRequest(rows);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // A blank request is skipped without sending and without touching the rows'
                // Status, so those rows keep whatever status they already had.
                if (!string.IsNullOrWhiteSpace(request))
                {
                    uiHelper.SendRequest(rows, request);
                }
            }
            catch (Exception exe)
            {
                // Every row gets the same message and a Failed status, so one bad value in any row
                // fails all rows of the voucher.
                string errorMsg = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(exe);
                foreach (DataRow row in rows)
                {
                    row["StatusComments"] = errorMsg;
                    row["Status"] = "Failed";
                }
                _logger.Error(errorMsg);
            }
        }
        #endregion

        #region Populate
        /// <summary>
        /// Method to Populate stock item names
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                // Loaded only while the cache is null or empty. Later calls reuse the list, so
                // picking up new stock items needs stockItems emptied first.
                if (stockItems == null || stockItems.Count == 0)
                {
                    IInventoryBL iInventoryBL = new InventoryBL();
                    stockItems = iInventoryBL.GetAllInventories();
                    foreach (StockItem stockItem in stockItems)
                    {
                        // Only non-blank base units are collected. units is appended to rather
                        // than replaced, and the Distinct below drops repeats while keeping
                        // first-seen order: "Nos","Kg","Nos" becomes "Nos","Kg".
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.BaseUnits))
                        {
                            units.Add(stockItem.BaseUnits);
                        }
                    }
                    units = units.Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating stock names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown so the form load's catch reports it and stops the remaining setup
                // steps.
                throw;
            }
        }

        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                // Same lazy caching as the stock items: the business layer is queried only when
                // the list is null or empty.
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL iVoucherTypeBL = new VoucherTypeBL();
                    salesChildVoucherTypes = iVoucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private Ledger GetSalesLedgerByName(string name)
        {
            try
            {
                // Both sides are lowered, so the match ignores case, and the first match wins.
                // Null is returned when nothing matches, which the request builder turns into
                // "Invalid Customer Name". This relies on the "SalesPartyNameLedgers" entry that
                // SetGstInToCustomerNameMap puts in ledgersMap during form load.
                return ledgersMap["SalesPartyNameLedgers"].FirstOrDefault(s => name.ToLower().Equals(s.Name.ToLower()));
            }
            catch (Exception exe)
            {
                string errorMsg = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(exe);
                _logger.Error(errorMsg);
                throw;
            }
        }
        /// <summary>
        /// Method to Get Sales With Inventory With Batch Request XML
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        private string GetSalesWithInventoryWithBatchRequest(List<DataRow> rows)
        {
            try
            {
                // Three embedded templates are used: the voucher skeleton, a ledger-entry block
                // repeated for each non-zero tax, expense or round-off column, and an inventory
                // block repeated per row. A resource name that does not match exactly makes
                // GetManifestResourceStream return null, and the StreamReader constructor then
                // throws.
                Assembly _assembly = Assembly.GetExecutingAssembly();
                StreamReader _textStreamReader = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.SalesWithInventory.xml"));
                StreamReader _dynamicStreamReader = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicSalesWithInventory.xml"));
                StreamReader dynamicInventoryStreamReader = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicSalesWithInventoryWithBatch_InvList.xml"));

                string request = string.Empty;
                string dynamicString = string.Empty;
                string dynamicInvString = string.Empty;
                using (_textStreamReader)
                {
                    request = _textStreamReader.ReadToEnd();
                }
                using (_dynamicStreamReader)
                {
                    dynamicString = _dynamicStreamReader.ReadToEnd();
                }
                using (dynamicInventoryStreamReader)
                {
                    dynamicInvString = dynamicInventoryStreamReader.ReadToEnd();
                }
                // Sums every row's Total and negates it for @CustomerCreditAmount. For example,
                // totals of 100 and 50.50 give -150.50.
                decimal? totalAmount = 0;
                foreach (DataRow row in rows)
                {
                    totalAmount += Convert.ToDecimal(row["Total"]);
                }

                totalAmount *= -1;

                DataRow row1 = rows[0];
                string companyName = row1["CompanyName"].ToString();
                // Text values pass through HandleSpecialCharacterForRequest before substitution.
                // Numbers and the yyyyMMdd invoice date go in as formatted, without escaping.
                request = request.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                request = request.Replace("@InvoiceDate", Convert.ToDateTime(row1["Invoice_Date"]).ToString("yyyyMMdd"));
                request = request.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(row1["Invoice_Number"].ToString()));
                request = request.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(row1["Customer_Name"].ToString()));
                request = request.Replace("@CustomerCreditAmount", totalAmount.ToString());
                request = request.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row1["Narration"].ToString()));
                request = request.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row1["Voucher_Type"].ToString()));
                //Ledger PlaceHolders for customer name
                string customerName = row1["Customer_Name"].ToString();
                // The customer must exist among the sales party ledgers. Otherwise the exception
                // below ends the build, and Upload marks every row Failed.
                Ledger customerLedger = GetSalesLedgerByName(customerName);

                if (customerLedger == null)
                {
                    throw new Exception("Invalid Customer Name.");
                }

                StringBuilder stringBuilder = new StringBuilder();
                // Joins the non-null address lines with commas. An empty but non-null line still
                // adds a comma, which the TrimEnd removes only at the end. Example: Address1 "A",
                // Address2 null and Address3 "" build "A," and then become "A".
                stringBuilder.Append(customerLedger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address1) : string.Empty);
                stringBuilder.Append(customerLedger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address2) : string.Empty);
                stringBuilder.Append(customerLedger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address3) : string.Empty);
                stringBuilder.Append(customerLedger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address4) : string.Empty);
                stringBuilder.Append(customerLedger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address5) : string.Empty);
                string address = stringBuilder.ToString().TrimEnd(',');
                // These three stay empty, so the numbered customer-address placeholders are
                // replaced with empty text.
                string address1 = string.Empty;
                string address2 = string.Empty;
                string address3 = string.Empty;
                string state = customerLedger.State;

                //Address
                string customerGstIn = customerLedger.PartyGSTIN;
                // A blank Place_of_Supply in the sheet falls back to the state on the customer's
                // ledger.
                string placeOfSupply = row1["Place_of_Supply"].ToString();
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = state;
                }
                //Use the GSTIN from the sales entry if present
                //else use the one from ledger
                string SalesGstIn = row1["Customer_GSTIN"].ToString();
                if (!string.IsNullOrWhiteSpace(SalesGstIn))
                {
                    customerGstIn = SalesGstIn;
                }

                string buyerName = stringUtility.HandleSpecialCharacterForRequest(row1["Buyer_Name"].ToString());
                string buyerAddress1 = stringUtility.HandleSpecialCharacterForRequest(row1["Buyer_Address1"].ToString());
                string buyerAddress2 = stringUtility.HandleSpecialCharacterForRequest(row1["Buyer_Address2"].ToString());

                // The numbered placeholders must be replaced before @CustomerAddress.
                // String.Replace of "@CustomerAddress" would also match the start of
                // "@CustomerAddress1", so a value "X" would leave "X1" behind.
                request = request.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(address1));
                request = request.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(address2));
                request = request.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(address3));
                // address was already escaped piece by piece while it was built, so it goes in
                // unescaped here.
                request = request.Replace("@CustomerAddress", address);
                request = request.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(state));
                request = request.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(customerGstIn));
                request = request.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));
                // The buyer fields were escaped when they were read from the row, so they are
                // substituted directly.
                request = request.Replace("@BuyerName", buyerName);

                //Company Master
                CompanyMaster companyMaster = GetCompanyMaster(companyName);
                // Same ordering rule as the customer address: @BuyerAddress1 to @BuyerAddress4 are
                // replaced before the shorter @BuyerAddress they begin with.
                request = request.Replace("@BuyerAddress1", buyerAddress1);
                request = request.Replace("@BuyerAddress2", buyerAddress2);
                request = request.Replace("@BuyerAddress3", string.Empty);
                request = request.Replace("@BuyerAddress4", string.Empty);
                request = request.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(companyMaster.Address));

                // A state containing "Not Applicable" is blanked on the returned object itself, so
                // both @BuyerState and @CompanyState below get empty text.
                if (!string.IsNullOrWhiteSpace(companyMaster.StateName) && companyMaster.StateName.Contains("Not Applicable"))
                {
                    companyMaster.StateName = string.Empty;
                }
                request = request.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                request = request.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(customerLedger.EmailAddress));
                request = request.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(companyMaster.GSTRegistrationNumber));
                request = request.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                #region  Sales , Tax and Expenses

                List<string> ledgerNameColumns = new List<string>();

                //Extracting the expense, tax and round off ledger columns after the inventory amount column
                int salesAmountIndex = row1.Table.Columns["Inventory_Amount"].Ordinal;
                Dictionary<string, List<string>> inputLedgers = this.PreProcessorLoader.GetInputLedgers();
                int expenseColLength = inputLedgers["ExpenseLedger"].Count();
                int taxColLength = inputLedgers["TaxLedger"].Count();
                int roundOffColLength = inputLedgers["RoundOffLedger"].Count();

                for (int index = salesAmountIndex + 1; index <= salesAmountIndex + expenseColLength + taxColLength + roundOffColLength; index++)
                {
                    ledgerNameColumns.Add(row1.Table.Columns[index].ColumnName);
                }

                // A one-row scratch table of string columns holds a running sum per ledger column.
                // Blank cells are skipped, so a column with no values at all stays blank and
                // yields no ledger entry.
                DataTable sum = new DataTable();

                foreach (string ledgerNameColumn in ledgerNameColumns)
                {
                    sum.Columns.Add(ledgerNameColumn, typeof(string));
                }

                sum.Rows.Add(sum.NewRow());

                DataRow sums = sum.Rows[0];
                foreach (string ledgerNameColumn in ledgerNameColumns)
                {
                    foreach (DataRow row in rows)
                    {
                        if (!string.IsNullOrWhiteSpace(row[ledgerNameColumn].ToString()))
                        {
                            if (!string.IsNullOrWhiteSpace(sums[ledgerNameColumn].ToString()))
                            {
                                // The running sum is parsed back from its string form, added to,
                                // and stored again as a string.
                                sums[ledgerNameColumn] = Convert.ToDecimal(sums[ledgerNameColumn].ToString()) + Convert.ToDecimal(row[ledgerNameColumn].ToString());
                            }
                            else
                            {
                                sums[ledgerNameColumn] = Convert.ToDecimal(row[ledgerNameColumn].ToString());
                            }
                        }
                    }
                }

                foreach (string ledgerNameColumn in ledgerNameColumns)
                {
                    // Blank sums and sums equal to zero add no ledger block. Example: values 10
                    // and -10 in one column sum to 0 and are skipped.
                    if (!string.IsNullOrWhiteSpace(sums[ledgerNameColumn].ToString()))
                    {
                        if (decimal.TryParse(sums[ledgerNameColumn].ToString(), out decimal value))
                        {
                            decimal expectedValue = decimal.Zero;
                            if (expectedValue.Equals(value))
                            {
                                continue;
                            }

                        }
                        // Each block is inserted right after the last closing LEDGERENTRIES.LIST
                        // tag present at that moment. Its placeholders are replaced at once, so
                        // the document-wide Replace only reaches this fresh block, because earlier
                        // blocks were already filled.
                        int position = request.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        request = request.Insert(position, dynamicString);
                        request = request.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(ledgerNameColumn));
                        decimal amount = Convert.ToDecimal(sums[ledgerNameColumn]);
                        request = request.Replace("@SaleAmount", amount.ToString());

                    }
                }
                #endregion

                string invString = string.Empty;
                // Each row produces its own inventory block from a fresh copy of the template.
                // Godown and batch default to "Main Location" and "Primary Batch" when the cells
                // are blank.
                foreach (DataRow row in rows)
                {
                    string invList = dynamicInvString;
                    string inventoryName = row["Inventory_Name"].ToString();
                    string quantity = row["Inventory_Qty"].ToString();
                    string rate = row["Inventory_Rate"].ToString();
                    string uom = row["Inventory_UOM"].ToString();
                    string amount = row["Inventory_Amount"].ToString();
                    string mfgDate = string.Empty;
                    string expDate = string.Empty;
                    string godown = "Main Location";
                    string batch = "Primary Batch";
                    // The two dates use different formats: the manufacturing date becomes yyyyMMdd
                    // and the expiry date becomes dd-MMM-yy. A blank cell leaves the placeholder
                    // replaced with empty text.
                    if(!string.IsNullOrWhiteSpace(row["Mfg_Date"].ToString()))
                    {
                        mfgDate = Convert.ToDateTime(row["Mfg_Date"]).ToString("yyyyMMdd");
                    }

                    if (!string.IsNullOrWhiteSpace(row["Expiry_Date"].ToString()))
                    {
                        expDate = Convert.ToDateTime(row["Expiry_Date"]).ToString("dd-MMM-yy");
                    }

                    if (!string.IsNullOrWhiteSpace(row["Godown_Name"].ToString()))
                    {
                        godown = row["Godown_Name"].ToString();
                    }

                    if (!string.IsNullOrWhiteSpace(row["Batch_Number"].ToString()))
                    {
                        batch = row["Batch_Number"].ToString();
                    }

                    string saleLedger = row["Sales_Ledger_Name"].ToString();
                    decimal discountPercentage = 0;
                    // A blank Discount cell becomes 0. Any other value must convert to a decimal,
                    // or the whole voucher fails.
                    if (!string.IsNullOrWhiteSpace(row["Discount"].ToString()))
                    {
                        discountPercentage = Convert.ToDecimal(row["Discount"].ToString());
                    }
                    invList = invList.Replace("@InventoryName", stringUtility.HandleSpecialCharacterForRequest(inventoryName));
                    invList = invList.Replace("@InventoryRate", rate);
                    invList = invList.Replace("@InventoryUOM", stringUtility.HandleSpecialCharacterForRequest(uom));
                    invList = invList.Replace("@InventoryAmount", amount);
                    invList = invList.Replace("@InventoryQty", quantity);
                    invList = invList.Replace("@SaleLedgerName", stringUtility.HandleSpecialCharacterForRequest(saleLedger));
                    invList = invList.Replace("@GodownName", stringUtility.HandleSpecialCharacterForRequest(godown));
                    invList = invList.Replace("@BatchNumber", stringUtility.HandleSpecialCharacterForRequest(batch));
                    invList = invList.Replace("@MfgDate", mfgDate);
                    invList = invList.Replace("@ExpiryDate", expDate);
                    invList = invList.Replace("@Discount", discountPercentage.ToString());

                    invString += invList;
                }
                // All inventory blocks go in together as one string, after the last closing
                // LEDGERENTRIES.LIST tag present once the ledger blocks above are in place.
                int position1 = request.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                request = request.Insert(position1, invString);
                return request;
            }
            catch (Exception exe)
            {
                // Logged and rethrown, so Upload's catch marks all rows of the voucher Failed with
                // this detail.
                string errorMsg = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(exe);
                _logger.Error(errorMsg);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Method to Set Godown Name Dropdown Values
        /// </summary>
        private void SetGodownNameDropdownValues()
        {
            try
            {
                // Godowns are fetched from the business layer only when the cached list is null or
                // empty.
                if (Godowns == null || !Godowns.Any())
                {
                    IGodownBL godownBL = new GodownBL();
                    Godowns = godownBL.GetAllGodowns();
                }

                // Works on a separate XlsIO copy of the template file, not on the control's
                // workbook. The user sees the change only after the template is saved and later
                // opened in the control by the form load.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // The header row is actualDataStartRow - 1. The validation covers rows from
                    // actualDataStartRow up to the control grid's current row count.
                    int rowIndex = actualDataStartRow;
                    int maximumRows = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    int colIndex = -1;

                    if (maximumRows > 0)
                    {
                        // The header match ignores case and scans columns 1 up to one less than
                        // the used range's column count. If no column matches, or the grid has no
                        // rows, no validation is added, but the template is still saved.
                        for (int columnIndex = 1; columnIndex < worksheet.UsedRange.Columns.Count(); columnIndex++)
                        {
                            if ("Godown_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                colIndex = columnIndex;
                                break;
                            }
                        }
                    }

                    if (colIndex != -1)
                    {
                        IDataValidation godownsNameValidation = worksheet.Range[rowIndex, colIndex, maximumRows, colIndex].DataValidation;
                        List<string> godownNames = Godowns.Select(g => g.Name).ToList();
                        godownNames.Sort();

                        // The GODOWNS sheet is created once. Clearing it each time keeps stale
                        // names from a previous load out of the list, and hiding it keeps it out
                        // of the user's view.
                        if (workbook.Worksheets.Where(w => "GODOWNS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("GODOWNS");
                        }

                        IWorksheet godownsWorkSheet = workbook.Worksheets["GODOWNS"];
                        godownsWorkSheet.Clear();
                        godownsWorkSheet.Visibility = WorksheetVisibility.Hidden;
                        if (godownNames.Count > 0)
                        {
                            IRange godownsRange = godownsWorkSheet.Range;
                            int rowCounter = 0;
                            foreach (var units in godownNames)
                            {
                                // Sorted names go into column A from row 1, so the sheet's used
                                // range is exactly the list that the validation points at.
                                godownsRange[++rowCounter, 1].Value = units;
                            }

                            godownsNameValidation.AllowType = ExcelDataType.User;
                            godownsNameValidation.DataRange = godownsWorkSheet.UsedRange;
                            // With the error box off and a Warning style, the dropdown only
                            // suggests names; typed values that are not in the list are not
                            // blocked.
                            godownsNameValidation.ShowErrorBox = false;
                            godownsNameValidation.IsPromptBoxVisible = true;
                            godownsNameValidation.ShowPromptBox = true;
                            godownsNameValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }


                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting godown dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #region Misc
        /// <summary>
        /// Method to populated the respective statuses on the respective row in worksheet.
        /// </summary>
        /// <param name="successCount"></param>
        /// <param name="failedCount"></param>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                // Row i of ResultDataTable is written to sheet row actualDataStartRow + i. The
                // table must therefore keep the same order as the sheet rows it was built from.
                int resultRowIndex = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow resultRow in ResultDataTable.Rows)
                {
                    string status = resultRow["Status"].ToString();

                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[resultRowIndex, statusColumnIndex].Value = status;
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[resultRowIndex, statusCommentsColumnIndex].Value = resultRow["StatusComments"].ToString();

                    // Only the exact text "Failed" turns the cell red. Any other status, including
                    // blank, turns it green and is counted as a success below.
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[resultRowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[resultRowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[resultRowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[resultRowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;
                    // Invalidating the two cells makes the grid repaint them with the new values
                    // and style.
                    salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(resultRowIndex, statusColumnIndex);
                    salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(resultRowIndex, statusCommentsColumnIndex);
                    resultRowIndex++;
                    if ("Failed".Equals(status))
                    {
                        failedCount++;
                    }
                    else
                    {
                        successCount++;
                    }

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyFailedRecords = false;
                // Reads statuses from the sheet rather than from the table, across as many rows as
                // ResultDataTable holds, so it reflects what PopulateUploadStatusDetails wrote.
                // The scan does not stop at the first failure.
                for (int rowIndex = actualDataStartRow; rowIndex < (actualDataStartRow + ResultDataTable.Rows.Count); rowIndex++)
                {
                    string statusValue = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(statusValue) && "Failed".Equals(statusValue))
                    {
                        hasAnyFailedRecords = true;
                    }
                }

                return hasAnyFailedRecords;
            }
            catch (Exception exe)
            {
                string errorMsg = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(exe);
                _logger.Error(errorMsg);
                throw;
            }
        }

        private void ReloadFailedEntries()
        {
            try
            {
                // With no failures there is nothing to reload, so the sheet and the entity list
                // are left as they are.
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }
                SalesWithInventoryWithBatchEntities.Clear();

                for (int rowIndex = actualDataStartRow; rowIndex < (actualDataStartRow + ResultDataTable.Rows.Count); rowIndex++)
                {
                    string statusValue = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    // Rows with a non-blank status other than "Failed" are deleted, and rows with
                    // a blank status are kept. The index steps back after a delete because the
                    // next row moves up into the same position. Example: statuses Success, Failed,
                    // Success starting at row 5 delete row 5, keep the Failed row now at 5, then
                    // delete the Success row that moved to 6.
                    if (!string.IsNullOrWhiteSpace(statusValue) && !"Failed".Equals(statusValue))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        rowIndex--;
                    }
                }
                // The trimmed workbook is saved under AppDataFolder\Input with a ddMMyyyy_HHmmss
                // name, so each reload gets a new file. It is then reopened so the control shows
                // only the remaining rows.
                string inputFolderPath = Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputFolderPath = Path.Combine(inputFolderPath, fileName);
                salesWithInventoryWithBatchSpreadSheet.Workbook.SaveAs(inputFolderPath);
                salesWithInventoryWithBatchSpreadSheet.Open(inputFolderPath);
            }
            catch (Exception exe)
            {
                string errorMsg = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(exe);
                _logger.Error(errorMsg);
                throw;
            }
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Method to handle load event of Sales With Inventory With Batch form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SalesWithInventoryWithBatchForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // The title shows the company and ODBC port only when metadata with a
                    // non-blank company name is present.
                    this.Text = EntityMetadata.CompanyName + " - SalesWithInventoryWithBatch - ODBC Port: " + EntityMetadata.TallyServerPort;
                }
                SetSheetMaxRowCount();

                salesWithInventoryWithBatchSpreadSheet.AllowFiltering = true;
                salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                salesWithInventoryWithBatchSpreadSheet.ActiveGrid.ShowComment = true;
                salesWithInventoryWithBatchSpreadSheet.HistoryManager.Enabled = true;
                cbRunTimeChecks.Checked = false;
                // Order matters. The template is cleared first, then the ledger, stock and voucher
                // caches are filled, and then each Set*DropdownValues call reopens and re-saves
                // the template file. SetGstInToCustomerNameMap must run before any lookup through
                // GetSalesLedgerByName, and PopulateStockItems must run before
                // SetInventoryNameDropdownValues sorts and writes stockItems. The template is
                // opened in the control only after all of them.
                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetGstInToCustomerNameMap();
                PopulateStockItems();
                PopulateSalesChildVoucherTypes();
                GetCompanyList();
                SetCustomerNameDropdownValues();
                SetGodownNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetSalesChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                salesWithInventoryWithBatchSpreadSheet.Open(CsvTemplateFilePath);
                ResetProgressBar();
            }
            catch (Exception exe)
            {
                string errorMsg = "Exception while loading the Sales With Inventory form. Exception: " + ExceptionUtility.GetExceptionDetail(exe);
                _logger.Error(errorMsg);
                // A failure in any step is shown to the user rather than rethrown, so the form
                // stays open with whatever setup had finished.
                ShowErrorMessage(errorMsg, false);
            }
        }

        /// <summary>
        /// Method to Set GSTIN Number to their respective CustomerName
        /// </summary>
        private void SetGstInToCustomerNameMap()
        {
            try
            {
                // Both maps are rebuilt on every call, but the ledgers are fetched from the
                // business layer only when ledgersMap has no "SalesPartyNameLedgers" entry yet.
                CustomerNameToGSTINMap.Clear();
                GSTINToCustomerMap.Clear();
                ILedgerBL ledgerBL = new LedgerBL();
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesPartyNameLedgers") && ledgersMap["SalesPartyNameLedgers"] != null)
                {
                    foreach (Ledger ledger in ledgersMap["SalesPartyNameLedgers"])
                    {
                        // Only ledgers with both a name and a GSTIN are mapped. A repeated name or
                        // GSTIN overwrites the earlier entry, so when two ledgers share a GSTIN,
                        // the later one is kept.
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            CustomerNameToGSTINMap[ledger.Name] = ledger;
                            GSTINToCustomerMap[ledger.PartyGSTIN] = ledger;
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                _logger.Error("Exception whlie setting Customer Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(exe));
                throw;
            }

        }

        /// <summary>
        /// Method to save input file with changed values
        /// </summary>
        /// <param name="inputFilePath"></param>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                // Saves the control's current workbook, with the user's edits and any status cells
                // written after upload, to the given path.
                salesWithInventoryWithBatchSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception exe)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exe));
                throw;
            }
        }

        /// <summary>
        /// Method to Set Stock Name Dropdown Values
        /// </summary>
        private void SetInventoryNameDropdownValues()
        {
            try
            {
                // Works like the godown dropdown: it edits an XlsIO copy of the template file,
                // finds the Inventory_Name header in row actualDataStartRow - 1, and saves the
                // file back for the control to open later.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    int rowIndex = actualDataStartRow;
                    int maximumRows = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    int colIndex = -1;

                    //Also enabling the sheet calculations on loaded sheet
                    worksheet.EnableSheetCalculations();

                    if (maximumRows > 0)
                    {
                        for (int columnIndex = 1; columnIndex < worksheet.UsedRange.Columns.Count(); columnIndex++)
                        {
                            if ("Inventory_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                colIndex = columnIndex;
                                break;
                            }
                        }
                    }

                    if (colIndex != -1)
                    {
                        IDataValidation stockNameValidation = worksheet.Range[rowIndex, colIndex, maximumRows, colIndex].DataValidation;
                        // Sorts the shared stockItems cache in place with StockItem's default
                        // comparer, so other users of the list see the sorted order too.
                        stockItems.Sort();

                        if (workbook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }

                        IWorksheet stockNamesWorkSheet = workbook.Worksheets["STOCK_NAMES"];
                        stockNamesWorkSheet.Clear();
                        stockNamesWorkSheet.Visibility = WorksheetVisibility.Hidden;
                        if (stockItems.Count > 0)
                        {
                            int stockNamesRowCount = stockNamesWorkSheet.UsedRange.Rows.Count();
                            IRange stockNameRange = stockNamesWorkSheet.Range;
                            int stockNameRangeRowCount = 0;
                            foreach (StockItem stockItemName in stockItems)
                            {
                                // Each item writes its name in column A and its base unit in
                                // column B on the same row of the hidden STOCK_NAMES sheet.
                                stockNameRange[++stockNameRangeRowCount, 1].Value = stockItemName.Name;
                                stockNameRange[stockNameRangeRowCount, 2].Value = stockItemName.BaseUnits;
                            }

                            // The validation is limited to column A over the filled rows, so the
                            // dropdown offers names only, while the units stay alongside in column
                            // B.
                            stockNamesRowCount = stockNamesWorkSheet.UsedRange.Rows.Count();
                            stockNameValidation.AllowType = ExcelDataType.User;
                            stockNameValidation.DataRange = stockNamesWorkSheet.UsedRange[1, 1, stockNamesRowCount, 1];
                            stockNameValidation.ShowErrorBox = false;
                            stockNameValidation.IsPromptBoxVisible = true;
                            stockNameValidation.ShowPromptBox = true;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exe)
            {
                string errorMsg = "Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exe);
                _logger.Error(errorMsg);
                throw;
            }
        }
        #endregion
    }
}
