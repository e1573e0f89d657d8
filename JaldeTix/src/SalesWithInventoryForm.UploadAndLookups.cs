/*
 * Runs a spreadsheet-driven sales upload form. It loads lookup data once into cached fields: stock
 * items, sales child voucher types, GST registration types and party ledgers. It writes dropdown
 * lists into hidden sheets of the template workbook on disk, and builds an XML sales voucher
 * request from the rows of one invoice by filling placeholders in embedded templates. The load
 * handler fixes the order: caches first, then dropdown writers that edit and save the template
 * file, then opening that file in the visible spreadsheet. Upload results are written back as
 * coloured status cells, failed rows can be reloaded alone into a new workbook, and every method
 * logs and rethrows except the load handler, which shows the error.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using BusinessLayer.Interface;
using JaldeTix.Properties;
using ExcelDataUtility;
using log4net;
using PreProcessorLoader.Interface;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TallyServiceLayer;
using Utility;
using Utility.Interface;
using DataTable = System.Data.DataTable;

namespace JaldeTix
{
    public partial class SalesWithInventoryForm : Form
    {

        /// <summary>
        /// Fills the stockItems cache from the inventory business layer only while it is null or
        /// empty, so later calls reuse it and an empty result is fetched again on the next call.
        /// While filling, each item's non-blank BaseUnits is collected into units.
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                if (stockItems == null || stockItems.Count == 0)
                {
                    IInventoryBL inventoryBL = new InventoryBL();
                    stockItems = inventoryBL.GetAllInventories();

                    foreach (var stockItem in stockItems)
                    {
                        // Null items and blank units are skipped so the units list holds only
                        // usable unit names.
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.BaseUnits))
                        {
                            units.Add(stockItem.BaseUnits);
                        }
                    }
                    // Distinct uses exact, case-sensitive string comparison and applies to the
                    // whole list, including any units already in it: "Nos", "Kg", "Nos" become
                    // "Nos", "Kg", while "Kg" and "KG" both stay.
                    units = units.Distinct().ToList();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating stock names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                // The bare throw keeps the original stack trace, so a caller such as the load
                // handler can report the failure.
                throw;
            }

        }

        /// <summary>
        /// Uses the same lazy cache rule as the stock items: voucher type names are fetched only
        /// while the list is null or empty, and SetSalesChildVoucherNameDropdownValues later sorts
        /// them and writes them into the template.
        /// </summary>
        private void PopulateSalesChildVoucherTypes()
        {
            try
            {
                if (salesChildVoucherTypes == null || salesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucher = new VoucherTypeBL();
                    salesChildVoucherTypes = voucher.GetAllSalesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lazily fills gstRegisterations under the same null-or-empty rule; a failure is logged
        /// and rethrown.
        /// </summary>
        private void PopulateGstRegisterationTypes()
        {
            try
            {
                if (gstRegisterations == null || gstRegisterations.Count == 0)
                {
                    IGstRegistrationBL gstRegistrationBL = new GstRegistrationBL();
                    gstRegisterations = gstRegistrationBL.GetAllGstRegisterationDetails();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gst registeration types. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Finds the party ledger whose name matches case-insensitively by lowering both sides,
        /// returning the first match or null when none matches. It reads the SalesPartyNameLedgers
        /// entry that SetGstInToCustomerNameMap loads, so that entry must exist or the dictionary
        /// lookup throws. A null name, or a ledger with a null Name, also throws inside the lambda.
        /// </summary>
        private Ledger GetSalesLedgerByName(string name)
        {
            try
            {
                return ledgersMap["SalesPartyNameLedgers"].FirstOrDefault(s => name.ToLower().Equals(s.Name.ToLower()));
            }
            catch (Exception ex)
            {
                string exceptionMsg = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMsg);
                throw;
            }
        }
        /// <summary>
        /// Builds one XML sales voucher request from the spreadsheet rows of a single invoice.
        /// Header values come from the first row only. The customer credit is the negated sum of
        /// all rows' Total. Ledger amount columns are totalled across the rows, and each non-zero
        /// total becomes a ledger entry. Every row becomes one inventory entry. The list must hold
        /// at least one row: an empty list fails at rows[0], and the exception is logged and
        /// rethrown.
        /// </summary>
        private string GetSalesWithInventoryRequest(List<DataRow> rows)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                string salesWithInventoryRequest = string.Empty;
                string salesInventoryLedgerRequest = string.Empty;
                string invListRequest = string.Empty;

                // The three embedded templates are the voucher body, one dynamic ledger entry and
                // one inventory entry; the last two are copied in as many times as needed.
                using (StreamReader stream = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.SalesWithInventory.xml")))
                {
                    salesWithInventoryRequest = stream.ReadToEnd();
                }

                using (StreamReader stream = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicSalesWithInventory.xml")))
                {
                    salesInventoryLedgerRequest = stream.ReadToEnd();
                }

                using (StreamReader stream = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicSalesWithInventory_InvList.xml")))
                {
                    invListRequest = stream.ReadToEnd();
                }
                decimal creditAmount = decimal.Zero;

                foreach (DataRow row in rows)
                {
                    // Each row's Total must convert to decimal; a blank or non-numeric value
                    // throws and aborts the whole request.
                    creditAmount += Convert.ToDecimal(row["Total"]);
                }
                // The sum is negated before it fills @CustomerCreditAmount: rows totalling 100.50
                // and 200 give -300.50.
                creditAmount = creditAmount * -1;


                // Invoice-level fields are read from the first row only; the same columns in later
                // rows are ignored.
                DataRow firstRow = rows[0];
                string companyName = firstRow["CompanyName"].ToString();

                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                // Invoice_Date must convert to DateTime and is written as yyyyMMdd.
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@InvoiceDate", Convert.ToDateTime(firstRow["Invoice_Date"]).ToString("yyyyMMdd"));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(firstRow["Invoice_Number"].ToString()));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(firstRow["Customer_Name"].ToString()));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CustomerCreditAmount", creditAmount.ToString());
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(firstRow["Narration"].ToString()));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(firstRow["Voucher_Type"].ToString()));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@ConsigneeAddress", stringUtility.HandleSpecialCharacterForRequest(firstRow["Consignee_Address"].ToString()));

                string salesLedgerName = firstRow["Customer_Name"].ToString();
                // The customer must exist among the cached party ledgers; no match stops the
                // request with an exception.
                Ledger salesLedger = GetSalesLedgerByName(salesLedgerName);

                if (salesLedger is null)
                {
                    throw new Exception("Invalid Customer Name.");
                }

                // Joins the ledger's non-null address lines, each line after the first with a
                // leading comma. Example: lines "A", null, "B", "", null give "A,B,", and TrimEnd
                // turns that into "A,B".
                StringBuilder salesAddress = new StringBuilder();
                salesAddress.Append(salesLedger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(salesLedger.Address1) : string.Empty);
                salesAddress.Append(salesLedger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(salesLedger.Address2) : string.Empty);
                salesAddress.Append(salesLedger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(salesLedger.Address3) : string.Empty);
                salesAddress.Append(salesLedger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(salesLedger.Address4) : string.Empty);
                salesAddress.Append(salesLedger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(salesLedger.Address5) : string.Empty);
                string customerAddress = salesAddress.ToString().TrimEnd(',');
                // These three stay empty, so the numbered customer address placeholders receive
                // empty text and the joined address goes into @CustomerAddress.
                string customerAddress1 = string.Empty;
                string customerAddress2 = string.Empty;
                string customerAddress3 = string.Empty;
                string customerState = salesLedger.State;
                string customerGstin = salesLedger.PartyGSTIN;

                // A blank Place_of_Supply falls back to the ledger's State.
                string PlaceOfSupply = firstRow["Place_of_Supply"].ToString();
                if (string.IsNullOrWhiteSpace(PlaceOfSupply))
                {
                    PlaceOfSupply = customerState;
                }

                // A non-blank Customer_GSTIN in the row overrides the ledger's PartyGSTIN.
                string gstinNumber = firstRow["Customer_GSTIN"].ToString();
                if (!string.IsNullOrWhiteSpace(gstinNumber))
                {
                    customerGstin = gstinNumber;
                }

                string buyerName = stringUtility.HandleSpecialCharacterForRequest(firstRow["Buyer_Name"].ToString());
                string buyerAddress1 = stringUtility.HandleSpecialCharacterForRequest(firstRow["Buyer_Address1"].ToString());
                string buyerAddress2 = stringUtility.HandleSpecialCharacterForRequest(firstRow["Buyer_Address2"].ToString());

                // The numbered placeholders are replaced before @CustomerAddress because replacing
                // @CustomerAddress first would also match the start of @CustomerAddress1 and leave
                // a stray digit. The buyer address placeholders below follow the same order for
                // the same reason.
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(customerAddress1));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(customerAddress2));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(customerAddress3));
                // customerAddress was already passed through HandleSpecialCharacterForRequest per
                // address line, so it is inserted as is.
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CustomerAddress", customerAddress);
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(customerState));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(customerGstin));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(PlaceOfSupply));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@BuyerName", buyerName);

                // Looked up by the first row's CompanyName; it supplies the company address, state
                // and GSTIN used below.
                CompanyMaster company = GetCompanyMaster(companyName);

                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@BuyerAddress1", buyerAddress1);
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@BuyerAddress2", buyerAddress2);
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@BuyerAddress3", string.Empty);
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@BuyerAddress4", string.Empty);
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(company.Address));
                // A state containing "Not Applicable" is cleared on the returned company object,
                // so both @BuyerState and @CompanyState receive empty text.
                if (!string.IsNullOrWhiteSpace(company.StateName) && company.StateName.Contains("Not Applicable"))
                {
                    company.StateName = string.Empty;
                }
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(company.StateName));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(salesLedger.EmailAddress));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(company.GSTRegistrationNumber));
                salesWithInventoryRequest = salesWithInventoryRequest.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(company.StateName));

                // The ledger amount columns are found by position: they follow Inventory_Amount,
                // and their count is the sum of expense, tax and round-off ledgers from the
                // preprocessor input. With Inventory_Amount at ordinal 10 and 2, 3 and 1 ledgers,
                // columns 11 to 16 are read. The sheet layout must match these counts, or the
                // wrong columns are read or the index runs past the table.
                List<string> ledgerColumnNames = new List<string>();
                int startingLedgerColumnNumber = firstRow.Table.Columns["Inventory_Amount"].Ordinal;
                var inputLedgers = PreProcessorLoader.GetInputLedgers();
                int expenseLedgerCount = inputLedgers["ExpenseLedger"].Count();
                int taxLedgerCount = inputLedgers["TaxLedger"].Count();
                int roundOffLedgerCount = inputLedgers["RoundOffLedger"].Count();

                for (int c = startingLedgerColumnNumber + 1; c <= (startingLedgerColumnNumber + expenseLedgerCount + taxLedgerCount + roundOffLedgerCount); c++)
                {
                    ledgerColumnNames.Add(firstRow.Table.Columns[c].ColumnName);
                }
                // A one-row string table holds the running total for each ledger column.
                DataTable dt = new DataTable();
                foreach (string columnName in ledgerColumnNames)
                {
                    dt.Columns.Add(columnName, typeof(string));
                }

                // The single row's cells start as DBNull, whose ToString is empty; this is why a
                // blank cell below means that no row has contributed yet.
                dt.Rows.Add(dt.NewRow());

                DataRow NetRow = dt.Rows[0];

                foreach (string columnName in ledgerColumnNames)
                {
                    foreach (DataRow row in rows)
                    {
                        // Blank cells are skipped, and non-blank ones must parse as decimal.
                        // Totals are carried through a string round trip: 18 and 9.5 give 27.5.
                        if (!string.IsNullOrWhiteSpace(row[columnName].ToString()))
                        {
                            if (!string.IsNullOrWhiteSpace(NetRow[columnName].ToString()))
                            {
                                NetRow[columnName] = Convert.ToDecimal(NetRow[columnName].ToString()) + Convert.ToDecimal(row[columnName].ToString());
                            }
                            else
                            {
                                NetRow[columnName] = Convert.ToDecimal(row[columnName].ToString());
                            }
                        }
                    }
                }

                foreach (string columnName in ledgerColumnNames)
                {
                    if (!string.IsNullOrWhiteSpace(NetRow[columnName].ToString()))
                    {
                        // Columns whose total is exactly zero add no ledger entry.
                        if (decimal.TryParse(NetRow[columnName].ToString(), out decimal value) && decimal.Zero.Equals(value))
                        {
                            continue;
                        }
                        // Each ledger entry goes right after the last </LEDGERENTRIES.LIST> in the
                        // request so far, and Replace then fills placeholders across the whole
                        // string. This works because earlier copies already had their placeholders
                        // replaced, so only the new copy matches. The column name itself becomes
                        // the ledger name.
                        int index1 = salesWithInventoryRequest.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        salesWithInventoryRequest = salesWithInventoryRequest.Insert(index1, salesInventoryLedgerRequest);
                        salesWithInventoryRequest = salesWithInventoryRequest.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(columnName));
                        decimal saleLedgerAmt = Convert.ToDecimal(NetRow[columnName]);
                        salesWithInventoryRequest = salesWithInventoryRequest.Replace("@SaleAmount", saleLedgerAmt.ToString());
                    }
                }

                // Each row adds one filled copy of the inventory template. Rate, quantity and
                // amount are inserted as text exactly as read, while a blank Discount becomes 0.
                string invListRequests = string.Empty;
                foreach (DataRow row in rows)
                {
                    string tempInvReQuest = invListRequest;
                    string invName = row["Inventory_Name"].ToString();
                    string invQty = row["Inventory_Qty"].ToString();
                    string invRate = row["Inventory_Rate"].ToString();
                    string uom = row["Inventory_UOM"].ToString();
                    string invAmt = row["Inventory_Amount"].ToString();
                    string saleLedgerName = row["Sales_Ledger_Name"].ToString();
                    decimal discount = decimal.Zero;
                    if (!string.IsNullOrWhiteSpace(row["Discount"].ToString()))
                    {
                        discount = Convert.ToDecimal(row["Discount"].ToString());
                    }
                    tempInvReQuest = tempInvReQuest.Replace("@InventoryName", stringUtility.HandleSpecialCharacterForRequest(invName));
                    tempInvReQuest = tempInvReQuest.Replace("@InventoryRate", invRate);
                    tempInvReQuest = tempInvReQuest.Replace("@InventoryUOM", stringUtility.HandleSpecialCharacterForRequest(uom));
                    tempInvReQuest = tempInvReQuest.Replace("@InventoryAmount", invAmt);
                    tempInvReQuest = tempInvReQuest.Replace("@InventoryQty", invQty);
                    tempInvReQuest = tempInvReQuest.Replace("@SaleLedgerName", stringUtility.HandleSpecialCharacterForRequest(saleLedgerName));
                    tempInvReQuest = tempInvReQuest.Replace("@Discount", discount.ToString());
                    invListRequests += tempInvReQuest;
                }
                // All inventory entries are inserted together after the last
                // </LEDGERENTRIES.LIST>, which by then may belong to a ledger entry added above.
                int index = salesWithInventoryRequest.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                salesWithInventoryRequest = salesWithInventoryRequest.Insert(index, invListRequests);

                return salesWithInventoryRequest;
            }
            catch (Exception ex)
            {
                string exceptionMsg = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMsg);
                throw;
            }
        }

        /// <summary>
        /// Writes each result row's Status and StatusComments back into the sheet, moving down one
        /// sheet row per result row, so ResultDataTable must be in the same order as the uploaded
        /// rows. Status "Failed" (exact match) colours the cell red and counts as failed. Any other
        /// status, blank included, is green and counts as success. Invalidating both cells makes
        /// the grid repaint them.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                // The first result row maps to actualDataStartRow. Both counts start at zero, so
                // an empty result table returns zero and zero.
                int excelRowIndex = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow dr in ResultDataTable.Rows)
                {
                    string status = dr["Status"].ToString();
                    salesWithInventorySpreadSheet.ActiveSheet.Range[excelRowIndex, statusColumnIndex].Value = status;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[excelRowIndex, statusCommentsColumnIndex].Value = dr["StatusComments"].ToString();
                    salesWithInventorySpreadSheet.ActiveSheet.Range[excelRowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[excelRowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[excelRowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[excelRowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(excelRowIndex, statusColumnIndex);
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(excelRowIndex, statusCommentsColumnIndex);
                    excelRowIndex++;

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
        /// <summary>
        /// Scans the status cells of the span PopulateUploadStatusDetails writes, from
        /// actualDataStartRow with one row per result row, and returns true if any equals "Failed"
        /// exactly. It keeps scanning after a hit, and returns false when the result table is
        /// empty.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasFailedRecords = false;
                for (int r = actualDataStartRow; r < actualDataStartRow + ResultDataTable.Rows.Count; r++)
                {
                    string statusValue = salesWithInventorySpreadSheet.ActiveSheet.Range[r, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(statusValue) && "Failed".Equals(statusValue))
                    {
                        hasFailedRecords = true;
                    }
                }
                return hasFailedRecords;
            }
            catch (Exception ex)
            {
                string exceptionMsg = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMsg);
                throw;
            }
        }
        /// <summary>
        /// Keeps only the failed rows for a retry. When none failed it shows a message and returns.
        /// Otherwise it clears the cached entities, deletes every row whose status is non-blank and
        /// not "Failed", saves what remains as a new workbook and reopens it. Rows with a blank
        /// status are kept.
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

                SalesWithInventoryEntities.Clear();

                for (int r = actualDataStartRow; r < actualDataStartRow + ResultDataTable.Rows.Count; r++)
                {
                    string statusValue = salesWithInventorySpreadSheet.ActiveSheet.Range[r, statusColumnIndex].Value;

                    if (!string.IsNullOrWhiteSpace(statusValue) && !"Failed".Equals(statusValue))
                    {
                        // DeleteRow moves the rows below up by one, so r steps back to examine the
                        // row that moved into position r.
                        salesWithInventorySpreadSheet.ActiveSheet.DeleteRow(r);
                        r--;
                    }
                }

                // The trimmed workbook goes under AppDataFolder's Input folder, named from the
                // current local time as day, month, year, then hours, minutes, seconds. Each
                // reload therefore gets a new file unless two happen within the same second, and
                // opening it makes the spreadsheet show the saved copy.
                string directory = Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                directory = Path.Combine(directory, fileName);
                salesWithInventorySpreadSheet.Workbook.SaveAs(directory);
                salesWithInventorySpreadSheet.Open(directory);
            }
            catch (Exception ex)
            {
                string exceptionMsg = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMsg);
                throw;
            }
        }
        /// <summary>
        /// Sets up the form: it titles the window, configures the spreadsheet, fills the lookup
        /// caches, writes every dropdown into the template file and finally opens that template.
        /// Order matters: SetGstInToCustomerNameMap loads the party ledgers that
        /// GetSalesLedgerByName needs, the Populate calls fill the lists the dropdown writers read,
        /// and the template is opened only after all writers have saved it. A failure is logged and
        /// shown rather than rethrown, leaving the form partly set up.
        /// </summary>
        private void SalesWithInventoryForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // The title is left unchanged when metadata or its company name is missing.
                    this.Text = EntityMetadata.CompanyName + " - SalesWithInventory - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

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
                PopulateGstRegisterationTypes();
                GetCompanyList();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetSalesChildVoucherNameDropdownValues();
                SetGstRegisterationTypeDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                salesWithInventorySpreadSheet.Open(CsvTemplateFilePath);
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string exceptionMsg = "Exception while loading the Sales With Inventory form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMsg);
                ShowErrorMessage(exceptionMsg, false);
            }
        }
        /// <summary>
        /// Rebuilds the two lookup maps between party ledger name and GSTIN. The party ledgers are
        /// fetched only when ledgersMap has no SalesPartyNameLedgers entry. Every ledger with both
        /// a non-blank name and a GSTIN is stored in both maps, and ledgers lacking either are left
        /// out. When names or GSTINs repeat, the later ledger replaces the earlier one.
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
                    foreach (Ledger ledger in ledgersMap["SalesPartyNameLedgers"])
                    {
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            CustomerNameToGSTINMap[ledger.Name] = ledger;
                            GSTINToCustomerMap[ledger.PartyGSTIN] = ledger;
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
        /// Saves the visible spreadsheet's contents to the given path; errors are logged and
        /// rethrown.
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
        /// Adds a dropdown of stock item names to the Inventory_Name column of the template file.
        /// It opens CsvTemplateFilePath in a separate Excel engine and finds the column by a
        /// case-insensitive match in the header row just above actualDataStartRow. It then writes
        /// every cached stock item into a hidden STOCK_NAMES sheet and points the column's data
        /// validation at that list. The visible spreadsheet shows the dropdown only after the
        /// template is opened again.
        /// </summary>
        private void SetInventoryNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];
                    workSheet.EnableSheetCalculations();
                    int startRowNum = actualDataStartRow;
                    // The validation range ends at the visible grid's row count; when that count
                    // is zero, the column search is skipped and no dropdown is added.
                    int lastRowNumber = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int inventoryColumnNumber = -1;

                    if (lastRowNumber > 0)
                    {
                        int totalColumnCount = workSheet.UsedRange.Columns.Count();
                        // The search starts at column 1 and stops at the first match. If nothing
                        // matches, the index stays -1 and the template is saved without a
                        // dropdown.
                        for (int c = 1; c < totalColumnCount; c++)
                        {
                            if ("Inventory_Name".ToUpper().Equals(workSheet.Range[actualDataStartRow - 1, c].Value.ToUpper()))
                            {
                                inventoryColumnNumber = c;
                                break;
                            }
                        }
                    }

                    if (inventoryColumnNumber != -1)
                    {
                        IDataValidation InventoryDataValidation = workSheet.Range[startRowNum, inventoryColumnNumber, lastRowNumber, inventoryColumnNumber].DataValidation;
                        // stockItems must already be filled by PopulateStockItems; Sort reorders
                        // the shared cache itself, not a copy.
                        stockItems.Sort();
                        // The hidden list sheet is created only when missing and is cleared on
                        // every run, so entries from an earlier run do not linger.
                        if (workbook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }
                        IWorksheet workSheetForSheetNames = workbook.Worksheets["STOCK_NAMES"];
                        workSheetForSheetNames.Clear();
                        workSheetForSheetNames.Visibility = WorksheetVisibility.Hidden;

                        if (stockItems.Count > 0)
                        {
                            int usedRangeRowCount = workSheetForSheetNames.UsedRange.Rows.Count();
                            IRange importRange = workSheetForSheetNames.Range;
                            int rowCount = 0;
                            // Column 1 holds each item's name and column 2 its base unit; only
                            // column 1 feeds the dropdown.
                            foreach (StockItem item in stockItems)
                            {
                                rowCount++;
                                importRange[rowCount, 1].Value = item.Name;
                                importRange[rowCount, 2].Value = item.BaseUnits;
                            }
                            // The used row count is read again after writing, so the validation
                            // source covers exactly the rows just written: 250 stock items give
                            // rows 1 to 250 of column 1.
                            usedRangeRowCount = workSheetForSheetNames.UsedRange.Rows.Count();
                            InventoryDataValidation.AllowType = ExcelDataType.User;
                            InventoryDataValidation.DataRange = workSheetForSheetNames.UsedRange[1, 1, usedRangeRowCount, 1];
                            // With the error box off, a value typed outside the list is accepted,
                            // and the list works as a prompted suggestion.
                            InventoryDataValidation.ShowErrorBox = false;
                            InventoryDataValidation.IsPromptBoxVisible = true;
                            InventoryDataValidation.ShowPromptBox = true;
                        }

                    }
                    // The template is saved even when no column was found, rewriting the file from
                    // the engine's copy.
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
        /// Does for the Voucher_Type column what SetInventoryNameDropdownValues does for inventory
        /// names. It uses the cached sales child voucher type names and a hidden
        /// SALES_CHILD_VOUCHER_TYPES sheet holding one name per row in column 1.
        /// PopulateSalesChildVoucherTypes must fill the cache first, and the cache is sorted in
        /// place before writing. If the header is not found or the grid has no rows, the template
        /// is saved without a dropdown.
        /// </summary>
        private void SetSalesChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];
                    workSheet.EnableSheetCalculations();
                    int startRowNum = actualDataStartRow;
                    int lastRowNumber = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int voucherTypeColumnNumber = -1;

                    if (lastRowNumber > 0)
                    {
                        int totalColumnCount = workSheet.UsedRange.Columns.Count();
                        for (int c = 1; c < totalColumnCount; c++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(workSheet.Range[actualDataStartRow - 1, c].Value.ToUpper()))
                            {
                                voucherTypeColumnNumber = c;
                                break;
                            }
                        }
                    }

                    if (voucherTypeColumnNumber != -1)
                    {
                        IDataValidation voucherTypesDataValidation = workSheet.Range[startRowNum, voucherTypeColumnNumber, lastRowNumber, voucherTypeColumnNumber].DataValidation;
                        salesChildVoucherTypes.Sort();
                        if (workbook.Worksheets.Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }
                        IWorksheet workSheetForSheetNames = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        workSheetForSheetNames.Clear();
                        workSheetForSheetNames.Visibility = WorksheetVisibility.Hidden;

                        if (salesChildVoucherTypes.Count > 0)
                        {
                            int usedRangeRowCount = workSheetForSheetNames.UsedRange.Rows.Count();
                            IRange importRange = workSheetForSheetNames.Range;
                            int rowCount = 0;
                            foreach (string sheetName in salesChildVoucherTypes)
                            {
                                rowCount++;
                                importRange[rowCount, 1].Value = sheetName;
                            }
                            usedRangeRowCount = workSheetForSheetNames.UsedRange.Rows.Count();
                            voucherTypesDataValidation.AllowType = ExcelDataType.User;
                            voucherTypesDataValidation.DataRange = workSheetForSheetNames.UsedRange[1, 1, usedRangeRowCount, 1];
                            voucherTypesDataValidation.ShowErrorBox = false;
                            voucherTypesDataValidation.IsPromptBoxVisible = true;
                            voucherTypesDataValidation.ShowPromptBox = true;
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
