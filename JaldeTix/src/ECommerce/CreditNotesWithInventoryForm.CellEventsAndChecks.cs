/*
 * Keeps the credit-note spreadsheet consistent while a user edits it: it locates key columns by
 * their header text, applies two-decimal formats, and reacts to edits, pastes, scrolling, column
 * inserts and shortcut keys. SetCellEvents wires the grid and sheet events to the handlers here. A
 * changed cell flows from ActiveSheet_CellValueChanged into HandleRunTimeCalculations, which fills
 * dependent cells, recomputes the row's round-off and total cells, and attaches or removes cell
 * comments that flag values missing from the loaded stock items, voucher types and ledger lists.
 * The handlers share the form's column-index fields, the data start row and guard flags such as
 * cellValueChangedEventTriggered.
 */
using BusinessEntity;
using log4net;
using Syncfusion.Data;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Finds the amount, total, quantity, rate and discount columns from the header row, then
        /// sets the "0.00" format on every data row of those columns, so 12.5 shows as 12.50.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                // Grid row count, not the used range, so rows appended by VScrollBar_ValueChanged
                // are formatted even while still empty.
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                for (int columnIndex = 0; columnIndex < creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count(); columnIndex++)
                {
                    // The +1 below turns the zero-based position in the Columns collection into
                    // the one-based column index that Range[row, column] uses. A header that is
                    // absent leaves its field unchanged, which the -1 checks below treat as not
                    // found.
                    if ("Inventory_Amount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                    }
                    if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                    if ("Inventory_Qty".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = columnIndex + 1;
                    }
                    if ("Inventory_Rate".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = columnIndex + 1;
                    }
                    if ("Discount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        discountColumnIndex = columnIndex + 1;
                    }
                }

                // Rows before actualDataStartRow are header rows and keep their own format.
                if (inventoryRateColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].NumberFormat = "0.00";
                    }
                }
                if (discountColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].NumberFormat = "0.00";
                    }
                }
                // Formats every column from the amount column through the total column inclusive.
                // For example, amount at 10 and total at 14 formats columns 10 to 14. If the total
                // column came before the amount column, the inner loop would not run.
                if (inventoryAmountColumnIndex != -1 && totalColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        for (int columnIndex = inventoryAmountColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
                        {
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting number format. Exception: " +
                               ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown after logging so the caller's handler decides how to report the error.
                throw;
            }
        }

        /// <summary>
        /// Attaches the handlers in this file to the spreadsheet, grid and copy-paste events. C#
        /// events keep every subscription, so calling this twice would run each handler twice per
        /// event.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += new CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += new CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                creditNotesWithInventorySpreadSheet.ActiveSheet.CellValueChanged += new RangeImpl.CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                creditNotesWithInventorySpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                creditNotesWithInventorySpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                // Scrolling near the bottom appends rows, which gives the sheet its growing data
                // area.
                creditNotesWithInventorySpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                creditNotesWithInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " +
                               ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Cancels keyboard editing of cells whose header in row 2 is "Status" or "StatusComments".
        /// Those columns are kept for values the program writes.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                string columnName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value;
                if ("Status".Equals(columnName) || "StatusComments".Equals(columnName))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // Errors in UI event handlers are shown and logged, not rethrown, so a failure
                // does not escape the event loop.
                string errorMsg = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }
        /// <summary>
        /// Gives a newly inserted column the row-1 label of the nearest labelled column at or to
        /// its left. For example, inserting at column 5 with columns 5 and 4 blank and column 3
        /// holding "Tax" writes "Tax" into column 5.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // The scan starts at the insert position itself, so a cell there that already has
                // a value is copied onto itself and the scan stops.
                for (int columnIndex = e.InsertAt; columnIndex > 0; columnIndex--)
                {
                    if (!string.IsNullOrWhiteSpace(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, columnIndex].Value))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, columnIndex].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }
        /// <summary>
        /// Grows the sheet in blocks while the user scrolls down. When the last visible row index
        /// reaches within 20 rows of the grid row count, 500 rows are appended. For example, with
        /// 1000 rows and the view ending at 985, 985 &gt;= 980, so rows are added at 1000 and the
        /// count becomes 1500.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int maxRows = Convert.ToInt32("500");
                int tolerance = Convert.ToInt32("20");

                int scrollLineStart;
                double scrollLineDelta;

                creditNotesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out scrollLineStart, out scrollLineDelta);

                // Index of the scroll line after the first visible line; it is the value compared
                // against the row count.
                int scrollLineEndIndex = creditNotesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(scrollLineStart);

                if (scrollLineEndIndex >= creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount - tolerance)
                {
                    // Rows are inserted both in the sheet and in the grid model so that the sheet
                    // data and the displayed grid keep the same row count.
                    creditNotesWithInventorySpreadSheet.ActiveSheet.InsertRow(creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount, maxRows);
                    creditNotesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount, maxRows);
                    // Data types and number formats are reapplied after the insert because
                    // SetNumberFormat loops up to the new RowCount. The Invalidate call then
                    // repaints the grid with the new rows.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    creditNotesWithInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }
        /// <summary>
        /// Keyboard shortcuts: Ctrl+Shift+Plus (main or numeric keypad) inserts a row at the
        /// current cell, Ctrl+Shift+Minus deletes the current row, and Alt+D copies the value of
        /// the cell above into the current cell.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.Oemplus | Keys.Shift | Keys.Control) ||
                    e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    // Sheet and grid model are changed together, as in VScrollBar_ValueChanged, so
                    // the two row counts stay aligned.
                    creditNotesWithInventorySpreadSheet.ActiveSheet.InsertRow(creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    creditNotesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.OemMinus | Keys.Shift | Keys.Control) ||
                    e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    creditNotesWithInventorySpreadSheet.ActiveSheet.DeleteRow(creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    creditNotesWithInventorySpreadSheet.ActiveGrid.Model.RemoveRows(creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int rowIndex = creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it, so the copy is skipped there.
                    if (rowIndex > 1)
                    {
                        string upCellValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        // This write is a normal cell change, so ActiveSheet_CellValueChanged
                        // validates the copied value too.
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = upCellValue;
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }
        /// <summary>
        /// Runs validation and recalculation for one edited data cell, showing progress while it
        /// works. The guards return early when run-time checks are off, when a paste or an earlier
        /// change is still being handled, for header rows, and when the value did not actually
        /// change.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                // The handlers below write other cells, such as the round-off, total and unit
                // cells, which raises this event again. The flag set below makes those nested
                // events return at once instead of recursing.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    return;
                }
                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }
                // Retyping the same value raises the event with equal old and new values; nothing
                // needs recalculating then.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                cellValueChangedEventTriggered = true;
                // Edits in the status columns get a different progress message; the same
                // processing still runs.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }
                IncrementProgressBarValue(1);

                // A cleared cell arrives as null and is passed on as an empty string, which the
                // checks below treat as blank.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                PopulateInventoryIndex();
                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValue);
                // Record count and final total are refreshed after the row's own cells are
                // recalculated, so they include this edit.
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                // The flag is cleared here on success. If a step throws, the catch below clears it
                // and resets the progress bar, so later edits are still validated.
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                var errorMsg = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }
        /// <summary>
        /// Dispatches one cell change to the column-specific work. Inventory names fill the unit
        /// cell, and quantity, rate or discount edits recompute the amount. Each Highlight method
        /// then checks the column header itself, so only the one matching the edited column acts.
        /// The running summary runs last, so it sees any amount written earlier in this call.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                // A sheet with no used rows has nothing to check.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int colCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                if (colIndex.Equals(inventoryNameColumnIndex))
                {
                    ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }

                // The column is mapped to the enum member passed on: the quantity column gives
                // InventoryQty, the rate column gives InventoryRate, and any other column reaching
                // this branch, which can only be discount, gives Discount.
                if (colIndex.Equals(inventoryQtyColumnIndex) || colIndex.Equals(inventoryRateColumnIndex) || colIndex.Equals(discountColumnIndex))
                {
                    PopulateInventoryAmountForQtyRate(rowIndex, colIndex, colIndex.Equals(inventoryQtyColumnIndex) ? InventoryPriceColumnName.InventoryQty : (colIndex.Equals(inventoryRateColumnIndex) ? InventoryPriceColumnName.InventoryRate : InventoryPriceColumnName.Discount), newValue);
                }

                HighlightMissingCustomerName(rowIndex, colIndex, newValue);
                HighlightMissingSalesLedgerName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);
                HighlightMissingVoucherChildType(rowIndex, colIndex, newValue);
                PopulateRunningSummary(rowIndex, colIndex, newValue);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling run time calculations. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Recomputes the round-off and total cells of one row when a quantity, rate, discount or
        /// any column from the inventory amount up to the round-off column changes. All five column
        /// indexes must be found first, or nothing is written.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int colCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                if (inventoryAmountColumnIndex != -1 && roundOffColumnIndex != -1 && discountColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    if (currentColumnIndex.Equals(inventoryQtyColumnIndex) || currentColumnIndex.Equals(inventoryRateColumnIndex) || currentColumnIndex.Equals(discountColumnIndex) ||
                        (currentColumnIndex >= inventoryAmountColumnIndex && currentColumnIndex < roundOffColumnIndex))
                    {
                        // A change to the Total column itself is skipped, because this method
                        // writes that column and would otherwise recompute from its own output.
                        if (!"Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) &&
                            rowCount > 0)
                        {
                            decimal sumOfTotal;
                            sumOfTotal = 0;
                            // Sums, as displayed text, every column from the amount column up to
                            // but not including the round-off column, leaving out the edited
                            // column. Cells whose text is not a number are skipped.
                            for (int colIndex = inventoryAmountColumnIndex; colIndex < roundOffColumnIndex; colIndex++)
                            {
                                decimal cellValue;
                                if (colIndex != currentColumnIndex)
                                {
                                    if (decimal.TryParse(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, colIndex].DisplayText, out cellValue))
                                    {
                                        sumOfTotal += cellValue;
                                    }
                                }
                            }

                            // When the edit is inside the summed range, its value is taken through
                            // RoundingCellValue instead of its display text. For example, amount
                            // columns 10 to 12 showing 100 and 18, with column 11 edited to 5,
                            // give 100 + 18 + 5 = 123.
                            if (!currentColumnIndex.Equals(inventoryQtyColumnIndex) &&
                                !currentColumnIndex.Equals(inventoryRateColumnIndex) &&
                            !currentColumnIndex.Equals(discountColumnIndex))
                            {
                                decimal cellValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                                sumOfTotal += cellValue;
                            }

                            decimal rOff;
                            decimal tlValue;
                            // The sum is split, using the current round-off setting, into the two
                            // outputs written below; both cells are invalidated so the grid
                            // repaints them.
                            numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), sumOfTotal, out rOff, out tlValue);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = tlValue.ToString();
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = rOff.ToString();
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the base unit of the first stock item whose name matches, ignoring case. The
        /// result is an empty string for a blank name or when no item matches.
        /// </summary>
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }

                foreach (StockItem stockItem in stockItems)
                {
                    // Both names are upper-cased before comparing, so "bolt" matches a stock item
                    // named "BOLT".
                    if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.Name) && stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                    {
                        return stockItem.BaseUnits;
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting inventory unit for inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the unit cell for an edited inventory name. An unknown name gets a comment on its
        /// name cell, and the unit cell is emptied and commented as well. A known or blank name
        /// gets its unit written and any old unit comment removed. A blank name counts as valid and
        /// has no unit, so clearing the name also clears the unit.
        /// </summary>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            try
            {
                bool isValidInventoryName = IsValidInventoryName(inventoryName);
                string inventoryUnit = string.Empty;
                // The name cell's comment is only added here; when the name becomes valid again,
                // HighlightMissingInventoryName removes it later in the same
                // HandleRunTimeCalculations call.
                if (!isValidInventoryName && inventoryNameColumnIndex != -1)
                {
                    ITextBox textBox = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment();
                    textBox.Text = "Inventory does not exists in tally.";
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                }
                else
                {
                    inventoryUnit = GetInventoryUnitforInventoryName(inventoryName);
                }

                if (inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnit;
                    if (!isValidInventoryName)
                    {
                        ITextBox textBox = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment();
                        textBox.Text = "Inventory unit does not exists in tally.";
                    }
                    else if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                    }

                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory unit for inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Flags a unit typed into the Inventory_UOM column that is not the base unit of any loaded
        /// stock item. With no stock items loaded, the check is skipped and existing comments stay
        /// as they are.
        /// </summary>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            try
            {
                if ("Inventory_UOM".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && stockItems != null && stockItems.Count > 0)
                {
                    // The unit is checked against every stock item, not only the item named in the
                    // row; a blank unit passes.
                    if (!IsValidInventoryUnit(inventoryUnit))
                    {
                        ITextBox textBox = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Inventory unit does not exists in tally.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing inventory unit. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Flags an inventory name that matches no loaded stock item, ignoring case, and removes
        /// the comment once the name matches or is cleared. Nothing happens while the stock item
        /// list is null or empty.
        /// </summary>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            try
            {
                if ("Inventory_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && stockItems != null && stockItems.Count > 0)
                {
                    if (!IsValidInventoryName(inventoryName))
                    {
                        ITextBox textBox = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Inventory does not exists in tally.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Flags a Voucher_Type value that is not in the loaded child voucher type list. Unlike the
        /// other checks, a blank value fails here and gets the comment. No check runs while the
        /// list is null or empty.
        /// </summary>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, string creditNoteChildVoucherType)
        {
            try
            {
                if ("Voucher_Type".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                    && creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count > 0)
                {
                    if (!IsValidCreditNotesChildVoucherType(creditNoteChildVoucherType))
                    {
                        ITextBox textBox = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Voucher Type does not exists in tally.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing voucher child type name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Case-insensitive lookup of a name in the stock items. A blank name is valid, so empty
        /// cells are not flagged. A null list makes every non-blank name invalid.
        /// </summary>
        private bool IsValidInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return true;
                }

                if (stockItems != null)
                {
                    foreach (StockItem stockItem in stockItems)
                    {
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.Name) && stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Case-insensitive match against the child voucher type list, skipping blank entries. A
        /// blank voucher type is never valid.
        /// </summary>
        private bool IsValidCreditNotesChildVoucherType(string voucherType)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }

                if (stockItems != null)
                {
                    foreach (string creditNotesChildVoucherType in creditNotesChildVoucherTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(creditNotesChildVoucherType) && creditNotesChildVoucherType.ToUpper().Equals(voucherType.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is voucher type is valid or not. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// True when the unit is blank or equals, ignoring case, the base unit of at least one
        /// stock item. For example, "nos" is valid if any item has base unit "NOS".
        /// </summary>
        private bool IsValidInventoryUnit(string inventoryUnit)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryUnit))
                {
                    return true;
                }

                if (stockItems != null)
                {
                    foreach (StockItem stockItem in stockItems)
                    {
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.BaseUnits) && stockItem.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Flags a Sales_Ledger_Name value missing from the "SalesLedger" list in ledgersMap,
        /// ignoring case, and clears the comment once it matches. Without that key, no check runs.
        /// </summary>
        private void HighlightMissingSalesLedgerName(int currentRowIndex, int currentColumnIndex, string salesLedgerName)
        {
            try
            {
                if ("Sales_Ledger_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("SalesLedger"))
                {
                    List<BusinessEntity.Ledger> salesAccountledgers = ledgersMap["SalesLedger"];
                    bool matchFound = false;
                    foreach (BusinessEntity.Ledger salesLedger in salesAccountledgers)
                    {
                        // A blank value sets matchFound on the first pass, so it is accepted. If
                        // the list is empty the loop never runs, matchFound stays false, and any
                        // value, blank included, gets the comment.
                        if (string.IsNullOrWhiteSpace(salesLedgerName) || (salesLedger != null && !string.IsNullOrWhiteSpace(salesLedger.Name) && salesLedgerName.ToUpper().Equals(salesLedger.Name.ToUpper())))
                        {
                            matchFound = true;
                            break;
                        }
                    }
                    if (!matchFound)
                    {
                        ITextBox textBox = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Ledger does not exists in tally.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Same check for the Customer_Name column against the "SalesPartyNameLedgers" list in
        /// ledgersMap. Blank names pass when that list has at least one entry, and a match removes
        /// any earlier comment.
        /// </summary>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, string customerName)
        {
            try
            {
                if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    List<BusinessEntity.Ledger> customerNameLedgers = ledgersMap["SalesPartyNameLedgers"];
                    bool matchFound = false;
                    foreach (BusinessEntity.Ledger supplierLedger in customerNameLedgers)
                    {
                        if (string.IsNullOrWhiteSpace(customerName) || (supplierLedger != null && !string.IsNullOrWhiteSpace(supplierLedger.Name) && customerName.ToUpper().Equals(supplierLedger.Name.ToUpper())))
                        {
                            matchFound = true;
                            break;
                        }
                    }
                    if (!matchFound)
                    {
                        ITextBox textBox = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Ledger does not exists in tally.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
