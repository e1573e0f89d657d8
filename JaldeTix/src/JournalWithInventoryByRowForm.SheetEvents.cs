/*
 * Runs live validation for the journal-with-inventory spreadsheet. Key shortcuts, cell value
 * changes, end of cell edit and paste each lead into HandleRunTimeCalculations. That method fills
 * the inventory unit and amount, then attaches a cell comment to any ledger, voucher type,
 * inventory name or unit that is not in the loaded ledgersMap, voucherTypes or stockItems. The
 * handlers share the doRunTimeChecks gate, the copyPasteEventTriggered and
 * cellValueChangedEventTriggered flags that stop nested handling, and column indexes such as
 * statusColumnIndex. Each pass shows, advances and resets the progress bar and recounts the
 * total-records label. Those cell comments also serve as markers that ShowValidationErrorMessage
 * steps through, and ReloadFailedEntries cuts the sheet down to its Failed rows.
 */
using BusinessEntity;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace JaldeTix
{
    public partial class JournalWithInventoryByRowForm : Form
    {
        /// <summary>
        /// Handles three shortcuts on the active grid: Ctrl+Shift+Plus inserts a row,
        /// Ctrl+Shift+Minus deletes a row, and Alt+D copies the value from the cell above into the
        /// current cell.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // The main-keyboard and numeric-keypad plus keys are both accepted. The modifier
                // order inside the parentheses does not matter, because the flags are OR-ed into
                // one value.
                if (e.KeyData == (Keys.Oemplus | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Add | Keys.Control | Keys.Shift))
                {
                    // One row is inserted at the current row's index, so the current row and
                    // everything below it shift down by one.
                    journalWithInventorySpreadSheet.ActiveSheet.InsertRow(journalWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    // The same insert is made in the grid model at the same index, so the
                    // displayed rows line up with the worksheet rows.
                    journalWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(journalWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                // Mirrors the insert check, accepting both the main and the keypad minus keys.
                if (e.KeyData == (Keys.OemMinus | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Subtract | Keys.Control | Keys.Shift))
                {
                    // The current row is deleted in the worksheet, and then in the grid model at
                    // the same index, so the two stay aligned.
                    journalWithInventorySpreadSheet.ActiveSheet.DeleteRow(journalWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    journalWithInventorySpreadSheet.ActiveGrid.Model.RemoveRows(journalWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Alt+D acts as a "ditto" copy of the value directly above the current cell.
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    int currentRowIndex = journalWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int currentColumnIndex = journalWithInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no row above it, so it is skipped. For example, on row 5, column
                    // 3, the value of row 4, column 3 is copied down.
                    if (currentRowIndex > 1)
                    {
                        string upperCellValue = journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex - 1, currentColumnIndex].Value;
                        journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Value = upperCellValue;
                        // Forces a repaint of the cell so the copied value appears straight away.
                        journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown but not rethrown, because an exception escaping a
                // key event handler would reach the WinForms message loop.
                string errorMessage = "Exception while handling preview key down event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        #region Performance Improvement Code

        #region Cell Value Changed Event

        /// <summary>
        /// Validates one edited cell when the worksheet reports a value change. Each guard below
        /// returns early, before the progress bar appears.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                // With run-time checks switched off, edits are accepted without any validation.
                if (!doRunTimeChecks)
                {
                    return;
                }
                // A paste validates its whole range itself, and a change already being handled may
                // write other cells. Either flag being set makes this handler ignore changes
                // raised meanwhile.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    return;
                }
                // Rows above actualDataStartRow are header rows and are never validated.
                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }
                // A null old value, from a cell that was empty, is compared without throwing.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }
                // The flag is cleared at the end, or in the catch block if
                // HandleRunTimeCalculations throws, so later value-change events are still handled.
                cellValueChangedEventTriggered = true;
                // Edits to the Status or StatusComments column get a status-refresh message
                // instead of the validation message. Both column indexes are refreshed by
                // ActiveGrid_CurrentCellEndEdit.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    // The bar's maximum is 1 because a single cell is handled. isFullMessage is
                    // passed as true.
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }
                // The bar goes to its only step before the work starts, not after it.
                IncrementProgressBarValue(1);

                // A cleared cell reports a null new value, which becomes an empty string so the
                // blank checks downstream treat it as empty.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);
                // The total is recounted because the edit may have filled or emptied the last data
                // row.
                SetTotalRecords();
                ResetProgressBar();
                // Reached only when every step above succeeded; the catch block clears the flag on
                // the failure path.
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // Clearing the flag here keeps one failed change from blocking every later change
                // event.
                cellValueChangedEventTriggered = false;
                string errorMessage = "Exception while handling cell value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                // Logged and shown, not rethrown, so the spreadsheet keeps running after a failed
                // validation.
                ShowErrorMessage(errorMessage, false);
            }
        }

        #endregion

        /// <summary>
        /// Stores the action name, record count and message mode in the form's properties, then
        /// sets the bar's range to 0..totalRecordsCount with its value at 0.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;
                // Maximum is set before Value is reset, so the value 0 is always inside the new
                // range.
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                // Errors are only logged here, so a progress-bar problem does not stop the
                // validation that called it.
                _logger.Error("Exception while showing progress bar. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
            }
        }
        #region Copy and Paste

        /// <summary>
        /// Validates every pasted cell in one pass, one progress step per pasted row.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                // The flag is set before the header check so the finally block clears it on every
                // return path. While it is set, CellValueChanged ignores the per-cell changes the
                // paste raises, so each cell is validated once, here.
                copyPasteEventTriggered = true;
                // Only the top row of the target range is compared. A paste that starts in a
                // header row is skipped as a whole, even the part that reaches data rows.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }
                // Only cell-block pastes are processed; any other kind of target range is skipped.
                if (e.TargetRange.IsCells)
                {
                    int startIndex = e.TargetRange.Top;
                    int endIndex = e.TargetRange.Bottom;
                    int startColumnIndex = e.TargetRange.Left;
                    int endColumnIndex = e.TargetRange.Right;
                    // The bar counts rows. For example, a paste into rows 4 to 6 gives a maximum
                    // of 3.
                    ShowProgressBar("Data Validation is in progress", (endIndex - startIndex) + 1);
                    while (startIndex <= endIndex)
                    {
                        // The bar advances once per row, before that row's cells are validated.
                        IncrementProgressBarValue(1);
                        for (int j = startColumnIndex; j <= endColumnIndex; j++)
                        {
                            // The pasted value is read back from the sheet as display text, the
                            // same form ActiveGrid_CurrentCellEndEdit uses.
                            string newValue = journalWithInventorySpreadSheet.ActiveSheet.Range[startIndex, j].DisplayText;
                            // Each cell in the row is validated on its own, so a row that fills
                            // quantity and rate runs the amount calculation twice, once per
                            // column.
                            HandleRunTimeCalculations(startIndex, j, newValue);
                        }
                        startIndex++;
                    }
                    SetTotalRecords();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling paste event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
            finally
            {
                // Runs on every path, including the early returns, so value-change handling
                // resumes after any paste.
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Returns true when voucherType matches an entry in voucherTypes, ignoring case.
        /// </summary>
        private bool IsValidVoucherType(string voucherType)
        {
            try
            {
                // Unlike the inventory name and unit checks, a blank voucher type counts as
                // invalid.
                if (string.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }
                // A null voucherTypes list makes every voucher type invalid.
                if (voucherTypes != null)
                {
                    foreach (string item in voucherTypes)
                    {
                        // Blank entries in the list are skipped, and both sides are upper-cased so
                        // the match ignores case.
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
                _logger.Error("Exception while checking is voucher type is valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Marks the cell with a comment when it sits in the Voucher_Type column and its value is
        /// not a known voucher type, and removes any comment when the value is known.
        /// </summary>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, string journalChildVoucherType)
        {
            try
            {
                // Every edited cell reaches this method, so the row 1 header decides whether it
                // applies. The header must equal Voucher_Type exactly, and the check is skipped
                // while no voucher types are loaded.
                if ("Voucher_Type".Equals(journalWithInventorySpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) && voucherTypes != null && voucherTypes.Count > 0)
                {
                    // Because IsValidVoucherType rejects blanks, clearing a voucher type cell also
                    // attaches the comment.
                    if (!IsValidVoucherType(journalChildVoucherType))
                    {
                        (journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment() as ITextBox).Text = "Voucher Type does not exists in tally.";
                        journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        // A comment is removed only if one exists. These comments are the markers
                        // ShowValidationErrorMessage searches for, so a fixed value drops out of
                        // that search.
                        if (journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing voucher child type name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Marks a cell in any column whose header starts with Ledger_Name when its value is not a
        /// ledger name in ledgersMap's ALL list, and removes the mark when it is.
        /// </summary>
        private void HighlightMissingLedgerName(int currentRowIndex, int currentColumnIndex, string ledgerName)
        {
            try
            {
                // StartsWith lets one check cover several ledger columns. The check is skipped
                // while no ALL entry exists, for example between ClearRequiredLedgers and
                // PopulateRequiredLedgers.
                if (journalWithInventorySpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value.StartsWith("Ledger_Name") && ledgersMap.ContainsKey("ALL"))
                {
                    List<Ledger> allLedgers = ledgersMap["ALL"];
                    bool isValidLedger = false;
                    foreach (Ledger item in allLedgers)
                    {
                        // A blank name counts as valid, but this test sits inside the loop. With
                        // an empty ALL list the loop never runs, so every value, blank included,
                        // gets the comment.
                        if (string.IsNullOrWhiteSpace(ledgerName) || (item != null && !string.IsNullOrWhiteSpace(item.Name) && ledgerName.ToUpper().Equals(item.Name.ToUpper())))
                        {
                            isValidLedger = true;
                            break;
                        }
                    }
                    if (!isValidLedger)
                    {
                        (journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment() as ITextBox).Text = "Ledger does not exists in tally.";
                        journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same marking pattern as the voucher type check, applied to the column headed
        /// Inventory_UOM and checked against the stock items' base units.
        /// </summary>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            try
            {
                // Skipped while no stock items are loaded, so nothing is marked before the stock
                // list arrives.
                if ("Inventory_UOM".Equals(journalWithInventorySpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) && stockItems != null && stockItems.Count > 0)
                {
                    if (!IsValidInventoryUnit(inventoryUnit))
                    {
                        (journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment() as ITextBox).Text = "Inventory unit does not exists in tally.";
                        journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing inventory unit. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same marking pattern, applied to the column headed Inventory_Name and checked against
        /// the stock item names.
        /// </summary>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            try
            {
                if ("Inventory_Name".Equals(journalWithInventorySpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) && stockItems != null && stockItems.Count > 0)
                {
                    if (!IsValidInventoryName(inventoryName))
                    {
                        (journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment() as ITextBox).Text = "Inventory does not exists in tally.";
                        journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes the row's inventory amount as quantity times rate whenever the quantity or
        /// rate cell changes. The value just entered is re-read from the sheet, and the other
        /// operand is taken from its column.
        /// </summary>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, InventoryPriceColumnName inventoryPriceColumnName, string newValue)
        {
            try
            {
                // All three columns must have been located; a value of -1 means a column was not
                // found, and then nothing is computed.
                if (inventoryRateColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryAmountColumnIndex != -1)
                {
                    string inventoryQty = string.Empty;
                    string inventoryRate = string.Empty;

                    decimal tempNewValue;
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        // The quantity is read through GetDecimalCellValue, while the rate goes
                        // through RoundingCellValue with 2 decimal places.
                        tempNewValue = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        tempNewValue = RoundingCellValue(currentRowIndex, currentColumnIndex, 2);
                    }

                    // The incoming newValue is replaced, so the string passed in by the caller is
                    // not used in the calculation.
                    newValue = tempNewValue.ToString();

                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryRate))
                    {
                        inventoryRate = newValue;
                        inventoryQty = journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        inventoryQty = newValue;
                        inventoryRate = journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.Discount))
                    {
                        inventoryQty = journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        inventoryRate = journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                    }
                    // A blank operand counts as zero, so filling only the quantity gives an amount
                    // of 0.00 rather than skipping the row.
                    if (string.IsNullOrWhiteSpace(inventoryRate))
                    {
                        inventoryRate = "0.00";
                    }
                    if (string.IsNullOrWhiteSpace(inventoryQty))
                    {
                        inventoryQty = "0.00";
                    }

                    // If either operand is not a number, the amount cell is left as it was. For
                    // example, a quantity of 3 and a rate of 12.5 give an amount of 37.5.
                    if (decimal.TryParse(inventoryQty, out decimal inventoryQtyValue) && decimal.TryParse(inventoryRate, out decimal inventoryRateValue))
                    {
                        decimal inventoryAmount = inventoryQtyValue * inventoryRateValue;
                        // The product is written as text, then passed through RoundingCellValue
                        // with 2 decimal places. The repaint comes before that call.
                        journalWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = inventoryAmount.ToString();
                        journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);
                        RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex, 2);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory amount based on qty and rate. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true when a stock item has this name, ignoring case.
        /// </summary>
        private bool IsValidInventoryName(string inventoryName)
        {
            try
            {
                // Blank counts as valid, so clearing the inventory name does not mark the cell.
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return true;
                }
                // With stockItems null, every non-blank name is invalid.
                if (stockItems != null)
                {
                    foreach (StockItem item in stockItems)
                    {
                        if (item != null && !string.IsNullOrWhiteSpace(item.Name))
                        {
                            if (item.Name.ToUpper().Equals(inventoryName.ToUpper()))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true when any stock item's base unit matches, ignoring case. The unit is not
        /// checked against the item named in the same row.
        /// </summary>
        private bool IsValidInventoryUnit(string inventoryUnit)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryUnit))
                {
                    return true;
                }
                if (stockItems != null)
                {
                    foreach (StockItem item in stockItems)
                    {
                        if (item != null && !string.IsNullOrWhiteSpace(item.BaseUnits))
                        {
                            if (item.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the base unit of the first stock item whose name matches, ignoring case, or an
        /// empty string when the name is blank or unmatched.
        /// </summary>
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }
                // ValidateInventoryNameAndPopulateInventoryUnit calls this only when the name is
                // blank or matched. A blank name returns before this loop, and a match requires
                // stockItems to be non-null.
                foreach (StockItem item in stockItems)
                {
                    if (item != null && !string.IsNullOrWhiteSpace(item.Name))
                    {
                        if (item.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return item.BaseUnits;
                        }
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting inventory unit for inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// When the inventory name changes, fills the unit-of-measure cell of the same row, or
        /// empties and marks it when the name is unknown.
        /// </summary>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            try
            {
                bool isValidInventoryName = IsValidInventoryName(inventoryName);
                string inventoryUnit = string.Empty;
                // The name cell's comment is set through inventoryNameColumnIndex, not through the
                // columnIndex argument.
                if (!isValidInventoryName && inventoryNameColumnIndex != -1)
                {
                    (journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment() as ITextBox).Text = "Inventory does not exists in tally.";
                    journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                }
                else
                {
                    // Valid names, including blank ones, look up the unit, so a blank name empties
                    // the unit cell.
                    inventoryUnit = GetInventoryUnitforInventoryName(inventoryName);
                }
                if (inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    // The unit is overwritten on every name change, replacing any unit typed by
                    // hand.
                    journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnit;
                    // An unknown name leaves the unit empty and marks it, so both cells appear in
                    // the validation-error walk.
                    if (!isValidInventoryName)
                    {
                        (journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment() as ITextBox).Text = "Inventory unit does not exists in tally.";
                    }
                    else
                    {
                        if (journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                        {
                            journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                        }
                    }
                    journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory unit for inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs every per-cell rule for one edited cell and rethrows failures, so the calling event
        /// handler reports them.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                // An empty used range means there is nothing to validate.
                int spreadSheetRowCount = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (spreadSheetRowCount == 0)
                {
                    return;
                }
                int currentColumnCount = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The unit is filled before the highlight calls below, so
                // HighlightMissingInventoryUnit sees the same edit's name check already applied to
                // the row.
                if (colIndex.Equals(inventoryNameColumnIndex))
                {
                    ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }
                if (colIndex.Equals(inventoryQtyColumnIndex) || colIndex.Equals(inventoryRateColumnIndex))
                {
                    // This call is reached only for the quantity or rate column, so the ternary
                    // yields InventoryQty or InventoryRate.
                    PopulateInventoryAmountForQtyRate(rowIndex, colIndex, colIndex.Equals(inventoryQtyColumnIndex) ? InventoryPriceColumnName.InventoryQty : colIndex.Equals(inventoryRateColumnIndex) ? InventoryPriceColumnName.InventoryRate : InventoryPriceColumnName.Discount, newValue);
                }

                // All four highlight calls run for every cell. Each one checks the row 1 header of
                // the column and does nothing for columns it does not own.
                HighlightMissingLedgerName(rowIndex, colIndex, newValue);
                HighlightMissingVoucherChildType(rowIndex, colIndex, newValue);
                HighlightMissingInventoryName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);
                // SetAndHighlightControlCheck runs after every single-cell change, once per pasted
                // cell.
                SetAndHighlightControlCheck();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling run time calculations. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Validates a cell when the user finishes editing it, reading the committed display text
        /// back from the sheet.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                // Edits in header rows above actualDataStartRow are ignored.
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }
                int currentColumnCount = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Rows[0].Columns is zero-based while Range is one-based, hence the +1. For
                // example, Status in colIndex 4 gives statusColumnIndex 5. The header row is
                // rescanned on every edit, so inserted or moved columns are picked up.
                for (int colIndex = 0; colIndex < currentColumnCount; colIndex++)
                {
                    if ("Status".Equals(journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        statusColumnIndex = colIndex + 1;
                    }
                    if ("StatusComments".Equals(journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        statusCommentsColumnIndex = colIndex + 1;
                    }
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

                // The committed value is read as display text, matching the paste handler, rather
                // than taken from the event arguments.
                string newValue = journalWithInventorySpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;

                // PopulateInventoryIndex is called before HandleRunTimeCalculations, which
                // compares the column against the inventory column indexes.
                PopulateInventoryIndex();

                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);

                SetTotalRecords();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling cell end edit event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Sets the label to the number of rows from actualDataStartRow up to the last non-blank
        /// row.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int currentRowCount = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int currentColumnCount = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int actualDataEndRow = actualDataStartRow - 1;
                // Blank rows between data rows still count, because only the last non-blank row is
                // kept. For example, with data starting at row 2 and rows 2, 3 and 5 filled, the
                // end is 5 and the total is 4.
                for (int j = actualDataStartRow; j < currentRowCount + 1; j++)
                {
                    if (!journalWithInventorySpreadSheet.ActiveSheet.Range[j, 1, j, currentColumnCount].IsBlank)
                    {
                        actualDataEndRow = j;
                    }
                }
                // When no data row is filled, actualDataEndRow stays at actualDataStartRow - 1, so
                // the total is 0.
                lblTotalRecord.Text = "Total Records: " + (actualDataEndRow - actualDataStartRow + 1).ToString();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true when any data row, among the first ResultDataTable.Rows.Count rows, has a
        /// status of exactly Failed (case-sensitive).
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasFailedRecords = false;
                // Rows are scanned by ResultDataTable's row count, not by the sheet's used range.
                for (int j = actualDataStartRow; j < actualDataStartRow + ResultDataTable.Rows.Count; j++)
                {
                    string statusCellValue = journalWithInventorySpreadSheet.ActiveSheet.Range[j, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(statusCellValue) && "Failed".Equals(statusCellValue))
                    {
                        hasFailedRecords = true;
                    }
                }
                return hasFailedRecords;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while checking has any failed records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Keeps only the failed and status-less data rows, then saves the sheet to a new file and
        /// reopens it in the spreadsheet control.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                // When nothing failed, a message is shown and the sheet and entities are left
                // untouched.
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }
                // JournalWithInventoryEntities is cleared before the sheet is cut down to the rows
                // that will be sent again.
                JournalWithInventoryEntities.Clear();
                for (int j = actualDataStartRow; j < actualDataStartRow + ResultDataTable.Rows.Count; j++)
                {
                    string statusCellValue = journalWithInventorySpreadSheet.ActiveSheet.Range[j, statusColumnIndex].Value;
                    // Rows with a blank status are kept along with the Failed ones; only rows with
                    // some other status are deleted.
                    if (!string.IsNullOrWhiteSpace(statusCellValue) && !"Failed".Equals(statusCellValue))
                    {
                        journalWithInventorySpreadSheet.ActiveSheet.DeleteRow(j);
                        // After a delete the next row moves up into index j, so j is stepped back
                        // to examine it too.
                        j--;
                    }
                }
                if (journalWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int currentColumnCount = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // A leftover blank first data row is removed.
                    if (currentColumnCount > 0 && journalWithInventorySpreadSheet.ActiveSheet.Range[actualDataStartRow, 1, actualDataStartRow, currentColumnCount].IsBlank)
                    {
                        journalWithInventorySpreadSheet.ActiveSheet.DeleteRow(actualDataStartRow);
                    }
                }
                string tempFolderPath = System.IO.Path.Combine(AppDataFolder, "Input");
                // The file name is built from the current date and time (day, month, year, then
                // hours, minutes, seconds), so each reload normally writes a new file under the
                // Input folder.
                string tempFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                tempFolderPath = System.IO.Path.Combine(tempFolderPath, tempFileName);
                journalWithInventorySpreadSheet.Workbook.SaveAs(tempFolderPath);
                // Reopening reloads the control from the saved file.
                journalWithInventorySpreadSheet.Open(tempFolderPath);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while reloading failed entries. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        private void ResetSummary()
        {
            try
            {
                // Clears only the count; the label text stays.
                lblTotalRecord.Text = "Total Records: ";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes the ALL ledger list, which HighlightMissingLedgerName needs. Until it is
        /// repopulated, ledger cells are not checked.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (ledgersMap.ContainsKey("ALL"))
                {
                    ledgersMap.Remove("ALL");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnRefreshLedgers_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first lets PopulateRequiredLedgers build a fresh ALL entry.
                ClearRequiredLedgers();
                PopulateRequiredLedgers();
                ShowSuccessMessage("Ledgers are refreshed successfully.");
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while refreshing ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click moves to the next commented cell after the previous hit.
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing validation errors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Points the next validation-error search back to row 1, column 1.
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
                _logger.Error("Exception while resetting row and column validation index. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Moves the current cell to the next cell carrying a validation comment. The search starts
        /// from the saved row and column and goes row by row, left to right.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                int rowCount = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int colCount = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool isCellLocationFound = false;
                // Both bounds are inclusive, so the last used row and column are searched too.
                for (int i = currentRowValidationIndex; i <= rowCount; i++)
                {
                    // Only the saved row starts at the saved column. Once a row has no hit, the
                    // reset below makes the following rows start at column 1.
                    for (int j = currentColumnValidationIndex; j <= colCount; j++)
                    {
                        if (journalWithInventorySpreadSheet.ActiveSheet.Range[i, j].Comment != null)
                        {
                            isCellLocationFound = true;
                            currentRowValidationIndex = i;
                            currentColumnValidationIndex = j;
                            break;
                        }
                    }
                    if (isCellLocationFound)
                    {
                        break;
                    }
                    else
                    {
                        // Resetting inside the loop also means that a search reaching the last row
                        // without a hit leaves the indexes at 1,1, so the next click starts again
                        // from the top.
                        ResetRowAndColumnValidationIndex();
                    }
                }
                if (isCellLocationFound)
                {
                    journalWithInventorySpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // The saved column moves one past the hit, so the next click continues to the
                    // right of it. For example, a hit at row 3, column 4 makes the next search
                    // begin at row 3, column 5.
                    currentColumnValidationIndex++;
                }
                else
                {
                    // Shown when no commented cell remains between the saved position and the end
                    // of the used range.
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing errors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
    }
    #endregion
}
#endregion
