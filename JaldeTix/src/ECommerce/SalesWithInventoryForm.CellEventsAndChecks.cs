/*
 * Keeps the sales-with-inventory spreadsheet checked and filled in as the user types, pastes,
 * scrolls and uses shortcut keys. Edits reach the sheet through three entry points:
 * CellValueChanged, CurrentCellEndEdit and the paste handler. Each entry point skips header rows
 * and disabled checks, shows a progress bar and calls PopulateInventoryIndex, then runs
 * HandleRunTimeCalculations and PopulateGstInAndPlaceOfSupplyFromCustomerName, and finally
 * recomputes the record count and final total. HandleRunTimeCalculations fills in the unit for an
 * item, recomputes amounts, and adds or removes cell comments that flag names not found in the
 * loaded stock items, voucher types and ledgers. The shared flags copyPasteEventTriggered and
 * cellValueChangedEventTriggered make value-change events that arrive while a batch is running
 * return early. Helpers log and rethrow, so every failure ends in the calling handler's catch,
 * which logs it and shows the message.
 */
using Syncfusion.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using BusinessEntity;

using Utility;

using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;

using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid;
using log4net;

namespace JaldeTix.ECommerce
{
    public partial class SalesWithInventoryForm : Form
    {

        /// <summary>
        /// Gives a newly inserted column a header in row 1 by copying the nearest non-blank row-1
        /// value found at or to the left of the insert position.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                // Walks left from the inserted column down to column 1 and stops at the first
                // non-blank header. For example, inserting at column 5 when column 4 is blank and
                // column 3 holds a value copies column 3's text into column 5. If every cell on
                // the way is blank, nothing is written.
                for (int columnIndex = e.InsertAt; columnIndex > 0; columnIndex--)
                {
                    if (!String.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[1, columnIndex].Value))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = salesWithInventorySpreadSheet.ActiveSheet.Range[1, columnIndex].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Event handlers catch everything, log the details and show the message, so a
                // failure in one handler does not escape into the grid's event dispatch.
                string errorMessage = $"Exception while handling inserted columns event. " +
                                                $"Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        /// <summary>
        /// Grows the sheet while the user scrolls near its end, so the grid never runs out of empty
        /// rows for data entry.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // 500 rows are appended each time. The append is triggered when the next scroll
                // line is within 20 rows of the current row count.
                int insertPad = Convert.ToInt32("500");
                int triggerInsertBelowNoOfRows = Convert.ToInt32("20");
                int scrollLineIndex;
                double offset;
                // GetScrollLineIndex returns the top visible line, and the line after it is
                // compared with RowCount minus 20. For example, with RowCount 1000 the append
                // happens once that index reaches 980, leaving 1500 rows.
                salesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out scrollLineIndex, out offset);
                if (salesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(scrollLineIndex) >= (salesWithInventorySpreadSheet.ActiveGrid.RowCount - triggerInsertBelowNoOfRows))
                {
                    // Rows are added to both the worksheet and the grid model at the same position
                    // so the two stay the same size. Updating only one would leave them out of
                    // step.
                    this.salesWithInventorySpreadSheet.ActiveSheet.InsertRow(salesWithInventorySpreadSheet.ActiveGrid.RowCount, insertPad);
                    this.salesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(salesWithInventorySpreadSheet.ActiveGrid.RowCount, insertPad);
                    // The new rows get the sheet's data types and number formats before the
                    // control is repainted, so typing into them behaves like the rows above.
                    this.SetDataTypeOnSheet();
                    this.SetNumberFormat();
                    this.salesWithInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling vsscroll bar value changed event. " +
                                                $"Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        /// <summary>
        /// Shortcut keys: Ctrl+Shift+Plus inserts a row, Ctrl+Shift+Minus deletes the current row,
        /// and Alt+D copies the value from the cell above. KeyData must equal the combination
        /// exactly, so an extra modifier key means no match.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.Shift | Keys.Control | Keys.Oemplus) || 
                    e.KeyData == (Keys.Shift | Keys.Control | Keys.Add))
                {
                    // Both the main-keyboard plus key and the keypad Add key insert one row at the
                    // current row index, first in the worksheet and then in the grid model,
                    // keeping the two aligned.
                    this.salesWithInventorySpreadSheet.ActiveSheet.InsertRow(this.salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.salesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(this.salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.Shift | Keys.Control | Keys.OemMinus) ||
                    e.KeyData == (Keys.Shift | Keys.Control | Keys.Subtract))
                {
                    // Removes the current row from the worksheet and then from the grid model,
                    // again keeping both in step.
                    this.salesWithInventorySpreadSheet.ActiveSheet.DeleteRow(this.salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.salesWithInventorySpreadSheet.ActiveGrid.Model.RemoveRows(this.salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int rowIndex = this.salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int colIndex = this.salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it, so the copy is skipped there.
                    if (rowIndex > 1)
                    {
                        string valueFromPreviousRow = salesWithInventorySpreadSheet.ActiveSheet.Range[(rowIndex - 1), colIndex].Value;
                        salesWithInventorySpreadSheet.ActiveSheet.Range[(rowIndex), colIndex].Value = valueFromPreviousRow;
                        // The value is set directly on the sheet, so the cell is invalidated to
                        // repaint it.
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling preview key down event. " +
                                                $"Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        /// <summary>
        /// Runs validation and recalculation for a single changed cell.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                // The guards return early in four cases: run-time checks are off, a paste or an
                // earlier value change is still being processed, the row is above
                // actualDataStartRow, or the value did not actually change.
                if (!doRunTimeChecks)
                {
                    return;
                }
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    return;
                }
                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }
                // Object.Equals treats two nulls as equal and does not throw when only one side is
                // null.
                if (Object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }
                // Set before any work below, so any value-change event raised while this pipeline
                // writes cells, such as the unit, GSTIN or place of supply, returns at the guard
                // above instead of starting the pipeline again.
                cellValueChangedEventTriggered = true;
                // Edits in the status or status comments columns only change the progress text.
                // The same pipeline runs in either case.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"Refreshing Status Column for row # {e.Range.Row}", 1, true);
                }
                else 
                {
                    ShowProgressBar($"Data Validation is in progress for row # {e.Range.Row}.", 1, true);
                }
                IncrementProgressBarValue(1);
                // A null new value, as after clearing a cell, becomes an empty string, so the
                // checks treat it as blank.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                PopulateInventoryIndex();
                // The calculations run before the customer lookup here. The paste handler runs the
                // two in the reverse order for each cell.
                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValue);

                // Record count and final total are recomputed after every single-cell change.
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // The flag and progress bar are cleared on failure too. If the flag stayed set,
                // every later value change would return at the guard and no further checks would
                // run.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string errorMessage = $"Exception while handling cell value changed event. " +
                                                $"Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        /// <summary>
        /// Runs the per-cell pipeline over every cell of a pasted block, then updates the totals
        /// once at the end.
        /// </summary>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                // Set before the header-row check so that value-change events fired during the
                // loop return early. The finally block clears it on every path, including the
                // early returns.
                copyPasteEventTriggered = true;
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }
                // Only a block of cells is processed. Other paste targets get no run-time checks.
                if (e.TargetRange.IsCells)
                {
                    int startRow = e.TargetRange.Top;
                    int endRow = e.TargetRange.Bottom;
                    int startCol = e.TargetRange.Left;
                    int endCol = e.TargetRange.Right;
                    // The progress bar has one step per pasted row. Pasting into rows 5 to 9 gives
                    // 5 steps, and each step is advanced once before that row's columns are
                    // processed.
                    ShowProgressBar("Data Validation is in progress", (endRow - startRow) + 1, false);
                    PopulateInventoryIndex();
                    for (int i = startRow; i <= endRow; i++)
                    {
                        IncrementProgressBarValue(1);
                        for (int j = startCol; j <= endCol; j++)
                        {
                            // Reads DisplayText, the formatted text shown in the cell, not the raw
                            // value.
                            string newValue = salesWithInventorySpreadSheet.ActiveSheet.Range[i, j].DisplayText;
                            // Every pasted cell goes through both calls. Each call acts only when
                            // the column is its own target, so the other columns pass through
                            // unchanged.
                            PopulateGstInAndPlaceOfSupplyFromCustomerName(i, j, newValue);
                            HandleRunTimeCalculations(i, j, newValue);
                        }
                    }

                    // Totals are computed once after all rows rather than once per cell.
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling paste event. " +
                                                $"Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }
        /// <summary>
        /// Runs the same pipeline when editing of the current cell ends, using the cell's display
        /// text. Unlike the value-change handler, it does not compare old and new values and does
        /// not set cellValueChangedEventTriggered.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                // Rows above actualDataStartRow are header rows and are never validated.
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"Refreshing Status Column for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar($"Data Validation is in progress for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }
                IncrementProgressBarValue(1);
                string newValue = salesWithInventorySpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                PopulateInventoryIndex();
                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling cell end edit event. " +
                                                $"Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        /// <summary>
        /// When the customer name column changes, fills the GSTIN and place-of-supply columns of
        /// the same row from the customer's ledger. When the name is blank or not in
        /// CustomerNameToGSTINMap, it clears both columns instead.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (customerNameColumnIndex.Equals(colIndex))
                {
                    // The lookup uses the dictionary's own key comparison on the text as typed,
                    // not the upper-cased matching used by the validators. A key mapped to null is
                    // handled like a missing key.
                    if (!string.IsNullOrWhiteSpace(newValue) &&
                        CustomerNameToGSTINMap.ContainsKey(newValue) &&
                        CustomerNameToGSTINMap[newValue] != null)
                    {
                        string gstin = string.Empty;
                        string placeOfSupply = string.Empty;
                        Ledger supplierLedger = CustomerNameToGSTINMap[newValue];
                        gstin = supplierLedger.PartyGSTIN;
                        placeOfSupply = supplierLedger.State;
                        // A blank PartyGSTIN writes an empty string, so a GSTIN left from a
                        // previously chosen customer does not remain in the row.
                        if (!string.IsNullOrWhiteSpace(gstin))
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = gstin;
                            this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }
                        else
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                            this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }

                        // The place of supply is taken from the ledger's State. A blank State also
                        // clears the cell.
                        if (!string.IsNullOrWhiteSpace(placeOfSupply))
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                            this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else 
                    {
                        // Clearing both columns for an unknown or blank name keeps the row from
                        // showing the details of an earlier customer.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Helpers log and rethrow, so the calling event handler resets its state and
                // reports the failure.
                _logger.Error($"Exception while populating gstIn and place of supply from customer name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Dispatches one cell change to the checks and calculations that apply to its column.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                // An empty used range means there is nothing to validate.
                if ((salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows).Count() == 0)
                {
                    return;
                }

                // A changed inventory name is validated, and the matching unit is written into the
                // unit column of the same row.
                if (colIndex.Equals(inventoryNameColumnIndex))
                {
                    ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }
                if (colIndex.Equals(inventoryQtyColumnIndex) ||
                    colIndex.Equals(inventoryRateColumnIndex) ||
                    colIndex.Equals(discountColumnIndex))
                {
                    // Quantity, rate and discount changes recompute the row amount. The nested
                    // conditional tells PopulateInventoryAmountForQtyRate which of the three
                    // changed, with Discount as the remaining case.
                    PopulateInventoryAmountForQtyRate(rowIndex, colIndex,
                                                (colIndex.Equals(inventoryQtyColumnIndex) ? InventoryPriceColumnName.InventoryQty :
                                                  colIndex.Equals(inventoryRateColumnIndex) ? InventoryPriceColumnName.InventoryRate :
                                                  InventoryPriceColumnName.Discount), newValue);
                }
                // Each highlight check reads the row-2 header of the current column and returns
                // without change for any other column, so all of them can be called for every
                // change.
                HighlightMissingCustomerName(rowIndex, colIndex, newValue);
                HighlightMissingSalesLedgerName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);
                HighlightMissingVoucherChildType(rowIndex, colIndex, newValue);
                // The running summary is updated last, after the checks above have run.
                PopulateRunningSummary(rowIndex, colIndex, newValue);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling run time calculations. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// A blank name counts as valid. Otherwise the name must equal, ignoring case, the Name of
        /// some stock item. When stockItems is null or nothing matches, the result is false.
        /// </summary>
        private bool IsValidInventoryName(String inventoryName)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(inventoryName))
                {
                    return true;
                }

                if (stockItems != null)
                {
                    foreach (StockItem stockItem in stockItems)
                    {
                        if (stockItem != null && !String.IsNullOrWhiteSpace(stockItem.Name) &&
                                stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is inventory valid or not. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Unlike the inventory checks, a blank voucher type is invalid. Matching upper-cases both
        /// sides, so case is ignored, and blank list entries are skipped.
        /// </summary>
        private bool IsValidSalesChildVoucherType(String voucherType)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }

                if (salesChildVoucherTypes != null)
                {
                    foreach (string voucherTypeFromList in salesChildVoucherTypes)
                    {
                        if (!String.IsNullOrWhiteSpace(voucherTypeFromList) &&
                                voucherTypeFromList.ToUpper().Equals(voucherType.ToUpper()))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is voucher type is valid or not. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// A blank unit is valid. A non-blank unit passes if it matches, ignoring case, the
        /// BaseUnits of any stock item, not necessarily the item named in the same row.
        /// </summary>
        private bool IsValidInventoryUnit(String inventoryUnit)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(inventoryUnit))
                {
                    return true;
                }

                if (stockItems != null)
                {
                    foreach (StockItem stockItem in stockItems)
                    {
                        if (stockItem != null && !String.IsNullOrWhiteSpace(stockItem.BaseUnits) && 
                                stockItem.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is inventory valid or not. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Returns the BaseUnits of the first stock item whose name matches ignoring case. A blank
        /// or unknown name gives an empty string.
        /// </summary>
        private String GetInventoryUnitforInventoryName(String inventoryName)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }

                foreach (StockItem stockItem in stockItems)
                {
                    if (stockItem != null && !String.IsNullOrWhiteSpace(stockItem.Name) && stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                    {
                        return stockItem.BaseUnits;
                    }
                }
                return String.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting inventory unit for inventory name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Flags an unknown inventory name and sets the row's unit cell from the item's base unit.
        /// An unknown item leaves the unit cell empty.
        /// </summary>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, String inventoryName)
        {
            try
            {
                bool isValidInventoryName = IsValidInventoryName(inventoryName);
                string inventoryUnitToSet = string.Empty;
                // -1 marks a column that is not on the sheet, in which case no comment is placed
                // on the name.
                if (!isValidInventoryName && inventoryNameColumnIndex != -1)
                {
                    // The name comment is only added here. HighlightMissingInventoryName, called
                    // later in HandleRunTimeCalculations, removes it once the name is valid,
                    // provided the column's row-2 header is Inventory_Name and stockItems is not
                    // empty.
                    this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                }
                else 
                {
                    // A blank name also counts as valid here, and it yields an empty unit.
                    inventoryUnitToSet = GetInventoryUnitforInventoryName(inventoryName);
                }
                if (inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    // The unit cell is always overwritten. For example, changing a known item to
                    // an unknown one clears the unit and adds a comment to the unit cell.
                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnitToSet;
                    if (!isValidInventoryName)
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory unit does not exists in tally.";
                    }
                    else if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                    {
                        // A valid name removes any earlier missing-unit comment from the unit
                        // cell.
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                    }
                    this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating inventory unit for inventory name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Adds or removes the missing-unit comment when the edited column's row-2 header is
        /// Inventory_UOM. When stockItems is null or empty, nothing is checked and any existing
        /// comment stays.
        /// </summary>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, String inventoryUnit)
        {
            try
            {
                if (("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                 && stockItems != null && stockItems.Count > 0)
                {
                    if (!IsValidInventoryUnit(inventoryUnit))
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Inventory unit does not exists in tally.";
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing inventory unit. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Same pattern as the unit check, for the column headed Inventory_Name in row 2. A blank
        /// name counts as valid and clears an existing comment.
        /// </summary>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, String inventoryName)
        {
            try
            {
                if (("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                 && stockItems != null && stockItems.Count > 0)
                {
                    if (!IsValidInventoryName(inventoryName))
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing inventory name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Same pattern for the Voucher_Type column, checked against salesChildVoucherTypes.
        /// Because a blank voucher type is invalid, an empty cell in this column gets a comment.
        /// </summary>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, String salesChildVoucherType)
        {
            try
            {
                if (("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                 && salesChildVoucherTypes != null && salesChildVoucherTypes.Count > 0)
                {
                    if (!IsValidSalesChildVoucherType(salesChildVoucherType))
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex,
                                currentColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing voucher child type name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Checks the edited cell against the SalesLedger list in ledgersMap when the column's
        /// row-2 header is Sales_Ledger_Name. Matching ignores case.
        /// </summary>
        private void HighlightMissingSalesLedgerName(int currentRowIndex, int currentColumnIndex, String salesLedgerName)
        {
            try
            {
                if (("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                 && ledgersMap.ContainsKey("SalesLedger"))
                {
                    List<Ledger> salesLedgers = ledgersMap["SalesLedger"];
                    bool isValidSalesLedger = false;
                    foreach (Ledger salesLedger in salesLedgers)
                    {
                        // Because the blank test sits inside the loop, a blank name is accepted
                        // only when the list has at least one entry. With an empty list, every
                        // value, blank included, gets a comment.
                        if (String.IsNullOrWhiteSpace(salesLedgerName) ||
                            (salesLedger != null && !String.IsNullOrWhiteSpace(salesLedger.Name) &&
                                salesLedgerName.ToUpper().Equals(salesLedger.Name.ToUpper())))
                        {
                            isValidSalesLedger = true;
                            break;
                        }
                    }
                    if (!isValidSalesLedger)
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[
                            currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing sales ledger name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Same rules as the sales ledger check, using the SalesPartyNameLedgers list and the
        /// Customer_Name header.
        /// </summary>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, String customerName)
        {
            try
            {
                if (("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                 && ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    List<Ledger> customerLedgers = ledgersMap["SalesPartyNameLedgers"];
                    bool isValidCustomer = false;
                    foreach (Ledger customerLedger in customerLedgers)
                    {
                        // Blank customer names are accepted on the first pass of the loop, so they
                        // are flagged only when the ledger list is empty.
                        if (String.IsNullOrWhiteSpace(customerName) ||
                                (customerLedger != null &&
                                    !String.IsNullOrWhiteSpace(customerLedger.Name) &&
                                    customerName.ToUpper().Equals(customerLedger.Name.ToUpper())))
                        {
                            isValidCustomer = true;
                            break;
                        }
                    }
                    if (!isValidCustomer)
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing supplier name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Checks the sales ledger cell of every non-blank data row at once. It finds the column by
        /// its header text and, as a side effect, updates the salesLedgerNameColumnIndex field.
        /// </summary>
        private void HighlightMissingSalesLedgerName()
        {
            try
            {
                int rowCount = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    // Rows and Columns are zero-based arrays, so UsedRange.Rows[1] is the used
                    // range's second row, and its column count bounds the header scan and the
                    // blank-row test.
                    int colCount = (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns).Count();
                    for (int j = 0; j < colCount; j++)
                    {
                        // Columns[j] is sheet column j + 1. If several headers match, the last one
                        // wins. If none matches, the field keeps its earlier value, and the check
                        // below relies on -1 meaning the column is absent.
                        if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                        {
                            salesLedgerNameColumnIndex = j + 1;
                        }
                    }

                    if ((salesLedgerNameColumnIndex != -1) && (ledgersMap.ContainsKey("SalesLedger")))
                    {
                        List<Ledger> salesLedgers = ledgersMap["SalesLedger"];
                        // Scans rows from actualDataStartRow up to RowCount minus 1, skipping rows
                        // that are blank across columns 1 to colCount.
                        for (int i = actualDataStartRow; i < rowCount; i++)
                        {
                            if (!salesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, colCount].IsBlank)
                            {
                                // sales ledger missing
                                string voucherInternalLedger = salesWithInventorySpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].Value;
                                bool isValidSalesLedger = false;
                                foreach (Ledger salesLedger in salesLedgers)
                                {
                                    // Same blank rule as the single-cell check: a blank ledger is
                                    // accepted only when the SalesLedger list has an entry.
                                    if (String.IsNullOrWhiteSpace(voucherInternalLedger) ||
                                        (salesLedger != null &&
                                            !String.IsNullOrWhiteSpace(salesLedger.Name) &&
                                                voucherInternalLedger.ToUpper().Equals(salesLedger.Name.ToUpper())))
                                    {
                                        isValidSalesLedger = true;
                                        break;
                                    }
                                }
                                // An unknown ledger gets a comment. A valid one has any earlier
                                // comment removed, and the cell is repainted in both cases.
                                if (!isValidSalesLedger)
                                {
                                    this.salesWithInventorySpreadSheet.ActiveSheet.Range[
                                            i, salesLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, salesLedgerNameColumnIndex);
                                }
                                else if (this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].Comment != null)
                                {
                                    this.salesWithInventorySpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].Comment.Remove();
                                    this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, salesLedgerNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing sales ledger name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
