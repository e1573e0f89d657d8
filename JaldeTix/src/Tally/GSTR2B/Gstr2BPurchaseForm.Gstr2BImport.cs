/*
 * Loads a GSTR-2B data table into the purchase spreadsheet, one sheet row per invoice, where table
 * rows sharing an invoice number and supplier GSTIN are merged onto the row recorded for the first
 * of them in invoiceNumberRowNumberMap. Table headers are matched through
 * GSTR2BPurchaseFormFieldMap, which, like StateAndGstNumberMap, must already be filled because the
 * loading code only reads it. For each rate cell, the taxable value and tax amounts are added into
 * ledger columns chosen from GSTR2BSetting, and the choice between local and interstate ledgers
 * comes from comparing the place-of-supply state code with the GSTIN prefix. Supplier names are
 * looked up by GSTIN among purchase ledgers and otherwise copied from the trade/legal name.
 * Ledgers the settings point to but cannot resolve are collected during the pass and shown in one
 * message at the end; every method logs any exception and rethrows it.
 */
using BusinessLayer;

using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;

using Utility;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;

using _log4net = log4net;
using BusinessEntity.GSTR2B;
using System.Collections.Generic;
using Syncfusion.Windows.Forms.CellGrid;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class Gstr2BPurchaseForm : Form
    {
        #region Private Methods

        /// <summary>
        /// Walks every table row once. A new invoice key gets the next free sheet row, and a
        /// repeated key temporarily switches the write position back to its stored row so that tax,
        /// cess and taxable amounts accumulate there. Columns are visited in table order, and the
        /// place of supply and GSTIN captured from earlier columns are passed to the rate handling,
        /// so those two columns must come before the rate column or IsLocalState throws on the
        /// empty strings.
        /// </summary>
        private void LoadGSTR2BFile()
        {
            try
            {
                
                // Every column index field used below is compared with -1 before writing, so a
                // sheet that lacks a column simply skips that field for all rows.
                SetColumnIndex();
                // Rebuilds the GSTIN lookup used by PopulateSupplierNameFromGSTIn before any
                // supplier name is filled in.
                SetGstInToSupplierNameMap();
                // Both collections are filled as a side effect of
                // SetPurchaseLedgerAndTaxColumnValues, and clearing them here keeps the final
                // message limited to gaps found in this load.
                missingPurchaseLedgersInSheet.Clear();
                missingTaxLedgersInSheet.Clear();

                var dataTable = ReadGSTR2BSheet();
                SetSheetMaxRowCount(dataTable); 
                // Starts at the first data row and advances only when a new invoice is written, so
                // merged lines never consume a sheet row.
                var rowNumberToBeInserted = actualDataStartRow;
                var i2Count = 0;
                var i2TotalCount = dataTable.Rows.Count;

                foreach (DataRow i2Row in dataTable.Rows)
                {
                    // The counter is post-incremented, so the first row is logged as 0 out of the
                    // total.
                    _logger.Info($"Processing row: {i2Count++} out of {i2TotalCount}");

                    string supplierGSTIN = string.Empty;
                    string placeOfSupply = string.Empty;
                    // Direct column access by name throws if the table has no such column, so
                    // "Invoice number", like "GSTIN of supplier" below, is required in every
                    // imported table.
                    string invoiceNumber = i2Row["Invoice number"].ToString();

                    // Whitespace-only invoice numbers become empty, so they all build the same key
                    // as an empty one.
                    if (string.IsNullOrWhiteSpace(invoiceNumber))
                    {
                        invoiceNumber = string.Empty;
                    }

                    string suppleirGstIn = i2Row["GSTIN of supplier"].ToString();

                    if (string.IsNullOrWhiteSpace(suppleirGstIn))
                    {
                        suppleirGstIn = string.Empty;
                    }

                    // The key joins invoice number and GSTIN with a dash, so the same invoice
                    // number from two suppliers stays on separate rows. Example: "INV7" and a
                    // GSTIN starting with 27 give "INV7-27…"; a row with both values blank gives
                    // "-" and merges with every other blank row.
                    string invoiceNumberSupplierGstIn = invoiceNumber + '-' + suppleirGstIn;

                    if (!string.IsNullOrWhiteSpace(invoiceNumberSupplierGstIn) && invoiceNumberRowNumberMap.ContainsKey(invoiceNumberSupplierGstIn)) //Check if purchase already exists
                    {
                        // The current insertion row is saved so it can be restored once this line
                        // has been merged into the earlier row.
                        var currentRowNumberToBeInserted = -1;
                        currentRowNumberToBeInserted = rowNumberToBeInserted;
                        rowNumberToBeInserted = invoiceNumberRowNumberMap[invoiceNumberSupplierGstIn];

                        // Only place of supply, GSTIN, cess and rate are handled in this branch,
                        // so the invoice date, number, total and trade name on the sheet row keep
                        // the values from the invoice's first line.
                        foreach (DataColumn i2Column in dataTable.Columns)
                        {
                            if (GSTR2BPurchaseFormFieldMap.ContainsKey(i2Column.ColumnName.ToUpper()))
                            {
                                var formColumnString = GSTR2BPurchaseFormFieldMap[i2Column.ColumnName.ToUpper()];

                                switch (formColumnString)
                                {
                                    case "Place_of_Supply":
                                        if (placeOfSupplyColumnIndex != -1)
                                        {
                                            // Not written to the sheet again, since the first line
                                            // already did that, but captured so this line's rate
                                            // can be classified as local or interstate.
                                            placeOfSupply = i2Row[i2Column.ColumnName].ToString();

                                            break;
                                            
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    case "Supplier_GSTIN":
                                        if (supplierGstInColumnIndex != -1)
                                        {
                                            supplierGSTIN = i2Row[i2Column.ColumnName].ToString();

                                            // Re-runs the lookup on the stored row, reading the
                                            // GSTIN that the invoice's first line wrote into the
                                            // sheet.
                                            PopulateSupplierNameFromGSTIn(rowNumberToBeInserted);

                                            break;
                                            
                                        }
                                        else
                                        {
                                            break;
                                        }


                                    // The mapped value for both cess headers is "Cess". The amount
                                    // is read from this line's own cess column, whichever spelling
                                    // the table uses.
                                    case "Cess":

                                        if (cessColumnIndex != -1)
                                        {
                                            // The current cell text is the running total; when it
                                            // is blank or does not parse, TryParse leaves 0, so
                                            // the new amount is written alone.
                                            var existingCessColumnValue = purchaseSpreadSheet.ActiveSheet.Range[rowNumberToBeInserted, cessColumnIndex].Value;

                                            decimal currentCessValue = 0;

                                            if (!string.IsNullOrWhiteSpace(existingCessColumnValue))
                                            {
                                                decimal.TryParse(existingCessColumnValue, out currentCessValue);
                                            }

                                            var cessColumnValueString = i2Row[i2Column.ColumnName].ToString();

                                            decimal cessColumnValue = 0;

                                            if (!string.IsNullOrWhiteSpace(cessColumnValueString))
                                            {
                                                decimal.TryParse(cessColumnValueString, out cessColumnValue);
                                            }

                                            // Example: the first line wrote 10 and this line
                                            // carries 5, so the cell becomes 15.
                                            cessColumnValue = cessColumnValue + currentCessValue;
                                            purchaseSpreadSheet.ActiveSheet.Range[rowNumberToBeInserted, cessColumnIndex].Value = cessColumnValue.ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowNumberToBeInserted, cessColumnIndex);

                                            break;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                        

                                    case "Rate(%)":

                                    case "Rate (%)":

                                        // Adds this line's taxable value and tax amounts to the
                                        // stored row's columns for this line's rate, which may be
                                        // the same column as an earlier line's or a different one.
                                        SetPurchaseLedgerAndTaxColumnValues(supplierGSTIN, placeOfSupply, i2Row, i2Column, rowNumberToBeInserted);

                                        break;


                                }
                            }
                        }

                        // Applied after all columns, so a name found from the GSTIN is kept and
                        // the trade/legal name is used only when the name cell is still empty.
                        SetBlankSupplierName(rowNumberToBeInserted);

                        // Returns to the next free row, which is unchanged because the merge did
                        // not consume one.
                        rowNumberToBeInserted = currentRowNumberToBeInserted;
                    }
                    else //New Purchase
                    {

                        // Recorded before the columns are written, so later lines with the same
                        // key find this row.
                        invoiceNumberRowNumberMap[invoiceNumberSupplierGstIn] = rowNumberToBeInserted;

                        foreach (DataColumn i2Column in dataTable.Columns)
                        {
                            if (GSTR2BPurchaseFormFieldMap.ContainsKey(i2Column.ColumnName.ToUpper()))
                            {
                                var formColumnString = GSTR2BPurchaseFormFieldMap[i2Column.ColumnName.ToUpper()];

                                switch (formColumnString)
                                {
                                    case "Invoice_Date":
                                        if (invoiceDateColumnIndex != -1)
                                        {
                                            // Convert.ToDateTime throws on text it cannot parse or
                                            // on a DBNull cell; that exception is logged and
                                            // rethrown, ending the load. The result is written as
                                            // a two-digit day, abbreviated month name and
                                            // two-digit year.
                                            purchaseSpreadSheet.ActiveSheet.Range[rowNumberToBeInserted, invoiceDateColumnIndex].Value = Convert.ToDateTime(i2Row[i2Column.ColumnName]).ToString("dd-MMM-yy");

                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowNumberToBeInserted, invoiceDateColumnIndex);

                                            break;
                                            
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    case "Invoice_Number":
                                        if (invoiceNumberColumnIndex != -1)
                                        {
                                            purchaseSpreadSheet.ActiveSheet.Range[rowNumberToBeInserted, invoiceNumberColumnIndex].Value = i2Row[i2Column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowNumberToBeInserted, invoiceNumberColumnIndex);
                                            break;
                                            
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    case "Place_of_Supply":
                                        if (placeOfSupplyColumnIndex != -1)
                                        {
                                            // Captured for the rate handling later in this row as
                                            // well as written to the sheet.
                                            placeOfSupply = i2Row[i2Column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveSheet.Range[rowNumberToBeInserted, placeOfSupplyColumnIndex].Value = i2Row[i2Column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowNumberToBeInserted, placeOfSupplyColumnIndex);
                                            break;
                                            
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    case "Supplier_GSTIN":
                                        if (supplierGstInColumnIndex != -1)
                                        {
                                            // Captured for the rate handling so IsLocalState can
                                            // compare its leading state code.
                                            supplierGSTIN = i2Row[i2Column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveSheet.Range[rowNumberToBeInserted, supplierGstInColumnIndex].Value = i2Row[i2Column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowNumberToBeInserted, supplierGstInColumnIndex);

                                            // Must follow the write above, because the lookup
                                            // reads the GSTIN back from the sheet cell rather than
                                            // from the table row.
                                            PopulateSupplierNameFromGSTIn(rowNumberToBeInserted);

                                            break;
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    //If we are unable to determine/find supplier name then use "Trade/Legal name" for supplier name 
                                    case "Trade/Legal name of the Supplier":

                                    // Both trade/legal name header spellings share this body,
                                    // which writes the name into its own column for
                                    // SetBlankSupplierName to fall back on.
                                    case "Trade/Legal name":
                                        if (tradeLegalNameoftheSupplierIndex != -1)
                                        {
                                            purchaseSpreadSheet.ActiveSheet.Range[rowNumberToBeInserted, tradeLegalNameoftheSupplierIndex].Value = i2Row[i2Column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowNumberToBeInserted, tradeLegalNameoftheSupplierIndex);

                                            break;
                                        }
                                        else
                                        {
                                            break;
                                        }

                                        


                                    case "Total":
                                        if (totalColumnIndex != -1)
                                        {
                                            // Written as text from the invoice's first line only,
                                            // since the merge branch has no "Total" case.
                                            purchaseSpreadSheet.ActiveSheet.Range[rowNumberToBeInserted, totalColumnIndex].Value = i2Row[i2Column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowNumberToBeInserted, totalColumnIndex);

                                            break;
                                            
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    // Cess is written as it is on the first line. Later lines of
                                    // the same invoice add their cess in the merge branch.
                                    case "Cess":
                                        if (cessColumnIndex != -1)
                                        {
                                            purchaseSpreadSheet.ActiveSheet.Range[rowNumberToBeInserted, cessColumnIndex].Value = i2Row[i2Column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowNumberToBeInserted, cessColumnIndex);

                                            break;
                                            
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    case "Rate (%)":

                                    case "Rate(%)":

                                        // On a new invoice the target cells are normally empty, so
                                        // the accumulation inside this call starts from 0.
                                        SetPurchaseLedgerAndTaxColumnValues(supplierGSTIN, placeOfSupply, i2Row, i2Column, rowNumberToBeInserted);

                                        break;

                                }
                            }
                        }

                        SetBlankSupplierName(rowNumberToBeInserted);


                        // Advances only for new invoices, so each distinct invoice key occupies
                        // exactly one sheet row.
                        rowNumberToBeInserted++;
                    }


                }

                // Run after every row has been written and before missing ledgers are reported.
                DeleteUnusedPurchaseLedgers();
                DeleteUnusedTaxLedgers();

                if (missingPurchaseLedgersInSheet.Any() || missingTaxLedgersInSheet.Any())
                {
                    var missingLedgers = string.Empty;

                    if (missingPurchaseLedgersInSheet.Any())
                    {

                        // The same missing ledger is added once per affected line, so duplicates
                        // are removed before listing.
                        missingPurchaseLedgersInSheet = missingPurchaseLedgersInSheet.Distinct().ToList();
                        missingLedgers += "Following Purchase Ledger is missing: ";
                        missingLedgers += Environment.NewLine;

                        foreach (var missingPurchaseLedger in missingPurchaseLedgersInSheet)
                        {
                            // Example: "Local Purchase-18" and "Interstate Purchase-5" become
                            // "Local Purchase-18,Interstate Purchase-5," and TrimEnd then drops
                            // the trailing comma.
                            missingLedgers += $"{missingPurchaseLedger},";
                        }

                        missingLedgers = missingLedgers.TrimEnd(',');
                    }
                    // Puts the tax section on its own line only when the purchase section was
                    // written.
                    if(missingLedgers.Length > 0)
                    {
                        missingLedgers += Environment.NewLine;
                    }

                    if (missingTaxLedgersInSheet.Any())
                    {
                        missingLedgers += "Following Tax Ledger is missing: ";

                        // Keys are already unique because the collection is a dictionary keyed by
                        // tax type and rate, so no Distinct is needed here.
                        foreach (var taxLedger in missingTaxLedgersInSheet.Keys)
                        {
                            missingLedgers += $"{taxLedger},";
                        }

                        missingLedgers = missingLedgers.TrimEnd(',');
                    }

                    ShowErrorMessage(missingLedgers, true);

                }



            }
            catch (Exception ex)
            {
                _logger.Error("Exception while loading GSTR2B file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Copies the trade/legal name into the supplier name cell of the given row when that cell
        /// is blank. Nothing changes when either column is absent from the sheet or when the
        /// trade/legal name cell is also blank.
        /// </summary>
        private void SetBlankSupplierName(int currentRow)
        {
            try
            {
                if (tradeLegalNameoftheSupplierIndex != -1 && supplierNameColumnIndex != -1)
                {
                    var supplierName = purchaseSpreadSheet.ActiveSheet.Range[currentRow, supplierNameColumnIndex].Value;

                    if (string.IsNullOrWhiteSpace(supplierName))
                    {
                        var tradeLegalName = purchaseSpreadSheet.ActiveSheet.Range[currentRow, tradeLegalNameoftheSupplierIndex].Value;

                        if (!string.IsNullOrWhiteSpace(tradeLegalName))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[currentRow, supplierNameColumnIndex].Value = tradeLegalName;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, supplierNameColumnIndex);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting blank supplier name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handles one rate cell for the given sheet row. It picks the purchase ledger column and
        /// the tax ledger columns for that rate and for local or interstate supply, then adds the
        /// line's amounts to whatever those cells already hold. Example: two 18% lines with taxable
        /// values 1000 and 500 on a local invoice leave 1500 in the 18% local purchase column, and
        /// their SGST and CGST amounts are summed in the same way. Ledgers that cannot be resolved
        /// are recorded for the end-of-load message.
        /// </summary>
        private void SetPurchaseLedgerAndTaxColumnValues(string supplierGSTIN, string placeOfSupply, DataRow row, DataColumn column, int currentRow)
        {
            try
            {
                // Throws when the place of supply or GSTIN is blank or the state is unknown, and
                // the rethrow ends the whole load.
                var isLocalState = IsLocalState(placeOfSupply, supplierGSTIN);

                // The rate is passed as the cell's raw text, which must equal one of the exact
                // strings GetPurchaseColumnName checks, such as "18"; text like "18.0" finds no
                // ledger.
                string ratePurchaseColumnName = GetPurchaseColumnName(row[column.ColumnName].ToString(), isLocalState);


                if (!string.IsNullOrWhiteSpace(ratePurchaseColumnName))
                {
                    // A configured name that does not match any header in row 1 gives -1, and the
                    // amount is then skipped without being reported as missing.
                    int ratPurchaseColumnIndex = GetSheetIndex(ratePurchaseColumnName);

                    if (ratPurchaseColumnIndex != -1)
                    {
                        var existingratePurchaseColumnValue = purchaseSpreadSheet.ActiveSheet.Range[currentRow, ratPurchaseColumnIndex].Value;

                        decimal currentTaxValue = 0;

                        if (!string.IsNullOrWhiteSpace(existingratePurchaseColumnValue))
                        {
                            decimal.TryParse(existingratePurchaseColumnValue, out currentTaxValue);
                        }

                        // The taxable value is taken from this fixed header, whatever spelling the
                        // other columns use.
                        var taxString = row["Taxable Value (₹)"].ToString();

                        decimal taxValue = 0;

                        if (!string.IsNullOrWhiteSpace(taxString))
                        {
                            decimal.TryParse(taxString, out taxValue);
                        }

                        taxValue = taxValue + currentTaxValue;

                        purchaseSpreadSheet.ActiveSheet.Range[currentRow, ratPurchaseColumnIndex].Value = taxValue.ToString();
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, ratPurchaseColumnIndex);
                    }
                }
                else
                {
                    // Only an empty column name reaches this branch, for example an unconfigured
                    // rate, a rate string outside the known set, or no setting for this supply
                    // type.
                    var ledgerType = isLocalState ? "Local Purchase" : "Interstate Purchase";
                    // Entries look like "Interstate Purchase-12", naming the supply type and the
                    // rate text.
                    missingPurchaseLedgersInSheet.Add($"{ledgerType}-{row[column.ColumnName].ToString()}");
                }

                // Gives SGST and CGST entries for local supply and an IGST entry otherwise, each
                // mapped to a ledger column name.
                var taxColumnNames = GetTaxColumnNames(row[column.ColumnName].ToString(), isLocalState);

                foreach (var key in taxColumnNames.Keys)
                {
                    string columnName = taxColumnNames[key];

                    if (!string.IsNullOrWhiteSpace(columnName))
                    {
                        int columnIndex = GetSheetIndex(columnName);

                        if (columnIndex != -1)
                        {
                            var existingColumnValue = purchaseSpreadSheet.ActiveSheet.Range[currentRow, columnIndex].Value;
                            
                            decimal currentColumnValue = 0;

                            if (!string.IsNullOrWhiteSpace(existingColumnValue))
                            {
                                decimal.TryParse(existingColumnValue, out currentColumnValue);
                            }

                            // Each tax type reads its amount from one of two header spellings.
                            // When neither header exists, the amount stays 0 and the existing cell
                            // value is written back unchanged.
                            if ("SGST".Equals(key))
                            {
                                var sgstString = string.Empty;

                                decimal sgst = 0;

                                if (row.Table.Columns.Contains("State/UT tax (₹)"))
                                {
                                    sgstString = row["State/UT tax (₹)"].ToString();
                                }
                                else if(row.Table.Columns.Contains("State/UT tax(₹)"))
                                {
                                    sgstString = row["State/UT tax(₹)"].ToString();
                                }

                                if (!string.IsNullOrWhiteSpace(sgstString))
                                {
                                    decimal.TryParse(sgstString, out sgst);
                                }

                                sgst = sgst + currentColumnValue;
                                purchaseSpreadSheet.ActiveSheet.Range[currentRow, columnIndex].Value = sgst.ToString();
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, columnIndex);

                            }
                            else if ("CGST".Equals(key))
                            {
                                var cgstString = string.Empty;

                                decimal cgst = 0;

                                if (row.Table.Columns.Contains("Central Tax (₹)"))
                                {
                                    cgstString = row["Central Tax (₹)"].ToString();
                                }
                                else if(row.Table.Columns.Contains("Central Tax(₹)"))
                                {
                                    cgstString = row["Central Tax(₹)"].ToString();
                                }

                                if (!string.IsNullOrWhiteSpace(cgstString))
                                {
                                    decimal.TryParse(cgstString, out cgst);
                                }

                                cgst = cgst + currentColumnValue;
                                purchaseSpreadSheet.ActiveSheet.Range[currentRow, columnIndex].Value = cgst.ToString();
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, columnIndex);

                            }
                            else if ("IGST".Equals(key))
                            {
                                var igstString = string.Empty;

                                decimal igst = 0;

                                // Header names must match exactly, including the spacing before
                                // the rupee sign, so both spellings are tried in turn.
                                if (row.Table.Columns.Contains("Integrated Tax  (₹)"))
                                {
                                    igstString = row["Integrated Tax  (₹)"].ToString();
                                }
                                else if(row.Table.Columns.Contains("Integrated Tax(₹)"))
                                {
                                    igstString = row["Integrated Tax(₹)"].ToString();
                                }

                                if (!string.IsNullOrWhiteSpace(igstString))
                                {
                                    decimal.TryParse(igstString, out igst);
                                }

                                igst = igst + currentColumnValue;
                                purchaseSpreadSheet.ActiveSheet.Range[currentRow, columnIndex].Value = igst.ToString();
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, columnIndex);

                            }
                        }
                    }
                    else
                    {
                        // The key combines tax type and rate, for example "CGST-12". Repeated
                        // lines overwrite the same entry, so each pair is reported once.
                        var missingTaxLedgerKey = $"{key}-{row[column.ColumnName].ToString()}";
                        missingTaxLedgersInSheet[missingTaxLedgerKey] = row[column.ColumnName].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting purchase ledger and tax columns values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Finds a column by its header text in row 1 of the active sheet and returns a 1-based
        /// column number, or -1 when it is not found or the grid has no rows. The comparison is
        /// exact and case-sensitive against each cell's displayed text.
        /// </summary>
        private int GetSheetIndex(string columnName)
        {
            try
            {
                int index = -1;

                if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    // The scan covers only the used width of the header row, so a header beyond
                    // the used range is never found.
                    var columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();


                    for (int i = 0; i < columnCount; i++)
                    {
                        if (columnName.Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            // The loop counter is 0-based, and adding one matches the 1-based
                            // column numbering used in the Range calls elsewhere.
                            index = i + 1;

                            break;
                        }
                    }
                }

                return index;

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting sheet index. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Maps upper-cased GSTR-2B header text to the case labels that LoadGSTR2BFile switches on.
        /// Keys are upper-cased here and headers are upper-cased at lookup, so header matching
        /// ignores letter case but not spacing, which is why each header appears in several
        /// spellings.
        /// </summary>
        private void SetGSTR2BPurchaseFormFieldMap()
        {
            try
            {
                GSTR2BPurchaseFormFieldMap["GSTIN of supplier".ToUpper()] = "Supplier_GSTIN";

                GSTR2BPurchaseFormFieldMap["Invoice Number".ToUpper()] = "Invoice_Number";

                GSTR2BPurchaseFormFieldMap["Invoice Date".ToUpper()] = "Invoice_Date";

                GSTR2BPurchaseFormFieldMap["Place of Supply".ToUpper()] = "Place_of_Supply";

                GSTR2BPurchaseFormFieldMap["Trade/Legal name of the Supplier".ToUpper()] = "Trade/Legal name of the Supplier";

                // Both trade/legal name spellings map to the same value, so both reach the shared
                // trade/legal name case.
                GSTR2BPurchaseFormFieldMap["Trade/Legal name".ToUpper()] = "Trade/Legal name of the Supplier";

                // Each rate spelling maps to itself, and both labels are listed in the switches
                // and routed to the same handler.
                GSTR2BPurchaseFormFieldMap["Rate (%)".ToUpper()] = "Rate (%)";


                GSTR2BPurchaseFormFieldMap["Rate(%)".ToUpper()] = "Rate(%)";

                // Both invoice value spellings map to "Total", so either header fills the total
                // column.
                GSTR2BPurchaseFormFieldMap["Invoice Value (₹)".ToUpper()] = "Total";

                GSTR2BPurchaseFormFieldMap["Invoice Value(₹)".ToUpper()] = "Total";

                GSTR2BPurchaseFormFieldMap["Cess(₹)".ToUpper()] = "Cess";

                GSTR2BPurchaseFormFieldMap["Cess  (₹)".ToUpper()] = "Cess";

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting GSTR2B Purchase Form Field Map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true when the supplier's GSTIN begins with the state code of the place of
        /// supply. Example: place of supply "Maharashtra" is upper-cased to "MAHARASHTRA", which
        /// maps to "27", so a GSTIN starting with "27" is local and anything else is interstate. It
        /// throws when either input is blank or the state name is not a key in
        /// StateAndGstNumberMap.
        /// </summary>
        private bool IsLocalState(string placeOfSupply, string GstIn)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    _logger.Error($"PlaceOfSupply is null, empty or whitespace.");
                    throw new Exception($"PlaceOfSupply is null, empty or whitespace.");
                }

                if (string.IsNullOrWhiteSpace(GstIn))
                {
                    _logger.Error($"GstIn is null, empty or whitespace.");
                    throw new Exception($"GstIn is null, empty or whitespace.");
                }

                // State names must match a key exactly once upper-cased, so a different spelling
                // of the state throws here.
                if (!StateAndGstNumberMap.ContainsKey(placeOfSupply.ToUpper()))
                {
                    _logger.Error($"No GST code found for state: {placeOfSupply.ToUpper()}.");
                    throw new Exception($"No GST code found for state: {placeOfSupply.ToUpper()}.");
                }

                var stateCode = StateAndGstNumberMap[placeOfSupply.ToUpper()];

                return GstIn.StartsWith(stateCode);

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is local state. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the purchase ledger column name configured for the rate, taken from the first
        /// purchase ledger setting whose State is "Local Purchase" or "Interstate Purchase". It
        /// returns an empty string when settings are absent, no setting matches, or the rate text
        /// is not one of "0", "3", "5", "12", "18" or "28"; the caller treats the empty result as a
        /// missing ledger.
        /// </summary>
        private string GetPurchaseColumnName(string rateString, bool isLocalState)
        {
            try
            {
                var columnName = string.Empty;

                BusinessEntity.GSTR2B.GSTR2BPurchaseLedgerSetting gstr2bPurchaseLedgerSetting = null;

                if (GSTR2BSetting != null && GSTR2BSetting.Gstr2BPurchaseLedgerSettings != null)
                {
                    if (isLocalState)
                    {
                        gstr2bPurchaseLedgerSetting = GSTR2BSetting.Gstr2BPurchaseLedgerSettings.FirstOrDefault(pls => pls.State.Equals("Local Purchase"));
                    }
                    else
                    {
                        gstr2bPurchaseLedgerSetting = GSTR2BSetting.Gstr2BPurchaseLedgerSettings.FirstOrDefault(pls => pls.State.Equals("Interstate Purchase"));
                    }

                    if (gstr2bPurchaseLedgerSetting == null)
                    {
                        _logger.Info($"Do not find the Purchase Ledger Setting for isLocalState : {isLocalState}");
                        return columnName;
                    }
                    else
                    {
                        // The comparison is an exact string match on the raw cell text, so
                        // formatting variations find no column.
                        if ("0".Equals(rateString))
                        {
                            columnName = gstr2bPurchaseLedgerSetting.Purchase0Pct;
                        }
                        else if ("3".Equals(rateString))
                        {
                            columnName = gstr2bPurchaseLedgerSetting.Purchase3Pct;
                        }
                        else if ("5".Equals(rateString))
                        {
                            columnName = gstr2bPurchaseLedgerSetting.Purchase5Pct;
                        }
                        else if ("12".Equals(rateString))
                        {
                            columnName = gstr2bPurchaseLedgerSetting.Purchase12Pct;
                        }
                        else if ("18".Equals(rateString))
                        {
                            columnName = gstr2bPurchaseLedgerSetting.Purchase18Pct;
                        }
                        else if ("28".Equals(rateString))
                        {
                            columnName = gstr2bPurchaseLedgerSetting.Purchase28Pct;
                        }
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
        /// Builds a map from tax type to the ledger column name configured for the rate: SGST and
        /// CGST for local supply, IGST for interstate. A tax type whose setting is missing is left
        /// out entirely, and a rate outside "3", "5", "12", "18" and "28" (including "0") yields no
        /// entries, so zero-rated lines add no tax and report nothing missing.
        /// </summary>
        private Dictionary<string,string> GetTaxColumnNames(string rateString, bool isLocalState)
        {
            try
            {
                var taxColumnNames = new Dictionary<string,string>();

                var taxLedgers = new List<GSTR2BTaxLedgerSetting>();

                if (GSTR2BSetting != null && GSTR2BSetting.Gstr2BTaxLedgerSettings != null)
                {
                    if (isLocalState)
                    {
                        // Only the first setting of each tax type is used.
                        var sgstTaxLedger = GSTR2BSetting.Gstr2BTaxLedgerSettings.FirstOrDefault(tls => "SGST".Equals(tls.TaxType));

                        var cgstTaxLedger = GSTR2BSetting.Gstr2BTaxLedgerSettings.FirstOrDefault(tls => "CGST".Equals(tls.TaxType));

                        if (sgstTaxLedger != null)
                        {
                            taxLedgers.Add(sgstTaxLedger);
                        }

                        if (cgstTaxLedger != null)
                        {
                            taxLedgers.Add(cgstTaxLedger);
                        }
                    }
                    else
                    {
                        var igstLedger = GSTR2BSetting.Gstr2BTaxLedgerSettings.FirstOrDefault(tls => "IGST".Equals(tls.TaxType));

                        if (igstLedger != null)
                        {
                            taxLedgers.Add(igstLedger);
                        }
                    }
                    // Also returns an empty map when no ledger of the needed tax type exists, and
                    // this is logged at Info level only.
                    if (!taxLedgers.Any())
                    {
                        _logger.Info($"Do not find the Tax Ledger Setting for isLocalState : {isLocalState}");
                        return taxColumnNames;
                    }
                    else
                    {
                        foreach (var taxLedger in taxLedgers)
                        {
                            if ("3".Equals(rateString))
                            {
                                // The value may be null or blank if that rate is not configured,
                                // and the caller then reports it as a missing tax ledger.
                                taxColumnNames[taxLedger.TaxType] = taxLedger.Rate3Pct;
                            }
                            else if ("5".Equals(rateString))
                            {
                                taxColumnNames[taxLedger.TaxType] = taxLedger.Rate5Pct;
                            }
                            else if ("12".Equals(rateString))
                            {
                                taxColumnNames[taxLedger.TaxType] = taxLedger.Rate12Pct;
                            }
                            else if ("18".Equals(rateString))
                            {
                                taxColumnNames[taxLedger.TaxType] = taxLedger.Rate18Pct;
                            }
                            else if ("28".Equals(rateString))
                            {
                                taxColumnNames[taxLedger.TaxType] = taxLedger.Rate28Pct;
                            }

                        }
                    }
                }

                return taxColumnNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting column name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the upper-case state name to GST state code lookup that IsLocalState uses for its
        /// GSTIN prefix comparison. Keys are stored upper-case because IsLocalState upper-cases the
        /// place of supply before the lookup.
        /// </summary>
        private void SetStateAndGstNumberMap()
        {
            try
            {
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

                // Two spellings of the state share one code, so either spelling in the
                // place-of-supply column resolves.
                StateAndGstNumberMap["CHATTISGARH"] = "22";

                StateAndGstNumberMap["CHHATTISGARH"] = "22";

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
        /// Rebuilds the name-to-ledger and GSTIN-to-ledger lookups from purchase party ledgers. The
        /// ledger list is fetched from LedgerBL only when ledgersMap has no entry for it yet, so
        /// later loads reuse the cached list.
        /// </summary>
        private void SetGstInToSupplierNameMap()
        {
            try
            {
                // Cleared first so each load starts from the current ledger list with no
                // leftovers.
                SupplierNameToGSTINMap.Clear();
                GSTINToSupplierMap.Clear();

                ILedgerBL ledgerBL = new LedgerBL();

                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (ledgersMap != null && ledgersMap.ContainsKey("PurchasePartyNameLedgers") && ledgersMap["PurchasePartyNameLedgers"] != null)
                {
                    foreach (var ledger in ledgersMap["PurchasePartyNameLedgers"])
                    {
                        // Ledgers without both a GSTIN and a name are skipped, since neither
                        // lookup could use them.
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            SupplierNameToGSTINMap[ledger.Name] = ledger;
                            // When two ledgers share a GSTIN, the later one in the list overwrites
                            // the earlier, so the last one is used for name filling.
                            GSTINToSupplierMap[ledger.PartyGSTIN] = ledger;
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception whlie setting GstIn to Supplier Name Map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Fills the supplier name cell from the ledger whose GSTIN equals the GSTIN already
        /// written in the same sheet row. Nothing changes when either column is missing, the GSTIN
        /// cell is blank, or no ledger with a non-blank name matches.
        /// </summary>
        private void PopulateSupplierNameFromGSTIn(int currentRow)
        {
            try
            {
                if (supplierGstInColumnIndex != -1 && supplierNameColumnIndex != -1)
                {
                    var gstIn = purchaseSpreadSheet.ActiveSheet.Range[currentRow, supplierGstInColumnIndex].Value;

                    if (!string.IsNullOrWhiteSpace(gstIn))
                    {
                        // The lookup is an exact key match, so the GSTIN in the sheet must match
                        // the ledger's stored GSTIN character for character.
                        if (GSTINToSupplierMap.ContainsKey(gstIn) && !string.IsNullOrWhiteSpace(GSTINToSupplierMap[gstIn].Name))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[currentRow, supplierNameColumnIndex].Value = GSTINToSupplierMap[gstIn].Name.ToString();
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, supplierNameColumnIndex);
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating supplier name from GSTIN number. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

    }
}
