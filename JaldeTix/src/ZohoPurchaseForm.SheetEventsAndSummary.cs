/*
 * Drives the purchase spreadsheet after a workbook is loaded: it wires the grid events, keeps rows
 * and number formats extended as the user scrolls, and recomputes derived cells whenever data
 * changes. Edits, pastes and value changes all go through the same steps. SetColumnIndexes first
 * finds the header columns. Then, for each changed cell, the supplier ledger check, the GSTIN and
 * place-of-supply fill, and the row round-off and total run. Finally the record-count and
 * total-amount labels are refreshed. The handlers share the column-index fields,
 * actualDataStartRow, the doRunTimeChecks switch and two re-entry flags. Those flags let the paste
 * handler and the value-changed handler avoid reprocessing the cells they write themselves.
 */
using BusinessEntity;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Windows.Forms;
using Utility;
using Utility.Interface;
using BusinessLayer;
using BusinessLayer.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using System.Windows.Forms;
using Syncfusion.XlsIO.Implementation;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;

namespace JaldeTix
{
    public partial class ZohoPurchaseForm : Form
    {
        #region Events

        /// <summary>
        /// Method to set cell events on the spread grid.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                // Attaches the begin-edit, end-edit, value-changed, paste, key, scroll and
                // column-insert handlers to whichever grid and sheet are active at the moment of
                // the call. purchaseSpreadSheet_WorkbookLoaded calls this only after a load that
                // produced grids.
                purchaseSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                purchaseSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                purchaseSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                // While CopyPaste_Pasted runs, it sets copyPasteEventTriggered.
                // ActiveSheet_CellValueChanged checks that flag and returns, so pasted cells are
                // processed once, by the paste handler.
                purchaseSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                purchaseSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                purchaseSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                purchaseSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // Rethrows after logging, so the workbook-loaded handler's catch block reports the
                // failure to the user.
                throw;
            }
        }

        private void Model_ColumnsRemoved(object sender, GridRangeRemovedEventArgs e)
        {
            
        }

        /// <summary>
        /// Method to handle inserted columns event.
        /// </summary>
        /// <param name="sender">Spreadsheet instance on which the event is triggered</param>
        /// <param name="e">Instance of <see cref="GridRangeInsertedEventArgs"/></param>.
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // Walks left from the insert position, starting with the new column itself, to the
                // nearest column whose row-1 cell is not blank. That value is copied into row 1 of
                // the new column, so the new column joins the same group header. For example,
                // inserting at column 8 when column 7 is blank and column 6 holds "Duties and
                // Taxes" gives column 8 that header, and GetTaxColumnsInSheet then picks it up.
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        // Only the first non-blank header found is copied. If every column back to
                        // column 1 is blank, nothing is written.
                        purchaseSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = purchaseSpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                var excDetail = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }

        /// <summary>
        /// Method to handle vs scroll bar value changed event event.
        /// </summary>
        /// <param name="sender">ActiveGrid instance on which the event is triggered</param>
        /// <param name="e">Instance of <see cref="EventArgs"/></param>.
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            //Insert default number of rows when the scroll bar reaches the end of the sheet.
            try
            {
                // Each extension adds 500 rows. It is triggered once the next scroll line is
                // within 20 rows of the grid's current row count.
                var rowCountToInsert = Convert.ToInt32("500");
                var thresholdRowCountTillWhichToInsertNewRows = Convert.ToInt32("20");

                int startLinePos;
                double startLinePlusOverScroll;
                // Gets the index of the first visible scroll line, which is the row now at the top
                // of the view.
                purchaseSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out startLinePos, out startLinePlusOverScroll);

                // For example, with RowCount 1000 and a next scroll line of 980, 980 >= 1000 - 20
                // is true, so rows are appended at row 1000.
                bool isVScrollBarReachedTheEnd = purchaseSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(startLinePos) >= (purchaseSpreadSheet.ActiveGrid.RowCount - thresholdRowCountTillWhichToInsertNewRows);
                if (isVScrollBarReachedTheEnd)
                {
                    //Insert new rows in the sheet
                    purchaseSpreadSheet.ActiveSheet.InsertRow(purchaseSpreadSheet.ActiveGrid.RowCount, rowCountToInsert);
                    // The same insert is applied to the grid model as well as to the worksheet, so
                    // the displayed grid grows along with the sheet data.
                    purchaseSpreadSheet.ActiveGrid.Model.InsertRows(purchaseSpreadSheet.ActiveGrid.RowCount, rowCountToInsert);
                    // Reapplies data types and the "0.00" number format so the new rows behave
                    // like the existing ones. SetNumberFormat reformats every data row, not only
                    // the new ones.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    // Forces a full repaint so the appended rows appear at once.
                    purchaseSpreadSheet.Invalidate();
                }
            }
            catch (Exception exception)
            {
                var excDetail = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }

        /// <summary>
        /// Method to handle active grid key down event to insert or delete rows on key press. 'Ctrl + Shift + and Ctrl + Shift - keys will be use to insert of delete row.'
        /// </summary>
        /// <param name="sender">Spreadsheet instance on which the event is triggered</param>
        /// <param name="e">Instance of <see cref="PreviewKeyDownEventArgs"/></param>.
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Ctrl+Shift with either the main-keyboard plus or the numpad plus inserts one row
                // at the current row index, which pushes the current row down by one.
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Oemplus) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Add))
                {
                    // Worksheet and grid model are both given the insert, in that order, as in the
                    // scroll handler.
                    purchaseSpreadSheet.ActiveSheet.InsertRow(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseSpreadSheet.ActiveGrid.Model.InsertRows(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Ctrl+Shift with either minus key deletes the current row from the sheet and
                // removes it from the grid model.
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.OemMinus) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract))
                {
                    purchaseSpreadSheet.ActiveSheet.DeleteRow(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseSpreadSheet.ActiveGrid.Model.RemoveRows(purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Alt + D -> To copy above row
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    var crtRowIndex = purchaseSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    var crtColIndex = purchaseSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it, so Alt+D does nothing there.
                    if (crtRowIndex > 1)
                    {
                        // Only the single cell in the current column is copied from the row above,
                        // not the whole row.
                        string previousRowCellValue = purchaseSpreadSheet.ActiveSheet.Range[crtRowIndex - 1, crtColIndex].Value;
                        purchaseSpreadSheet.ActiveSheet.Range[crtRowIndex, crtColIndex].Value = previousRowCellValue;
                        // Repaints just the changed cell so the copied value shows without a full
                        // invalidate.
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(crtRowIndex, crtColIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                var excDetail = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }

        /// <summary>
        /// Method to handle cell value changed event to populate running summary data and status column.
        /// </summary>
        /// <param name="sender">Spreadsheet instance on which the event is triggered</param>
        /// <param name="e">Instance of <see cref="CellValueChangedEventArgs"/></param>.
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // With run-time checks switched off, no validation, lookup or summary work runs
                // for value changes.
                if (!doRunTimeChecks)
                {
                    //sme changes
                    return;
                }

                // copyPasteEventTriggered is set while the paste handler processes its range.
                // cellValueChangedEventTriggered is set while this handler is itself writing
                // cells. In either case the change has already been handled, so the handler
                // returns.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    //These events will be handled in the paste event; so don't handle in this event.
                    return;
                }

                // Changes in the header rows above actualDataStartRow are ignored.
                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }

                //Check the new and old values are same then ignore the event as nothing buck new value is same as previous value.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }
                // Set before any cell is written. Filling GSTIN, place of supply, round off and
                // total writes to cells, and any CellValueChanged raised by those writes then
                // returns at the guard above.
                cellValueChangedEventTriggered = true;

                // Status and status-comment columns get a "Refreshing Status Column" progress
                // label. Any other column gets the data-validation label. In both cases the
                // progress bar has a maximum of 1 and one step.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }
                IncrementProgressBarValue(1);

                // Must run before the helpers below, because all of them read the column-index
                // fields it assigns.
                SetColumnIndexes();
                // A null new value, such as from a cleared cell, becomes an empty string, so the
                // helpers treat it as blank.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                HighlightMissingSupplierName(e.Range.Row, e.Range.Column, newValue);
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.Range.Row, e.Range.Column, newValue);
                PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);
                // The record-count and total-amount labels are recomputed over the whole sheet,
                // not just the changed row.
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception exception)
            {
                // The flag must be cleared on failure too. Otherwise every later value change
                // would return at the guard and never be processed.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                var excDetail = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }
        
        /// <summary>
        /// Method to populate gstIn and place of supply from supplier name.
        /// </summary>
        /// <param name="rowIndex">Row index of the changed cell</param>
        /// <param name="colIndex">Column index of the changed cell</param>
        /// <param name="newValue">New value of the changed cell</param>
        private void PopulateGstInAndPlaceOfSupplyFromSupplierName(int rowIndex, int colIndex, String newValue)
        {
            try
            {
                // Only a change in the Supplier_Name column affects GSTIN and place of supply.
                // Changes in other columns pass through untouched.
                if (supplierNameColumnIndex.Equals(colIndex))
                {
                    // The name must be non-blank, present as a key in SupplierNameToGSTINMap, and
                    // mapped to a non-null ledger. Any other case falls to the else branch, which
                    // clears both dependent cells.
                    if (!string.IsNullOrWhiteSpace(newValue) && SupplierNameToGSTINMap.ContainsKey(newValue) && SupplierNameToGSTINMap[newValue] != null)
                    {
                        string gstIn = string.Empty;
                        string placeOfSupply = string.Empty;
                        Ledger selectedLedger = SupplierNameToGSTINMap[newValue];
                        // The ledger's PartyGSTIN fills the GSTIN cell, and its State value is
                        // used as the place of supply.
                        gstIn = selectedLedger.PartyGSTIN;
                        placeOfSupply = selectedLedger.State;

                        if (!string.IsNullOrWhiteSpace(gstIn))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = gstIn;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }
                        else
                        {
                            // A matched ledger with no GSTIN still clears the cell, so a GSTIN
                            // left from a previously selected supplier does not remain.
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
                            // Likewise, an empty State clears the place-of-supply cell instead of
                            // leaving the earlier value.
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        // A blank or unknown supplier clears both dependent cells in the row.
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating gstIn and place of supply from supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // Rethrows so the calling event handler logs the error, resets its state and shows
                // the error message.
                throw;
            }
        }


        /// <summary>
        /// Method to handle cell paste event to populate running summary data and status column.
        /// </summary>
        /// <param name="sender">Spreadsheet instance to be hooked up with the paste event.</param>
        /// <param name="e">Instance of <see cref="SpreadsheetPastedEventArgs"/></param>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // Set before the early returns. The finally block clears it on every path,
                // including those returns.
                copyPasteEventTriggered = true;
                // A paste whose top row is above the data rows is skipped entirely, even if it
                // extends down into data rows.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                if (!doRunTimeChecks)
                {
                    //sme changes
                    return;
                }

                // Only cell-type ranges are processed. A pasted range of any other kind gets no
                // validation or summary updates.
                if (e.TargetRange.IsCells)
                {
                    int top = e.TargetRange.Top;
                    int bottom = e.TargetRange.Bottom;
                    int first = e.TargetRange.Left;
                    int last = e.TargetRange.Right;
                    // The progress maximum is the number of pasted rows, stepped once per row. For
                    // example, a paste over rows 10 to 14 gives a maximum of 5.
                    ShowProgressBar("Data Validation is in progress", (bottom - top) + 1);
                    SetColumnIndexes();

                    for (int rowIndex = top; rowIndex <= bottom; rowIndex++)
                    {
                        IncrementProgressBarValue(1);
                        for (int colIndex = first; colIndex <= last; colIndex++)
                        {
                            // DisplayText is the formatted text shown in the cell, which is the
                            // text the per-cell helpers receive.
                            string newValue = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].DisplayText;
                            PopulateGstInAndPlaceOfSupplyFromSupplierName(rowIndex, colIndex, newValue);
                            HighlightMissingSupplierName(rowIndex, colIndex, newValue);
                            PopulateRunningSummary(rowIndex, colIndex, newValue);
                        }
                    }
                    // The summary labels are refreshed once after the whole range, instead of once
                    // per cell.
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception exception)
            {
                var excDetail = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Method to handle cell end edit event to populate running summary data and status column.
        /// </summary>
        /// <param name="sender">Spreadsheet instance on which the event is triggered</param>
        /// <param name="e">Instance of <see cref="CurrentCellEndEditEventArgs"/></param>.
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Applies the same run-time-check and header-row guards as the value-changed
                // handler. It does not check the re-entry flags.
                if (!doRunTimeChecks)
                {
                    //sme changes
                    return;
                }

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

                // The committed value is read back from the sheet instead of from the event
                // arguments.
                string newValue = purchaseSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                // The header indexes are refreshed before the helpers run, in case columns have
                // been inserted or moved since the last call.
                SetColumnIndexes();
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                HighlightMissingSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception exception)
            {
                var excDetail = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }
        #endregion

        #region Common Methods

        /// <summary>
        /// Method to highlight the missing supplier names.
        /// </summary>
        private void HighlightMissingSupplierNames()
        {
            try
            {
                // An empty used range has no header row to scan, so there is nothing to do.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // The header scan width is taken from the column count of the first used row. The
                // same width is then used to test whether a row is blank.
                int count = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int iterator = 0; iterator < count; iterator++)
                {
                    // The header row is read through Rows[1]. The zero-based position plus 1 gives
                    // the one-based column index used by Range. If no header matches,
                    // supplierNameColumnIndex keeps its previous value.
                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[iterator].DisplayText))
                    {
                        supplierNameColumnIndex = iterator + 1;
                    }
                }

                // -1 is treated as "Supplier_Name column not found", and in that case no row is
                // checked.
                if (supplierNameColumnIndex != -1)
                {
                    var rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    // Scans every grid row from the first data row up to RowCount - 1, including
                    // rows added by the scroll handler.
                    for (int iterator = actualDataStartRow; iterator < rowCount; iterator++)
                    {
                        // Rows that are blank across the header width are skipped, so empty rows
                        // never get a comment.
                        if (!purchaseSpreadSheet.ActiveSheet.Range[iterator, 1, iterator, count].IsBlank)
                        {
                            var supplierName = purchaseSpreadSheet.ActiveSheet.Range[iterator, supplierNameColumnIndex].Value;
                            // Without a "PurchasePartyNameLedgers" entry in ledgersMap, no
                            // supplier cell is flagged or cleared.
                            if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                            {
                                List<Ledger> purchasePartyLedgers = ledgersMap["PurchasePartyNameLedgers"];
                                bool doesLedgerExists = false;
                                foreach (var ledger in purchasePartyLedgers)
                                {
                                    // A blank supplier name counts as existing. Other names are
                                    // compared to ledger names case-insensitively through ToUpper,
                                    // and null or blank ledger names are skipped.
                                    if (string.IsNullOrWhiteSpace(supplierName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && supplierName.ToUpper().Equals(ledger.Name.ToUpper())))
                                    {
                                        doesLedgerExists = true;
                                        break;
                                    }
                                }

                                if (!doesLedgerExists)
                                {
                                    // An unmatched name gets a cell comment as its visible marker.
                                    purchaseSpreadSheet.ActiveSheet.Range[iterator, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(iterator, supplierNameColumnIndex);
                                }
                                else if (purchaseSpreadSheet.ActiveSheet.Range[iterator, supplierNameColumnIndex].Comment != null)
                                {
                                    // Once the name matches, any earlier marker comment is removed
                                    // and the cell is repainted.
                                    purchaseSpreadSheet.ActiveSheet.Range[iterator, supplierNameColumnIndex].Comment.Remove();
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(iterator, supplierNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing supplier names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Method to highlight the missing supplier name.
        /// </summary>
        /// <param name="currentRowIndex">Row index of the changed cell</param>
        /// <param name="currentColumnIndex">Column index of the changed cell</param>
        /// <param name="supplierName">Supplier name entered in the cell</param>
        private void HighlightMissingSupplierName(int currentRowIndex, int currentColumnIndex, string supplierName)
        {
            try
            {
                // This single-cell version finds the Supplier_Name column by reading the header in
                // row 2 directly, instead of relying on supplierNameColumnIndex.
                if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                    {
                        List<Ledger> purchasePartyLedgers = ledgersMap["PurchasePartyNameLedgers"];
                        bool doesLedgerExists = false;
                        foreach (var ledger in purchasePartyLedgers)
                        {
                            // If the ledger list is empty, the loop never runs and
                            // doesLedgerExists stays false. In that case even a blank name gets
                            // the comment.
                            if (string.IsNullOrWhiteSpace(supplierName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && supplierName.ToUpper().Equals(ledger.Name.ToUpper())))
                            {
                                doesLedgerExists = true;
                                break;
                            }
                        }

                        if (!doesLedgerExists)
                        {
                            // Same marker and the same removal rule as the whole-sheet version,
                            // applied to one cell.
                            purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }


        /// <summary>
        /// Method to set total records on sheet.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Starts one row above the data, so a sheet with no filled data rows gives 0. For
                // example, with actualDataStartRow 3 and last non-blank row 7, the label shows 7 -
                // 3 + 1 = 5.
                var rowPointer = actualDataStartRow - 1;
                for (int iterator = actualDataStartRow; iterator < rowCount + 1; iterator++)
                {
                    // Keeps the last non-blank row rather than counting non-blank rows, so blank
                    // rows between filled rows are included in the count.
                    if (!purchaseSpreadSheet.ActiveSheet.Range[iterator, 1, iterator, columnCount].IsBlank)
                    {
                        rowPointer = iterator;
                    }
                }
                lblTotalRecord.Text = "Total Records: " + (rowPointer - actualDataStartRow + 1);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }


        /// <summary>
        /// Method to set final total.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                // The used-range row count is used as the last row number to sum, counted from row
                // 1.
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount > 0)
                {
                    decimal totalAmount = 0;
                    // For example, Total cells holding 100.50 and 200 and one non-numeric cell sum
                    // to 300.50.
                    for (int rowIterator = actualDataStartRow; rowIterator < rowCount + 1; rowIterator++)
                    {
                        // Cells in the Total column that do not parse as decimal add nothing to
                        // the sum.
                        if (Decimal.TryParse(purchaseSpreadSheet.ActiveSheet.Range[rowIterator, totalColumnIndex].Value, out decimal columnTotal))
                        {
                            totalAmount += columnTotal;
                        }
                    }

                    // The sum is formatted as local currency by stringUtility before it is shown
                    // on the label.
                    string finalTotalString = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + finalTotalString;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Method to set column indexes for Voucher Type, Narration, Supplier GSTIN, Place of Supply, Supplier Name, Round Off and Total columns.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                // Scans the header row through Rows[1], turning each zero-based position into a
                // one-based column index. If a header name appears more than once, the last match
                // wins.
                int columnCountTemp = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colIterator = 0; colIterator < columnCountTemp; colIterator++)
                {
                    if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[colIterator].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = colIterator + 1;
                    }
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[colIterator].DisplayText))
                    {
                        narrationColumnIndex = colIterator + 1;
                    }
                    if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[colIterator].DisplayText))
                    {
                        supplierGstInColumnIndex = colIterator + 1;
                    }
                    if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[colIterator].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colIterator + 1;
                    }
                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[colIterator].DisplayText))
                    {
                        supplierNameColumnIndex = colIterator + 1;
                    }
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[colIterator].DisplayText))
                    {
                        // The round-off column is taken as the one just left of Total. For
                        // example, "Total" at position 9 gives roundOffColumnIndex 9 and
                        // totalColumnIndex 10.
                        roundOffColumnIndex = colIterator;
                        totalColumnIndex = colIterator + 1;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting column indexes. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Method to set running summary of the sheet.
        /// </summary>
        /// <param name="currentRowIndex">Row index of the changed cell</param>
        /// <param name="currentColumnIndex">Column index of the changed cell</param>
        /// <param name="newValue">New value of the changed cell</param>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, String newValue)
        {
            try
            {
                // The used-range row count is read only to check below that the sheet has data.
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // For an amount column to the right of Narration, a value that is not a plain
                // decimal is evaluated as a formula with the sheet's calculation engine.
                if (narrationColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && !Decimal.TryParse(newValue, out decimal _))
                {
                    //Enable the sheet recalculation to resolve any expressions to its value.
                    purchaseSpreadSheet.ActiveSheet.EnableSheetCalculations();

                    // If not decimal, try to parse the value as formula and compute it.
                    string computedValue = purchaseSpreadSheet.ActiveSheet.CalcEngine.ParseAndComputeFormula(newValue);
                    // newValue is replaced only when the computed result parses as a decimal.
                    // Otherwise it keeps the entered text.
                    if (Decimal.TryParse(computedValue, out decimal decimalComputedValue))
                    {
                        newValue = decimalComputedValue.ToString();
                    }
                }

                // The row total is rebuilt only for a column strictly between Narration and the
                // round-off column whose row-1 cell is not "Total", and only when the sheet has
                // used rows.
                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && currentColumnIndex < roundOffColumnIndex && !"Total".Equals(purchaseSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) && rowCount > 0)
                {
                    decimal totalAmount = 0;
                    // Sums the row from the Narration column up to, but not including, round off.
                    // A text narration fails TryParse and adds nothing.
                    for (int arrayIterator = narrationColumnIndex; arrayIterator < roundOffColumnIndex; arrayIterator++)
                    {
                        // The edited column is skipped here, because its rounded value is added
                        // separately just below.
                        if (arrayIterator != currentColumnIndex)
                        {
                            var currentValue = purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, arrayIterator].DisplayText;
                            if (Decimal.TryParse(currentValue, out decimal value))
                            {
                                totalAmount += value;
                            }
                        }
                    }

                    //Round off the current cell value based on round off value from the config
                    decimal currentCellRoundedValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    // For example, with other amounts 100 and 18 and a rounded current cell of
                    // 0.45, totalAmount is 118.45 before the configured round off is applied.
                    totalAmount += currentCellRoundedValue;

                    //Set the roundOff value as per config
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalAmount, out decimal totalValueOfRow, out decimal roundOffValue);

                    //Set the round off value in its respective column
                    purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffValue.ToString();
                    // The round-off value goes into the column left of Total, and the cell is
                    // repainted.
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                    //Set the total value with roundOff in its respective row
                    purchaseSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = totalValueOfRow.ToString();
                    // The rounded row total is written to the Total column. SetFinalTotal later
                    // sums this column for the total-amount label.
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Method to handle active grid cell begin edit event.
        /// </summary>
        /// <param name="sender">Spreadsheet instance on which the event is triggered</param>
        /// <param name="e">Instance of <see cref="CurrentCellBeginEditEventArgs"/></param>.
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                // Editing is cancelled for any column whose row-2 header is Status or
                // StatusComments, so users cannot type into those columns.
                if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                    "StatusComments".Equals(purchaseSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                var excDetail = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }

        /// <summary>
        /// Method to set number format on sheet.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                // Rows come from the grid's RowCount, so rows appended by scrolling are formatted
                // too. Columns come from the used range.
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                //Default index is -1
                for (int iterator = 0; iterator < columnCount; iterator++)
                {
                    // Finds Narration and Total again here, since this method can run before
                    // SetColumnIndexes has ever been called.
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[iterator].DisplayText))
                    {
                        narrationColumnIndex = iterator + 1;
                    }
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[iterator].DisplayText))
                    {
                        totalColumnIndex = iterator + 1;
                    }
                }

                // Formatting needs both ends of the amount block, so nothing is formatted unless
                // both columns were found.
                if (narrationColumnIndex != -1 && totalColumnIndex != -1)
                {
                    for (int rowIterator = actualDataStartRow; rowIterator < rowCount; rowIterator++)
                    {
                        // Every cell from Narration through Total is formatted. For example, 1000
                        // rows by 6 columns means 6000 format assignments.
                        for (int columnIterator = narrationColumnIndex; columnIterator <= totalColumnIndex; columnIterator++)
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIterator, columnIterator].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Method to handle workbook loaded event.
        /// </summary>
        /// <param name="sender">Spreadsheet instance on which the event is triggered</param>
        /// <param name="args">Instance of <see cref="WorkbookLoadedEventArgs"/></param>
        private void purchaseSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                // Makes the first worksheet active before the grid-dependent setup runs.
                if (purchaseSpreadSheet.Workbook != null && purchaseSpreadSheet.Workbook.Worksheets != null && purchaseSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    purchaseSpreadSheet.ActiveSheet = purchaseSpreadSheet.Workbook.Worksheets[0];
                }
                // The following steps run only when the load produced at least one grid.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // Setup order matters. Status colours and data types are applied before the
                    // handlers are attached, and number formats are applied before the purchase
                    // entities are loaded.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    // Handlers are attached only after a load that produced grids.
                    SetCellEvents();
                    SetNumberFormat();
                    LoadPurchaseEntities();
                }
            }
            catch (Exception exception)
            {
                var excDetail = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }

        /// <summary>
        /// Method to get the header names and column indexes of all 'Duties and Taxes' columns in the sheet.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> headerColumnIndexMap = new Dictionary<string, int>();
                // An empty used range gives an empty map instead of scanning headers.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return headerColumnIndexMap;
                }

                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int iterator = 0; iterator < columnCount; iterator++)
                {
                    // The group header row (Rows[0]) marks the tax columns, and the row below it
                    // (Rows[1]) holds each tax column's own name.
                    if ("Duties and Taxes".Equals(purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[iterator].DisplayText))
                    {
                        // Maps each tax column's own name to its one-based index. A duplicate name
                        // keeps the index of its last occurrence.
                        headerColumnIndexMap[purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[iterator].DisplayText] = iterator + 1;
                    }
                }
                return headerColumnIndexMap;
            }
            catch (Exception exception)
            {
                _logger.Error("Excetpion while lgetting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        #endregion
    }
}
