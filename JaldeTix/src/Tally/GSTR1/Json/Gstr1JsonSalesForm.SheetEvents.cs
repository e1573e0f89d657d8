/*
 * Wires the sales spreadsheet's grid and sheet events and keeps derived values in step with what
 * the user types, pastes or scrolls to. Column positions are found by matching header text and
 * stored in shared index fields, so SetColumnIndexes must run before PopulateRunningSummary reads
 * them. An edit or paste in a data row checks the customer name against the Tally sales-party
 * ledgers, recomputes that row's round-off and total, then refreshes the record count and grand
 * total labels. The flags doRunTimeChecks, copyPasteEventTriggered and
 * cellValueChangedEventTriggered gate the handlers and keep cell writes made here from re-entering
 * the value-changed handler. Helper methods log and rethrow, while event handlers log, show the
 * message and swallow the exception.
 */
using BusinessEntity;
using BusinessEntity.GSTR1.JSON;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using Utility.Interface;
using Syncfusion.XlsIO.Implementation;
using BusinessLayer;

namespace JaldeTix.Tally.GSTR1.Json
{
    public partial class Gstr1JsonSalesForm : Form
    {
        #region Methods

        /// <summary>
        /// Set the data validation to allow only date values
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                // The grid's row count, not the used range, sets how far the rule reaches, so rows
                // added for scrolling also get it.
                int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                // On a sheet with no used rows nothing is set and no error is shown.
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() > 0)
                {
                    // Rows and Columns are zero-based arrays, so Rows[1] is sheet row 2, the
                    // header row, and its cell count bounds the header search.
                    int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {
                        // The match is exact and case-sensitive, so a header such as "Invoice
                        // Date" is not found.
                        if ("Invoice_Date".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            // Adding 1 turns the zero-based array position into the 1-based column
                            // number that Range expects; the break keeps the first match.
                            invoiceDateColumnIndex = columnIndex + 1; break;
                        }
                    }

                    // invoiceDateColumnIndex is a form field that this method never resets, so
                    // this check catches a missing header only while the field still holds -1.
                    if (invoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Invoice_Date column does not exists.", true); return;
                    }

                    // The bound is inclusive of rowCount: with actualDataStartRow 3 and 100 grid
                    // rows, rows 3 through 100 each get their own validation object.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        //Add data validation
                        IDataValidation validationObj = salesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DataValidation;

                        //The value type to allow.
                        validationObj.AllowType = ExcelDataType.Date;
                        //The error message to display
                        validationObj.ErrorBoxText = "Only Date values are allowed.";
                        //The title of the error message dialog box.
                        validationObj.ErrorBoxTitle = "Error";
                        //The type of error message to display.
                        validationObj.ErrorStyle = ExcelErrorStyle.Stop;

                        // With serial 1 (the first spreadsheet date) as the lower bound every
                        // date passes the comparison, so the rule in effect checks only that the
                        // value is a date.
                        validationObj.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;

                        validationObj.FirstFormula = "1";

                        // Turns on the prompt for the validation rule on each of these cells.
                        validationObj.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        /// <summary>
        /// Set cell grid and sheet events 
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                // Each += adds a new subscription, so calling this method more than once makes
                // every handler run once per call.
                salesSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                salesSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                salesSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                salesSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                salesSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                ((Syncfusion.Windows.Forms.ScrollControl)salesSpreadSheet.ActiveGrid).VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                // Only insertion is hooked here; the column-removal handler below is not
                // subscribed.
                salesSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        private void Model_ColumnsRemoved(object sender, GridRangeRemovedEventArgs e)
        {
        }

        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // Walks left from the insert position, the new column itself included, to the
                // nearest column whose row 1 cell has text.
                for (int columnIndex = e.InsertAt; columnIndex > 0; columnIndex--)
                {
                    if (!string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value))
                    {
                        // Copies that row 1 text into the new column. For example, inserting at
                        // column 5 when columns 5 and 4 are blank in row 1 and column 3 holds text
                        // copies column 3's text to column 5. If no column to the left has text,
                        // nothing is written.
                        salesSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value;
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                string exceptionMessage = "Exception while handling inserted columns event. Excpetion: " + exc.GetExceptionDetail();

                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Rows are added in batches of 500 once the view comes within 20 rows of the end
                // of the grid.
                int insertedRowCount = Convert.ToInt32("500");
                int currentRowCount = Convert.ToInt32("20");

                int scrollLineIndex = -1; double offset;
                // Gives the index of the top visible scroll line; the offset is not used.
                salesSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out scrollLineIndex, out offset);

                var nextScrollLineIndex = salesSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(scrollLineIndex);

                // For example, with 1000 grid rows a next line index of 980 or more triggers the
                // insert, and the grid grows to 1500 rows.
                if (nextScrollLineIndex >= (salesSpreadSheet.ActiveGrid.RowCount - currentRowCount))
                {
                    // Rows are added to both the worksheet and the grid model so the sheet's data
                    // and the grid's layout keep the same row count.
                    salesSpreadSheet.ActiveSheet.InsertRow(salesSpreadSheet.ActiveGrid.RowCount, insertedRowCount);
                    salesSpreadSheet.ActiveGrid.Model.InsertRows(salesSpreadSheet.ActiveGrid.RowCount, insertedRowCount);
                    // The new rows have no data types or number formats yet, so both are reapplied
                    // across the grid before it is repainted.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    ((Control)salesSpreadSheet).Invalidate();
                }
            }
            catch (Exception exc)
            {
                string exceptionMessage = "Exception while handling vsscroll bar value changed event. Excpetion: " + exc.GetExceptionDetail();

                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Ctrl+Shift+plus, from the main keyboard or the numeric keypad, inserts one blank
                // row at the current row, pushing it down.
                if (e.KeyData == (Keys.Oemplus | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    // As with scrolling, the sheet and the grid model are both changed so their
                    // row counts stay in step.
                    salesSpreadSheet.ActiveSheet.InsertRow(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    salesSpreadSheet.ActiveGrid.Model.InsertRows(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Ctrl+Shift+minus, from the main keyboard or the numeric keypad, deletes the
                // current row from the sheet and then from the grid model.
                if (e.KeyData == (Keys.OemMinus | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    salesSpreadSheet.ActiveSheet.DeleteRow(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    salesSpreadSheet.ActiveGrid.Model.RemoveRows(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                //Alt + D performed , retain previous row value
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    // Alt+D copies the cell directly above into the current cell, keeping the same
                    // column.
                    int rowIndex = salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = salesSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // The guard keeps row 1 from reading a row 0 above it; from row 2 onward the
                    // row above can be the header.
                    if (rowIndex > 1)
                    {
                        var oldCellValue = salesSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = oldCellValue;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                string exceptionMessage = "Exception while handling preview key down event. Excpetion: " + exc.GetExceptionDetail();

                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // Runtime checks can be switched off as a whole, and then edits pass through
                // unprocessed.
                if (!doRunTimeChecks) { return; }
                // Skipped while a paste is processed, because CopyPaste_Pasted handles each pasted
                // cell itself, and while this handler is running, because its own writes to the
                // round-off and total cells raise this event again.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered) { return; }
                // Header and other rows above actualDataStartRow are never validated.
                if (e.Range.Row < actualDataStartRow) { return; }
                // A write of the same value does no work; object.Equals also treats two nulls as
                // equal.
                if (object.Equals(e.OldValue, e.NewValue)) { return; }

                // Set before any cell is written so that the nested events raised by those writes
                // return at the guard above.
                cellValueChangedEventTriggered = true;

                // The status columns only change the progress text; the same checks run for every
                // column.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"{("Refreshing Status Column")} for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{("Data Validation is in progress")} for row # {e.Range.Row}.", 1, true);
                }

                IncrementProgressBarValue(1);

                // A null new value, as when a cell is cleared, becomes an empty string, which the
                // customer check treats as present.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;

                HighlightMissingCustomerName(e.Range.Row, e.Range.Column, newValue);
                // Runs before PopulateRunningSummary because that method relies on the narration,
                // round-off and total column fields this sets.
                SetColumnIndexes();
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValue);
                PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);

                // The labels are recomputed over the whole used range after each change, not
                // adjusted by a difference.
                SetTotalRecords();
                SetFinalTotal();

                ResetProgressBar();

                // The flag is reset on both paths, here and in the catch, so a failed validation
                // does not block every later change.
                cellValueChangedEventTriggered = false;
            }
            catch (Exception exc)
            {
                // The flag and the progress bar are reset before logging so the handler keeps
                // working after this error.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string exceptionMessage = "Exception while handling cell value changed event. Excpetion: " + exc.GetExceptionDetail();

                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // Set first and cleared in finally, so the value-changed events raised by the
                // pasted cells and by writes made here all return early on every exit path.
                copyPasteEventTriggered = true;

                // A paste that begins above the first data row gets no processing, even if it
                // reaches into data rows.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                if (!doRunTimeChecks)
                {
                    return;
                }

                // Only cell ranges are processed; a paste of whole rows or columns is not treated
                // here.
                if (e.TargetRange.IsCells)
                {
                    int targetCellTopRowIndex = e.TargetRange.Top;
                    int targetCellBottomRowIndex = e.TargetRange.Bottom;
                    int targetCellLeftColIndex = e.TargetRange.Left;
                    int targetCellRightColIndex = e.TargetRange.Right;

                    // The progress maximum is the number of pasted rows: a paste over rows 5 to 14
                    // gives 10 steps, one added per row.
                    ShowProgressBar($"{("Data Validation is in progress")}", targetCellBottomRowIndex - targetCellTopRowIndex + 1, false);
                    // The column indexes are resolved once before the loop, because each cell in
                    // it depends on them.
                    SetColumnIndexes();
                    for (int rowIndex = targetCellTopRowIndex; rowIndex <= targetCellBottomRowIndex; rowIndex++)
                    {
                        IncrementProgressBarValue(1);
                        for (int colIndex = targetCellLeftColIndex; colIndex <= targetCellRightColIndex; colIndex++)
                        {
                            // DisplayText is the text shown in the cell, so a pasted formula is
                            // checked by its displayed result.
                            string newValue = salesSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].DisplayText;

                            PopulateGstInAndPlaceOfSupplyFromCustomerName(rowIndex, colIndex, newValue);
                            HighlightMissingCustomerName(rowIndex, colIndex, newValue);
                            PopulateRunningSummary(rowIndex, colIndex, newValue);
                        }
                    }

                    // The totals are refreshed once after the whole range, not per cell.
                    SetTotalRecords();
                    SetFinalTotal();

                    ResetProgressBar();
                }
                return;
            }
            catch (Exception exc)
            {
                string exceptionMessage = "Exception while handling paste event. Excpetion: " + exc.GetExceptionDetail();

                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
                return;
            }
            finally
            {
                // Cleared even after an early return or an error, so later single-cell edits are
                // processed again.
                copyPasteEventTriggered = false;
            }
        }

        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Mirrors ActiveSheet_CellValueChanged for a finished edit, with the same
                // runtime-checks and header-row guards but no re-entry flag.
                if (!doRunTimeChecks) { return; }
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow) { return; }

                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"{("Refreshing Status Column")} for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{("Data Validation is in progress")} for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }

                IncrementProgressBarValue(1);

                // Reads the cell's stored value after the edit has been committed, rather than
                // taking a value from the event arguments.
                string newValue = salesSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;

                // Refreshes the column fields before the row checks that depend on them.
                SetColumnIndexes();
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                HighlightMissingCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);

                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception exc)
            {
                string exceptionMessage = "Exception while handling cell end edit event. Excpetion: " + exc.GetExceptionDetail();

                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Highlights customer name columns with comments that does not exists tally db (database)
        /// </summary>
        private void HighlightMissingCustomerNames()
        {
            try
            {
                // Checks every used data row, for example after the sheet is loaded or the ledgers
                // change.
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() > 0)
                {
                    int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int index = 0; index < columnCount; index++)
                    {
                        if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            // There is no break, so if "Customer_Name" appears more than once the
                            // last match wins.
                            customerNameColumnIndex = index + 1;
                        }
                    }
                    // customerNameColumnIndex is a field; a value kept from an earlier search also
                    // passes this check.
                    if (customerNameColumnIndex != -1)
                    {
                        // The upper bound excludes RowCount, so with 100 grid rows the last row
                        // checked is 99.
                        for (int rowIndex = actualDataStartRow; rowIndex < salesSpreadSheet.ActiveGrid.RowCount; rowIndex++)
                        {
                            // Rows whose cells are all blank, from column 1 to the header's column
                            // count, are skipped, leaving any existing note in place.
                            if (!salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                            {
                                string customerName = salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value;

                                // With no "SalesPartyNameLedgers" entry in the map, rows are
                                // neither flagged nor cleared.
                                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                                {
                                    List<Ledger> salesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"];
                                    bool ledgerExists = false;
                                    foreach (Ledger ledger in salesPartyNameLedgers)
                                    {
                                        // A blank name counts as found, but only inside the loop,
                                        // so it needs at least one ledger in the list. The name
                                        // match ignores case by comparing upper-case forms, and
                                        // null or blank ledger names are skipped.
                                        if (string.IsNullOrWhiteSpace(customerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerName.ToUpper().Equals(ledger.Name.ToUpper())))
                                        {
                                            ledgerExists = true; break;
                                        }
                                    }
                                    if (!ledgerExists)
                                    {
                                        // The cell gets a comment note as the visible flag, and it
                                        // is repainted so the note indicator shows at once.
                                        var textBoxShapeObj = salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment();
                                        textBoxShapeObj.Text = "Ledger does not exists in tally.";
                                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                    }
                                    else if (salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Comment != null)
                                    {
                                        // A name that now matches loses its earlier note, so
                                        // fixing the name clears the flag.
                                        salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Comment.Remove();
                                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while highlighting missing customer names. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        /// <summary>
        /// Highlights customer name column with comments that does not exists tally db (database)
        /// </summary>
        /// <param name="currentRowIndex">row index</param>
        /// <param name="currentColumnIndex">column index</param>
        /// <param name="customerName">customer name</param>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, string customerName)
        {
            try
            {
                // Acts only when the edited column's header in sheet row 2 is "Customer_Name";
                // edits in any other column return at once.
                if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                    {
                        List<Ledger> salesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"];
                        bool ledgerExists = false;
                        foreach (Ledger ledger in salesPartyNameLedgers)
                        {
                            // Same rule as the sheet-wide pass: a blank name passes only when the
                            // ledger list is non-empty, and the match ignores case.
                            if (string.IsNullOrWhiteSpace(customerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerName.ToUpper().Equals(ledger.Name.ToUpper())))
                            {
                                ledgerExists = true; break;
                            }
                        }
                        if (!ledgerExists)
                        {
                            // Adds the note to the edited cell and repaints it.
                            var textBoxShapeObj = salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            textBoxShapeObj.Text = "Ledger does not exists in tally.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while highlighting missing customer name. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        /// <summary>
        /// Set total records.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                // The used-range row count serves as the last row number, which matches the sheet
                // only when the used range begins at row 1.
                int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Starting one row above the data means that with no filled rows the count below
                // comes out as 0.
                int lastRowContainingData = actualDataStartRow - 1;
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    // A row counts as filled if any cell from column 1 to the used column count
                    // has content; blank rows between filled ones are still counted.
                    if (!salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        lastRowContainingData = rowIndex;
                    }
                }

                // For example, with data starting at row 3 and the last filled row 12, the label
                // shows 12 - 3 + 1 = 10 records.
                lblTotalRecord.Text = "Total Records: " + (lastRowContainingData - actualDataStartRow + 1);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting total records. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        /// <summary>
        /// Set total of all the rows.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                // An empty used range leaves the label as it was.
                int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                if (rowCount > 0)
                {
                    decimal total = 0;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        // Each data row's Total cell is added only if its text parses as a
                        // decimal; blank or text cells are skipped, not treated as errors.
                        if (decimal.TryParse(salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out decimal totalValue))
                        {
                            total += totalValue;
                        }
                    }
                    // The sum is formatted as local currency text before it is shown.
                    string localTotal = stringUtility.GetLocalCurrencyData(total);
                    lblTotalAmount.Text = "Total Amount: " + localTotal;
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting total records. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        /// <summary>
        /// Set column indexes
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                // Re-reads every header in sheet row 2 on each call, so columns that have moved
                // since the last call are picked up.
                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    // There is no break, and a header that is not found leaves its field as it
                    // was; when a header repeats, the last match wins.
                    if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        salesChildVoucherTypeColumnIndex = columnIndex + 1;
                    }
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerGstInColumnIndex = columnIndex + 1;
                    }
                    if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                    }
                    if ("Receiver_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        receiverNameColumnIndex = columnIndex + 1;
                    }
                    if ("Cess".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        cessColumnIndex = columnIndex + 1;
                    }

                    // Both header spellings, with and without the space, map to the same rate
                    // field.
                    if ("Rate (%)".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText) || "Rate(%)".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        rateCommaPctIndex = columnIndex + 1;
                    }

                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        // The round-off column is taken to be the one just left of Total: the
                        // zero-based position of Total is its 1-based number minus 1. For example,
                        // Total at position 14 gives totalColumnIndex 15 and roundOffColumnIndex
                        // 14.
                        roundOffColumnIndex = columnIndex;
                        totalColumnIndex = columnIndex + 1;
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting column indexes. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        /// <summary>
        /// Populates round off and total of the row from its amount columns.
        /// </summary>
        /// <param name="currentRowIndex">row index</param>
        /// <param name="currentColumnIndex">column index</param>
        /// <param name="newValue">new cell value</param>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                // A used range with no rows stops the summary from being written below.
                int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                //if not number , try to compute it may be that use input the formula for rate column value.
                if (narrationColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && !decimal.TryParse(newValue, out decimal result))
                {
                    //enable calculations.
                    salesSpreadSheet.ActiveSheet.EnableSheetCalculations();

                    // The sheet's calculation engine evaluates the typed text as a formula;
                    // newValue is replaced only when the result parses as a decimal.
                    var computedValue = salesSpreadSheet.ActiveSheet.CalcEngine.ParseAndComputeFormula(newValue);
                    if (decimal.TryParse(computedValue, out decimal computedDecimal))
                    {
                        newValue = computedDecimal.ToString();
                    }
                }

                // Only amount columns after Narration and before the round-off column change the
                // summary; edits to the round-off, Total or earlier columns leave it as it is.
                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && currentColumnIndex < roundOffColumnIndex && !"Total".Equals(salesSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value)
                   && rowCount > 0)
                {
                    decimal total = 0;
                    // Adds every parseable cell from the Narration column up to the one before
                    // round-off; the Narration cell is included only if its text parses as a
                    // number.
                    for (int colIndex = narrationColumnIndex; colIndex < roundOffColumnIndex; colIndex++)
                    {
                        // The edited column is left out of this sum, and its contribution comes
                        // from RoundingCellValue below.
                        if (colIndex != currentColumnIndex && decimal.TryParse(salesSpreadSheet.ActiveSheet.Range[currentRowIndex, colIndex].DisplayText, out decimal currentTotal))
                        {
                            total += currentTotal;
                        }
                    }
                    decimal roundingValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    total += roundingValue;

                    // The round-off setting and the row sum give back the final total and the
                    // round-off amount, which are written to the two cells to the right of the
                    // amounts.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), total, out decimal finalTotal, out decimal roundOffValue);
                    // Writing this cell raises CellValueChanged again; the re-entry flag, or the
                    // paste flag, makes that nested call return.
                    salesSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffValue.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = finalTotal.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while populating running summary. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                //Dont allow to begin edit on status column.
                if ("Status".Equals(salesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                   "StatusComments".Equals(salesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    // Cancelling begin-edit makes the Status and StatusComments columns,
                    // identified by their row 2 headers, read-only for typing; a paste into them
                    // still goes through the paste handler.
                    e.Cancel = true;
                }
            }
            catch (Exception exc)
            {
                string exceptionMessage = "Exception while cell begin edit. Excpetion: " + exc.GetExceptionDetail();

                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Sets the number format of the columns from narration to total.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                // The grid row count is used so that rows added while scrolling also get the
                // format.
                int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // This method finds the Narration and Total columns itself, so it can run before
                // SetColumnIndexes.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                }

                if (narrationColumnIndex != -1 && totalColumnIndex != -1)
                {
                    // The bound excludes RowCount, so the last grid row is not formatted.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        // Narration through Total inclusive, including the round-off column, are
                        // shown with two decimal places.
                        for (int colIndex = narrationColumnIndex; colIndex <= totalColumnIndex; colIndex++)
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting number format. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        private List<string> GetSalesLedgersFromMappings()
        {
            try
            {
                // With no settings, or no sales ledger settings, this returns an empty list.
                List<string> ledgers = new List<string>();
                if (GSTR1JsonSetting != null && GSTR1JsonSetting.Gstr1JsonSalesLedgerSettings != null)
                {
                    foreach (var ledgerSetting in GSTR1JsonSetting.Gstr1JsonSalesLedgerSettings)
                    {
                        // Blank or whitespace ledger names are skipped for each rate slot.
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales0Pct)) { ledgers.Add(ledgerSetting.Sales0Pct); }
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales3Pct)) { ledgers.Add(ledgerSetting.Sales3Pct); }
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales5Pct)) { ledgers.Add(ledgerSetting.Sales5Pct); }
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales12Pct)) { ledgers.Add(ledgerSetting.Sales12Pct); }
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales18Pct)) { ledgers.Add(ledgerSetting.Sales18Pct); }
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales28Pct)) { ledgers.Add(ledgerSetting.Sales28Pct); }
                    }
                }
                // Distinct removes a name mapped to more than one rate or setting; the comparison
                // is case-sensitive.
                return ledgers.Distinct().ToList();
            }
            catch (Exception exc)
            {
                _logger.Error("Excpetion while getting sales ledgers from mappings. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        private List<string> GetTaxLedgersFromMappings()
        {
            try
            {
                // Unlike the sales list, this list is never empty, because "Cess" is always added
                // after the mapped ledgers.
                List<string> ledgers = new List<string>();
                if (GSTR1JsonSetting != null && GSTR1JsonSetting.Gstr1JsonTaxLedgerSettings != null)
                {
                    foreach (var ledgerSetting in GSTR1JsonSetting.Gstr1JsonTaxLedgerSettings)
                    {
                        // Only the rate slots listed here are read; blank names are skipped.
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Rate3Pct)) { ledgers.Add(ledgerSetting.Rate3Pct); }
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Rate5Pct)) { ledgers.Add(ledgerSetting.Rate5Pct); }
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Rate12Pct)) { ledgers.Add(ledgerSetting.Rate12Pct); }
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Rate18Pct)) { ledgers.Add(ledgerSetting.Rate18Pct); }
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Rate28Pct)) { ledgers.Add(ledgerSetting.Rate28Pct); }
                    }
                }
                // "Cess" is added unconditionally, and Distinct below removes it again if a
                // mapping already used that exact name.
                ledgers.Add("Cess");
                return ledgers.Distinct().ToList();
            }
            catch (Exception exc)
            {
                _logger.Error("Excpetion while getting sales ledgers from mappings. Exception: " + exc.GetExceptionDetail());
                throw; //Don't log here , handled at global level
            }
        }

        #endregion
    }
}
