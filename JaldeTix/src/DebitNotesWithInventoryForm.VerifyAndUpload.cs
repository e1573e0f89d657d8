/*
 * Turns rows of a debit-note spreadsheet into Tally XML requests, and runs the form's verify,
 * upload and reset buttons. Verify checks that the Tally and PririRa companies match, fills blank
 * Voucher_Type and Inventory_UOM cells from loaded lookups, then validates the sheet. Upload
 * validates again and groups NotStarted rows by Original_Invoice_Number. It fails every group
 * whose invoice number also belongs to a row whose status is not NotStarted, and sends each
 * remaining group through Upload, which builds the XML with GetDebitNotesWithInventoryRequest.
 * Each row's Status and StatusComments carry the outcome into the exported CSV.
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
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Utility;
using ZohoBusinessLayer;
using ZohoResponseEntity;

namespace JaldeTix
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        #region Methods

        /// <summary>
        /// Finds the purchase party ledger whose name matches case-insensitively, by lowering both
        /// sides. Returns null when nothing matches, so the caller can report an invalid supplier.
        /// Any exception is logged and rethrown unchanged.
        /// </summary>
        private Ledger GetPurchaseLedgerByName(string name)
        {
            try
            {
                return ledgersMap["PurchasePartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception e)
            {
                string msg = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(msg);

                throw;
            }
        }

        /// <summary>
        /// Gets the debit note XML request.
        /// </summary>
        /// <param name="rows">The collection of rows.</param>
        /// <returns>Returns the XML request.</returns>
        private string GetDebitNotesWithInventoryRequest(List<DataRow> rows)
        {
            try
            {
                // The three templates are embedded resources of this assembly: the voucher shell,
                // one ledger entry block and one inventory line block. Resource names include the
                // default namespace and folder. If a name stops matching,
                // GetManifestResourceStream returns null and the StreamReader constructor throws.
                var assembly = Assembly.GetExecutingAssembly();

                var resourceName = "JaldeTix.XmlRequestTemplate.DNWithInventory.xml";
                var resourceName2 = "JaldeTix.XmlRequestTemplate.DynamicDNWithInventory.xml";
                var resourceName3 = "JaldeTix.XmlRequestTemplate.DynamicDNWithInventory_InvList.xml";

                string mainRequest = string.Empty;
                string ledgerRequest1 = string.Empty;
                string ledgerRequest2 = string.Empty;

                using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                using (StreamReader reader = new StreamReader(stream))
                {
                    mainRequest = reader.ReadToEnd();
                }
                using (Stream stream = assembly.GetManifestResourceStream(resourceName2))
                using (StreamReader reader = new StreamReader(stream))
                {
                    ledgerRequest1 = reader.ReadToEnd();
                }
                using (Stream stream = assembly.GetManifestResourceStream(resourceName3))
                using (StreamReader reader = new StreamReader(stream))
                {
                    ledgerRequest2 = reader.ReadToEnd();
                }

                // The voucher amount is the sum of Total over every row of the invoice group. For
                // example, rows with Total 100 and 50 give 150, which is written below as -150.
                decimal creditNoteAmount = decimal.Zero;

                foreach (DataRow row in rows)
                {
                    creditNoteAmount += Convert.ToDecimal(row["Total"]);
                }

                // Header fields come only from the first row. Company, supplier, dates, numbers,
                // narration and voucher type in later rows of the group are never read.
                var firstRow = rows[0];
                string companyName = firstRow["CompanyName"].ToString();
                string customerName = firstRow["Supplier_Name"].ToString();

                mainRequest = mainRequest.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                // Dates are written as yyyyMMdd. Convert.ToDateTime throws on a blank or
                // unparsable cell, which fails the whole group in Upload.
                string invoiceDate = Convert.ToDateTime(firstRow["Original_Invoice_Date"]).ToString("yyyyMMdd");
                mainRequest = mainRequest.Replace("@InvoiceDate", invoiceDate);
                mainRequest = mainRequest.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(firstRow["Original_Invoice_Number"].ToString()));
                mainRequest = mainRequest.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(customerName));

                // The party amount is written negated. Each ledger entry below is written positive
                // after two negations, so the two sides carry opposite signs.
                mainRequest = mainRequest.Replace("@CustomerCreditAmount", (decimal.MinusOne * creditNoteAmount).ToString());
                mainRequest = mainRequest.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(firstRow["Narration"].ToString()));
                mainRequest = mainRequest.Replace("@NatureofReturn", stringUtility.HandleSpecialCharacterForRequest(firstRow["Nature_of_Return"].ToString()));
                mainRequest = mainRequest.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(firstRow["Voucher_Type"].ToString()));

                mainRequest = mainRequest.Replace("@CN_Date", Convert.ToDateTime(firstRow["DN_Date"]).ToString("yyyyMMdd"));
                mainRequest = mainRequest.Replace("@CN_Number", stringUtility.HandleSpecialCharacterForRequest(firstRow["DN_Number"].ToString()));

                // The ledger is looked up by the supplier name. A missing ledger aborts the
                // request, and Upload turns the exception into a Failed status on every row of the
                // group.
                Ledger purchaseLedger = GetPurchaseLedgerByName(customerName);
                if (purchaseLedger == null)
                {
                    throw new Exception("Invalid Supplier Name.");
                }

                var add = new StringBuilder();
                // Non-null address lines are joined with commas. For example, Address1 "A" and
                // Address2 "B" with the rest null give "A,B". TrimEnd removes commas only at the
                // end, which happens when the last appended part is empty.
                add.Append(purchaseLedger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(purchaseLedger.Address1) : string.Empty);
                add.Append(purchaseLedger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(purchaseLedger.Address2) : string.Empty);
                add.Append(purchaseLedger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(purchaseLedger.Address3) : string.Empty);
                add.Append(purchaseLedger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(purchaseLedger.Address4) : string.Empty);
                add.Append(purchaseLedger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(purchaseLedger.Address5) : string.Empty);

                var address = add.ToString().TrimEnd(',');
                // These three stay empty, so @CustomerAddress1 to @CustomerAddress3 are cleared
                // and the whole joined address goes into @CustomerAddress.
                var addressField2 = string.Empty;
                var addressField3 = string.Empty;
                var addressField4 = string.Empty;
                var custState = purchaseLedger.State;
                var custGSTIN = purchaseLedger.PartyGSTIN;
                var placeOfSupply = firstRow["Place_of_Supply"].ToString();

                // A blank Place_of_Supply falls back to the state stored on the supplier's ledger.
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = custState;
                }

                var supplier_GSTIN = firstRow["Supplier_GSTIN"].ToString();

                // A nonblank Supplier_GSTIN in the sheet overrides the GSTIN stored on the ledger.
                if (!string.IsNullOrWhiteSpace(supplier_GSTIN))
                {
                    custGSTIN = supplier_GSTIN;
                }

                // The buyer placeholders take the Seller_* columns. Only the name and the first
                // two address lines come from the sheet, and the other two buyer address lines are
                // cleared below.
                var buyerName = stringUtility.HandleSpecialCharacterForRequest(firstRow["Seller_Name"].ToString());
                var buyerAddress1 = stringUtility.HandleSpecialCharacterForRequest(firstRow["Seller_Address1"].ToString());
                var buyerAddress2 = stringUtility.HandleSpecialCharacterForRequest(firstRow["Seller_Address2"].ToString());

                // The numbered placeholders must be replaced before @CustomerAddress, because that
                // token is a prefix of them. Replacing it first would leave a stray 1, 2 or 3
                // after the inserted address. The same order holds for @BuyerAddress1 to 4 before
                // @BuyerAddress.
                mainRequest = mainRequest.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(addressField2));
                mainRequest = mainRequest.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(addressField3));
                mainRequest = mainRequest.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(addressField4));
                mainRequest = mainRequest.Replace("@CustomerAddress", address);
                mainRequest = mainRequest.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(custState));
                mainRequest = mainRequest.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(custGSTIN));
                mainRequest = mainRequest.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));
                mainRequest = mainRequest.Replace("@BuyerName", buyerName);

                // The company master supplies the buyer address, the state and the company GSTIN.
                CompanyMaster companyMaster = GetCompanyMaster(companyName);
                mainRequest = mainRequest.Replace("@BuyerAddress1", buyerAddress1);
                mainRequest = mainRequest.Replace("@BuyerAddress2", buyerAddress2);
                mainRequest = mainRequest.Replace("@BuyerAddress3", string.Empty);
                mainRequest = mainRequest.Replace("@BuyerAddress4", string.Empty);
                mainRequest = mainRequest.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(companyMaster.Address));

                // A state name containing "Not Applicable" is blanked on the loaded object, so
                // both @BuyerState and @CompanyState get an empty value.
                if (!string.IsNullOrWhiteSpace(companyMaster.StateName) && companyMaster.StateName.Contains("Not Applicable"))
                {
                    companyMaster.StateName = string.Empty;
                }

                mainRequest = mainRequest.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));
                mainRequest = mainRequest.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(purchaseLedger.EmailAddress));
                mainRequest = mainRequest.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(companyMaster.GSTRegistrationNumber));
                mainRequest = mainRequest.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                #region Gets input ledgers

                var taxLedgers = new List<string>();

                // Ledger columns are found by position. The columns right after Inventory_Amount
                // are taken as expense, then tax, then round-off ledgers, with counts from the
                // configured input ledgers. For example, Inventory_Amount at ordinal 10 with 2
                // expense, 3 tax and 1 round-off ledger gives expense 11 to 12, tax 13 to 15 and
                // round-off 16.
                var lastIndex = rows[0].Table.Columns["Inventory_Amount"].Ordinal;
                var ledgers = PreProcessorLoader.GetInputLedgers();
                int expenseLedgerCounts = ledgers["ExpenseLedger"].Count();
                int taxLedgerCounts = ledgers["TaxLedger"].Count();
                int roundOffLedgerCounts = ledgers["RoundOffLedger"].Count();

                int expenseStart = lastIndex + 1;
                int expenseEnd = expenseStart + expenseLedgerCounts - 1;
                int taxStart = expenseEnd + 1;
                int taxEnd = taxStart + taxLedgerCounts - 1;
                int roundOffStart = taxEnd + 1;
                int roundOffEnd = roundOffStart + roundOffLedgerCounts - 1;

                // Collects the header names of those columns. taxLedgers[k] names column lastIndex
                // + 1 + k, which is the index mapping used in the loops below.
                for (int i = lastIndex + 1; i <= lastIndex + expenseLedgerCounts + taxLedgerCounts + roundOffLedgerCounts; i++)
                {
                    taxLedgers.Add(firstRow.Table.Columns[i].ColumnName);
                }

                // A one-row scratch table holds the running totals, with one string column per
                // ledger column. Cells start as DBNull, which ToString turns into an empty string,
                // so the first value takes the else branch below.
                var dt = new DataTable();

                foreach (string colName in taxLedgers)
                {
                    dt.Columns.Add(colName, typeof(string));
                }

                dt.Rows.Add(dt.NewRow());
                DataRow dr = dt.Rows[0];

                #endregion Gets input ledgers

                #region Calculates Input Ledger Values

                // For each ledger column, the nonblank cells of all rows are summed as a negative
                // number: values 18 and 9 give -18, then -27. Blank cells are skipped. A
                // non-numeric cell makes Convert.ToDecimal throw, which fails the whole invoice.
                for (int i = expenseStart; i <= roundOffEnd; i++)
                {
                    foreach (DataRow drv in rows)
                    {
                        if (!string.IsNullOrWhiteSpace(drv[i].ToString()))
                        {
                            if (!string.IsNullOrWhiteSpace(dr[taxLedgers[i - lastIndex - 1]].ToString()))
                            {
                                dr[taxLedgers[i - lastIndex - 1]] = (Convert.ToDecimal(dr[taxLedgers[i - lastIndex - 1]].ToString()) - Convert.ToDecimal(drv[i].ToString()));
                            }
                            else
                            {
                                dr[taxLedgers[i - lastIndex - 1]] = decimal.MinusOne * Convert.ToDecimal(drv[i].ToString());
                            }
                        }
                    }
                }

                #endregion Calculates Input Ledger Values

                #region Populates Input Ledger Values

                // Each ledger with a nonblank, nonzero total gets its own entry. Totals that parse
                // to zero are skipped, so columns whose values cancel out add no ledger line.
                foreach (string ledger in taxLedgers)
                {
                    if (!string.IsNullOrWhiteSpace(dr[ledger].ToString()))
                    {
                        decimal result;

                        if ((decimal.TryParse(dr[ledger].ToString(), out result)) && decimal.Zero.Equals(result))
                        {
                            continue;
                        }

                        // Invoice Rows
                        int endindex1 = mainRequest.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;

                        // The entry template is inserted after the last closing LEDGERENTRIES.LIST
                        // tag, and its placeholders are replaced before the next insert. Replace
                        // works on the whole request, and earlier entries no longer hold the
                        // tokens, so each name and amount lands in the entry just added.
                        mainRequest = mainRequest.Insert(endindex1, ledgerRequest1);

                        mainRequest = mainRequest.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(ledger));
                        decimal amount = Convert.ToDecimal(dr[ledger]);
                        // Negating the stored negative total gives the positive ledger amount: -27
                        // becomes 27.
                        mainRequest = mainRequest.Replace("@SaleAmount", (decimal.MinusOne * amount).ToString());
                    }
                }
                #endregion Populates Input Ledger Values

                #region Invoice Items
                // Each row becomes one inventory block, built from a fresh copy of the line
                // template. The blocks are joined and inserted in one step.
                string ledgerRequestNodes = string.Empty;
                foreach (DataRow row in rows)
                {
                    var ledgerRequestPart = ledgerRequest2;

                    string inventoryName = row["Inventory_Name"].ToString();
                    string inventoryQty = row["Inventory_Qty"].ToString();
                    string inventoryRate = row["Inventory_Rate"].ToString();
                    string inventoryUom = row["Inventory_UOM"].ToString();
                    decimal inventoryAmount = Convert.ToDecimal(row["Inventory_Amount"].ToString());
                    string purchaseLedgerName = row["Purchase_Ledger_Name"].ToString();

                    // A blank Discount counts as zero. The discount is written negated, while
                    // quantity, rate and amount are copied as read from the row.
                    var inventoryDiscount = 0M;

                    if (!string.IsNullOrWhiteSpace(row["Discount"].ToString()))
                    {
                        inventoryDiscount = Convert.ToDecimal(row["Discount"].ToString());
                    }

                    ledgerRequestPart = ledgerRequestPart.Replace("@InventoryName", stringUtility.HandleSpecialCharacterForRequest(inventoryName));
                    ledgerRequestPart = ledgerRequestPart.Replace("@InventoryRate", inventoryRate.ToString());
                    ledgerRequestPart = ledgerRequestPart.Replace("@InventoryUOM", stringUtility.HandleSpecialCharacterForRequest(inventoryUom));

                    ledgerRequestPart = ledgerRequestPart.Replace("@Discount", (decimal.MinusOne * inventoryDiscount).ToString());
                    ledgerRequestPart = ledgerRequestPart.Replace("@InventoryAmount", inventoryAmount.ToString());
                    ledgerRequestPart = ledgerRequestPart.Replace("@InventoryQty", inventoryQty.ToString());
                    // The row's Purchase_Ledger_Name fills the @SaleLedgerName token of its block.
                    ledgerRequestPart = ledgerRequestPart.Replace("@SaleLedgerName", stringUtility.HandleSpecialCharacterForRequest(purchaseLedgerName));

                    ledgerRequestNodes += ledgerRequestPart;
                }

                // The insert point is looked up again after the ledger loop, so the inventory
                // blocks land after the last ledger entry that loop added.
                int endindex = mainRequest.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                mainRequest = mainRequest.Insert(endindex, ledgerRequestNodes);
                #endregion Invoice Items

                return mainRequest;
            }
            catch (Exception e)
            {
                // Logs and rethrows, leaving Upload to record the failure on the rows.
                string msg = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(msg);

                throw;
            }
        }

        /// <summary>
        /// Uploads the specified input rows to tally.
        /// </summary>
        /// <param name="rows">The collection of rows.</param>
        private void Upload(List<DataRow> rows)
        {
            try
            {
                // An empty group is rejected before rows[0] is read.
                if (rows == null || rows.Count == 0)
                {
                    throw new Exception("rows are null or there are no row in collection.");
                }

                // The transaction type is read from the first row only. Any value other than the
                // exact text DEBIT NOTES WITH INVENTORY throws.
                var transactionType = rows[0]["TransactionType"].ToString();

                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                string request = string.Empty;

                if (transactionType == "DEBIT NOTES WITH INVENTORY")
                {
                    request = GetDebitNotesWithInventoryRequest(rows);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                if (!string.IsNullOrWhiteSpace(request))
                {
                    // The rows are passed to uiHelper.SendRequest together with the finished XML.
                    uiHelper.SendRequest(rows, request);
                }
            }
            catch (Exception e)
            {
                // Exceptions are not rethrown. Every row of the group is marked Failed with the
                // detail, so btnUpload_Click goes on to the next invoice group.
                string msg = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(e);

                foreach (DataRow row in rows)
                {
                    row["StatusComments"] = msg;
                    row["Status"] = "Failed";
                }

                _logger.Error(msg);
            }
        }

        /// <summary>
        /// Sets the default voucher type.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                // Acts only when voucher types are loaded. With exactly one child voucher type,
                // that type is the default. With several, Debit Note is used, and only if it is
                // present. An empty list leaves the sheet unchanged.
                if (debitNotesChildVoucherTypes != null && debitNotesChildVoucherTypes.Count() == 1)
                {
                    var opType = debitNotesChildVoucherTypes[0];
                    int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    if (rowCount > 0)
                    {
                        // The column count comes from the first used row, which holds the headers.
                        int columnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int i = 0; i < columnCount; i++)
                        {
                            if ("Voucher_Type".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                // The header scan is zero-based but sheet ranges are one-based,
                                // hence i + 1. The index is kept in a form field. When no
                                // Voucher_Type header is found, the field keeps its earlier value,
                                // and the -1 check below skips only when that value is -1.
                                debitNoteChildVoucherTypeColumnIndex = i + 1;

                                break;
                            }
                        }

                        // Data rows are scanned from actualDataStartRow up to RowCount inclusive,
                        // stopping at the first row that is blank across all header columns. Only
                        // blank Voucher_Type cells are filled, so the user's values stay.
                        // InvalidateCell repaints each changed cell.
                        for (int row = actualDataStartRow; row < rowCount + 1; row++)
                        {
                            if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                            {
                                break;
                            }

                            if (debitNoteChildVoucherTypeColumnIndex != -1 &&
                                string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, debitNoteChildVoucherTypeColumnIndex].Value))
                            {
                                debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, debitNoteChildVoucherTypeColumnIndex].Value = opType.ToString();

                                debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, debitNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (debitNotesChildVoucherTypes != null && debitNotesChildVoucherTypes.Count() > 1)
                {
                    const string debitNote = "Debit Note";
                    // Debit Note must match exactly, with the same case. If it is absent, the
                    // method logs and leaves the sheet unchanged.
                    var debitNoteString = debitNotesChildVoucherTypes.FirstOrDefault(s => s.Equals(debitNote));

                    if (string.IsNullOrWhiteSpace(debitNoteString))
                    {
                        _logger.Info("debitNotesChildVoucherType is null, empty or whitespace. Not able to set Debit Note as Voucher Type.");
                        return;
                    }

                    // Same scan as the single-type branch, writing Debit Note instead.
                    int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    if (rowCount > 0)
                    {
                        int columnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int i = 0; i < columnCount; i++)
                        {
                            if ("Voucher_Type".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                debitNoteChildVoucherTypeColumnIndex = i + 1;

                                break;
                            }
                        }

                        for (int row = actualDataStartRow; row < rowCount + 1; row++)
                        {
                            if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                            {
                                break;
                            }

                            if (debitNoteChildVoucherTypeColumnIndex != -1 &&
                                string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, debitNoteChildVoucherTypeColumnIndex].Value))
                            {
                                debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, debitNoteChildVoucherTypeColumnIndex].Value = debitNoteString.ToString();
                                debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, debitNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting default voucher type. Exception: " + ExceptionUtility.GetExceptionDetail(e));

                throw;
            }
        }

        /// <summary>
        /// Sets the inventory unit if missing.
        /// </summary>
        private void SetInventoryUnitIfMissing()
        {
            try
            {
                // An empty sheet has no header row, so the method returns before Rows[1] is read.
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int inventoryNameColumn = -1;
                int inventoryUOMColumn = -1;

                // Both header columns are located, as one-based indexes. If either one is missing,
                // nothing is filled.
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Inventory_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumn = i + 1;
                    }
                    else if ("Inventory_UOM".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUOMColumn = i + 1;
                    }
                }

                if (inventoryNameColumn != -1 && inventoryUOMColumn != -1)
                {
                    int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                        {
                            break;
                        }

                        var inventoryName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumn].DisplayText;
                        var inventoryUOM = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUOMColumn].DisplayText;

                        // Only rows with an inventory name and a blank unit are filled. The
                        // trimmed name must equal a stock item's Name exactly, with the same case.
                        // The first match's BaseUnits, trimmed, is written and the search stops.
                        if (!string.IsNullOrWhiteSpace(inventoryName) && string.IsNullOrWhiteSpace(inventoryUOM))
                        {
                            foreach (var stockItem in stockItems)
                            {
                                if (stockItem != null && inventoryName.Trim().Equals(stockItem.Name))
                                {
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUOMColumn].Value = stockItem.BaseUnits.Trim();
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUOMColumn);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting inventory unit is missing. Exception: " + ExceptionUtility.GetExceptionDetail(e));

                throw;
            }
        }

        /// <summary>
        /// Hands the company check to uiHelper with this form's EntityMetadata. Errors are logged
        /// and rethrown to the click handlers, which show them.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));

                throw;
            }
        }

        #endregion

        #region Button Event Handlers

        /// <summary>
        /// Handles the Click event of the btnVerify control to verify the debit notes sheet.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                // The company check runs first, so the sheet is not touched when the companies
                // differ.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                // Defaults are written into the sheet before validation, so the filled
                // Voucher_Type and Inventory_UOM values are validated too. Validation gets true
                // here and false on upload.
                SetDefaultVoucherType();
                SetInventoryUnitIfMissing();
                PopulateResultDataTableAndValidateData(true);
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException exp)
            {
                // The DuplicateColumnException catch comes before the general one. A duplicate
                // header therefore gives a short message naming the column instead of the full
                // exception detail.
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + exp.ColumnName, true);
            }
            catch (Exception exp)
            {
                string errorMessage = "Exception while verifying the input sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnUpload control to upload the debit notes sheet.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                // Upload does not fill voucher type or unit defaults; it uses the sheet as it
                // stands. It stops when validation fails or produces no rows.
                bool isValid = PopulateResultDataTableAndValidateData(false);

                if (!isValid)
                {
                    return;
                }

                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                // The progress bar's range is the number of result rows, and it advances by group
                // size below.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count, false);
                SaveTemplateFile();
                string dateString = DateTime.Now.ToString("ddMMyyyy_HHmmss");

                // The result file is named from the local time in ddMMyyyy_HHmmss form and placed
                // in the Output folder under AppDataFolder.
                string outputFolder = Path.Combine(AppDataFolder, "Output");
                string fileName = dateString + ".csv";
                var outputFilePath = Path.Combine(outputFolder, fileName);

                // Rows are grouped by Original_Invoice_Number, so each invoice becomes one
                // voucher. The list collects the invoice numbers of rows that are not NotStarted
                // after validation.
                Dictionary<string, List<DataRow>> extendedOriginalInvoiceDataRow = new Dictionary<string, List<DataRow>>();
                List<string> invalidOriginalInvoices = new List<string>();

                int i = 1;

                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", i));
                    Validator.Validate(row, EntityMetadata);

                    // A row whose Status is no longer NotStarted after Validator.Validate stays
                    // out of the groups. Its invoice number is recorded, so the other rows of that
                    // invoice are failed below.
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", i));
                        invalidOriginalInvoices.Add(row["Original_Invoice_Number"].ToString());
                    }
                    else
                    {
                        // The optional preprocessor runs on each NotStarted row before grouping,
                        // so Upload sees the processed values.
                        if (this.PreProcessorUploader != null)
                        {
                            _logger.Info("Start Preprocessing the row.");
                            this.PreProcessorUploader.Process(row);
                            _logger.Info("Successfull preprocessed the row.");
                        }

                        var originalInvoice = row["Original_Invoice_Number"].ToString();

                        if (!extendedOriginalInvoiceDataRow.ContainsKey(originalInvoice))
                        {
                            extendedOriginalInvoiceDataRow[originalInvoice] = new List<DataRow>();
                        }

                        extendedOriginalInvoiceDataRow[originalInvoice].Add(row);

                        i++;
                    }
                }

                foreach (var originalInvoice in extendedOriginalInvoiceDataRow.Keys)
                {
                    // Groups whose invoice number was recorded are failed as a whole and not sent.
                    // For example, in an invoice with three rows where one fails validation, the
                    // two valid rows are grouped and then both marked Failed, while the third
                    // keeps its validation status. The other groups go through Upload.
                    if (!invalidOriginalInvoices.Contains(originalInvoice.ToString()))
                    {
                        var rows = extendedOriginalInvoiceDataRow[originalInvoice];

                        Upload(rows);

                        IncrementProgressBarValue(rows.Count);
                    }
                    else
                    {
                        var rows = extendedOriginalInvoiceDataRow[originalInvoice];

                        if (rows != null)
                        {
                            foreach (var row in rows)
                            {
                                row["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                row["Status"] = "Failed";
                            }
                        }

                        IncrementProgressBarValue(rows.Count);
                    }
                }

                int success = 0;
                int failed = 0;
                // Status totals are computed before the progress bar is reset and the table is
                // exported.
                PopulateUploadStatusDetails(out success, out failed);
                ResetProgressBar();

                // Exports ResultDataTable, whose rows now carry the upload outcome, to the CSV
                // path.
                uiHelper.Export(outputFilePath, ResultDataTable);

                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFilePath + ". Do you want to Open it?", "Success",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Process.Start on the file path opens the CSV in the application associated
                    // with .csv files.
                    Process.Start(outputFilePath);
                }
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException exp)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + exp.ColumnName, true);
            }
            catch (Exception exp)
            {
                string errorMessage = "Exception while uploading the file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                // Stock items, voucher types and dropdown lists are refreshed first. Then the
                // sheet is reopened from the CSV template, replacing what is on screen.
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
            catch (Exception exp)
            {
                string errorMessage = "Exception while resetting the sales spread sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #endregion Button Event Handlers
    }
}
