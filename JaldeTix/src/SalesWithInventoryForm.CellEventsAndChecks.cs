/*
 * Runs live checks on the sales-with-inventory spreadsheet whenever a cell is edited, changed or
 * pasted into, and keeps the sheet growing and editable from the keyboard. The end-edit,
 * value-change and paste handlers share one path: show a progress bar, call
 * PopulateInventoryIndex, then run HandleRunTimeCalculations and the customer lookup for each
 * touched cell, then refresh totals with SetTotalRecords and SetFinalTotal. Row 2 headers and
 * stored column indices decide which check applies to a cell. Problems are shown as cell comments
 * and removed once a value matches. The flags doRunTimeChecks, copyPasteEventTriggered and
 * cellValueChangedEventTriggered stop the value-change handler from reacting to the sheet writes
 * made during a paste or a value-change pass.
 */
using BusinessEntity;
using BusinessLayer;
using DeviceManagerUtility;
using log4net;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    public partial class SalesWithInventoryForm : Form
    {
        #region Members

        #endregion

        #region Events And Events Handler

        /// <summary>
        /// Subscribes every handler below to the spreadsheet's grid, sheet, clipboard, scroll bar
        /// and grid model. Each call adds another subscription with +=, so calling it twice would
        /// make each handler run twice per event. Errors are logged and rethrown so the caller sees
        /// the failure.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                salesWithInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventHandler(this.ActiveGrid_CurrentCellBeginEdit);
                salesWithInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventHandler(this.ActiveGrid_CurrentCellEndEdit);
                salesWithInventorySpreadSheet.ActiveSheet.CellValueChanged += new RangeImpl.CellValueChangedEventHandler(this.ActiveSheet_CellValueChanged);
                salesWithInventorySpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(this.CopyPaste_Pasted);
                salesWithInventorySpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(this.ActiveGrid_PreviewKeyDown);
                salesWithInventorySpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                salesWithInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));

                throw;
            }
        }


        /// <summary>
        /// Gives a newly inserted column a row 1 value by walking left from the insert position to
        /// the nearest non-blank row 1 cell and copying it. For example, inserting at column 5 with
        /// columns 5 and 4 blank and column 3 holding "Item" writes "Item" into row 1 of column 5.
        /// The loop starts at InsertAt itself, so a non-blank cell there is copied onto itself and
        /// the loop stops. Only the first inserted column is filled, and nothing is written if
        /// every cell to the left is blank.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                // Columns are 1-based, so the loop stops after column 1.
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = salesWithInventorySpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling inserted columns event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Grows the sheet as the user scrolls toward the end so there are always rows to type
        /// into. When the next scroll line index comes within 20 rows of the grid's row count, 500
        /// rows are appended. For example, with RowCount 520 and a next line index of 500, the
        /// check 500 &gt;= 500 holds and rows are inserted at 520, giving 1020 rows.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The string conversions only yield the constants 500 and 20.
                var maxRowCount = Convert.ToInt32("500");
                var outfilteredFreezeRowCount = Convert.ToInt32("20");
                salesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out int index, out double extraOffset);

                if (salesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(index) >= salesWithInventorySpreadSheet.ActiveGrid.RowCount - outfilteredFreezeRowCount)
                {
                    // Rows are inserted into both the worksheet and the grid model so their row
                    // counts stay the same. The new rows then get the same data types and number
                    // formats as the rest of the sheet before it is repainted.
                    salesWithInventorySpreadSheet.ActiveSheet.InsertRow(salesWithInventorySpreadSheet.ActiveGrid.RowCount, maxRowCount);
                    salesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(salesWithInventorySpreadSheet.ActiveGrid.RowCount, maxRowCount);

                    SetDataTypeOnSheet();
                    SetNumberFormat();

                    salesWithInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling vsscroll bar value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Handles keyboard shortcuts. Ctrl+Shift+plus, from the keypad or the main keyboard,
        /// inserts one row at the current row. Ctrl+Shift+minus deletes the current row. Alt+D
        /// copies the value of the cell above into the current cell. KeyData is a single value, so
        /// at most one of the three branches matches a key press.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Add) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Oemplus))
                {
                    // The same row is inserted in the worksheet and in the grid model so that
                    // sheet rows and grid rows keep lining up.
                    salesWithInventorySpreadSheet.ActiveSheet.InsertRow(salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    salesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract) || e.KeyData == (Keys.Control | Keys.Shift | Keys.OemMinus))
                {
                    salesWithInventorySpreadSheet.ActiveSheet.DeleteRow(salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    salesWithInventorySpreadSheet.ActiveGrid.Model.RemoveRows(salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    int rowIndex = salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int colIndex = salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;

                    // Row 1 has no row above it, so Alt+D does nothing there.
                    if (rowIndex > 1)
                    {
                        string cellValue = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex - 1, colIndex].Value;
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, colIndex].Value = cellValue;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling preview key down event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Runs the checks when a cell value changes. The guards return early when checks are
        /// switched off, when a paste or another value-change pass is already running, when the row
        /// is above the data rows, or when the value did not actually change.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                // The code's own writes, such as filling GSTIN or unit cells, raise this event
                // again. These flags make those nested events return here instead of starting a
                // second pass.
                if (this.copyPasteEventTriggered || this.cellValueChangedEventTriggered)
                {
                    return;
                }

                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }

                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // Set before any sheet writes so the events they raise are ignored. The flag is
                // cleared at the end and in the catch block. If it were left set, every later
                // value change would be skipped.
                this.cellValueChangedEventTriggered = true;
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }
                IncrementProgressBarValue(1);

                // A null new value, such as a cleared cell, becomes an empty string, which the
                // validators treat as blank.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;

                // The inventory index is rebuilt before the calculations that may depend on it.
                // The totals are recomputed after the row is updated.
                PopulateInventoryIndex();
                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                this.cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // Resetting the flag and the progress bar here keeps a single failure from
                // blocking later checks or leaving the progress bar on screen.
                this.cellValueChangedEventTriggered = false;
                ResetProgressBar();
                var errorMessage = "Exception while handling cell value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Checks every cell of a pasted block. The flag is set only after doRunTimeChecks passes,
        /// and the finally block clears it on every path, including the early return for pastes
        /// above the data rows.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                this.copyPasteEventTriggered = true;

                // If the paste starts above the first data row, the whole paste is skipped,
                // including any pasted rows that fall inside the data area.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                // Only cell ranges are processed. Other kinds of target range skip the checks, but
                // the flag is still cleared in finally.
                if (e.TargetRange.IsCells)
                {
                    int top = e.TargetRange.Top;
                    int bottom = e.TargetRange.Bottom;
                    int left = e.TargetRange.Left;
                    int right = e.TargetRange.Right;

                    // The progress maximum is the number of pasted rows, and it advances once per
                    // row. For example, pasting rows 10 to 14 across columns 3 to 5 sets a maximum
                    // of 5 and checks 15 cells.
                    ShowProgressBar("Data Validation is in progress", (bottom - top) + 1, false);
                    PopulateInventoryIndex();
                    for (int i = top; i <= bottom; i++)
                    {
                        IncrementProgressBarValue(1);
                        for (int j = left; j <= right; j++)
                        {
                            // DisplayText is the cell's formatted text, not its raw value. Here
                            // the customer lookup runs before the calculations, the reverse of the
                            // order used by the other two handlers.
                            string cellValue = salesWithInventorySpreadSheet.ActiveSheet.Range[i, j].DisplayText;
                            PopulateGstInAndPlaceOfSupplyFromCustomerName(i, j, cellValue);
                            HandleRunTimeCalculations(i, j, cellValue);
                        }
                    }
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling paste event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
            finally
            {
                this.copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Runs the same checks when an in-place edit finishes. It reads the edited cell's
        /// DisplayText instead of taking a value from the event. Unlike the value-change handler,
        /// it sets no re-entry flag.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }

                // Edits in the status or status comments columns only change the progress message.
                // The same checks still run below.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 1, true);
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
                var errorMessage = "Exception while handling cell end edit event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        /// <summary>
        /// Fills the GSTIN and place-of-supply cells of a row from the customer entered in the
        /// customer name column. Other columns are ignored. A known customer with a non-null entry
        /// gets its PartyGSTIN and State written, with blanks written as empty strings. A blank or
        /// unknown customer clears both cells. Each write is followed by InvalidateCell so the grid
        /// repaints it.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (customerNameColumnIndex.Equals(colIndex))
                {
                    // The lookup uses the cell text exactly as entered, as a key of
                    // CustomerNameToGSTINMap.
                    if (!string.IsNullOrWhiteSpace(newValue) && CustomerNameToGSTINMap.ContainsKey(newValue) && CustomerNameToGSTINMap[newValue] != null)
                    {
                        var partyGstIn = string.Empty;
                        var placeOfSupply = string.Empty;

                        var ledger = CustomerNameToGSTINMap[newValue];
                        partyGstIn = ledger.PartyGSTIN;
                        placeOfSupply = ledger.State;

                        if (!string.IsNullOrWhiteSpace(partyGstIn))
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value = partyGstIn;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerGstInColumnIndex);
                        }
                        else
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value = string.Empty;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(placeOfSupply))
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = placeOfSupply;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = string.Empty;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value = string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerGstInColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gstIn and place of supply from customer name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Dispatches one cell's value to the checks that apply to it. It returns at once if the
        /// sheet's used range has no rows. The inventory name column triggers unit lookup. The
        /// quantity, rate and discount columns trigger the amount calculation. All the highlight
        /// checks are then called, and each one tests the row 2 header itself, so only the one
        /// whose header matches the column acts. Errors are logged and rethrown to the calling
        /// event handler.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (colIndex.Equals(this.inventoryNameColumnIndex))
                {
                    ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }

                if (colIndex.Equals(this.inventoryQtyColumnIndex) || colIndex.Equals(this.inventoryRateColumnIndex) || colIndex.Equals(this.discountColumnIndex))
                {
                    // The column is tested as quantity first, then rate. Any other column that
                    // reached this branch must be the discount column.
                    var inventoryPriceColumnName = colIndex.Equals(this.inventoryQtyColumnIndex) ? InventoryPriceColumnName.InventoryQty : colIndex.Equals(this.inventoryRateColumnIndex) ? InventoryPriceColumnName.InventoryRate : InventoryPriceColumnName.Discount;
                    PopulateInventoryAmountForQtyRate(rowIndex, colIndex, inventoryPriceColumnName, newValue);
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
                _logger.Error("Exception while handling run time calculations. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true when the name matches a stock item's Name, ignoring case through ToUpper. A
        /// blank name counts as valid so that empty cells are not flagged. With no stock items
        /// loaded, every non-blank name is invalid.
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
                    foreach (var item in stockItems)
                    {
                        if (item != null && !string.IsNullOrWhiteSpace(item.Name))
                        {
                            if (item.Name.ToUpper().Equals(inventoryName.ToUpper()))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Same case-insensitive match against the loaded voucher types. Unlike the inventory
        /// checks, a blank value returns false, so an empty voucher type cell is flagged whenever
        /// the voucher type list is non-empty.
        /// </summary>
        private bool IsValidSalesChildVoucherType(string voucherType)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }

                if (salesChildVoucherTypes != null)
                {
                    foreach (var item in salesChildVoucherTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(item))
                        {
                            if (item.ToUpper().Equals(voucherType.ToUpper()))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is voucher type is valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Accepts a unit if it matches the BaseUnits of any stock item, not just the item named on
        /// the same row. A blank unit counts as valid.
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
                    foreach (var item in stockItems)
                    {
                        if (item != null && !string.IsNullOrWhiteSpace(item.BaseUnits))
                        {
                            if (item.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Returns the BaseUnits of the first stock item whose name matches, ignoring case, or an
        /// empty string. stockItems is iterated without a null check. The only caller here reaches
        /// it with a non-blank name only after IsValidInventoryName has found a match, which
        /// requires stockItems to be non-null.
        /// </summary>
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }
                foreach (var item in stockItems)
                {
                    if (item != null && !string.IsNullOrWhiteSpace(item.Name))
                    {
                        if (item.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return item.BaseUnits;
                        }
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting inventory unit for inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// For an unknown inventory name, comments the name cell and leaves the unit empty. For a
        /// known or blank name, it looks up the unit. Either way the unit cell is overwritten, so
        /// replacing a valid name with an unknown one clears the old unit. A column index of -1
        /// skips the matching sheet writes. A stale comment on the name cell is not removed here;
        /// HighlightMissingInventoryName clears it when that column's row 2 header is
        /// Inventory_Name.
        /// </summary>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            try
            {
                var isValidInventory = this.IsValidInventoryName(inventoryName);
                string unitOfMeasurement = string.Empty;

                if (!isValidInventory && inventoryNameColumnIndex != -1)
                {
                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                }
                else
                {
                    unitOfMeasurement = GetInventoryUnitforInventoryName(inventoryName);
                }

                if (inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = unitOfMeasurement;
                    if (!isValidInventory)
                    {
                        // The unit cell gets its own comment when the name is unknown, and a stale
                        // comment is removed once the name is valid.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory unit does not exists in tally.";
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                    }

                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory unit for inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Applies only to a column whose row 2 header is Inventory_UOM, and only when stock items
        /// are loaded. With an empty stock list, the check is skipped and any existing comment
        /// stays. An unknown unit gets a comment; a valid or blank unit has any existing comment
        /// removed.
        /// </summary>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            try
            {
                if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && (stockItems != null && stockItems.Count > 0))
                {
                    if (!this.IsValidInventoryUnit(inventoryUnit))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Inventory unit does not exists in tally.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing inventory unit. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same pattern for the Inventory_Name header. This is what clears the name cell comment
        /// that ValidateInventoryNameAndPopulateInventoryUnit adds but never removes.
        /// </summary>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            try
            {
                if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && (stockItems != null && stockItems.Count > 0))
                {
                    if (!this.IsValidInventoryName(inventoryName))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same pattern for the Voucher_Type header against salesChildVoucherTypes. Because a blank
        /// voucher type is invalid, clearing such a cell adds a comment instead of removing one.
        /// </summary>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, string salesChildVoucherType)
        {
            try
            {
                if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && (salesChildVoucherTypes != null && salesChildVoucherTypes.Count > 0))
                {
                    if (!this.IsValidSalesChildVoucherType(salesChildVoucherType))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing voucher child type name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks the Sales_Ledger_Name column against the ledgers stored under "SalesLedger",
        /// ignoring case. A blank name is treated as found on the first loop pass, so it is not
        /// flagged. If that ledger list is empty, the loop never runs and even a blank name gets
        /// the comment. A found name has any existing comment removed.
        /// </summary>
        private void HighlightMissingSalesLedgerName(int currentRowIndex, int currentColumnIndex, string salesLedgerName)
        {
            try
            {
                if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("SalesLedger"))
                {
                    var singleColumnRow = ledgersMap["SalesLedger"];
                    bool isLedegerFound = false;
                    foreach (var ledger in singleColumnRow)
                    {
                        if (string.IsNullOrWhiteSpace(salesLedgerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && salesLedgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                        {
                            isLedegerFound = true;
                            break;
                        }
                    }
                    if (!isLedegerFound)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same check for the Customer_Name column against the "SalesPartyNameLedgers" list. The
        /// same blank-name and empty-list behaviour applies.
        /// </summary>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, string customerName)
        {
            try
            {
                if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    var singleColumnRow = ledgersMap["SalesPartyNameLedgers"];
                    bool isLedegerFound = false;
                    foreach (var ledger in singleColumnRow)
                    {
                        if (string.IsNullOrWhiteSpace(customerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerName.ToUpper().Equals(ledger.Name.ToUpper())))
                        {
                            isLedegerFound = true;
                            break;
                        }
                    }
                    if (!isLedegerFound)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion
    }
}
