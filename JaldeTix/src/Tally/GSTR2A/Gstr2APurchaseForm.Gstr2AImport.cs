/*
 * Imports a GSTR-2A purchase table into the form's purchase spreadsheet, folding every item line
 * of one invoice from one supplier into a single sheet row. LoadGSTR2AFile drops rows whose
 * invoice number is blank or ends in "-Total", then writes each remaining row either to a new
 * sheet row or into the row already claimed by the same invoice number and GSTIN. For each rate it
 * calls SetPurchaseLedgerAndTaxColumnValues, which uses IsLocalState, the ledger settings and
 * GetSheetIndex to find ledger columns and add amounts into them. Ledger names missing from the
 * settings are collected in two shared collections and reported once at the end. The import reads
 * the header and state lookup tables, so those must be filled first.
 */
#region Using

using BusinessEntity;
using BusinessEntity.GSTR2A;
using BusinessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Syncfusion.Windows.Forms.Spreadsheet;
using Utility;
using System.Data;

#endregion

namespace JaldeTix.Tally.GSTR2A
{
    public partial class Gstr2APurchaseForm : Form
    {
        /// <summary>
        /// Steps run in a fixed order: column indexes and the GSTIN-to-ledger maps must be ready
        /// before any row is written, because the column switches and PopulateSupplierNameFromGSTIn
        /// read them for every row.
        /// </summary>
        private void LoadGSTR2AFile()
        {
            // Any exception is logged here and rethrown. Each helper below also logs and rethrows,
            // so one failure is logged at every level it passes through and still reaches the
            // caller.
            try
            {
                // SetColumnIndex
                SetColumnIndex();

                // Get GSTIN TO Supplier Name Map
                SetGstInToSupplierNameMap();

                // Clear missing Tax and Purchase Ledgers.
                missingPurchaseLedgersInSheet.Clear();
                // Both collections are shared with SetPurchaseLedgerAndTaxColumnValues, which only
                // adds to them. Clearing them first keeps a previous import's gaps out of this
                // run's report.
                missingTaxLedgersInSheet.Clear();

                //Get GSTR2A Data in DataTable
                DataTable gstr2ADataTable = ReadGSTR2ASheet();

                //Set Max Row Count
                SetSheetMaxRowCount(gstr2ADataTable);

                // curRowNumber is the next free sheet row. It starts at actualDataStartRow and
                // moves forward only when a new invoice-and-GSTIN pair gets a row of its own.
                var curRowNumber = actualDataStartRow;
                // Rows with a blank invoice number, or one ending in "-Total", are gathered first
                // and removed in a second loop. A DataTable's row collection cannot be changed
                // while a foreach is walking it.
                List<DataRow> itemAmountTotalSummaryRows = new List<DataRow>();
                foreach (DataRow row in gstr2ADataTable.Rows)
                {
                    string invoiceNumber = row["Invoice number"].ToString();

                    if (string.IsNullOrWhiteSpace(invoiceNumber) || invoiceNumber.EndsWith("-Total"))
                    {
                        itemAmountTotalSummaryRows.Add(row);
                    }
                }
                foreach (DataRow row in itemAmountTotalSummaryRows)
                {
                    gstr2ADataTable.Rows.Remove(row);
                }

                // use row number in log
                int i = 0;
                // totalRow is counted after the removal, so the progress log covers only the rows
                // that are imported. i starts at zero, so the messages run from 0 to totalRow - 1.
                int totalRow = gstr2ADataTable.Rows.Count;
                //Populate Data in purchase form datatable
                foreach (DataRow row in gstr2ADataTable.Rows)
                {
                    _logger.Info(string.Format("Processing row: {0} out of {1}", i++, totalRow));
                    // GstInNumber and PlaceOfSupply are filled by their own columns during the
                    // column loop and then read by the rate case. The rate column therefore has to
                    // come after the GSTIN and place-of-supply columns in the table; otherwise
                    // IsLocalState receives an empty value and throws.
                    string GstInNumber = string.Empty;
                    string PlaceOfSupply = string.Empty;
                    string invoiceNumber = row["Invoice number"].ToString();
                    if (string.IsNullOrWhiteSpace(invoiceNumber))
                    {
                        invoiceNumber = string.Empty;
                    }
                    string gstin = row["GSTIN of supplier"].ToString();
                    if (string.IsNullOrWhiteSpace(gstin))
                    {
                        gstin = string.Empty;
                    }
                    // Rows are grouped by invoice number plus supplier GSTIN, so two suppliers
                    // using the same invoice number still get separate sheet rows. For example,
                    // two rows for invoice 101 from the same GSTIN both make the key
                    // "101-<GSTIN>": the first claims a new row and the second is merged into it.
                    var key = $"{invoiceNumber}-{gstin}";
                    // A repeated key means another item of an invoice already on the sheet. The
                    // loop points curRowNumber at that earlier row, adds this item's amounts to
                    // it, and afterwards restores the saved next-free row so no new row is used.
                    if (!string.IsNullOrWhiteSpace(key) && invoiceNumberRowNumberMap.ContainsKey(key))
                    {
                        var tmpIndex = curRowNumber;
                        curRowNumber = invoiceNumberRowNumberMap[key];
                        foreach (DataColumn column in gstr2ADataTable.Columns)
                        {
                            // Headers are upper-cased before the lookup because the map keys are
                            // stored upper-cased, which makes the header match case-insensitive.
                            if (GSTR2APurchaseFormFieldMap.ContainsKey(column.ColumnName.ToUpper()))
                            {
                                var gstr2AMappedField = GSTR2APurchaseFormFieldMap[column.ColumnName.ToUpper()];
                                switch (gstr2AMappedField)
                                {
                                    case "Place_of_Supply":
                                        // In this branch the place of supply and GSTIN are only
                                        // captured for the rate case. The sheet cells keep the
                                        // values written by the invoice's first row.
                                        if (placeOfSupplyColumnIndex != -1)
                                        {
                                            PlaceOfSupply = row[column.ColumnName].ToString();
                                        }
                                        break;
                                    // PopulateSupplierNameFromGSTIn reads the GSTIN from the sheet
                                    // cell, which here still holds the value written for the
                                    // invoice's first row, not the value from this row.
                                    case "Supplier_GSTIN":
                                        if (supplierGstInColumnIndex != -1)
                                        {
                                            GstInNumber = row[column.ColumnName].ToString();
                                            //set Purchase Supplier name 
                                            PopulateSupplierNameFromGSTIn(curRowNumber);
                                        }
                                        break;
                                    case "Cess":
                                        {
                                            // Cess accumulates: the amount already in the cell is
                                            // parsed, this item's cess is added, and the sum is
                                            // written back as text. Blank or unparseable text
                                            // counts as zero, because TryParse leaves its output
                                            // at zero on failure. For example, a cell holding
                                            // "12.50" and an item cess of "7.50" become "20.00".
                                            if (cessColumnIndex != -1)
                                            {
                                                var sheetCessValueStr = purchaseSpreadSheet.ActiveSheet.Range[curRowNumber, cessColumnIndex].Value as string;
                                                decimal sheetCessValue = new decimal();
                                                if (!string.IsNullOrWhiteSpace(sheetCessValueStr))
                                                {
                                                    decimal.TryParse(sheetCessValueStr, out sheetCessValue);
                                                }
                                                var invoiceItemCess = row[column.ColumnName].ToString();
                                                decimal invoiceItemAmount = new decimal();
                                                if (!string.IsNullOrWhiteSpace(invoiceItemCess))
                                                {
                                                    decimal.TryParse(invoiceItemCess, out invoiceItemAmount);
                                                }
                                                invoiceItemAmount = invoiceItemAmount + sheetCessValue;
                                                purchaseSpreadSheet.ActiveSheet.Range[curRowNumber, cessColumnIndex].Value = invoiceItemAmount.ToString();
                                                // InvalidateCell tells the grid to redraw the
                                                // changed cell so the display picks up the new
                                                // value. Every sheet write in this file is followed
                                                // by such a call.
                                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(curRowNumber, cessColumnIndex);
                                            }
                                        }

                                        break;
                                    // Both spellings of the rate header land here. The rate text
                                    // is passed on as the key for choosing the purchase and tax
                                    // ledger columns.
                                    case "Rate (%)":
                                    case "Rate(%)":
                                        {
                                            //Populate the Tax Ledger and Purchase Ledger columns
                                            SetPurchaseLedgerAndTaxColumnValues(GstInNumber, PlaceOfSupply, row, column, curRowNumber);
                                        }
                                        break;
                                }
                            }
                        }
                        // This runs after the column loop so that the row's trade/legal name cell
                        // is already filled. It only acts when the supplier name is still blank.
                        SetBlankSupplierName(curRowNumber);
                        curRowNumber = tmpIndex;
                    }
                    else
                    {
                        //Populate the Map for adding additional Items in the invoice 
                        invoiceNumberRowNumberMap[key] = curRowNumber;
                        // For a first occurrence, every mapped column is written straight into the
                        // new row, replacing what was there. Later items of the same invoice then
                        // add into the amount cells left here.
                        foreach (DataColumn column in gstr2ADataTable.Columns)
                        {
                            if (GSTR2APurchaseFormFieldMap.ContainsKey(column.ColumnName.ToUpper()))
                            {
                                var gstr2AMappedField = GSTR2APurchaseFormFieldMap[column.ColumnName.ToUpper()];
                                switch (gstr2AMappedField)
                                {
                                    case "Invoice_Date":
                                        if (invoiceDateColumnIndex != -1)
                                        {
                                            // Convert.ToDateTime throws on a blank or unparseable
                                            // date cell, and that aborts the whole import through
                                            // the catch below. A parsed date is shown as the day,
                                            // the abbreviated month name and a two-digit year.
                                            purchaseSpreadSheet.ActiveSheet.Range[curRowNumber, invoiceDateColumnIndex].Value = Convert.ToDateTime(row[column.ColumnName]).ToString("dd-MMM-yy");
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(curRowNumber, invoiceDateColumnIndex);
                                        }
                                        break;
                                    case "Invoice_Number":
                                        if (invoiceNumberColumnIndex != -1)
                                        {
                                            purchaseSpreadSheet.ActiveSheet.Range[curRowNumber, invoiceNumberColumnIndex].Value = row[column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(curRowNumber, invoiceNumberColumnIndex);
                                        }
                                        break;
                                    case "Place_of_Supply":
                                        if (placeOfSupplyColumnIndex != -1)
                                        {
                                            // Here the place of supply is both kept for the rate
                                            // case and shown in the sheet.
                                            PlaceOfSupply = row[column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveSheet.Range[curRowNumber, placeOfSupplyColumnIndex].Value = row[column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(curRowNumber, placeOfSupplyColumnIndex);
                                        }
                                        break;
                                    case "Supplier_GSTIN":
                                        if (supplierGstInColumnIndex != -1)
                                        {
                                            // Unlike the repeated-item branch, the GSTIN cell is
                                            // written before PopulateSupplierNameFromGSTIn runs,
                                            // because that method reads the GSTIN back from the
                                            // sheet.
                                            GstInNumber = row[column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveSheet.Range[curRowNumber, supplierGstInColumnIndex].Value = row[column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(curRowNumber, supplierGstInColumnIndex);
                                            //set Purchase Supplier name 
                                            PopulateSupplierNameFromGSTIn(curRowNumber);
                                        }
                                        break;
                                    case "Trade/Legal name of the Supplier":
                                    case "Trade/Legal name":
                                        if (tradeLegalNameoftheSupplierIndex != -1)
                                        {
                                            purchaseSpreadSheet.ActiveSheet.Range[curRowNumber, tradeLegalNameoftheSupplierIndex].Value = row[column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(curRowNumber, tradeLegalNameoftheSupplierIndex);
                                        }
                                        break;
                                    // The invoice value is copied only for the first item. The
                                    // repeated-item branch has no Total case, so the cell keeps
                                    // the first row's value.
                                    case "Total":
                                        if (totalColumnIndex != -1)
                                        {
                                            purchaseSpreadSheet.ActiveSheet.Range[curRowNumber, totalColumnIndex].Value = row[column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(curRowNumber, totalColumnIndex);
                                        }
                                        break;
                                    // Unlike the repeated-item branch, the first item's cess
                                    // replaces whatever the cell held instead of being added to
                                    // it.
                                    case "Cess":
                                        if (cessColumnIndex != -1)
                                        {
                                            purchaseSpreadSheet.ActiveSheet.Range[curRowNumber, cessColumnIndex].Value = row[column.ColumnName].ToString();
                                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(curRowNumber, cessColumnIndex);
                                        }
                                        break;
                                    case "Rate (%)":
                                    case "Rate(%)":
                                        {
                                            //Populate the Tax Ledger and Purchase Ledger columns
                                            SetPurchaseLedgerAndTaxColumnValues(GstInNumber, PlaceOfSupply, row, column, curRowNumber);
                                        }
                                        break;
                                }
                            }
                        }
                        SetBlankSupplierName(curRowNumber);
                        // Only a newly claimed row advances the pointer, so the sheet gets one row
                        // per distinct invoice-and-GSTIN pair, in the order the pairs first
                        // appear.
                        curRowNumber++;
                    }
                }

                DeleteUnusedPurchaseLedgers();
                DeleteUnusedTaxLedgers();

                // Missing ledgers do not stop the import. They are reported together in one
                // message after the sheet has been filled.
                if (missingPurchaseLedgersInSheet.Any() || missingTaxLedgersInSheet.Any())
                {
                    string logMessage = string.Empty;
                    if (missingPurchaseLedgersInSheet.Any())
                    {
                        // The same purchase type and rate can be missing on many rows, so
                        // duplicates are removed before listing. The tax collection is a
                        // dictionary keyed by type and rate and needs no such step.
                        missingPurchaseLedgersInSheet = missingPurchaseLedgersInSheet.Distinct().ToList<string>();

                        logMessage = "Following Purchase Ledger is missing: ";
                        logMessage += Environment.NewLine;
                        foreach (var missingLedger in missingPurchaseLedgersInSheet)
                        {
                            logMessage = logMessage + missingLedger + ",";
                        }
                        // TrimEnd drops the comma left after the last entry. For example, "Local
                        // Purchase-18,Interstate Purchase-5," becomes "Local
                        // Purchase-18,Interstate Purchase-5".
                        logMessage = logMessage.TrimEnd(',');
                    }

                    // A line break separates the two sections only when the purchase section wrote
                    // something.
                    if (logMessage.Length > 0)
                    {
                        logMessage += Environment.NewLine;
                    }

                    if (missingTaxLedgersInSheet.Any())
                    {
                        logMessage += "Following Tax Ledger is missing: ";
                        // Keys have the form "SGST-18", naming both the tax type and the rate that
                        // lacks a ledger.
                        foreach (var missingLedger in missingTaxLedgersInSheet.Keys)
                        {
                            logMessage = logMessage + missingLedger + ",";
                        }
                        logMessage = logMessage.TrimEnd(',');
                    }

                    ShowErrorMessage(logMessage, true);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while loading GSTR2A file. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Adds one item's amounts to its sheet row: the taxable value goes into the purchase
        /// ledger column chosen by rate and by local or interstate supply, and the SGST and CGST
        /// amounts, or the IGST amount, go into their tax ledger columns. currentRow may already
        /// hold earlier items, which is why each cell is read, summed and written back instead of
        /// overwritten.
        /// </summary>
        private void SetPurchaseLedgerAndTaxColumnValues(string supplierGSTIN, string placeOfSupply, DataRow row, DataColumn column, int currentRow)
        {
            try
            {
                // IsLocalState throws when the place of supply or the GSTIN is blank or the state
                // is unknown, so a single such row stops the whole import.
                var isLocalState = IsLocalState(placeOfSupply, supplierGSTIN);
                //get Purchase Ledger Column
                var PurchaseLedger = GetPurchaseColumnName(row[column.ColumnName].ToString(), isLocalState);
                if (!string.IsNullOrWhiteSpace(PurchaseLedger))
                {
                    var purchaseLedgerIndex = GetSheetIndex(PurchaseLedger);
                    // A configured ledger with no matching header in the sheet's first row is
                    // skipped without a report. Only a ledger missing from the settings is
                    // reported.
                    if (purchaseLedgerIndex != -1)
                    {
                        var sheetValueStr = purchaseSpreadSheet.ActiveSheet.Range[currentRow, purchaseLedgerIndex].Value as string;
                        decimal sheetValue = new decimal();
                        if (!string.IsNullOrWhiteSpace(sheetValueStr))
                        {
                            decimal.TryParse(sheetValueStr, out sheetValue);
                        }
                        // The taxable value is read under this one header name. Unlike the tax
                        // amounts, no second spelling is tried.
                        var invoiceItemTaxableValueStr = row["Taxable Value (₹)"].ToString();
                        decimal invoiceItemTaxableValue = new decimal();
                        if (!string.IsNullOrWhiteSpace(invoiceItemTaxableValueStr))
                        {
                            decimal.TryParse(invoiceItemTaxableValueStr, out invoiceItemTaxableValue);
                        }
                        // Example: a cell already holding 1000 under this ledger and an item with
                        // a taxable value of 500 ends up at 1500.
                        invoiceItemTaxableValue = invoiceItemTaxableValue + sheetValue;
                        purchaseSpreadSheet.ActiveSheet.Range[currentRow, purchaseLedgerIndex].Value = invoiceItemTaxableValue.ToString();
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, purchaseLedgerIndex);
                    }
                }
                else
                {
                    // The report entry pairs the purchase type with the rate, such as "Interstate
                    // Purchase-12", so the user can tell which setting to add.
                    var purchaseType = isLocalState ? "Local Purchase" : "Interstate Purchase";
                    missingPurchaseLedgersInSheet.Add(purchaseType + "-" + row[column.ColumnName].ToString());
                }

                // For a local supply the dictionary holds SGST and CGST entries, otherwise an IGST
                // entry. A rate with no tax case, such as "0", gives an empty dictionary, so
                // nothing is added and nothing is reported.
                var taxColumns = GetTaxColumnNames(row[column.ColumnName].ToString(), isLocalState);
                foreach (var taxLedgerType in taxColumns.Keys)
                {
                    string taxLedgerColumn = taxColumns[taxLedgerType];
                    if (!string.IsNullOrWhiteSpace(taxLedgerColumn))
                    {
                        var taxColumnLedgerIndex = GetSheetIndex(taxLedgerColumn);
                        if (taxColumnLedgerIndex != -1)
                        {
                            var sheetTaxValueStr = purchaseSpreadSheet.ActiveSheet.Range[currentRow, taxColumnLedgerIndex].Value as string;
                            decimal sheetTaxValue = new decimal();
                            if (!string.IsNullOrWhiteSpace(sheetTaxValueStr))
                            {
                                decimal.TryParse(sheetTaxValueStr, out sheetTaxValue);
                            }

                            // The tax type picks which source amount goes into the ledger column.
                            // Each type accepts two header spellings, tried in order. A table with
                            // neither spelling adds zero, which leaves the cell's number
                            // unchanged.
                            if ("SGST".Equals(taxLedgerType))
                            {
                                var SgstValueStr = string.Empty;
                                decimal invoiceItemSGST = new decimal();
                                if (row.Table.Columns.Contains("State/UT tax (₹)"))
                                {
                                    SgstValueStr = row["State/UT tax (₹)"].ToString();
                                }
                                else if (row.Table.Columns.Contains("State/UT tax(₹)"))
                                {
                                    SgstValueStr = row["State/UT tax(₹)"].ToString();
                                }
                                if (!string.IsNullOrWhiteSpace(SgstValueStr))
                                {
                                    decimal.TryParse(SgstValueStr, out invoiceItemSGST);
                                }
                                invoiceItemSGST = invoiceItemSGST + sheetTaxValue;
                                purchaseSpreadSheet.ActiveSheet.Range[currentRow, taxColumnLedgerIndex].Value = invoiceItemSGST.ToString();
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, taxColumnLedgerIndex);
                            }
                            else if ("CGST".Equals(taxLedgerType))
                            {
                                var CgstValueStr = string.Empty;
                                decimal invoiceItemCGST = new decimal();
                                if (row.Table.Columns.Contains("Central Tax (₹)"))
                                {
                                    CgstValueStr = row["Central Tax (₹)"].ToString();
                                }
                                else if (row.Table.Columns.Contains("Central Tax(₹)"))
                                {
                                    CgstValueStr = row["Central Tax(₹)"].ToString();
                                }
                                if (!string.IsNullOrWhiteSpace(CgstValueStr))
                                {
                                    decimal.TryParse(CgstValueStr, out invoiceItemCGST);
                                }
                                invoiceItemCGST = invoiceItemCGST + sheetTaxValue;
                                purchaseSpreadSheet.ActiveSheet.Range[currentRow, taxColumnLedgerIndex].Value = invoiceItemCGST.ToString();
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, taxColumnLedgerIndex);
                            }
                            else if ("IGST".Equals(taxLedgerType))
                            {
                                var IgstValueStr = string.Empty;
                                decimal invoiceItemIGST = new decimal();
                                if (row.Table.Columns.Contains("Integrated Tax  (₹)"))
                                {
                                    IgstValueStr = row["Integrated Tax  (₹)"].ToString();
                                }
                                else if (row.Table.Columns.Contains("Integrated Tax(₹)"))
                                {
                                    IgstValueStr = row["Integrated Tax(₹)"].ToString();
                                }
                                if (!string.IsNullOrWhiteSpace(IgstValueStr))
                                {
                                    decimal.TryParse(IgstValueStr, out invoiceItemIGST);
                                }
                                invoiceItemIGST = invoiceItemIGST + sheetTaxValue;
                                purchaseSpreadSheet.ActiveSheet.Range[currentRow, taxColumnLedgerIndex].Value = invoiceItemIGST.ToString();
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, taxColumnLedgerIndex);
                            }

                        }
                    }
                    else
                    {
                        // A tax setting that exists but has a blank ledger name for this rate is
                        // recorded under a key such as "CGST-18". The dictionary keeps one entry
                        // per type and rate, however many rows hit it.
                        string key = $"{taxLedgerType}-{row[column.ColumnName].ToString()}";
                        missingTaxLedgersInSheet[key] = row[column.ColumnName].ToString();
                    }
                }

            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting purchase ledger and tax columns values. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }

        }

        /// <summary>
        /// Finds a column by an exact, case-sensitive match of its display text in the sheet's
        /// first row. The i-th scanned cell is returned as i + 1, the position used with Range[row,
        /// column]. It returns -1 when the grid has no rows or no header matches, and when two
        /// headers match, the leftmost one wins.
        /// </summary>
        private int GetSheetIndex(string columnName)
        {
            try
            {
                Int32 lIndex = -1;
                //Checks there is data present in the DataModel Spread Sheet or not
                if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    // Only as many cells are scanned as the first row of the used range has
                    // columns, so a header outside the used range is never found.
                    int usedColumnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < usedColumnCount; i++)
                    {
                        if (columnName.Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            lIndex = i + 1;
                            break;
                        }
                    }
                }

                return lIndex;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting sheet index. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Maps upper-cased source headers to the switch labels that LoadGSTR2AFile handles; a
        /// source column absent from this map is ignored during import. Several headers appear in
        /// two spellings, with and without a space before the bracket. Each pair maps to one label,
        /// except the rate, whose two labels share one pair of switch cases. Assigning through the
        /// indexer makes repeated calls harmless.
        /// </summary>
        private void SetGSTR2APurchaseFormFieldMap()
        {
            try
            {
                GSTR2APurchaseFormFieldMap["GSTIN of supplier".ToUpper()] = "Supplier_GSTIN";
                GSTR2APurchaseFormFieldMap["Invoice Number".ToUpper()] = "Invoice_Number";
                GSTR2APurchaseFormFieldMap["Invoice Date".ToUpper()] = "Invoice_Date";
                GSTR2APurchaseFormFieldMap["Place of Supply".ToUpper()] = "Place_of_Supply";
                GSTR2APurchaseFormFieldMap["Trade/Legal name of the Supplier".ToUpper()] = "Trade/Legal name of the Supplier";
                GSTR2APurchaseFormFieldMap["Trade/Legal name".ToUpper()] = "Trade/Legal name of the Supplier";
                GSTR2APurchaseFormFieldMap["Rate (%)".ToUpper()] = "Rate (%)";
                GSTR2APurchaseFormFieldMap["Rate(%)".ToUpper()] = "Rate(%)";
                GSTR2APurchaseFormFieldMap["Invoice Value (₹)".ToUpper()] = "Total";
                GSTR2APurchaseFormFieldMap["Invoice Value(₹)".ToUpper()] = "Total";
                GSTR2APurchaseFormFieldMap["Cess(₹)".ToUpper()] = "Cess";
                GSTR2APurchaseFormFieldMap["Cess  (₹)".ToUpper()] = "Cess";

            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting GSTR2A Purchase Form Field Map. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Decides between intra-state and inter-state supply: the upper-cased place-of-supply name
        /// is looked up in StateAndGstNumberMap, and the supplier GSTIN is tested for starting with
        /// the code found there. For example, "Maharashtra" gives "27", so a GSTIN beginning with
        /// 27 is local and any other GSTIN is interstate. Blank inputs, or a state name missing
        /// from the map, throw an exception.
        /// </summary>
        private bool IsLocalState(string placeOfSupply, string GstIn)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    _logger.Error("PlaceOfSupply is null, empty or whitespace.");
                    throw new Exception("PlaceOfSupply is null, empty or whitespace.");
                }
                if (string.IsNullOrWhiteSpace(GstIn))
                {
                    _logger.Error("GstIn is null, empty or whitespace.");
                    throw new Exception("GstIn is null, empty or whitespace.");
                }

                if (!StateAndGstNumberMap.ContainsKey(placeOfSupply.ToUpper()))
                {
                    _logger.Error($"No GST code found for state: {placeOfSupply.ToUpper()}.");
                    throw new Exception($"No GST code found for state: {placeOfSupply.ToUpper()}.");
                }

                var stateCode = StateAndGstNumberMap[placeOfSupply.ToUpper()];
                var isIntraState = GstIn.StartsWith(stateCode);

                return isIntraState;

            }
            catch (Exception e)
            {
                _logger.Error($"Exception while checking is local state. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the purchase ledger name configured for a rate, taken from the "Local Purchase"
        /// or the "Interstate Purchase" setting. The rate must equal "0", "3", "5", "12", "18" or
        /// "28" exactly, so text such as "18.0" or " 18" gives an empty string, as do missing
        /// settings. The caller treats an empty result as a missing ledger.
        /// </summary>
        private string GetPurchaseColumnName(string rateString, bool isLocalState)
        {
            try
            {
                string result = string.Empty;
                GSTR2APurchaseLedgerSetting GSTR2APurchaseLedgerSetting = null;
                if (GSTR2ASetting != null && GSTR2ASetting.Gstr2APurchaseLedgerSettings != null)
                {
                    if (isLocalState)
                    {
                        // If several settings share the same State value, the first one in the
                        // list is used.
                        GSTR2APurchaseLedgerSetting = GSTR2ASetting.Gstr2APurchaseLedgerSettings.FirstOrDefault(pls => pls.State.Equals("Local Purchase"));
                    }
                    else
                    {
                        GSTR2APurchaseLedgerSetting = GSTR2ASetting.Gstr2APurchaseLedgerSettings.FirstOrDefault(pls => pls.State.Equals("Interstate Purchase"));
                    }

                    if (GSTR2APurchaseLedgerSetting == null)
                    {
                        _logger.Info(string.Format("Do not find the Purchase Ledger Setting for isLocalState : {0}", isLocalState));
                        return result;
                    }

                    if ("0".Equals(rateString))
                    {
                        result = GSTR2APurchaseLedgerSetting.Purchase0Pct;
                    }
                    else if ("3".Equals(rateString))
                    {
                        result = GSTR2APurchaseLedgerSetting.Purchase3Pct;
                    }
                    else if ("5".Equals(rateString))
                    {
                        result = GSTR2APurchaseLedgerSetting.Purchase5Pct;
                    }
                    else if ("12".Equals(rateString))
                    {
                        result = GSTR2APurchaseLedgerSetting.Purchase12Pct;
                    }
                    else if ("18".Equals(rateString))
                    {
                        result = GSTR2APurchaseLedgerSetting.Purchase18Pct;
                    }
                    else if ("28".Equals(rateString))
                    {
                        result = GSTR2APurchaseLedgerSetting.Purchase28Pct;
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting column name. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Builds a map from tax type to the ledger name configured for a rate: SGST and CGST for a
        /// local supply, IGST otherwise. There is no "0" case here, so a zero rate yields an empty
        /// map. A setting found for a type is kept even when its ledger name for the rate is blank,
        /// so the caller can report it.
        /// </summary>
        private Dictionary<string, string> GetTaxColumnNames(string rateString, bool isLocalState)
        {
            try
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                List<GSTR2ATaxLedgerSetting> GSTR2ATaxLedgerSettings = new List<GSTR2ATaxLedgerSetting>();
                if (GSTR2ASetting != null && GSTR2ASetting.Gstr2ATaxLedgerSettings != null)
                {
                    if (isLocalState)
                    {
                        GSTR2ATaxLedgerSetting gstr2aTaxLedgerSettingSGST = GSTR2ASetting.Gstr2ATaxLedgerSettings.FirstOrDefault(tls => "SGST".Equals(tls.TaxType));
                        GSTR2ATaxLedgerSetting gstr2aTaxLedgerSettingCGST = GSTR2ASetting.Gstr2ATaxLedgerSettings.FirstOrDefault(tls => "CGST".Equals(tls.TaxType));
                        if (gstr2aTaxLedgerSettingSGST != null)
                        {
                            GSTR2ATaxLedgerSettings.Add(gstr2aTaxLedgerSettingSGST);
                        }
                        if (gstr2aTaxLedgerSettingCGST != null)
                        {
                            GSTR2ATaxLedgerSettings.Add(gstr2aTaxLedgerSettingCGST);
                        }
                    }
                    else
                    {
                        GSTR2ATaxLedgerSetting gstr2aTaxLedgerSettingIGST = GSTR2ASetting.Gstr2ATaxLedgerSettings.FirstOrDefault(tls => "IGST".Equals(tls.TaxType));
                        if (gstr2aTaxLedgerSettingIGST != null)
                        {
                            GSTR2ATaxLedgerSettings.Add(gstr2aTaxLedgerSettingIGST);
                        }
                    }

                    // With no matching tax settings at all, nothing is reported missing, because
                    // the caller flags only entries that are present with a blank name.
                    if (GSTR2ATaxLedgerSettings.Count == 0)
                    {
                        _logger.Info(string.Format("Do not find the Tax Ledger Setting for isLocalState : {0}", isLocalState));
                        return result;
                    }

                    foreach (var gstr2aTaxLedgerSetting in GSTR2ATaxLedgerSettings)
                    {
                        if ("3".Equals(rateString))
                        {
                            result[gstr2aTaxLedgerSetting.TaxType] = gstr2aTaxLedgerSetting.Rate3Pct;
                        }
                        else if ("5".Equals(rateString))
                        {
                            result[gstr2aTaxLedgerSetting.TaxType] = gstr2aTaxLedgerSetting.Rate5Pct;
                        }
                        else if ("12".Equals(rateString))
                        {
                            result[gstr2aTaxLedgerSetting.TaxType] = gstr2aTaxLedgerSetting.Rate12Pct;
                        }
                        else if ("18".Equals(rateString))
                        {
                            result[gstr2aTaxLedgerSetting.TaxType] = gstr2aTaxLedgerSetting.Rate18Pct;
                        }
                        else if ("28".Equals(rateString))
                        {
                            result[gstr2aTaxLedgerSetting.TaxType] = gstr2aTaxLedgerSetting.Rate28Pct;
                        }
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while getting column name. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Fills the table of upper-case state names to codes that IsLocalState reads. A source
        /// place of supply must match one of these keys after upper-casing, including its spacing;
        /// some codes accept more than one spelling of the name. Assigning through the indexer
        /// makes repeated calls harmless.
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
            catch (Exception e)
            {
                _logger.Error($"Exception while setting state and gst number map. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Rebuilds both supplier lookups from the party ledgers. The ledger list is fetched
        /// through LedgerBL only when ledgersMap has no entry for it yet, so later imports reuse
        /// the stored list, while the two maps are cleared and refilled on every call. Ledgers
        /// lacking a GSTIN or a name are skipped, and when two ledgers share a GSTIN or a name, the
        /// later one in the list wins.
        /// </summary>
        private void SetGstInToSupplierNameMap()
        {
            try
            {
                SupplierNameToGSTINMap.Clear();
                GSTINToSupplierMap.Clear();
                ILedgerBL ledgerBL = new LedgerBL();
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }
                if (ledgersMap != null && ledgersMap.ContainsKey("PurchasePartyNameLedgers") && ledgersMap["PurchasePartyNameLedgers"] != null)
                {
                    //Add Ledgers to Map
                    foreach (var partyLedger in ledgersMap["PurchasePartyNameLedgers"])
                    {
                        if (!string.IsNullOrWhiteSpace(partyLedger.PartyGSTIN) && !string.IsNullOrWhiteSpace(partyLedger.Name))
                        {
                            SupplierNameToGSTINMap[partyLedger.Name] = partyLedger;
                            GSTINToSupplierMap[partyLedger.PartyGSTIN] = partyLedger;

                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception whlie setting GstIn to Supplier Name Map. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }

        }

        /// <summary>
        /// Writes the ledger name of the supplier whose GSTIN is in this row's GSTIN cell into the
        /// supplier name column. The GSTIN must match a map key exactly. With no match, or when
        /// either column is absent, the cell is left as it is, so SetBlankSupplierName can fill it
        /// afterwards.
        /// </summary>
        private void PopulateSupplierNameFromGSTIn(int currentRow)
        {
            try
            {
                if (supplierGstInColumnIndex != -1 && supplierNameColumnIndex != -1 &&
                   !string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[currentRow, supplierGstInColumnIndex].Value))
                {
                    string gstIn = purchaseSpreadSheet.ActiveSheet.Range[currentRow, supplierGstInColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(gstIn) && GSTINToSupplierMap.ContainsKey(gstIn) && !string.IsNullOrWhiteSpace(GSTINToSupplierMap[gstIn].Name))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[currentRow, supplierNameColumnIndex].Value = GSTINToSupplierMap[gstIn].Name.ToString();
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, supplierNameColumnIndex);
                    }

                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while populating supplier name from GSTIN number. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Fallback for suppliers with no ledger match: copies the trade/legal name cell into the
        /// supplier name cell. It acts only when the name cell is blank, so a ledger name written
        /// earlier is never replaced.
        /// </summary>
        private void SetBlankSupplierName(int currentRow)
        {
            try
            {
                if (tradeLegalNameoftheSupplierIndex != -1 && supplierNameColumnIndex != -1 &&
                  string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[currentRow, supplierNameColumnIndex].Value))
                {
                    string legalName = purchaseSpreadSheet.ActiveSheet.Range[currentRow, tradeLegalNameoftheSupplierIndex].Value;

                    if (!string.IsNullOrWhiteSpace(legalName))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[currentRow, supplierNameColumnIndex].Value = legalName;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRow, supplierNameColumnIndex);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting blank supplier name. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
    }
}
