/*
 * Imports a downloaded GSTR1 sheet into the e-invoice sales spreadsheet, giving one output row to
 * each distinct pair of invoice number and recipient GSTIN. LoadGSTR1File reads the sheet into a
 * DataTable and passes each row's columns through GSTR1SalesFormFieldMap. For an invoice not seen
 * before it writes the header fields; for a repeat it adds Cess, taxable values and tax amounts
 * onto the row that already holds that invoice. The rate column goes to
 * SetSalesLedgerAndTaxColumnValues, which picks sales and tax ledger columns from GSTR1Setting by
 * rate and by whether Central Tax is positive, and collects unmatched rates for one error message
 * at the end. Customer names come from a GSTIN-to-ledger map built before any row is read, with
 * the receiver name as fallback; GSTR1SalesFormFieldMap must already be filled, since
 * LoadGSTR1File does not call SetGSTR1SalesFormFieldMap itself.
 */
using BusinessEntity;
using BusinessEntity.GSTR1;
using BusinessLayer;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Tools;
using TallyServiceLayer;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid.Helpers;

namespace JaldeTix.Tally.GSTR1.EInvoice
{
    public partial class Gstr1EInvoiceSalesForm : Form
    {
        /// <summary>
        /// Load the GSTR1 information into GSTR1 E-Invoice Sales Form from Downloaded GSTR1 file.
        /// Populate sales ledger value.
        /// Populate Tax column value.
        /// Populate Place Of Supply column value.
        /// Populate PartyGSTN column value.
        /// </summary>
        private void LoadGSTR1File()
        {
            try
            {
                // SetColumnIndex must run first because every cell write below addresses the sheet
                // through the column index fields, and a field still at -1 makes its case skip
                // that column.
                SetColumnIndex();
                // The GSTIN lookup map is rebuilt before any row is processed, so
                // PopulateCustomerNameFromGSTIn can fill customer names while rows are written.
                SetGstInToCustomerNameMap();
                // Both collections are cleared so the final error message lists only rates that
                // were missed during this load.
                missingSalesLedgersInSheet.Clear();
                missingTaxLedgersInSheet.Clear();
                DataTable dt = ReadGSTR1Sheet();
                SetSheetMaxRowCount(dt);
                // currentRow is the next free output row. It advances only when a new invoice key
                // is written; merged rows borrow an earlier row and then restore it.
                int currentRow = actualDataStartRow;
                int count = 0;
                int totalCount = dt.Rows.Count;
                int addedRow;

                foreach (DataRow row in dt.Rows)
                {
                    // The post-increment makes the logged position zero-based, so the first row
                    // logs as "Processing row: 0 out of N".
                    _logger.Info(string.Format("Processing row: {0} out of {1}", count++, totalCount));
                    string customerGSTIN = string.Empty;
                    string placeOfSupplyStateCode = string.Empty;
                    // Blank or whitespace invoice numbers and GSTINs are normalised to empty
                    // strings so that they form a stable part of the merge key.
                    string invoiceNumber = row["Invoice number"].ToString();
                    if (string.IsNullOrWhiteSpace(invoiceNumber))
                    {
                        invoiceNumber = string.Empty;
                    }

                    string customerGSTN = row["GSTIN/UIN of Recipient"].ToString();

                    if (string.IsNullOrWhiteSpace(customerGSTN))
                    {
                        customerGSTN = string.Empty;
                    }

                    // For example, invoice "101" with GSTIN "X1" gives the key "101-X1". A row
                    // with both values blank gives "-", so all such rows merge into one output
                    // row.
                    string invoiceNumberGstnKey = invoiceNumber + "-" + customerGSTN;

                    // A key already in invoiceNumberRowNumberMap means this DataTable row is
                    // another line of an invoice that already has an output row. Its amounts are
                    // added to that row instead of opening a new one.
                    if (!string.IsNullOrWhiteSpace(invoiceNumberGstnKey) && invoiceNumberRowNumberMap.ContainsKey(invoiceNumberGstnKey))
                    {
                        // The free-row pointer is saved and currentRow jumps back to the invoice's
                        // row. For example, with INV1 written at row 3 and INV2 at row 4, a second
                        // INV1 line sets addedRow to 5, writes at row 3, and then restores 5.
                        addedRow = currentRow;
                        currentRow = invoiceNumberRowNumberMap[invoiceNumberGstnKey];
                        foreach (DataColumn column in dt.Columns)
                        {
                            // Header lookup upper-cases the DataTable column name, which makes
                            // matching against the upper-cased map keys case-insensitive. Unmapped
                            // columns are ignored.
                            if (GSTR1SalesFormFieldMap.ContainsKey(column.ColumnName.ToUpper()))
                            {
                                string salesFormField = GSTR1SalesFormFieldMap[column.ColumnName.ToUpper()];
                                switch (salesFormField)
                                {
                                    case "Place_of_Supply":
                                        {
                                            // This continue sits inside a switch within the
                                            // foreach, so it moves on to the next DataTable column
                                            // and skips this field when the sheet has no such
                                            // column.
                                            if (placeOfSupplyColumnIndex == -1) continue;
                                            // On a repeated invoice the place of supply is only
                                            // captured for the Rate case; the sheet cell written
                                            // by the first line is left unchanged.
                                            placeOfSupplyStateCode = row[column.ColumnName].ToString();
                                            break;
                                        }
                                    case "Customer_GSTIN":
                                        {
                                            if (customerGstInColumnIndex == -1) continue;
                                            // The GSTIN cell is not rewritten here, so
                                            // PopulateCustomerNameFromGSTIn reads the GSTIN
                                            // already in the sheet from the invoice's first line.
                                            customerGSTIN = row[column.ColumnName].ToString();
                                            PopulateCustomerNameFromGSTIn(currentRow);
                                            break;
                                        }
                                    case "Cess":
                                        {
                                            if (cessColumnIndex == -1) continue;
                                            // Cess is accumulated across invoice lines. Empty or
                                            // unparsable text counts as 0 because TryParse sets
                                            // the out value to 0 on failure. For example, an
                                            // existing "10.50" plus a new "2" stores "12.50".
                                            string existingCellValue = salesSpreadSheet.ActiveSheet.Range[currentRow, cessColumnIndex].Value;
                                            decimal existingCessValue = 0;
                                            if (!string.IsNullOrWhiteSpace(existingCellValue))
                                            {
                                                decimal.TryParse(existingCellValue, out existingCessValue);
                                            }
                                            string newCessValue = row[column.ColumnName].ToString();
                                            decimal newCessAmount = 0;
                                            if (!string.IsNullOrWhiteSpace(newCessValue))
                                            {
                                                decimal.TryParse(newCessValue, out newCessAmount);
                                            }
                                            newCessAmount = newCessAmount + existingCessValue;
                                            salesSpreadSheet.ActiveSheet.Range[currentRow, cessColumnIndex].Value = newCessAmount.ToString();
                                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, cessColumnIndex);
                                            break;
                                        }
                                    case "Rate":
                                        {
                                            // customerGSTIN and placeOfSupplyStateCode hold values
                                            // here only when their columns come before the Rate
                                            // column in dt.Columns order; otherwise empty strings
                                            // are passed.
                                            SetSalesLedgerAndTaxColumnValues(customerGSTIN, placeOfSupplyStateCode, row, column, currentRow);
                                            break;
                                        }
                                }
                            }
                        }
                        // The receiver-name fallback runs after all columns are handled, so a name
                        // found through the GSTIN takes priority.
                        SetBlankCustomerName(currentRow);
                        // Restores the free-row pointer so the next new invoice is written below
                        // the existing ones.
                        currentRow = addedRow;
                    }
                    else
                    {
                        // The row is recorded before any column is written so that later lines
                        // with the same key merge into it.
                        invoiceNumberRowNumberMap[invoiceNumberGstnKey] = currentRow;
                        foreach (DataColumn column in dt.Columns)
                        {
                            if (GSTR1SalesFormFieldMap.ContainsKey(column.ColumnName.ToUpper()))
                            {
                                string salesFormField = GSTR1SalesFormFieldMap[column.ColumnName.ToUpper()];
                                switch (salesFormField)
                                {
                                    case "Invoice_Date":
                                        {
                                            if (invoiceDateColumnIndex == -1) continue;
                                            // Convert.ToDateTime throws on DBNull or unparsable
                                            // text. The catch below logs and rethrows, which stops
                                            // the whole load. The value is stored as a two-digit
                                            // day, abbreviated month and two-digit year.
                                            salesSpreadSheet.ActiveSheet.Range[currentRow, invoiceDateColumnIndex].Value = Convert.ToDateTime(row[column.ColumnName]).ToString("dd-MMM-yy");
                                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, invoiceDateColumnIndex);
                                            break;
                                        }
                                    case "Invoice_Number":
                                        {
                                            if (invoiceNumberColumnIndex == -1) continue;
                                            salesSpreadSheet.ActiveSheet.Range[currentRow, invoiceNumberColumnIndex].Value = row[column.ColumnName].ToString();
                                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, invoiceNumberColumnIndex);
                                            break;
                                        }
                                    case "Place_of_Supply":
                                        {
                                            if (placeOfSupplyColumnIndex == -1) continue;
                                            // The raw place-of-supply text is kept for the Rate
                                            // case and also written unchanged into the sheet.
                                            placeOfSupplyStateCode = row[column.ColumnName].ToString();
                                            salesSpreadSheet.ActiveSheet.Range[currentRow, placeOfSupplyColumnIndex].Value = row[column.ColumnName].ToString();
                                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, placeOfSupplyColumnIndex);
                                            break;
                                        }
                                    case "Customer_GSTIN":
                                        {
                                            if (customerGstInColumnIndex == -1) continue;
                                            customerGSTIN = row[column.ColumnName].ToString();
                                            salesSpreadSheet.ActiveSheet.Range[currentRow, customerGstInColumnIndex].Value = row[column.ColumnName].ToString();
                                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, customerGstInColumnIndex);
                                            // The GSTIN is written first because
                                            // PopulateCustomerNameFromGSTIn reads it back from the
                                            // sheet cell, not from the DataRow.
                                            PopulateCustomerNameFromGSTIn(currentRow);
                                            break;
                                        }
                                    // Several field names share the one receiver name column;
                                    // whichever mapped column comes last in dt.Columns order wins.
                                    case "Reciever Name":
                                    case "Receiver Name":
                                    case "Trade/Legal name":
                                        {
                                            if (receiverNameColumnIndex == -1) continue;
                                            salesSpreadSheet.ActiveSheet.Range[currentRow, receiverNameColumnIndex].Value = row[column.ColumnName].ToString();
                                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, receiverNameColumnIndex);
                                            break;
                                        }
                                    case "Total":
                                        {
                                            if (totalColumnIndex == -1) continue;
                                            // The Total column receives the "Invoice value" text
                                            // as it is. Unlike Cess and the tax amounts, it is not
                                            // summed when later lines of the same invoice merge.
                                            salesSpreadSheet.ActiveSheet.Range[currentRow, totalColumnIndex].Value = row[column.ColumnName].ToString();
                                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, totalColumnIndex);
                                            break;
                                        }
                                    case "Cess":
                                        {
                                            if (cessColumnIndex == -1) continue;
                                            // On the first line of an invoice Cess overwrites the
                                            // cell; later lines add to it in the merge branch
                                            // above.
                                            salesSpreadSheet.ActiveSheet.Range[currentRow, cessColumnIndex].Value = row[column.ColumnName].ToString();
                                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, cessColumnIndex);
                                            break;
                                        }
                                    case "Rate":
                                        {
                                            // The Rate column drives the sales ledger and tax
                                            // amounts, which are always added to existing cell
                                            // values, so first and repeated lines share the same
                                            // helper.
                                            SetSalesLedgerAndTaxColumnValues(customerGSTIN, placeOfSupplyStateCode, row, column, currentRow);
                                            break;
                                        }
                                }
                            }
                        }
                        SetBlankCustomerName(currentRow);
                        // Only a newly written invoice consumes an output row.
                        currentRow = currentRow + 1;
                    }

                }
                // These run only after every DataTable row has been processed, so they see the
                // final set of filled columns.
                DeleteUnusedSalesLedgers();
                DeleteUnusedTaxLedgers();
                // A single message reports both kinds of missing ledger once, instead of once per
                // row.
                if (missingSalesLedgersInSheet.Any() || missingTaxLedgersInSheet.Any())
                {
                    string errorMessage = string.Empty;
                    if (missingSalesLedgersInSheet.Any())
                    {
                        // The same rate can be missing on many rows, so the sales list is
                        // de-duplicated; the tax collection is keyed, so its keys are already
                        // unique.
                        missingSalesLedgersInSheet = missingSalesLedgersInSheet.Distinct().ToList();
                        // For example, the result could read "Following Sales Ledger is missing: "
                        // followed by a new line and then "Local Sale-18,Interstate Sale-5".
                        errorMessage = "Following Sales Ledger is missing: ";
                        errorMessage += Environment.NewLine;
                        foreach (String missingLedger in missingSalesLedgersInSheet)
                        {
                            errorMessage = errorMessage + missingLedger + ",";
                        }
                        errorMessage = errorMessage.TrimEnd(new Char[] { ',' });
                    }
                    // The line break separates the two sections only when a sales section was
                    // written.
                    if (errorMessage.Length > 0)
                    {
                        errorMessage += Environment.NewLine;
                    }
                    if (missingTaxLedgersInSheet.Any())
                    {
                        // Tax keys have the form "TaxType-rate", such as "SGST-18,CGST-18", joined
                        // by commas with the trailing comma trimmed.
                        errorMessage += "Following Tax Ledger is missing: ";
                        foreach (string missingLedger in missingTaxLedgersInSheet.Keys)
                        {
                            errorMessage = errorMessage + missingLedger + ",";
                        }
                        errorMessage = errorMessage.TrimEnd(new Char[] { ',' });
                    }
                    ShowErrorMessage(errorMessage, true);
                }
                // The default voucher type is set after any missing-ledger message, on every load
                // that completes without an exception.
                SetDefaultVoucherType();
            }
            catch (Exception ex)
            {
                // The failure is logged with full detail and rethrown so that the caller decides
                // how to present it.
                _logger.Error("Exception while loading GSTR1 file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Set PartyGSTN, Sales Ledger and related Tax Column values. 
        /// </summary>
        /// <param name="customerGSTIN"></param>
        /// <param name="placeOfSupply"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="currentRow"></param>
        private void SetSalesLedgerAndTaxColumnValues(string customerGSTIN, string placeOfSupply, DataRow row, DataColumn column, int currentRow)
        {
            // Adds one DataTable row's taxable value to the sales ledger column chosen by rate,
            // and its SGST/CGST or IGST amount to the matching tax columns. Every amount is added
            // to what the cell already holds, which lets several lines of one invoice sum into one
            // sheet row. Rates without a configured column are recorded in the missing-ledger
            // collections.
            try
            {
                if (!string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    // Keeps the text after the first hyphen, so "27-Maharashtra" becomes
                    // "Maharashtra". Without a hyphen IndexOf returns -1, and the whole string is
                    // kept.
                    placeOfSupply = placeOfSupply.Substring(placeOfSupply.IndexOf("-") + 1);
                    placeOfSupply = placeOfSupply.Trim();
                }
                // Whether the sale is local is decided only from the row's Central Tax amount, not
                // from the place of supply.
                bool isLocalState = IsLocalState(row);
                // The rate string is taken from the current Rate column cell and must match one of
                // the exact forms GetSalesColumnName recognises.
                string salesColumnName = GetSalesColumnName(row[column.ColumnName].ToString(), isLocalState);
                Dictionary<string, string> taxColumnNames;
                if (!string.IsNullOrWhiteSpace(salesColumnName))
                {
                    // A configured ledger name whose header is not found in the sheet returns -1,
                    // and the amount is then dropped without being recorded as missing.
                    int salesColumnIndex = GetSheetIndex(salesColumnName);
                    if (salesColumnIndex != -1)
                    {

                        // For example, an existing cell of "1000" plus a Taxable Value of "500"
                        // stores "1500". Unparsable text on either side counts as 0.
                        string existingValue = salesSpreadSheet.ActiveSheet.Range[currentRow, salesColumnIndex].Value;
                        decimal existingAmount = 0.0M;
                        if (!string.IsNullOrWhiteSpace(existingValue))
                        {
                            decimal.TryParse(existingValue, out existingAmount);
                        }

                        // "Taxable Value" is indexed directly, so a sheet without that column
                        // throws here; the tax columns below are checked with Contains first.
                        string taxableValue = row["Taxable Value"].ToString();
                        decimal taxableValueAmount = 0.0M;
                        if (!string.IsNullOrWhiteSpace(taxableValue))
                        {
                            decimal.TryParse(taxableValue, out taxableValueAmount);
                        }
                        taxableValueAmount = taxableValueAmount + existingAmount; // Since we are summing multiple invoice rows, so should not over write the value.

                        salesSpreadSheet.ActiveSheet.Range[currentRow, salesColumnIndex].Value = taxableValueAmount.ToString();
                        salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, salesColumnIndex);
                    }
                }
                else
                {
                    // Records the sale type with the raw rate, such as "Interstate Sale-18". An
                    // unrecognised rate like "18.0" also ends up here.
                    string type = (isLocalState == true) ? "Local Sale" : "Interstate Sale";
                    missingSalesLedgersInSheet.Add(type + "-" + row[column.ColumnName].ToString());
                }

                // Rate 0 has no tax mapping, so it yields an empty map and neither writes tax
                // amounts nor records any missing tax ledger.
                taxColumnNames = GetTaxColumnNames(row[column.ColumnName].ToString(), isLocalState);
                foreach (string key in taxColumnNames.Keys)
                {
                    string columnName = taxColumnNames[key];
                    // An empty configured column name for a tax type marks that tax ledger as
                    // missing for this rate.
                    if (!string.IsNullOrWhiteSpace(columnName))
                    {
                        int sheetIndex = GetSheetIndex(columnName);
                        if (sheetIndex != -1)
                        {
                            string existingValue = salesSpreadSheet.ActiveSheet.Range[currentRow, sheetIndex].Value;
                            decimal existingAmount = 0.0M;
                            if (!string.IsNullOrWhiteSpace(existingValue))
                            {
                                decimal.TryParse(existingValue, out existingAmount);
                            }
                            // The map key picks the source amount column. If the DataTable lacks
                            // that column the amount is 0, and the cell is rewritten with its
                            // existing value.
                            if ("SGST".Equals(key))
                            {
                                string amt = string.Empty;
                                decimal amount = 0.0M;
                                if (row.Table.Columns.Contains("State/UT Tax"))
                                {
                                    amt = row["State/UT Tax"].ToString();
                                }
                                if (!string.IsNullOrWhiteSpace(amt))
                                {
                                    decimal.TryParse(amt, out amount);
                                }
                                amount = amount + existingAmount; // Since we are summing multiple invoice rows, so should not over write the value.
                                salesSpreadSheet.ActiveSheet.Range[currentRow, sheetIndex].Value = amount.ToString();
                                salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, sheetIndex);
                            }
                            else if ("CGST".Equals(key))
                            {
                                string amt = string.Empty;
                                decimal amount = 0.0M;
                                if (row.Table.Columns.Contains("Central Tax"))
                                {
                                    amt = row["Central Tax"].ToString();
                                }
                                if (!string.IsNullOrWhiteSpace(amt))
                                {
                                    decimal.TryParse(amt, out amount);
                                }
                                amount = amount + existingAmount; // Since we are summing multiple invoice rows, so should not over write the value.
                                salesSpreadSheet.ActiveSheet.Range[currentRow, sheetIndex].Value = amount.ToString();
                                salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, sheetIndex);
                            }
                            else if ("IGST".Equals(key))
                            {
                                string amt = string.Empty;
                                decimal amount = 0.0M;
                                if (row.Table.Columns.Contains("Integrated Tax"))
                                {
                                    amt = row["Integrated Tax"].ToString();
                                }
                                if (!string.IsNullOrWhiteSpace(amt))
                                {
                                    decimal.TryParse(amt, out amount);
                                }
                                amount = amount + existingAmount; // Since we are summing multiple invoice rows, so should not over write the value.
                                salesSpreadSheet.ActiveSheet.Range[currentRow, sheetIndex].Value = amount.ToString();
                                salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, sheetIndex);
                            }
                        }
                    }
                    else
                    {
                        // Keyed as tax type plus rate, such as "CGST-12", so repeated rows do not
                        // add duplicate entries.
                        string key1 = key + "-" + row[column.ColumnName].ToString();
                        missingTaxLedgersInSheet[key1] = row[column.ColumnName].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sales ledger and tax columns values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get the sheet index for corresponding column name.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        private int GetSheetIndex(string columnName)
        {
            // Returns the 1-based sheet column whose header display text exactly matches
            // columnName, with case counted; it returns -1 when nothing matches.
            try
            {
                int sheetIndex = -1;
                // An empty grid has no header row to search, so the method returns -1 straight
                // away.
                if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    // The search covers only as many columns as the used range has in the header
                    // row.
                    int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < columnCount; i++)
                    {
                        // The loop index is 0-based for the Columns array, while Range[row,
                        // column] elsewhere is 1-based, hence the i + 1 below.
                        if (columnName.Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            sheetIndex = i + 1; // Starting index is 1, should be set 1.
                            break;
                        }
                    }
                }
                return sheetIndex;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting sheet index. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Set Sales Form Field Map.
        /// </summary>
        private void SetGSTR1SalesFormFieldMap()
        {
            try
            {
                // Keys are upper-cased because LoadGSTR1File looks up the upper-cased DataTable
                // column name. "Invoice value" maps to Total and "Cess Amount" maps to Cess, and
                // indexer assignment makes repeated calls overwrite instead of throwing.
                GSTR1SalesFormFieldMap["GSTIN/UIN of Recipient".ToUpper()] = "Customer_GSTIN";
                GSTR1SalesFormFieldMap["Invoice Number".ToUpper()] = "Invoice_Number";
                GSTR1SalesFormFieldMap["Invoice Date".ToUpper()] = "Invoice_Date";
                GSTR1SalesFormFieldMap["Place of Supply".ToUpper()] = "Place_of_Supply";
                GSTR1SalesFormFieldMap["Reciever Name".ToUpper()] = "Reciever Name";
                GSTR1SalesFormFieldMap["Receiver Name".ToUpper()] = "Receiver Name";
                GSTR1SalesFormFieldMap["Rate".ToUpper()] = "Rate";
                GSTR1SalesFormFieldMap["Invoice value".ToUpper()] = "Total";
                GSTR1SalesFormFieldMap["Cess Amount".ToUpper()] = "Cess";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting GSTR1 Sales Form Field Map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Check whether the state is local or not.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private bool IsLocalState(DataRow row)
        {
            try
            {
                decimal centralTax = 0.0M;
                // A blank, DBNull or unparsable Central Tax parses to 0 and is treated as
                // interstate. "Central Tax" is indexed directly, so a sheet without that column
                // throws.
                decimal.TryParse(row["Central Tax"].ToString(), out centralTax);
                return (centralTax > 0.0M);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is local state. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get the column name for sales ledger based on the rate.
        /// </summary>
        /// <param name="rateString"></param>
        /// <param name="isLocalState"></param>
        /// <returns></returns>
        private string GetSalesColumnName(string rateString, bool isLocalState)
        {
            try
            {
                // Returns an empty string when settings are absent, when no setting exists for the
                // sale type, or when the rate is not recognised; the caller treats empty as a
                // missing ledger.
                string columnName = string.Empty;
                GSTR1EInvoiceSalesLedgerSetting gstr1EInvoiceSalesLedgerSetting = null;
                if (GSTR1Setting != null && GSTR1Setting.Gstr1EInvoiceSalesLedgerSettings != null)
                {
                    if (isLocalState)
                    {
                        // Only the first setting whose State is "Local Sale" (or "Interstate Sale"
                        // below) is used.
                        gstr1EInvoiceSalesLedgerSetting = GSTR1Setting.Gstr1EInvoiceSalesLedgerSettings.FirstOrDefault(pls => pls.State.Equals("Local Sale"));
                    }
                    else
                    {
                        gstr1EInvoiceSalesLedgerSetting = GSTR1Setting.Gstr1EInvoiceSalesLedgerSettings.FirstOrDefault(pls => pls.State.Equals("Interstate Sale"));
                    }
                    if (gstr1EInvoiceSalesLedgerSetting == null)
                    {
                        _logger.Info(string.Format("Do not find the Sales Ledger Setting for isLocalState : {0}",isLocalState));
                        return columnName;
                    }

                    // Rates are matched as exact strings, and only the whole and two-decimal forms
                    // of 0, 3, 5, 12, 18 and 28 are accepted. For example, "18.00" selects
                    // Sales18Pct, while "18.5" or "18.0" returns empty.
                    if ("0".Equals(rateString) || "0.00".Equals(rateString))
                    {
                        columnName = gstr1EInvoiceSalesLedgerSetting.Sales0Pct;
                    }
                    else if ("3".Equals(rateString) || "3.00".Equals(rateString))
                    {
                        columnName = gstr1EInvoiceSalesLedgerSetting.Sales3Pct;
                    }
                    else if ("5".Equals(rateString) || "5.00".Equals(rateString))
                    {
                        columnName = gstr1EInvoiceSalesLedgerSetting.Sales5Pct;
                    }
                    else if ("12".Equals(rateString) || "12.00".Equals(rateString))
                    {
                        columnName = gstr1EInvoiceSalesLedgerSetting.Sales12Pct;
                    }
                    else if ("18".Equals(rateString) || "18.00".Equals(rateString))
                    {
                        columnName = gstr1EInvoiceSalesLedgerSetting.Sales18Pct;
                    }
                    else if ("28".Equals(rateString) || "28.00".Equals(rateString))
                    {
                        columnName = gstr1EInvoiceSalesLedgerSetting.Sales28Pct;
                    }
                }

                return columnName;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting column name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get tax columns name based on rate.
        /// </summary>
        /// <param name="rateString"></param>
        /// <param name="isLocalState"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetTaxColumnNames(string rateString, bool isLocalState)
        {
            try
            {
                // Returns a map from tax type to configured column name. For example, a local "12"
                // rate gives SGST and CGST entries holding each setting's Rate12Pct.
                Dictionary<string, string> columnNameMap = new Dictionary<string, string>();
                List<GSTR1EInvoiceTaxLedgerSetting> gstr1EInvoiceTaxLedgerSettingList = new List<GSTR1EInvoiceTaxLedgerSetting>();
                if (GSTR1Setting != null && GSTR1Setting.Gstr1EInvoiceTaxLedgerSettings != null)
                {
                    if (isLocalState)
                    {
                        // A local sale uses the first SGST and first CGST settings; an interstate
                        // sale uses the first IGST setting.
                        GSTR1EInvoiceTaxLedgerSetting gstr1EInvoiceTaxLedgerSettingSGST = GSTR1Setting.Gstr1EInvoiceTaxLedgerSettings.FirstOrDefault(tls => "SGST".Equals(tls.TaxType));
                        GSTR1EInvoiceTaxLedgerSetting gstr1EInvoiceTaxLedgerSettingCGST = GSTR1Setting.Gstr1EInvoiceTaxLedgerSettings.FirstOrDefault(tls => "CGST".Equals(tls.TaxType));
                        if (gstr1EInvoiceTaxLedgerSettingSGST != null)
                        {
                            gstr1EInvoiceTaxLedgerSettingList.Add(gstr1EInvoiceTaxLedgerSettingSGST);
                        }
                        if (gstr1EInvoiceTaxLedgerSettingCGST != null)
                        {
                            gstr1EInvoiceTaxLedgerSettingList.Add(gstr1EInvoiceTaxLedgerSettingCGST);
                        }
                    }
                    else
                    {
                        GSTR1EInvoiceTaxLedgerSetting gstr1EInvoiceTaxLedgerSetting = GSTR1Setting.Gstr1EInvoiceTaxLedgerSettings.FirstOrDefault(tls => "IGST".Equals(tls.TaxType));
                        if (gstr1EInvoiceTaxLedgerSetting != null)
                        {
                            gstr1EInvoiceTaxLedgerSettingList.Add(gstr1EInvoiceTaxLedgerSetting);
                        }
                    }

                    // With no matching setting an empty map is returned, so the caller neither
                    // writes tax amounts nor reports missing tax ledgers.
                    if (!gstr1EInvoiceTaxLedgerSettingList.Any())
                    {
                        _logger.Info(string.Format("Do not find the Tax Ledger Setting for isLocalState : {0}", isLocalState));
                        return columnNameMap;
                    }

                    foreach (GSTR1EInvoiceTaxLedgerSetting gstr1EInvoiceTaxLedgerSetting in gstr1EInvoiceTaxLedgerSettingList)
                    {
                        // Unlike the sales lookup there is no 0 branch, so a zero rate or an
                        // unrecognised rate adds no entry for any tax type.
                        if ("3".Equals(rateString) || "3.00".Equals(rateString))
                        {
                            columnNameMap[gstr1EInvoiceTaxLedgerSetting.TaxType] = gstr1EInvoiceTaxLedgerSetting.Rate3Pct;
                        }
                        else if ("5".Equals(rateString) || "5.00".Equals(rateString))
                        {
                            columnNameMap[gstr1EInvoiceTaxLedgerSetting.TaxType] = gstr1EInvoiceTaxLedgerSetting.Rate5Pct;
                        }
                        else if ("12".Equals(rateString) || "12.00".Equals(rateString))
                        {
                            columnNameMap[gstr1EInvoiceTaxLedgerSetting.TaxType] = gstr1EInvoiceTaxLedgerSetting.Rate12Pct;
                        }
                        else if ("18".Equals(rateString) || "18.00".Equals(rateString))
                        {
                            columnNameMap[gstr1EInvoiceTaxLedgerSetting.TaxType] = gstr1EInvoiceTaxLedgerSetting.Rate18Pct;
                        }
                        else if ("28".Equals(rateString) || "28.00".Equals(rateString))
                        {
                            columnNameMap[gstr1EInvoiceTaxLedgerSetting.TaxType] = gstr1EInvoiceTaxLedgerSetting.Rate28Pct;
                        }
                    }
                    
                }
                return columnNameMap;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting column name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Set State and GST Number map.
        /// </summary>
        private void SetStateAndGstNumberMap()
        {
            // Fills StateAndGstNumberMap with upper-case state names mapped to two-character code
            // strings, which keeps the leading zeros. Indexer assignment means calling it again
            // does not throw.
            try
            {
                // Add the state and GST Number.
                StateAndGstNumberMap["JAMMU AND KASHMIR"] = "01";
                StateAndGstNumberMap["HIMACHAL PRADESH"] = "02";
                StateAndGstNumberMap["PUNJAB"] = "03";
                StateAndGstNumberMap["CHANDIGARH"] = "04";
                StateAndGstNumberMap["UTTARAKHAND"] = "05";
                StateAndGstNumberMap["HARYANA"] = "06";
                StateAndGstNumberMap["DELHI"] = "07";
                StateAndGstNumberMap["RAJASTHAN"] = "08";
                StateAndGstNumberMap["UTTAR PRADESH"] = "09";
                StateAndGstNumberMap["BIHAR"] = "10";
                StateAndGstNumberMap["SIKKIM"] = "11";
                StateAndGstNumberMap["ARUNACHAL PRADESH"] = "12";
                StateAndGstNumberMap["NAGALAND"] = "13";
                StateAndGstNumberMap["MANIPUR"] = "14";
                StateAndGstNumberMap["MIZORAM"] = "15";
                StateAndGstNumberMap["TRIPURA"] = "16";
                StateAndGstNumberMap["MEGHALAYA"] = "17";
                StateAndGstNumberMap["ASSAM"] = "18";
                StateAndGstNumberMap["WEST BENGAL"] = "19";
                StateAndGstNumberMap["JHARKHAND"] = "20";
                StateAndGstNumberMap["ODISHA"] = "21";
                StateAndGstNumberMap["CHATTISGARH"] = "22";
                StateAndGstNumberMap["MADHYA PRADESH"] = "23";
                StateAndGstNumberMap["GUJARAT"] = "24";
                StateAndGstNumberMap["DADRA AND NAGAR HAVELI AND DAMAN & DIU"] = "26";
                StateAndGstNumberMap["DADRA AND NAGAR HAVELI AND DAMAN & DIU"] = "26";
                StateAndGstNumberMap["MAHARASHTRA"] = "27";
                StateAndGstNumberMap["ANDHRA PRADESH"] = "28";
                StateAndGstNumberMap["KARNATAKA"] = "29";
                StateAndGstNumberMap["GOA"] = "30";
                StateAndGstNumberMap["LAKSHADWEEP"] = "31";
                StateAndGstNumberMap["KERALA"] = "32";
                StateAndGstNumberMap["TAMIL NADU"] = "33";
                StateAndGstNumberMap["PUDUCHERRY"] = "34";
                StateAndGstNumberMap["ANDAMAN AND NICOBAR ISLANDS"] = "35";
                StateAndGstNumberMap["TELANGANA"] = "36";
                StateAndGstNumberMap["ANDHRA PRADESH"] = "37";
                StateAndGstNumberMap["LADAKH"] = "38";
                StateAndGstNumberMap["OTHER TERRITORY"] = "97";
                StateAndGstNumberMap["CENTRE JURISDICTION"] = "99";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting state and gst number map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Set GstIn to Customer Name map.
        /// </summary>
        private void SetGstInToCustomerNameMap()
        {
            try
            {
                // Both maps are cleared and rebuilt on each call, so they reflect the current
                // cached ledger list.
                CustomerNameToGSTINMap.Clear();
                GSTINToCustomerMap.Clear();
                ILedgerBL ledgerBL = new LedgerBL();
                // Ledgers are fetched only when the cache in ledgersMap lacks the entry, so later
                // calls reuse the stored list without another fetch.
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesPartyNameLedgers") && ledgersMap["SalesPartyNameLedgers"] != null)
                {
                    foreach (Ledger ledger in ledgersMap["SalesPartyNameLedgers"])
                    {
                        // Only ledgers with both a GSTIN and a name are mapped. When two ledgers
                        // share a name or a GSTIN, the later one in the list replaces the earlier
                        // one.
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
                _logger.Error("Exception whlie setting GstIn to Customer Name Map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populate Customer Name from GSTIN number.
        /// </summary>
        /// <param name="currentRow"></param>
        private void PopulateCustomerNameFromGSTIn(int currentRow)
        {
            try
            {
                // Does nothing unless both the GSTIN and customer name columns exist in the sheet.
                if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
                {
                    // The GSTIN is read back from the sheet cell, so the value written by the
                    // import or the first line of a merged invoice is used.
                    string gstInValue = salesSpreadSheet.ActiveSheet.Range[currentRow, customerGstInColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(gstInValue))
                    {
                        // The lookup is an exact string match on the GSTIN, and a match overwrites
                        // any name already in the cell.
                        if (GSTINToCustomerMap.ContainsKey(gstInValue))
                        {
                            if (!string.IsNullOrWhiteSpace(GSTINToCustomerMap[gstInValue].Name))
                            {
                                salesSpreadSheet.ActiveSheet.Range[currentRow, customerNameColumnIndex].Value = GSTINToCustomerMap[gstInValue].Name.ToString();
                                salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, customerNameColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating customer name from GSTIN number. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Set Blank customer name.
        /// </summary>
        /// <param name="currentRow"></param>
        private void SetBlankCustomerName(int currentRow)
        {
            try
            {
                // Copies the receiver name into an empty customer name cell, so the receiver name
                // is used only when the GSTIN lookup left the cell empty.
                if (receiverNameColumnIndex != -1 && customerNameColumnIndex != -1)
                {
                    // A customer name that is already filled is never replaced here.
                    if (string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[currentRow, customerNameColumnIndex].Value))
                    {
                        string receiverName = salesSpreadSheet.ActiveSheet.Range[currentRow, receiverNameColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(receiverName))
                        {
                            salesSpreadSheet.ActiveSheet.Range[currentRow, customerNameColumnIndex].Value = receiverName;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, customerNameColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting blank customer name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sb Generic Actions_ Drop Dow Item Clicked
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event args</param>
        private void sbGenericActions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The menu item's text both labels the split button and selects the action, so
                // renaming a menu item requires changing the matching case below.
                string selectedMenu = e.ClickedItem.Text;
                sbGenericActions.Text = selectedMenu;
                switch (selectedMenu)
                {
                    case "Load Failed Entries":
                        LoadFailedEntries();
                        break;
                    case "Highlight Total Difference":
                        HighlightTotalDifference();
                        break;
                    case "Refresh Ledgers":
                        // Ledgers are cleared before being populated, so Refresh Ledgers reloads
                        // them instead of adding to the existing set.
                        ClearRequiredLedgers();
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Customer Detail From GSTIN":
                        PopulateCustomerNameFromGSTIN();
                        break;
                    // Unrecognised item texts only update the button label.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Unlike the import helpers, which rethrow, this handler logs the error and shows
                // it to the user, so a failing action does not propagate out of the click event.
                string error = "Exception while handling drop down item clicked event of the split round off button. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
    }
}
