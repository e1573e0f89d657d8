/*
 * Reacts to edits, pastes, key presses, scrolling and column insertion on the credit-notes
 * spreadsheet, and keeps derived cells and summary labels up to date. Edit, value-change and paste
 * handlers first refresh the cached column positions from the header row with SetColumnIndexes,
 * then fill GSTIN and place of supply from the customer name, flag unknown customer ledgers with
 * cell comments and recompute the row's round-off and total. After that they refresh the
 * record-count and amount labels. The flags copyPasteEventTriggered and
 * cellValueChangedEventTriggered stop the value-change handler from running again while these
 * helpers write cells. A button walks through the flagged cells one click at a time.
 */
using BusinessEntity;
using BusinessEntity.QuickBooks;
using log4net;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class CreditNotesForm : Form
    {
        #region Variables

        #endregion

        #region Sev Specific Methods for Credit Notes Sheet.

        /// <summary>
        /// Returns each column whose first used-range row reads "Sales", keyed by the text in the
        /// second row, with the zero-based position plus one as the 1-based column number used by
        /// Range[row, col]. If two such columns share a second-row name, the later column wins.
        /// </summary>
        private Dictionary<string, int> GetSalesColumnsInSheet()
        {
            try
            {
                var saleColumnInfo = new Dictionary<string, int>();

                // An empty sheet has no header rows to read, so an empty map is returned instead
                // of indexing Rows[0].
                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return saleColumnInfo; }

                var columns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int colIndex = 0; colIndex < columns; colIndex++)
                {
                    if ("Sales".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        saleColumnInfo[creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText] = colIndex + 1;
                    }
                }
                return saleColumnInfo;
            }
            catch (Exception ex)
            {
                _logger.Error($"Excetpion while lgetting all sales columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Collects tax names used by the loaded credit notes that have no matching tax column in
        /// the sheet. Each name appears once, in first-seen order. Null notes, notes without taxes,
        /// null tax entries and blank names are skipped.
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                var listOfMissingTaxLedgers = new List<string>();

                var allTaxColumns = GetTaxColumnsInSheet().Keys.ToList();

                foreach (var creditNoteEntity in CreditNotesEntities)
                {
                    if (creditNoteEntity == null) { continue; }

                    if (creditNoteEntity.TaxEntities == null || !creditNoteEntity.TaxEntities.Any()) { continue; }

                    foreach (var taxEntity in creditNoteEntity.TaxEntities)
                    {
                        if (taxEntity == null || string.IsNullOrWhiteSpace(taxEntity.TaxName)) { continue; }

                        // Matching is exact and case-sensitive. The second check keeps a tax
                        // shared by several notes from being listed twice.
                        if (!allTaxColumns.Contains(taxEntity.TaxName) && !listOfMissingTaxLedgers.Contains(taxEntity.TaxName))
                        {
                            listOfMissingTaxLedgers.Add(taxEntity.TaxName);
                        }
                    }
                }

                return listOfMissingTaxLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting missing tax ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Makes the Status and StatusComments columns read-only by cancelling any edit that starts
        /// in a column whose second-row header has one of those names. The grid column index is
        /// used directly as the sheet column.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(creditNotesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                   "StatusComments".Equals(creditNotesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                var msg = $"Exception while cell begin edit. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
        }

        /// <summary>
        /// Gives a newly inserted column the row-1 group header of the nearest non-blank column at
        /// or to its left, so a column inserted inside the "Sales" block is still found by
        /// GetSalesColumnsInSheet.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // For example, inserting at column 7 when column 7 is blank and column 6 holds
                // "Sales" copies "Sales" into row 1 of column 7. If every column down to 1 is
                // blank, nothing is written.
                for (int colIndex = e.InsertAt; colIndex > 0; colIndex--)
                {
                    if (string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[1, colIndex].Value)) { continue; }
                    creditNotesSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = creditNotesSpreadSheet.ActiveSheet.Range[1, colIndex].Value;
                    break;
                }
            }
            catch (Exception ex)
            {
                var msg = $"Exception while handling inserted columns event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
        }

        /// <summary>
        /// Grows the sheet as the user scrolls, so there are always empty rows to type into below
        /// the visible area.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                var noOfRowsToInsrt = Convert.ToInt32("500");
                var availableRowCount = Convert.ToInt32("20");

                creditNotesSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out int index, out double visibility);

                // With 1000 grid rows, a next scroll line of 985 is at or past 1000 - 20 = 980, so
                // 500 rows are appended, giving 1500.
                if (creditNotesSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(index) >= (creditNotesSpreadSheet.ActiveGrid.RowCount - availableRowCount))
                {
                    // Rows are added to both the worksheet and the grid model so the two hold the
                    // same rows. The data types and number formats are then reapplied so the new
                    // rows get the same cell setup.
                    creditNotesSpreadSheet.ActiveSheet.InsertRow(creditNotesSpreadSheet.ActiveGrid.RowCount, noOfRowsToInsrt);
                    creditNotesSpreadSheet.ActiveGrid.Model.InsertRows(creditNotesSpreadSheet.ActiveGrid.RowCount, noOfRowsToInsrt);
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    creditNotesSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                var msg = $"Exception while handling vsscroll bar value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
        }

        /// <summary>
        /// Handles row shortcuts: Ctrl+Shift with the plus key inserts a row at the current cell,
        /// Ctrl+Shift with the minus key deletes it, and Alt+D copies the cell above into the
        /// current cell.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // The combined flags equal Keys.Oemplus (the main-keyboard plus key) with Shift
                // and Control. The second test covers the numeric-keypad plus.
                if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) ||
                    e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    creditNotesSpreadSheet.ActiveSheet.InsertRow(creditNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    creditNotesSpreadSheet.ActiveGrid.Model.InsertRows(creditNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // These flags equal Keys.OemMinus with Shift and Control, and the second test
                // covers the keypad minus. Deleting from both the sheet and the grid model keeps
                // them aligned.
                if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) ||
                    e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    creditNotesSpreadSheet.ActiveSheet.DeleteRow(creditNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    creditNotesSpreadSheet.ActiveGrid.Model.RemoveRows(creditNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    var rowIndex = creditNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    var colIndex = creditNotesSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;

                    // Row 1 has no row above it, so Alt+D does nothing there.
                    if (rowIndex > 1)
                    {
                        var prevCellValue = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex - 1, colIndex].Value;
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].Value = prevCellValue;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = $"Exception while handling preview key down event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
        }

        /// <summary>
        /// Attaches every grid and sheet handler in this file. Each call adds another subscription,
        /// so calling it twice would run each handler twice per event.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                this.creditNotesSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                this.creditNotesSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                this.creditNotesSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                this.creditNotesSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                this.creditNotesSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                this.creditNotesSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                this.creditNotesSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting read only columns in sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs the same per-cell derivations as a single edit, but for every cell of a pasted
        /// block, then refreshes the totals once at the end.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // While this flag is set, ActiveSheet_CellValueChanged returns at once, so cells
                // written here and by the helpers do not start a second validation. The finally
                // block clears it on every exit path, including the early returns.
                copyPasteEventTriggered = true;

                // Pastes that start inside the header rows get no validation.
                if (e.TargetRange.Top < actualDataStartRow) { return; }

                if (!doRunTimeChecks) { return; }

                // Only a plain cell range is processed. Any other target range is left as pasted,
                // with no validation or total refresh.
                if (e.TargetRange.IsCells)
                {
                    int startRow = e.TargetRange.Top;
                    int endRow = e.TargetRange.Bottom;
                    int startCol = e.TargetRange.Left;
                    int endCol = e.TargetRange.Right;

                    // The progress bar's maximum is the number of pasted rows, e.g. rows 5 to 14
                    // give 10.
                    ShowProgressBar("Data Validation is in progress", endRow - startRow + 1);
                    SetColumnIndexes();

                    for (; startRow <= endRow; startRow++)
                    {
                        for (int colIndex = startCol; colIndex <= endCol; colIndex++)
                        {
                            var newValue = creditNotesSpreadSheet.ActiveSheet.Range[startRow, colIndex].DisplayText;
                            PopulateGstInAndPlaceOfSupplyFromCustomerName(startRow, colIndex, newValue);
                            HighlightMissingCustomerName(startRow, colIndex, newValue);
                            PopulateRunningSummary(startRow, colIndex, newValue);
                        }
                    }

                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                var msg = $"Exception while handling paste event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Validates a single changed data cell and refreshes its derived cells and the summary
        /// labels.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks) { return; }
                if (copyPasteEventTriggered) { return; }
                // The helpers below write other cells of the same row, which raises this event
                // again. This flag makes those nested calls return at once.
                if (cellValueChangedEventTriggered) { return; }
                if (e.Range.Row < actualDataStartRow) { return; }
                // A write that leaves the value as it was does nothing, which also stops a helper
                // that rewrites the same value from starting a pass.
                if (object.Equals(e.OldValue, e.NewValue)) { return; }

                // The flag is cleared again at the end of the try block, after all derived
                // cells have been written, or in the catch block when validation throws.
                cellValueChangedEventTriggered = true;

                // Only the progress text differs for the Status columns. The same validation runs
                // either way.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"Refreshing Status Column for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"Data Validation is in progress for row # {e.Range.Row}.", 1, true);
                }

                IncrementProgressBarValue(1);
                SetColumnIndexes();

                // A cleared cell reaches the helpers as an empty string, so the customer helpers
                // treat it as blank.
                var newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;

                HighlightMissingCustomerName(e.Range.Row, e.Range.Column, newValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValue);
                PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);

                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                cellValueChangedEventTriggered = false;
                var msg = $"Exception while handling active sheet value change event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
        }

        /// <summary>
        /// Refreshes the cached 1-based column numbers by matching each second-row header against
        /// fixed names. A header that is not found leaves its field with whatever value it already
        /// had.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                var columns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int colIndex = 0; colIndex < columns; colIndex++)
                {
                    if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerNameColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("Customer_GSTIN".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerGstInColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("Status".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        statusColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("StatusComments".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        statusCommentsColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        narrationColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("Invoice_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("DN_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        cnDateColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("Invoice_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("DN_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        cnNumberColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        // The round-off column is taken to be the one just left of "Total". With
                        // "Total" at position 12, totalColumnIndex becomes 13 and
                        // roundOffColumnIndex becomes 12.
                        roundOffColumnIndex = colIndex;
                        totalColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("Voucher_Type".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        creditNoteChildVoucherTypeColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("Nature_of_Return".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        natureOfReturnColumnIndex = colIndex + 1;
                        continue;
                    }
                    if ("Place_of_Supply".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colIndex + 1;
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting column indexes. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs the same derivations as the value-change handler when an edit is committed, reading
        /// the committed value back from the sheet. It does not check the re-entry or paste flags.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks) { return; }
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow) { return; }

                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"Refreshing Status Column for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar($"Data Validation is in progress for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }

                IncrementProgressBarValue(1);
                SetColumnIndexes();

                var newValue = creditNotesSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                HighlightMissingCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                var msg = $"Exception while handling cell end edit event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
        }
        /// <summary>
        /// Shows the number of rows from the first data row through the last non-blank row. Blank
        /// rows in between are counted. For example, with data starting at row 3 and the last
        /// non-blank row at 10, the label reads 8, even if row 7 is empty.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                var totalRows = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                var lastActualDataRecordIndex = actualDataStartRow - 1;

                // Each row is tested across every used column, so a row with any filled cell
                // counts as data.
                for (int i = actualDataStartRow; i < totalRows + 1; i++)
                {
                    if (!creditNotesSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                    {
                        lastActualDataRecordIndex = i;
                    }
                }

                // With no data, the last index stays at actualDataStartRow - 1 and the label shows
                // 0.
                lblTotalRecord.Text = $"Total Records: {lastActualDataRecordIndex - actualDataStartRow + 1}";
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sums the Total column over the data rows and shows the result as local currency text.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                var totalRows = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // On an empty sheet the label keeps its previous text.
                if (totalRows > 0)
                {
                    var total = 0.0M;

                    for (int rowIndex = actualDataStartRow; rowIndex < totalRows + 1; rowIndex++)
                    {
                        // Cells that do not parse as decimals under the current culture, such as
                        // blanks or text, are skipped and add nothing.
                        if (Decimal.TryParse(creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out decimal val))
                        {
                            total += val;
                        }
                    }

                    var totalStr = stringUtility.GetLocalCurrencyData(total);
                    lblTotalAmount.Text = $"Total Amount: {totalStr}";
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Recomputes the row's round-off and total cells when a value column changes. It sums the
        /// numeric cells from the narration column up to, but not including, the round-off column,
        /// using the rounded value of the edited cell.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                var rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;

                // Runs only for columns strictly between narration and round-off whose row-1
                // header is not "Total", and only when the column indexes are not -1. Edits
                // elsewhere leave the row sums alone.
                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && 
                    currentColumnIndex < roundOffColumnIndex && !"Total".Equals(creditNotesSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value)
                    && rowCount > 0)
                {
                    decimal taxableValueTotal = 0.0M;

                    // For example, with narration at 5, round-off at 12 and an edit in column 8,
                    // columns 5, 6, 7 and 9 to 11 are read as text here, and column 8 comes from
                    // RoundingCellValue below.
                    for (int i = narrationColumnIndex; i < roundOffColumnIndex; i++)
                    {
                        if (i != currentColumnIndex && Decimal.TryParse(creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, i].DisplayText, out decimal colValue))
                        {
                            taxableValueTotal += colValue;
                        }
                    }

                    // The edited cell is skipped in the loop and added here, so its value is
                    // counted once.
                    var currentColValue = RoundingCellValue(currentRowIndex, currentColumnIndex);

                    taxableValueTotal += currentColValue;

                    // The configured round-off setting and the summed amount produce two values.
                    // The next lines write the one named "after round-off" to the round-off column
                    // and the one named "before round-off" to the total column.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), taxableValueTotal, out decimal grandTotalBeforeRoundOff, out decimal grandTotalAfterRoundOff);

                    creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = grandTotalAfterRoundOff.ToString();
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);
                    creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = grandTotalBeforeRoundOff.ToString();
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating running summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// When the customer-name column changes, copies the matching ledger's GSTIN and state into
        /// the GSTIN and place-of-supply columns. Blank ledger values are written as empty cells.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (customerNameColumnIndex.Equals(colIndex))
                {
                    // A blank name, an unknown name or a null map entry clears both derived cells.
                    // This keeps a stale GSTIN from staying beside a changed customer.
                    if (!string.IsNullOrWhiteSpace(newValue) && CustomerNameToGSTINMap.ContainsKey(newValue) && CustomerNameToGSTINMap[newValue] != null)
                    {
                        var gstIn = string.Empty;
                        var state = string.Empty;
                        var ledger = CustomerNameToGSTINMap[newValue];

                        gstIn = ledger.PartyGSTIN;
                        state = ledger.State;

                        if (!string.IsNullOrWhiteSpace(gstIn))
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = gstIn;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }
                        else
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(state))
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = state;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }

                    }
                    else
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating gstIn and place of supply from customer name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Marks a Customer_Name cell with a cell comment when its text matches no sales party
        /// ledger name. The comparison ignores case. These comments are the markers that
        /// ShowValidationErrorMessage steps through.
        /// </summary>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, string customerName)
        {
            try
            {
                // Runs only for the column whose second-row header is Customer_Name, and only when
                // sales party ledgers have been loaded.
                if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                    && ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    var allCustomerNameLedgers = ledgersMap["SalesPartyNameLedgers"];

                    bool ledgerExists = false;

                    foreach (var custNameLedger in allCustomerNameLedgers)
                    {
                        // A blank name stops the search as if it matched, so a non-empty ledger
                        // list never flags an empty customer cell.
                        if (string.IsNullOrWhiteSpace(customerName) || (custNameLedger != null && !string.IsNullOrWhiteSpace(custNameLedger.Name)
                              && customerName.ToUpper().Equals(custNameLedger.Name.ToUpper())))
                        {
                            ledgerExists = true;
                            break;
                        }
                    }

                    if (!ledgerExists)
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        // A previously flagged cell that now matches a ledger has its comment
                        // removed, so it no longer counts as a validation error.
                        creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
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
        /// Each click moves the current cell to the next commented cell after the last one shown.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                var msg = $"Exception while showing validation errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
        }

        /// <summary>
        /// Puts the error-search cursor back at the top-left cell, row 1 and column 1.
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting row and column validation index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Searches row by row from the saved cursor for the next cell with a comment and selects
        /// it. The cursor is then moved one column past the hit, so repeated calls step through
        /// every flagged cell.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                var totalRows = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var totalCols = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                bool foundComment = false;

                // Header rows are scanned too, since the search starts at row 1 after a reset.
                for (int i = currentRowValidationIndex; i <= totalRows; i++)
                {
                    for (int j = currentColumnValidationIndex; j <= totalCols; j++)
                    {
                        if (creditNotesSpreadSheet.ActiveSheet.Range[i, j].Comment != null)
                        {
                            foundComment = true;
                            currentRowValidationIndex = i;
                            currentColumnValidationIndex = j;
                            break;
                        }
                    }
                    if (foundComment) { break; }
                    // After a row with no comment the column restarts at 1 for the next row. The
                    // row field is also set to 1, which matters only if the search finds nothing.
                    ResetRowAndColumnValidationIndex();
                }

                if (foundComment)
                {
                    creditNotesSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // For example, a hit at row 5, column 3 leaves the cursor at (5, 4), so the
                    // next click continues along row 5.
                    currentColumnValidationIndex++;
                }
                else
                {
                    // When nothing more is found, the cursor has already been reset to (1, 1), so
                    // the next click starts again from the top.
                    ShowSuccessMessage("There are no more validation errors.");
                }


            }
            catch (Exception ex)
            {
                var msg = $"Exception while showing errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg);
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only container-owned components are disposed here. The base Form then releases the
            // controls and window handle.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
