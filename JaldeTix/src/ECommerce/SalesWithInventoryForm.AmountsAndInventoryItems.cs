/*
 * Handles the calculations, header lookups and inventory checks behind a sales-with-inventory
 * spreadsheet form built on a Syncfusion spreadsheet control. Header scans turn header text into
 * one-based column index fields, and the calculation methods do nothing while an index they need
 * is still -1, so a scan such as PopulateInventoryIndex has to run before them. Editing qty, rate
 * or discount recomputes the row's discounted amount, rounded to two places.
 * PopulateRunningSummary then sums the row's amount-to-round-off columns into its round-off and
 * Total cells, and SetFinalTotal and SetTotalRecords refresh the two labels.
 * ValidateAndCreateInventoryItems saves the sheet to CSV, runs the preprocessor loader, marks bad
 * rows with cell comments and can open CreateInventoryForm, whose event reloads the stock list;
 * helpers log and rethrow, while the grid, toggle and button handlers log and show errors.
 */
using BusinessEntity;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using Syncfusion.Windows.Forms.CellGrid;
using System.Reflection;
using Syncfusion.Windows.Forms.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility.ExceptionHelper;
using Utility.Interface;
using Syncfusion.Windows.Forms;
using Syncfusion.XlsIO;

namespace JaldeTix.ECommerce
{
    public partial class SalesWithInventoryForm : Form
    {

        #region Sales With Inventory Details

        /// <summary>
        /// Adds a comment to each customer-name cell whose text matches no ledger in the
        /// "SalesPartyNameLedgers" list, and removes that comment once the name matches. Both sides
        /// are upper-cased before comparing, so "north depot" matches a ledger named "NORTH DEPOT".
        /// Fully blank rows are left alone, and so is every row when ledgersMap lacks that key.
        /// </summary>
        private void HighlightMissingCustomerName()
        {
            try
            {
                // The data loop below stops before rowCount, so it covers rows actualDataStartRow
                // through rowCount - 1.
                int rowCount = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    // The header width is taken from UsedRange.Rows[1], the same row index that
                    // the header text is read from below.
                    int columnCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    //set column index of Customer_Name
                    for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {
                        // Columns[columnIndex] is zero-based while Range takes one-based columns,
                        // hence the + 1. If the header appears twice, the later column wins. The
                        // field is not reset first, so when no header matches it keeps whatever
                        // value an earlier scan stored.
                        if ("Customer_Name".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            this.customerNameColumnIndex = columnIndex + 1;
                        }
                    }

                    // -1 marks a column that was never found, and in that case the per-row check
                    // is skipped entirely.
                    if (this.customerNameColumnIndex != -1)
                    {
                        /* Check for not null and check if ledger name is present in tally. */
                        for (int rowIndex = this.actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            // Range[row, 1, row, columnCount] spans the row across the header
                            // width. IsBlank is true only when every cell in it is empty, so a
                            // partly filled row is still checked.
                            if (!this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                            {
                                var customerName = this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value;
                                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                                {
                                    List<Ledger> ledgers = ledgersMap["SalesPartyNameLedgers"];
                                    /*IF customer Name given by user is blank, then do not highlight. */
                                    bool customerNameValiated = false;
                                    // A blank name sets the flag on the first iteration and so
                                    // stays unmarked. Because that test sits inside the loop, an
                                    // empty ledger list runs no iteration, and a blank name then
                                    // gets the comment like any other. Null ledgers and ledgers
                                    // with blank names never match.
                                    foreach (Ledger ledger in ledgers)
                                    {
                                        if (string.IsNullOrWhiteSpace(customerName) || ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerName.ToUpper().Equals(ledger.Name.ToUpper()))
                                        {
                                            customerNameValiated = true;
                                            break;
                                        }
                                    }
                                    // The result of AddComment is cast to ITextBox to set the
                                    // message, and InvalidateCell repaints that cell so the marker
                                    // appears.
                                    if (!customerNameValiated)
                                    {
                                        ((ITextBox)this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].AddComment()).Text = "Ledger does not exists in tally.";
                                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                    }
                                    else if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Comment != null)
                                    {
                                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Comment.Remove();
                                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with full exception detail and rethrown, leaving what the user sees to
                // the caller.
                _logger.Error("Exception while highlightinh missing customer name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes a row's Inventory_Amount after qty, rate or discount changes, treating
        /// discount as a percentage: amount = qty × rate × (100 − discount) / 100. The edited
        /// column is read from the cell itself and the other two from their DisplayText. Nothing
        /// happens unless all four column indexes were found by a header scan.
        /// </summary>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, InventoryPriceColumnName inventoryPriceColumnName, string newValue)
        {
            try
            {
                if (this.inventoryRateColumnIndex != -1 && this.inventoryQtyColumnIndex != -1 && this.discountColumnIndex != -1 && this.inventoryAmountColumnIndex != -1)
                {
                    string inventoryQty = string.Empty, inventoryRate = string.Empty, discountRate = string.Empty;
                    decimal decimalValue = new decimal();

                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        // Quantity is only parsed (Value, then DisplayText, else 0), so it keeps
                        // all its decimals. Rate and discount go through RoundingCellValue, which
                        // may first rewrite the cell to two places.
                        decimalValue = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        decimalValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    }
                    // newValue is overwritten with the value read from the cell, so the text
                    // passed in does not reach the calculation.
                    newValue = decimalValue.ToString();

                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryRate))
                    {
                        inventoryRate = newValue;
                        inventoryQty = this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryQtyColumnIndex].DisplayText;
                        discountRate = this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        inventoryQty = newValue;
                        inventoryRate = this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryRateColumnIndex].DisplayText;
                        discountRate = this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.discountColumnIndex].DisplayText;
                    }

                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.Discount))
                    {
                        inventoryQty = this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryQtyColumnIndex].DisplayText;
                        inventoryRate = this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryRateColumnIndex].DisplayText;
                        discountRate = newValue;

                    }

                    // Blank inputs count as zero, so an empty discount means no discount and an
                    // empty qty or rate gives an amount of 0. If inventoryPriceColumnName matches
                    // none of the three branches, all three inputs stay empty and the amount
                    // written is 0.
                    if (string.IsNullOrWhiteSpace(inventoryRate))
                    {
                        inventoryRate = "0.00";
                    }

                    if (string.IsNullOrWhiteSpace(inventoryQty))
                    {
                        inventoryQty = "0.00";
                    }

                    if (string.IsNullOrWhiteSpace(discountRate))
                    {
                        discountRate = "0.00";
                    }

                    decimal inventoryQtyDecimal, inventoryRateDecimal, discountRateDecimal;
                    // If any of the three strings fails to parse, for example "abc" in the rate
                    // cell, the amount cell is left unchanged.
                    if (decimal.TryParse(inventoryQty, out inventoryQtyDecimal) && decimal.TryParse(inventoryRate, out inventoryRateDecimal)
                        && decimal.TryParse(discountRate, out discountRateDecimal))
                    {
                        // Example: qty 3, rate 12.50 and discount 10 give 37.50 × 90 / 100 =
                        // 33.75. A discount above 100 yields a negative amount.
                        decimal inventoryAmount = (inventoryQtyDecimal * inventoryRateDecimal) * ((new decimal(100.00) - discountRateDecimal) / new decimal(100.00));
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryAmountColumnIndex].Value = inventoryAmount.ToString();
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.inventoryAmountColumnIndex);
                        // The raw product can carry more decimals, for example qty 1.333 × rate
                        // 2.50 = 3.3325. The written cell is therefore passed back through
                        // RoundingCellValue, which stores 3.33.
                        this.RoundingCellValue(currentRowIndex, this.inventoryAmountColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory amount based on qty and rate. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Scans the header row once and records the one-based column of each recognised header in
        /// the index fields that the calculation methods test against -1. Fields are not reset
        /// here, so a header missing from the sheet keeps its earlier value, and with duplicate
        /// headers the last one wins.
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                // The width here comes from UsedRange.Columns, unlike the other header scans,
                // which count UsedRange.Rows[1].Columns.
                int columnCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Inventory_Name".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.inventoryNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_UOM".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.inventoryUnitOfMeasurementColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Amount".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.inventoryAmountColumnIndex = columnIndex + 1;
                    }
                    else if ("Total".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        // The round-off column is taken to be the one directly left of Total. The
                        // zero-based Total position equals the one-based number of its left
                        // neighbour. PopulateRunningSummary sums the columns from Inventory_Amount
                        // up to this one, exclusive.
                        this.roundOffColumnIndex = columnIndex;
                        this.totalColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Qty".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.inventoryQtyColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Rate".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.inventoryRateColumnIndex = columnIndex + 1;
                    }
                    else if ("Discount".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.discountColumnIndex = columnIndex + 1;
                    }
                    else if ("Customer_Name".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.customerNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Customer_GSTIN".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.customerGstInColumnIndex = columnIndex + 1;
                    }
                    // This test stands outside the else-if chain, but a header's text can equal
                    // only one name, so the result is the same.
                    if ("Place_of_Supply".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.placeOfSupplyColumnIndex = columnIndex + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory index. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds every parseable Total cell from actualDataStartRow through RowCount and shows the
        /// sum in lblTotalAmount, formatted by stringUtility.GetLocalCurrencyData. Blank or
        /// non-numeric Total cells are skipped, and the label keeps its previous text when the grid
        /// has no rows.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int rc = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rc > 0)
                {
                    decimal totalValue = 0;
                    // The bound rc + 1 makes the loop include row rc itself.
                    for (int currentRowIndex = this.actualDataStartRow; currentRowIndex < rc + 1; currentRowIndex++)
                    {
                        decimal currenCellValue;
                        if (decimal.TryParse(this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value, out currenCellValue))
                        {
                            totalValue += currenCellValue;
                        }
                    }

                    string finalTotalString = this.stringUtility.GetLocalCurrencyData(totalValue);
                    this.lblTotalAmount.Text = "Total Amount: " + finalTotalString;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting the final total. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Counts records as the span from actualDataStartRow to the last non-blank row, so blank
        /// rows in between are included. Example: data starting at row 3 with the last filled row
        /// at 7 gives 7 − 3 + 1 = 5, even if row 5 is empty. With no filled rows, lastUsedRow stays
        /// at actualDataStartRow − 1 and the label shows 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int rc = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int columnCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int lastUsedRow = this.actualDataStartRow - 1;
                for (int currentRowIndex = this.actualDataStartRow; currentRowIndex < (rc + 1); currentRowIndex++)
                {
                    if (!this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, 1, currentRowIndex, columnCount].IsBlank)
                    {
                        lastUsedRow = currentRowIndex;
                    }
                }
                this.lblTotalRecord.Text = "Total Records: " + (lastUsedRow - this.actualDataStartRow + 1).ToString();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true when s has at most two digits after its first '.', and also when s is blank
        /// or has no '.'. Callers treat false as "needs rounding". Examples: "12.34" gives 5 − 2 −
        /// 1 = 2, true; "12.345" gives 3, false; "12." gives 0, true. Only '.' is looked for,
        /// whatever the culture.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                    return true;

                return (s.Length - s.IndexOf(".") - 1 <= 2);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rounds decimal points for current cell value.
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="decimalPoints"></param>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                // Starts at 0, which is what comes back when neither Value nor DisplayText parses.
                decimal cellValueDecimal = new decimal();
                string cellValueString = this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // The first pass works on the stored Value. A number with more than two decimals
                // is rounded and written back, so "2.345" becomes "2.35" (away from zero; banker's
                // rounding would give 2.34). The trigger is HasValidDecimal's fixed two-place
                // test, so decimalPoints changes only the rounding itself, not when it happens.
                if (decimal.TryParse(cellValueString, out cellValueDecimal) && !HasValidDecimal(cellValueString))
                {
                    cellValueDecimal = Math.Round(cellValueDecimal, decimalPoints, MidpointRounding.AwayFromZero);
                    this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValueDecimal.ToString();
                    this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                // The second pass reads DisplayText after any write above. This also covers a cell
                // whose Value does not parse but whose shown text does.
                string cellDisplayValue = this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (!decimal.TryParse(cellDisplayValue, out _))
                {
                    return cellValueDecimal;
                }

                // A parseable display is parsed again into cellValueDecimal, replacing the
                // first-pass result, and is rounded and written back under the same two-place
                // rule.
                if (decimal.TryParse(cellDisplayValue, out cellValueDecimal) && !HasValidDecimal(cellDisplayValue))
                {
                    cellValueDecimal = Math.Round(cellValueDecimal, decimalPoints, MidpointRounding.AwayFromZero);
                    this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValueDecimal.ToString();
                    this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }
                // The result comes from parsing DisplayText. If that text is not a number, the
                // value parsed from Value is returned instead.
                return cellValueDecimal;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Parses a cell as a decimal without rounding or writing. The stored Value is tried first
        /// and DisplayText second; when neither parses the result is 0, because TryParse leaves its
        /// out value at zero on failure.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal cellValueDecimal = new decimal();
                if (decimal.TryParse(this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out cellValueDecimal))
                {
                    return cellValueDecimal;
                }
                else
                {
                    decimal.TryParse(this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out cellValueDecimal);
                    return cellValueDecimal;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Popuate running summary for total value and sum of amounts of all items.
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="newValue"></param>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int rc = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int columnCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // If any of these five headers is still -1, no edit refreshes the row's round-off
                // or total.
                if (this.inventoryAmountColumnIndex != -1 && this.roundOffColumnIndex != -1 && this.discountColumnIndex != -1
                    && this.inventoryQtyColumnIndex != -1 && this.inventoryRateColumnIndex != -1)
                {
                    // Only edits to qty, rate, discount, or a column from Inventory_Amount up to
                    // just before the round-off column go further. Edits anywhere else, including
                    // the round-off and Total cells, change nothing here.
                    if (currentColumnIndex.Equals(this.inventoryQtyColumnIndex) || currentColumnIndex.Equals(this.inventoryRateColumnIndex) || currentColumnIndex.Equals(this.discountColumnIndex) || (currentColumnIndex >= this.inventoryAmountColumnIndex && currentColumnIndex < this.roundOffColumnIndex))
                    {
                        if (!"Total".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                        {
                            if (rc > 0)
                            {
                                decimal totalValue = 0;
                                // The row's amount columns are summed from their DisplayText,
                                // skipping the edited column and any cell that does not parse.
                                // After a qty, rate or discount edit, the Inventory_Amount cell is
                                // read as currently displayed, so it holds the new amount only if
                                // PopulateInventoryAmountForQtyRate has already rewritten it.
                                for (int cIndex = this.inventoryAmountColumnIndex; cIndex < this.roundOffColumnIndex; cIndex++)
                                {
                                    decimal decimalValue;
                                    if (cIndex != currentColumnIndex && decimal.TryParse(this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, cIndex].DisplayText, out decimalValue))
                                    {
                                        totalValue = totalValue + decimalValue;
                                    }
                                }
                                // Case when only inventory amount is modified and qty,price or discount amount is not modified.
                                if (!currentColumnIndex.Equals(this.inventoryQtyColumnIndex) && !currentColumnIndex.Equals(this.inventoryRateColumnIndex) && !currentColumnIndex.Equals(this.discountColumnIndex))
                                {
                                    // The edited cell is added through RoundingCellValue, which
                                    // also trims it to two decimals in the sheet. Example: editing
                                    // the amount to 33.75 with 6.08 shown in another amount-range
                                    // column sends 39.83 to the round-off step.
                                    decimal roundOffValue = RoundingCellValue(currentRowIndex, currentColumnIndex);

                                    totalValue = totalValue + roundOffValue;
                                }
                                decimal finalTotalValue, roundedOffValue;
                                // GetRoundOffAndTotalValues receives the round-off choice shown on
                                // splitRoundOffButton and the summed value. Its two outputs are
                                // written to the round-off and Total cells below; how it rounds is
                                // decided there.
                                numberUtility.GetRoundOffAndTotalValues(this.GetCurrentRoundOffValue(), totalValue, out finalTotalValue, out roundedOffValue);

                                // Round off value
                                this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.roundOffColumnIndex].Value = roundedOffValue.ToString();
                                this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.roundOffColumnIndex);
                                // Total Value
                                this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.totalColumnIndex].Value = finalTotalValue.ToString();
                                this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.totalColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating running summary. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Finds the Invoice_Date header and attaches a date-only validation to that column in
        /// every row from actualDataStartRow through RowCount. The validation shows an input prompt
        /// and rejects non-dates with a Stop error box. A missing header shows an error and applies
        /// nothing.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                // UsedRange.Rows[1] below is only read when the used range has rows.
                if (this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int rc = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rc > 0)
                {
                    int columnCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {
                        if ("Invoice_Date".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            // The first match ends the scan. The field is not reset before
                            // scanning, so once an earlier scan has found the column, the -1 check
                            // below cannot report it missing.
                            this.invoiceDateColumnIndex = columnIndex + 1;
                            break;
                        }
                    }

                    if (this.invoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Invoice_Date column does not exists.", true);
                        return;
                    }

                    // Validation is set cell by cell up to the current RowCount. Rows beyond that
                    // count at the time of the call get none until this runs again.
                    for (int currentRowIndex = this.actualDataStartRow; currentRowIndex < rc + 1; currentRowIndex++)
                    {
                        IDataValidation dataDateValidaiton = this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.invoiceDateColumnIndex].DataValidation;
                        dataDateValidaiton.AllowType = ExcelDataType.Date;
                        dataDateValidaiton.ErrorBoxText = "Only Date values are allowed.";
                        dataDateValidaiton.ErrorBoxTitle = "Error";
                        dataDateValidaiton.ErrorStyle = ExcelErrorStyle.Stop;
                        // The lower bound is serial 1 (the first spreadsheet date), so any real
                        // date passes the comparison. Only the Date type actually restricts input.
                        dataDateValidaiton.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;

                        dataDateValidaiton.FirstFormula = "1";
                        dataDateValidaiton.ShowPromptBox = true;

                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Validates the sheet end to end and returns true only when nothing was flagged. The sheet
        /// is saved as a timestamped CSV; the preprocessor loader then builds a schema, validates
        /// it and reads the file into ResultDataTable; the summary is refreshed; and names and
        /// units are checked row by row. Blank names or units, and name/unit pairs absent from
        /// stockItems, get cell comments, and missing items can be handed to CreateInventoryForm.
        /// </summary>
        private bool ValidateAndCreateInventoryItems(out string errorMessage)
        {
            try
            {
                // Cleared first so that items flagged by an earlier run do not carry into the
                // count and dialog below.
                this.invalidInventoryItems.Clear();

                /* Save Input File in Input folder with current date and time. */
                string path = Path.Combine(this.AppDataFolder, "Input");
                // The ddMMyyyy_HHmmss name has one-second resolution, so two runs in the same
                // second produce the same path.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                path = Path.Combine(path, inputFileName);
                this.SaveInputFile(path);

                // The path is stored on EntityMetadata before SetPreProcessors runs, and the same
                // file is then given to ReadData, so the loader reads the sheet as just saved.
                EntityMetadata.FilePath = path;
                this.SetPreProcessors();

                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                // On failure the message is shown here and also returned through errorMessage, and
                // no cell is marked.
                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                this.PreProcessorLoader.ReadData(ResultDataTable, path);

                /* Populate summary. */
                this.PopulateSummary();

                // Every comment on the sheet is removed, including customer-name markers set by
                // HighlightMissingCustomerName, so only issues found by this run stay marked.
                this.salesWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                this.salesWithInventorySpreadSheet.ActiveGrid.Invalidate();

                bool valid = true;
                // Reset so the header scan below decides afresh. A header removed since the last
                // run is then reported missing instead of reusing its old column.
                this.inventoryNameColumnIndex = -1;
                this.inventoryUnitOfMeasurementColumnIndex = -1;

                // A grid with fewer than actualDataStartRow − 1 rows fails through errorMessage
                // only, without showing a dialog.
                if (this.salesWithInventorySpreadSheet.ActiveGrid.RowCount < (this.actualDataStartRow - 1))
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }

                // An empty used range counts as valid, with no checks at all.
                if (this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return valid;
                }

                int columnCount = this.salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Inventory_Name".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.inventoryNameColumnIndex = columnIndex + 1;
                    }
                    if ("Inventory_UOM".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.inventoryUnitOfMeasurementColumnIndex = columnIndex + 1;
                    }
                }

                if (this.inventoryNameColumnIndex == -1)
                {
                    errorMessage = "Inventory_Name column does not exists.";
                    return false;
                }

                if (this.inventoryUnitOfMeasurementColumnIndex == -1)
                {
                    errorMessage = "Inventory_UOM column does not exists.";
                    return false;
                }

                int rc = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                /* Check for not null and add Comment, if inventory name is null or UOM is null. */
                for (int currentRowIndex = this.actualDataStartRow; currentRowIndex < rc + 1; currentRowIndex++)
                {
                    // Both passes stop at the first fully blank row, so rows after a gap are not
                    // checked.
                    if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, 1, currentRowIndex, columnCount].IsBlank)
                    {
                        break;
                    }


                    // A blank name or unit sets errorMessage and clears valid, but the loop goes
                    // on, so every such cell in the block gets marked.
                    if (string.IsNullOrWhiteSpace(this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryNameColumnIndex].DisplayText))
                    {
                        ((ITextBox)this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryNameColumnIndex].AddComment()).Text = "Kindly provide valid inventory name.";
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    if (string.IsNullOrWhiteSpace(this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        ((ITextBox)this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryUnitOfMeasurementColumnIndex].AddComment()).Text = "Kindly provide valid inventory unit of measurement.";
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                }


                /* Check for not null and add Comment, if inventory item does not exists in Tally. */
                for (int currentRowIndex = this.actualDataStartRow; currentRowIndex <= rc; currentRowIndex++)
                {
                    if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, 1, currentRowIndex, columnCount].IsBlank)
                    {
                        break;
                    }


                    string inventoryNameString = this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryNameColumnIndex].DisplayText;
                    string inventoryUnitOfMeasurementString = this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    // hsnCodeColumnIndex is not looked up in this method and is read as already
                    // set.
                    string hsnCodeString = this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.hsnCodeColumnIndex].DisplayText;

                    // A blank name was already marked in the first pass and is not checked against
                    // stockItems.
                    if (!string.IsNullOrWhiteSpace(inventoryNameString))
                    {
                        // The lookup item carries name, unit and HSN code, with the other two
                        // constructor arguments fixed at "" and zero. Whether it counts as present
                        // depends on how StockItem defines equality for Contains.
                        StockItem stockItem = new StockItem(inventoryNameString, inventoryUnitOfMeasurementString, "", decimal.Zero);
                        stockItem.HSNCode = hsnCodeString;
                        if (!(this.stockItems.Contains(stockItem)))
                        {
                            // Each failing row adds an item, so an item repeated on several rows
                            // is added several times until Distinct merges equal items below.
                            this.invalidInventoryItems.Add(stockItem);
                            ((ITextBox)this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryNameColumnIndex].AddComment()).Text = "Inventory does not exists in tally.";
                            this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.inventoryNameColumnIndex);

                            ((ITextBox)this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryUnitOfMeasurementColumnIndex].AddComment()).Text = "Inventory does not exists in tally.";
                            this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.inventoryUnitOfMeasurementColumnIndex);

                            valid = false;
                        }
                    }
                }

                // Duplicates are merged and the list is sorted by name before its count is shown.
                // On Yes, CreateInventoryForm opens without blocking and the method returns false;
                // its NewInventoryCreated event reloads the stock list, but the comments stay
                // until validation runs again. On No, valid is returned, which is already false.
                if (this.invalidInventoryItems != null && this.invalidInventoryItems.Count() > 0)
                {
                    this.invalidInventoryItems = this.invalidInventoryItems.Distinct().OrderBy(i => { return i.Name; }).ToList<StockItem>();
                    DialogResult result = MessageBox.Show(String.Format("{0} inventory item(s) are not available in Tally. Do you want to create it?", this.invalidInventoryItems.Count), "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (result == DialogResult.Yes)
                    {
                        CreateInventoryForm createInventoryForm = new CreateInventoryForm(this.uiHelper, this.EntityMetadata, this.invalidInventoryItems, null);
                        createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                        createInventoryForm.Show();
                        return false;

                    }
                }
                else
                {
                    // This message depends only on the stockItems check, so it also appears when
                    // the first pass flagged blank names or units and valid is false.
                    ShowSuccessMessage("There are no missing inventory names.");
                }
                return valid;
            }
            catch (DuplicateColumnException ex)
            {
                // Logged apart from other errors so the caller can report the duplicated column by
                // name; both catches rethrow.
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validation inventory names. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs when CreateInventoryForm reports a new item. The stock list is emptied and
        /// reloaded, then the name and unit dropdowns are rebuilt. Unlike the other handlers here,
        /// this one rethrows its exceptions.
        /// </summary>
        private void CreateInventoryForm_NewInventoryCreated(object sender, EventArgs e)
        {
            try
            {
                this.stockItems.Clear();

                this.PopulateStockItems();
                this.SetInventoryNameDropdownValues();
                this.SetInventoryUnitDropdownValues();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading inventories. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion Sales With Inventory Details

        #region Sales With Inventory Grid Event

        /// <summary>
        /// Cancels editing of any cell whose column header in sheet row 2 is "Status" or
        /// "StatusComments", which keeps those columns read-only in the grid. Errors are logged and
        /// shown rather than rethrown.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(this.salesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string error = "Exception while cell begin edit. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        #endregion Sales With Inventory Grid Event

        /// <summary>
        /// Runs on every toggle-state change, whatever the new state. It reloads stock items,
        /// voucher types and every dropdown source in turn, then reopens the CSV template, which
        /// replaces whatever the sheet held.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {
            try
            {
                this.PopulateStockItems();
                this.PopulateSalesChildVoucherTypes();
                this.SetCustomerNameDropdownValues();
                this.SetSalesLedgerNameDropdownValues();
                this.SetInventoryNameDropdownValues();
                this.SetInventoryUnitDropdownValues();
                this.SetSalesChildVoucherNameDropdownValues();
                this.SetTaxDropdownValues();
                this.SetExpenseDropdownValues();
                this.SetRoundingOffDropdownValues();

                this.salesWithInventorySpreadSheet.Open(this.CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                string error = "Exception while resetting the sales spread sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Runs the full validation only for its effects on the sheet and messages: cell comments,
        /// dialogs and the create-items prompt. A duplicate header gets its own message naming the
        /// column; any other error is logged and shown.
        /// </summary>
        private void btnCreateNewMissingInventory_Click(object sender, EventArgs e)
        {
            try
            {
                string error;
                bool result = this.ValidateAndCreateInventoryItems(out error);
            }
            catch (DuplicateColumnException duplicateException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(duplicateException));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + duplicateException.ColumnName, true);
            }
            catch (Exception ex)
            {
                string error = "Exception while creating new Inventory. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// The split button's current text is the round-off choice that PopulateRunningSummary
        /// passes to numberUtility.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return this.splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
