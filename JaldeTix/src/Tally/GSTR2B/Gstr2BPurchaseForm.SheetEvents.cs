/*
 * Keeps a GSTR-2B purchase spreadsheet checked and totalled while the user edits it. SetCellEvents
 * hooks handlers for editing, typing, pasting, scrolling and column insertion. Cell-level handlers
 * locate header columns with SetColumnIndexes, then run the supplier-name check, the
 * GSTIN/place-of-supply fill and the per-row round-off/total, and finally refresh the record-count
 * and amount labels. Shared fields hold the column indexes (-1 meaning not found), the first data
 * row and two re-entrancy flags. Helpers log and rethrow errors, while event handlers log them and
 * show a message instead of letting them escape.
 */
using BusinessEntity;
using BusinessEntity.GSTR2B;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class Gstr2BPurchaseForm : Form
    {
        /// <summary>
        /// Applies a Date-only stop-style validation to every cell of the Invoice_Date column, from
        /// actualDataStartRow down to the grid's current RowCount inclusive.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                // The grid row count is read once, so rows appended later (for example by
                // VScrollBar_ValueChanged) get no date validation from this call.
                int lastRowThere = purchaseSpreadSheet.ActiveGrid.RowCount;

                // An empty sheet has no header to search, so nothing is done.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // Header cells are read through the zero-based Columns array of Rows[1], so the
                // loop index is turned into a 1-based sheet column by adding one.
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < columnCount; i++)
                {
                    if ("Invoice_Date".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // Only the first Invoice_Date header is used because the loop breaks on
                        // it.
                        this.invoiceDateColumnIndex = i + 1;
                        break;
                    }
                }

                // The index is only set here and never reset, so -1 means the column has not been
                // found in this or any earlier call.
                if (this.invoiceDateColumnIndex == -1)
                {
                    this.ShowErrorMessage("Invoice_Date column does not exists.", true);
                    return;
                }

                // The bound is RowCount + 1 because sheet rows are 1-based. For example, with
                // actualDataStartRow 3 and RowCount 100, rows 3 through 100 get the validation.
                for (int i = this.actualDataStartRow; i < lastRowThere + 1; i++)
                {
                    IDataValidation dataValidation = purchaseSpreadSheet.ActiveSheet.Range[i, this.invoiceDateColumnIndex].DataValidation;
                    dataValidation.AllowType = ExcelDataType.Date;
                    dataValidation.ErrorBoxText = "Only Date values are allowed.";
                    dataValidation.ErrorBoxTitle = "Error";
                    dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // Comparing greater-or-equal to serial 1 (the first spreadsheet date) only
                    // limits the type to dates. It does not set a real lower bound.
                    dataValidation.FirstFormula = "1";
                    dataValidation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // The error is rethrown after logging, so the caller decides how to report it.
                throw;
            }
        }

        /// <summary>
        /// Subscribes the form's handlers to the spreadsheet. Because += is used, a second call
        /// would make every handler run twice per event.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                // Begin-edit blocks the status columns, and end-edit and value-changed both run
                // the per-cell checks; paste covers bulk input.
                this.purchaseSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                this.purchaseSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                this.purchaseSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                this.purchaseSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                this.purchaseSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                this.purchaseSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                this.purchaseSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void Model_ColumnsRemoved(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeRemovedEventArgs e)
        {
        }

        /// <summary>
        /// Gives a newly inserted column a row-1 header by copying the nearest non-blank row-1
        /// value found at or to the left of the insert position.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                // The scan starts at the inserted column itself and walks left to column 1. For
                // example, inserting at column 5 when column 5 is blank and column 4 reads "Cess"
                // writes "Cess" into row 1 of column 5.
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (string.IsNullOrWhiteSpace(this.purchaseSpreadSheet.ActiveSheet.Range[1, i].Value) == false)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = purchaseSpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }
        /// <summary>
        /// Grows the sheet as the user scrolls, so the grid always has spare rows below the visible
        /// area.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Despite its name, columnCount is the number of rows appended at a time, and
                // buffer is how close to the end scrolling may get before more rows are added.
                int columnCount = 500;
                int buffer = 20;

                int scrollLineIndex;
                double num;
                purchaseSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out scrollLineIndex, out num);
                // The check triggers when the next scroll line is within 20 rows of the end. For
                // example, with RowCount 1000, a next line index of 980 or more appends 500 rows
                // at row 1000.
                if (purchaseSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(scrollLineIndex) >= purchaseSpreadSheet.ActiveGrid.RowCount - buffer)
                {
                    // Rows are inserted in both the sheet and the grid model so the two keep the
                    // same row count.
                    this.purchaseSpreadSheet.ActiveSheet.InsertRow(purchaseSpreadSheet.ActiveGrid.RowCount, columnCount);
                    this.purchaseSpreadSheet.ActiveGrid.Model.InsertRows(purchaseSpreadSheet.ActiveGrid.RowCount, columnCount);

                    // Data types and the "0.00" number format are reapplied so the new rows behave
                    // like the existing ones.
                    this.SetDataTypeOnSheet();
                    this.SetNumberFormat();

                    this.purchaseSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string msg = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Handles keyboard shortcuts for row editing: Ctrl+Shift+Plus inserts a row,
        /// Ctrl+Shift+Minus deletes one, and Alt+D copies the value from the cell above.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // The main-keyboard and numeric-keypad plus keys both count, and each must be held
                // with Ctrl and Shift.
                if ((e.KeyData == (Keys.Oemplus | Keys.Shift | Keys.Control)) ||
                    (e.KeyData == (Keys.Add | Keys.Shift | Keys.Control)))
                {
                    // The new row goes at the current row index, pushing the current row down.
                    // Sheet and grid model are both updated to stay in step.
                    this.purchaseSpreadSheet.ActiveSheet.InsertRow(this.purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.purchaseSpreadSheet.ActiveGrid.Model.InsertRows(this.purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                // Deletes the current row from both the sheet and the grid model, using the same
                // key pairing as insertion.
                if ((e.KeyData == (Keys.OemMinus | Keys.Shift | Keys.Control)) ||
                    (e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control)))
                {
                    this.purchaseSpreadSheet.ActiveSheet.DeleteRow(this.purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.purchaseSpreadSheet.ActiveGrid.Model.RemoveRows(this.purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Alt+D copies the raw Value of the cell directly above into the current cell.
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int currentRowIndex = this.purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int currentColumnIndex = this.purchaseSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has nothing above it, so the shortcut does nothing there.
                    if (currentRowIndex > 1)
                    {
                        string upperValue = this.purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex - 1, currentColumnIndex].Value;
                        this.purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Value = upperValue;
                        this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Runs the per-cell checks after a sheet value changes, but only for real changes to data
        /// rows made outside a paste or another run of this handler.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                // With runtime checks switched off, edits are accepted without validation or
                // recalculation.
                if (this.doRunTimeChecks == false)
                {
                    return;
                }

                // This handler writes cells itself (for example round-off and total through
                // PopulateRunningSummary), and a paste writes many cells. Both would raise this
                // event again, so changes made while either flag is set are ignored.
                if (this.copyPasteEventTriggered || this.cellValueChangedEventTriggered)
                {
                    return;
                }

                // Header rows above actualDataStartRow are never validated or totalled.
                if (e.Range.Row < this.actualDataStartRow)
                {
                    return;
                }

                // Nothing happens when the old and new values are both null or are equal, so
                // rewriting the same value triggers no work.
                if ((e.OldValue == null && e.NewValue == null) ||
                    (e.OldValue != null && e.NewValue != null && e.OldValue.Equals(e.NewValue)))
                {
                    return;
                }

                // The flag is set only after all early returns, so an ignored event never leaves
                // it stuck on.
                this.cellValueChangedEventTriggered = true;

                if (this.statusColumnIndex.Equals(e.Range.Column) || this.statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    this.ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    this.ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }
                this.IncrementProgressBarValue(1);

                // A cleared cell arrives as a null NewValue and is passed on as an empty string.
                string value = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                this.HighlightMissingSupplierName(e.Range.Row, e.Range.Column, value);

                // Column indexes are refreshed before the fill and summary steps because those
                // steps depend on narrationColumnIndex, roundOffColumnIndex and totalColumnIndex.
                this.SetColumnIndexes();
                this.PopulateGstInAndPlaceOfSupplyFromSupplierName(e.Range.Row, e.Range.Column, value);
                this.PopulateRunningSummary(e.Range.Row, e.Range.Column, value);

                this.SetTotalRecords();
                this.SetFinalTotal();

                this.ResetProgressBar();

                // The flag is cleared here on success and in the catch block on failure, so later
                // edits are checked again either way.
                this.cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // Clearing the flag and the progress bar on failure keeps one bad cell from
                // disabling checks for the rest of the session.
                this.cellValueChangedEventTriggered = false;
                this.ResetProgressBar();
                string msg = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Validates and recalculates every cell of a pasted rectangle in one pass, while
        /// suppressing the per-cell value-changed handler.
        /// </summary>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                // The flag is raised before any check, so value-changed events from the paste are
                // suppressed even when this handler then returns early. The finally block always
                // lowers it again.
                this.copyPasteEventTriggered = true;

                // A paste that starts in the header area is skipped entirely, even if it extends
                // into data rows.
                if (e.TargetRange.Top < this.actualDataStartRow)
                {
                    return;
                }

                if (this.doRunTimeChecks == false)
                {
                    return;
                }

                // Only cell-range pastes are processed; other target kinds fall through without
                // recalculation.
                if (e.TargetRange.IsCells)
                {
                    int startRowIndex = e.TargetRange.Top;
                    int endRowIndex = e.TargetRange.Bottom;

                    int startColumn = e.TargetRange.Left;
                    int endColumn = e.TargetRange.Right;

                    // The progress bar counts rows, not cells. For example, a paste into rows 5 to
                    // 7 and columns 2 to 4 gives 3 progress steps and 9 cell checks.
                    this.ShowProgressBar("Data Validation is in progress", endRowIndex - startRowIndex + 1, false);
                    this.SetColumnIndexes();

                    for (; startRowIndex <= endRowIndex; startRowIndex++)
                    {
                        this.IncrementProgressBarValue(1);

                        // Every cell of the pasted row goes through all three checks, each of
                        // which decides from its column whether it applies.
                        for (int j = startColumn; j <= endColumn; j++)
                        {
                            // DisplayText is used here, while the end-edit handler reads Value.
                            string value = this.purchaseSpreadSheet.ActiveSheet.Range[startRowIndex, j].DisplayText;
                            this.PopulateGstInAndPlaceOfSupplyFromSupplierName(startRowIndex, j, value);
                            this.HighlightMissingSupplierName(startRowIndex, j, value);
                            this.PopulateRunningSummary(startRowIndex, j, value);
                        }
                    }

                    this.SetTotalRecords();
                    this.SetFinalTotal();

                    this.ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                string msg = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
            finally
            {
                // Lowered in finally so every exit path, including early returns and exceptions,
                // re-enables the value-changed handler.
                this.copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Runs the same per-cell checks as the value-changed handler when the user finishes
        /// editing a cell. It has no re-entrancy flag and does not skip unchanged values.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (this.doRunTimeChecks == false)
                {
                    return;
                }

                // Header rows are excluded, matching the value-changed and paste handlers.
                if (e.RowcolumnIndex.RowIndex < this.actualDataStartRow)
                {
                    return;
                }

                if (this.statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || this.statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    this.ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 1, true);
                }
                else
                {
                    this.ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 1, true);
                }
                this.IncrementProgressBarValue(1);

                // The committed value is read back from the sheet rather than from the event
                // arguments.
                string value = this.purchaseSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                this.SetColumnIndexes();
                this.PopulateGstInAndPlaceOfSupplyFromSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);
                this.HighlightMissingSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);
                this.PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);

                this.SetTotalRecords();
                this.SetFinalTotal();

                this.ResetProgressBar();
            }
            catch (Exception ex)
            {
                string msg = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Re-checks the supplier name on every non-blank data row and marks names not matching any
        /// known party ledger with a cell comment.
        /// </summary>
        private void HighlightMissingSupplierNames()
        {
            try
            {
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // There is no break, so if Supplier_Name appears more than once the last match
                // wins. If it never appears, the index keeps its previous value.
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.supplierNameColumnIndex = i + 1;
                    }
                }

                if (this.supplierNameColumnIndex != -1)
                {
                    // The bound is exclusive, so the grid's last row (RowCount) is not checked,
                    // unlike in SetInvoiceDateColumnDataType.
                    for (int i = this.actualDataStartRow; i < this.purchaseSpreadSheet.ActiveGrid.RowCount; i++)
                    {
                        // A row counts as non-blank if any cell from column 1 to the header width
                        // holds a value.
                        if (purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank == false)
                        {
                            string supplierName = this.purchaseSpreadSheet.ActiveSheet.Range[i, this.supplierNameColumnIndex].Value;
                            if (this.ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                            {
                                var partyLedgers = this.ledgersMap["PurchasePartyNameLedgers"];
                                bool found = false;
                                foreach (var ledger in partyLedgers)
                                {
                                    // A blank supplier name counts as found, so it is never
                                    // flagged. Names match case-insensitively through ToUpper. If
                                    // the ledger list is empty, the loop never runs and even a
                                    // blank name gets flagged.
                                    if (string.IsNullOrWhiteSpace(supplierName) == true ||
                                        ledger != null && string.IsNullOrWhiteSpace(ledger.Name) == false && supplierName.ToUpper().Equals(ledger.Name.ToUpper()))
                                    {
                                        found = true;
                                        break;
                                    }
                                }

                                // An unmatched name gets a comment added and its cell repainted.
                                if (found == false)
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[i, this.supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, this.supplierNameColumnIndex);
                                }
                                else
                                {
                                    // A matched name has any existing comment on the cell removed,
                                    // whatever its text, so an earlier mismatch mark disappears
                                    // once the name is corrected.
                                    if (purchaseSpreadSheet.ActiveSheet.Range[i, this.supplierNameColumnIndex].Comment != null)
                                    {
                                        purchaseSpreadSheet.ActiveSheet.Range[i, this.supplierNameColumnIndex].Comment.Remove();
                                        this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, this.supplierNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Single-cell form of HighlightMissingSupplierNames, used by the edit and paste handlers.
        /// The value to test is passed in, and the check applies only when the column's header is
        /// Supplier_Name.
        /// </summary>
        private void HighlightMissingSupplierName(int currentRowIndex, int currentColumnIndex, string supplierName)
        {
            try
            {
                // The header is looked up through Range[2, column], while SetColumnIndexes matches
                // headers through Rows[1].
                if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (this.ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                    {
                        var partyLedgers = this.ledgersMap["PurchasePartyNameLedgers"];
                        bool found = false;
                        foreach (var ledger in partyLedgers)
                        {
                            // Same rule as the whole-sheet check: blank is accepted, comparison
                            // ignores case, and a null or blank ledger name never matches.
                            if (string.IsNullOrWhiteSpace(supplierName) == true ||
                                ledger != null && string.IsNullOrWhiteSpace(ledger.Name) == false && supplierName.ToUpper().Equals(ledger.Name.ToUpper()))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (found == false)
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else
                        {
                            if (purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                            {
                                purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                                this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows how many data rows there are, counting from actualDataStartRow to the last
        /// non-blank row, blank rows in between included.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int lastCell = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Starting one row above the data makes the count come out as zero when no data
                // row is non-blank.
                int lastRowThere = this.actualDataStartRow - 1;
                // The used-range row count is treated as the last sheet row number to scan.
                for (int i = this.actualDataStartRow; i < lastCell + 1; i++)
                {
                    if (purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank == false)
                    {
                        lastRowThere = i;
                    }
                }

                // For example, with actualDataStartRow 3 and non-blank rows 3, 4 and 7,
                // lastRowThere is 7 and the label shows 7 - 3 + 1 = 5.
                lblTotalRecord.Text = "Total Records: " + (lastRowThere - this.actualDataStartRow + 1).ToString();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sums the Total column over the data rows and shows the sum as a local currency string.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int lastCell = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // On an empty sheet the label keeps its previous text.
                if (lastCell > 0)
                {
                    decimal totalAmount = 0;
                    for (int i = this.actualDataStartRow; i < lastCell + 1; i++) // loop runs for row count
                    {
                        decimal val = 0;
                        // Cells that do not parse as decimal, such as blanks or text, are skipped
                        // rather than treated as errors. totalColumnIndex must already point at
                        // the Total column.
                        if (decimal.TryParse(purchaseSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].Value, out val))
                        {
                            totalAmount += val;
                        }
                    }

                    string currencyValue = this.stringUtility.GetLocalCurrencyData(totalAmount);
                    this.lblTotalAmount.Text = "Total Amount: " + currencyValue;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Finds the columns the other methods depend on by matching header text exactly and
        /// storing 1-based indexes in shared fields. A header that is not present leaves its field
        /// unchanged.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // The loop has no break, so when a header appears more than once, the rightmost
                // occurrence is kept.
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.purchaseChildVoucherTypeColumnIndex = i + 1;
                    }
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.narrationColumnIndex = i + 1;
                    }
                    if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.supplierGstInColumnIndex = i + 1;
                    }
                    if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.placeOfSupplyColumnIndex = i + 1;
                    }
                    if ("Trade/Legal name of the Supplier".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.tradeLegalNameoftheSupplierIndex = i + 1;
                    }
                    if ("Cess".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.cessColumnIndex = i + 1;
                    }
                    // Both spellings of the rate header are accepted.
                    if ("Rate (%)".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText) ||
                        "Rate(%)".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.rateCommaPctIndex = i + 1;
                    }
                    // The column just left of Total becomes the round-off column. For example,
                    // Total at loop index 12 gives totalColumnIndex 13 and roundOffColumnIndex 12.
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.roundOffColumnIndex = i;
                        this.totalColumnIndex = i + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting column indexes. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes one row's round-off and Total cells after an amount cell in that row changes.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                // A used-range row count of 0 means the sheet is empty, and that blocks the
                // recalculation further down.
                int lastCell = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                decimal val;
                // A non-numeric entry in an amount column (right of Narration) is evaluated as a
                // formula. A numeric result replaces newValue.
                if (this.narrationColumnIndex != -1 && currentColumnIndex > this.narrationColumnIndex && decimal.TryParse(newValue, out val) == false)
                {
                    // Sheet calculations are enabled before the calc engine is asked to evaluate
                    // the text.
                    purchaseSpreadSheet.ActiveSheet.EnableSheetCalculations();
                    string result = purchaseSpreadSheet.ActiveSheet.CalcEngine.ParseAndComputeFormula(newValue);

                    decimal anotherVal;
                    if (decimal.TryParse(result, out anotherVal))
                    {
                        newValue = anotherVal.ToString(); // replace the new value with the actual calculated formula
                    }
                }

                // Recalculation runs only for columns strictly between Narration and the round-off
                // column, so editing round-off or Total never re-triggers it.
                if (this.narrationColumnIndex != -1 && this.roundOffColumnIndex != -1 && 
                    currentColumnIndex > this.narrationColumnIndex && currentColumnIndex < this.roundOffColumnIndex && 
                    "Total".Equals(this.purchaseSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) == false && 
                    lastCell > 0)
                {
                    decimal total = 0;
                    // Adds every numeric cell of the row from the Narration column up to, but not
                    // including, round-off, skipping the edited column. For example, with
                    // Narration 8 and round-off 12, editing column 10 adds columns 8, 9 and 11
                    // when they parse.
                    for (int i = this.narrationColumnIndex; i < this.roundOffColumnIndex; i++)
                    {
                        decimal cellValue;
                        if (i != currentColumnIndex && decimal.TryParse(purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, i].DisplayText, out cellValue))
                        {
                            total += cellValue;
                        }
                    }

                    // The edited cell contributes the value returned by RoundingCellValue rather
                    // than its display text.
                    var actualValue = this.RoundingCellValue(currentRowIndex, currentColumnIndex);
                    total += actualValue;

                    decimal roundOffValue;
                    decimal totalValue;
                    // The running sum and the current round-off setting produce the round-off
                    // amount and the final total. Both are written back and repainted.
                    this.numberUtility.GetRoundOffAndTotalValues(this.GetCurrentRoundOffValue(), total, out totalValue, out roundOffValue);

                    purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, this.roundOffColumnIndex].Value = roundOffValue.ToString();
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.roundOffColumnIndex);

                    purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, this.totalColumnIndex].Value = totalValue.ToString();
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.totalColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Makes the Status and StatusComments columns read-only by cancelling any edit that begins
        /// in them.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventArgs e)
        {
            try
            {
                // The column is identified by its header text in Range[2, column], so the block
                // applies to every row of those columns.
                if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                    "StatusComments".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string msg = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Formats every data cell from the Narration column through the Total column, both
        /// inclusive, as "0.00".
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int lastRowThere = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                int columnCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // As a side effect, narrationColumnIndex and totalColumnIndex are refreshed here
                // as well, with the same last-match rule as SetColumnIndexes.
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.narrationColumnIndex = i + 1;
                    }
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.totalColumnIndex = i + 1;
                    }
                }

                if (this.narrationColumnIndex != -1 && this.totalColumnIndex != -1)
                {
                    // Rows run from actualDataStartRow up to RowCount - 1. For example, Narration
                    // 8 and Total 13 give columns 8 to 13 on each of those rows.
                    for (int i = this.actualDataStartRow; i < lastRowThere; i++)
                    {
                        for (int j = this.narrationColumnIndex; j <= this.totalColumnIndex; j++)
                        {
                            this.purchaseSpreadSheet.ActiveSheet.Range[i, j].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Collects the purchase ledger names mapped for each GST rate slab (0, 3, 5, 12, 18 and 28
        /// percent) across all purchase ledger settings.
        /// </summary>
        private List<string> GetPurchaseLedgersFromMappings()
        {
            try
            {
                List<string> purchaseLedgers = new List<string>();
                // If there are no settings, an empty list is returned rather than null.
                if (this.GSTR2BSetting != null && this.GSTR2BSetting.Gstr2BPurchaseLedgerSettings != null)
                {
                    foreach (GSTR2BPurchaseLedgerSetting setting in this.GSTR2BSetting.Gstr2BPurchaseLedgerSettings)
                    {
                        if (string.IsNullOrWhiteSpace(setting.Purchase0Pct) == false)
                        {
                            purchaseLedgers.Add(setting.Purchase0Pct);
                        }
                        if (string.IsNullOrWhiteSpace(setting.Purchase3Pct) == false)
                        {
                            purchaseLedgers.Add(setting.Purchase3Pct);
                        }
                        if (string.IsNullOrWhiteSpace(setting.Purchase5Pct) == false)
                        {
                            purchaseLedgers.Add(setting.Purchase5Pct);
                        }
                        if (string.IsNullOrWhiteSpace(setting.Purchase12Pct) == false)
                        {
                            purchaseLedgers.Add(setting.Purchase12Pct);
                        }
                        if (string.IsNullOrWhiteSpace(setting.Purchase18Pct) == false)
                        {
                            purchaseLedgers.Add(setting.Purchase18Pct);
                        }
                        if (string.IsNullOrWhiteSpace(setting.Purchase28Pct) == false)
                        {
                            purchaseLedgers.Add(setting.Purchase28Pct);
                        }
                    }
                }

                // Distinct drops exact duplicates, so names that differ only in case both stay.
                return purchaseLedgers.Distinct().ToList();
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting purchase ledgers from mappings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
