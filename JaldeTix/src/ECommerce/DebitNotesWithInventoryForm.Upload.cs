/*
 * Turns the rows of a debit-note spreadsheet into XML requests and sends them, one request per
 * original invoice. The verify button first fills blank Voucher_Type and Inventory_UOM cells from
 * loaded lists, then validates. The upload button validates each row, preprocesses it, and groups
 * it by Original_Invoice_Number. Upload then sends each clean group through
 * GetDebitNotesWithInventoryRequest, and every group that contains a failing row is marked Failed.
 * The methods share form state: ledgersMap, stockItems, debitNotesChildVoucherTypes,
 * debitNoteChildVoucherTypeColumnIndex, actualDataStartRow and ResultDataTable. Both buttons stop
 * at once if IsTallyAndPririRaCompanyMatch returns false.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using log4net;
using PreProcessorLoader.Interface;

using Utility.Interface;
using Utility;
using Utility.ExceptionHelper;
using ExcelDataUtility.Interface;
using System.Text;
using PreProcessorUploader.Validator.Interface;
using JaldeTix.Helper.Interface;
using JaldeTix.Helper;
using Syncfusion.Windows.Forms.CellGrid;
using PreProcessorUploader.Interface;

namespace JaldeTix.ECommerce
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Returns the first ledger in the "PurchasePartyNameLedgers" list whose Name equals the
        /// given name after both are lowercased, or null when none matches. If several ledgers
        /// share a name, the first one in list order wins. A null name throws before any comparison
        /// is made.
        /// </summary>
        private Ledger GetPurchaseLedgerByName(string name)
        {
            try
            {
                // The missing-key case throws KeyNotFoundException, which is logged below and
                // rethrown to the caller.
                return ledgersMap["PurchasePartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception ex)
            {
                string msg = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                // A bare throw keeps the original stack trace for the caller's own catch block.
                throw;
            }
        }

        /// <summary>
        /// Builds one complete request for a single debit note. The rows are those btnUpload_Click
        /// grouped under one Original_Invoice_Number. Header fields come from the first row only.
        /// The credit amount and the extra ledger amounts are summed across all rows. One inventory
        /// entry is added per row. An empty list fails at rows[0], and every failure is logged and
        /// rethrown, so Upload marks the whole group Failed.
        /// </summary>
        private string GetDebitNotesWithInventoryRequest(List<DataRow> rows)
        {
            try
            {
                Assembly _assembly = Assembly.GetExecutingAssembly();

                // If a resource name does not match an embedded resource,
                // GetManifestResourceStream returns null and the StreamReader constructor throws.
                StreamReader _textStreamReader = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DNWithInventory.xml"));

                StreamReader _dynamicTemplateStreamReader = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicDNWithInventory.xml"));

                StreamReader _dynamTemplateStreamReaderWithInvList = new StreamReader(_assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicDNWithInventory_InvList.xml"));

                string request = String.Empty;
                string dynamicTemplate = String.Empty;
                string dynamicTemplateForInvListEntry = String.Empty;

                // Each reader is read to the end and disposed before any placeholder is replaced,
                // so the three templates are held only as strings.
                using (_textStreamReader)
                {
                    request = _textStreamReader.ReadToEnd();
                }
                using (_dynamicTemplateStreamReader)
                {
                    dynamicTemplate = _dynamicTemplateStreamReader.ReadToEnd();
                }
                using (_dynamTemplateStreamReaderWithInvList)
                {
                    dynamicTemplateForInvListEntry = _dynamTemplateStreamReaderWithInvList.ReadToEnd();
                }

                // Every row must hold a numeric Total, or Convert.ToDecimal throws. For example,
                // totals of 1000 and 180 give 1180, which is written as -1180 for
                // @CustomerCreditAmount.
                decimal totalDNAmount = 0;

                foreach (var row in rows)
                {
                    totalDNAmount += Convert.ToDecimal(row["Total"]);
                }

                // Company, supplier, dates, numbers, narration and voucher type are read only from
                // this first row; differing values on later rows of the same invoice are ignored.
                var curRow = rows[0];

                string companyName = curRow["CompanyName"].ToString();
                string supplierName = curRow["Supplier_Name"].ToString();

                // Start handling special character: &,<, >
                request = request.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));

                // The date is written as eight digits, year then month then day, for example
                // 20240131. The cell must convert to DateTime or the whole invoice fails.
                request = request.Replace("@InvoiceDate", Convert.ToDateTime(curRow["Original_Invoice_Date"]).ToString("yyyyMMdd"));
                request = request.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(curRow["Original_Invoice_Number"].ToString()));
                request = request.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(supplierName));

                request = request.Replace("@CustomerCreditAmount", ((-1) * totalDNAmount).ToString());
                request = request.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(curRow["Narration"].ToString()));
                request = request.Replace("@NatureofReturn", stringUtility.HandleSpecialCharacterForRequest(curRow["Nature_of_Return"].ToString()));

                request = request.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(curRow["Voucher_Type"].ToString()));

                request = request.Replace("@CN_Date", Convert.ToDateTime(curRow["DN_Date"]).ToString("yyyyMMdd"));
                request = request.Replace("@CN_Number", stringUtility.HandleSpecialCharacterForRequest(curRow["DN_Number"].ToString()));

                // The supplier must exist as a purchase party ledger; a missing match stops the
                // invoice with "Invalid Supplier Name."
                Ledger partyLedger = GetPurchaseLedgerByName(supplierName);

                if (partyLedger == null)
                {
                    throw new Exception("Invalid Supplier Name.");
                }

                StringBuilder stringBuilder = new StringBuilder();

                // Each non-null address line is escaped on its own and joined with commas. That is
                // why the joined address is not escaped again when @CustomerAddress is replaced.
                stringBuilder.Append(partyLedger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address1) : string.Empty);
                stringBuilder.Append(partyLedger.Address2 != null ? ("," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address2)) : string.Empty);
                stringBuilder.Append(partyLedger.Address3 != null ? ("," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address3)) : string.Empty);
                stringBuilder.Append(partyLedger.Address4 != null ? ("," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address4)) : string.Empty);
                stringBuilder.Append(partyLedger.Address5 != null ? ("," + stringUtility.HandleSpecialCharacterForRequest(partyLedger.Address5)) : string.Empty);

                // TrimEnd removes only trailing commas. For example, Address1 "X" with an empty,
                // non-null Address2 gives "X," and becomes "X".
                string address = stringBuilder.ToString().TrimEnd(',');
                // These three stay empty, so @CustomerAddress1 to @CustomerAddress3 are always
                // cleared.
                string address1 = string.Empty, address2 = string.Empty, address3 = string.Empty;

                string state = partyLedger.State;
                string partyGSTIn = partyLedger.PartyGSTIN;

                // A blank Place_of_Supply cell falls back to the state stored on the party ledger.
                string placeOfSupply = curRow["Place_of_Supply"].ToString();
                if(string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = state;
                }

                // A non-blank Supplier_GSTIN in the sheet overrides the GSTIN stored on the party
                // ledger.
                string xmlSupplierGSTIN = curRow["Supplier_GSTIN"].ToString();
                if(!string.IsNullOrWhiteSpace(xmlSupplierGSTIN))
                {
                    partyGSTIn = xmlSupplierGSTIN;
                }

                // The Seller_* columns feed the @BuyerName and @BuyerAddress1/2 placeholders. They
                // are escaped here, once, and inserted as they are further down.
                string sellerName = stringUtility.HandleSpecialCharacterForRequest(curRow["Seller_Name"].ToString());
                string buyerAddress1 = stringUtility.HandleSpecialCharacterForRequest(curRow["Seller_Address1"].ToString());
                string buyerAddress2 = stringUtility.HandleSpecialCharacterForRequest(curRow["Seller_Address2"].ToString());

                // String.Replace changes every occurrence, so the numbered placeholders must be
                // replaced before the bare @CustomerAddress. Otherwise "@CustomerAddress1" would
                // become the address followed by a stray "1".
                request = request.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(address1));
                request = request.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(address2));
                request = request.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(address3));
                request = request.Replace("@CustomerAddress", address);

                request = request.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(state));
                request = request.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(partyGSTIn));
                request = request.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));

                request = request.Replace("@BuyerName", sellerName);

                // The company record chosen by the first row's CompanyName supplies the buyer
                // address, state and the company GSTIN.
                CompanyMaster companyMaster = GetCompanyMaster(companyName);

                // The numbered @BuyerAddress placeholders are replaced before the bare
                // @BuyerAddress for the same prefix reason as the customer address.
                request = request.Replace("@BuyerAddress1", buyerAddress1);
                request = request.Replace("@BuyerAddress2", buyerAddress2);
                request = request.Replace("@BuyerAddress3", string.Empty);
                request = request.Replace("@BuyerAddress4", string.Empty);
                request = request.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(companyMaster.Address));

                // A state name containing "Not Applicable" is cleared on the returned object
                // itself, so both @BuyerState and @CompanyState are written empty.
                if (!String.IsNullOrWhiteSpace(companyMaster.StateName))
                {
                    if (companyMaster.StateName.Contains("Not Applicable"))
                    {
                        companyMaster.StateName = String.Empty;
                    }
                }
                request = request.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));
                request = request.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(partyLedger.EmailAddress));

                request = request.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(companyMaster.GSTRegistrationNumber));
                request = request.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                // Dynamic template code starts from here

                // List of additional columns

                List<string> columns = new List<string>();

                // The extra ledger columns are taken by position: they are the columns right after
                // Inventory_Amount, and their count is the number of expense, tax and round-off
                // ledgers. For example, with Inventory_Amount at ordinal 10 and 2 + 2 + 1 ledgers,
                // ordinals 11 to 15 are used. Fewer table columns make the indexer throw.
                int inventoryAmountColumnIndex = curRow.Table.Columns["Inventory_Amount"].Ordinal;

                Dictionary<string, List<string>> inputLedgers = PreProcessorLoader.GetInputLedgers();

                var expLedgerCol = inputLedgers["ExpenseLedger"].Count();
                var taxLedgerCol = inputLedgers["TaxLedger"].Count();
                var roundOffLedgerCol = inputLedgers["RoundOffLedger"].Count();

                for (int i = inventoryAmountColumnIndex + 1; i <= inventoryAmountColumnIndex + expLedgerCol + taxLedgerCol + roundOffLedgerCol; i++)
                {
                    columns.Add(curRow.Table.Columns[i].ColumnName);
                }

                // A one-row scratch table holds the per-column running totals; a column whose
                // cells are all blank in every row stays blank here.
                DataTable finalTotalDT = new DataTable();

                foreach (var col in columns)
                {
                    finalTotalDT.Columns.Add(col, typeof(String));
                }

                finalTotalDT.Rows.Add(finalTotalDT.NewRow());

                var drTotal = finalTotalDT.Rows[0];

                foreach (var col in columns)
                {
                    foreach (var dr in rows)
                    {
                        if (!string.IsNullOrWhiteSpace(dr[col].ToString()))
                        {
                            // Every non-blank value for a column is negated before it is summed.
                            // For example, values 100 then 50 give -100 - 50 = -150.
                            if (!(String.IsNullOrWhiteSpace(drTotal[col].ToString())))
                            {
                                drTotal[col] = Convert.ToDecimal(drTotal[col].ToString()) - Convert.ToDecimal(dr[col].ToString());
                            }
                            else
                            {
                                drTotal[col] = (-1) * Convert.ToDecimal(dr[col].ToString());
                            }
                        }
                    }
                }

                foreach (var col in columns)
                {
                    // Each column with a non-blank, non-zero total gets its own ledger entry; zero
                    // totals are skipped so they add no entry.
                    if (!String.IsNullOrWhiteSpace(drTotal[col].ToString()))
                    {
                        decimal colAmount;
                        if (decimal.TryParse(drTotal[col].ToString(), out colAmount))
                        {
                            if (decimal.Zero.Equals(colAmount))
                            {
                                continue;
                            }
                        }

                        // The new block goes right after the last closing ledger-entry tag present
                        // at this moment, so each inserted block lands after those inserted before
                        // it. The template must contain that tag.
                        int index = request.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;

                        // Only the block inserted just now still holds @SalesLedgerName and
                        // @SaleAmount. Earlier blocks were already filled, so replacing across the
                        // whole request fills just this block.
                        request = request.Insert(index, dynamicTemplate);

                        request = request.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(col));

                        decimal curColAmount = Convert.ToDecimal(drTotal[col]);

                        // The stored total is negated again before going into the request, so for
                        // the example above -150 is written as 150.
                        request = request.Replace("@SaleAmount", ((-1) * curColAmount).ToString());
                    }
                }

                // The inventory entries are built separately, one per row in row order, and
                // inserted as a single string at the end.
                string invListXML = string.Empty;

                foreach (var dr in rows)
                {
                    // Each row starts from the unfilled template, so the placeholders left by one
                    // row never carry into the next.
                    string iDynamicTemplateForInvListEntry = dynamicTemplateForInvListEntry;

                    string invName = dr["Inventory_Name"].ToString();
                    string invQty = dr["Inventory_Qty"].ToString();
                    string invRate = dr["Inventory_Rate"].ToString();
                    string invUOM = dr["Inventory_UOM"].ToString();
                    // Inventory_Amount must be numeric. Rate, quantity and UOM are inserted as the
                    // cell text, and only name, UOM and ledger name are escaped.
                    decimal invAmount = Convert.ToDecimal(dr["Inventory_Amount"].ToString());
                    string purLedgerName = dr["Purchase_Ledger_Name"].ToString();
                    decimal discount = 0;
                    // A blank Discount counts as 0. A given discount is written negated, so 25
                    // becomes -25.
                    if (!String.IsNullOrWhiteSpace(dr["Discount"].ToString()))
                    {
                        discount = Convert.ToDecimal(dr["Discount"].ToString());
                    }

                    iDynamicTemplateForInvListEntry = iDynamicTemplateForInvListEntry.Replace("@InventoryName", stringUtility.HandleSpecialCharacterForRequest(invName));
                    iDynamicTemplateForInvListEntry = iDynamicTemplateForInvListEntry.Replace("@InventoryRate", invRate.ToString());
                    iDynamicTemplateForInvListEntry = iDynamicTemplateForInvListEntry.Replace("@InventoryUOM", stringUtility.HandleSpecialCharacterForRequest(invUOM));
                    iDynamicTemplateForInvListEntry = iDynamicTemplateForInvListEntry.Replace("@InventoryAmount", invAmount.ToString());
                    iDynamicTemplateForInvListEntry = iDynamicTemplateForInvListEntry.Replace("@InventoryQty", invQty.ToString());

                    // The row's Purchase_Ledger_Name fills the @SaleLedgerName placeholder of the
                    // inventory template.
                    iDynamicTemplateForInvListEntry = iDynamicTemplateForInvListEntry.Replace("@SaleLedgerName", stringUtility.HandleSpecialCharacterForRequest(purLedgerName));
                    iDynamicTemplateForInvListEntry = iDynamicTemplateForInvListEntry.Replace("@Discount", ((-1) * discount).ToString());

                    invListXML += iDynamicTemplateForInvListEntry;
                }

                // This is looked up again because the request grew with the ledger blocks. The
                // inventory list goes after the last closing ledger-entry tag in the request at
                // this point.
                int index1 = request.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;

                request = request.Insert(index1, invListXML);

                return request;
            }
            catch (Exception ex)
            {
                string msg = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                throw;
            }
        }

        /// <summary>
        /// Sends one invoice's rows as a single request. The first row must have TransactionType
        /// exactly "DEBIT NOTES WITH INVENTORY" (case-sensitive). Any exception is caught here and
        /// not rethrown: every row in the group gets Status "Failed" with the message in
        /// StatusComments, so the caller goes on to the next invoice.
        /// </summary>
        private void Upload(List<DataRow> rows)
        {
            try
            {
                if (rows == null || rows.Count == 0)
                {
                    throw new Exception("rows are null or there are no row in collection.");
                }

                string transType = rows[0]["TransactionType"].ToString();
                if (String.IsNullOrWhiteSpace(transType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                string request = String.Empty;

                if (transType == "DEBIT NOTES WITH INVENTORY")
                {
                    request = GetDebitNotesWithInventoryRequest(rows);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // A blank request is never sent; uiHelper.SendRequest receives the rows together
                // with the request text.
                if (!String.IsNullOrWhiteSpace(request))
                {
                    uiHelper.SendRequest(rows, request);
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);

                foreach (DataRow row in rows)
                {
                    row["StatusComments"] = exceptionMessage;
                    row["Status"] = "Failed";
                }

                _logger.Error(exceptionMessage);
            }
        }

        /// <summary>
        /// Fills blank Voucher_Type cells in the sheet. When exactly one child voucher type is
        /// loaded, that type is used. When several are loaded, the exact entry "Debit Note" is used
        /// if present; if not, the method logs and returns without changes. A null or empty list
        /// does nothing.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (debitNotesChildVoucherTypes != null && debitNotesChildVoucherTypes.Count() == 1)
                {
                    string debitNotesChildVoucherType = debitNotesChildVoucherTypes[0];

                    // The row loop below is bounded by the grid row count, not by the used range.
                    int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    if (rowCount > 0)
                    {
                        // The number of columns is taken from the header row, which is sheet row
                        // 1.
                        int colCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int c = 0; c < colCount; c++)
                        {
                            // Sheet columns are 1-based while c is 0-based, hence c + 1. The index
                            // is kept in a form field, so if no header matches, the earlier value
                            // stays and the -1 check below decides whether cells are written.
                            if ("Voucher_Type".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                            {
                                debitNoteChildVoucherTypeColumnIndex = c + 1;
                                break;
                            }
                        }

                        // Rows run from actualDataStartRow to rowCount inclusive. The loop stops
                        // at the first fully blank row, so rows after a gap are not filled.
                        for (int i = actualDataStartRow; i < (rowCount + 1); i++)
                        {
                            bool isBlankSheet = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, colCount].IsBlank;
                            if (isBlankSheet)
                            {
                                break;
                            }
                            if (debitNoteChildVoucherTypeColumnIndex != -1 && String.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, debitNoteChildVoucherTypeColumnIndex].Value))
                            {
                                debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, debitNoteChildVoucherTypeColumnIndex].Value = debitNotesChildVoucherType.ToString();
                                // Invalidating the cell makes the grid redraw the value just
                                // written.
                                debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, debitNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (debitNotesChildVoucherTypes != null && debitNotesChildVoucherTypes.Count() > 1)
                {
                    // The match is exact and case-sensitive, so "debit note" or "Debit Note "
                    // would not be chosen.
                    string debitNoteType = debitNotesChildVoucherTypes.FirstOrDefault(s => s.Equals("Debit Note"));

                    if (String.IsNullOrWhiteSpace(debitNoteType))
                    {
                        _logger.Info("debitNotesChildVoucherType is null, empty or whitespace. Not able to set Debit Note as Voucher Type.");
                        return;
                    }

                    int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    if (rowCount > 0)
                    {
                        // This branch repeats the header search and the row fill above, only with
                        // "Debit Note" as the value.
                        int colCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int c = 0; c < colCount; c++)
                        {
                            if ("Voucher_Type".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                            {
                                debitNoteChildVoucherTypeColumnIndex = c + 1;
                                break;
                            }
                        }

                        for (int i = actualDataStartRow; i < (rowCount + 1); i++)
                        {
                            bool isBlankSheet = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, colCount].IsBlank;
                            if (isBlankSheet)
                            {
                                break;
                            }
                            if (debitNoteChildVoucherTypeColumnIndex != -1 && String.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, debitNoteChildVoucherTypeColumnIndex].Value))
                            {
                                debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, debitNoteChildVoucherTypeColumnIndex].Value = debitNoteType.ToString();
                                debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, debitNoteChildVoucherTypeColumnIndex);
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
        /// For rows that have an Inventory_Name but a blank Inventory_UOM, copies the trimmed
        /// BaseUnits of the stock item whose Name equals the trimmed inventory name (exact,
        /// case-sensitive). If either header is missing, nothing changes.
        /// </summary>
        private void SetInventoryUnitIfMissing()
        {
            try
            {
                // An empty used range returns early. Past this point, the grid row count bounds
                // the loop.
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return;
                }

                int colCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int inventoryNameColumn = -1, inventoryUnitColumn = -1;

                // The loop does not break, so if a header appears twice, its last column is the
                // one used.
                for (int c = 0; c < colCount; c++)
                {
                    if ("Inventory_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryNameColumn = c + 1;
                    }
                    else if ("Inventory_UOM".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryUnitColumn = c + 1;
                    }
                }

                if (inventoryNameColumn != -1 && inventoryUnitColumn != -1)
                {
                    int gridRowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    // Rows are scanned from actualDataStartRow up to the grid row count and stop
                    // at the first fully blank row, as in SetDefaultVoucherType.
                    for (int i = actualDataStartRow; i < (gridRowCount + 1); i++)
                    {
                        bool isBlankSheet = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, colCount].IsBlank;
                        if (isBlankSheet)
                        {
                            break;
                        }
                        string inventoryName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumn].DisplayText;
                        string inventoryUnit = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitColumn].DisplayText;

                        if (!String.IsNullOrWhiteSpace(inventoryName) && String.IsNullOrWhiteSpace(inventoryUnit))
                        {
                            // The first matching stock item wins, and null entries in stockItems
                            // are skipped.
                            foreach (var stockItem in stockItems)
                            {
                                if (stockItem != null && inventoryName.Trim().Equals(stockItem.Name))
                                {
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitColumn].Value = stockItem.BaseUnits.Trim();
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, inventoryUnitColumn);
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
        /// Passes EntityMetadata to uiHelper for the company comparison; errors are logged and
        /// rethrown to the button handlers.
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

        /// <summary>
        /// The order matters: defaults are written into the sheet before
        /// PopulateResultDataTableAndValidateData(true) reads it, so the filled voucher types and
        /// units are validated. A duplicate header is reported by column name; any other error is
        /// shown with full details.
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
            catch (DuplicateColumnException dce)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dce));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + dce.ColumnName, true);
            }
            catch (Exception ex)
            {
                string msg = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Validates the sheet, stops when validation fails or yields no rows, saves the template,
        /// then uploads invoice by invoice and exports every row's status to a CSV.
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

                // The progress bar is sized to all result rows and advanced by whole invoice
                // groups below.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);

                SaveTemplateFile();

                string debitNoteUploadOutputFolderPath = Path.Combine(AppDataFolder, "Output");

                // The output name is the local time down to the second, so two uploads within the
                // same second share one file name.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                string filePath = Path.Combine(debitNoteUploadOutputFolderPath, fileName);


                Dictionary<string, List<DataRow>> invoiceWiseRows = new Dictionary<string, List<DataRow>>();

                List<string> invoicesWithErrors = new List<string>();

                int sequence = 1;

                // Each row is validated first. A row whose Status is no longer "NotStarted" is not
                // grouped, and its invoice number is recorded so that the invoice's other rows are
                // held back too.
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info(String.Format("*****************START PROCESSING ROW #{0}***********************", sequence));

                    this.Validator.Validate(row, EntityMetadata);

                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info(String.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", sequence));
                        invoicesWithErrors.Add(row["Original_Invoice_Number"].ToString());
                        continue;
                    }

                    // Pre Processing
                    if (this.PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        // Preprocessing runs only on rows that passed validation, and before they
                        // are grouped.
                        this.PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }

                    string invoiceNumber = row["Original_Invoice_Number"].ToString();

                    if (!invoiceWiseRows.ContainsKey(invoiceNumber))
                    {
                        invoiceWiseRows[invoiceNumber] = new List<DataRow>();
                    }

                    invoiceWiseRows[invoiceNumber].Add(row);

                    // The sequence advances only for grouped rows, so a row after a skipped one is
                    // logged with the same number.
                    sequence = sequence + 1;
                }


                // Invoices with a failed row are not sent. Their grouped rows are marked Failed
                // with an explaining comment, while the failing rows keep the status set by the
                // validator.
                foreach (var key in invoiceWiseRows.Keys)
                {
                    if (!invoicesWithErrors.Contains(key.ToString()))
                    {
                        var rows = invoiceWiseRows[key];
                        Upload(rows);
                        IncrementProgressBarValue(rows.Count);
                    }
                    else
                    {
                        var rows = invoiceWiseRows[key];
                        if (rows != null)
                        {
                            foreach (var rowg in rows)
                            {
                                rowg["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                rowg["Status"] = "Failed";
                            }
                        }

                        IncrementProgressBarValue(rows.Count);
                    }
                }

                int salesUploadSuccessCount = 0;
                int salesUploadFailureCount = 0;

                // The counts come from PopulateUploadStatusDetails once all groups are done; the
                // progress bar is then reset before export.
                PopulateUploadStatusDetails(out salesUploadSuccessCount, out salesUploadFailureCount);

                ResetProgressBar();

                // Generate Debit Note Upload report
                uiHelper.Export(filePath, ResultDataTable);

                // Answering Yes starts the CSV with the application the system associates with the
                // file type.
                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + filePath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start(filePath);
                }
            }
            catch (DuplicateColumnException dce)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dce));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + dce.ColumnName, true);
            }
            catch (Exception ex)
            {
                string msg = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Reloads stock items and child voucher types, then refreshes every dropdown list, then
        /// reopens the template CSV into the spreadsheet, replacing what it shows. Errors are
        /// logged and shown, not rethrown.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                PopulateStockItems();

                PopulateDebitNotesChildVoucherTypes();
                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetPurchaseChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                debitNotesWithInventorySpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                string msg = "Exception while resetting the debit notes spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }
    }
}
