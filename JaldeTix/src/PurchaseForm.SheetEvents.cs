/*
 * Keeps the purchase spreadsheet's derived data in step with what the user types, pastes or loads.
 * Keyboard shortcuts insert, delete or copy down rows. Committed edits, value changes and pastes
 * on data rows all run the same steps: re-read column positions from the header, fill supplier
 * GSTIN and place of supply from a ledger map, flag unknown supplier names with a cell comment,
 * recompute the row's amount columns, then refresh the Total Records and Total Amount labels.
 * Worksheet row 1 holds group labels such as "Duties and Taxes" and row 2 holds column names;
 * cached column-index fields use -1 as a not-found marker. The flags copyPasteEventTriggered and
 * cellValueChangedEventTriggered stop the value-changed handler from running during a paste or
 * inside itself. When a workbook loads, the first sheet is activated, formats and events are set,
 * purchase entities are loaded, and the tax helpers can insert missing "Duties and Taxes" columns.
 */
using TorbeZaWebClient;
using BusinessEntity;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Utility;
using Utility.Interface;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using BusinessEntity.QuickBooks;
using Syncfusion.Windows.Forms.Tools;

namespace JaldeTix
{
    public partial class PurchaseForm : Form
    {
        #region instance Variables.
        #endregion

        #region EventHandlers.        
        /// <summary>
        /// Each shortcut acts at the current cell's row: either of two key combinations (one is
        /// Ctrl+Shift+Add) inserts a row, either of two others (one is Ctrl+Shift+Subtract) deletes
        /// one, and Alt+D copies the cell above into the current cell. Exceptions are logged and
        /// shown, not rethrown, so a failed shortcut stays inside the handler.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)  // Functinality to insert and delete rows.
        {
            try
            {
                // The worksheet and the grid model both receive the insert at the same row index,
                // so the two keep the same rows in the same order.
                if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    purchaseSpreadSheet.ActiveSheet.InsertRow(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseSpreadSheet.ActiveGrid.Model.InsertRows(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                // Deletion mirrors insertion: the worksheet row goes first, then the grid model
                // row at the same index.
                if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    purchaseSpreadSheet.ActiveSheet.DeleteRow(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseSpreadSheet.ActiveGrid.Model.RemoveRows(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                // Example: on row 5, column 3, the value of row 4, column 3 is written into row 5,
                // column 3. Row 1 has nothing above it, so the guard skips it. Only the one cell
                // is redrawn.
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int currentRowIndex = purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int currentColumnIndex = purchaseSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    if (currentRowIndex > 1)
                    {
                        string valueAbove = purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex - 1, currentColumnIndex].Value;
                        purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Value = valueAbove;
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

        /// <summary>
        /// Cell Value Changed event is not triggered when we update the value using macro. 
        /// To address it use cell grid edit end event as well and trigger it only when the cell value is changed by user action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // The guards below return before the flag is set, so only the path that sets
            // cellValueChangedEventTriggered has to clear it, which happens at the end and in the
            // catch block.
            try
            {
                if (!doRunTimeChecks)
                    return;

                // copyPasteEventTriggered is true while CopyPaste_Pasted runs the same helpers
                // over a pasted block. cellValueChangedEventTriggered is true while this handler
                // is already running. Any change event raised in either window returns here
                // instead of being processed a second time.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                    return;

                // Rows before actualDataStartRow are skipped; the header names this code reads sit
                // in rows 1 and 2.
                if (e.Range.Row < actualDataStartRow)
                    return;

                // If the value is not changed do not process it.
                if (object.Equals(e.OldValue, e.NewValue))
                    return;

                // This is set before any helper writes to the sheet so that nested change events
                // see it. Every exit after this point must clear it, or all later edits would be
                // ignored.
                cellValueChangedEventTriggered = true;

                // The status columns change only the progress text; the same helpers run for every
                // column.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.Range.Row}.", 1, true);
                }
                IncrementProgressBarValue(1);
                // Column positions are re-read on every change, so the helpers compare against the
                // header's current layout even after columns were inserted.
                SetColumnIndexes();

                // A null new value (a cleared cell) becomes an empty string, and the GSTIN helper
                // treats that as "no supplier" and clears both dependent cells.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                HighlightMissingSupplierName(e.Range.Row, e.Range.Column, newValue);
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.Range.Row, e.Range.Column, newValue);
                // PopulateRunningSummary must run before SetFinalTotal, because the final total
                // sums the Total column that it has just rewritten for this row.
                PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();

                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // Clearing the flag here as well keeps one failed update from silencing every
                // later change event.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string errorMessage = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Fills a row's Supplier_GSTIN and Place_of_Supply cells from the Ledger stored under the
        /// supplier name, using its PartyGSTIN and State. It does nothing unless colIndex equals
        /// the cached supplierNameColumnIndex, so SetColumnIndexes must run first. An unknown name,
        /// a blank name or a null-mapped name clears both target cells. A blank PartyGSTIN or State
        /// clears just its own cell, so values from an earlier supplier do not remain. Exceptions
        /// are logged and rethrown to the calling event handler, which shows them.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromSupplierName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (supplierNameColumnIndex.Equals(colIndex))
                {
                    if (!string.IsNullOrWhiteSpace(newValue) && SupplierNameToGSTINMap.ContainsKey(newValue) && SupplierNameToGSTINMap[newValue] != null)
                    {
                        string supplierGstIn = string.Empty;
                        string placeOfSupply = string.Empty;
                        Ledger ledger = SupplierNameToGSTINMap[newValue];
                        supplierGstIn = ledger.PartyGSTIN;
                        placeOfSupply = ledger.State;
                        if (!string.IsNullOrWhiteSpace(supplierGstIn))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = supplierGstIn;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }
                        else
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(placeOfSupply))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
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
        /// Runs the per-cell helpers over every cell of a pasted block, then refreshes the totals
        /// once. Example: pasting into rows 10 to 12 and columns 4 to 6 gives a progress bar of 3
        /// steps and 9 cells. Each cell is read through its DisplayText (the formatted text) rather
        /// than Value.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // This is set before the early returns and cleared in finally, so
                // ActiveSheet_CellValueChanged ignores every change event for as long as this
                // handler runs, however it exits.
                copyPasteEventTriggered = true;

                if (e.TargetRange.Top < actualDataStartRow)
                    return;

                if (!doRunTimeChecks)
                    return;

                // Only plain cell ranges are processed; any other kind of target range leaves the
                // labels as they were.
                if (e.TargetRange.IsCells)
                {
                    int top = e.TargetRange.Top;
                    int bottom = e.TargetRange.Bottom;
                    int left = e.TargetRange.Left;
                    int right = e.TargetRange.Right;
                    ShowProgressBar($"Data Validation is in progress", bottom - top + 1, false);
                    // Column positions are refreshed once for the whole block, not once per cell.
                    SetColumnIndexes();
                    for (int rowIndex = top; rowIndex <= bottom; rowIndex++)
                    {
                        IncrementProgressBarValue(1);
                        for (int colIndex = left; colIndex <= right; colIndex++)
                        {
                            string newValue = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].DisplayText;
                            // Each helper checks colIndex itself and does its work only when the
                            // cell is in a column it handles.
                            PopulateGstInAndPlaceOfSupplyFromSupplierName(rowIndex, colIndex, newValue);
                            HighlightMissingSupplierName(rowIndex, colIndex, newValue);
                            PopulateRunningSummary(rowIndex, colIndex, newValue);
                        }
                    }
                    // The totals are computed once after the loop, so a large paste costs one pass
                    // over the sheet rather than one per cell.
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

        /// <summary>
        /// Runs the same pipeline when an in-grid edit is committed. Unlike
        /// ActiveSheet_CellValueChanged, it checks neither flag and does not compare old and new
        /// values, so every committed edit in a data row is processed. The value is read back from
        /// the worksheet's Value, not taken from the event.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                    return;

                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                    return;

                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }
                IncrementProgressBarValue(1);

                string newValue = purchaseSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                // This runs after the value is read and before the helpers, which are the only
                // steps that use the cached indexes.
                SetColumnIndexes();

                // Action on user action on cell level should be perfromed from here.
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
        /// This function sets comments for missing supplier names and removes them for existing ones. Case-insensitive match logic is used. 
        /// </summary>
        private void HighlightMissingSupplierNames()
        {
            // Bulk form of HighlightMissingSupplierName for every non-blank row. It finds the
            // Supplier_Name column itself, then scans from actualDataStartRow up to the grid's
            // RowCount. That bound can go past the used range, but those extra rows are blank and
            // skipped.
            try
            {
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;

                // Rows is a zero-based array, so Rows[1] is worksheet row 2, the column-name row.
                // Adding 1 turns the zero-based position into the 1-based index that Range
                // expects: Supplier_Name at position 3 gives 4. The match is exact and
                // case-sensitive. If no header matches, the field keeps its previous value.
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        supplierNameColumnIndex = columnIndex + 1;
                    }
                }

                if (supplierNameColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < purchaseSpreadSheet.ActiveGrid.RowCount; rowIndex++)
                    {
                        // The blank test spans columns 1 to columnCount, so only rows empty across
                        // the whole header width are skipped.
                        if (!purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            string value = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                            // Names are compared after ToUpper, so "north stores" matches a ledger
                            // named "NORTH STORES"; null items and ledgers with blank names never
                            // match. Without a "PurchasePartyNameLedgers" entry, no comment is
                            // added or removed.
                            if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                            {
                                var ledgers = ledgersMap["PurchasePartyNameLedgers"];
                                bool isFound = false;
                                foreach (var item in ledgers)
                                {
                                    // Empty cells should not be marked as error.
                                    if (string.IsNullOrWhiteSpace(value) || (item != null && !string.IsNullOrWhiteSpace(item.Name) && value.ToUpper().Equals(item.Name.ToUpper())))
                                    {
                                        isFound = true;
                                        break;
                                    }
                                }

                                // Highlight comment as ledger missing
                                if (!isFound)
                                {
                                    // A missing ledger gets a cell comment. A found one loses any
                                    // existing comment, so re-running the check after the ledger
                                    // list changes clears old flags.
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                }
                                // Remove comment as ledger exists.
                                else if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Comment != null)
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Comment.Remove();
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing supplier names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Per-cell check used by the event handlers. It finds the supplier column by reading the
        /// header in worksheet row 2 of currentColumnIndex directly, so, unlike the bulk version,
        /// it does not depend on supplierNameColumnIndex. The upper-case match and the
        /// add-or-remove comment rules are the same as in HighlightMissingSupplierNames. Exceptions
        /// are rethrown to the handler.
        /// </summary>
        private void HighlightMissingSupplierName(int currentRowIndex, int currentColumnIndex, string supplierName)
        {
            try
            {
                if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    var ledgers = ledgersMap["PurchasePartyNameLedgers"];
                    bool isFound = false;
                    foreach (var item in ledgers)
                    {
                        if (string.IsNullOrWhiteSpace(supplierName) || (item != null && !string.IsNullOrWhiteSpace(item.Name) && supplierName.ToUpper().Equals(item.Name.ToUpper())))
                        {
                            isFound = true;
                            break;
                        }
                    }

                    if (!isFound)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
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
        /// Counts records as the span from actualDataStartRow to the last non-blank row, so blank
        /// rows in between are counted too. Example: with actualDataStartRow 3 and data in rows 3,
        /// 4 and 6, totalRecords ends at 6 and the label shows 6 - 3 + 1 = 4. With no data row it
        /// stays at actualDataStartRow - 1 and the label shows 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                // The used range's row count is taken as the last row number, which matches when
                // the used range starts at row 1.
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int totalRecords = actualDataStartRow - 1;
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    if (!purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        totalRecords = rowIndex;
                    }
                }
                lblTotalRecord.Text = "Total Records: " + (totalRecords - actualDataStartRow + 1);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sums the Total column over the data rows and shows the result through
        /// stringUtility.GetLocalCurrencyData. It relies on totalColumnIndex set by
        /// SetColumnIndexes or SetNumberFormat. Cells that fail decimal.TryParse under the current
        /// culture, such as blanks or text, add nothing: 100.50, an empty cell and 20 give 120.50.
        /// On an empty used range the label is left unchanged.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount > 0)
                {
                    decimal grandTotal = 0;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        string totalValue = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value;
                        if (decimal.TryParse(totalValue, out decimal value))
                            grandTotal += value;
                    }
                    string finalTotalDataStr = stringUtility.GetLocalCurrencyData(grandTotal);
                    lblTotalAmount.Text = "Total Amount: " + finalTotalDataStr;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Re-reads header row 2 and caches the 1-based indexes of the named columns in the shared
        /// fields the other helpers use. Matches are exact and case-sensitive. When a name appears
        /// twice, the rightmost column wins. A name not present leaves its field at whatever it
        /// held before.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = columnIndex + 1;
                    }

                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }

                    if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        supplierGstInColumnIndex = columnIndex + 1;
                    }

                    if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                    }

                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        supplierNameColumnIndex = columnIndex + 1;
                    }

                    // roundOffColumnIndex is the column just left of Total. With Total at
                    // zero-based position 9, totalColumnIndex is 10 and roundOffColumnIndex is 9.
                    // PopulateRunningSummary sums amounts up to, but not including, that column.
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        roundOffColumnIndex = columnIndex;
                        totalColumnIndex = columnIndex + 1;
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
        /// Recomputes one row's result columns when a cell right of Narration changes. Cells from
        /// narrationColumnIndex up to the column before roundOffColumnIndex are summed from their
        /// DisplayText, skipping the edited cell, which contributes RoundingCellValue instead;
        /// cells that don't parse as decimal add nothing. The sum and GetCurrentRoundOffValue go to
        /// numberUtility.GetRoundOffAndTotalValues, and its two outputs are written back into the
        /// row.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // A non-numeric entry right of Narration, such as formula text, turns on sheet
                // calculations and is evaluated by the sheet's CalcEngine. If the result parses as
                // a decimal, newValue takes it.
                if (narrationColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && !decimal.TryParse(newValue, out decimal value))
                {
                    purchaseSpreadSheet.ActiveSheet.EnableSheetCalculations();
                    if (decimal.TryParse(purchaseSpreadSheet.ActiveSheet.CalcEngine.ParseAndComputeFormula(newValue), out decimal currentCellValue))
                    {
                        newValue = currentCellValue.ToString();
                    }
                }

                // Edits at or left of Narration, in the round-off column, or in a column labelled
                // Total in row 1 are skipped, so the written results never feed back into the sum.
                // Example: with Narration in column 5 and Total in column 10 (round-off column 9),
                // an edit in column 7 sums columns 5, 6 and 8 plus the edited cell. An edit in
                // column 9 or 10 does nothing.
                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && currentColumnIndex < roundOffColumnIndex && !"Total".Equals(purchaseSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) && rowCount > 0)
                {
                    decimal rowTotal = 0;
                    for (int columnIndex = narrationColumnIndex; columnIndex < roundOffColumnIndex; columnIndex++)
                    {
                        if (columnIndex != currentColumnIndex && decimal.TryParse(purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, columnIndex].DisplayText, out decimal otherCellValue))
                        {
                            rowTotal += otherCellValue;
                        }
                    }

                    decimal currentCellValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    rowTotal += currentCellValue;
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), rowTotal, out decimal roundOffValue, out decimal grandTotalValue);
                    // grandTotalValue is written to the column left of Total and roundOffValue to
                    // Total, and both cells are redrawn.
                    purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = grandTotalValue.ToString();
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);
                    purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = roundOffValue.ToString();
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating running summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Makes the Status and StatusComments columns read-only by cancelling the edit whenever
        /// the edited column's row-2 header has either name. This applies to every row of those
        /// columns.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value)
                    || "StatusComments".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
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

        /// <summary>
        /// Applies the "0.00" format to every cell from the Narration column through the Total
        /// column, inclusive, in grid rows from actualDataStartRow to RowCount - 1, so empty rows
        /// waiting for entry are formatted too. It re-reads those two headers itself and updates
        /// the shared narrationColumnIndex and totalColumnIndex, but not roundOffColumnIndex. If
        /// either field still holds -1, nothing is formatted.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText)) // Column index is 1 based.
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }

                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText)) // Column index is 1 based.
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                }

                if (narrationColumnIndex != -1 && totalColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        for (int columnIndex = narrationColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].NumberFormat = "0.00";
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

        private void purchaseSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                // Do not remove as it is required for formula calculation.
                if (purchaseSpreadSheet.Workbook != null && purchaseSpreadSheet.Workbook.Worksheets != null && purchaseSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    purchaseSpreadSheet.ActiveSheet = purchaseSpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }

                // The setup steps run only when at least one grid is loaded. LoadPurchaseEntities
                // runs last, after formats and events are in place.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    LoadPurchaseEntities();
                }
            }
            catch (Exception ex)
            {
                // Setup errors are logged and shown, not rethrown, so a failing step skips only
                // the setup steps after it.
                string errorMessage = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Maps each tax ledger name to its 1-based column. A column counts as a tax column when
        /// its worksheet row 1 (Rows[0]) reads "Duties and Taxes", and its key is the text in row
        /// 2. A duplicate name keeps the rightmost column. An empty used range gives an empty map.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> taxLedgerColumnNameToColumnIndex = new Dictionary<string, int>();
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return taxLedgerColumnNameToColumnIndex;

                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Duties and Taxes".Equals(purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        taxLedgerColumnNameToColumnIndex[purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText] = columnIndex + 1;
                    }
                }

                return taxLedgerColumnNameToColumnIndex;
            }
            catch (Exception ex)
            {
                _logger.Error($"Excetpion while lgetting all tax columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Lists the tax names used by the loaded PurchaseEntities that have no column in the
        /// sheet, each once, in the order first met. Null entities, null tax lists and blank tax
        /// names are skipped, and the comparison is exact and case-sensitive. Example: entities
        /// taxed with CGST and SGST, against a sheet that has only a CGST column, give [SGST].
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                List<string> taxColumnsInSheet = GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingTaxLedgerColumns = new List<string>();
                foreach (var purchaseEntity in PurchaseEntities)
                {
                    if (purchaseEntity != null && purchaseEntity.TaxEntities != null && purchaseEntity.TaxEntities.Any())
                    {
                        foreach (TaxEntity taxEntity in purchaseEntity.TaxEntities)
                        {
                            if (taxEntity != null && !string.IsNullOrWhiteSpace(taxEntity.TaxName) && !taxColumnsInSheet.Contains(taxEntity.TaxName) && !missingTaxLedgerColumns.Contains(taxEntity.TaxName))
                            {
                                missingTaxLedgerColumns.Add(taxEntity.TaxName);
                            }
                        }
                    }
                }
                return missingTaxLedgerColumns;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting missing tax ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the 1 based index of the column after the last column which contains Duties and Taxes in the first row.
        /// </summary>
        /// <returns></returns>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                // An empty used range returns -1 directly. Otherwise -1 means no tax column was
                // found, and the return falls back to GetLastPurchaseLedgerIndex. The column count
                // is taken from the used range's row 2.
                int lastIndex = -1;
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return lastIndex;

                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Duties and Taxes".Equals(purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        lastIndex = columnIndex + 1;
                    }
                }
                // One past the last tax column. For example, if the last tax column is at
                // zero-based position 5, lastIndex is 6 and the method returns 7. With no tax
                // column it returns the column just after the last Purchase column.
                return lastIndex == -1 ? GetLastPurchaseLedgerIndex() : lastIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error($"Excpetion while getting last tax ledger index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Inserts one column per missing tax name just right of the last tax column and returns
        /// each new name with its 1-based column. The missing list is built before anything is
        /// inserted. An empty used range returns an empty map with no insertion.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> taxLedgerNameToColumnIndex = new Dictionary<string, int>();

                List<string> missingTaxLedgerColumns = GetMissingTaxLedgerColumns();
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                    return taxLedgerNameToColumnIndex;

                int lastTaxLedgerIndex = GetLastTaxLedgerIndex();
                // Each name goes one column further right, keeping the list order: with insertion
                // point 7 and names SGST then IGST, SGST lands in column 7 and IGST in column 8.
                // Rows 1 and 2 get the "Duties and Taxes" label and the tax name. Every row from 1
                // to rowCount copies its style from the column on the left.
                foreach (var purchaseLedgerColumn in missingTaxLedgerColumns)
                {
                    // Inserting shifts every column to the right of it. Cached indexes such as
                    // totalColumnIndex and roundOffColumnIndex point at old positions until
                    // SetColumnIndexes re-reads the header.
                    purchaseSpreadSheet.ActiveSheet.InsertColumn(lastTaxLedgerIndex);
                    purchaseSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex - 1].CellStyle;
                    purchaseSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex].Value = "Duties and Taxes";
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, lastTaxLedgerIndex);
                    purchaseSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex - 1].CellStyle;
                    purchaseSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex].Value = purchaseLedgerColumn;
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(2, lastTaxLedgerIndex);
                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, lastTaxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, lastTaxLedgerIndex - 1].CellStyle;
                    }
                    taxLedgerNameToColumnIndex[purchaseLedgerColumn] = lastTaxLedgerIndex;
                    lastTaxLedgerIndex++;
                }
                return taxLedgerNameToColumnIndex;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding missing purchase ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion
    }
}
