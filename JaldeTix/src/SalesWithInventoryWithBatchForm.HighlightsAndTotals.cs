/*
 * Checks cells of the sales spreadsheet grid against lookup data and keeps per-row amounts and
 * sheet summaries up to date. The validation methods compare a cell with voucher types or with
 * ledger lists held in ledgersMap. They either attach a warning comment to the cell or remove an
 * existing one, then invalidate the cell so the grid repaints it. PopulateInventoryIndex fills the
 * shared column index fields from the header row, and the amount and running-summary methods do
 * nothing while any index they need is still -1, so it has to run before them. RoundingCellValue
 * and GetDecimalCellValue supply the decimal readings for the amount and summary code,
 * SetFinalTotal and SetTotalRecords refresh the footer labels from the rows starting at
 * actualDataStartRow, and every method logs a failure and rethrows it.
 */
using BusinessEntity;
using BusinessLayer;
using BusinessLayer.Interface;
using DeviceManagerUtility;
using log4net;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class SalesWithInventoryWithBatchForm : Form
    {
        /// <summary>
        /// Checks one edited cell when its column header is Voucher_Type: an unknown voucher type
        /// gets a warning comment, and a known one has any earlier comment removed. Cells under
        /// other headers, and every cell when no voucher types are loaded, are left as they are.
        /// </summary>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, String salesChildVoucherType)
        {
            try
            {
                // Row 2 of Range is read as the header row, so the edited column's header decides
                // whether this check applies at all.
                if ("Voucher_Type".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    // Let us do validation for voucher child type
                    if (salesChildVoucherTypes != null && salesChildVoucherTypes.Count > 0)
                    {
                        // Validity is decided by IsValidSalesChildVoucherType; on success an
                        // existing comment is only removed, never rewritten.
                        if (!IsValidSalesChildVoucherType(salesChildVoucherType))
                        {
                            // AddComment attaches the warning text to the cell, and InvalidateCell
                            // makes the grid redraw that cell so the change shows.
                            IComment comment = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            comment.Text = "Voucher Type does not exists in tally.";
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its details and rethrown with a bare throw, so callers
                // still receive the original exception and stack trace.
                _logger.Error("Exception while highlighting missing voucher child type name. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same single-cell check for a Sales_Ledger_Name cell, matched against the SalesLedger
        /// list in ledgersMap. Matching ignores case through ToUpper, and null ledgers or ledgers
        /// with blank names never match.
        /// </summary>
        private void HighlightMissingSalesLedgerName(int currentRowIndex, int currentColumnIndex, String salesLedgerName)
        {
            try
            {
                if ("Sales_Ledger_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    // With no SalesLedger entry in the map the cell is left untouched, including
                    // any comment it already carries.
                    if (ledgersMap.ContainsKey("SalesLedger"))
                    {
                        List<Ledger> ledgers = ledgersMap["SalesLedger"];

                        bool isLedgerFound = false;
                        foreach (Ledger ledger in ledgers)
                        {
                            // A blank cell value counts as found on the first pass, so blank cells
                            // are not flagged; but with an empty ledger list the loop never runs
                            // and even a blank cell gets the warning.
                            if (String.IsNullOrWhiteSpace(salesLedgerName)
                                || (ledger != null && !String.IsNullOrWhiteSpace(ledger.Name)
                                && (salesLedgerName.ToUpper()).Equals(ledger.Name.ToUpper())))
                            {
                                isLedgerFound = true;
                                break;
                            }
                        }

                        // For example, "cash sales" matches a ledger named "Cash Sales", so no
                        // comment is added and an old one is removed.
                        if (!isLedgerFound)
                        {
                            IComment comment = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same check for a Customer_Name cell against the SalesPartyNameLedgers list, with the
        /// same rules for blank values, letter case and empty lists.
        /// </summary>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, String customerName)
        {
            try
            {
                if ("Customer_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                    {
                        List<Ledger> ledgers = ledgersMap["SalesPartyNameLedgers"];

                        bool isLedgerFound = false;
                        foreach (Ledger ledger in ledgers)
                        {
                            if (String.IsNullOrWhiteSpace(customerName)
                                || (ledger != null && !String.IsNullOrWhiteSpace(ledger.Name)
                                && (customerName.ToUpper()).Equals(ledger.Name.ToUpper())))
                            {
                                isLedgerFound = true;
                                break;
                            }
                        }

                        if (!isLedgerFound)
                        {
                            IComment comment = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sheet-wide version of the sales ledger check: it finds the Sales_Ledger_Name header,
        /// then checks every non-blank row from actualDataStartRow up to, but not including,
        /// RowCount.
        /// </summary>
        private void HighlightMissingSalesLedgerName()
        {
            try
            {
                int totalRows = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    // The column count is taken from the cells of the header row in the used
                    // range.
                    int totalColumns = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < totalColumns; i++)
                    {
                        // Columns is walked from 0 and the stored index is i + 1, the form used
                        // with Range; there is no break, so the last matching header wins.
                        if ("Sales_Ledger_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            salesLedgerNameColumnIndex = i + 1;
                        }
                    }

                    // -1 marks a column that was never found; the field is not reset before the
                    // scan, so an index set by an earlier call is still used when the header is
                    // absent now.
                    if (salesLedgerNameColumnIndex != -1)
                    {
                        if (ledgersMap.ContainsKey("SalesLedger"))
                        {
                            List<Ledger> ledgers = ledgersMap["SalesLedger"];

                            // This loop stops before RowCount, while SetFinalTotal,
                            // SetTotalRecords and SetInvoiceDateColumnDataType go through RowCount
                            // inclusive.
                            for (int i = actualDataStartRow; i < totalRows; i++)
                            {
                                // Rows whose cells from column 1 to the last header column are all
                                // blank are skipped, so their comments are neither added nor
                                // removed.
                                if (!salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                                {
                                    String salesLedgerName = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].Value;

                                    bool isLedgerFound = false;
                                    foreach (Ledger ledger in ledgers)
                                    {
                                        if (String.IsNullOrWhiteSpace(salesLedgerName)
                                            || (ledger != null && !String.IsNullOrWhiteSpace(ledger.Name)
                                            && salesLedgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                                        {
                                            isLedgerFound = true;
                                            break;
                                        }
                                    }

                                    if (!isLedgerFound)
                                    {
                                        IComment comment = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].AddComment();
                                        comment.Text = "Ledger does not exists in tally.";
                                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, salesLedgerNameColumnIndex);
                                    }
                                    else if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].Comment != null)
                                    {
                                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].Comment.Remove();
                                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, salesLedgerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sheet-wide version of the customer name check; unlike the sales ledger scan, the
        /// SalesPartyNameLedgers lookup happens inside the row loop, so without that key every row
        /// is skipped.
        /// </summary>
        private void HighlightMissingCustomerName()
        {
            try
            {
                int totalRows = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    int totalColumns = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < totalColumns; i++)
                    {
                        if ("Customer_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = i + 1;
                        }
                    }

                    if (customerNameColumnIndex != -1)
                    {
                        for (int i = actualDataStartRow; i < totalRows; i++)
                        {
                            if (!salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                            {
                                String customerName = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].Value;
                                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                                {
                                    List<Ledger> ledgers = ledgersMap["SalesPartyNameLedgers"];

                                    bool isLedgerFound = false;
                                    foreach (Ledger ledger in ledgers)
                                    {
                                        if (String.IsNullOrWhiteSpace(customerName)
                                            || (ledger != null && !String.IsNullOrWhiteSpace(ledger.Name)
                                            && customerName.ToUpper().Equals(ledger.Name.ToUpper())))
                                        {
                                            isLedgerFound = true;
                                            break;
                                        }
                                    }

                                    if (!isLedgerFound)
                                    {
                                        IComment comment = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].AddComment();
                                        comment.Text = "Ledger does not exists in tally.";
                                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, customerNameColumnIndex);
                                    }
                                    else if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].Comment != null)
                                    {
                                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].Comment.Remove();
                                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlightinh missing customer name. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes a row's Inventory_Amount after a quantity, rate or discount edit as qty ×
        /// rate × (100 − discount) / 100, with discount read as a percentage. The edited column is
        /// named by inventoryPriceColumnName, and its value is read back from the cell rather than
        /// taken from newValue.
        /// </summary>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, InventoryPriceColumnName inventoryPriceColumnName, String newValue)
        {
            try
            {
                // All four column indexes must be known, as set by PopulateInventoryIndex;
                // otherwise nothing is computed.
                if (inventoryRateColumnIndex != -1 && inventoryQtyColumnIndex != -1
                    && discountColumnIndex != -1 && inventoryAmountColumnIndex != -1)
                {
                    String currentInventoryQty = String.Empty;
                    String currentInventoryRate = String.Empty;
                    String currentDiscount = String.Empty;

                    Decimal currentValueDecimal;
                    currentValueDecimal = default;
                    // Quantity is read without rounding, while rate and discount go through
                    // RoundingCellValue, which can rewrite the cell rounded to two decimals, e.g.
                    // a rate typed as 12.345 becomes 12.35.
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        currentValueDecimal = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        currentValueDecimal = RoundingCellValue(currentRowIndex, currentColumnIndex, 2);
                    }

                    // newValue is replaced by the cell's decimal value, so the edited column
                    // always contributes a parsed number, 0 when the cell does not parse.
                    newValue = currentValueDecimal.ToString();
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryRate))
                    {
                        currentInventoryRate = newValue;
                        // The other two inputs come from the display text of their cells, that is,
                        // what the grid shows.
                        currentInventoryQty = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        currentDiscount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        currentInventoryQty = newValue;
                        currentInventoryRate = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        currentDiscount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.Discount))
                    {
                        currentInventoryQty = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        currentInventoryRate = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        currentDiscount = newValue;
                    }

                    // Blank inputs count as zero, so a row with a rate but no quantity gets an
                    // amount of zero instead of keeping its old amount.
                    if (String.IsNullOrWhiteSpace(currentInventoryRate))
                    {
                        currentInventoryRate = "0.00";
                    }

                    if (String.IsNullOrWhiteSpace(currentInventoryQty))
                    {
                        currentInventoryQty = "0.00";
                    }

                    if (String.IsNullOrWhiteSpace(currentDiscount))
                    {
                        currentDiscount = "0.00";
                    }

                    // If any of the three texts fails to parse as a decimal, the amount cell keeps
                    // its previous value.
                    if (Decimal.TryParse(currentInventoryQty, out Decimal currentInventoryQtyDecimal)
                        && Decimal.TryParse(currentInventoryRate, out Decimal currentInventoryRateDecimal)
                        && Decimal.TryParse(currentDiscount, out Decimal currentDiscountDecimal))
                    {
                        // Worked example: qty 3, rate 10.00 and discount 5 give 3 × 10.00 × 95 /
                        // 100 = 28.5; a discount of 100 gives 0 and a discount above 100 gives a
                        // negative amount.
                        decimal inventoryAmount = currentInventoryQtyDecimal * currentInventoryRateDecimal
                            * ((100 - currentDiscountDecimal) / 100);

                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = inventoryAmount.ToString();
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);
                        // The raw product can carry more than two decimals, so it is written first
                        // and then rounded in place by RoundingCellValue, whose return value is
                        // not needed here.
                        RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex, 2);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory amount based on qty and rate. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the header row and stores the 1-based Range column of each known header in its
        /// index field. Headers that are absent leave their field as it was, either -1 or a value
        /// from an earlier call.
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                // Here the count is the number of used columns, not the cell count of the header
                // row used by the highlight methods.
                int totalColumns = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Inventory_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = i + 1;
                    }
                    else if ("Inventory_UOM".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = i + 1;
                    }
                    else if ("Inventory_Amount".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                    else if ("Total".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // Total sets two fields: totalColumnIndex is its own column and
                        // roundOffColumnIndex is the column just left of it, e.g. Total at
                        // position 9 gives 10 and 9. PopulateRunningSummary writes the round-off
                        // amount there and adds up everything from Inventory_Amount up to it.
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }
                    else if ("Inventory_Qty".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                    }
                    else if ("Inventory_Rate".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                    }
                    else if ("Discount".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = i + 1;
                    }
                    else if ("Customer_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = i + 1;
                    }
                    else if ("Customer_GSTIN".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerGstInColumnIndex = i + 1;
                    }
                    // This test stands outside the else-if chain, but since the header texts all
                    // differ the outcome is the same.
                    if ("Place_of_Supply".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory index. Excpetion: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds the stored Total value of every row from actualDataStartRow through RowCount
        /// inclusive and shows the sum, formatted by stringUtility.GetLocalCurrencyData, in
        /// lblTotalAmount. Cells that do not parse, blank ones included, are skipped, and with no
        /// grid rows the label keeps its old text.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int totalRows = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    decimal finalTotal = 0;
                    String totalString;

                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        if (decimal.TryParse(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value, out decimal totalResult))
                        {
                            finalTotal += totalResult;
                        }
                    }

                    // Set sheet total amount
                    totalString = stringUtility.GetLocalCurrencyData(finalTotal);
                    lblTotalAmount.Text = "Total Amount: " + totalString;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting the final total. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows in lblTotalRecord how many rows lie between actualDataStartRow and the last row
        /// that is not blank, so blank rows in between are counted.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int totalRows = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                int totalColumns = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Find actual number of rows
                int actualNumberOfRows = actualDataStartRow - 1;
                // Example: data starting at row 3 with non-blank rows 3 and 6 gives 6 − 3 + 1 = 4;
                // with no non-blank row the start value actualDataStartRow − 1 makes the count 0.
                for (int i = actualDataStartRow; i < totalRows + 1; i++)
                {
                    if (!salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                    {
                        actualNumberOfRows = i;
                    }
                }

                // Set total records
                lblTotalRecord.Text = "Total Records: " + (actualNumberOfRows - actualDataStartRow + 1);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true when s is blank, has no "." or has at most two characters after the first
        /// "."; only "." is looked for and the limit is always two.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(s)
                    || s.IndexOf(".") == -1)
                {
                    return true;
                }
                // Length minus the position of the first "." minus one counts the characters after
                // it, e.g. "12.345" gives 6 − 2 − 1 = 3 and returns false, while "5.1" gives 1 and
                // returns true.
                return s.Length - s.IndexOf(".") - 1 <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Parses the cell, rewrites it rounded to decimalPoints places with midpoints away from
        /// zero when it has more than two decimals, and returns the number; 2.345 becomes 2.35 and
        /// −2.345 becomes −2.35.
        /// </summary>
        private Decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal decimalCellValue;
                decimalCellValue = default;
                String originalText = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // A Value that does not parse leaves decimalCellValue at 0, since TryParse sets
                // its out argument to zero on failure.
                if (decimal.TryParse(originalText, out decimalCellValue))
                {
                    if (!HasValidDecimal(originalText))
                    {
                        decimalCellValue = Math.Round(decimalCellValue, decimalPoints, MidpointRounding.AwayFromZero);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = decimalCellValue.ToString();
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }

                // The display text is read after any write above, so it reflects the rounded value
                // when one was written.
                String displayText = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (!decimal.TryParse(displayText, out _))
                {
                    return decimalCellValue;
                }
                // Second parse and rounding pass on the display text, rewriting the cell again
                // when the shown number still has more than two decimals.
                if (decimal.TryParse(displayText, out decimalCellValue))
                {
                    if (!HasValidDecimal(displayText))
                    {
                        decimalCellValue = Math.Round(decimalCellValue, decimalPoints, MidpointRounding.AwayFromZero);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = decimalCellValue.ToString();
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }

                // The result is the number parsed from the display text. If that text fails to
                // parse, the number parsed from the stored value is returned above.
                return decimalCellValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the cell as a decimal without rounding or writing: the stored Value is tried
        /// first, then the display text, and 0 is returned when neither parses.
        /// </summary>
        private Decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal decimalCellValue;
                decimalCellValue = default;
                if (Decimal.TryParse(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out decimalCellValue))
                {
                    return decimalCellValue;
                }

                // The result of this TryParse is ignored; a failure sets decimalCellValue to 0,
                // which is then returned.
                Decimal.TryParse(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out decimalCellValue);
                return decimalCellValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes a row's round-off and Total cells after an edit to its quantity, rate,
        /// discount or an amount column between Inventory_Amount and the round-off column. Amount
        /// columns are read through their display text, so an amount recomputed for a quantity,
        /// rate or discount edit has to be written before this runs.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, String newValue)
        {
            try
            {
                int totalRows = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                int totalColumns = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // All five indexes from PopulateInventoryIndex are needed; otherwise the row's
                // totals are not touched.
                if (inventoryAmountColumnIndex != -1
                    && roundOffColumnIndex != -1
                    && discountColumnIndex != -1
                    && inventoryQtyColumnIndex != -1
                    && inventoryRateColumnIndex != -1)
                {
                    // && binds tighter than ||, so the last test is the amount range, inclusive of
                    // Inventory_Amount and exclusive of the round-off column; with
                    // Inventory_Amount at 8 and round-off at 10, edits to columns 8 and 9 qualify.
                    if (currentColumnIndex.Equals(inventoryQtyColumnIndex)
                    || currentColumnIndex.Equals(inventoryRateColumnIndex)
                    || currentColumnIndex.Equals(discountColumnIndex)
                    || currentColumnIndex >= inventoryAmountColumnIndex && currentColumnIndex < roundOffColumnIndex)
                    {
                        // A column whose row 2 header is Total is excluded, so editing the total
                        // itself does not start a recalculation.
                        if (!"Total".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                            && totalRows > 0)
                        {
                            decimal currentTotal = 0;
                            decimal roundOffNumber = 0;

                            // The edited column is left out of this sum and added separately below
                            // after rounding, so it is not counted twice.
                            for (int i = inventoryAmountColumnIndex; i < roundOffColumnIndex; i++)
                            {
                                // Get the inventory amounts of current row's all inventories
                                if (i != currentColumnIndex)
                                {
                                    if (Decimal.TryParse(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, i].DisplayText, out decimal cellResult))
                                    {
                                        currentTotal += cellResult;
                                    }
                                }
                            }

                            // For a quantity, rate or discount edit the sum above already holds
                            // every amount column, so nothing more is added.
                            if (!currentColumnIndex.Equals(inventoryQtyColumnIndex)
                                && !currentColumnIndex.Equals(inventoryRateColumnIndex)
                                && !currentColumnIndex.Equals(discountColumnIndex))
                            {
                                // Tities amount is always rounded off to 2 decimal digits
                                decimal tiltiesAmount = RoundingCellValue(currentRowIndex, currentColumnIndex);
                                currentTotal += tiltiesAmount;
                            }

                            // Calculates the total and round off based on round off settings
                            numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), currentTotal, out decimal totalResult, out roundOffNumber);

                            // Add round off result
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffNumber.ToString();
                            // GetRoundOffAndTotalValues takes the setting from
                            // GetCurrentRoundOffValue and returns both the total and the round-off
                            // amount; the round-off goes into the column left of Total, and each
                            // write is followed by InvalidateCell so the grid repaints it.
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                            // Add total result
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = totalResult.ToString();
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating running summary. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Finds the Invoice_Date header and gives each of its cells from actualDataStartRow
        /// through RowCount inclusive a date-only validation rule. A missing header is reported
        /// through ShowErrorMessage and leaves the sheet unchanged.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                // If there are no columns, then do not read columns
                if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    // An empty used range means there is no header row to search.
                    return;
                }

                int totalRows = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    int totalColumns = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < totalColumns; i++)
                    {
                        // The first Invoice_Date header wins because of the break, and the stored
                        // index is i + 1 as in the other header scans.
                        if ("Invoice_Date".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            invoiceDateColumnIndex = i + 1;
                            break;
                        }
                    }

                    // The field is not reset before the scan, so an index set by an earlier call
                    // also counts as found here.
                    if (invoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Invoice_Date column does not exists.", true);
                        return;
                    }

                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        // Each cell gets its own validation object from its Range; the Stop style
                        // makes the grid refuse a non-date entry and show the error box text.
                        IDataValidation dataValidation = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, invoiceDateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Date;
                        dataValidation.ErrorBoxText = "Only Date values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.Greater;
                        // The lower bound is serial 1 (the first spreadsheet date), so with the
                        // Greater comparison any ordinary date passes and only non-dates are
                        // rejected.
                        dataValidation.FirstFormula = "1";
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
