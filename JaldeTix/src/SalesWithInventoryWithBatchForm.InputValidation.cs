/*
 * Checks a sales-with-inventory-and-batch spreadsheet before it is used. It finds columns by exact
 * header text and marks problem cells with spreadsheet comments. ValidateInputDataAndSetError
 * resets and fills the shared column-index fields and stops at the first required header that is
 * missing. It then scans each data row up to the first blank row, comparing names against lists
 * held elsewhere in the form (stockItems, units, salesChildVoucherTypes, Godowns) and checking
 * that Total equals the rounded sum of the amount columns. HighlightMissingUnitName re-marks only
 * the unit column, and the two date methods attach date-only input rules to the Expiry_Date and
 * Mfg_Date columns.
 */
using BusinessEntity;
using System;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Syncfusion.XlsIO;

namespace JaldeTix
{
    public partial class SalesWithInventoryWithBatchForm : Form
    {
        /// <summary>
        /// This method is used to highlight missing unit name
        /// </summary>
        private void HighlightMissingUnitName()
        {
            // Any exception is logged with its details and rethrown, so the caller still sees the
            // failure.
            try
            {
                // Counts the rows of the sheet's used range; with one row or none there is no data
                // below the header and the method does nothing.
                int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount > 1)
                {
                    // The header row's column count bounds both the header search and the
                    // blank-row test below.
                    int columnsCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // With no known units loaded, no cell is marked or cleared.
                    if (units != null && units.Any())
                    {
                        // Header cells are read through zero-based Columns[i], while Range takes
                        // one-based columns, hence i + 1; for example a header found at i = 4 is
                        // stored as column 5.
                        for (int i = 0; i < columnsCount; i++)
                        {
                            if ("Inventory_UOM".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                inventoryUnitOfMeasurementColumnIndex = i + 1;
                                break;
                            }
                        }

                        // When no header matches, the search leaves the field unchanged, so this
                        // test reads whatever value the field held before the call;
                        // ValidateInputDataAndSetError sets it to -1 before its own search.
                        if (inventoryUnitOfMeasurementColumnIndex == -1)
                        {
                            ShowErrorMessage("Inventory_UOM column does not exists.", false);
                            return;
                        }

                        // Rows run from actualDataStartRow through rowCount inclusive, in
                        // one-based numbering.
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                        {
                            // The first row that is blank across all header columns ends the scan,
                            // so rows after a gap are not looked at.
                            if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank)
                            {
                                break;
                            }

                            string inventoryFromLedger = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                            // A blank unit, or one found in units, counts as valid; any comment
                            // left on the cell by an earlier pass is removed, so the mark goes
                            // away once the value is corrected.
                            if (string.IsNullOrWhiteSpace(inventoryFromLedger) || units.Contains(inventoryFromLedger))
                            {
                                if(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment!=null)
                                {
                                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                                    // The grid is told to repaint the cell so the removed comment
                                    // marker disappears at once.
                                    salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                                }
                            }
                            else
                            {
                                // An unknown unit gets a comment on its cell, and the repaint that
                                // follows shows the marker.
                                salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Unit does not exists in tally.";
                                salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing unit name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This method is used to validation input data and
        /// set error
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            // Column-level problems return false at once with a message naming the missing header.
            // Cell-level problems set status to false but let the scan go on, so every bad cell in
            // every row gets its comment in one pass.
            try
            {
                bool status = true;
                errorMessage = string.Empty;
                // Every index field this method relies on is reset to -1, the marker for a header
                // not found, so a column found in an earlier sheet is not taken as present now.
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
                hsnCodeColumnIndex = -1;
                narrationColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                discountColumnIndex = -1;
                godownNameColumnIndex = -1;

                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                salesChildVoucherTypeColumnIndex = -1;

                // A grid with fewer rows than actualDataStartRow - 1 cannot hold the expected
                // layout; for example with actualDataStartRow = 3, a grid of one row fails here.
                if (salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount < (actualDataStartRow - 1))
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }

                // An empty used range counts as valid: status is still true and errorMessage is
                // empty.
                int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                    return status;

                int columnsCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Each header cell is matched against the exact, case-sensitive names below. A
                // header that appears twice keeps the position of its last occurrence, and unknown
                // headers are ignored.
                for (int i = 0; i < columnsCount; i++)
                {
                    if ("Customer_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = i + 1;
                    }
                    else if ("Customer_GSTIN".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerGstInColumnIndex = i + 1;
                    }
                    else if ("Place_of_Supply".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
                    }
                    else if ("Sales_Ledger_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        salesLedgerNameColumnIndex = i + 1;
                    }
                    else if ("Status".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    else if ("StatusComments".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                    else if ("Total".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // Round-off is taken to be the column just left of Total, which in
                        // one-based terms is i; for example Total at i = 9 gives totalColumnIndex
                        // 10 and roundOffColumnIndex 9.
                        totalColumnIndex = i + 1;
                        roundOffColumnIndex = i;
                    }
                    else if ("Inventory_Amount".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                    else if ("Inventory_Rate".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                    }
                    else if ("Inventory_Qty".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                    }
                    else if ("Discount".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = i + 1;
                    }
                    else if ("Invoice_Date".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = i + 1;
                    }
                    else if ("Invoice_Number".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceNumberColumnIndex = i + 1;
                    }
                    else if ("Narration".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                    else if ("Inventory_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = i + 1;
                    }
                    else if ("Inventory_UOM".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = i + 1;
                    }
                    else if ("HSN_Code".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        hsnCodeColumnIndex = i + 1;
                    }
                    else if ("Voucher_Type".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        salesChildVoucherTypeColumnIndex = i + 1;
                    }
                    else if ("Godown_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        godownNameColumnIndex = i + 1;
                    }
                }

                // Required headers are checked in this order and the first missing one decides the
                // message; Customer_GSTIN and Place_of_Supply are located above but are not
                // required.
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

                if (godownNameColumnIndex == -1)
                {
                    errorMessage = "Godown_Name column does not exists.";
                    return false;
                }

                // The row bound here is the grid's RowCount rather than the used range; the
                // blank-row test still ends the scan at the first empty row.
                int totalRowsCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                for (int rowIndex = actualDataStartRow; rowIndex < totalRowsCount + 1; rowIndex++)
                {
                    if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank)
                    {
                        break;
                    }

                    // Only a blank Invoice_Date is flagged here; any non-blank text passes this
                    // check.
                    if (string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DisplayText))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    // Each required-value check adds a comment to the empty cell, repaints it and
                    // sets the same general message, so the caller learns only that some cell
                    // failed and the cells themselves carry the details.
                    if (string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].DisplayText))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].AddComment().Text = "Kindly provide valid Invoice Number.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].DisplayText))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].DisplayText))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].AddComment().Text = "Kindly select valid sales ledger name.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesLedgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].DisplayText))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    // The values are read again for the lookups below, whether or not they were
                    // blank above.
                    string inventoryName = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText;
                    string inventoryUnitOfMeasurement = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    string itemHSNCode = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].DisplayText;
                    string godownName = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, godownNameColumnIndex].DisplayText;
                    // The row's name, unit and HSN code are packed into a StockItem so the lookup
                    // in stockItems uses that type's equality; which of these fields must match is
                    // decided by StockItem, not here.
                    StockItem missingInventoryItem = new StockItem(inventoryName, inventoryUnitOfMeasurement, "", 0) { HSNCode = itemHSNCode };
                    if (!string.IsNullOrWhiteSpace(inventoryName) && !stockItems.Contains(missingInventoryItem))
                    {
                        // Each unmatched row's item is also collected in invalidInventoryItems, so
                        // it is available to other code in the form.
                        invalidInventoryItems.Add(missingInventoryItem);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    // Units are compared as exact strings. A blank unit was already flagged above
                    // and is skipped here, so the cell does not get a second comment.
                    if (!string.IsNullOrWhiteSpace(inventoryUnitOfMeasurement) && !units.ToList().Contains(inventoryUnitOfMeasurement))
                    {
                        // Unknown units are collected in invalidInventoryUnits in the same way as
                        // unknown items.
                        invalidInventoryUnits.Add(inventoryUnitOfMeasurement);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory Unit does not exists in tally.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    string voucherType = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].DisplayText;
                    // A non-blank voucher type must equal an entry of salesChildVoucherTypes
                    // exactly; blank ones were flagged earlier.
                    if (!string.IsNullOrWhiteSpace(voucherType) && !salesChildVoucherTypes.Contains(voucherType))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    // Godown_Name may be left blank, but a non-blank name must equal the Name of
                    // one of the Godowns.
                    if (!string.IsNullOrWhiteSpace(godownName))
                    {
                        if (!Godowns.Select(g => g.Name).ToList().Contains(godownName))
                        {
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, godownNameColumnIndex].AddComment().Text = "Godown Name does not exists in tally.";
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, godownNameColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            status = false;
                        }
                    }

                    string statusValue = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                    // Only a blank status or the exact text NotStarted is accepted; any other
                    // value, in any letter case, is rejected.
                    if (!string.IsNullOrWhiteSpace(statusValue) && !"NotStarted".Equals(statusValue))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text =
                            "Status value is incorrect. It should be NotStarted or blank.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    // A blank or unparsable Total is flagged. In both cases total stays 0, because
                    // TryParse writes 0 on failure, and the sum check below still runs against
                    // that 0, which adds a second comment unless the amounts also sum to 0.
                    string totalString = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                    decimal total = 0;
                    if (string.IsNullOrWhiteSpace(totalString))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    else if (!decimal.TryParse(totalString, out total))
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    // Adds every column from Inventory_Amount up to, but not including, Total,
                    // each rounded to 2 places by RoundingCellValue, so the round-off column left
                    // of Total is included. For example, with Inventory_Amount at column 5 and
                    // Total at column 10, columns 5 to 9 are added. If Total lies left of
                    // Inventory_Amount, the loop runs zero times and the sum is 0.
                    decimal calculatedCreditAmount = 0;
                    for (int i = inventoryAmountColumnIndex; i < totalColumnIndex; i++)
                    {
                        decimal cellValue = RoundingCellValue(rowIndex, i, 2);
                        calculatedCreditAmount += cellValue;
                    }

                    // Total must equal the sum exactly, with no tolerance, and Total itself is not
                    // rounded. For example, amounts of 100.00, 18.00 and 0.00 against a Total of
                    // 118.00 pass, while 118.005 fails and the comment shows 118.00.
                    if ((total - calculatedCreditAmount) != decimal.Zero)
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total credit amount is: {0}", calculatedCreditAmount.ToString());
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                }

                // Ledger checks run after all rows, even when rows have already failed; a false
                // result from ValidationInputLedgers only sets status and the message.
                if(!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    status = false;
                }

                return status;
            }
            catch (Exception ex)
            {
                // Failures are logged with detail and rethrown, so no status is returned.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Attaches a date-only input rule to each Expiry_Date cell from actualDataStartRow through
        /// the grid's last row, so the sheet rejects non-date entries with a stop-style error box.
        /// </summary>
        private void SetExpiryDateColumnDataType()
        {
            try
            {
                // An empty used range has no header to search, so no rule is set.
                int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                    return;
                int totalRowsCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRowsCount > 0)
                {
                    int columnsCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // The search stops at the first Expiry_Date header, and the zero-based header
                    // position becomes a one-based column by adding 1.
                    for (int i = 0; i < columnsCount; i++)
                    {
                        if ("Expiry_Date".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            expDateColumnIndex = i + 1;
                            break;
                        }
                    }

                    // When no header matched, expDateColumnIndex keeps its value from before the
                    // call, so this test depends on that field holding -1 beforehand.
                    if (expDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Expiry_Date column does not exists.", true);
                        return;
                    }

                    // Unlike the validation scan, this loop does not stop at blank rows, so the
                    // empty rows below the data also get the rule and dates typed there later are
                    // checked too.
                    for (int rowIndex = actualDataStartRow; rowIndex < totalRowsCount + 1; rowIndex++)
                    {
                        // The rule is set property by property on the cell's DataValidation
                        // object; the Stop style blocks a wrong entry instead of only warning.
                        IDataValidation dataValidation = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, expDateColumnIndex].DataValidation;

                        dataValidation.AllowType = ExcelDataType.Date;
                        dataValidation.ErrorBoxText = "Only Date values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // A lower bound of serial 1 (the first spreadsheet date) together with
                        // GreaterOrEqual lets any date through, so the rule limits the type and not
                        // the range.
                        dataValidation.FirstFormula = "1";
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with detail and rethrown to the caller.
                _logger.Error("Exception while setting expiry date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like the expiry-date setup, but applies the date-only rule to the Mfg_Date column
        /// and stores its position in mfgDateColumnIndex.
        /// </summary>
        private void SetMfgDateColumnDataType()
        {
            try
            {
                // Nothing is set when the used range is empty.
                int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                    return;
                int totalRowsCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRowsCount > 0)
                {
                    int columnsCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Only the first Mfg_Date header is used, converted to a one-based column.
                    for (int i = 0; i < columnsCount; i++)
                    {
                        if ("Mfg_Date".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            mfgDateColumnIndex = i + 1;
                            break;
                        }
                    }

                    // As with the expiry date, this test relies on mfgDateColumnIndex holding -1
                    // before the call when no header is found.
                    if (mfgDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Mfg_Date column does not exists.", true);
                        return;
                    }

                    // Every row through the grid's RowCount gets the rule, including blank rows
                    // after the data.
                    for (int rowIndex = actualDataStartRow; rowIndex < totalRowsCount + 1; rowIndex++)
                    {
                        IDataValidation dataValidation = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, mfgDateColumnIndex].DataValidation;

                        dataValidation.AllowType = ExcelDataType.Date;
                        dataValidation.ErrorBoxText = "Only Date values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // A lower bound of serial 1 (the first spreadsheet date) together with
                        // GreaterOrEqual lets any date through, so the rule limits the type and not
                        // the range.
                        dataValidation.FirstFormula = "1";
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with detail and rethrown to the caller.
                _logger.Error("Exception while setting mfg date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
