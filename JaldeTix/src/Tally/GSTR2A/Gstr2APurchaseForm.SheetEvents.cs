/*
 * Keeps a purchase spreadsheet's derived values current as the user edits it. `SetCellEvents`
 * attaches handlers for begin and end of a cell edit, value changes, paste, key presses, vertical
 * scrolling and column insertion. The edit, change and paste handlers pass each touched row,
 * column and value to supplier-ledger highlighting, GSTIN and place-of-supply population and
 * per-row round-off and total calculation. They then refresh the record-count and total-amount
 * labels. Columns are found by matching header text, and the results are stored in shared index
 * fields where -1 means "not found". The flags `doRunTimeChecks`, `copyPasteEventTriggered` and
 * `cellValueChangedEventTriggered` decide whether a handler does any work.
 */
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using Utility;
using BusinessEntity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;
using log4net;
using BusinessEntity.GSTR2A;

namespace JaldeTix.Tally.GSTR2A
{
    public partial class Gstr2APurchaseForm : Form
    {
        #region Set invoice date column as Date Type
        /// <summary>
        /// Finds the `Invoice_Date` column by its header text and puts date-only validation on that
        /// column for every data row in the grid.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                // The grid row count is captured before the loop, so rows added later (for example
                // by scrolling) do not get this validation unless the method runs again.
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // `Rows[1]` is the second entry of a zero-based array. The header loop walks its
                // columns from zero, so `index + 1` converts to the 1-based column numbers that
                // `Range[row, column]` uses.
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int index = 0; index < columnCount; index++)
                {
                    if ("Invoice_Date".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        invoiceDateColumnIndex = index + 1;
                        // Stops at the first match, so if two columns carry the same header, the
                        // leftmost one gets the validation.
                        break;
                    }
                }
                // Relies on the field holding -1 when no column has been found. A value left from
                // an earlier call is not cleared here, so a header that has since been removed is
                // not detected.
                if (invoiceDateColumnIndex == -1)
                {
                    ShowErrorMessage("Invoice_Date column does not exists.", true);
                    return;
                }
                // The bound is `rowCount + 1` exclusive, so the last grid row is included. With
                // `actualDataStartRow` = 3 and 100 grid rows, rows 3 to 100 each get a validation
                // rule.
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    var dataValidation = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DataValidation;
                    dataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.Date;
                    dataValidation.ErrorBoxText = "Only Date values are allowed.";
                    dataValidation.ErrorBoxTitle = "Error";
                    // The Stop style rejects a non-date entry outright, rather than only warning
                    // about it.
                    dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // Setting the lower bound to serial 1 (the first spreadsheet date) lets any
                    // real date pass. The check is then only that the value is a date.
                    dataValidation.FirstFormula = "1";
                    dataValidation.ShowPromptBox = true;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion

        #region Cell events

        /// <summary>
        /// Attaches every cell, paste, key, scroll and column-insert handler. C# `+=` adds a new
        /// subscription on each call, so calling this more than once makes every handler run once
        /// per subscription.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                purchaseSpreadSheet.ActiveGrid.CurrentCellBeginEdit += new CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                purchaseSpreadSheet.ActiveGrid.CurrentCellEndEdit += new CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                purchaseSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                purchaseSpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                purchaseSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                purchaseSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                purchaseSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        private void Model_ColumnsRemoved(object sender, GridRangeRemovedEventArgs e)
        {
        }

        /// <summary>
        /// Gives a newly inserted column the row 1 value of the nearest non-blank column at or to
        /// the left of the insertion point.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // The walk starts at the inserted column itself. If that column is blank, it moves
                // left until a non-blank row 1 cell is found. For example, inserting at column 5
                // when column 5 is blank and column 4 holds "Cess" writes "Cess" into row 1 of
                // column 5. If every cell down to column 1 is blank, nothing is written.
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = purchaseSpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Grows the sheet while the user scrolls, so there are always empty rows below the visible
        /// area.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Adds 500 rows at a time, once the next scroll line comes within 20 rows of the
                // grid's last row.
                int rowsToAdd = Convert.ToInt32("500");
                int maxRowNumberDifferenceBeforeAddingNewRows = Convert.ToInt32("20");
                int firstScrollLineInPixel;
                double rowLineScrolled;
                purchaseSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out firstScrollLineInPixel, out rowLineScrolled);
                int actualNextScrollLineIndex = purchaseSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(firstScrollLineInPixel);
                // Example: with a RowCount of 1000, rows are added once the next scroll line index
                // reaches 980.
                if (actualNextScrollLineIndex >= purchaseSpreadSheet.ActiveGrid.RowCount - maxRowNumberDifferenceBeforeAddingNewRows)
                {
                    // Rows are inserted at the end of the worksheet and also into the grid model,
                    // so the sheet data and the grid row count grow together.
                    purchaseSpreadSheet.ActiveSheet.InsertRow(purchaseSpreadSheet.ActiveGrid.RowCount, rowsToAdd);
                    purchaseSpreadSheet.ActiveGrid.Model.InsertRows(purchaseSpreadSheet.ActiveGrid.RowCount, rowsToAdd);
                    // `SetNumberFormat` walks every grid row, so calling it here gives the new
                    // rows the same two-decimal format as the existing ones. The set-data-type
                    // call is made in the same place, for the same newly added rows.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    purchaseSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Keyboard shortcuts: Ctrl+Shift+plus inserts a row at the current cell, Ctrl+Shift+minus
        /// deletes the current row, and Alt+D copies the value from the cell above. `KeyData` is
        /// compared exactly, so any extra modifier keeps a shortcut from firing.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // The check accepts both the numeric-keypad key and the main-keyboard key for
                // plus.
                if ((e.KeyData == (Keys.Shift | Keys.Control | Keys.Add)) ||
                    (e.KeyData == (Keys.Shift | Keys.Control | Keys.Oemplus)))
                {
                    // The row is inserted into both the worksheet and the grid model at the same
                    // index, so the two stay aligned.
                    purchaseSpreadSheet.ActiveSheet.InsertRow(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseSpreadSheet.ActiveGrid.Model.InsertRows(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if ((e.KeyData == (Keys.Shift | Keys.Control | Keys.Subtract)) ||
                    (e.KeyData == (Keys.Shift | Keys.Control | Keys.OemMinus)))
                {
                    // As with insertion, the row is removed from both the worksheet and the grid
                    // model.
                    purchaseSpreadSheet.ActiveSheet.DeleteRow(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseSpreadSheet.ActiveGrid.Model.RemoveRows(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData.Equals(Keys.Alt | Keys.D))
                {
                    int currentRowIndex = purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int currentColumnIndex = purchaseSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it to copy from, so Alt+D does nothing there.
                    if (currentRowIndex > 1)
                    {
                        // The copy is made from the cell's raw `Value`, not its display text, and
                        // is written straight into the cell.
                        string cellValue = purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex - 1, currentColumnIndex].Value;
                        purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Value = cellValue;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #endregion

        /// <summary>
        /// Reruns validation and totals for a single cell whose value changed. It returns early
        /// when run-time checks are off, when a paste is in progress, when a change from this
        /// handler is already being processed, when the cell is above the data rows, or when the
        /// value did not change.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                    return;
                // `CopyPaste_Pasted` handles pasted ranges as a whole, so the per-cell changes a
                // paste raises are skipped here to avoid doing the work twice.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                    return;

                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }

                // Uses `object.Equals`, so two nulls count as equal and a cell that is re-entered
                // with the same value does nothing.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // The calls below write round-off and total cells. Any `CellValueChanged` events
                // those writes raise meet this flag and return at the guard above, instead of
                // starting a nested recalculation.
                cellValueChangedEventTriggered = true;
                // Edits in the Status or StatusComments columns show a "Refreshing Status Column"
                // message. Every other column shows the data-validation message.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }
                IncrementProgressBarValue(1);
                // A null new value, for example after a cell is cleared, becomes an empty string
                // before it is passed on.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                HighlightMissingSupplierName(e.Range.Row, e.Range.Column, newValue);
                // Column indexes are refreshed before the GSTIN and running-summary steps, because
                // `PopulateRunningSummary` reads `narrationColumnIndex`, `roundOffColumnIndex` and
                // `totalColumnIndex`.
                SetColumnIndexes();
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.Range.Row, e.Range.Column, newValue);
                PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);
                // The record count and total amount are recomputed over the whole sheet, not just
                // the changed row.
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // The flag is cleared in the catch block as well. If it stayed true after a
                // failure, every later value change would be ignored.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string errorMessage = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #region Copy Paste Event

        /// <summary>
        /// Runs validation and totals for every cell in a pasted range, then refreshes the summary
        /// labels once for the whole paste.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // The flag is set before the early returns. The finally block clears it on every
                // exit path, including those returns and any exception.
                copyPasteEventTriggered = true;
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                if (!doRunTimeChecks)
                    return;

                // Only cell ranges are processed; other target range kinds fall through without
                // any recalculation.
                if (e.TargetRange.IsCells)
                {
                    int topRowIndex = e.TargetRange.Top;
                    int bottomRowIndex = e.TargetRange.Bottom;
                    int leftColumnIndex = e.TargetRange.Left;
                    int rightColumnIndex = e.TargetRange.Right;

                    // The progress bar counts rows, so a paste into rows 5 to 14 has a maximum of
                    // 10 and advances once per row.
                    ShowProgressBar("Data Validation is in progress", bottomRowIndex - topRowIndex + 1, false);

                    SetColumnIndexes();
                    for (int rowIndex = topRowIndex; rowIndex <= bottomRowIndex; rowIndex++)
                    {
                        IncrementProgressBarValue(1);
                        for (int columnIndex = leftColumnIndex; columnIndex <= rightColumnIndex; columnIndex++)
                        {
                            // Pasted values are read as display text, while the end-edit handler
                            // reads the raw `Value`.
                            string newValue = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                            PopulateGstInAndPlaceOfSupplyFromSupplierName(rowIndex, columnIndex, newValue);
                            HighlightMissingSupplierName(rowIndex, columnIndex, newValue);
                            PopulateRunningSummary(rowIndex, columnIndex, newValue);
                        }
                    }
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        #endregion

        #region Cell End Edit

        /// <summary>
        /// Runs the same per-cell steps as the value-changed handler when the user finishes editing
        /// a cell, reading the new value from the sheet. It has no re-entry flag, so it also runs
        /// when `CellValueChanged` has already handled the same edit.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                    return;
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }

                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 1, true);
                }
                IncrementProgressBarValue(1);
                SetColumnIndexes();
                // `SetColumnIndexes` runs before this point, so the column fields are current when
                // the populate steps read them.
                string newValue = purchaseSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                HighlightMissingSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }

            catch (Exception ex)
            {
                string errorMessage = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Checks every non-blank data row's supplier name against the `PurchasePartyNameLedgers`
        /// list. It adds a cell comment where no ledger matches and removes an existing comment
        /// where one does.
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
                // There is no break, so if the header appears more than once, the rightmost match
                // sets `supplierNameColumnIndex`.
                for (int index = 0; index < columnCount; index++)
                {
                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        supplierNameColumnIndex = index + 1;
                    }
                }
                if (supplierNameColumnIndex != -1)
                {
                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    // The upper bound is exclusive, so the grid's last row is not checked.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        // A row counts as non-blank if any cell from column 1 to the header row's
                        // column count holds data. Fully blank rows are skipped.
                        if (!purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            string supplierName = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                            // If the ledger map has no `PurchasePartyNameLedgers` entry, no
                            // comment is added or removed.
                            if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                            {
                                var supplierLedgers = ledgersMap["PurchasePartyNameLedgers"];
                                bool supplierLedgerExists = false;
                                foreach (var ledger in supplierLedgers)
                                {
                                    // A blank supplier name counts as a match on the first ledger,
                                    // so blank names are not flagged. This only happens when the
                                    // list has at least one entry: with an empty list the loop
                                    // never runs, and even a blank name gets the comment. Names
                                    // are compared case-insensitively through `ToUpper`.
                                    if (string.IsNullOrWhiteSpace(supplierName) ||
                                        (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) &&
                                        supplierName.ToUpper().Equals(ledger.Name.ToUpper())))
                                    {
                                        supplierLedgerExists = true;
                                        break;
                                    }
                                }
                                if (!supplierLedgerExists)
                                {
                                    // The comment marks the cell, and invalidating the cell
                                    // redraws it so the marker shows at once.
                                    var comment = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].AddComment();
                                    comment.Text = "Ledger does not exists in tally.";
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                }
                                else
                                {
                                    // Comments are only removed when one is present, which avoids
                                    // an unneeded redraw.
                                    if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Comment != null)
                                    {
                                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Comment.Remove();
                                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                    }
                                }
                            }
                        }


                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while highlighting missing supplier names. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Single-cell form of the supplier check, used by the edit, change and paste handlers. It
        /// does nothing unless row 2 of the given column holds the `Supplier_Name` header, so edits
        /// in other columns return at once.
        /// </summary>
        private void HighlightMissingSupplierName(int currentRowIndex, int currentColumnIndex, string supplierName)
        {
            try
            {
                if (!"Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    return;
                }
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    var supplierLedgers = ledgersMap["PurchasePartyNameLedgers"];
                    bool supplierLedgerExists = false;
                    foreach (var ledger in supplierLedgers)
                    {
                        // Uses the same rules as the full-sheet scan: a blank name counts as found
                        // whenever the ledger list is non-empty, and the comparison ignores case.
                        if (string.IsNullOrWhiteSpace(supplierName) ||
                            (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) &&
                            supplierName.ToUpper().Equals(ledger.Name.ToUpper())))
                        {
                            supplierLedgerExists = true;
                            break;
                        }
                    }
                    if (!supplierLedgerExists)
                    {
                        var comment = purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        comment.Text = "Ledger does not exists in tally.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion

        #region Set Total Records and Amount

        /// <summary>
        /// Shows the number of data rows up to the last non-blank row. Blank rows between data rows
        /// are still counted.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                // The loop treats the used range's row count as the last row number to check.
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Starting one row above the data means that, when no data row is found, the count
                // works out to zero.
                int lastNonEmptyRowIndex = actualDataStartRow - 1;
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    if (!purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        lastNonEmptyRowIndex = rowIndex;
                    }
                }
                // Example: with `actualDataStartRow` = 3 and the last non-blank row at 10, the
                // label shows (10 - 3) + 1 = 8, even if some rows between 3 and 10 are empty.
                lblTotalRecord.Text = "Total Records: " + ((lastNonEmptyRowIndex - actualDataStartRow) + 1).ToString();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Sums the Total column over the data rows and shows the result, formatted as local
        /// currency, in the total-amount label.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // When the used range is empty, the label keeps whatever it showed before.
                if (rowCount > 0)
                {
                    decimal totalValue = 0;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        // Cells that do not parse as a decimal, including blanks and text, are
                        // skipped rather than counted as zero. The result depends on
                        // `totalColumnIndex` having been set by `SetColumnIndexes` or
                        // `SetNumberFormat`.
                        if (decimal.TryParse(purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out decimal cellValue))
                        {
                            totalValue += cellValue;
                        }
                    }
                    string totalValueLocalCurrencyText = stringUtility.GetLocalCurrencyData(totalValue);
                    lblTotalAmount.Text = "Total Amount: " + totalValueLocalCurrencyText;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion

        #region Set Sale Specific Column Indexes

        /// <summary>
        /// Maps header texts to the shared column index fields by scanning the header row. A header
        /// that is not found leaves its field at its previous value.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int index = 0; index < columnCount; index++)
                {
                    if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = index + 1;
                    }
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        narrationColumnIndex = index + 1;
                    }
                    if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        supplierGstInColumnIndex = index + 1;
                    }
                    if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        placeOfSupplyColumnIndex = index + 1;
                    }
                    if ("Trade/Legal name of the Supplier".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        tradeLegalNameoftheSupplierIndex = index + 1;
                    }
                    if ("Cess".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        cessColumnIndex = index + 1;
                    }
                    // The rate column is recognised with or without a space before "(%)".
                    if ("Rate (%)".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText) ||
                        "Rate(%)".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        rateCommaPctIndex = index + 1;
                    }
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        // The round-off column is taken to be the column just left of Total. If
                        // the Total header is at zero-based position 14, the total column is 15
                        // and the round-off column is 14.
                        roundOffColumnIndex = index;
                        totalColumnIndex = index + 1;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting column indexes. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion

        #region Running Summary

        /// <summary>
        /// Recomputes a row's round-off and total whenever a cell between Narration and the
        /// round-off column changes. The other amount cells on the row are added up, and
        /// `numberUtility` splits the sum into a rounded total and a round-off value, which are
        /// written back to the sheet.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // A non-numeric value typed right of Narration is treated as a formula. Sheet
                // calculation is switched on so the calc engine can evaluate it, and a numeric
                // result replaces `newValue`.
                if (narrationColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && !decimal.TryParse(newValue, out decimal dummyValue))
                {
                    purchaseSpreadSheet.ActiveSheet.EnableSheetCalculations();
                    string valueAsStr = purchaseSpreadSheet.ActiveSheet.CalcEngine.ParseAndComputeFormula(newValue);
                    if (decimal.TryParse(valueAsStr, out decimal value))
                    {
                        newValue = value.ToString();
                    }
                }

                // Recalculation only happens when both anchor columns are known and the edited
                // column lies strictly between them. Editing the round-off or Total column does
                // not trigger it.
                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 &&
                    currentColumnIndex > narrationColumnIndex && currentColumnIndex < roundOffColumnIndex &&
                    !"Total".Equals(purchaseSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) && rowCount > 0)
                {
                    decimal totalValue = 0;
                    // Example: with Narration at column 10 and Total at 16 (so round-off is 15),
                    // an edit in column 12 adds up the numeric display text of columns 10, 11, 13
                    // and 14. The Narration cell is inside the range but only adds to the sum if
                    // it parses as a number.
                    for (int columnIndex = narrationColumnIndex; columnIndex < roundOffColumnIndex; columnIndex++)
                    {
                        if (columnIndex != currentColumnIndex && decimal.TryParse(purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, columnIndex].DisplayText, out decimal value))
                        {
                            totalValue += value;
                        }
                    }
                    // The edited cell is left out of the loop above, and its contribution is added
                    // here through `RoundingCellValue`.
                    decimal roundingValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    totalValue += roundingValue;

                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalValue, out decimal total, out decimal roundOffValue);

                    // These writes raise value-changed events. Under
                    // `ActiveSheet_CellValueChanged` they are absorbed by
                    // `cellValueChangedEventTriggered`.
                    purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffValue.ToString();
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);
                    purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = total.ToString();
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                }

            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion

        #region  Cell Begin Edit

        /// <summary>
        /// Cancels editing in columns whose row 2 header is Status or StatusComments, so users
        /// cannot type into those cells directly.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                    "StatusComments".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #endregion

        #region Number Format
        /// <summary>
        /// Gives every cell from the first data row to the grid's last row, across the columns from
        /// Narration to Total inclusive, a two-decimal number format. Along the way it also sets
        /// `narrationColumnIndex` and `totalColumnIndex`, which other methods read.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    else if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                }
                // If either header is missing and its field is still -1, no formatting is applied.
                if (narrationColumnIndex != -1 && totalColumnIndex != -1)
                {
                    // Example: with Narration at 10, Total at 16, data starting at row 3 and a
                    // RowCount of 500, cells in rows 3 to 499 and columns 10 to 16 receive "0.00".
                    for (int index = this.actualDataStartRow; index < rowCount; index++)
                    {
                        for (int columnIndex = narrationColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[index, columnIndex].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
        #endregion

        #region Get Purchase Ledgers from mapping

        /// <summary>
        /// Collects the purchase ledger names set for each GST rate slot across all GSTR2A purchase
        /// ledger settings.
        /// </summary>
        private List<string> GetPurchaseLedgersFromMappings()
        {
            try
            {
                List<string> purchaseLedgersFromMappings = new List<string>();

                // With no settings, or no purchase ledger list, the method returns an empty list
                // rather than null.
                if (GSTR2ASetting != null && GSTR2ASetting.Gstr2APurchaseLedgerSettings != null)
                {
                    foreach (GSTR2APurchaseLedgerSetting purchaseLedgerSetting in GSTR2ASetting.Gstr2APurchaseLedgerSettings)
                    {
                        if (!string.IsNullOrWhiteSpace(purchaseLedgerSetting.Purchase0Pct))
                        {
                            purchaseLedgersFromMappings.Add(purchaseLedgerSetting.Purchase0Pct);
                        }
                        if (!string.IsNullOrWhiteSpace(purchaseLedgerSetting.Purchase3Pct))
                        {
                            purchaseLedgersFromMappings.Add(purchaseLedgerSetting.Purchase3Pct);
                        }
                        if (!string.IsNullOrWhiteSpace(purchaseLedgerSetting.Purchase5Pct))
                        {
                            purchaseLedgersFromMappings.Add(purchaseLedgerSetting.Purchase5Pct);
                        }
                        if (!string.IsNullOrWhiteSpace(purchaseLedgerSetting.Purchase12Pct))
                        {
                            purchaseLedgersFromMappings.Add(purchaseLedgerSetting.Purchase12Pct);
                        }
                        if (!string.IsNullOrWhiteSpace(purchaseLedgerSetting.Purchase18Pct))
                        {
                            purchaseLedgersFromMappings.Add(purchaseLedgerSetting.Purchase18Pct);
                        }
                        if (!string.IsNullOrWhiteSpace(purchaseLedgerSetting.Purchase28Pct))
                        {
                            purchaseLedgersFromMappings.Add(purchaseLedgerSetting.Purchase28Pct);
                        }
                    }
                }
                // `Distinct` removes repeated names using case-sensitive string equality and keeps
                // the order of first appearance, so names that differ only in case both stay.
                return purchaseLedgersFromMappings.Distinct().ToList();
            }
            catch (Exception e)
            {
                _logger.Error("Excpetion while getting purchase ledgers from mappings. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion
    }
}
