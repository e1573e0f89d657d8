/*
 * Turns rows from the sales-with-inventory sheet into XML requests and manages the spreadsheet
 * around that upload. On load, lookup data is fetched and cached first: stock items, sales child
 * voucher types and party ledgers. Each dropdown setter then reopens the template file, writes a
 * hidden list sheet, adds data validation and saves the file. Only after all of that is the
 * template opened in the spreadsheet control. Request building fills placeholders in a fixed order
 * and appends repeated XML blocks after the last matching closing tag. After an upload, result
 * statuses are written back and colored, and the failed rows can be kept alone and reloaded.
 */
using BusinessEntity;
using BusinessLayer;
using PreProcessorLoader.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using System.Data;
using Syncfusion.XlsIO;
using System.Drawing;
using System.Reflection;
using log4net;
using Utility;
using System.Text;
using Tabula;
using Syncfusion.Windows.Forms.Tools;

namespace JaldeTix.ECommerce
{
    public partial class SalesWithInventoryForm : Form
    {

        #region previous

        /// <summary>
        /// Fetches stock items only when the cached list is null or empty, so later calls reuse the
        /// first fetch. Each item's non-blank base unit is added to units, which must already
        /// exist; any units it already held take part in the de-duplication too.
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                if (stockItems == null || stockItems.Count == 0)
                {
                    IInventoryBL inventoryBL = new InventoryBL();
                    stockItems = inventoryBL.GetAllInventories();

                    foreach (StockItem stockItem in stockItems)
                    {
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.BaseUnits))
                        {
                            units.Add(stockItem.BaseUnits);
                        }
                    }
                    // Duplicates are dropped here, so base units Nos, Kg, Nos leave Nos and Kg.
                    units = units.Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating stock names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown after logging, so a caller such as the form load handler sees the
                // failure and reports it.
                throw;
            }
        }

        /// <summary>
        /// Uses the same cache rule as the stock items: the business layer is called only while the
        /// list is null or empty. SetSalesChildVoucherNameDropdownValues later sorts this list in
        /// place.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    salesChildVoucherTypes = voucherTypeBL.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Compares both names in lower case, so "ABC Traders" matches "abc traders". Returns the
        /// first match, or null when nothing matches. Needs the "SalesPartyNameLedgers" entry,
        /// which SetGstInToCustomerNameMap fills during load. A missing key or a null name throws,
        /// and the exception is logged and rethrown.
        /// </summary>
        private Ledger GetSalesPartyNameLedgerByName(string name)
        {
            try
            {
                return ledgersMap["SalesPartyNameLedgers"].FirstOrDefault(s => name.ToLower().Equals(s.Name.ToLower()));
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Builds one voucher request from a group of rows that share an invoice. Header values
        /// come from the first row, amounts are summed across all rows, and one inventory block is
        /// added per row. Four embedded templates are read: the voucher body, a ledger entry block,
        /// an inventory entry block and a bill allocation block. These are combined by string
        /// insertion and placeholder replacement.
        /// </summary>
        private string GetSalesWithInventoryRequest(List<DataRow> rows)
        {
            try
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();

                StreamReader readerSalesWithInventory = new StreamReader(executingAssembly
                                                          .GetManifestResourceStream("JaldeTix.XmlRequestTemplate.ECommerce.SalesWithInventory.xml"));

                StreamReader readerSalesEntry = new StreamReader(executingAssembly
                                                          .GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicSalesWithInventory.xml"));

                StreamReader readerInventoryEntry = new StreamReader(executingAssembly
                                                          .GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicSalesWithInventory_InvList.xml"));

                StreamReader readerSalesBillAllocation = new StreamReader(executingAssembly
                                                          .GetManifestResourceStream("JaldeTix.XmlRequestTemplate.ECommerce.DynamicSalesWithInventoryBillAllocation.xml"));

                string purchaseXMLResult = string.Empty, xmlSalesEntryTextResult = string.Empty, xmlInventoryEntryText = string.Empty,
                       xmlSalesBillAllocationText = string.Empty;

                // Each reader is disposed by its using block right after its template is read in
                // full.
                using (readerSalesWithInventory) { purchaseXMLResult = readerSalesWithInventory.ReadToEnd(); }
                using (readerSalesEntry) { xmlSalesEntryTextResult = readerSalesEntry.ReadToEnd(); }
                using (readerInventoryEntry) { xmlInventoryEntryText = readerInventoryEntry.ReadToEnd(); }
                using (readerSalesBillAllocation) { xmlSalesBillAllocationText = readerSalesBillAllocation.ReadToEnd(); }

                // The customer amount is the sum of every row's Total, with the sign then flipped.
                // For example, totals 100 and 50.25 give -150.25. A blank or non-numeric Total
                // makes Convert throw.
                decimal customerCreditAmt = default;
                foreach (DataRow row in rows)
                {
                    customerCreditAmt += Convert.ToDecimal(row["Total"]);
                }

                customerCreditAmt *= decimal.MinusOne;

                // All header fields are taken from the first row only. An empty list passes the
                // sum loop above but throws here.
                DataRow firstDataRow = rows[0];
                string companyName = firstDataRow["CompanyName"].ToString();

                // The bill allocation block is added only when a reference number is present. It
                // goes right after the last closing bank allocations tag. It is added before the
                // replacements below, so any placeholders it contains are filled by those same
                // Replace calls.
                if (!string.IsNullOrWhiteSpace(firstDataRow["Reference_Number"].ToString()))
                {
                    int billAllocationIndex = purchaseXMLResult.LastIndexOf("</BANKALLOCATIONS.LIST>") + "</BANKALLOCATIONS.LIST>".Length;
                    purchaseXMLResult = purchaseXMLResult.Insert(billAllocationIndex, xmlSalesBillAllocationText);
                }

                purchaseXMLResult = purchaseXMLResult.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                // Dates are written as eight digits, year, month, day, with no separators.
                purchaseXMLResult = purchaseXMLResult.Replace("@InvoiceDate", Convert.ToDateTime(firstDataRow["Invoice_Date"]).ToString("yyyyMMdd"));
                purchaseXMLResult = purchaseXMLResult.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(firstDataRow["Invoice_Number"].ToString()));
                purchaseXMLResult = purchaseXMLResult.Replace("@ReferenceNumber", stringUtility.HandleSpecialCharacterForRequest(firstDataRow["Reference_Number"].ToString()));

                string orderDate = string.Empty;
                // A blank order date leaves the placeholder empty instead of letting
                // Convert.ToDateTime fail on blank text.
                if (!string.IsNullOrWhiteSpace(firstDataRow["Order_Date"].ToString()))
                {
                    orderDate = Convert.ToDateTime(firstDataRow["Order_Date"]).ToString("yyyyMMdd");
                }
                purchaseXMLResult = purchaseXMLResult.Replace("@OrderDate", orderDate);
                purchaseXMLResult = purchaseXMLResult.Replace("@OrderNumber", stringUtility.HandleSpecialCharacterForRequest(firstDataRow["Order_Number"].ToString()));
                purchaseXMLResult = purchaseXMLResult.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(firstDataRow["Customer_Name"].ToString()));
                // The negated total from above is inserted as is; it is not passed through the
                // special-character handling.
                purchaseXMLResult = purchaseXMLResult.Replace("@CustomerCreditAmount", customerCreditAmt.ToString());
                purchaseXMLResult = purchaseXMLResult.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(firstDataRow["Narration"].ToString()));
                purchaseXMLResult = purchaseXMLResult.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(firstDataRow["Voucher_Type"].ToString()));

                var partyName = firstDataRow["Customer_Name"].ToString();
                // The customer name must match a party ledger, otherwise the request is refused
                // with "Invalid Customer Name". The outer catch logs and rethrows that exception.
                Ledger partyStockCategoryLedger = GetSalesPartyNameLedgerByName(partyName);
                if (partyStockCategoryLedger == null)
                {
                    throw new Exception("Invalid Customer Name.");
                }

                // Each non-null address line is escaped, and every line after the first is
                // prefixed with a comma. For example, lines "A" and "B" with the rest null give
                // "A,B". TrimEnd then removes any commas left at the end.
                var addresses = new StringBuilder();
                addresses.Append(partyStockCategoryLedger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(partyStockCategoryLedger.Address1) : string.Empty);
                addresses.Append(partyStockCategoryLedger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyStockCategoryLedger.Address2) : string.Empty);
                addresses.Append(partyStockCategoryLedger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyStockCategoryLedger.Address3) : string.Empty);
                addresses.Append(partyStockCategoryLedger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyStockCategoryLedger.Address4) : string.Empty);
                addresses.Append(partyStockCategoryLedger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(partyStockCategoryLedger.Address5) : string.Empty);

                string address = addresses.ToString().TrimEnd(',');

                // These three stay empty, so the numbered customer address placeholders are
                // replaced with empty text.
                string address1 = string.Empty;
                string address2 = string.Empty;
                string address3 = string.Empty;
                string customerState = partyStockCategoryLedger.State;
                string customerGstIn = partyStockCategoryLedger.PartyGSTIN;

                // The place of supply falls back to the ledger's state when the row leaves it
                // blank. A GSTIN in the row overrides the ledger's GSTIN.
                string placeOfSupply = firstDataRow["Place_of_Supply"].ToString();
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = customerState;
                }

                string customerGSTINNew = firstDataRow["Customer_GSTIN"].ToString();

                if (!string.IsNullOrWhiteSpace(customerGSTINNew))
                {
                    customerGstIn = customerGSTINNew;
                }

                string buyerName = stringUtility.HandleSpecialCharacterForRequest(firstDataRow["Buyer_Name"].ToString());
                string buyerAddress1 = stringUtility.HandleSpecialCharacterForRequest(firstDataRow["Buyer_Address1"].ToString());
                string buyerAddress2 = stringUtility.HandleSpecialCharacterForRequest(firstDataRow["Buyer_Address2"].ToString());

                // The numbered placeholders must be replaced before "@CustomerAddress". Otherwise
                // that shorter token would also match the start of "@CustomerAddress1" and leave a
                // stray digit behind.
                purchaseXMLResult = purchaseXMLResult.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(address1));
                purchaseXMLResult = purchaseXMLResult.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(address2));
                purchaseXMLResult = purchaseXMLResult.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(address3));

                purchaseXMLResult = purchaseXMLResult.Replace("@CustomerAddress", address);
                purchaseXMLResult = purchaseXMLResult.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(customerState));
                purchaseXMLResult = purchaseXMLResult.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(customerGstIn));
                purchaseXMLResult = purchaseXMLResult.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));
                purchaseXMLResult = purchaseXMLResult.Replace("@BuyerName", buyerName);

                // The company master supplies the buyer address, the state and the GSTIN. The
                // numbered buyer placeholders are replaced before "@BuyerAddress" for the same
                // prefix reason as the customer ones.
                var company = GetCompanyMaster(companyName);
                purchaseXMLResult = purchaseXMLResult.Replace("@BuyerAddress1", buyerAddress1);
                purchaseXMLResult = purchaseXMLResult.Replace("@BuyerAddress2", buyerAddress2);

                purchaseXMLResult = purchaseXMLResult.Replace("@BuyerAddress3", string.Empty);
                purchaseXMLResult = purchaseXMLResult.Replace("@BuyerAddress4", string.Empty);

                purchaseXMLResult = purchaseXMLResult.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(company.Address));
                // A state containing "Not Applicable" is blanked on the returned company object
                // itself. The blank value is then used for both the buyer state and the company
                // state.
                if (!string.IsNullOrWhiteSpace(company.StateName) && company.StateName.Contains("Not Applicable"))
                {
                    company.StateName = string.Empty;
                }
                purchaseXMLResult = purchaseXMLResult.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(company.StateName));

                purchaseXMLResult = purchaseXMLResult.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(partyStockCategoryLedger.EmailAddress));

                purchaseXMLResult = purchaseXMLResult.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(company.GSTRegistrationNumber));
                purchaseXMLResult = purchaseXMLResult.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(company.StateName));

                // The expense, tax and round-off columns are expected to follow Inventory_Amount
                // directly. Their count comes from the input ledgers. For example,
                // Inventory_Amount at ordinal 10 with 2 expense, 3 tax and 1 round-off ledger
                // gives columns 11 to 16.
                List<string> columns = new List<string>();

                int inventoryAmountIndex = firstDataRow.Table.Columns["Inventory_Amount"].Ordinal;
                var salesLedgers = PreProcessorLoader.GetInputLedgers();

                int expenseColumnsCount = salesLedgers["ExpenseLedger"].Count();
                int taxColumnsCount = salesLedgers["TaxLedger"].Count();
                int roundOffColumnsCount = salesLedgers["RoundOffLedger"].Count();

                for (int i = (inventoryAmountIndex + 1); i <= (inventoryAmountIndex + expenseColumnsCount + taxColumnsCount + roundOffColumnsCount); i++)
                {
                    columns.Add(firstDataRow.Table.Columns[i].ColumnName);
                }

                // A one-row table of string columns holds a running total for each ledger column.
                // A column that is blank in every row stays blank.
                var columnSumDataTable = new DataTable();

                foreach (var column in columns)
                {
                    columnSumDataTable.Columns.Add(column, typeof(string));
                }

                columnSumDataTable.Rows.Add(columnSumDataTable.NewRow());
                DataRow columnSumDataRow = columnSumDataTable.Rows[0];

                // Blank cells are skipped. The first non-blank value starts the total and later
                // ones add to it. For example, cells 5, blank and 2.5 give 7.5.
                foreach (var column in columns)
                {
                    foreach (DataRow row in rows)
                    {
                        if (!string.IsNullOrWhiteSpace(row[column].ToString()))
                        {
                            if (!string.IsNullOrWhiteSpace(columnSumDataRow[column].ToString()))
                            {
                                columnSumDataRow[column] = Convert.ToDecimal(columnSumDataRow[column].ToString()) +
                                    Convert.ToDecimal(row[column].ToString());
                            }
                            else
                            {
                                columnSumDataRow[column] = Convert.ToDecimal(row[column].ToString());
                            }
                        }
                    }
                }

                // Blank and zero totals add no ledger entry. Each other total inserts a copy of
                // the ledger entry block after the last closing ledger entries tag. Its
                // placeholders are replaced at once, before the next block is inserted. Because
                // Replace runs over the whole document, only the newly added block still has
                // unfilled tokens. The entries therefore end up in column order.
                foreach (var column in columns)
                {
                    if (!string.IsNullOrWhiteSpace(columnSumDataRow[column].ToString()))
                    {
                        if (decimal.TryParse(columnSumDataRow[column].ToString(), out decimal amount))
                        {
                            if (decimal.Zero.Equals(amount))
                            {
                                continue;
                            }
                        }

                        int salesEntryXmlIndex = purchaseXMLResult.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        purchaseXMLResult = purchaseXMLResult.Insert(salesEntryXmlIndex, xmlSalesEntryTextResult);
                        purchaseXMLResult = purchaseXMLResult.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(column));

                        decimal salesAmount = Convert.ToDecimal(columnSumDataRow[column]);
                        purchaseXMLResult = purchaseXMLResult.Replace("@SaleAmount", salesAmount.ToString());
                    }
                }

                string inventoryListItems = string.Empty;

                // One inventory block is built per row from that row's own name, quantity, rate,
                // unit, amount, sales ledger and discount. Rate, quantity and amount are inserted
                // as raw cell text.
                foreach (DataRow row in rows)
                {
                    string xmlTemplate = xmlInventoryEntryText;
                    string inventoryName = row["Inventory_Name"].ToString();
                    string inventoryQty = row["Inventory_Qty"].ToString();
                    string rate = row["Inventory_Rate"].ToString();
                    string unit = row["Inventory_UOM"].ToString();
                    string amount = row["Inventory_Amount"].ToString();
                    string salesLedgerName = row["Sales_Ledger_Name"].ToString();
                    decimal discount = default;

                    // A blank discount becomes zero instead of failing conversion.
                    if (!string.IsNullOrWhiteSpace(row["Discount"].ToString()))
                    {
                        discount = Convert.ToDecimal(row["Discount"].ToString());
                    }

                    xmlTemplate = xmlTemplate.Replace("@InventoryName", stringUtility.HandleSpecialCharacterForRequest(inventoryName));
                    xmlTemplate = xmlTemplate.Replace("@InventoryRate", rate);
                    xmlTemplate = xmlTemplate.Replace("@InventoryUOM", stringUtility.HandleSpecialCharacterForRequest(unit));
                    xmlTemplate = xmlTemplate.Replace("@InventoryAmount", amount);
                    xmlTemplate = xmlTemplate.Replace("@InventoryQty", inventoryQty);
                    xmlTemplate = xmlTemplate.Replace("@SaleLedgerName", stringUtility.HandleSpecialCharacterForRequest(salesLedgerName));
                    xmlTemplate = xmlTemplate.Replace("@Discount", discount.ToString());

                    inventoryListItems = inventoryListItems + xmlTemplate;
                }

                // The combined inventory blocks go after the last closing ledger entries tag. That
                // tag now includes the ledger entries added above, so inventory entries follow all
                // of them.
                int index = purchaseXMLResult.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                purchaseXMLResult = purchaseXMLResult.Insert(index, inventoryListItems);

                return purchaseXMLResult;
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Writes each result row's status and comment into the sheet. Result row n is written to
        /// sheet row actualDataStartRow plus n, so the result table must be in the same order as
        /// the sheet rows. Also counts failures and successes for the caller.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int salesWithInventoryRow = actualDataStartRow;
                successCount = 0; failedCount = 0;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    string status = row["Status"].ToString();

                    salesWithInventorySpreadSheet.ActiveSheet.Range[salesWithInventoryRow, statusColumnIndex].Value = status;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[salesWithInventoryRow, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();

                    // Only the exact text "Failed" turns the cell red. Every other status, blank
                    // included, is shown green with a white font, centered, with a solid fill.
                    salesWithInventorySpreadSheet.ActiveSheet.Range[salesWithInventoryRow, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[salesWithInventoryRow, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;

                    salesWithInventorySpreadSheet.ActiveSheet.Range[salesWithInventoryRow, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[salesWithInventoryRow, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;

                    // Both edited cells are invalidated so the grid repaints the new values and
                    // styles.
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(salesWithInventoryRow, statusColumnIndex);
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(salesWithInventoryRow, statusCommentsColumnIndex);

                    salesWithInventoryRow++;
                    // Any status other than "Failed" counts as a success. For example, statuses
                    // Failed, Success and blank give failedCount 1 and successCount 2.
                    if ("Failed".Equals(status))
                        failedCount = failedCount + 1;
                    else
                        successCount = successCount + 1;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Reads the status cells in the same row span that PopulateUploadStatusDetails writes, one
        /// row per result row. Returns true if at least one of them holds exactly "Failed".
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyFailedRecords = false;

                for (int i = actualDataStartRow; i < (actualDataStartRow + ResultDataTable.Rows.Count); i++)
                {
                    string statusColumnValue = salesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(statusColumnValue) && "Failed".Equals(statusColumnValue))
                    {
                        hasAnyFailedRecords = true;
                    }
                }

                return hasAnyFailedRecords;
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Keeps only the failed rows and reloads them, so they can be corrected and uploaded
        /// again. When nothing failed, it shows a message and leaves the sheet untouched.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }
                // Clears the entities that were built from the previous sheet contents.
                SalesWithInventoryEntities.Clear();

                //Delete Succeeded Rows
                for (int i = actualDataStartRow; i < (actualDataStartRow + ResultDataTable.Rows.Count); i++)
                {
                    string statusColumnValue = salesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
                    // Rows whose status is blank are kept along with the failed ones; only rows
                    // with some other non-blank status are deleted.
                    if (!string.IsNullOrWhiteSpace(statusColumnValue) && !"Failed".Equals(statusColumnValue))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.DeleteRow(i);
                        // After a deletion the next row moves up into index i, so i is stepped
                        // back to check that row on the next pass.
                        i--;
                    }
                }

                string folderForInputFile = Path.Combine(AppDataFolder, "Input");
                // The file name is a timestamp down to the second, so each reload writes a new
                // file in the Input folder under the app data folder.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                string failedRecordsInputFilePath = Path.Combine(folderForInputFile, inputFileName);
                // The trimmed workbook is saved and then reopened, so the control shows exactly
                // the saved file.
                salesWithInventorySpreadSheet.Workbook.SaveAs(failedRecordsInputFilePath);
                salesWithInventorySpreadSheet.Open(failedRecordsInputFilePath);

            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                throw;
            }
        }

        /// <summary>
        /// Prepares the form on load. Lookup data is loaded before the dropdown setters that read
        /// it: stock items before the inventory list and voucher types before the voucher list.
        /// Each setter rewrites the template file, and the file is opened in the control only after
        /// the last one. Errors are logged and shown in a message, not rethrown.
        /// </summary>
        private void SalesWithInventoryForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // The title shows the company name and the server port, but only when metadata
                    // with a company name is present.
                    Text = EntityMetadata.CompanyName + " - SalesWithInventory - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                // Runs before the dropdown setters, because they use the grid's row count as the
                // last row of their validation ranges.
                SetSheetMaxRowCount();

                salesWithInventorySpreadSheet.AllowFiltering = true;
                salesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                salesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                salesWithInventorySpreadSheet.ActiveGrid.ShowComment = true;
                salesWithInventorySpreadSheet.HistoryManager.Enabled = true;
                cbRunTimeChecks.Checked = false;

                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetGstInToCustomerNameMap();
                PopulateStockItems();
                PopulateSalesChildVoucherTypes();
                GetCompanyList();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetSalesChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                salesWithInventorySpreadSheet.Open(CsvTemplateFilePath);
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while loading the Sales With Inventory form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        /// <summary>
        /// Rebuilds both customer lookups from the party ledgers. The ledgers are fetched only if
        /// the map does not hold them yet. Ledgers with a blank name or GSTIN are left out. When
        /// two ledgers share a name or a GSTIN, the later one replaces the earlier one in that map.
        /// </summary>
        private void SetGstInToCustomerNameMap()
        {
            try
            {
                CustomerNameToGSTINMap.Clear();
                GSTINToCustomerMap.Clear();
                ILedgerBL ledgerBL = new LedgerBL();
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                if (ledgersMap != null && ledgersMap.ContainsKey("SalesPartyNameLedgers") && ledgersMap["SalesPartyNameLedgers"] != null)
                {
                    foreach (Ledger salesPartyLedger in ledgersMap["SalesPartyNameLedgers"])
                    {
                        if (!string.IsNullOrWhiteSpace(salesPartyLedger.PartyGSTIN) && !string.IsNullOrWhiteSpace(salesPartyLedger.Name))
                        {
                            CustomerNameToGSTINMap[salesPartyLedger.Name] = salesPartyLedger;
                            GSTINToCustomerMap[salesPartyLedger.PartyGSTIN] = salesPartyLedger;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception whlie setting Customer Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Saves the spreadsheet control's current contents to the given path; failures are logged
        /// and rethrown.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                salesWithInventorySpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Edits the template file outside the visible control. It opens the file in a separate
        /// XlsIO engine, puts a stock name list on the Inventory_Name column and saves the file
        /// back to the same path. The engine is disposed when the using block ends.
        /// </summary>
        private void SetInventoryNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    // Getting the instance.
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];

                    IWorksheet inputSheet = workbook.Worksheets[0];
                    inputSheet.EnableSheetCalculations();

                    int dataStartRow = actualDataStartRow;
                    // The grid's current row count is the last row of the validation range. With a
                    // count of zero the column search is skipped and the file is saved unchanged.
                    int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int rangeColumnIndex = -1;
                    if (rowCount > 0)
                    {
                        // The header row is taken to be the row just above actualDataStartRow.
                        // Header names are compared in upper case, so "inventory_name" also
                        // matches.
                        for (int i = 1, columnCount = inputSheet.UsedRange.Columns.Count(); i < columnCount; i++)
                        {
                            if ("Inventory_Name".ToUpper().Equals(inputSheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                rangeColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (rangeColumnIndex != -1)
                    {
                        IDataValidation dataValidation = inputSheet.Range[dataStartRow, rangeColumnIndex, rowCount, rangeColumnIndex].DataValidation;

                        // Sorts the shared stockItems list in place, so the list sheet, and any
                        // later reader of that list, sees it in sorted order.
                        stockItems.Sort();

                        // The list sheet is created only once, then cleared on every call, so
                        // entries from an earlier run do not remain.
                        if ((from sheet in workbook.Worksheets where "STOCK_NAMES".Equals(sheet.Name) select sheet).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }

                        IWorksheet stockPropertySheet = workbook.Worksheets["STOCK_NAMES"];
                        stockPropertySheet.Clear();
                        stockPropertySheet.Visibility = WorksheetVisibility.Hidden;
                        if (stockItems.Count > 0)
                        {
                            int rowEnd = stockPropertySheet.UsedRange.Rows.Count();
                            var sheetRange = stockPropertySheet.Range;
                            int counter = 0;
                            foreach (StockItem stockItem in stockItems)
                            {
                                counter++;
                                // Column A holds the stock names and column B their base units,
                                // one item per row starting at row 1.
                                sheetRange[counter, 1].Value = stockItem.Name; sheetRange[counter, 2].Value = stockItem.BaseUnits;
                            }
                            rowEnd = stockPropertySheet.UsedRange.Rows.Count();
                            dataValidation.AllowType = ExcelDataType.User;
                            // The dropdown reads only column A, from row 1 down to the last used
                            // row of the hidden sheet.
                            dataValidation.DataRange = stockPropertySheet.UsedRange[1, 1, rowEnd, 1];
                            // With the error box off, values not in the list can still be typed
                            // in; the prompt box stays visible.
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }

                    // Saved even when no column was found, so the template file is rewritten on
                    // every call.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like the inventory dropdown setter, but for the Voucher_Type column. It uses a
        /// hidden list of sales child voucher types, sorted in place, written to column A one per
        /// row, with the error box off so other values are still accepted.
        /// </summary>
        private void SetSalesChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    // Getting the instance.
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];

                    IWorksheet inputSheet = workbook.Worksheets[0];
                    inputSheet.EnableSheetCalculations();

                    int dataStartRow = actualDataStartRow;
                    int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int rangeColumnIndex = -1;
                    if (rowCount > 0)
                    {
                        for (int i = 1, columnCount = inputSheet.UsedRange.Columns.Count(); i < columnCount; i++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(inputSheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                rangeColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (rangeColumnIndex != -1)
                    {
                        IDataValidation dataValidation = inputSheet.Range[dataStartRow, rangeColumnIndex, rowCount, rangeColumnIndex].DataValidation;

                        salesChildVoucherTypes.Sort();

                        if ((from sheet in workbook.Worksheets where "SALES_CHILD_VOUCHER_TYPES".Equals(sheet.Name) select sheet).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }

                        IWorksheet childVoucherPropertySheet = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        childVoucherPropertySheet.Clear();
                        childVoucherPropertySheet.Visibility = WorksheetVisibility.Hidden;
                        if (salesChildVoucherTypes.Count > 0)
                        {
                            int rowEnd = childVoucherPropertySheet.UsedRange.Rows.Count();
                            var sheetRange = childVoucherPropertySheet.Range;
                            int counter = 0;
                            foreach (string branch in salesChildVoucherTypes)
                            {
                                counter++;
                                sheetRange[counter, 1].Value = branch;
                            }
                            rowEnd = childVoucherPropertySheet.UsedRange.Rows.Count();
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = childVoucherPropertySheet.UsedRange[1, 1, rowEnd, 1];
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
