/*
 * Lets the user prepare credit-note-with-inventory rows in a Syncfusion spreadsheet, check them,
 * and upload them one invoice at a time as XML requests built from embedded templates. Before
 * validation, the verify path fills blank voucher types and units of measure in the sheet. The
 * upload path validates every row and groups rows by Original_Invoice_Number. It builds one
 * request per group and sends it through uiHelper, then exports ResultDataTable with each row's
 * Status and StatusComments to a CSV file. Spreadsheet cells are addressed 1-based: header names
 * sit in row 1, and data runs from actualDataStartRow to the first fully blank row.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms.CellGrid;
using Utility;
using Utility.Interface;
using System.Text;
using Utility.ExceptionHelper;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Fills blank Voucher_Type cells with a default child voucher type. With exactly one
        /// configured type, that type is the default. With several, only the entry equal to "Credit
        /// Note" is used. With none or a null list, nothing changes. Rethrows after logging, so
        /// btnVerify_Click reports the error and skips validation.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                // Single-type branch. Its header search and fill loop match the multi-type branch
                // below, and only the default value differs.
                if (creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count() == 1)
                {
                    string defaultChildVoucherType = creditNotesChildVoucherTypes[0];
                    int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        // The width of used row 1 bounds both the header search and the blank-row
                        // test, so columns beyond the header row are not inspected.
                        int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int col = 0; col < columnCount; col++)
                        {
                            // Columns[col] is 0-based but Range is 1-based. The header at position
                            // 0 is therefore stored as column 1.
                            if ("Voucher_Type".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                            {
                                // Stored in a field, so the index found here is also what later
                                // checks against -1 see.
                                creditNoteChildVoucherTypeColumnIndex = (col + 1);
                                break;
                            }
                        }

                        // Runs from actualDataStartRow through rowCount inclusive, because grid
                        // rows are 1-based. For example, with actualDataStartRow 2 and rowCount 5
                        // it visits rows 2 to 5.
                        for (int row = actualDataStartRow; row < (rowCount + 1); row++)
                        {
                            // The first row that is blank across every header column ends the
                            // data. Rows below it are left untouched even if they hold values.
                            if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                            {
                                break;
                            }
                            // A -1 index means no Voucher_Type header was found. Filled cells keep
                            // their value; only blank or whitespace cells get the default.
                            if (!(-1).Equals(creditNoteChildVoucherTypeColumnIndex) && string.IsNullOrWhiteSpace(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, creditNoteChildVoucherTypeColumnIndex].Value))
                            {
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, creditNoteChildVoucherTypeColumnIndex].Value = defaultChildVoucherType.ToString();
                                // Invalidating the cell repaints the grid, so the written value
                                // shows at once.
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, creditNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if(creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count() > 1)
                {
                    // Exact, case-sensitive match. For example, with types "Credit Note" and
                    // "Sales Return" the default becomes "Credit Note". With "credit note" and
                    // "Sales Return" nothing matches, and the method logs and returns without
                    // touching the sheet.
                    string defaultChildVoucherType = creditNotesChildVoucherTypes.FirstOrDefault(s => s.Equals("Credit Note"));

                    if (string.IsNullOrWhiteSpace(defaultChildVoucherType))
                    {
                        _logger.Info("creditNotesChildVoucherType is null, empty or whitespace. Not able to set Credit Note as Voucher Type.");
                        return;
                    }

                    // From here the header search and fill loop are the same as in the single-type
                    // branch.
                    int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int col = 0; col < columnCount; col++)
                        {
                            if ("Voucher_Type".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                            {
                                creditNoteChildVoucherTypeColumnIndex = (col + 1);
                                break;
                            }
                        }

                        for (int row = actualDataStartRow; row < (rowCount + 1); row++)
                        {
                            if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                            {
                                break;
                            }
                            if (!(-1).Equals(creditNoteChildVoucherTypeColumnIndex) && string.IsNullOrWhiteSpace(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, creditNoteChildVoucherTypeColumnIndex].Value))
                            {
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, creditNoteChildVoucherTypeColumnIndex].Value = defaultChildVoucherType.ToString();
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, creditNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting default voucher type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills a blank Inventory_UOM cell from the stock item whose Name equals the row's trimmed
        /// Inventory_Name. The match is exact and case-sensitive, and the stock item's BaseUnits is
        /// trimmed before it is written. Rows with no matching item keep a blank unit. Nothing
        /// happens unless both headers exist.
        /// </summary>
        private void SetInventoryUnitIfMissing()
        {
            try
            {
                // An empty used range means there is no header row to read, so Rows[1] below is
                // not reached.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int inventoryNameColumnIndex = -1;
                int inventoryUnitColumnIndex = -1;
                // The loop does not stop at the first match. If a header name repeats, the
                // rightmost column with that name is the one used.
                for (int col = 0; col < columnCount; col++)
                {
                    if ("Inventory_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        inventoryNameColumnIndex = (col + 1);
                    }
                    else if ("Inventory_UOM".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        inventoryUnitColumnIndex = (col + 1);
                    }
                }
                // Both columns must be present. A sheet with names but no unit column, or the
                // reverse, is left as it is.
                if (!(-1).Equals(inventoryNameColumnIndex) && !(-1).Equals(inventoryUnitColumnIndex))
                {
                    int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int row = (actualDataStartRow); row < (rowCount + 1); row++)
                    {
                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                        {
                            break;
                        }
                        string inventoryName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].DisplayText;
                        string inventoryUnit = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitColumnIndex].DisplayText;
                        if (!string.IsNullOrWhiteSpace(inventoryName) && string.IsNullOrWhiteSpace(inventoryUnit))
                        {
                            // Walks stockItems in order and stops at the first match. If two items
                            // share a name, the earlier one supplies the unit. Null entries are
                            // skipped.
                            foreach (StockItem stockItem in stockItems)
                            {
                                if (stockItem != null && inventoryName.Trim().Equals(stockItem.Name))
                                {
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitColumnIndex].Value = stockItem.BaseUnits.Trim();
                                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitColumnIndex);
                                    break; 
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory unit is missing. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Wraps the uiHelper company check for both button handlers. It logs and rethrows, so each
        /// handler's own catch shows the message.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #region Control Events
        /// <summary>
        /// Verify runs in a fixed order: the company check, then the default voucher types, then
        /// the missing units, then validation. Filling the sheet first means validation sees the
        /// filled values, not blanks.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                SetDefaultVoucherType();

                SetInventoryUnitIfMissing();

                PopulateResultDataTableAndValidateData(true);
            }
            catch (DuplicateColumnException argex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(argex));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + argex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Acts only when the edited column is the customer name column. A name found in
        /// CustomerNameToGSTINMap with a non-null ledger writes that ledger's PartyGSTIN and State
        /// into the GSTIN and place-of-supply cells. Blank ledger values write empty strings. An
        /// unknown or blank name clears both cells, so stale values from an earlier customer do not
        /// remain.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (customerNameColumnIndex.Equals(colIndex))
                {
                    // ContainsKey is checked before the indexer, so a name missing from the map
                    // takes the clearing branch and never throws KeyNotFoundException.
                    if (!string.IsNullOrWhiteSpace(newValue) && CustomerNameToGSTINMap.ContainsKey(newValue) && (CustomerNameToGSTINMap[newValue] != null))
                    {
                        string gstInValue = string.Empty;
                        string stateValue = string.Empty;

                        Ledger customerLedger = CustomerNameToGSTINMap[newValue];
                        gstInValue = customerLedger.PartyGSTIN;
                        stateValue = customerLedger.State;

                        if (!string.IsNullOrWhiteSpace(gstInValue))
                        {
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = gstInValue;
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }
                        else
                        {
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }
                        if (!string.IsNullOrWhiteSpace(stateValue))
                        {
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = stateValue;
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);

                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gstIn and place of supply from customer name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Creates the company template folder and saves the spreadsheet there, then calls
        /// ClearTemplateFile. Errors are only logged and not rethrown, so a failed save does not
        /// stop the upload that calls it.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                creditNotesWithInventorySpreadSheet.SaveAs(CompanyTemplateFilePath);
                ClearTemplateFile();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Finds the first ledger in the "SalesPartyNameLedgers" list of the ledgersMap field whose
        /// name matches, ignoring case by lower-casing both sides. For example, "ABC traders"
        /// matches "Abc Traders". Returns null when nothing matches. Errors are logged and
        /// rethrown.
        /// </summary>
        private Ledger GetSalesLedgerByName(string name)
        {
            try
            {
                return ledgersMap["SalesPartyNameLedgers"].FirstOrDefault(s => name.ToLower().Equals(s.Name.ToLower()));
            }
            catch(Exception ex)
            {
                string message = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Builds one XML request for a single invoice group. Header placeholders are filled from
        /// the first row only. Ledger totals come from all rows, and one inventory entry is added
        /// per row. The result is the main template with bill allocation, ledger and inventory
        /// fragments spliced in. The list must hold at least one row.
        /// </summary>
        private string GetCreditNotesWithInventoryRequest(List<DataRow> rows)
        {
            try
            {
                // Loads four embedded templates: the main request, the repeatable ledger entry,
                // the repeatable inventory entry and the bill allocation block.
                Assembly assembly = Assembly.GetExecutingAssembly();
                StreamReader reader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.CNWithInventory.xml"));
                StreamReader ledgerEntryTemplateReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicCNWithInventory.xml"));
                StreamReader inventoryEntryTemplateReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicCNWithInventory_InvList.xml"));
                StreamReader billAllocationTemplateReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicCNBillAllocation.xml"));

                string request = string.Empty;
                string ledgerLineTemplateRequest = string.Empty;
                string inventoryLineTemplateRequest = string.Empty;
                string billAllocationLineTemplateRequest = string.Empty;

                // Each reader is disposed as soon as its text is read.
                using (reader)
                {
                    request = reader.ReadToEnd();
                }
                using (ledgerEntryTemplateReader)
                {
                    ledgerLineTemplateRequest = ledgerEntryTemplateReader.ReadToEnd();
                }
                using (inventoryEntryTemplateReader)
                {
                    inventoryLineTemplateRequest = inventoryEntryTemplateReader.ReadToEnd();
                }
                using (billAllocationTemplateReader)
                {
                    billAllocationLineTemplateRequest = billAllocationTemplateReader.ReadToEnd();
                }

                decimal customerCreditAmount = default(decimal);
                // The customer credit amount is the sum of Total over every row of the invoice.
                // For example, rows with 118 and 236 give 354.
                foreach (DataRow dr in rows)
                {
                    customerCreditAmount += Convert.ToDecimal(dr["Total"]);
                }

                //First row is used to set the values in non repeating section
                DataRow firstRow = rows[0];

                // The header placeholders below use rows[0] only, so rows that differ in these
                // columns still produce a single header.
                string companyName = firstRow["CompanyName"].ToString();

                // The bill allocation block goes in only when a reference number is given. It is
                // placed right after the last closing BANKALLOCATIONS.LIST tag, and its
                // placeholders are filled by the Replace calls that follow.
                if (!string.IsNullOrWhiteSpace(firstRow["Reference_Number"].ToString()))
                {
                    int insertAt = request.LastIndexOf("</BANKALLOCATIONS.LIST>") + "</BANKALLOCATIONS.LIST>".Length;
                    request = request.Insert(insertAt, billAllocationLineTemplateRequest);
                }
                request = request.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                // @InvoiceDate and @OriginalInvoiceDate both take Original_Invoice_Date, formatted
                // as yyyyMMdd. For example, 5 March 2024 becomes 20240305.
                request = request.Replace("@InvoiceDate", Convert.ToDateTime(firstRow["Original_Invoice_Date"]).ToString("yyyyMMdd"));
                request = request.Replace("@OriginalInvoiceDate", Convert.ToDateTime(firstRow["Original_Invoice_Date"]).ToString("yyyyMMdd"));
                request = request.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(firstRow["Original_Invoice_Number"].ToString()));
                request = request.Replace("@OriginalOrderNumber", stringUtility.HandleSpecialCharacterForRequest(firstRow["Order_Number"].ToString()));
                request = request.Replace("@ReferenceNumber", stringUtility.HandleSpecialCharacterForRequest(firstRow["Reference_Number"].ToString()));
                request = request.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(firstRow["Customer_Name"].ToString()));
                request = request.Replace("@CustomerCreditAmount", customerCreditAmount.ToString());
                request = request.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(firstRow["Narration"].ToString()));
                request = request.Replace("@NatureofReturn", stringUtility.HandleSpecialCharacterForRequest(firstRow["Nature_of_Return"].ToString()));
                request = request.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(firstRow["Voucher_Type"].ToString()));
                request = request.Replace("@CN_Date", Convert.ToDateTime(firstRow["CN_Date"]).ToString("yyyyMMdd"));
                request = request.Replace("@CN_Number", stringUtility.HandleSpecialCharacterForRequest(firstRow["CN_Number"].ToString()));

                string customerName = firstRow["Customer_Name"].ToString();
                // The customer must exist as a sales party ledger. Otherwise the whole request
                // fails and Upload marks all the invoice's rows Failed.
                Ledger customerLedger = GetSalesLedgerByName(customerName);
                if (customerLedger == null)
                {
                    throw new Exception("Invalid Customer Name.");
                }

                // Joins the ledger's five address lines with commas and skips null parts. Each
                // part is escaped here, which is why @CustomerAddress is later replaced without
                // escaping again. For example, "12 Main St", null, "City" gives "12 Main St,City",
                // and TrimEnd removes any trailing commas.
                StringBuilder customerAddressBuilder = new StringBuilder();
                customerAddressBuilder.Append(customerLedger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address1) : string.Empty);
                customerAddressBuilder.Append(customerLedger.Address2 != null ? ("," + stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address2)) : string.Empty);
                customerAddressBuilder.Append(customerLedger.Address3 != null ? ("," + stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address3)) : string.Empty);
                customerAddressBuilder.Append(customerLedger.Address4 != null ? ("," + stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address4)) : string.Empty);
                customerAddressBuilder.Append(customerLedger.Address5 != null ? ("," + stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address5)) : string.Empty);
                string address = customerAddressBuilder.ToString().TrimEnd(',');

                string address1 = string.Empty;
                string address2 = string.Empty;
                string address3 = string.Empty;
                string state = customerLedger.State;
                string customerGSTIN = customerLedger.PartyGSTIN;
                // Place of supply comes from the sheet, or from the customer ledger's State when
                // the sheet cell is blank.
                string placeOfSupply = firstRow["Place_of_Supply"].ToString();
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = state;
                }
                // A GSTIN typed in the sheet overrides the one on the customer ledger.
                string customerGstInValue = firstRow["Customer_GSTIN"].ToString();
                if (!string.IsNullOrWhiteSpace(customerGstInValue))
                {
                    customerGSTIN = customerGstInValue;
                }

                // Buyer fields are escaped as they are read, so their Replace calls below insert
                // them without escaping again.
                string buyerName = stringUtility.HandleSpecialCharacterForRequest(firstRow["Buyer_Name"].ToString());
                string buyerAddress1 = stringUtility.HandleSpecialCharacterForRequest(firstRow["Buyer_Address1"].ToString());
                string buyerAddress2 = stringUtility.HandleSpecialCharacterForRequest(firstRow["Buyer_Address2"].ToString());
                // The numbered placeholders are replaced before @CustomerAddress, because that
                // name is a prefix of theirs. In the other order, "@CustomerAddress1" would become
                // the full address followed by "1". The three numbered ones are filled with empty
                // strings.
                request = request.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(address1));
                request = request.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(address2));
                request = request.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(address3));
                request = request.Replace("@CustomerAddress", address);
                request = request.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(state));
                request = request.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(customerGSTIN));
                request = request.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));
                request = request.Replace("@BuyerName", buyerName);
                CompanyMaster company = GetCompanyMaster(companyName);
                // The same prefix ordering applies here: @BuyerAddress1 to @BuyerAddress4 go
                // before @BuyerAddress, which takes the company's own address.
                request = request.Replace("@BuyerAddress1", buyerAddress1);
                request = request.Replace("@BuyerAddress2", buyerAddress2);
                request = request.Replace("@BuyerAddress3", string.Empty);
                request = request.Replace("@BuyerAddress4", string.Empty);
                request = request.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(company.Address));
                // A company state containing "Not Applicable" is blanked on the returned object.
                // This blank value then feeds both @BuyerState and @CompanyState.
                if(!string.IsNullOrWhiteSpace(company.StateName) && company.StateName.Contains("Not Applicable"))
                {
                    company.StateName = string.Empty;
                }
                request = request.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(company.StateName));
                request = request.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(customerLedger.EmailAddress));
                request = request.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(company.GSTRegistrationNumber));
                request = request.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(company.StateName));

                List<string> ledgerHeaders = new List<string>();

                // Ledger columns are taken by position. They are the columns directly after
                // Inventory_Amount, as many as the expense, tax and round-off lists hold together.
                // For example, with Inventory_Amount at ordinal 10 and 2 expense, 3 tax and 1
                // round-off ledgers, columns 11 to 16 are used.
                int inventoryAmountOrdinal = firstRow.Table.Columns["Inventory_Amount"].Ordinal;

                // This local ledgersMap shadows the field of the same name used by
                // GetSalesLedgerByName, and it holds the input ledger lists from
                // PreProcessorLoader.
                Dictionary<string, List<string>> ledgersMap = PreProcessorLoader.GetInputLedgers();

                int expenseHeaderCount = ledgersMap["ExpenseLedger"].Count();

                int taxHeaderCount = ledgersMap["TaxLedger"].Count();

                int roundOffHeaderCount = ledgersMap["RoundOffLedger"].Count();

                for (int i = inventoryAmountOrdinal + 1; i <= inventoryAmountOrdinal + expenseHeaderCount + taxHeaderCount + roundOffHeaderCount; i++)
                {
                    ledgerHeaders.Add(firstRow.Table.Columns[i].ColumnName);
                }

                // A one-row table of string columns holds the running total for each ledger
                // header. A cell that stays blank means no row had a value for that ledger.
                DataTable gstDataTable = new DataTable();

                foreach (string ledgerHeader in ledgerHeaders)
                {
                    gstDataTable.Columns.Add(ledgerHeader, typeof(string));
                }

                gstDataTable.Rows.Add(gstDataTable.NewRow());
                DataRow gstDataRow = gstDataTable.Rows[0];

                foreach (string ledgerHeader in ledgerHeaders)
                {
                    foreach (DataRow dr in rows)
                    {
                        if (!string.IsNullOrWhiteSpace(dr[ledgerHeader].ToString()))
                        {
                            if (!string.IsNullOrWhiteSpace(gstDataRow[ledgerHeader].ToString()))
                            {
                                // Each ledger column sums across every row of the invoice, with
                                // every non-blank value negated. For example, values 10,
                                // 5 and 3 give -10 - 5 - 3 = -18. Later rows are subtracted from the
                                // already-negated running total.
                                gstDataRow[ledgerHeader] = Convert.ToDecimal(gstDataRow[ledgerHeader].ToString()) - Convert.ToDecimal(dr[ledgerHeader].ToString());
                            }
                            else
                            {
                                // The first non-blank value seeds the total, already negated.
                                // Later values go through the subtraction branch above.
                                gstDataRow[ledgerHeader] = -1 * Convert.ToDecimal(dr[ledgerHeader].ToString());
                            }
                        }
                    }
                }

                //Insert other ledger entries
                foreach (string ledgerHeader in ledgerHeaders)
                {
                    // Ledgers with no values are skipped. A total that parses as exactly zero is
                    // also skipped, so no zero-amount ledger entry is emitted.
                    if (!string.IsNullOrWhiteSpace(gstDataRow[ledgerHeader].ToString()))
                    {
                        decimal iTestVariable;
                        decimal testVariable;

                        if (decimal.TryParse(gstDataRow[ledgerHeader].ToString(), out iTestVariable))
                        {
                            if(decimal.Zero.Equals(iTestVariable))
                            {
                                continue;
                            }
                        }

                        // Each new ledger entry goes after the current last closing
                        // LEDGERENTRIES.LIST tag, so entries appear in header order. Its
                        // placeholders are replaced right away. Earlier entries no longer contain
                        // them, so only the copy just inserted is filled.
                        int insertAt = request.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        request = request.Insert(insertAt, ledgerLineTemplateRequest);

                        request = request.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(ledgerHeader));
                        testVariable = Convert.ToDecimal(gstDataRow[ledgerHeader]);
                        request = request.Replace("@SaleAmount", testVariable.ToString());
                    }
                }

                string inventoryLineTemplateRequests = string.Empty;

                // Each row fills its own copy of the inventory template. Amount and discount are
                // negated, and a blank discount becomes 0. Rate, quantity and amount go in without
                // special-character handling.
                foreach (DataRow dr in rows)
                {
                    string inventoryLineTemplateRequestTemp = inventoryLineTemplateRequest;

                    string inventoryName = dr["Inventory_Name"].ToString();
                    string inventoryQty = dr["Inventory_Qty"].ToString();
                    string inventoryRate = dr["Inventory_Rate"].ToString();
                    string inventoryUnit = dr["Inventory_UOM"].ToString();
                    decimal inventoryAmount = Convert.ToDecimal(dr["Inventory_Amount"].ToString());
                    string saleLedgerName = dr["Sales_Ledger_Name"].ToString();
                    decimal discount = default(decimal);
                    if (!string.IsNullOrWhiteSpace(dr["Discount"].ToString()))
                    {
                        discount = Convert.ToDecimal(dr["Discount"].ToString());
                    }

                    inventoryLineTemplateRequestTemp = inventoryLineTemplateRequestTemp.Replace("@InventoryName", stringUtility.HandleSpecialCharacterForRequest(inventoryName));
                    inventoryLineTemplateRequestTemp = inventoryLineTemplateRequestTemp.Replace("@InventoryRate", inventoryRate);
                    inventoryLineTemplateRequestTemp = inventoryLineTemplateRequestTemp.Replace("@InventoryUOM", stringUtility.HandleSpecialCharacterForRequest(inventoryUnit));
                    inventoryLineTemplateRequestTemp = inventoryLineTemplateRequestTemp.Replace("@InventoryAmount", (-1 * inventoryAmount).ToString());
                    inventoryLineTemplateRequestTemp = inventoryLineTemplateRequestTemp.Replace("@InventoryQty", inventoryQty);
                    inventoryLineTemplateRequestTemp = inventoryLineTemplateRequestTemp.Replace("@SaleLedgerName", stringUtility.HandleSpecialCharacterForRequest(saleLedgerName));
                    inventoryLineTemplateRequestTemp = inventoryLineTemplateRequestTemp.Replace("@Discount", (-1 * discount).ToString());

                    inventoryLineTemplateRequests += inventoryLineTemplateRequestTemp;
                }

                // All inventory entries are inserted together after the last ledger entry, so they
                // follow every ledger entry added above.
                int insertAtForInventory = request.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                request = request.Insert(insertAtForInventory, inventoryLineTemplateRequests);

                return request;
            }
            catch(Exception ex)
            {
                string message = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Sends one invoice group. The first row's TransactionType must be "CREDIT NOTES WITH
        /// INVENTORY", or the group is rejected. Any exception is caught here and written into each
        /// row's Status and StatusComments without rethrowing, so btnUpload_Click goes on to the
        /// next invoice.
        /// </summary>
        private void Upload(List<DataRow> rows)
        {
            try
            {
                if (rows == null || rows.Count == 0)
                {
                    throw new Exception("rows are null or there are no row in collection.");
                }

                string transactionType = rows[0]["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }
                
                string request = string.Empty;

                if (transactionType == "CREDIT NOTES WITH INVENTORY")
                {
                    request = GetCreditNotesWithInventoryRequest(rows);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // uiHelper.SendRequest receives both the rows and the built request.
                if (!string.IsNullOrWhiteSpace(request))
                {
                    uiHelper.SendRequest(rows, request);
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                foreach (DataRow dataRow in rows)
                {
                    dataRow["StatusComments"] = message;
                    dataRow["Status"] = "Failed";
                }
                _logger.Error(message);
            }
        }

        /// <summary>
        /// Upload runs in order: the company check, validation with false, a non-empty check,
        /// saving the template, grouping rows by invoice, sending each clean group, and exporting
        /// ResultDataTable to CSV.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);

                SaveTemplateFile();

                // The result file goes under AppDataFolder\Output, named with the current time.
                // For example, 3:04:05 PM on 1 February 2024 gives 01022024_150405.csv.
                string exportCsvFileName = Path.Combine(AppDataFolder, "Output");
                string outputFileFormat = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                exportCsvFileName = Path.Combine(exportCsvFileName, outputFileFormat);

                Dictionary<string, List<DataRow>> testDictionary = new Dictionary<string, List<DataRow>>();
                List<string> errorDataRowInvoices = new List<string>();

                int rowNumber = 1;
                //Pre-Process the input
                foreach (DataRow dr in ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{rowNumber}***********************");
                    // A row whose Status is not "NotStarted" after validation flags its invoice
                    // number. It is also left out of the groups, so every row of that invoice is
                    // failed below.
                    Validator.Validate(dr, EntityMetadata);

                    if (!"NotStarted".Equals(dr["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{rowNumber} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        errorDataRowInvoices.Add(dr["Original_Invoice_Number"].ToString());
                        continue;
                    }

                    // The preprocessor is optional. When it is set, each valid row passes through
                    // it before grouping.
                    if (PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        PreProcessorUploader.Process(dr);
                        _logger.Info("Successfull preprocessed the row.");
                    }

                    // Rows sharing an Original_Invoice_Number form one group and are sent as one
                    // request.
                    string invoiceNumberRow = dr["Original_Invoice_Number"].ToString();
                    if (!testDictionary.ContainsKey(invoiceNumberRow))
                    {
                        testDictionary[invoiceNumberRow] = new List<DataRow>();
                    }
                    testDictionary[invoiceNumberRow].Add(dr);
                    rowNumber++;
                }

                foreach (string invoiceNumber in testDictionary.Keys)
                {
                    // One bad row blocks its whole invoice. The group's other rows are marked
                    // Failed with a note rather than sent.
                    if (!errorDataRowInvoices.Contains(invoiceNumber.ToString()))
                    {
                        List<DataRow> validDataRows = testDictionary[invoiceNumber];
                        Upload(validDataRows);
                        // The progress bar moves by the group's row count, whether the group was
                        // sent or rejected.
                        IncrementProgressBarValue(validDataRows.Count);
                    }
                    else
                    {
                        List<DataRow> invalidDataRows = testDictionary[invoiceNumber];
                        if (invalidDataRows != null)
                        {
                            foreach (DataRow dataRow in invalidDataRows)
                            {
                                dataRow["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                dataRow["Status"] = "Failed";
                            }
                        }
                        IncrementProgressBarValue(invalidDataRows.Count);
                    }
                }

                int uploadedRowCount = 0;
                int failedRowCount = 0;
                // PopulateUploadStatusDetails returns the uploaded and failed row counts through
                // its out parameters.
                PopulateUploadStatusDetails(out uploadedRowCount, out failedRowCount);

                ResetProgressBar();
                Guid refId = Guid.NewGuid();

                uiHelper.Export(exportCsvFileName, ResultDataTable);
                if (MessageBox.Show($"Upload Completed!.\nResult CSV is also generated at {exportCsvFileName}. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    // Opens the CSV with the program registered for that file type.
                    Process.Start(exportCsvFileName);
                }
            }
            catch (DuplicateColumnException argex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(argex));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + argex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Reloads the lookup data and every dropdown list, then reopens the CSV template in the
        /// spreadsheet. Any unsaved edits in the sheet are replaced by the template.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {
            try
            {
                PopulateStockItems();
                PopulateCreditNotesChildVoucherTypes();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetSalesChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                creditNotesWithInventorySpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                string message = "Exception while resetting the sales spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
    }
}
