/*
 * Handles the events of a purchase-entry spreadsheet and rechecks each changed cell against the
 * loaded stock items and ledgers. A typed edit, the end of an edit and a paste all send each
 * affected cell through PopulateGstInAndPlaceOfSupplyFromSupplierName and
 * HandleRunTimeCalculations. Those calls fill the inventory unit and amount and attach cell
 * comments where a supplier, purchase ledger, inventory name or unit is not found in stockItems or
 * ledgersMap, and then the record-count and total-amount labels are refreshed. The flags
 * copyPasteEventTriggered and cellValueChangedEventTriggered stop the value-changed handler from
 * running again while a paste or its own cell writes are in progress, and doRunTimeChecks switches
 * all three handlers off. Columns are recognised by the field names held in row 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessLayer;
using log4net;
using Newtonsoft.Json;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO.Implementation;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryWithBatchForm : Form
    {

        /// <summary>
        /// Gives a newly inserted column a row-1 header by walking left from the insert position to
        /// the nearest column that has one. For example, with InsertAt = 5, column 5 blank and
        /// column 4 holding "Qty", column 5 receives "Qty". If every column from InsertAt down to 1
        /// is blank, nothing is written.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            // Errors are logged and shown to the user rather than rethrown, because an exception
            // escaping a grid event handler would surface inside the control.
            try
            {
                // We are adding one more columns intentionally. So copy header value from the last column copied.
                for (var i = e.InsertAt; i > 0; i--)
                {
                    // The scan starts at InsertAt itself, so a header already present in the new
                    // column is kept. The loop stops at column 1 because the Range indexer is
                    // one-based.
                    if (!String.IsNullOrWhiteSpace(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value =
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, i].Value;
                        // Only the nearest non-blank header is copied.
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling inserted columns event. Excpetion: " +
                                 global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }


        /// <summary>
        /// Grows the sheet when the user scrolls close to its last row, so that there are always
        /// empty rows to type into.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Rows are added in blocks of 500. The trigger margin is 20 rows from the current
                // end of the grid.
                var minimumNoOfRowsForObvservation = Convert.ToInt32("500");
                var differenceToObserveRowIncrement = Convert.ToInt32("20");

                int VScrollIndex;
                double num3;
                // Only the first out value, the index of the top visible scroll line, is used
                // below.
                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(
                    out VScrollIndex,
                    out num3);
                // The line after the current top line is compared with RowCount - 20. For example,
                // with RowCount = 1000 the threshold is 980, so a next line of 985 triggers growth
                // and RowCount becomes 1500. Further scrolling is then measured against the new
                // count, which gives one block per approach to the end.
                var result =
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(
                        VScrollIndex) >=
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount -
                    differenceToObserveRowIncrement;
                if (result)
                {
                    // Rows are inserted both in the sheet data and in the grid model at the same
                    // position and count, so that the two row counts stay in step.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.InsertRow(
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount,
                        minimumNoOfRowsForObvservation);
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.Model.InsertRows(
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount,
                        minimumNoOfRowsForObvservation);
                    // The new rows are outside any formatting applied earlier, so the data types
                    // and number formats are applied again before the repaint.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    purchaseWithInventoryWithBatchSpreadSheet.Invalidate();
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling vsscroll bar value changed event. Excpetion: " +
                                 global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Provides keyboard shortcuts on the grid: two key combinations insert a row, two delete a
        /// row, and Alt+D copies the cell above into the current cell.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // KeyData is compared with Equals, so the key and its modifiers must match
                // exactly; a press with an extra modifier does not match. The first alternative is
                // a combination of Keys flags, and the second is Ctrl+Shift with the
                // numeric-keypad Add key.
                if (e.KeyData.Equals(Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 |
                                     Keys.Shift | Keys.Control)
                    || e.KeyData.Equals(Keys.Add | Keys.Shift | Keys.Control))
                {
                    // One row is inserted at the current row index, first in the sheet and then in
                    // the grid model, keeping both in step. The current row is pushed down.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.InsertRow(
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.Model.InsertRows(
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData.Equals(Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 |
                                     Keys.Shift | Keys.Control)
                    || e.KeyData.Equals(Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    // Deletes the current row with the same sheet-then-model pairing used for
                    // insertion.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.DeleteRow(
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.Model.RemoveRows(
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Alt+D copies the value from the row above in the same column.
                if (e.KeyData.Equals(Keys.D | Keys.Alt))
                {
                    var rowIndex =
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    var colIndex =
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it, so the copy is skipped there.
                    if (rowIndex > 1)
                    {
                        var cellValue =
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex - 1, colIndex].Value;
                        // This assignment can raise the sheet's value-changed event. That event
                        // runs validation for the copied value when the row is at or below
                        // actualDataStartRow.
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].Value = cellValue;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling preview key down event. Excpetion: " +
                                 global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Revalidates a single edited cell once its value actually changes. It sets
        /// cellValueChangedEventTriggered for the duration of the work, so that the cell writes
        /// made by the validation (unit, amount, comments) do not recursively run this handler
        /// again.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // The checks run in order from the cheapest: the global switch, then a paste or an
                // outer run already in progress, then header rows, then unchanged values.
                if (!doRunTimeChecks)
                {
                    return;
                }

                // While a paste is running, the paste handler validates the whole target range
                // itself, so per-cell events are ignored here.
                if (this.copyPasteEventTriggered || this.cellValueChangedEventTriggered)
                {
                    return;
                }

                if (e.Range.Row < this.actualDataStartRow)
                {
                    return;
                }

                // object.Equals also treats two nulls as equal, so clearing an already empty cell
                // does nothing.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // To Avoid cell value chaned event being triggered by coppy paste action
                cellValueChangedEventTriggered = true;

                // Would not show progress for status and comments. It happens over frequetly and would deteriore the performance further.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    // Both branches show a one-step progress bar; only the caption differs for the
                    // status and status-comments columns.
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.Range.Row}.", 1, true);
                }

                IncrementProgressBarValue(1);

                // This runs before each call to the per-cell validation. HandleRunTimeCalculations
                // chooses its work by comparing the column with inventoryNameColumnIndex,
                // inventoryQtyColumnIndex and inventoryRateColumnIndex.
                this.PopulateInventoryIndex();

                // A cleared cell arrives as null and is passed on as an empty string. The
                // inventory checks treat an empty string as valid.
                var newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                this.PopulateGstInAndPlaceOfSupplyFromSupplierName(e.Range.Row, e.Range.Column,
                    newValue);

                // After the cell itself is validated, the record count and total amount are
                // recomputed over the whole sheet, so they reflect the edit.
                this.HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);
                this.SetTotalRecords();
                this.SetFinalTotal();
                this.ResetProgressBar();
                // The flag is cleared on success here and again in the catch block. Leaving it set
                // would silently disable this handler for every later edit.
                this.cellValueChangedEventTriggered = false;
            }
            catch (Exception exception)
            {
                this.cellValueChangedEventTriggered = false;
                this.ResetProgressBar();
                string message = "Exception while handling cell value changed event. Excpetion: " +
                                 global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Validates every cell of a pasted block in one pass, reading each cell's display text,
        /// and then refreshes the totals once rather than once per cell.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            // Any action written in this event will happen for the entire data paste.
            // Only active sheet is available for looping.
            try
            {
                // When runtime checks are off, the method returns before the flag is set. In every
                // other case the finally block clears copyPasteEventTriggered, including the early
                // return for header rows.
                if (!doRunTimeChecks)
                {
                    return;
                }

                // The flag is set before any cell is touched, so value-changed events raised by
                // the pasted cells, or by the validation writes below, are skipped by
                // ActiveSheet_CellValueChanged.
                this.copyPasteEventTriggered = true;
                // A paste that begins in the header rows is not validated at all, even if it
                // extends into data rows.
                if (e.TargetRange.Top < this.actualDataStartRow)
                {
                    return;
                }

                // Only a cell range is processed; for any other kind of target nothing is
                // validated.
                if (e.TargetRange.IsCells)
                {
                    var topRow = e.TargetRange.Top;
                    var bottomRow = e.TargetRange.Bottom;

                    var startIndex = e.TargetRange.Left;
                    var endIndex = e.TargetRange.Right;

                    // The progress bar has one step per pasted row. For example, a paste into rows
                    // 5 to 9 gives 9 - 5 + 1 = 5 steps.
                    ShowProgressBar("Data Validation is in progress", bottomRow - topRow + 1, false);

                    this.PopulateInventoryIndex();

                    while (topRow <= bottomRow)
                    {
                        this.IncrementProgressBarValue(1);

                        for (var i = startIndex; i <= endIndex; i++)
                        {
                            // DisplayText is the formatted text as shown in the grid, not the raw
                            // value. The value-changed path uses NewValue.ToString() instead.
                            var currentValue =
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[topRow, i].DisplayText;
                            this.PopulateGstInAndPlaceOfSupplyFromSupplierName(topRow, i, currentValue);

                            this.HandleRunTimeCalculations(topRow, i, currentValue);
                        }

                        topRow++;
                    }

                    // Totals are computed once for the whole paste.
                    this.SetTotalRecords();
                    this.SetFinalTotal();
                    this.ResetProgressBar();
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling paste event. Excpetion: " +
                                 global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
            finally
            {
                this.copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Reports whether a name matches a stock item name, ignoring case through ToUpper. A blank
        /// name counts as valid, so an empty cell is never marked. A non-blank name is invalid when
        /// stockItems is null or has no matching item.
        /// </summary>
        private bool IsValidInventoryName(string inventoryName)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(inventoryName))
                {
                    return true;
                }

                if (this.stockItems is not null)
                {
                    foreach (var stockItem in this.stockItems)
                    {
                        if (stockItem is not null && !string.IsNullOrWhiteSpace(stockItem.Name) &&
                            stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                // The exception is logged here and rethrown, so that the calling event handler can
                // show it to the user.
                throw;
            }
        }

        /// <summary>
        /// Works like IsValidInventoryName but compares against each stock item's BaseUnits: a
        /// blank unit is valid, and the match ignores case.
        /// </summary>
        private bool IsValidInventoryUnit(string inventoryUnit)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(inventoryUnit))
                {
                    return true;
                }

                if (this.stockItems is not null)
                {
                    foreach (var stockItem in this.stockItems)
                    {
                        if (stockItem is not null && !string.IsNullOrWhiteSpace(stockItem.BaseUnits) &&
                            stockItem.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns the BaseUnits of the first stock item whose name matches, ignoring case. It
        /// returns an empty string for a blank name or when no item matches.
        /// </summary>
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }

                // Unlike the two validity checks, this loop does not test stockItems for null.
                foreach (var stockItem in this.stockItems)
                {
                    if (stockItem is not null && !string.IsNullOrWhiteSpace(stockItem.Name) &&
                        stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                    {
                        return stockItem.BaseUnits;
                    }
                }

                return string.Empty;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting inventory unit for inventory name. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Fills the unit column from the stock item named in the row and flags a name that is not
        /// found. When the name is not found and both columns exist, the name cell gets a "does not
        /// exist" comment, the unit cell is set to empty and also gets a comment. When the name is
        /// found, the unit is copied and any old comment on the unit cell is removed.
        /// </summary>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            try
            {
                var isValidInventoryName = IsValidInventoryName(inventoryName);
                string inventoryUnit = string.Empty;
                // The name-cell comment is only added here. It is removed by
                // HighlightMissingInventoryName, which HandleRunTimeCalculations calls afterwards
                // when row 2 of that column holds Inventory_Name.
                if (!isValidInventoryName && inventoryNameColumnIndex != -1)
                {
                    var textBox = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex,
                            inventoryNameColumnIndex]
                        .AddComment();
                    textBox.Text = "Inventory does not exists in tally.";
                    this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex,
                        inventoryNameColumnIndex);
                }
                else
                {
                    // This branch also runs for an unknown name when inventoryNameColumnIndex is
                    // -1. The lookup then finds no match and yields an empty unit.
                    inventoryUnit = this.GetInventoryUnitforInventoryName(inventoryName);
                }

                // Regardless of valid and invalid inventory name we still need to polpulate the inventory unit column.
                if (inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    // The unit cell is overwritten on every name change, so a unit typed by hand
                    // is replaced. An unknown name leaves the unit blank.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex,
                        inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnit;
                    // The decision follows the name's validity, not the unit's.
                    // HighlightMissingInventoryUnit checks the unit value itself only when the
                    // unit column is the edited cell.
                    if (!isValidInventoryName)
                    {
                        var inventoryUnitTextBox = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex,
                            inventoryUnitOfMeasurementColumnIndex].AddComment();
                        inventoryUnitTextBox.Text = "Inventory unit does not exists in tally.";
                    }
                    else
                    {
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex,
                                inventoryUnitOfMeasurementColumnIndex].Comment != null)
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex,
                                    inventoryUnitOfMeasurementColumnIndex]
                                .Comment.Remove();
                        }
                    }

                    this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex,
                        inventoryUnitOfMeasurementColumnIndex);
                }


            }
            catch (Exception exception)
            {
                _logger.Error(
                    "Exception while populating inventory unit for inventory name. Exception: " +
                    global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs all per-cell work for one edited cell, in a fixed order. Name-driven unit filling
        /// and quantity or rate amount calculation run only for their own columns. The Highlight
        /// methods are called for every column, because each one checks the row-2 header of the
        /// column to decide whether it applies. The running summary is updated last.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                // Header rows are skipped here as well, because the paste path can pass rows
                // without checking each one.
                if (rowIndex < actualDataStartRow)
                {
                    return;
                }

                var totalRowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // An empty used range means there is no data to work on.
                if (totalRowCount.Equals(0))
                {
                    return;
                }

                var totalColumnCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns
                    .Count();

                if (colIndex.Equals(inventoryNameColumnIndex))
                {
                    this.ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }

                // The flag passed tells PopulateInventoryAmountForQtyRate whether the quantity
                // changed (true) or the rate changed (false).
                if (colIndex.Equals(inventoryQtyColumnIndex) || colIndex.Equals(inventoryRateColumnIndex))
                {
                    this.PopulateInventoryAmountForQtyRate(rowIndex, colIndex, colIndex.Equals(inventoryQtyColumnIndex),
                        newValue);
                }

                this.HighlightMissingSupplierName(rowIndex, colIndex, newValue);
                this.HighlightMissingPurchaseLedger(rowIndex, colIndex, newValue);
                this.HighlightMissingInventoryName(rowIndex, colIndex, newValue);
                this.HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);
                this.PopulateRunningSummary(rowIndex, colIndex, newValue);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while handling run time calculations. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }


        /// <summary>
        /// Revalidates the cell once the user finishes editing it, using its displayed text. Unlike
        /// ActiveSheet_CellValueChanged, it does not compare old and new values and does not set
        /// the re-entrancy flag, so it runs on every completed edit.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                // Would not show progress for status and comments. It happens over frequetly and would deteriore the performance further.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }

                IncrementProgressBarValue(1);

                // Header rows end the handler here. The progress bar shown above is not reset on
                // this path.
                if (e.RowcolumnIndex.RowIndex < this.actualDataStartRow)
                {
                    return;
                }

                this.PopulateInventoryIndex();


                // The value is read back from the sheet as display text, not taken from the event
                // arguments.
                var newValue = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                this.PopulateGstInAndPlaceOfSupplyFromSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex,
                    newValue);
                this.HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                this.SetTotalRecords();
                this.SetFinalTotal();
                this.ResetProgressBar();
            }
            catch (Exception exception)
            {
                string message = "Exception while handling cell end edit event. Excpetion: " +
                                 global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Sums the total column over rows actualDataStartRow through RowCount inclusive and shows
        /// the result as local currency. Cells whose value does not parse as a decimal, including
        /// blanks, are skipped. For example, "100", "", "abc" and "50.5" give 150.5.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                var rowCount =
                    this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                // With no rows, the label keeps its previous text.
                if (rowCount > 0)
                {
                    decimal total = 0;
                    for (var i = actualDataStartRow; i < rowCount + 1; i++)
                    {
                        // decimal.TryParse without a culture argument uses the current culture, so
                        // the decimal separator follows the machine's settings.
                        if (decimal.TryParse(
                                this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, totalColumnIndex]
                                    .Value,
                                out var amount))
                        {
                            total += amount;
                        }
                    }

                    var text = stringUtility.GetLocalCurrencyData(total);
                    lblTotalAmount.Text = "Total Amount: " + text;
                }

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting the final total. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Counts records from actualDataStartRow up to the last row that has any non-blank cell,
        /// so blank rows between data rows are also counted. For example, with a start row of 3 and
        /// data in rows 3, 4 and 7, the count is 7 - 3 + 1 = 5.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                var rowCount = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                var colCount = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Starting one row above the first data row makes an empty sheet count 0.
                var lastDataRowIndex = this.actualDataStartRow - 1;
                for (var i = actualDataStartRow; i < rowCount + 1; i++)
                {
                    // The row is scanned from column 1 through the count of used columns. The loop
                    // keeps going past blanks, so the last non-blank row wins.
                    if (!this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, colCount].IsBlank)
                    {
                        lastDataRowIndex = i;
                    }
                }

                lblTotalRecord.Text = "Total Records: " + (lastDataRowIndex - actualDataStartRow + 1);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting total records. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Marks a cell in the Purchase_Ledger_Name column, identified by row 2, whose value does
        /// not match, ignoring case, any ledger under the "PurchaseLedger" key of ledgersMap. A
        /// matching or blank value clears any earlier comment on the cell. For any other column, or
        /// when the key is absent, the method does nothing.
        /// </summary>
        private void HighlightMissingPurchaseLedger(int currentRowIndex, int currentColumnIndex, string purchaseLedgerName)
        {
            try
            {
                if ("Purchase_Ledger_Name".Equals(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet
                        .Range[2, currentColumnIndex].Value) &&
                    this.ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    var assetsAndLiabilitiesPurchaseLedgers = ledgersMap["PurchaseLedger"];
                    var existsInLedgers = false;
                    foreach (var ledger in assetsAndLiabilitiesPurchaseLedgers)
                    {
                        // The blank check sits inside the loop, so it only runs when the ledger
                        // list has at least one entry. With an empty list, existsInLedgers stays
                        // false and even a blank cell receives the comment.
                        if (String.IsNullOrWhiteSpace(purchaseLedgerName))
                        {
                            existsInLedgers = true;
                            break;
                        }

                        if (ledger is not null && !string.IsNullOrWhiteSpace(ledger.Name) &&
                            purchaseLedgerName.ToUpper().Equals(ledger.Name.ToUpper()))
                        {
                            existsInLedgers = true;
                            break;
                        }

                    }

                    if (!existsInLedgers)
                    {
                        // AddComment attaches a note to the cell. InvalidateCell repaints the cell
                        // so that the note indicator appears without waiting for another redraw.
                        var textBox = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Ledger does not exists in tally.";
                        this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        // The comment is removed only when one exists, and the cell is repainted
                        // only in that case.
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex]
                            .Comment != null)
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex]
                                .Comment.Remove();
                            this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Marks a cell under the Inventory_UOM header whose value is not a known stock unit, and
        /// clears any old comment once the value is valid. It does nothing when stockItems is null
        /// or empty, so with no stock loaded, no unit cell is marked.
        /// </summary>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            try
            {
                if ("Inventory_UOM".Equals(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet
                        .Range[2, currentColumnIndex].Value) &&
                    this.stockItems is not null && this.stockItems.Count > 0)
                {
                    if (!IsValidInventoryUnit(inventoryUnit))
                    {
                        var textBox = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Inventory unit does not exists in tally.";
                        this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex]
                            .Comment != null)
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex]
                                .Comment.Remove();
                            this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Marks a cell under the Inventory_Name header whose value is not a known stock item name,
        /// and clears the comment once it becomes valid. This is the only place where the name-cell
        /// comment added by ValidateInventoryNameAndPopulateInventoryUnit is removed.
        /// </summary>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            try
            {
                if ("Inventory_Name".Equals(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet
                        .Range[2, currentColumnIndex].Value) &&
                    this.stockItems is not null && stockItems.Count > 0)
                {
                    if (!IsValidInventoryName(inventoryName))
                    {
                        var textBox = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Inventory does not exists in tally.";
                        this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex]
                            .Comment != null)
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex]
                                .Comment.Remove();
                            this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }

                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Performs the same check as HighlightMissingPurchaseLedger, but for the Supplier_Name
        /// column against the "PurchasePartyNameLedgers" list. A blank supplier counts as present
        /// only when the list has at least one entry.
        /// </summary>
        private void HighlightMissingSupplierName(int currentRowIndex, int currentColumnIndex, string supplierName)
        {
            try
            {
                if ("Supplier_Name".Equals(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet
                        .Range[2, currentColumnIndex].Value) &&
                    this.ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    var purchaseNameLedgers = ledgersMap["PurchasePartyNameLedgers"];
                    var existsInLedgers = false;
                    foreach (var ledger in purchaseNameLedgers)
                    {
                        if (String.IsNullOrWhiteSpace(supplierName))
                        {
                            existsInLedgers = true;
                            break;
                        }

                        if (ledger is not null && !string.IsNullOrWhiteSpace(ledger.Name) &&
                            supplierName.ToUpper().Equals(ledger.Name.ToUpper()))
                        {
                            existsInLedgers = true;
                            break;
                        }

                    }

                    if (!existsInLedgers)
                    {
                        var textBox = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Ledger does not exists in tally.";
                        this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex]
                            .Comment != null)
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex]
                                .Comment.Remove();
                            this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Rechecks every non-blank data row at once. It finds the Purchase_Ledger_Name column,
        /// then adds or clears the "does not exist" comment for each row's ledger value against the
        /// "PurchaseLedger" list.
        /// </summary>
        private void HighlightMissingPurchaseLedgerName()
        {
            try
            {
                var count = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (count > 0)
                {
                    var totalColumnCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns
                        .Count();
                    // If more than one column carries the header, the last one found is used. If
                    // none does, purchaseLedgerNameColumnIndex keeps whatever value it had before
                    // this call.
                    for (var i = 0; i < totalColumnCount; i++)
                    {
                        if ("Purchase_Ledger_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1]
                                .Columns[i].DisplayText))
                        {
                            // The loop position i is stored as i + 1 so that it can be used with
                            // the one-based Range[row, column] indexer.
                            this.purchaseLedgerNameColumnIndex = i + 1; // Additional one being static left column
                        }
                    }

                    if (this.purchaseLedgerNameColumnIndex != -1 && this.ledgersMap.ContainsKey("PurchaseLedger"))
                    {
                        var assetsAndLiabilitiesPurchaseLedgers = ledgersMap["PurchaseLedger"];

                        // The upper bound is exclusive, so row RowCount is not checked.
                        // SetFinalTotal and SetTotalRecords both include that row.
                        for (var i = actualDataStartRow; i < count; i++)
                        {
                            // Blank rows are skipped entirely, so an empty row never gets a ledger
                            // comment.
                            if (!purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumnCount]
                                    .IsBlank)
                            {
                                var value = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet
                                    .Range[i, purchaseLedgerNameColumnIndex].Value;
                                var existsInLedgers = false;
                                foreach (var ledger in assetsAndLiabilitiesPurchaseLedgers)
                                {
                                    // As in the per-cell version, a blank value counts as present
                                    // only when the ledger list has at least one entry.
                                    if (String.IsNullOrWhiteSpace(value))
                                    {
                                        existsInLedgers = true;
                                        break;
                                    }

                                    if (ledger is not null && !string.IsNullOrWhiteSpace(ledger.Name) &&
                                        value.ToUpper().Equals(ledger.Name.ToUpper()))
                                    {
                                        existsInLedgers = true;
                                        break;
                                    }

                                }

                                if (!existsInLedgers)
                                {
                                    var textBox = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, purchaseLedgerNameColumnIndex].AddComment();
                                    textBox.Text = "Ledger does not exists in tally.";
                                    this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, purchaseLedgerNameColumnIndex);
                                }
                                else
                                {
                                    if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, purchaseLedgerNameColumnIndex]
                                        .Comment != null)
                                    {
                                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, purchaseLedgerNameColumnIndex]
                                            .Comment.Remove();
                                        this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, purchaseLedgerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " +
                              global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
