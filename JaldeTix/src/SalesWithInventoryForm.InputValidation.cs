/*
 * Checks the sales-with-inventory sheet before its rows are used, and marks every problem cell
 * with a cell comment and a repaint. ValidateInputDataAndSetError finds the header columns and
 * stores their 1-based numbers in the form's column-index fields. It then checks that the required
 * columns exist and walks the data rows. Each row is checked for blank required cells, names
 * unknown to the loaded stockItems, units and salesChildVoucherTypes lists, Status and Total, and
 * then ValidationInputLedgers runs. HighlightMissingUnitName rescans only the Inventory_UOM column
 * against units, adding or removing that cell's comment. Its "column missing" test reads
 * inventoryUnitOfMeasurementColumnIndex, which only ValidateInputDataAndSetError resets to -1.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using log4net;
using Utility;

namespace JaldeTix
{
    public partial class SalesWithInventoryForm : Form
    {

        /// <summary>
        /// Marks each data row whose Inventory_UOM text is not in units with a comment, and removes
        /// an existing comment from cells that are blank or hold a known unit. It does nothing when
        /// the used range has one row or fewer, or when units is null or empty. Any exception is
        /// logged and rethrown to the caller.
        /// </summary>
        private void HighlightMissingUnitName()
        {
            try
            {
                // The used-range row count sets the last row checked below; the loop runs up to
                // and including this row.
                var rowCounts = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // A count of one or less means there is nothing past the header, so the method
                // returns without touching any cell.
                if (rowCounts > 1)
                {
                    // The width of the used range's first row bounds both the header scan and the
                    // blank-row test.
                    var totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    // With no known units, every non-blank unit would be flagged, so the whole
                    // check is skipped and no comments change.
                    if (units != null && units.Any())
                    {
                        for (int index = 0; index < totalColumns; index++)
                        {
                            // Columns[index] is zero-based, while Range[row, column] below takes
                            // the stored index + 1; for example, a header at Columns[4] is stored
                            // as column 5.
                            if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                            {
                                // Only a match writes this field, so a value left from an earlier
                                // ValidateInputDataAndSetError run remains if no header matches
                                // here.
                                inventoryUnitOfMeasurementColumnIndex = index + 1;
                                break;
                            }
                        }

                        // -1 is the "not found" value that ValidateInputDataAndSetError puts in
                        // this field before it scans the headers.
                        if (inventoryUnitOfMeasurementColumnIndex == -1)
                        {
                            ShowErrorMessage("Inventory_UOM column does not exists.", false);
                            return;
                        }

                        // Data starts at actualDataStartRow, and the upper bound rowCounts + 1
                        // makes the last used row inclusive.
                        for (int row = actualDataStartRow; row < rowCounts + 1; row++)
                        {
                            //If entire row is blank, means all data has been read.
                            if (salesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, totalColumns].IsBlank)
                            {
                                // The first row that is blank across columns 1..totalColumns ends
                                // the scan, so rows after a gap are never checked.
                                break;
                            }


                            // DisplayText is the shown text of the cell, so the match is on what
                            // the user sees, not on an underlying value.
                            var inventoryUnitName = salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                            // A blank unit is treated like a valid one here, so its comment is
                            // also cleared; a blank unit is flagged separately by
                            // ValidateInputDataAndSetError.
                            if (string.IsNullOrWhiteSpace(inventoryUnitName) || units.Contains(inventoryUnitName))
                            {
                                // The cell is only repainted when a comment was actually removed,
                                // so cells without comments are not redrawn.
                                if (salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                                }
                            }
                            else
                            {
                                // InvalidateCell after AddComment makes the grid repaint the cell,
                                // so the new comment marker shows at once.
                                salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Unit does not exists in tally.";
                                salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception detail is logged and the same exception is rethrown, so the caller
                // still sees the failure.
                _logger.Error("Exception while highlighting missing unit name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns true when the headers and all data rows pass; otherwise it returns false with
        /// errorMessage set. A missing column gives its own message, and row problems give one
        /// shared message. The row checks go on after a failure, so every bad cell in one pass gets
        /// a comment and every failed check sets valid to false. Exceptions are logged and
        /// rethrown.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool valid = true;
                // On success errorMessage stays empty, so callers can show it only when false is
                // returned.
                errorMessage = string.Empty;
                // Every column index is reset to -1 first, so a header found in an earlier run
                // cannot pass the missing-column checks below; placeOfSupplyColumnIndex is not
                // reset.
                customerNameColumnIndex = -1;
                customerGstInColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                salesLedgerNameColumnIndex = -1;
                totalColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                narrationColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                discountColumnIndex = -1;
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                salesChildVoucherTypeColumnIndex = -1;
                hsnCodeColumnIndex = -1;
                consigneeAddressColumnIndex = -1;
                consigeeGstInColumnIndex = -1;

                //If there are no records, no need to validate.
                if (salesWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    // This check uses the grid's row count, not the used range; for example, if
                    // actualDataStartRow were 3, a grid with fewer than 2 rows fails here.
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }

                // The used-range row count is only used for the empty-sheet test; the row loop
                // later uses the grid's RowCount.
                var rowCounts = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                //Don't have records to verify
                if (rowCounts == 0)
                {
                    // An empty used range counts as valid with an empty errorMessage, and no
                    // headers are located.
                    return valid;
                }

                // The header scan does not break on a match, so if a header name appears twice,
                // the rightmost column wins.
                var totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int index = 0; index < totalColumns; index++)
                {
                    if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        // Each stored index is index + 1 because Columns[index] is zero-based
                        // while Range[row, column] takes the stored number.
                        customerNameColumnIndex = index + 1;
                    }
                    else if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        customerGstInColumnIndex = index + 1;
                    }
                    else if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        placeOfSupplyColumnIndex = index + 1;
                    }
                    else if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        salesLedgerNameColumnIndex = index + 1;
                    }
                    else if ("Status".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        statusColumnIndex = index + 1;
                    }
                    else if ("StatusComments".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        statusCommentsColumnIndex = index + 1;
                    }
                    else if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        totalColumnIndex = index + 1;
                        // RoundOff has no header of its own: it is taken to be the column just
                        // left of Total, for example Total at Columns[9] gives totalColumnIndex 10
                        // and roundOffColumnIndex 9.
                        roundOffColumnIndex = index;
                    }
                    else if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryAmountColumnIndex = index + 1;
                    }
                    else if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryRateColumnIndex = index + 1;
                    }
                    else if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryQtyColumnIndex = index + 1;
                    }
                    else if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        discountColumnIndex = index + 1;
                    }
                    else if ("Invoice_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        invoiceDateColumnIndex = index + 1;
                    }
                    else if ("Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        invoiceNumberColumnIndex = index + 1;
                    }
                    else if ("Narration".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        narrationColumnIndex = index + 1;
                    }
                    else if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryNameColumnIndex = index + 1;
                    }
                    else if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = index + 1;
                    }
                    else if ("HSN_Code".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        hsnCodeColumnIndex = index + 1;
                    }
                    else if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        salesChildVoucherTypeColumnIndex = index + 1;
                    }
                    else if ("Consignee_Address".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        consigneeAddressColumnIndex = index + 1;
                    }
                    else if ("Consignee_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        consigeeGstInColumnIndex = index + 1;
                    }
                }

                // Required headers are checked in this fixed order, and only the first missing one
                // is reported; Customer_GSTIN and Place_of_Supply are located but not required.
                if (customerNameColumnIndex == -1)
                {
                    errorMessage = "Customer_Name column does not exists.";
                    return false;
                }

                if (salesLedgerNameColumnIndex == -1)
                {
                    errorMessage = "Sales_Ledger_Name column does not exists.";
                    return false;
                }

                if (statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }

                if (statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }

                if (totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    return false;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    errorMessage = "Inventory_Amount column does not exists.";
                    return false;
                }

                if (hsnCodeColumnIndex == -1)
                {
                    errorMessage = "HSN_Code column does not exists.";
                    return false;
                }

                if (inventoryQtyColumnIndex == -1)
                {
                    errorMessage = "Inventory_Qty column does not exists.";
                    return false;
                }

                if (inventoryRateColumnIndex == -1)
                {
                    errorMessage = "Inventory_Rate column does not exists.";
                    return false;
                }

                if (discountColumnIndex == -1)
                {
                    errorMessage = "Discount column does not exists";
                    return false;
                }

                if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    return false;
                }

                if (invoiceDateColumnIndex == -1)
                {
                    errorMessage = "Invoice_Date column does not exists.";
                    return false;
                }

                if (invoiceNumberColumnIndex == -1)
                {
                    errorMessage = "Invoice_Number column does not exists";
                    return false;
                }

                if (narrationColumnIndex == -1)
                {
                    errorMessage = "Narration column does not exists.";
                    return false;
                }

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

                if (salesChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }

                if (consigneeAddressColumnIndex == -1)
                {
                    errorMessage = "Consigee_Address column does not exists.";
                    return false;
                }

                if (consigeeGstInColumnIndex == -1)
                {
                    errorMessage = "Consigee_GSTIN column does not exists.";
                    return false;
                }

                // From here the loop bound is the grid's RowCount, which can be larger than the
                // used range, so the blank-row break is what usually ends the loop.
                rowCounts = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // Rows from actualDataStartRow up to and including rowCounts are checked; the
                // first fully blank row ends the loop.
                for (int row = actualDataStartRow; row < rowCounts + 1; row++)
                {
                    //If entire row is blank, means all data has been read.
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, totalColumns].IsBlank)
                    {
                        break;
                    }

                    // Only a blank Invoice_Date is detected; the comment text names the date
                    // format, but no format is parsed here.
                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    // The blank checks for invoice number, customer, sales ledger, inventory name,
                    // unit and voucher type all follow one pattern: comment the cell, repaint it,
                    // set the shared message and clear valid, then move on to the next check.
                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceNumberColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceNumberColumnIndex].AddComment().Text = "Kindly provide valid Invoice Number.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, invoiceNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, customerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesLedgerNameColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesLedgerNameColumnIndex].AddComment().Text = "Kindly select valid sales ledger name.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, salesLedgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    //Validate sales with inventory voucher items.
                    string salesLedgerName = salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].DisplayText;
                    // salesLedgerName holds the Inventory_Name cell text, and together with the
                    // unit and HSN code it forms the item looked up in stockItems.
                    string unit = salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    string hsnCode = salesWithInventorySpreadSheet.ActiveSheet.Range[row, hsnCodeColumnIndex].DisplayText;
                    // The item is built only to test membership; its third and fourth constructor
                    // arguments are fixed as "" and 0.
                    StockItem inventoryItem = new StockItem(salesLedgerName, unit, "", 0)
                    {
                        HSNCode = hsnCode
                    };

                    // Contains uses StockItem's equality, so which of name, unit and HSN code must
                    // match is decided there; a blank name is skipped because it was already
                    // flagged above.
                    if (!string.IsNullOrWhiteSpace(salesLedgerName) && !stockItems.Contains(inventoryItem))
                    {
                        // The item is added once per failing row, so the same unknown item in
                        // several rows is added several times unless the collection removes
                        // duplicates.
                        invalidInventoryItems.Add(inventoryItem);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    // A non-blank unit must match an entry of units exactly; this line calls
                    // ToList on units with no null check, unlike HighlightMissingUnitName.
                    if (!string.IsNullOrWhiteSpace(unit) && !units.ToList().Contains(unit))
                    {
                        // Unknown units are collected per failing row, in the same way as
                        // invalidInventoryItems above.
                        invalidInventoryUnits.Add(unit);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory Unit does not exists in tally.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    string childVoucherType = salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].DisplayText;
                    // A blank voucher type was already flagged above, so only non-blank values are
                    // matched against salesChildVoucherTypes.
                    if (!string.IsNullOrWhiteSpace(childVoucherType) && !salesChildVoucherTypes.Contains(childVoucherType))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    //Validate status must be NotStarted if non-blank
                    string statusValue = salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].DisplayText;
                    // The comparison is exact and case-sensitive, so for example "notstarted" or
                    // "NotStarted " fails, while a blank Status passes.
                    if (!string.IsNullOrWhiteSpace(statusValue) && !"NotStarted".Equals(statusValue))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    //Validate Total value shoud not be blank, and also to check total value is equal to sum of Inventory_Amount + Discount + RoundOff.
                    string totalValue = salesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].DisplayText;
                    // decimal.TryParse leaves totalDecimalValue at 0 when parsing fails, so a
                    // blank or unparsable Total is then compared as 0 below.
                    decimal totalDecimalValue = 0;
                    if (string.IsNullOrWhiteSpace(totalValue))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    else if (!decimal.TryParse(totalValue, out totalDecimalValue))
                    {
                        // decimal.TryParse without a culture argument uses the current culture's
                        // number format when reading the Total text.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    // The expected total is summed across the row, from Inventory_Amount up to the
                    // column just before Total.
                    decimal totalCreditBalance = 0;
                    // Every column from Inventory_Amount up to Total, not including it, is added,
                    // so the Discount and RoundOff columns count only if they lie in that span.
                    // For example, with Inventory_Amount at column 5 and Total at column 10,
                    // columns 5 to 9 are summed. If Inventory_Amount is right of Total, the sum
                    // stays 0.
                    for (int columnIndex = inventoryAmountColumnIndex; columnIndex < totalColumnIndex; columnIndex++)
                    {
                        // Each cell's value comes from RoundingCellValue with 2 as its last
                        // argument, and the results are added as decimals.
                        decimal roundOffValue = RoundingCellValue(row, columnIndex, 2);
                        totalCreditBalance = totalCreditBalance + roundOffValue;
                    }

                    // The test is exact equality. For example, cells 1000, -50 and 0.4 sum to
                    // 950.4, so a Total of 950.40 passes and a Total of 950 fails. A blank or bad
                    // Total, read as 0, also fails here unless the sum is 0.
                    if (totalDecimalValue - totalCreditBalance != 0)
                    {
                        // The comment shows the computed sum, so the user can see which value the
                        // Total column should hold.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total credit amount is: {0}", totalCreditBalance.ToString());
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                }

                // The ledger check runs even when rows have already failed, so its own cell
                // markings are applied in the same pass.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    valid = false;
                }

                // valid is true only if no header was missing and no row or ledger check cleared
                // it.
                return valid;
            }
            catch (Exception exception)
            {
                // The exception is logged and then rethrown to the caller; the log text speaks of
                // input ledgers although this method checks the whole sheet.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
