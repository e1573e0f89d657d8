/*
 * Keeps the sales-with-inventory spreadsheet's computed columns, summary labels and cell markers
 * in step with what the user types. Header cells are matched by exact text to find 1-based column
 * indexes, which are kept in shared fields where -1 means not found; the amount and summary
 * methods do nothing unless the indexes they need are set. An edit to quantity, rate or discount
 * recomputes the line amount, PopulateRunningSummary then adds the amount-side columns into the
 * round-off and Total cells, and SetFinalTotal and SetTotalRecords refresh the labels below the
 * grid. Ledger, customer and inventory names are compared with the loaded lookup lists, and
 * mismatches get a cell comment that is removed again once the value matches. Verification first
 * saves the sheet as a CSV and runs it through the preprocessor loader, and only then checks
 * inventory cells and offers to create missing items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Utility;
using System.Reflection;
using PreProcessorLoader.Interface;
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using log4net;
using log4net.Config;
using global::Utility.ExceptionHelper;
using Utility.Interface;
using ExcelDataUtility.Interface;
using System.Data.SqlClient;

namespace JaldeTix
{
    public partial class SalesWithInventoryForm : Form
    {

        /// <summary>
        /// Marks each non-blank data row whose Sales_Ledger_Name cell matches no entry in
        /// ledgersMap["SalesLedger"], and clears the mark on rows that now match, so running it
        /// after every change keeps the markers current.
        /// </summary>
        private void HighlightMissingSalesLedgerName()
        {
            try
            {
                int currentRecordCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (currentRecordCount > 0)
                {
                    // Takes the column count from the first row of the used range, which bounds
                    // both the header search and the blank-row test below.
                    var maxCellObject = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    // The loop index is 0-based while Range is addressed 1-based, hence the +1
                    // when the index is stored. If the header text appears twice, the last match
                    // is the one kept.
                    for (int iHeaderColumnCount = 0; iHeaderColumnCount < maxCellObject; iHeaderColumnCount++)
                    {
                        if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                        {
                            salesLedgerNameColumnIndex = iHeaderColumnCount + 1;
                        }
                    }

                    // Both the column and the SalesLedger list must be present. Otherwise the
                    // method returns without touching any cell.
                    if (salesLedgerNameColumnIndex != -1 && ledgersMap.ContainsKey("SalesLedger"))
                    {
                        List<Ledger> dropdownValues = ledgersMap["SalesLedger"];

                        // Rows before actualDataStartRow hold the header and are never checked.
                        for (int iRowCount = actualDataStartRow; iRowCount < currentRecordCount; iRowCount++)
                        {
                            // A row counts as blank only when every cell from column 1 to the last
                            // used column is empty. Such rows are skipped, so empty lines between
                            // records get no marker.
                            if (!salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, 1, iRowCount, maxCellObject].IsBlank)
                            {
                                string cellValue = salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, salesLedgerNameColumnIndex].Value;

                                bool isLedgerNameFound = false;
                                foreach (Ledger ledger in dropdownValues)
                                {
                                    // The comparison ignores case through ToUpper, so "sales a/c"
                                    // matches "Sales A/c". A blank cell is treated as a match,
                                    // which leaves empty cells free of markers, and null or
                                    // unnamed ledgers in the list are passed over.
                                    if (string.IsNullOrWhiteSpace(cellValue) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && cellValue.ToUpper().Equals(ledger.Name.ToUpper())))
                                    {
                                        isLedgerNameFound = true;
                                        break;
                                    }
                                }

                                // A miss attaches the comment to the cell. InvalidateCell is
                                // needed so the grid repaints and shows the comment indicator
                                // immediately.
                                if (!isLedgerNameFound)
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, salesLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(iRowCount, salesLedgerNameColumnIndex);
                                }
                                else if (salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, salesLedgerNameColumnIndex].Comment != null)
                                {
                                    // A match removes any marker left by an earlier pass, which is
                                    // how correcting a value clears its warning. The cell is then
                                    // invalidated to repaint it.
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, salesLedgerNameColumnIndex].Comment.Remove();

                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(iRowCount, salesLedgerNameColumnIndex);
                                }
                            }

                        }

                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Works like HighlightMissingSalesLedgerName, but for the Customer_Name column against
        /// ledgersMap["SalesPartyNameLedgers"].
        /// </summary>
        private void HighlightMissingCustomerName()
        {
            try
            {
                int currentRecordCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (currentRecordCount > 0)
                {
                    var maxCellObject = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int iHeaderColumnCount = 0; iHeaderColumnCount < maxCellObject; iHeaderColumnCount++)
                    {
                        if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                        {
                            customerNameColumnIndex = iHeaderColumnCount + 1;
                        }
                    }

                    // Only the column index gates the row loop here. The list lookup happens
                    // inside the loop, so without that key every row is visited but none is marked
                    // or cleared.
                    if (customerNameColumnIndex != -1)
                    {
                        for (int iRowCount = actualDataStartRow; iRowCount < currentRecordCount; iRowCount++)
                        {
                            if (!salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, 1, iRowCount, maxCellObject].IsBlank)
                            {
                                string cellValue = salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, customerNameColumnIndex].Value;

                                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                                {
                                    List<Ledger> dropdownValues = ledgersMap["SalesPartyNameLedgers"];

                                    bool isLedgerNameFound = false;
                                    foreach (Ledger ledger in dropdownValues)
                                    {
                                        // Matching ignores case and treats a blank cell as found,
                                        // so only a non-empty name with no equal ledger name is
                                        // flagged.
                                        if (string.IsNullOrWhiteSpace(cellValue) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && cellValue.ToUpper().Equals(ledger.Name.ToUpper())))
                                        {
                                            isLedgerNameFound = true;
                                            break;
                                        }
                                    }

                                    if (!isLedgerNameFound)
                                    {
                                        salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, customerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(iRowCount, customerNameColumnIndex);
                                    }
                                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, customerNameColumnIndex].Comment != null)
                                    {
                                        salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, customerNameColumnIndex].Comment.Remove();

                                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(iRowCount, customerNameColumnIndex);
                                    }
                                }
                            }

                        }

                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while highlightinh missing customer name. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Recomputes the line amount as quantity × rate × (100 − discount) / 100 after one of
        /// those three cells changes, and writes it to the Inventory_Amount cell rounded to two
        /// places. The inventoryPriceColumnName argument tells which of the three was edited, so
        /// that value comes from the edited cell and the other two come from the row's displayed
        /// text.
        /// </summary>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, InventoryPriceColumnName inventoryPriceColumnName, string newValue)
        {
            try
            {
                // All four column indexes must be known, normally from PopulateInventoryIndex. If
                // any is -1, nothing is computed.
                if (inventoryRateColumnIndex != -1 && inventoryQtyColumnIndex != -1 && discountColumnIndex != -1 && inventoryAmountColumnIndex != -1)
                {
                    string quantity = String.Empty;
                    string rate = String.Empty;
                    string discount = String.Empty;

                    Decimal newDecimalValue = default(Decimal);
                    // A quantity is read without rounding, so a quantity such as 1.125 keeps all
                    // its decimals. A rate or discount goes through RoundingCellValue, which may
                    // also rewrite the edited cell to two decimals.
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        newDecimalValue = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        newDecimalValue = RoundingCellValue(currentRowIndex, currentColumnIndex, 2);
                    }
                    // The incoming newValue is replaced by the number read back from the cell. The
                    // cell content, after any rounding, drives the result and not the raw
                    // argument.
                    newValue = newDecimalValue.ToString();

                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryRate))
                    {
                        rate = newValue;
                        quantity = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        discount = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        quantity = newValue;
                        rate = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.Discount))
                    {
                        quantity = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        rate = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = newValue;
                    }

                    // Empty inputs become "0.00", so a row with a rate but no quantity yields an
                    // amount of 0 rather than being skipped.
                    if (string.IsNullOrWhiteSpace(rate))
                    {
                        rate = "0.00";
                    }

                    if (string.IsNullOrWhiteSpace(quantity))
                    {
                        quantity = "0.00";
                    }

                    if (string.IsNullOrWhiteSpace(discount))
                    {
                        discount = "0.00";
                    }

                    decimal rateValue;
                    decimal quantityValue;
                    decimal discountValue;
                    // If any of the three texts fails to parse as a decimal, the amount cell is
                    // left as it was.
                    if (Decimal.TryParse(quantity, out quantityValue) && Decimal.TryParse(rate, out rateValue) && Decimal.TryParse(discount, out discountValue))
                    {
                        // Worked example: quantity 10, rate 25.50, discount 10 gives 10 × 25.50 ×
                        // 90 / 100 = 229.500. A discount of 0 leaves the product unchanged, and a
                        // discount of 100 gives zero.
                        Decimal inventoryTotalAmount = quantityValue * rateValue * ((100 - discountValue) / 100);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = inventoryTotalAmount.ToString();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);

                        // The raw product can carry more than two decimals, for example 229.500 in
                        // the example above, so it is rounded in place to 229.50.
                        RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating inventory amount based on qty and rate. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Finds every column this partial class works with by its header text in one pass and
        /// stores each 1-based index in its shared field. Indexes for headers that are absent keep
        /// whatever they held before.
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                // Counts the columns of the whole used range, unlike the other searches, which
                // count only the first used row.
                var maxCellObject = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int iHeaderColumnCount = 0; iHeaderColumnCount < maxCellObject; iHeaderColumnCount++)
                {
                    if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                    {
                        inventoryNameColumnIndex = iHeaderColumnCount + 1;
                    }
                    else if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = iHeaderColumnCount + 1;
                    }
                    else if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                    {
                        inventoryAmountColumnIndex = iHeaderColumnCount + 1;
                    }
                    else if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                    {
                        // The round-off column is taken to be the one directly left of Total. For
                        // a Total header at 0-based position 12, totalColumnIndex is 13 and
                        // roundOffColumnIndex is 12, so the sheet layout must keep those two
                        // columns adjacent in that order.
                        roundOffColumnIndex = iHeaderColumnCount;
                        totalColumnIndex = iHeaderColumnCount + 1;
                    }
                    else if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                    {
                        inventoryQtyColumnIndex = iHeaderColumnCount + 1;
                    }
                    else if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                    {
                        inventoryRateColumnIndex = iHeaderColumnCount + 1;
                    }
                    else if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                    {
                        discountColumnIndex = iHeaderColumnCount + 1;
                    }
                    else if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                    {
                        customerNameColumnIndex = iHeaderColumnCount + 1;
                    }
                    else if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                    {
                        customerGstInColumnIndex = iHeaderColumnCount + 1;
                    }
                    // Place_of_Supply is tested on its own, outside the else-if chain, so it is
                    // checked for every header cell whatever the earlier branches matched.
                    if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                    {
                        placeOfSupplyColumnIndex = iHeaderColumnCount + 1;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating inventory index. Excpetion: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Adds the Total cell of every data row and shows the sum in lblTotalAmount through the
        /// currency formatting of stringUtility.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int currentRecordCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (currentRecordCount > 0)
                {
                    decimal totalValue = default(Decimal);

                    // The upper bound is RowCount + 1, so the row numbered RowCount is included.
                    // Cells whose value does not parse, such as blanks, add nothing: totals of
                    // 100.50, blank and 200 give 300.50.
                    for (int iRowCount = actualDataStartRow; iRowCount < currentRecordCount + 1; iRowCount++)
                    {
                        decimal recordAmount;
                        if (Decimal.TryParse(salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, totalColumnIndex].Value, out recordAmount))
                        {
                            totalValue = totalValue + recordAmount;
                        }
                    }

                    string finalCreditAndDebitTotal = stringUtility.GetLocalCurrencyData(totalValue);

                    lblTotalAmount.Text = "Total Amount: " + finalCreditAndDebitTotal;

                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting the final total. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Shows how many rows lie between the data start and the last non-blank row, counting
        /// blank rows in between, instead of counting only filled rows.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int currentRecordCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                var maxCellObject = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Starting one row above the data makes the count 0 when every data row is blank.
                int iActualRowIndex = actualDataStartRow - 1;
                for (int iRowCount = actualDataStartRow; iRowCount < currentRecordCount + 1; iRowCount++)
                {
                    if (!salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, 1, iRowCount, maxCellObject].IsBlank)
                    {
                        iActualRowIndex = iRowCount;
                    }
                }

                // Worked example: with actualDataStartRow 3 and rows 3, 4 and 6 filled, the last
                // filled row is 6 and the label shows 6 − 3 + 1 = 4.
                lblTotalRecord.Text = "Total Records: " + (iActualRowIndex - actualDataStartRow + 1);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Returns whether s has at most two digits after its first '.'. "12.5" gives 4 − 2 − 1 = 1
        /// and passes, while "12.345" gives 3 and fails.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                // Null, blank and dot-free text all count as valid, so whole numbers are never
                // rounded.
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }

                // Only the position of the dot and the length are used. Any character after the
                // dot counts as a digit, and a decimal comma is not recognised.
                return (((s.Length - s.IndexOf(".")) - 1) <= 2);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Rounds a cell to the given number of places only when it holds more than 2 decimal
        /// digits. The check is made on the stored value first and then on the displayed text. The
        /// method returns the number parsed from the display text, or the one parsed from the
        /// stored value when that text does not parse.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal decimalValue = default(Decimal);

                string cellValue = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;

                // First pass on the stored value: it is rewritten only when it parses and has more
                // than two decimals. Otherwise decimalValue keeps the parsed value, or 0 when the
                // value does not parse.
                if (Decimal.TryParse(cellValue, out decimalValue) && !HasValidDecimal(cellValue))
                {
                    decimalValue = Math.Round(decimalValue, decimalPoints, MidpointRounding.AwayFromZero);
                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = decimalValue.ToString();
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                // The display text is checked again because it can differ from the stored value,
                // for example when the cell is formatted. When it parses, this second pass also
                // sets the value that the method returns.
                string readerDisplayTextValue = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // When the display text does not parse, the first pass's result is returned, which
                // is 0 if the stored value did not parse either.
                if (!Decimal.TryParse(readerDisplayTextValue, out _))
                {
                    return decimalValue;
                }
                // Parsing again here replaces decimalValue with the displayed number, so that
                // number is what the caller receives even when no rounding happens.
                if (Decimal.TryParse(readerDisplayTextValue, out decimalValue) && !HasValidDecimal(readerDisplayTextValue))
                {
                    decimalValue = Math.Round(decimalValue, decimalPoints, MidpointRounding.AwayFromZero);
                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = decimalValue.ToString();
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                return decimalValue;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;

            }
        }

        /// <summary>
        /// Reads a cell as a decimal, trying the stored value first and the display text second,
        /// and never changes the cell.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal decimalValue = default(Decimal);

                string cellValue = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;

                if (Decimal.TryParse(cellValue, out decimalValue))
                {
                    return decimalValue;
                }
                else
                {
                    string readerDisplayTextValue = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                    // If the display text fails too, TryParse leaves decimalValue at zero, so an
                    // empty or non-numeric cell reads as 0 and cannot be told apart from a real 0.
                    Decimal.TryParse(readerDisplayTextValue, out decimalValue);
                    return decimalValue;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }

        }

        /// <summary>
        /// After an edit in the row, re-adds the row's amount-side columns, from Inventory_Amount
        /// up to but not including the round-off column, and writes the round-off and Total cells
        /// from that sum.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int currentRecordCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                var maxCellObject = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Every index the calculation uses must be known. If any of them is -1, the row is
                // left untouched.
                if (inventoryAmountColumnIndex != -1 && roundOffColumnIndex != -1 && discountColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    // Only edits to quantity, rate, discount or a column in the amount range
                    // trigger a recount. Edits elsewhere, including the round-off and Total cells,
                    // do not.
                    if (currentColumnIndex.Equals(inventoryQtyColumnIndex) || currentColumnIndex.Equals(inventoryRateColumnIndex) || currentColumnIndex.Equals(discountColumnIndex) ||
                        (currentColumnIndex >= inventoryAmountColumnIndex && currentColumnIndex < roundOffColumnIndex))
                    {
                        // Row 2 holds the headers here, as in ActiveGrid_CurrentCellBeginEdit, and
                        // a column headed "Total" is never summed into itself.
                        if (!"Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                        {
                            if (currentRecordCount > 0)
                            {
                                Decimal totalVoucherAmount = default(Decimal);

                                decimal currentRowRecordAmount;
                                // The edited column is skipped in this loop and added separately
                                // below. The other columns are read from their display text, so
                                // the amount cell must already hold its recomputed value when this
                                // runs after a quantity, rate or discount edit.
                                for (int iColumnCount = inventoryAmountColumnIndex; iColumnCount < roundOffColumnIndex; iColumnCount++)
                                {
                                    if (iColumnCount != currentColumnIndex && Decimal.TryParse(salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, iColumnCount].DisplayText, out currentRowRecordAmount))
                                    {
                                        totalVoucherAmount = totalVoucherAmount + currentRowRecordAmount;
                                    }
                                }

                                Decimal newDecimalValue = default(Decimal);
                                // An edited amount-range cell is rounded to two places first and
                                // counted with that rounded value. For example, editing 10.005
                                // into a tax column adds 10.01.
                                if (!currentColumnIndex.Equals(inventoryQtyColumnIndex) && !currentColumnIndex.Equals(inventoryRateColumnIndex) && !currentColumnIndex.Equals(discountColumnIndex))
                                {
                                    newDecimalValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                                    totalVoucherAmount = totalVoucherAmount + newDecimalValue;
                                }

                                decimal totalValue;
                                decimal roundOffValue;
                                // The row's rounding setting and the summed amount go to
                                // numberUtility, and the total and round-off it returns are
                                // written back, with each cell invalidated so the grid repaints.
                                numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalVoucherAmount, out totalValue, out roundOffValue);
                                salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffValue.ToString();
                                salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                                salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = totalValue.ToString();
                                salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Attaches a date-only validation rule to the Invoice_Date cell of every data row, so
        /// entering a non-date there is stopped by an error box.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                // An empty sheet has no header row to search, so the method returns before
                // indexing Rows[1].
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int currentRecordCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (currentRecordCount > 0)
                {
                    // Unlike the other header searches, this one stops at the first Invoice_Date
                    // match.
                    var maxCellObject = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int iHeaderColumnCount = 0; iHeaderColumnCount < maxCellObject; iHeaderColumnCount++)
                    {
                        if ("Invoice_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iHeaderColumnCount].DisplayText))
                        {
                            invoiceDateColumnIndex = iHeaderColumnCount + 1;
                            break;
                        }
                    }

                    // A missing column is reported to the user and not thrown, and no rule is
                    // applied.
                    if (invoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Invoice_Date column does not exists.", true);
                        return;
                    }

                    // The rule is set per cell over rows actualDataStartRow through RowCount. Rows
                    // added later do not get it until this runs again.
                    for (int iRowCount = actualDataStartRow; iRowCount < currentRecordCount + 1; iRowCount++)
                    {
                        IDataValidation validation = salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, invoiceDateColumnIndex].DataValidation;
                        validation.AllowType = ExcelDataType.Date;
                        validation.ErrorBoxText = "Only Date values are allowed.";
                        validation.ErrorBoxTitle = "Error";
                        validation.ErrorStyle = ExcelErrorStyle.Stop;
                        // Requiring a date on or after serial 1 (the first spreadsheet date) accepts
                        // any date. Its only effect is that the cell must hold a date.
                        validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        validation.FirstFormula = "1";
                        validation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Checks the sheet before import and returns true only when everything passes. It saves
        /// the sheet to CSV, has the preprocessor loader validate and read it into ResultDataTable,
        /// refreshes the summary, then flags blank or unknown inventory names and units with cell
        /// comments. When unknown items are found, the user may open a form to create them.
        /// </summary>
        private bool ValidateAndCreateInventoryItems(out string errorMessage)
        {
            try
            {
                // invalidInventoryItems is rebuilt on every run, so items from an earlier run are
                // not offered again.
                invalidInventoryItems.Clear();

                // Each run writes a fresh CSV under the Input folder of AppDataFolder, named from
                // the current time down to the second.
                string fileName = System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                string finalOutputPath = Path.Combine(AppDataFolder, "Input");
                finalOutputPath = Path.Combine(finalOutputPath, fileName);

                // The file path has to be in EntityMetadata before SetPreProcessors and the loader
                // calls, which read the saved file through it.
                SaveInputFile(finalOutputPath);

                EntityMetadata.FilePath = finalOutputPath;
                SetPreProcessors();
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                // A schema or input failure stops verification here, before any cell is checked,
                // and the loader's message is shown.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                PreProcessorLoader.ReadData(ResultDataTable, finalOutputPath);

                PopulateSummary();

                // All earlier comments are cleared, including ledger markers, so only problems
                // found in this run stay visible.
                salesWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                salesWithInventorySpreadSheet.ActiveGrid.Invalidate();

                bool isVerificationSuccess = true;
                // These two indexes are reset so a column that was removed since the last run is
                // reported as missing and its old index is not used.
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;

                // A grid shorter than the header area cannot hold any data row and is rejected.
                if (salesWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }

                // An empty used range has no header row, and it passes with nothing to check.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return isVerificationSuccess;
                }

                int maxCellObject = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Both headers are searched with separate tests in one pass. If a header repeats,
                // the last match wins.
                for (int iColumnCount = 0; iColumnCount < maxCellObject; iColumnCount++)
                {
                    if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iColumnCount].DisplayText))
                    {
                        inventoryNameColumnIndex = iColumnCount + 1;
                    }

                    if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[iColumnCount].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = iColumnCount + 1;
                    }
                }

                // Both columns are required, because each row check below reads them
                // unconditionally.
                if (inventoryNameColumnIndex == -1)
                {
                    errorMessage = "Inventory_Name column does not exists.";
                    return false;
                }

                if (inventoryUnitOfMeasurementColumnIndex == -1)
                {
                    errorMessage = "Inventory_UOM column does not exists.";
                    return false;
                }

                int currentRecordCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // First pass: flags blank name or unit cells. Every such row sets the same
                // errorMessage and fails verification, but checking continues so that all blanks
                // get marked.
                for (int iRowCount = actualDataStartRow; iRowCount < currentRecordCount + 1; iRowCount++)
                {
                    // The first fully blank row ends the data, so rows below a gap are not checked
                    // in either pass.
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, 1, iRowCount, maxCellObject].IsBlank)
                    {
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, inventoryNameColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(iRowCount, inventoryNameColumnIndex);

                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isVerificationSuccess = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(iRowCount, inventoryUnitOfMeasurementColumnIndex);

                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isVerificationSuccess = false;
                    }
                }

                // Second pass over the same rows: each named item is compared with the loaded
                // stock items.
                for (int iRowCount = actualDataStartRow; iRowCount <= currentRecordCount; iRowCount++)
                {
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, 1, iRowCount, maxCellObject].IsBlank)
                    {
                        break;
                    }

                    //Check for inventory name and unit of measurement match
                    string inventoryName = salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, inventoryNameColumnIndex].DisplayText;
                    string inventoryUnitOfMeasurement = salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, inventoryUnitOfMeasurementColumnIndex].DisplayText;

                    if (!string.IsNullOrWhiteSpace(inventoryName))
                    {
                        // The lookup key is name plus unit, so an existing name with a different
                        // unit counts as missing. Both cells are marked so the user sees which
                        // pair failed.
                        StockItem stockItem = new StockItem(inventoryName, inventoryUnitOfMeasurement, "", decimal.Zero);
                        // Contains relies on StockItem equality, with the empty third argument and
                        // zero amount as fixed parts of the key.
                        if (!stockItems.Contains(stockItem))
                        {
                            invalidInventoryItems.Add(stockItem);
                            salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(iRowCount, inventoryNameColumnIndex);

                            salesWithInventorySpreadSheet.ActiveSheet.Range[iRowCount, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(iRowCount, inventoryUnitOfMeasurementColumnIndex);

                            isVerificationSuccess = false;
                        }
                    }

                }

                // Repeats collapse through Distinct before the count is shown, so a missing item
                // on five rows is offered once.
                if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                {
                    // Sorting by name gives the creation form a stable, readable order.
                    invalidInventoryItems = invalidInventoryItems.Distinct().OrderBy(i => i.Name).ToList();
                    if (MessageBox.Show(string.Format("{0} inventory item(s) are not available in Tally. Do you want to create it?", invalidInventoryItems.Count), "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // The creation form is opened non-modally, and its NewInventoryCreated
                        // event reloads the stock lists so the next verification sees the new
                        // items.
                        CreateInventoryForm createInventoryForm = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, null);
                        createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                        createInventoryForm.Show();

                        // Returning false here means a run that offered item creation never counts
                        // as passed. The user must verify again after creating the items.
                        return false;
                    }
                }
                else
                {
                    // This message appears even when the first pass found blank cells, because it
                    // reports only on unknown items.
                    ShowSuccessMessage("There are no missing inventory names.");
                }

                // If the user declines creation, this returns false from the missing-item check.
                // It can also be false from blank-cell failures alone.
                return isVerificationSuccess;
            }
            catch (DuplicateColumnException e)
            {
                // Duplicate columns get their own log message, but are rethrown to the caller like
                // any other error.
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while validation inventory names. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Runs when the creation form reports new items. It reloads the stock item list and
        /// refreshes the inventory dropdowns so new names can be picked and pass verification.
        /// </summary>
        private void CreateInventoryForm_NewInventoryCreated(object sender, EventArgs e)
        {
            try
            {
                // Clearing first means the list holds only what PopulateStockItems loads.
                stockItems.Clear();

                PopulateStockItems();

                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading inventories. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Makes the Status and StatusComments columns read-only by cancelling any edit that starts
        /// in a column whose row-2 header has one of those names.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                //Disable edit of status and status comments column
                if ("Status".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                    "StatusComments".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                // Unlike the helper methods, this handler logs and shows the error instead of
                // rethrowing it, so a failure does not propagate out of the grid's event.
                string message = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Handles the reset toggle. It reloads the lookup lists, reapplies every dropdown, then
        /// reopens the blank CSV template in the spreadsheet, which discards the current rows.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                // Stock items, voucher types and GST registration types are reloaded before the
                // dropdown setters run.
                PopulateStockItems();
                PopulateSalesChildVoucherTypes();
                PopulateGstRegisterationTypes();

                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetSalesChildVoucherNameDropdownValues();
                SetGstRegisterationTypeDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();

                // The template is opened last, after the lists and dropdowns are set. Any failure
                // is shown to the user and not rethrown.
                salesWithInventorySpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception exception)
            {
                string message = "Exception while resetting the sales spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
    }
}
