/*
 * Runs the form's generic-action drop-down and a set of spreadsheet helpers for the purchase
 * sheet. They find columns by matching header titles, then walk the data rows from
 * actualDataStartRow. Depending on the action, they fill supplier name, GSTIN or place of supply
 * from lookup maps, mark rows whose Total differs from the sum of their amount columns, step
 * through cells that carry comments, or delete ledger columns that have no data. Column positions
 * found by a header scan are stored in shared fields such as supplierNameColumnIndex, so later
 * helpers that do not scan reuse them. Most helpers log and rethrow, and the top-level handlers
 * catch, log and show the error.
 */
using BusinessEntity;
using BusinessEntity.GSTR2A;
using log4net;
using Syncfusion.WinForms.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix.Tally.GSTR2A
{
    public partial class Gstr2APurchaseForm : Form
    {
        /// <summary>
        /// Handles a click on an item of the generic-actions split button. It copies the item text
        /// onto the button so the last chosen action stays visible, then dispatches on that exact
        /// text. Any text without a matching case does nothing beyond the caption change. Helpers
        /// that rethrow are caught here, logged and shown without closing the form.
        /// </summary>
        private void sbGenericActions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string clickedItemText = e.ClickedItem.Text;
                sbGenericActions.Text = clickedItemText;
                switch (clickedItemText)
                {
                    case "Load Failed Entries":
                        LoadFailedEntries();
                        break;
                    case "Highlight Total Difference":
                        HighlightTotalDifference();
                        break;
                    case "Refresh Ledgers":
                        // Clearing runs before repopulating, so the rebuilt ledger data replaces
                        // the old data rather than being added to it.
                        ClearRequiredLedgers();
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Supplier Detail From GSTIN":
                        PopulateSupplierDetailFromGSTIN();
                        break;
                    case "Set Place Of Supply From GSTIN":
                        PopulatePlaceOfSupplyFromGSTIN();
                        break;
                }
            }
            catch (Exception ex)
            {
                // ExceptionUtility.GetExceptionDetail builds the detail text. The same message
                // goes to the log and to the error dialog.
                string exceptionMessage = $"Exception while handling drop down item clicked event of the split round off button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Overwrites supplier name and place of supply on every data row whose GSTIN is a key in
        /// GSTINToSupplierMap. A blank Name or State on the matched Ledger clears the cell instead
        /// of leaving the old value. Rows whose GSTIN is not in the map keep their cells unchanged.
        /// </summary>
        private void PopulateSupplierDetailFromGSTIN()
        {
            try
            {
                // When the grid has no rows, the method returns without scanning headers or
                // touching any cell.
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    // The header titles are read from Rows[1] of the sheet. Columns is indexed
                    // from zero, so each match stores index + 1 to give the 1-based column number
                    // that Range[row, col] expects. For example, a "Customer_GSTIN" title at array
                    // position 4 is stored as column 5.
                    int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int index = 0; index < columnCount; index++)
                    {
                        if ("Customer_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            supplierNameColumnIndex = index + 1;
                        }
                        else if ("Customer_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            supplierGstInColumnIndex = index + 1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            placeOfSupplyColumnIndex = index + 1;
                        }
                    }
                    // The fields are only assigned when a title matches, never reset. A header
                    // missing from this sheet therefore still passes this check if an earlier scan
                    // stored a column for it.
                    if (supplierNameColumnIndex != -1 && supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // Stops before the grid's RowCount and does not stop at blank rows. Every
                        // row in that span is looked up.
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string gstIn = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;
                            if (GSTINToSupplierMap.ContainsKey(gstIn))
                            {
                                Ledger supplier = GSTINToSupplierMap[gstIn];
                                if (!string.IsNullOrWhiteSpace(supplier.Name))
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = supplier.Name;
                                    // The value is written to the sheet model. InvalidateCell
                                    // makes the grid repaint that cell so the new text appears,
                                    // and the same pairing is used after every write in this file.
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                }
                                else
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = string.Empty;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                }
                                if (!string.IsNullOrWhiteSpace(supplier.State))
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = supplier.State;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting customer name from GSTIN. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // Rethrows after logging, so the drop-down handler that called this reports the
                // error to the user.
                throw;
            }
        }

        /// <summary>
        /// Fills only empty place-of-supply cells, using the first two characters of the row's
        /// GSTIN as the key into the map from GstInUtility.GetStateAndGstNumberMap. Cells that
        /// already hold a value are never changed, which is unlike PopulateSupplierDetailFromGSTIN.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int index = 0; index < columnCount; index++)
                    {
                        if ("Customer_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            supplierGstInColumnIndex = index + 1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            placeOfSupplyColumnIndex = index + 1;
                        }
                    }
                    if (supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string gstIn = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;
                            string placeOfSupply = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value;
                            // Rows are skipped when the place is already set, when the GSTIN is
                            // blank, or when the GSTIN is shorter than two characters, which is
                            // what keeps the Substring call in range.
                            if (string.IsNullOrWhiteSpace(placeOfSupply) && !string.IsNullOrWhiteSpace(gstIn) && gstIn.Length >= 2)
                            {
                                string gstInSubstring = gstIn.Substring(0, 2);
                                GstInUtility gstInUtility = new GstInUtility();
                                Dictionary<string, string> gstNumberAndStateMap = gstInUtility.GetStateAndGstNumberMap();
                                // A two-character prefix that is not a key in the map leaves the
                                // cell blank.
                                if (gstNumberAndStateMap.ContainsKey(gstInSubstring))
                                {
                                    placeOfSupply = gstNumberAndStateMap[gstInSubstring];
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating place of supply from GSTIN. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Opens the threshold settings dialog modally, seeded with the current
        /// Gstr2ATotalDifferenceSettings. The actual highlighting happens only when the dialog
        /// raises its saved event. Closing the dialog without saving leaves the sheet as it was.
        /// </summary>
        private void HighlightTotalDifference()
        {
            try
            {
                Gstr2ATotalDifferenceSettingsForm gstr2ATotalDifferenceSettingsForm = new Gstr2ATotalDifferenceSettingsForm(Gstr2ATotalDifferenceSettings);
                // A new dialog instance is created on each call, so this subscription belongs to
                // that instance only.
                gstr2ATotalDifferenceSettingsForm.Gstr2ATotalDifferenceSettingsSaved += Gstr2ATotalDifferenceSettingsForm_Gstr2ATotalDifferenceSettingsSaved;
                gstr2ATotalDifferenceSettingsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting total difference. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Stores the settings carried by the saved event and then recomputes the highlighting. If
        /// the event arguments are not Gstr2ATotalDifferenceSettingsEventArgs, the previous
        /// settings stay in force, but the sheet is still re-highlighted with them.
        /// </summary>
        private void Gstr2ATotalDifferenceSettingsForm_Gstr2ATotalDifferenceSettingsSaved(object sender, EventArgs e)
        {
            try
            {
                Gstr2ATotalDifferenceSettingsEventArgs gstr2ATotalDifferenceSettingsEventArgs = e as Gstr2ATotalDifferenceSettingsEventArgs;
                if (gstr2ATotalDifferenceSettingsEventArgs != null)
                {
                    Gstr2ATotalDifferenceSettings = gstr2ATotalDifferenceSettingsEventArgs.Gstr2ATotalDifferenceSettings;
                }
                HighlightTotalDifferences();

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving the total difference settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// For each data row, compares the Total cell with the sum of the amount columns between
        /// Narration and Total. A comment is added to the Total cell whenever the two differ, and
        /// the cell is coloured red or white according to the threshold settings. Scanning stops at
        /// the first row that is blank across all used columns.
        /// </summary>
        private void HighlightTotalDifferences()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                int totalNoOfColumns = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int index = 0; index < totalNoOfColumns; index++)
                {
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        narrationColumnIndex = index + 1;
                    }
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        // roundOffColumnIndex is set to the 1-based number of the column
                        // immediately left of Total. Here it only takes part in the not-found
                        // check below.
                        roundOffColumnIndex = index;
                        totalColumnIndex = index + 1;
                    }
                }

                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 && totalColumnIndex != -1)
                {
                    // Unlike the populate helpers, this loop includes RowCount itself. It relies
                    // on the blank-row break to end early.
                    for (int rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                    {
                        if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalNoOfColumns].IsBlank)
                        {
                            break;
                        }
                        else
                        {
                            string amountToCompareAgainstTotal = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                            decimal totalAmountToCompare;
                            // A Total that does not parse as a decimal, such as an empty cell, is
                            // treated as 0.00.
                            if (!decimal.TryParse(amountToCompareAgainstTotal, out totalAmountToCompare))
                            {
                                totalAmountToCompare = 0.00M;
                            }

                            decimal debitAmountSum = 0.00M;
                            // Only columns strictly between Narration and Total are summed, each
                            // through RoundingCellValue. For example, with Narration in column 6
                            // and Total in column 10, columns 7, 8 and 9 are added.
                            for (int debitAmountColIndex = narrationColumnIndex + 1; debitAmountColIndex < totalColumnIndex; debitAmountColIndex++)
                            {
                                decimal roundedDebitAmount = RoundingCellValue(rowIndex, debitAmountColIndex);
                                debitAmountSum += roundedDebitAmount;
                            }

                            // Any non-zero difference gets a comment, even if the threshold below
                            // leaves the cell white. These comments are what
                            // ShowValidationErrorMessage later steps through.
                            if (totalAmountToCompare - debitAmountSum != 0.00M)
                            {
                                ICommentShape validationComment = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment();
                                validationComment.Text = $"Total value is not matching. Total debit amount is: {debitAmountSum.ToString()}";
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                            }

                            if (Gstr2ATotalDifferenceSettings != null)
                            {
                                if ("Threshold Actual Value".Equals(Gstr2ATotalDifferenceSettings.ThresholdCriteria))
                                {
                                    // The absolute difference is compared in currency units. For
                                    // example, with Total 1000.00, a sum of 998.50 and a threshold
                                    // of 1, the difference is 1.50, so the cell turns red. With a
                                    // threshold of 2 it turns white.
                                    if ((double)Math.Abs(totalAmountToCompare - debitAmountSum) > Gstr2ATotalDifferenceSettings.ThresholdValue)
                                    {
                                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].CellStyle.Color = System.Drawing.Color.Red;
                                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                                    }
                                    else
                                    {
                                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].CellStyle.Color = System.Drawing.Color.White;
                                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                                    }
                                }
                                else if ("Threshold %".Equals(Gstr2ATotalDifferenceSettings.ThresholdCriteria))
                                {
                                    // The percentage is measured against Total. For example, with
                                    // Total 1000 and a sum of 990, the result is 10 / 1000 * 100 =
                                    // 1, which exceeds a threshold of 0.5. A zero Total would
                                    // divide by zero, so that case instead counts as exceeding
                                    // whenever the sum is non-zero. A criteria text matching
                                    // neither branch leaves the cell colour unchanged.
                                    bool exceedsThreshold = totalAmountToCompare == 0.00M
                                        ? debitAmountSum != 0.00M
                                        : (double)(Math.Abs(totalAmountToCompare - debitAmountSum) / totalAmountToCompare) * 100 > Gstr2ATotalDifferenceSettings.ThresholdValue;
                                    if (exceedsThreshold)
                                    {
                                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].CellStyle.Color = System.Drawing.Color.Red;
                                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                                    }
                                    else
                                    {
                                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].CellStyle.Color = System.Drawing.Color.White;
                                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                                    }
                                }
                            }
                            else
                            {
                                // With no settings at all, every checked row's Total cell is reset
                                // to white.
                                purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].CellStyle.Color = System.Drawing.Color.White;
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighing total differences. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Reacts to an edit of a supplier-name cell and fills that row's GSTIN and place of supply
        /// from SupplierNameToGSTINMap. Edits in any other column are ignored. This method does no
        /// header scan, so it relies on the column index fields set by an earlier scan.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromSupplierName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (supplierNameColumnIndex.Equals(colIndex))
                {
                    // The name must be non-blank, be a key in the map, and map to a non-null
                    // Ledger. Otherwise both dependent cells are cleared below.
                    if (!string.IsNullOrWhiteSpace(newValue) && SupplierNameToGSTINMap.ContainsKey(newValue) && SupplierNameToGSTINMap[newValue] != null)
                    {
                        string supplierGstIn = string.Empty;
                        string placeOfSupply = string.Empty;

                        Ledger supplier = SupplierNameToGSTINMap[newValue];
                        supplierGstIn = supplier.PartyGSTIN;
                        placeOfSupply = supplier.State;
                        // A matched Ledger with a blank PartyGSTIN or State writes an empty
                        // string, so stale values from a previous supplier do not remain.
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
                        // An unknown or cleared supplier name empties both the GSTIN and
                        // place-of-supply cells of the edited row.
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
        /// Builds a supplier-name to GSTIN dictionary from the rows currently on the sheet. It
        /// stops at the first row blank across all used columns and skips rows missing either
        /// value. When one name appears on several rows, the GSTIN from the last such row wins.
        /// </summary>
        private Dictionary<string, string> PopulateSupplierGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> supplierGstInMap = new Dictionary<string, string>();
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int noOfColumns = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int index = 0; index < noOfColumns; index++)
                    {
                        if ("Customer_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            supplierNameColumnIndex = index + 1;
                        }
                        else if ("Customer_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            supplierGstInColumnIndex = index + 1;
                        }
                    }
                }

                // With an empty grid, rowCount is 0, so the row loop below never runs and an empty
                // dictionary is returned.
                if (supplierGstInColumnIndex != -1 && supplierNameColumnIndex != -1)
                {
                    int noOfColumns = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, noOfColumns].IsBlank)
                        {
                            break;
                        }
                        else
                        {
                            string supplierName = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                            string supplierGstIn = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;
                            if (!string.IsNullOrWhiteSpace(supplierName) && !string.IsNullOrWhiteSpace(supplierGstIn))
                            {
                                supplierGstInMap[supplierName] = supplierGstIn;
                            }
                        }
                    }
                }
                return supplierGstInMap;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating supplier GSTIN map from Sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Each click moves the grid to the next cell that carries a comment, via
        /// ShowValidationErrorMessage.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while showing validation errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Puts the comment-search cursor back to row 1, column 1, so the next search starts from
        /// the top-left of the sheet.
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
        /// Searches forward from the saved cursor for the next cell with a comment, selects it, and
        /// moves the cursor one column past it. When a row has no comment left, the cursor is
        /// reset. That reset does not change the running row index, but later rows are then scanned
        /// from column 1. For example, with comments at (5,3) and (7,2), clicks select (5,3), then
        /// (7,2), and then report that none remain. The cursor ends at (1,1), so the following
        /// click starts over.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                int noOfRows = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int noOfColumns = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                bool commentExists = false;
                // The saved row is used only as the starting point of this loop. Only the saved
                // column limits the first row scanned.
                for (int rowIndex = currentRowValidationIndex; rowIndex <= noOfRows; rowIndex++)
                {
                    for (int colIndex = currentColumnValidationIndex; colIndex <= noOfColumns; colIndex++)
                    {
                        if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].Comment != null)
                        {
                            commentExists = true;
                            currentRowValidationIndex = rowIndex;
                            currentColumnValidationIndex = colIndex;
                            break;
                        }
                    }
                    if (commentExists)
                    {
                        break;
                    }
                    else
                    {
                        ResetRowAndColumnValidationIndex();
                    }
                }

                if (commentExists)
                {
                    purchaseSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Advancing the column past the found cell keeps the next click from selecting
                    // the same comment again. A column past the last used one simply makes the
                    // next search move on to the following row.
                    currentColumnValidationIndex = currentColumnValidationIndex + 1;
                }
                else
                {
                    // Reached after a full pass finds nothing. By then the cursor has been reset
                    // to (1,1).
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while showing errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Deletes every column whose row-1 group title is "Purchase" (compared in upper case) and
        /// which has no data from actualDataStartRow to the last used row.
        /// </summary>
        private void DeleteUnusedPurchaseLedgers()
        {
            try
            {

                if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int noOfColumns = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                    // The loop starts at column 1, matching the 1-based Range indexing. It stops
                    // one short of the used column count.
                    for (int index = 1; index < noOfColumns; index++)
                    {
                        if ("Purchase".ToUpper().Equals(purchaseSpreadSheet.ActiveSheet.Range[1, index].Value.ToUpper()))
                        {
                            int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            // The emptiness check covers only the data rows, so the header cells
                            // in rows 1 and 2 do not count as usage.
                            if (purchaseSpreadSheet.ActiveSheet.Range[actualDataStartRow, index, rowCount, index].IsBlank)
                            {
                                purchaseSpreadSheet.ActiveSheet.DeleteColumn(index);
                                // Deleting shifts the next column into this position. Stepping the
                                // index back makes the loop check that shifted column instead of
                                // skipping it.
                                index--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting unused purchase ledger. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Works like DeleteUnusedPurchaseLedgers for columns grouped under "Duties and Taxes" in
        /// row 1. Columns named "Cess" in row 2 are always kept, even when they have no data.
        /// </summary>
        private void DeleteUnusedTaxLedgers()
        {
            try
            {
                if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int noOfColumns = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                    for (int index = 1; index < noOfColumns; index++)
                    {
                        // Both titles are compared in upper case, so a difference in letter case
                        // alone still matches.
                        if ("Duties and Taxes".ToUpper().Equals(purchaseSpreadSheet.ActiveSheet.Range[1, index].Value.ToUpper()) &&
                            !"Cess".ToUpper().Equals(purchaseSpreadSheet.ActiveSheet.Range[2, index].Value.ToUpper()))
                        {
                            int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            if (purchaseSpreadSheet.ActiveSheet.Range[actualDataStartRow, index, rowCount, index].IsBlank)
                            {
                                purchaseSpreadSheet.ActiveSheet.DeleteColumn(index);
                                index--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting unused tax ledger. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs whether disposing is true or false, so the base form always releases its own
            // resources after the components container.
            base.Dispose(disposing);
        }
    }
}
