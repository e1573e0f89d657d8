/*
 * Reacts to edits on the debit notes worksheet. A key handler adds shortcuts to insert a row,
 * delete a row and copy the value from above. The cell-value-changed handler first skips disabled,
 * re-entrant, header-row and unchanged cases. It then fills supplier GSTIN and place of supply,
 * checks names against the loaded ledger, stock item and voucher type lists, recomputes the row's
 * round-off and total, and refreshes totals. The flag cellValueChangedEventTriggered stays set for
 * the whole pass. Mismatches are marked with a cell comment and cleared by removing it; helpers
 * log and rethrow so the handler's catch resets state and shows the error.
 */
using BusinessEntity;
using BusinessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.XlsIO.Implementation;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Tools;
using System.Drawing.Drawing2D;

namespace JaldeTix.ECommerce
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        #region Highlight Mismatch

        /// <summary>
        /// Handles editing shortcuts on the grid before normal key processing. Each shortcut acts
        /// on the row of the current cell. The three checks are independent, but the key
        /// combinations are distinct, so one key press matches at most one of them.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Ctrl+Shift with either the main-row plus key or the keypad plus inserts one row
                // at the current row. Both the worksheet and the grid model are changed so the
                // stored data and the displayed rows keep the same count and positions.
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Oemplus) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Add))
                {
                    this.debitNotesWithInventorySpreadSheet.ActiveSheet.InsertRow(this.debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(this.debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Ctrl+Shift with minus (main row or keypad) removes the current row from the
                // worksheet and then from the grid model, mirroring the insert above; the row's
                // contents are discarded.
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.OemMinus) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract))
                {
                    this.debitNotesWithInventorySpreadSheet.ActiveSheet.DeleteRow(this.debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.Model.RemoveRows(this.debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Alt+D copies the value of the cell directly above into the current cell. For
                // example, with the cursor at row 7, column 4, it copies the value from row 6,
                // column 4.
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    int currentRowIndex = this.debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int currentColumnIndex = this.debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it, so the shortcut does nothing there.
                    if (currentRowIndex > 1)
                    {
                        string upperCellValue = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex - 1, currentColumnIndex].Value;
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Value = upperCellValue;
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown but not rethrown, so a failing shortcut does not
                // propagate out of the key event.
                string message = "Exception while handling preview key down event. " +
                    "Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// This function is responsible for handling cell value change event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Cell value changed event handler.</param>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Runs one validation and recalculation pass for a single edited cell. The early
            // returns skip the pass when run-time checks are switched off, while another pass or a
            // copy-paste is in progress, for rows above the data area, and when the value did not
            // actually change.
            try
            {
                if (!this.doRunTimeChecks)
                {
                    return;
                }

                // cellValueChangedEventTriggered is set below for the duration of this pass, so
                // any change event raised during the pass returns here instead of recursing. That
                // includes events caused by the pass's own writes to GSTIN, unit, round-off or
                // total cells.
                if (this.copyPasteEventTriggered | this.cellValueChangedEventTriggered)
                {
                    return;
                }

                // Rows before actualDataStartRow hold the header block, and row 2 carries the
                // column names the helpers match on, so edits there are not validated.
                if (e.Range.Row < this.actualDataStartRow)
                {
                    return;
                }

                // Object.Equals treats two nulls as equal and compares boxed values by value.
                // Retyping the same content, or clearing an already empty cell, therefore ends
                // here with no work done.
                if (Object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                this.cellValueChangedEventTriggered = true;

                // The progress text only distinguishes edits to the status and status-comments
                // columns; the steps that follow are the same in both cases.
                if (this.statusColumnIndex.Equals(e.Range.Column) || this.statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }

                IncrementProgressBarValue(1);

                // Called on every handled change, before any of the column-based steps below.
                PopulateInventoryIndex();

                // A null new value becomes an empty string, which the helpers read as a blank
                // cell. A blank supplier name clears GSTIN and place of supply, and blank
                // inventory names and units pass validation. A blank voucher type, however, is
                // marked as missing.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;

                // Acts only when the supplier name column changed; for any other column it returns
                // without touching the row.
                this.PopulateGstInAndPlaceOfSupplyFromSupplierName(e.Range.Row, e.Range.Column, newValue);

                this.HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);

                // These run last, after the row's own cells have been rewritten by the steps
                // above.
                this.SetTotalRecords();

                this.SetFinalTotal();

                this.ResetProgressBar();

                // Cleared only after every step has finished. The catch below clears it as well,
                // because a flag left set would make every later change return early at the
                // re-entry check.
                this.cellValueChangedEventTriggered = false;
            }
            catch (Exception exc)
            {
                // The flag and progress bar are reset before reporting, and the exception is not
                // rethrown, so editing can continue after a failed pass.
                this.cellValueChangedEventTriggered = false;
                this.ResetProgressBar();
                string errorMessage = "Exception while handling cell value changed event. " +
             "Excpetion: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// This function is responsible for populating GstIn and Place Of supply from Supplier Name.
        /// </summary>
        /// <param name="rowIndex">Current row index.</param>
        /// <param name="colIndex">Current column index.</param>
        /// <param name="newValue">New cell value.</param>
        private void PopulateGstInAndPlaceOfSupplyFromSupplierName(int rowIndex, int colIndex, string newValue)
        {
            // Copies the party ledger's GSTIN and state into the row when the supplier name column
            // changes. A name with a non-null map entry writes those two fields, with
            // whitespace-only values written as empty strings. A blank name, an unknown name or a
            // null entry clears both cells, so every branch rewrites both target cells.
            try
            {
                if (this.supplierNameColumnIndex.Equals(colIndex))
                {
                    //check whether GSTIN is present in map or not corresponding to supplier name.
                    if (!string.IsNullOrWhiteSpace(newValue) && this.SupplierNameToGSTINMap.ContainsKey(newValue)
                        && this.SupplierNameToGSTINMap[newValue] != null)
                    {
                        string supplierGSTIN = string.Empty;
                        string placeOfSupply = string.Empty;

                        Ledger partyLedger = this.SupplierNameToGSTINMap[newValue];
                        supplierGSTIN = partyLedger.PartyGSTIN;
                        placeOfSupply = partyLedger.State;

                        if (!string.IsNullOrWhiteSpace(supplierGSTIN))
                        {
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = supplierGSTIN;
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }
                        else
                        {
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(placeOfSupply))
                        {
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);

                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gstIn and place of supply from supplier name. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown so the catch in ActiveSheet_CellValueChanged resets the re-entry flag
                // and shows the error.
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for handling run time calculations.
        /// </summary>
        /// <param name="rowIndex">Row index.</param>
        /// <param name="colIndex">Column index.</param>
        /// <param name="newValue">New cell value.</param>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            // Applies the checks for one edited cell in a fixed order. Inventory name and unit
            // come first, then the amount step for quantity, rate or discount, then the mismatch
            // markers. The row summary runs last, so it reads the cells as the earlier steps left
            // them. Each highlight helper decides for itself, from the header text in row 2 of the
            // edited column, whether the change concerns it.
            try
            {
                int totalRows = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // An empty used range means the sheet has no content, so nothing is validated or
                // recalculated.
                if (totalRows == 0)
                {
                    return;
                }

                int totalColumns = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // If Inventory name is updated, we have to check inventory name is valid or not and based on that we should also update inventory unit.
                if (colIndex.Equals(inventoryNameColumnIndex))
                {
                    this.ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }

                // If inventory qty or rate or discount is changed, the inventory amount field is populated automatically.
                if (colIndex.Equals(this.inventoryQtyColumnIndex) || colIndex.Equals(this.inventoryRateColumnIndex)
                    || colIndex.Equals(discountColumnIndex))
                {
                    // The nested conditional tells the amount helper which input changed. The
                    // quantity column maps to InventoryQty and the rate column to InventoryRate.
                    // Anything else reaching this branch must be the discount column and maps to
                    // Discount.
                    this.PopulateInventoryAmountForQtyRate(rowIndex, colIndex, colIndex.Equals(this.inventoryQtyColumnIndex) ? InventoryPriceColumnName.InventoryQty :
                        colIndex.Equals(inventoryRateColumnIndex) ? InventoryPriceColumnName.InventoryRate : InventoryPriceColumnName.Discount, newValue);
                }

                // highlight in red color if respective supplier name is not found.
                this.HighlightMissingSupplierName(rowIndex, colIndex, newValue);

                // highlight in red color if respective purchase ledger name is not found.
                this.HighlightMissingPurchaseLedger(rowIndex, colIndex, newValue);

                // highlight in red color if respective inventory name is not found.
                this.HighlightMissingInventoryName(rowIndex, colIndex, newValue);

                // highlight in red color if respective inventory unit is not found.
                this.HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);

                // highlight in red color if debit notes child voucher type is not found.
                this.HighlightMissingVoucherChildType(rowIndex, colIndex, newValue);

                // Called for every edit; it changes nothing unless the column is one of the amount
                // inputs or lies inside the amount range.
                this.PopulateRunningSummary(rowIndex, colIndex, newValue);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling run time calculations. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for highlighting missing supplier name based on latest value.
        /// </summary>
        /// <param name="currentRowIndex">Current row index.</param>
        /// <param name="currentColumnIndex">Current column index.</param>
        /// <param name="supplierName">Supplier name.</param>
        private void HighlightMissingSupplierName(int currentRowIndex, int currentColumnIndex, string supplierName)
        {
            // Marks the supplier cell when its name matches no ledger in the
            // "PurchasePartyNameLedgers" list. It acts only when row 2 of the edited column reads
            // "Supplier_Name" and that list is present in ledgersMap. A non-string header reads as
            // null through the as cast and never matches.
            try
            {
                if ("Supplier_Name".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value as string)
                    && this.ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    List<Ledger> supplierLedgers = this.ledgersMap["PurchasePartyNameLedgers"];

                    bool isSupplierNameValid = false;

                    foreach (Ledger supplierLedger in supplierLedgers)
                    {
                        // A blank name sets the flag on the first iteration, so blanks are
                        // accepted, but only when the list has at least one entry. With an empty
                        // list the loop never runs and every value, blank included, is marked.
                        // Names compare case-insensitively through ToUpper, so "sundry supplier"
                        // matches a ledger named "Sundry Supplier".
                        if (string.IsNullOrWhiteSpace(supplierName) || (supplierLedger != null &&
                            !string.IsNullOrWhiteSpace(supplierLedger.Name) && supplierName.ToUpper().Equals(supplierLedger.Name.ToUpper())))
                        {
                            isSupplierNameValid = true;
                            break;
                        }
                    }

                    if (!isSupplierNameValid)
                    {
                        // A mismatch is recorded as a cell comment, and the cell is invalidated so
                        // the grid repaints it with the comment marker.
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while highlighting missing supplier name. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for highlighting missing purchase ledger name based on latest value.
        /// </summary>
        /// <param name="currentRowIndex">Current row index.</param>
        /// <param name="currentColumnIndex">Current column index.</param>
        /// <param name="purchaseLedgerName">Purchase ledger name.</param>
        private void HighlightMissingPurchaseLedger(int currentRowIndex, int currentColumnIndex, string purchaseLedgerName)
        {
            // Same check as HighlightMissingSupplierName, keyed on the "Purchase_Ledger_Name"
            // header and the "PurchaseLedger" list. Blanks pass only while that list is non-empty,
            // and matching ignores case.
            try
            {
                if ("Purchase_Ledger_Name".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value as string)
                    && this.ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    List<Ledger> purchaseLedgers = this.ledgersMap["PurchaseLedger"];

                    bool isPurchaseLedgerNameValid = false;

                    foreach (Ledger purchaseLedger in purchaseLedgers)
                    {
                        if (string.IsNullOrWhiteSpace(purchaseLedgerName) || (purchaseLedger != null &&
                            !string.IsNullOrWhiteSpace(purchaseLedger.Name) && purchaseLedgerName.ToUpper().Equals(purchaseLedger.Name.ToUpper())))
                        {
                            isPurchaseLedgerNameValid = true;
                            break;
                        }
                    }

                    if (!isPurchaseLedgerNameValid)
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while highlighting missing purchase ledger name. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for populating running summary.
        /// Running summary consist of sum of Inventory amount column, roundoff column and total column.
        /// </summary>
        /// <param name="currentRowIndex">Current row index.</param>
        /// <param name="currentColumnIndex">Current column index.</param>
        /// <param name="newValue">New cell value.</param>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            // Recomputes the round-off and total cells of the edited row. All five column indices
            // must be resolved, none left at -1. It runs only when the edit touched quantity, rate
            // or discount, or a column from the inventory amount column up to, but not including,
            // the round-off column.
            try
            {
                int totalRows = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int totalColumns = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                if (this.inventoryAmountColumnIndex != -1 && this.roundOffColumnIndex != -1 && this.discountColumnIndex != -1
                    && this.inventoryQtyColumnIndex != -1 && this.inventoryRateColumnIndex != -1)
                {
                    if (currentColumnIndex.Equals(this.inventoryQtyColumnIndex) || currentColumnIndex.Equals(this.inventoryRateColumnIndex) ||
                        currentColumnIndex.Equals(this.discountColumnIndex) || (currentColumnIndex >= this.inventoryAmountColumnIndex
                        && currentColumnIndex < this.roundOffColumnIndex))
                    {
                        // Range.Value is compared to "Total" as an object, so a column whose row-2
                        // header is "Total" is not treated as an input. Nothing is computed when
                        // the grid reports no rows.
                        if (!("Total".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)) && totalRows > 0)
                        {
                            decimal runningTotal = new decimal();

                            // Each column in the range except the edited one is summed from its
                            // displayed text. Text that does not parse as a decimal under the
                            // current culture, such as an empty cell, adds nothing.
                            for (int j = this.inventoryAmountColumnIndex; j < this.roundOffColumnIndex; j++)
                            {
                                decimal cellValue;

                                if (j != currentColumnIndex && decimal.TryParse(this.debitNotesWithInventorySpreadSheet.ActiveSheet.
                                    Range[currentRowIndex, j].DisplayText, out cellValue))
                                {
                                    runningTotal += cellValue;
                                }
                            }

                            // When the edited column lies in the amount range, its own
                            // contribution comes from RoundingCellValue rather than from its
                            // display text. For example, with amount columns 10 to 12 and
                            // round-off at 13, editing column 11 sums the displayed values of
                            // columns 10 and 12. It then adds RoundingCellValue for column 11.
                            // Edits to quantity, rate or discount add no such term.
                            if (!currentColumnIndex.Equals(this.inventoryQtyColumnIndex) && !currentColumnIndex.Equals(this.inventoryRateColumnIndex)
                                && !currentColumnIndex.Equals(this.discountColumnIndex))
                            {
                                decimal cellValue = RoundingCellValue(currentRowIndex, currentColumnIndex);

                                runningTotal += cellValue;
                            }

                            decimal total;
                            decimal roundOffTotal;

                            // The running total and the current round-off setting go to
                            // GetRoundOffAndTotalValues, which returns both the total and the
                            // round-off amount through out parameters.
                            numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), runningTotal, out total, out roundOffTotal);

                            // Both results are written with decimal.ToString, so they follow the
                            // current culture's number format. Any change events these writes
                            // raise are absorbed by the re-entry flag.
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffTotal.ToString();
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = total.ToString();
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating running summary. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for populating inventory unit for inventory name.
        /// </summary>
        /// <param name="inventoryName">Inventory name.</param>
        /// <returns>Inventory unit.</returns>
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            // Returns the base unit of the first stock item whose name matches case-insensitively,
            // so with duplicate names the earlier item wins. A blank name or no match gives an
            // empty string.
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }

                // When called from ValidateInventoryNameAndPopulateInventoryUnit, the name has
                // already passed IsValidInventoryName. A non-blank name therefore implies
                // stockItems is non-null at this point.
                foreach (StockItem stockItem in this.stockItems)
                {
                    if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.Name) && stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                    {
                        return stockItem.BaseUnits;
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting inventory unit for inventory name. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for validating inventory name and populate inventory unit based on that.
        /// If inventory name was not valid, it will highlight the inventory name column as mismatch.
        /// </summary>
        /// <param name="rowIndex">Row index.</param>
        /// <param name="columnIndex">Column index.</param>
        /// <param name="inventoryName">Inventory name.</param>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            // Validates a changed inventory name and refreshes the row's unit cell to match. An
            // unknown name gets a comment on the name cell, and the unit cell gets an empty value
            // plus its own comment. A known or blank name gets its looked-up unit, empty for
            // blank, and any unit comment is removed.
            try
            {
                bool isInventoryNameValid = this.IsValidInventoryName(inventoryName);

                string inventoryUnit = string.Empty;

                // This branch only adds the name-cell comment. Removing a stale one is left to
                // HighlightMissingInventoryName, which runs later in the same pass when row 2
                // reads "Inventory_Name" and stock items are loaded.
                if (!isInventoryNameValid && this.inventoryNameColumnIndex != -1)
                {
                    this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                }
                else
                {
                    inventoryUnit = this.GetInventoryUnitforInventoryName(inventoryName);
                }

                if (this.inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    // The unit cell is overwritten on every name change, so a unit typed earlier
                    // by hand is replaced, even by an empty string.
                    this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnit;

                    if (!isInventoryNameValid)
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory unit does not exists in tally.";
                    }
                    else if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                    }

                    // One invalidate covers both the value change and the comment change on the
                    // unit cell.
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.inventoryUnitOfMeasurementColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory unit for inventory name. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for highlighting missing inventory unit based on latest value.
        /// </summary>
        /// <param name="currentRowIndex">Current row index.</param>
        /// <param name="currentColumnIndex">Current column index.</param>
        /// <param name="inventoryUnit">Inventory unit.</param>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            // Marks a unit cell in a column headed "Inventory_UOM" when the unit matches the base
            // unit of no loaded stock item. The check is against all items, not only the item
            // named on the same row. It is skipped entirely while no stock items are loaded.
            try
            {
                if ("Inventory_UOM".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value as string)
                    && this.stockItems != null && this.stockItems.Count > 0)
                {
                    if (!this.IsValidInventoryUnit(inventoryUnit))
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Inventory unit does not exists in tally.";
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while highlighting missing inventory unit. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for highlighting missing inventory name based on latest value.
        /// </summary>
        /// <param name="currentRowIndex">Current row index.</param>
        /// <param name="currentColumnIndex">Current column index.</param>
        /// <param name="inventoryName">Inventory name.</param>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            // Same pattern for a column headed "Inventory_Name", using IsValidInventoryName. With
            // no stock items loaded, nothing is marked or cleared.
            try
            {
                if ("Inventory_Name".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value as string)
                    && this.stockItems != null && this.stockItems.Count > 0)
                {
                    if (!this.IsValidInventoryName(inventoryName))
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while highlighting missing inventory name. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for highlighting missing Debit Notes child voucher type based on latest value.
        /// </summary>
        /// <param name="currentRowIndex">Current row index.</param>
        /// <param name="currentColumnIndex">Current column index.</param>
        /// <param name="debitNoteChildVoucherType">Debit note child voucher type.</param>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, string debitNoteChildVoucherType)
        {
            // Marks a cell under a "Voucher_Type" header when its text is not one of the loaded
            // debit-note child voucher types. The check is skipped when that list is null or
            // empty.
            try
            {
                if ("Voucher_Type".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value as string)
                    && this.debitNotesChildVoucherTypes != null && this.debitNotesChildVoucherTypes.Count > 0)
                {
                    // Unlike the other checks, IsValidDebitNotesChildVoucherType rejects a blank
                    // value, so clearing the voucher type cell adds a comment instead of removing
                    // one.
                    if (!this.IsValidDebitNotesChildVoucherType(debitNoteChildVoucherType))
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while highlighting missing voucher child type name. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for checking inventory name is valid or not.
        /// </summary>
        /// <param name="inventoryName"></param>
        /// <returns>True if inventory name is valid.</returns>
        private bool IsValidInventoryName(string inventoryName)
        {
            // A blank name counts as valid even when stockItems is null. Otherwise the name must
            // equal some non-blank stock item name, ignoring case. A null list, or no match, gives
            // false.
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return true;
                }

                if (this.stockItems != null)
                {
                    foreach (StockItem stockItem in this.stockItems)
                    {
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.Name) && stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while checking is inventory valid or not. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for checking Debit Notes child voucher type is valid or not.
        /// </summary>
        /// <param name="voucherType"></param>
        /// <returns>True if Debit Notes child voucher type is valid.</returns>
        private bool IsValidDebitNotesChildVoucherType(string voucherType)
        {
            try
            {
                // Blank is rejected here, the reverse of the inventory checks. Any non-blank entry
                // of the voucher type list that matches case-insensitively returns true. A null
                // list or no match returns false.
                if (string.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }

                if (this.debitNotesChildVoucherTypes != null)
                {
                    foreach (string debitNoteChildVoucherType in this.debitNotesChildVoucherTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(debitNoteChildVoucherType) && debitNoteChildVoucherType.ToUpper().Equals(voucherType.ToUpper()))
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while checking is voucher type is valid or not. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for checking if inventory unit is valid or not.
        /// </summary>
        /// <param name="inventoryUnit"></param>
        /// <returns>True if inventory unit is valid.</returns>
        private bool IsValidInventoryUnit(string inventoryUnit)
        {
            try
            {
                // A blank unit is accepted. Otherwise it must equal, ignoring case, the base unit
                // of at least one stock item, whichever item that is.
                if (string.IsNullOrWhiteSpace(inventoryUnit))
                {
                    return true;
                }

                if (this.stockItems != null)
                {
                    foreach (StockItem stockItem in this.stockItems)
                    {
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.BaseUnits) && stockItem.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while checking is inventory valid or not. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is responsible for highlighting missing purchase ledger names in all data rows.
        /// </summary>
        private void HighlightMissingPurchaseLedgerName()
        {
            // Re-checks the purchase ledger column on every non-blank data row at once, rather
            // than for a single edited cell. It uses the same case-insensitive rule and
            // cell-comment markers as HighlightMissingPurchaseLedger.
            try
            {
                int totalRows = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    int totalColumns = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int colIndex = 0; colIndex < totalColumns; colIndex++)
                    {
                        // colIndex + 1 converts the zero-based array position to the one-based
                        // numbering that Range[row, col] takes, so a header found at Columns[4] is
                        // stored as column 5. The loop does not break, so with duplicate headers
                        // the last one wins. With no match, the field keeps whatever value it held
                        // before.
                        if ("Purchase_Ledger_Name".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText as string))
                        {
                            this.purchaseLedgerNameColumnIndex = colIndex + 1;
                        }
                    }

                    if (this.purchaseLedgerNameColumnIndex != -1 && this.ledgersMap.ContainsKey("PurchaseLedger"))
                    {
                        List<Ledger> purchaseLedgers = this.ledgersMap["PurchaseLedger"];

                        // Data rows run from actualDataStartRow up to, but not including, the
                        // grid's row count. Rows blank across columns 1 to totalColumns are
                        // skipped, so empty rows are never marked.
                        for (int rowIndex = this.actualDataStartRow; rowIndex < totalRows; rowIndex++)
                        {
                            if (!(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank))
                            {
                                // A cell holding a non-string value reads as null through the as
                                // cast and is treated as blank, which passes whenever the ledger
                                // list has entries. With an empty list, every non-blank row is
                                // marked.
                                string purchaseLedgerName = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].Value as string;

                                bool isPurchaseLedgerNameValid = false;

                                foreach (Ledger purchaseLedger in purchaseLedgers)
                                {
                                    if (string.IsNullOrWhiteSpace(purchaseLedgerName) || (purchaseLedger != null &&
                                        !string.IsNullOrWhiteSpace(purchaseLedger.Name) && purchaseLedgerName.ToUpper().Equals(purchaseLedger.Name.ToUpper())))
                                    {
                                        isPurchaseLedgerNameValid = true;
                                        break;
                                    }
                                }

                                // Invalid names get the comment and valid ones lose any existing
                                // comment, so running the sweep again after edits leaves markers
                                // only on current mismatches.
                                if (!isPurchaseLedgerNameValid)
                                {
                                    this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.purchaseLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.purchaseLedgerNameColumnIndex);
                                }
                                else if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.purchaseLedgerNameColumnIndex].Comment != null)
                                {
                                    this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.purchaseLedgerNameColumnIndex].Comment.Remove();
                                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.purchaseLedgerNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while highlighting missing debit notes ledger name. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion Highlight Mismatch
    }
}
