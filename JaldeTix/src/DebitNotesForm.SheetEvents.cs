/*
 * Drives the debit notes spreadsheet once a workbook loads: it picks the first worksheet, prepares
 * data types and formats, and hooks handlers for editing, pasting, key presses, scrolling and
 * column insertion. Committed edits, pastes and worksheet value changes all feed the same per-cell
 * steps: refresh column positions from the header row, fill GSTIN and place of supply from the
 * supplier name, add a note to unknown supplier names, and recompute the row's round-off and
 * total. Each then refreshes the record count and grand total labels. Shared fields hold the
 * column positions, the first data row and the flags doRunTimeChecks, copyPasteEventTriggered and
 * cellValueChangedEventTriggered. The two flags stop nested handling while the code writes back
 * into the sheet. Two helpers insert missing purchase and tax ledger columns, copy neighbouring
 * styles and report where each column landed.
 */
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;

namespace JaldeTix
{
    public partial class DebitNotesForm : Form
    {
        #region Member variables


        #endregion


        /// <summary>
        /// Handles three shortcuts before normal key processing. Each row change is applied to both
        /// the worksheet and the grid model at the current row, so the two stay the same length and
        /// aligned; changing only one would leave the grid showing rows shifted from the data. The
        /// checks are separate ifs, but KeyData equals only one combination at a time, so at most
        /// one branch runs.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                //checking if press ctrl + shift + plus
                if (e.KeyData == (Keys.Oemplus | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    // Both the main-keyboard and numeric-keypad plus are accepted. One blank row
                    // is inserted at the current row, so with the cursor on row 8 the old row 8
                    // becomes row 9.
                    debitNotesSpreadSheet.ActiveSheet.InsertRow(
                        debitNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    debitNotesSpreadSheet.ActiveGrid.Model.InsertRows(
                        debitNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                //checking if press ctrl + shift + minus
                if (e.KeyData == (Keys.OemMinus | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    // Deletes one row at the current row index, first from the sheet and then from
                    // the grid model, so both lose the same row.
                    debitNotesSpreadSheet.ActiveSheet.DeleteRow(
                        debitNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    debitNotesSpreadSheet.ActiveGrid.Model.RemoveRows(
                        debitNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                //checking if press alt + d
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    // Alt+D copies the value of the cell directly above into the current cell.
                    // Example: with the cursor at row 6, column 4, the cell takes the value of row
                    // 5, column 4.
                    int rowIndex = debitNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = debitNotesSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it, so the copy is skipped there.
                    if (rowIndex > 1)
                    {
                        string upperRowCellValue = debitNotesSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = upperRowCellValue;
                        // Only the changed cell is invalidated, which is enough for the grid to
                        // repaint the new value.
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are logged and shown rather than rethrown, so a failing shortcut is
                // reported instead of propagating out of the key handler.
                string message = "Exception while handling preview key down event. Excpetion: " +
                                 global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                DebitNotesForm._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Wires the grid, sheet and clipboard events handled in this file. It is called from the
        /// workbook-loaded handler after the first worksheet becomes active, so the handlers attach
        /// to that sheet and its grid. Unlike the event handlers, it rethrows after logging, so the
        /// caller's catch reports the failure.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                debitNotesSpreadSheet.ActiveGrid.CurrentCellBeginEdit +=
                    new CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                debitNotesSpreadSheet.ActiveGrid.CurrentCellEndEdit +=
                    new CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                debitNotesSpreadSheet.ActiveSheet.CellValueChanged +=
                    new RangeImpl.CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                // Pasted is raised after the paste completes, so the paste handler reads cells
                // that already hold the pasted values.
                debitNotesSpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                debitNotesSpreadSheet.ActiveGrid.PreviewKeyDown +=
                    new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                // The scroll handler grows the sheet by a block of rows when the view nears the
                // bottom.
                debitNotesSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                debitNotesSpreadSheet.ActiveGrid.Model.ColumnsInserted +=
                    new GridRangeInsertedEventHandler(Model_ColumnsInserted);
            }
            catch (Exception exception)
            {
                DebitNotesForm._logger.Error("Exception while setting read only columns in sheet. Exception: " +
                                             global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs the per-cell steps over the whole pasted block, then refreshes the summary labels
        /// once. copyPasteEventTriggered is set first so the cell-value-changed handler ignores the
        /// writes the helpers make here. The finally block clears the flag on every exit path,
        /// including the two early returns.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                copyPasteEventTriggered = true;
                // A paste that starts above the first data row is skipped entirely, even if part
                // of the block reaches data rows.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                if (doRunTimeChecks == false)
                {
                    return;
                }

                // Only plain cell ranges are processed; other range kinds skip validation and the
                // label refresh.
                if (e.TargetRange.IsCells)
                {
                    // topColIndex and bottomColIndex hold row numbers and the other two hold
                    // columns; topColIndex also serves as the row loop counter.
                    int topColIndex = e.TargetRange.Top, bottomColIndex = e.TargetRange.Bottom, leftColIndex = e.TargetRange.Left, rightColIndex = e.TargetRange.Right;
                    // One progress step per pasted row. A paste over rows 5 to 14 gives a maximum
                    // of 14 - 5 + 1 = 10.
                    ShowProgressBar("Data Validation is in progress", bottomColIndex - topColIndex + 1, false);
                    // Column positions are refreshed before any helper compares the pasted columns
                    // against them.
                    SetColumnIndexes();

                    for (; topColIndex <= bottomColIndex; topColIndex++)
                    {
                        this.IncrementProgressBarValue(1);
                        for (int pasteRangeColIndex = leftColIndex; pasteRangeColIndex <= rightColIndex; pasteRangeColIndex++)
                        {
                            // DisplayText, the formatted text, is passed on here, while the edit
                            // handler passes the cell's Value.
                            string value = debitNotesSpreadSheet.ActiveSheet.Range[topColIndex, pasteRangeColIndex].DisplayText;

                            //Gst IN and Place Of Supply Autocomplete
                            this.PopulateGstInAndPlaceOfSupplyFromSupplierName(topColIndex, pasteRangeColIndex, value);

                            //missing supplier name highlight
                            this.HighlightMissingSupplierName(topColIndex, pasteRangeColIndex, value);

                            //running summary
                            this.PopulateRunningSummary(topColIndex, pasteRangeColIndex, value);
                        }
                    }

                    // The record count and grand total are recomputed once after the loop rather
                    // than once per cell.
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling paste event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                DebitNotesForm._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// After the user commits an edit in the grid, runs the same per-cell steps as the paste
        /// handler for that single cell, then refreshes the summary labels. The progress bar has a
        /// single step, and its message differs when the edited column is the status or status
        /// comments column.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (doRunTimeChecks == false)
                {
                    return;
                }

                // Rows above actualDataStartRow are never validated.
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }

                // These two indexes come from the previous SetColumnIndexes call, because this
                // handler refreshes them only further down.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) ||
                    statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar(
                        $"Refreshing Status Column for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar(
                   $"Data Validation is in progress for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }
                // The single step completes at once; ResetProgressBar at the end clears the bar.
                this.IncrementProgressBarValue(1);

                // Value is passed to the helpers rather than the formatted text. In amount
                // columns, PopulateRunningSummary later tries any non-numeric text as a formula.
                string value = debitNotesSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                SetColumnIndexes();

                //Gst IN and Place Of Supply Autocomplete
                this.PopulateGstInAndPlaceOfSupplyFromSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);

                //missing supplier name highlight
                this.HighlightMissingSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);

                //update running summary
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, value);

                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception exception)
            {
                string message = "Exception while handling cell end edit event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                DebitNotesForm._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Blocks editing of the status and status comments columns by cancelling the edit whenever
        /// row 2 of the column holds either name. It reads the header cell directly rather than the
        /// cached indexes, so it works even before SetColumnIndexes has run.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(debitNotesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                    "StatusComments".Equals(debitNotesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while cell begin edit. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                DebitNotesForm._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// To set the value from left col if a new col is added
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // Walks left, starting at the new column itself, to the nearest column whose row 1
                // is not blank, and copies that row 1 text into the new column. Example: when
                // inserting at column 7, if columns 7 and 6 are blank in row 1 and column 5 holds
                // Purchase, column 7 gets Purchase. If no column to the left has text, nothing is
                // written.
                for (int colIndex = e.InsertAt; colIndex > 0; colIndex--)
                {
                    if (!string.IsNullOrWhiteSpace(debitNotesSpreadSheet.ActiveSheet.Range[1, colIndex].Value))
                    {
                        debitNotesSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = debitNotesSpreadSheet.ActiveSheet.Range[1, colIndex].Value;
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling inserted columns event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                DebitNotesForm._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Keeps rows available ahead of the user by appending a block of rows once scrolling comes
        /// within a threshold of the grid's last row.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The block size is 500 rows and the threshold is 20 rows, both parsed from fixed
                // strings.
                int rowsToBeInserted = Convert.ToInt32("500");
                int thresholdValue = Convert.ToInt32("20");

                int firstLine;
                double firstLineExtent;
                // GetScrollLineIndex gives the first visible line. The index of the line after it
                // is what gets compared with the row count.
                debitNotesSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out firstLine, out firstLineExtent);
                int firstPageIndex = debitNotesSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(firstLine);
                // Example: with RowCount 1000, an index of 980 or more appends 500 rows; below 980
                // nothing happens.
                if (firstPageIndex >= debitNotesSpreadSheet.ActiveGrid.RowCount - thresholdValue)
                {
                    // Rows are added to both the sheet and the grid model at RowCount so that the
                    // two stay aligned.
                    debitNotesSpreadSheet.ActiveSheet.InsertRow(debitNotesSpreadSheet.ActiveGrid.RowCount, rowsToBeInserted);
                    debitNotesSpreadSheet.ActiveGrid.Model.InsertRows(debitNotesSpreadSheet.ActiveGrid.RowCount, rowsToBeInserted);
                    // The new rows then get the sheet's data types and number formats, and the
                    // whole control repaints.
                    this.SetDataTypeOnSheet();
                    this.SetNumberFormat();
                    debitNotesSpreadSheet.Invalidate();
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while handling vsscroll bar value changed event. Excpetion: " +
                                 global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                DebitNotesForm._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Finds each known column by its name in the header row and stores its one-based position
        /// in a shared field used by the handlers and helpers. A name that is not found leaves its
        /// field at the value it already held. A name that appears twice keeps the rightmost match.
        /// The method rethrows after logging, so the calling handler reports the failure.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                // Only columns inside the used range are scanned.
                int colCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colIndex = 0; colIndex < colCount; colIndex++)
                {
                    // Rows and Columns are zero-based arrays, so the column number that Range
                    // expects is colIndex + 1. A name at array position 4 is stored as column 5.
                    if ("Supplier_Name".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        supplierNameColumnIndex = colIndex + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        supplierGstInColumnIndex = colIndex + 1;
                    }
                    else if ("Status".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        statusColumnIndex = colIndex + 1;
                    }
                    else if ("StatusComments".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        statusCommentsColumnIndex = colIndex + 1;
                    }
                    else if ("Narration".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        narrationColumnIndex = colIndex + 1;
                    }
                    else if ("Invoice_Date".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = colIndex + 1;
                    }
                    else if ("DN_Date".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        dnDateColumnIndex = colIndex + 1;
                    }
                    else if ("Invoice_Number".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = colIndex + 1;
                    }
                    else if ("DN_Number".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        dnNumberColumnIndex = colIndex + 1;
                    }
                    else if ("Total".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        // The round-off column is taken to be the one just left of Total. Total
                        // found at position 9 gives totalColumnIndex 10 and roundOffColumnIndex 9.
                        roundOffColumnIndex = colIndex;
                        totalColumnIndex = colIndex + 1;
                    }
                    else if ("Voucher_Type".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        debitChildVoucherTypeColumnIndex = colIndex + 1;
                    }
                    else if ("Nature_of_Return".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        natureOfReturnColumnIndex = colIndex + 1;
                    }
                    else if ("Place_of_Supply".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colIndex + 1;
                    }
                }
            }
            catch (Exception exception)
            {
                DebitNotesForm._logger.Error("Exception while setting column indexes. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reacts to worksheet cell value changes when no handler in this file is already in the
        /// middle of writing. It runs the same steps as the edit handler but on e.NewValue, and
        /// does the supplier highlight before the autocomplete.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (doRunTimeChecks == false)
                {
                    return;
                }

                // Writes made during the paste handler, or by this handler's own helpers, raise
                // this event again. These flags turn those nested calls into no-ops so that
                // validation does not recurse.
                if (copyPasteEventTriggered == true || cellValueChangedEventTriggered == true)
                {
                    return;
                }

                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }

                // Setting a cell to the value it already had changes nothing.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // The flag is set only after every early return, so a skipped event never leaves
                // it set.
                cellValueChangedEventTriggered = true;

                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar(
                        $"Refreshing Status Column for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar(
                   $"Data Validation is in progress for row # {e.Range.Row}.", 1, true);
                }
                this.IncrementProgressBarValue(1);

                // Column positions are refreshed here, after the status check above has used the
                // previous values.
                SetColumnIndexes();
                // A null new value becomes an empty string. In the supplier name column, that
                // clears GSTIN and place of supply and removes any missing-ledger note.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;

                //missing supplier name highlight
                this.HighlightMissingSupplierName(e.Range.Row, e.Range.Column, newValue);

                //Gst IN and Place Of Supply Autocomplete
                this.PopulateGstInAndPlaceOfSupplyFromSupplierName(e.Range.Row, e.Range.Column, newValue);

                PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);

                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                // Cleared after all writes in this handler, so they do not trigger nested
                // validation; the catch block clears it too.
                cellValueChangedEventTriggered = false;
            }
            catch (Exception exception)
            {
                cellValueChangedEventTriggered = false;
                string message = "Exception while handling cell value changed event. Excpetion: " +
                                 global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                DebitNotesForm._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Counts data rows as the span from actualDataStartRow to the last non-blank row, so blank
        /// rows in between still count. Example: with first data row 3 and last filled row 12, the
        /// count is 12 - 3 + 1 = 10. With no filled rows, lastNonEmptyRow stays one above the start
        /// and the label shows 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int rowCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int colCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int lastNonEmptyRow = actualDataStartRow - 1;
                // The loop runs through row rowCount, the used range's row count, and tests every
                // used-range column of each row for content.
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    if (!debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, colCount].IsBlank)
                    {
                        lastNonEmptyRow = rowIndex;
                    }
                }

                lblTotalRecord.Text = "Total Records: " +
                                      (lastNonEmptyRow - actualDataStartRow + 1);
            }
            catch (Exception exception)
            {
                DebitNotesForm._logger.Error("Exception while setting total records. Exception: " +
                                             global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Sums every parseable value in the Total column from the first data row down. The sum is
        /// formatted by stringUtility and shown in the total amount label. Blank or non-numeric
        /// cells are skipped rather than failing the sum. When the used range has no rows, the
        /// label is left unchanged.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int rowCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount > 0)
                {
                    decimal totalAmount = 0;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        decimal value;
                        // totalColumnIndex comes from SetColumnIndexes, which each caller in this
                        // file runs first.
                        if (decimal.TryParse(debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out value))
                        {
                            totalAmount += value;
                        }
                    }

                    string finalValue = this.stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " +
                                          finalValue;
                }
            }
            catch (Exception exception)
            {
                DebitNotesForm._logger.Error("Exception while setting total records. Exception: " +
                                             global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Recomputes one row's round-off and total cells when an amount column between Narration
        /// and the round-off column changes. Columns from Narration up to, but not including, the
        /// round-off column are summed from their displayed text. The edited column is the
        /// exception: its contribution comes from RoundingCellValue. The sum then goes through
        /// numberUtility.GetRoundOffAndTotalValues with the current round-off setting. The method
        /// rethrows after logging.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int rowCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // For a column right of Narration whose new value is not a number, the text is
                // tried as a formula in the sheet's calculation engine, which is enabled first. If
                // the result parses as a decimal, it replaces newValue.
                if (narrationColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && !decimal.TryParse(newValue, out decimal val))
                {
                    debitNotesSpreadSheet.ActiveSheet.EnableSheetCalculations();
                    decimal result;
                    if (decimal.TryParse(debitNotesSpreadSheet.ActiveSheet.CalcEngine.ParseAndComputeFormula(newValue), out result))
                    {
                        newValue = result.ToString();
                    };
                }

                // A -1 narration or round-off index skips the update. It is also skipped for a
                // column whose row 1 text is Total, and for a sheet with no used rows.
                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && currentColumnIndex < roundOffColumnIndex
                    && !"Total".Equals(debitNotesSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value)
                    && rowCount > 0)
                {
                    decimal totalAmount = 0;
                    // Example: with Narration at 5 and round-off at 9, editing column 7 sums the
                    // displayed numbers in columns 5, 6 and 8, then adds RoundingCellValue for
                    // column 7. Text that does not parse, such as the narration itself, adds
                    // nothing.
                    for (int colIndex = narrationColumnIndex; colIndex < roundOffColumnIndex; colIndex++)
                    {
                        decimal value;
                        if (colIndex != currentColumnIndex && decimal.TryParse(debitNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, colIndex].DisplayText, out value))
                        {
                            totalAmount += value;
                        }
                    }

                    decimal rounedUpValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    totalAmount += rounedUpValue;

                    decimal roundedTotalAmount, roundOffAmount;
                    // The rounded total and the round-off amount come back as out values and are
                    // written into their own columns in this row.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalAmount, out roundedTotalAmount, out roundOffAmount);

                    debitNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffAmount.ToString();
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                    debitNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = roundedTotalAmount.ToString();
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                }
            }
            catch (Exception exception)
            {
                DebitNotesForm._logger.Error("Exception while populating running summary. Exception: " +
                                             global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs only when the edited column is the supplier name column. It looks the name up in
        /// SupplierNameToGSTINMap and writes the ledger's PartyGSTIN and State into the same row's
        /// GSTIN and place of supply columns. A blank name, a name missing from the map or a null
        /// entry clears both cells. A blank field on a found ledger clears its own cell, so values
        /// from an earlier supplier do not remain.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromSupplierName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (supplierNameColumnIndex.Equals(colIndex))
                {
                    // The lookup uses newValue as given, with no trimming or case change, so
                    // matching follows the map's own key comparison.
                    if (!string.IsNullOrWhiteSpace(newValue) && SupplierNameToGSTINMap.ContainsKey(newValue) && SupplierNameToGSTINMap[newValue] != null)
                    {
                        string gstin = string.Empty;
                        string placeOfSupply = string.Empty;
                        var ledger = SupplierNameToGSTINMap[newValue];
                        gstin = ledger.PartyGSTIN;
                        placeOfSupply = ledger.State;

                        if (!string.IsNullOrWhiteSpace(gstin))
                        {
                            this.debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = gstin;
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }
                        else
                        {
                            this.debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(placeOfSupply))
                        {
                            this.debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            this.debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        this.debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        this.debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                DebitNotesForm._logger.Error("Exception while populating gstIn and place of supply from supplier name. Exception: " +
                                             global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds a cell note to a supplier name that matches no ledger in PurchasePartyNameLedgers,
        /// and removes an existing note once the name matches or is blank. Names are matched
        /// without regard to case by comparing upper-cased text, and ledgers that are null or have
        /// no name are passed over. The method acts only when row 2 of the column reads
        /// Supplier_Name and ledgersMap has that list; otherwise the cell is left alone.
        /// </summary>
        private void HighlightMissingSupplierName(int currentRowIndex, int currentColumnIndex, string supplierName)
        {
            try
            {
                //missing supplier name highlight
                if ("Supplier_Name".Equals(debitNotesSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    List<Ledger> ledgerList = ledgersMap["PurchasePartyNameLedgers"];
                    bool removeComment = false;

                    // With an empty ledger list the loop never runs, so any value, even a blank
                    // one, gets the note.
                    foreach (var ledger in ledgerList)
                    {
                        if (string.IsNullOrWhiteSpace(supplierName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && supplierName.ToUpper().Equals(ledger.Name.ToUpper())))
                        {
                            removeComment = true;
                            break;
                        }
                    }

                    if (!removeComment)
                    {
                        debitNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text =
                            "Ledger does not exists in tally.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (debitNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        // Removal is attempted only when a note exists, so a matched name in a
                        // cell without a note causes no write or repaint.
                        debitNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                DebitNotesForm._logger.Error("Exception while highlighting missing supplier name. Exception: " +
                                             global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Prepares the sheet each time a workbook finishes loading. It makes the first worksheet
        /// active and sets its maximum row count, then runs the setup steps in a fixed order.
        /// Events are hooked after data types are set and before LoadDebitNotesEntities runs, so
        /// the handlers are already attached during that call. Each handler still checks
        /// doRunTimeChecks before validating.
        /// </summary>
        private void debitNotesSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                if (debitNotesSpreadSheet.Workbook != null && debitNotesSpreadSheet.Workbook.Worksheets != null && debitNotesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // SetCellEvents below attaches handlers to ActiveSheet, so the sheet has to be
                    // chosen first.
                    debitNotesSpreadSheet.ActiveSheet = debitNotesSpreadSheet.Workbook.Worksheets[0];
                    this.SetSheetMaxRowCount();
                }

                // Events, data types and formats are set up when the loaded workbook produced at
                // least one grid.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    this.ResetStatusColumnBackColor();
                    this.SetDataTypeOnSheet();
                    this.SetCellEvents();
                    this.SetNumberFormat();
                    this.LoadDebitNotesEntities();
                }
            }
            catch (Exception exception)
            {
                string message = "Excetpion while handling workbook loaded event. Exception: " +
                                 global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                DebitNotesForm._logger.Error(message);
                this.ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Inserts one column for each name from GetMissingTaxLedgerColumns, starting at the index
        /// from GetLastTaxLedgerIndex and moving right. It returns each name with the column it was
        /// placed in. Each new column gets Duties and Taxes in row 1, the ledger name in row 2, and
        /// on every used row the cell style of the column to its left. A sheet with no used rows
        /// returns an empty map and inserts nothing.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> insertedColumnsMap = new Dictionary<string, int>();
                List<string> missingLedgerColumns = GetMissingTaxLedgerColumns();
                int rowCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return insertedColumnsMap;
                }

                int taxLedgerColIndex = this.GetLastTaxLedgerIndex();
                // Example: a start index of 12 with missing names A and B puts A in column 12 and
                // B in column 13; the increment keeps the names in list order. A name repeated in
                // the list gets a column each time, and the map keeps the last column.
                foreach (var ledgerName in missingLedgerColumns)
                {
                    debitNotesSpreadSheet.ActiveSheet.InsertColumn(taxLedgerColIndex);
                    debitNotesSpreadSheet.ActiveSheet.Range[1, taxLedgerColIndex].CellStyle = debitNotesSpreadSheet.ActiveSheet.Range[1, taxLedgerColIndex - 1].CellStyle;
                    debitNotesSpreadSheet.ActiveSheet.Range[1, taxLedgerColIndex].Value = "Duties and Taxes";
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(1, taxLedgerColIndex);
                    debitNotesSpreadSheet.ActiveSheet.Range[2, taxLedgerColIndex].CellStyle = debitNotesSpreadSheet.ActiveSheet.Range[2, taxLedgerColIndex - 1].CellStyle;
                    debitNotesSpreadSheet.ActiveSheet.Range[2, taxLedgerColIndex].Value = ledgerName;
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(2, taxLedgerColIndex);

                    // Copying each used row's style from its left neighbour makes the new column
                    // match the adjacent ledger column in fill and format.
                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, taxLedgerColIndex].CellStyle = debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, taxLedgerColIndex - 1].CellStyle;
                    }

                    insertedColumnsMap[ledgerName] = taxLedgerColIndex;
                    ++taxLedgerColIndex;
                }

                return insertedColumnsMap;
            }
            catch (Exception exception)
            {
                DebitNotesForm._logger.Error("Exception while adding missing Purchase ledger columns. Exception: " +
                                             global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Works like AddMissingTaxLedgerColumns, but for names from
        /// GetMissingPurchaseLedgerColumns. It starts at GetLastPurchaseLedgerIndex and puts
        /// Purchase in row 1. It returns the name-to-column map, which is empty when the sheet has
        /// no used rows.
        /// </summary>
        private Dictionary<string, int> AddMissingPurchaseLedgerColumns()
        {
            try
            {
                Dictionary<string, int> insertedColumnsMap = new Dictionary<string, int>();
                List<string> missingLedgerColumns = GetMissingPurchaseLedgerColumns();
                int rowCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return insertedColumnsMap;
                }

                int purchaseLedgerColIndex = this.GetLastPurchaseLedgerIndex();
                foreach (var ledgerName in missingLedgerColumns)
                {
                    debitNotesSpreadSheet.ActiveSheet.InsertColumn(purchaseLedgerColIndex);
                    debitNotesSpreadSheet.ActiveSheet.Range[1, purchaseLedgerColIndex].CellStyle = debitNotesSpreadSheet.ActiveSheet.Range[1, purchaseLedgerColIndex - 1].CellStyle;
                    debitNotesSpreadSheet.ActiveSheet.Range[1, purchaseLedgerColIndex].Value = "Purchase";
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(1, purchaseLedgerColIndex);
                    debitNotesSpreadSheet.ActiveSheet.Range[2, purchaseLedgerColIndex].CellStyle = debitNotesSpreadSheet.ActiveSheet.Range[2, purchaseLedgerColIndex - 1].CellStyle;
                    debitNotesSpreadSheet.ActiveSheet.Range[2, purchaseLedgerColIndex].Value = ledgerName;
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(2, purchaseLedgerColIndex);

                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerColIndex].CellStyle = debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerColIndex - 1].CellStyle;
                    }

                    // Each recorded index is the column's position at insertion time; any later
                    // column inserted to its left moves it one place right.
                    insertedColumnsMap[ledgerName] = purchaseLedgerColIndex;
                    ++purchaseLedgerColIndex;
                }

                return insertedColumnsMap;
            }
            catch (Exception exception)
            {
                DebitNotesForm._logger.Error("Exception while adding missing Purchase ledger columns. Exception: " +
                                             global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
