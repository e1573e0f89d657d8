/*
 * Prepares a Syncfusion spreadsheet of debit-note rows with inventory lines and reacts to the
 * user's edits on it. When a workbook loads, the handler selects the first worksheet, finds
 * columns by their header text, attaches decimal and date validation rules and "0.00" formats, and
 * subscribes the grid and sheet event handlers. The column index fields are shared by all these
 * methods, with -1 meaning "not found". A cell edit passes through guard flags, then supplier
 * GSTIN lookup and inventory calculations, and then the totals are refreshed. Scrolling near the
 * last row appends rows and reapplies the rules, and upload results are written back into the
 * status columns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using log4net;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.XlsIO;
using Utility;

namespace JaldeTix
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Finds the amount, total, quantity, rate and discount columns by their header text, then
        /// gives every data row in them a decimal validation rule. A header scan only overwrites a
        /// field when it finds a match, so the -1 checks mean "not found" only if the field held -1
        /// before this call. Each helper in this file logs and rethrows, leaving the
        /// loaded-workbook or scroll handler to report the failure.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                // Read before the empty-sheet check. The validation loops below run up to and
                // including this row number.
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // Header text is read through zero-based Columns positions. Adding one gives the
                // one-based column number that Range[row, col] expects.
                var totalCols = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int currentCol = 0; currentCol < totalCols; currentCol++)
                {
                    if ("Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                    {
                        totalColumnIndex = currentCol + 1;
                    }

                    if ("Inventory_Amount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                    {
                        inventoryAmountColumnIndex = currentCol + 1;
                    }

                    if ("Inventory_Qty".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                    {
                        inventoryQtyColumnIndex = currentCol + 1;
                    }

                    if ("Inventory_Rate".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                    {
                        inventoryRateColumnIndex = currentCol + 1;
                    }

                    if ("Discount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                    {
                        discountColumnIndex = currentCol + 1;
                    }
                }

                // Each missing header shows its own message and stops the setup, so only the first
                // missing column in this order gets reported.
                if (inventoryAmountColumnIndex.Equals(-1))
                {
                    ShowErrorMessage("Inventory_Amount column does not exists.", true);
                    return;
                }

                if (totalColumnIndex.Equals(-1))
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }

                if (inventoryQtyColumnIndex.Equals(-1))
                {
                    ShowErrorMessage("Inventory_Qty column does not exists.", true);
                    return;
                }

                if (inventoryRateColumnIndex.Equals(-1))
                {
                    ShowErrorMessage("Inventory_Rate column does not exists.", true);
                    return;
                }

                if (discountColumnIndex.Equals(-1))
                {
                    ShowErrorMessage("Discount column does not exists", true);
                    return;
                }

                // Covers every column from Inventory_Amount through Total, inclusive. For example,
                // Inventory_Amount at column 8 and Total at column 12 give columns 8 to 12 the
                // rule. If Total lies to the left of Inventory_Amount, this loop does nothing.
                for (int currentCol = inventoryAmountColumnIndex; currentCol <= totalColumnIndex; currentCol++)
                {
                    for (int currentRow = actualDataStartRow; currentRow < (rowCount + 1); currentRow++)
                    {
                        var dataValidation = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, currentCol].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // A lower bound of decimal.MinValue accepts any decimal, so the rule only
                        // rejects text that is not a number.
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                if (!inventoryQtyColumnIndex.Equals(-1))
                {
                    for (int currentRow = actualDataStartRow; currentRow < (rowCount + 1); currentRow++)
                    {
                        var dataValidation = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryQtyColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                if (!inventoryRateColumnIndex.Equals(-1))
                {
                    for (int currentRow = actualDataStartRow; currentRow < (rowCount + 1); currentRow++)
                    {
                        var dataValidation = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryRateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                if (!discountColumnIndex.Equals(-1))
                {
                    for (int currentRow = actualDataStartRow; currentRow < (rowCount + 1); currentRow++)
                    {
                        var dataValidation = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, discountColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Unlike the other columns, Discount has zero as its lower bound, so
                        // negative discounts are also rejected.
                        dataValidation.FirstFormula = decimal.Zero.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting ledger columns data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Writes each result row's Status and StatusComments into the sheet and counts failures
        /// and successes. The i-th DataRow lands on sheet row actualDataStartRow + i, so the result
        /// table must be in the same order as the sheet's data rows.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowIndex = actualDataStartRow;
                successCount = 0;
                failedCount = 0;

                foreach (DataRow rw in ResultDataTable.Rows)
                {
                    // Only the exact, case-sensitive text "Failed" counts as a failure. Any other
                    // value, including an empty one from a DBNull, is drawn green and counted as a
                    // success. For example, the statuses Success, Failed and empty give
                    // successCount 2 and failedCount 1.
                    string currentStatus = rw["Status"].ToString();
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = currentStatus;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = rw["StatusComments"].ToString();

                    // Decorate Status Cell.
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = currentStatus.Equals("Failed") ? Color.Red : Color.Green;
                    // White text on a solid red or green fill keeps the status readable whichever
                    // colour was picked.
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = Syncfusion.XlsIO.ExcelKnownColors.White;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;

                    // The values and styles were changed through the worksheet, so both cells are
                    // invalidated to make the grid repaint them.
                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);

                    rowIndex++;
                    if (currentStatus.Equals("Failed"))
                    {
                        failedCount++;
                    }
                    else
                    {
                        successCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating the upload status details. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Finds the Original_Invoice_Date and DN_Date columns by header and puts a date validation
        /// rule on both for every data row. Like the ledger setup, it stops with a message at the
        /// first missing header.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // With no grid rows there are no cells to validate, so nothing further is done.
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var totalCols = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int currentCol = 0; currentCol < totalCols; currentCol++)
                    {
                        if ("Original_Invoice_Date".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                        {
                            invoiceDateColumnIndex = currentCol + 1;
                        }

                        if ("DN_Date".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                        {
                            dnDateColumnIndex = currentCol + 1;
                        }
                    }

                    if (invoiceDateColumnIndex.Equals(-1))
                    {
                        ShowErrorMessage("Original_Invoice_Date column does not exists.", true);
                        return;
                    }

                    if (dnDateColumnIndex.Equals(-1))
                    {
                        ShowErrorMessage("DN_Date column does not exists.", true);
                        return;
                    }

                    // Both date columns get the same rule within one row loop, so they always
                    // cover the same range of rows.
                    for (int currentRow = actualDataStartRow; currentRow < (rowCount + 1); currentRow++)
                    {
                        var dataValidation = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, invoiceDateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Date;
                        dataValidation.ErrorBoxText = "Only Date values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Using serial 1 (the first spreadsheet date) as the lower bound accepts
                        // any date the sheet can hold, so the rule only rejects values that are not
                        // dates.
                        dataValidation.FirstFormula = "1";
                        dataValidation.ShowPromptBox = true;

                        var dataValidation2 = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, dnDateColumnIndex].DataValidation;
                        dataValidation2.AllowType = ExcelDataType.Date;
                        dataValidation2.ErrorBoxText = "Only Date values are allowed.";
                        dataValidation2.ErrorBoxTitle = "Error";
                        dataValidation2.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation2.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation2.FirstFormula = "1";
                        dataValidation2.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting invoice date column data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Applies date validation first and then ledger validation. Each of these stops only
        /// itself when a header is missing, so a missing date column still leaves the amount
        /// columns validated. The scroll handler calls this again after appending rows.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting data type on sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs after the spreadsheet control finishes loading a workbook. The order matters:
        /// SetDataTypeOnSheet fills the column index fields that the cell handlers rely on, and
        /// SetNumberFormat rescans the headers on its own. Failures from the helpers are logged and
        /// shown here instead of being rethrown, since nothing above this event handler would catch
        /// them.
        /// </summary>
        private void debitNotesWithInventorySpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (debitNotesWithInventorySpreadSheet.Workbook != null && debitNotesWithInventorySpreadSheet.Workbook.Worksheets != null && debitNotesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // The first worksheet becomes the active sheet, because every later step works
                    // through ActiveSheet and ActiveGrid.
                    debitNotesWithInventorySpreadSheet.ActiveSheet = debitNotesWithInventorySpreadSheet.Workbook.Worksheets[0];
                }

                // Setup runs only when the load produced at least one grid; otherwise no
                // validation, formats or cell handlers are attached.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Excetpion while handling workbook loaded event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Gives the rate, discount and the Inventory_Amount-to-Total range a two-decimal display
        /// format. Because it scans the headers again itself, it still formats whatever columns
        /// exist even when validation setup stopped on a missing header. Its row loop runs from
        /// actualDataStartRow up to but not including rowCount.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // Counts the columns of the whole used range, while the validation methods count
                // the cells of its header row.
                var totalCols = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int currentCol = 0; currentCol < totalCols; currentCol++)
                {
                    if ("Inventory_Amount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                    {
                        inventoryAmountColumnIndex = currentCol + 1;
                    }

                    if ("Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                    {
                        totalColumnIndex = currentCol + 1;
                    }

                    if ("Inventory_Qty".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                    {
                        inventoryQtyColumnIndex = currentCol + 1;
                    }

                    if ("Inventory_Rate".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                    {
                        inventoryRateColumnIndex = currentCol + 1;
                    }

                    if ("Discount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCol].DisplayText))
                    {
                        discountColumnIndex = currentCol + 1;
                    }
                }

                // Each column is formatted only if its header was found. The amount-to-total block
                // below needs both ends of the range.
                if (!inventoryRateColumnIndex.Equals(-1))
                {
                    for (int currentRow = actualDataStartRow; currentRow < rowCount; currentRow++)
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryRateColumnIndex].NumberFormat = "0.00";
                    }
                }

                if (!discountColumnIndex.Equals(-1))
                {
                    for (int currentRow = actualDataStartRow; currentRow < rowCount; currentRow++)
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, discountColumnIndex].NumberFormat = "0.00";
                    }
                }

                if (!inventoryAmountColumnIndex.Equals(-1) && !totalColumnIndex.Equals(-1))
                {
                    for (int currentRow = actualDataStartRow; currentRow < rowCount; currentRow++)
                    {
                        for (int currentCol = inventoryAmountColumnIndex; currentCol <= totalColumnIndex; currentCol++)
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, currentCol].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting number format. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Subscribes the edit, paste, key, scroll and column-insert handlers. They are attached to
        /// the ActiveGrid, ActiveSheet and CopyPaste objects current at the time of the call, so
        /// this must run after the active sheet has been chosen.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                debitNotesWithInventorySpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                debitNotesWithInventorySpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                debitNotesWithInventorySpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                debitNotesWithInventorySpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                debitNotesWithInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting read only columns in sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Cancels editing in any column whose row-2 header is Status or StatusComments. Those
        /// columns are filled by PopulateUploadStatusDetails and by the runtime checks, not typed
        /// in by the user.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value)
                        || "StatusComments".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while cell begin edit. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Gives a newly inserted column a row-1 header copied from the nearest non-blank header at
        /// or to the left of the insert position. For example, inserting at column 5 with column 5
        /// blank and column 4 holding "Inventory_Rate" puts "Inventory_Rate" into column 5. If no
        /// non-blank header is found down to column 1, the header stays blank.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // When a column is inserted, then populate the column name based on the prev available column name.
                for (int index = e.InsertAt; index > 0; index--)
                {
                    if (!string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, index].Value))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, index].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling inserted columns event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Grows the sheet on demand. When the next scroll line reaches within 20 rows of the
        /// grid's last row, 500 rows are appended to both the worksheet and the grid model so the
        /// two stay in step. For example, with RowCount 1000 and a next line index of 985 (which is
        /// at least 980), rows are inserted at 1000.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int rowsToInsert = Convert.ToInt32("500");
                int bufferRows = Convert.ToInt32("20");
                int scrollLineIndex;
                double fracScrollOffset;
                debitNotesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out scrollLineIndex, out fracScrollOffset);
                int nextScrollLineIndex = debitNotesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(scrollLineIndex);
                if (nextScrollLineIndex >= debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount - bufferRows)
                {
                    debitNotesWithInventorySpreadSheet.ActiveSheet.InsertRow(debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount, rowsToInsert);
                    debitNotesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount, rowsToInsert);
                    // Validation and number formats are set per cell, so they are applied again to
                    // cover the appended rows. Both calls walk every data row, not only the new
                    // ones.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    debitNotesWithInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling vsscroll bar value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Adds keyboard row editing. Ctrl+Shift+Plus, on either the main keyboard or the numeric
        /// keypad, inserts a row at the current cell. Ctrl+Shift+Minus deletes the current row.
        /// Each change is made to both the worksheet and the grid model so their row numbers keep
        /// matching.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.Oemplus | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    debitNotesWithInventorySpreadSheet.ActiveSheet.InsertRow(debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    debitNotesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.OemMinus | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    debitNotesWithInventorySpreadSheet.ActiveSheet.DeleteRow(debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    debitNotesWithInventorySpreadSheet.ActiveGrid.Model.RemoveRows(debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Paste Above Functionality.
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    // Alt+D copies the value of the cell directly above into the current cell. Row
                    // 1 is skipped because it has no row above it.
                    int rowIndex = debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int colIndex = debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    if (rowIndex > 1)
                    {
                        string valueToPaste = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex - 1, colIndex].Value;
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, colIndex].Value = valueToPaste;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling preview key down event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        /// <summary>
        /// Central handler for cell edits. It ignores changes when runtime checks are off, when a
        /// paste or an earlier run of this handler is in progress, in rows above
        /// actualDataStartRow, and when the value did not change. It then updates the supplier
        /// GSTIN and inventory values for the edited cell and recomputes the totals.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                // The helpers below write other cells, such as GSTIN and amounts, and those writes
                // raise this event again. The flags make those nested calls return at once.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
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

                // Set before any cell is written. It is cleared at the end and also in the catch
                // block, so a failure cannot leave later edits ignored.
                cellValueChangedEventTriggered = true;
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.Range.Row}.", 1, true);
                }

                IncrementProgressBarValue(1);

                // Called before the row calculations, which read the inventory column index
                // fields.
                PopulateInventoryIndex();
                // A cleared cell gives a null NewValue. It is passed on as an empty string, so the
                // helpers treat a deletion like a blank entry.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.Range.Row, e.Range.Column, newValue);
                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);

                // The record count and final total are rebuilt after every accepted edit,
                // whichever column changed.
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling cell value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Acts only when the supplier name column was edited. A name found in
        /// SupplierNameToGSTINMap with a non-null ledger fills the row's GSTIN and place of supply
        /// from that ledger, blanking either one whose value is whitespace. An unknown or blank
        /// name clears both cells, so values from an earlier supplier never remain.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromSupplierName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (supplierNameColumnIndex.Equals(colIndex))
                {
                    // Lookup uses the cell text exactly as typed as the key. ContainsKey is
                    // checked first so an unknown name takes the clearing branch instead of
                    // throwing.
                    if (!string.IsNullOrWhiteSpace(newValue) && SupplierNameToGSTINMap.ContainsKey(newValue) && SupplierNameToGSTINMap[newValue] != null)
                    {
                        string partyGstIn = string.Empty;
                        string partyState = string.Empty;
                        BusinessEntity.Ledger ledger = SupplierNameToGSTINMap[newValue];
                        partyGstIn = ledger.PartyGSTIN;
                        partyState = ledger.State;

                        if (!string.IsNullOrWhiteSpace(partyGstIn))
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = partyGstIn;
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }
                        else
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(partyState))
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = partyState;
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating gstIn and place of supply from supplier name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");

                throw;
            }
        }

        /// <summary>
        /// Sends the edited cell to the matching inventory step and then runs every highlight check
        /// and the running summary for that row. Leaves at once on an empty sheet.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var totalCols = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // A change to the inventory name validates it and fills in its unit.
                if (colIndex.Equals(inventoryNameColumnIndex))
                {
                    ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }

                if (colIndex.Equals(inventoryQtyColumnIndex) || colIndex.Equals(inventoryRateColumnIndex) || colIndex.Equals(discountColumnIndex))
                {
                    // Tells the amount calculation which input changed. Quantity is tested first,
                    // then rate, and anything else reaching this branch is treated as Discount.
                    PopulateInventoryAmountForQtyRate(rowIndex, colIndex, colIndex.Equals(inventoryQtyColumnIndex) ? InventoryPriceColumnName.InventoryQty : colIndex.Equals(inventoryRateColumnIndex) ? InventoryPriceColumnName.InventoryRate : InventoryPriceColumnName.Discount, newValue);
                }

                // These checks run for every edit whatever its column, and each is given the row,
                // column and new value.
                HighlightMissingSupplierName(rowIndex, colIndex, newValue);
                HighlightMissingPurchaseLedger(rowIndex, colIndex, newValue);
                HighlightMissingInventoryName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);
                HighlightMissingVoucherChildType(rowIndex, colIndex, newValue);
                // Runs last, after the amount for the row has been recalculated above.
                PopulateRunningSummary(rowIndex, colIndex, newValue);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling run time calculations. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
