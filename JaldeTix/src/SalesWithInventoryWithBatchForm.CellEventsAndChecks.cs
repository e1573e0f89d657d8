/*
 * Builds the column layout for a sales-with-batch upload table and connects the spreadsheet grid's
 * events to per-row checks and calculations. Cell edits, end-of-edit events and pastes each pass
 * the affected cells to HandleRunTimeCalculations and
 * PopulateGstInAndPlaceOfSupplyFromCustomerName, then recompute totals through SetTotalRecords and
 * SetFinalTotal. The doRunTimeChecks, copyPasteEventTriggered and cellValueChangedEventTriggered
 * flags are shared between the handlers, so a paste is checked once as a block and cells written
 * during a check do not re-enter the change handler. Column positions live in index fields where
 * -1 means not located; SetNumberFormat fills several of them from the header row. The inventory
 * checks match names and units against stockItems ignoring case, and scrolling near the bottom
 * grows the sheet and the grid together by 500 rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;

using DataTable = System.Data.DataTable;

namespace JaldeTix
{
    using BusinessEntity;
    using BusinessEntity.QuickBooks;

    using log4net;

    using Syncfusion.XlsIO;
    using Syncfusion.XlsIO.Implementation;

    using global::Utility;

    using Control = System.Windows.Forms.Control;

    public partial class SalesWithInventoryWithBatchForm : Form
    {
        #region private methods

        /// <summary>
        /// Builds the column layout for the upload table. Fixed columns come first, then one column
        /// per distinct tax or expense ledger name, then "Total" last. Keeping "Total" at the end
        /// matters because SetNumberFormat formats every column from Inventory_Amount through
        /// Total, so the tax columns in between get the amount format too.
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                // The table gets columns only and no rows, and every column is typed as string,
                // amounts included.
                DataTable purchaseDataTable = new DataTable();

                // The fixed columns from VoucherType through Income come first, in this order, in
                // every table built here; the tax and expense columns follow Income.
                purchaseDataTable.Columns.Add(new DataColumn("VoucherType", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Invoice_Date", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Invoice_Number", typeof(string)));
                
                purchaseDataTable.Columns.Add(new DataColumn("Customer_Name", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Customer_GSTIN", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Place_of_Supply", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Buyer_Name", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Buyer_Address1", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Buyer_Address2", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Narration", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Sales_Ledger_Name", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Inventory_Name", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("HSN_Code", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Inventory_Qty", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Inventory_Rate", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Inventory_UOM", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Mfg_Date", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Expiry_Date", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Batch_Number", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Godown_Name", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Discount", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Inventory_Amount", typeof(string)));

                // Misc Expense and Income sit between Inventory_Amount and Total, so
                // SetNumberFormat's range formatting covers them as well.
                purchaseDataTable.Columns.Add(new DataColumn("Misc Expense", typeof(string)));

                purchaseDataTable.Columns.Add(new DataColumn("Income", typeof(string)));

                // Tax and expense ledger names are collected across all entities, and a name
                // already added is skipped. Two entities that both carry a tax with the same name
                // therefore share one column. The columns appear in the order they are first met.
                foreach (var salesWithInventoryWithBatchEntity in SalesWithInventoryWithBatchEntities)
                {
                    // A null TaxEntities list is treated as empty, so an entity without taxes adds
                    // no columns. Example: entity one has TaxA and TaxB and entity two has TaxA
                    // and TaxC; the added columns are TaxA, TaxB, TaxC in that order.
                    foreach (var taxEntity in salesWithInventoryWithBatchEntity.TaxEntities ?? Enumerable.Empty<BusinessEntity.QuickBooks.TaxEntity>())
                    {
                        if (!purchaseDataTable.Columns.Contains(taxEntity.TaxName))
                        {
                            purchaseDataTable.Columns.Add(new DataColumn(taxEntity.TaxName, typeof(string)));
                        }
                    }
                    // The Contains check covers every column already present, fixed ones included,
                    // so an expense ledger sharing a name with a tax or a fixed column adds
                    // nothing and shares that column.
                    foreach (var expenseEntity in salesWithInventoryWithBatchEntity.ExpenseEntities)
                    {
                        if (!purchaseDataTable.Columns.Contains(expenseEntity.ExpenseLedgerName))
                        {
                            purchaseDataTable.Columns.Add(new DataColumn(expenseEntity.ExpenseLedgerName, typeof(string)));
                        }
                    }
                }

                purchaseDataTable.Columns.Add(new DataColumn("Total", typeof(string)));

                return purchaseDataTable;
            }
            catch (Exception ex)
            {
                // Logs and rethrows, so the caller decides how to report the failure and the
                // partly built table is dropped.
                _logger.Error($"Exception while generating data table. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Finds the Inventory_Amount, Total, Inventory_Qty, Inventory_Rate and Discount columns by
        /// their header text and applies the 0.00 number format to their data rows. The positions
        /// it finds are stored in the index fields that HandleRunTimeCalculations later compares
        /// edited columns against.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                // The formatting loops below run from actualDataStartRow up to, but not including,
                // this grid row count.
                int lastRow = this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                // The header scan is bounded by the used range's column count, so a header outside
                // the used range is not found.
                int repeatCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (var i = 0; i < repeatCount; i++)
                {
                    // Rows and Columns are zero-based arrays while Range and the stored indexes
                    // are one-based, so position i is saved as i + 1; a header at Columns[21] is
                    // stored as column 22. If a header appears twice, the later column wins
                    // because each match overwrites the field.
                    if ("Inventory_Amount".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = (i + 1);
                    }

                    if ("Total".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.totalColumnIndex = (i + 1);
                    }

                    if ("Inventory_Qty".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.inventoryQtyColumnIndex = (i + 1);
                    }

                    if ("Inventory_Rate".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.inventoryRateColumnIndex = (i + 1);
                    }

                    if ("Discount".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.discountColumnIndex = (i + 1);
                    }
                }

                // An index of -1 marks a column that was not located, and its formatting is
                // skipped.
                if (this.inventoryRateColumnIndex != -1)
                {
                    for (int row = this.actualDataStartRow; row < lastRow; row++)
                    {
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.inventoryRateColumnIndex].NumberFormat = "0.00";
                    }
                }

                if (this.discountColumnIndex != -1)
                {
                    for (int row = this.actualDataStartRow; row < lastRow; row++)
                    {
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.discountColumnIndex].NumberFormat = "0.00";
                    }
                }

                // Every column from Inventory_Amount through Total gets the format, tax and
                // expense columns included; if Total lies left of Inventory_Amount, the inner loop
                // does nothing.
                if (this.inventoryAmountColumnIndex != -1 && this.totalColumnIndex != -1)
                {
                    for (int row = this.actualDataStartRow; row < lastRow; row++)
                    {
                        for (int col = this.inventoryAmountColumnIndex; col <= this.totalColumnIndex; col++)
                        {
                            this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, col].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting number format. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Subscribes the edit, value-change, paste, key, scroll and column-insert handlers. Each
        /// subscription uses +=, so calling this more than once makes each handler run once per
        /// subscription.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                //Attach the cell before editing event 
                this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;

                //Attach the cell end edit event 
                this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;

                //Attach the sheet cell value changed event
                this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;

                //Attach the paste event 
                this.salesWithInventoryWithBatchSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;

                //Attach the preview key down event
                this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;

                //attach the vscrollbar value changed event 
                this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;

                //Attach the columns inserted event 
                this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting read only columns in sheet. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Gives a newly inserted column a row 1 label by copying the nearest non-blank row 1 value
        /// found scanning left. Example: inserting at column 5 when only column 3 holds a row 1
        /// value copies that value into column 5; if nothing non-blank is found, the cell stays
        /// blank.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // The scan starts at InsertAt itself and stops after column 1, so a non-blank
                // value already at the insert position is copied onto itself and ends the loop.
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value =
                            this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Event handlers log and show the error instead of rethrowing, so a failed check
                // does not leave the grid's event dispatch with an exception.
                var errorMsg = $"Exception while handling inserted columns event. Excpetion: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        /// <summary>
        /// Grows the sheet lazily: once the line after the first visible row is within 20 rows of
        /// the grid's row count, 500 rows are appended at the end. Example: with RowCount 1000, a
        /// next line index of 980 or more grows the grid to 1500 rows.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int rowsToAdd = Convert.ToInt32("500");
                int rowsVisibleLimit = Convert.ToInt32("20");
                int firstRow; double prerenderedFirstRow;
                this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out firstRow, out prerenderedFirstRow);
                if (this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(firstRow) >= this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount - rowsVisibleLimit)
                {
                    // The worksheet and the grid model each receive the same 500 rows at the same
                    // position, which keeps their row counts in step.
                    this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.InsertRow(this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount, rowsToAdd);
                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.Model.InsertRows(this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount, rowsToAdd);
                    // Data types and the 0.00 formats are reapplied; SetNumberFormat rereads
                    // RowCount, so its loops now reach the appended rows.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    this.salesWithInventoryWithBatchSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                var errorMsg = $"Exception while handling vsscroll bar value changed event. Excpetion: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        /// <summary>
        /// Keyboard shortcuts: Ctrl+Shift with plus or minus inserts or deletes one row at the
        /// current cell, and Alt+D copies the value of the cell directly above into the current
        /// cell.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                //Insert Row using Ctrl + plus key 
                if (e.KeyData == (Keys.Shift | Keys.Space | Keys.Control | Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.F17 | Keys.Shift | Keys.Control) ||
                    e.KeyData == (Keys.Shift | Keys.Control | Keys.Add))
                {
                    // The row is inserted into the worksheet and into the grid model at the same
                    // index so both keep the same rows.
                    this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.InsertRow(this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.Model.InsertRows(this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                //Remove row using Ctrl + minus key
                if (e.KeyData == (Keys.Shift | Keys.Space | Keys.Control | Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.F17 | Keys.Shift | Keys.Control) ||
                    e.KeyData == (Keys.Shift | Keys.Control | Keys.Subtract))
                {
                    // Deletion mirrors insertion: the worksheet row and the grid model row at the
                    // current index are removed together.
                    this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.DeleteRow(this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.Model.RemoveRows(this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Alt + D key
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int rowIndex = this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // The rowIndex > 1 check keeps rowIndex - 1 at row 1 or later, so the first
                    // row has nothing to copy from; the raw Value is copied, not its display text.
                    if (rowIndex > 1)
                    {
                        string previousCellValue = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = previousCellValue;
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMsg = $"Exception while handling preview key down event. Excpetion: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        /// <summary>
        /// Runs the row checks for one changed cell. The guards below each return before the
        /// re-entrancy flag is set, so a skipped event leaves the shared state untouched.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // With doRunTimeChecks false, changes are accepted without any checks or total
                // updates.
                if (!this.doRunTimeChecks)
                {
                    return;
                }

                // While CopyPaste_Pasted runs it checks the whole pasted block itself, so the
                // per-cell changes raised by the paste are ignored here;
                // cellValueChangedEventTriggered stops cells written by the checks below from
                // re-entering this handler.
                if (this.copyPasteEventTriggered || this.cellValueChangedEventTriggered)
                {
                    return;
                }

                // Rows above actualDataStartRow are not data rows and are left unchecked.
                if (e.Range.Row < this.actualDataStartRow)
                {
                    return;
                }

                // object.Equals treats two nulls as equal and otherwise uses the value's own
                // Equals, so rewriting a cell with the same value does no work.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // Set before any cell is written so that the nested CellValueChanged events return
                // early. It is cleared at the end of the try block, or in the catch block.
                this.cellValueChangedEventTriggered = true;

                // Edits to the status or status comments columns only change the progress text;
                // the same checks run either way.
                if (this.statusColumnIndex.Equals(e.Range.Column) || this.statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    // The progress bar is sized for one step, which the next call fills.
                    this.ShowProgressBar($"{"Refreshing Status Column"} for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    this.ShowProgressBar($"{"Data Validation is in progress"} for row # {e.Range.Row}.", 1, true);
                }

                this.IncrementProgressBarValue(1);

                // A cleared cell can give a null NewValue, which is passed on as an empty string
                // so the checks treat it as a blank entry.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : String.Empty;

                this.PopulateInventoryIndex();

                // Here the calculations run before the customer lookup, whereas CopyPaste_Pasted
                // calls the two in the opposite order for each cell.
                this.HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);

                this.PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValue);

                // Both totals are recomputed on every accepted change, whatever column was edited.
                this.SetTotalRecords();

                this.SetFinalTotal();

                this.ResetProgressBar();
                this.cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // The flag is cleared here too; if it stayed set, every later CellValueChanged
                // event would return early and no further edit would be checked.
                this.cellValueChangedEventTriggered = false;
                this.ResetProgressBar();
                var errorMsg = $"Exception while handling cell value changed event. Excpetion: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        /// <summary>
        /// Checks a pasted block once as a whole. Setting copyPasteEventTriggered makes
        /// ActiveSheet_CellValueChanged ignore the per-cell changes the paste raises, and the
        /// finally block clears it on every exit, the early returns included.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!this.doRunTimeChecks)
                {
                    return;
                }

                this.copyPasteEventTriggered = true;

                // A paste whose top row lies above actualDataStartRow is skipped entirely,
                // including the part that lands in data rows.
                if (e.TargetRange.Top < this.actualDataStartRow)
                {
                    return;
                }

                // Only a range of kind Cells is checked; whole-row, whole-column or table ranges
                // reach only the flag reset.
                if (e.TargetRange.IsCells)
                {
                    int top = e.TargetRange.Top;
                    int bottom = e.TargetRange.Bottom;
                    int left = e.TargetRange.Left;
                    int right = e.TargetRange.Right;
                    // The progress bar counts rows, not cells. Example: a paste over rows 5 to 9
                    // and columns 3 to 6 gives 5 steps and 20 cell checks.
                    this.ShowProgressBar("Data Validation is in progress", bottom - top + 1, false);

                    PopulateInventoryIndex();

                    for (; top <= bottom; top++)
                    {
                        IncrementProgressBarValue(1);

                        for (int idx = left; idx <= right; idx++)
                        {
                            // Each cell's DisplayText is read back from the sheet, so the checks
                            // see the formatted text after the paste.
                            String newVal = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[top, idx].DisplayText;

                            this.PopulateGstInAndPlaceOfSupplyFromCustomerName(top, idx, newVal);

                            this.HandleRunTimeCalculations(top, idx, newVal);
                        }
                    }

                    // Totals are recomputed once for the whole block rather than once per cell.
                    this.SetTotalRecords();

                    this.SetFinalTotal();

                    this.ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                var errorMsg = $"Exception while handling paste event. Excpetion: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
            finally
            {
                this.copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Runs the same row checks when editing of a cell ends. Unlike
        /// ActiveSheet_CellValueChanged it has no paste or re-entrancy guard and no unchanged-value
        /// check, so an edit that also raises CellValueChanged is checked by both handlers.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!this.doRunTimeChecks)
                {
                    return;
                }

                if (e.RowcolumnIndex.RowIndex < this.actualDataStartRow)
                {
                    return;
                }

                if (this.statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || this.statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    this.ShowProgressBar($"{"Refreshing Status Column"} for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    this.ShowProgressBar($"{"Data Validation is in progress"} for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }

                this.IncrementProgressBarValue(1);

                // The value is reread from the sheet as display text rather than taken from the
                // event arguments.
                String newVal = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;

                this.PopulateInventoryIndex();

                this.HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newVal);

                this.PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newVal);

                this.SetTotalRecords();

                SetFinalTotal();

                this.ResetProgressBar();
            }
            catch (Exception ex)
            {
                var errorMsg = $"Exception while handling cell end edit event. Excpetion: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}";
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        /// <summary>
        /// Fills the row's GSTIN and place of supply cells from CustomerNameToGSTINMap when the
        /// customer name column changes; edits in any other column return without effect.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (this.customerNameColumnIndex.Equals(colIndex))
                {
                    // The lookup uses the map's own key comparison on the text as entered; a blank
                    // name, an unknown name or a null entry goes to the else branch, which blanks
                    // both cells.
                    if (!string.IsNullOrWhiteSpace(newValue) && this.CustomerNameToGSTINMap.ContainsKey(newValue) && this.CustomerNameToGSTINMap[newValue] != null)
                    {
                        string gstin = string.Empty;
                        string state = string.Empty;

                        var ledger = this.CustomerNameToGSTINMap[newValue];
                        gstin = ledger.PartyGSTIN;
                        state = ledger.State;

                        // Blank fields are written as empty strings rather than skipped, so
                        // switching to a customer without a GSTIN or state clears the values left
                        // by the previous customer. Example: a ledger with a GSTIN but a blank
                        // State fills the GSTIN cell and empties place of supply.
                        if (!string.IsNullOrWhiteSpace(gstin))
                        {
                            this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value = gstin;
                            this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerGstInColumnIndex);
                        }
                        else
                        {
                            this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value = string.Empty;
                            this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(state))
                        {
                            this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = state;
                            this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = string.Empty;
                            this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value = string.Empty;
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerGstInColumnIndex);

                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = string.Empty;
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown so the calling event handler reports the error and, for a value change,
                // clears its re-entrancy flag.
                _logger.Error($"Exception while populating gstIn and place of supply from customer name. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Dispatches one cell's checks by column: inventory name edits validate the item and fill
        /// its unit, and quantity, rate or discount edits recompute the amount. The highlight and
        /// summary steps run for every column, each deciding for itself whether the column concerns
        /// it.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                // An empty used range means there is nothing to check.
                if (this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var columnCount = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                if (colIndex.Equals(this.inventoryNameColumnIndex))
                {
                    this.ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }

                if (colIndex.Equals(this.inventoryQtyColumnIndex) || colIndex.Equals(this.inventoryRateColumnIndex) ||
                    colIndex.Equals(this.discountColumnIndex))
                {
                    // The enum tells the amount calculation which input changed: quantity first,
                    // then rate, otherwise discount.
                    this.PopulateInventoryAmountForQtyRate(
                        rowIndex,
                        colIndex,
                        colIndex.Equals(this.inventoryQtyColumnIndex)
                            ? InventoryPriceColumnName.InventoryQty
                            : colIndex.Equals(this.inventoryRateColumnIndex)
                                ? InventoryPriceColumnName.InventoryRate
                                : InventoryPriceColumnName.Discount,
                        newValue);
                }

                this.HighlightMissingCustomerName(rowIndex, colIndex, newValue);

                this.HighlightMissingSalesLedgerName(rowIndex, colIndex, newValue);

                this.HighlightMissingInventoryName(rowIndex, colIndex, newValue);

                this.HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);

                this.HighlightMissingVoucherChildType(rowIndex, colIndex, newValue);

                this.PopulateRunningSummary(rowIndex, colIndex, newValue);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling run time calculations. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// A blank name counts as valid so empty cells are not flagged. Otherwise the name must
        /// equal some stock item's Name after ToUpper on both; example: soap matches an item named
        /// SOAP. With stockItems null, every non-blank name is invalid.
        /// </summary>
        private bool IsValidInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return true;
                }

                if (this.stockItems != null)
                {
                    foreach (StockItem item in this.stockItems)
                    {
                        if (item != null && !string.IsNullOrWhiteSpace(item.Name) && item.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is inventory valid or not. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Unlike the inventory checks, a blank voucher type is invalid. A non-blank type is valid
        /// when it matches an entry of salesChildVoucherTypes ignoring case, and with the list null
        /// nothing is valid.
        /// </summary>
        private bool IsValidSalesChildVoucherType(string voucherType)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }

                if (this.salesChildVoucherTypes != null)
                {
                    foreach (string item in this.salesChildVoucherTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(item) && item.ToUpper().Equals(voucherType.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is voucher type is valid or not. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// The unit is checked against the BaseUnits of every stock item, not only the item named
        /// on the row, so any unit used by some item passes. A blank unit counts as valid.
        /// </summary>
        private bool IsValidInventoryUnit(string inventoryUnit)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryUnit))
                {
                    return true;
                }

                if (this.stockItems != null)
                {
                    foreach (StockItem item in this.stockItems)
                    {
                        if (item != null && !string.IsNullOrWhiteSpace(item.BaseUnits) && item.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is inventory valid or not. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Returns the BaseUnits of the first stock item whose Name matches ignoring case, or an
        /// empty string for a blank or unmatched name.
        /// </summary>
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }

                foreach (StockItem item in this.stockItems)
                {
                    if (item != null && !string.IsNullOrWhiteSpace(item.Name) && item.Name.ToUpper().Equals(inventoryName.ToUpper()))
                    {
                        return item.BaseUnits;
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting inventory unit for inventory name. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Checks an edited inventory name and writes its unit into the unit of measurement cell.
        /// An invalid name gets a comment on the name cell and leaves inventoryUnit empty; a valid
        /// or blank name looks up its unit, which is empty for a blank name.
        /// </summary>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            try
            {
                bool isValidInventoryName = this.IsValidInventoryName(inventoryName);
                string inventoryUnit = string.Empty;

                if (!isValidInventoryName && this.inventoryNameColumnIndex != -1)
                {
                    ITextBox commentTextBox =
                        (ITextBox)this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryNameColumnIndex].AddComment();
                    commentTextBox.Text = "Inventory does not exists in tally.";
                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.inventoryNameColumnIndex);
                }
                else
                {
                    inventoryUnit = this.GetInventoryUnitforInventoryName(inventoryName);
                }

                // The unit cell is overwritten in every case, so a name change replaces the unit
                // left by the previous item, and an invalid name clears it.
                if (this.inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnit;
                    // Only the unit cell's comment is removed here; removing the name cell's
                    // comment is left to HighlightMissingInventoryName, which
                    // HandleRunTimeCalculations calls for the same cell afterwards.
                    if (!isValidInventoryName)
                    {
                        ITextBox commentTextBox = (ITextBox)this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryUnitOfMeasurementColumnIndex]
                            .AddComment();
                        commentTextBox.Text = "Inventory unit does not exists in tally.";
                    }
                    else if (this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryUnitOfMeasurementColumnIndex].Comment != null)
                    {
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                    }

                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.inventoryUnitOfMeasurementColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating inventory unit for inventory name. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Adds or removes the unit comment on a cell whose row 2 header is Inventory_UOM. The
        /// column is found by header text rather than by inventoryUnitOfMeasurementColumnIndex, and
        /// nothing happens while stockItems is null or empty.
        /// </summary>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            try
            {
                if ("Inventory_UOM".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) &&
                    this.stockItems != null && this.stockItems.Count > 0)
                {
                    // A valid unit only removes an existing comment; cells without one are left as
                    // they are and not repainted.
                    if (!this.IsValidInventoryUnit(inventoryUnit))
                    {
                        ITextBox commentTextBox = (ITextBox)this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        commentTextBox.Text = "Inventory unit does not exists in tally.";
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing inventory unit. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Same pattern as HighlightMissingInventoryUnit for the Inventory_Name header: an unknown
        /// name gets a comment, and a valid or blank name removes any comment, including one added
        /// by ValidateInventoryNameAndPopulateInventoryUnit.
        /// </summary>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            try
            {
                if ("Inventory_Name".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) &&
                    this.stockItems != null && this.stockItems.Count > 0)
                {
                    if (!this.IsValidInventoryName(inventoryName))
                    {
                        ITextBox commentTextBox = (ITextBox)this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        commentTextBox.Text = "Inventory does not exists in tally.";
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing inventory name. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }
        #endregion
    }
}
