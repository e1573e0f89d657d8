/*
 * Runs the generic-actions drop-down of the GSTR-2B purchase grid and the sheet routines it and
 * other form code call. These routines fill supplier name, GSTIN and place of supply into rows,
 * check each row's Total against the sum of its amount columns, step through cells that carry
 * comments, and delete empty ledger columns. They find columns by matching header text and keep
 * the one-based indexes in shared form fields that later calls reuse; -1 in these fields means the
 * header was not found. Cell writes go through purchaseSpreadSheet.ActiveSheet, and each is
 * followed by InvalidateCell on ActiveGrid so the grid repaints.
 */
using BusinessEntity;
using BusinessEntity.GSTR2B;
using log4net;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class Gstr2BPurchaseForm : Form
    {
        /// <summary>
        /// Routes a generic-actions drop-down choice by its item text, and copies that text onto
        /// the split button so the button shows the last action picked. Text that matches no case
        /// does nothing. Exceptions rethrown by the called routines end up here, where they are
        /// logged and shown instead of rethrown, so the form stays open.
        /// </summary>
        private void sbGenericActions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The visible item text is the dispatch key, so renaming a menu item means
                // changing the matching case label as well.
                string action = e.ClickedItem.Text;
                sbGenericActions.Text = action;
                switch (action)
                {
                    case "Load Failed Entries":
                        LoadFailedEntries();
                        break;
                    case "Highlight Total Difference":
                        HighlightTotalDifference();
                        break;
                    case "Refresh Ledgers":
                        // The ledgers are cleared before they are repopulated. The success message
                        // appears only when both calls return, because any exception jumps
                        // straight to the catch.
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
                string errorMessage = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Fills each data row's supplier name and place of supply from the Ledger stored in
        /// GSTINToSupplierMap under that row's GSTIN. Rows whose GSTIN is not a key are left
        /// untouched. For a supplier that is found, a blank Name or State empties the matching cell
        /// rather than keeping its old text.
        /// </summary>
        private void PopulateSupplierDetailFromGSTIN()
        {
            try
            {
                var rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    // Header names are searched across as many positions as the used range's
                    // Rows[1] has columns.
                    var columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    //vendor name column index
                    for (int cIndex = 0; cIndex < columnCount; cIndex++)
                    {
                        // Columns[cIndex] is a zero-based array position, while Range takes
                        // one-based columns, so a header found at position 0 is stored as column
                        // 1.
                        var cell = purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[cIndex];
                        if ("Customer_Name".Equals(cell.DisplayText))
                        {
                            supplierNameColumnIndex = cIndex + 1;
                        }
                        else if ("Customer_GSTIN".Equals(cell.DisplayText))
                        {
                            supplierGstInColumnIndex = cIndex + 1;
                        }
                        else if ("Place_of_Supply".Equals(cell.DisplayText))
                        {
                            placeOfSupplyColumnIndex = cIndex + 1;
                        }
                    }

                    // The indexes are form fields, so an index left by an earlier scan also counts
                    // here. If any of the three is still -1, nothing is written.
                    if (supplierNameColumnIndex != -1 && supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // Rows run from actualDataStartRow up to rowCount - 1. Unlike the
                        // highlight pass, this loop does not stop at a blank row.
                        for (int rIndex = actualDataStartRow; rIndex < rowCount; rIndex++)
                        {
                            var value = purchaseSpreadSheet.ActiveSheet.Range[rIndex, supplierGstInColumnIndex].Value;

                            // The cell value is matched exactly as stored against the map keys, so
                            // a GSTIN with different spacing or case is not found.
                            if (GSTINToSupplierMap.ContainsKey(value))
                            {
                                Ledger supplier = GSTINToSupplierMap[value];
                                if (!string.IsNullOrWhiteSpace(supplier.Name))
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rIndex, supplierNameColumnIndex].Value = supplier.Name;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, supplierNameColumnIndex);
                                }
                                else
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rIndex, supplierNameColumnIndex].Value = String.Empty;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, supplierNameColumnIndex);
                                }

                                if (!string.IsNullOrWhiteSpace(supplier.State))
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rIndex, placeOfSupplyColumnIndex].Value = supplier.State;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rIndex, placeOfSupplyColumnIndex].Value = String.Empty;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting customer name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Fills only empty Place_of_Supply cells. It takes the first two characters of the row's
        /// GSTIN as a key and looks it up in the map that GstInUtility returns. The cell stays
        /// unchanged when it is already filled, when the GSTIN is blank or shorter than two
        /// characters, or when the key is not in the map.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                var rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int cIndex = 0; cIndex < columnCount; cIndex++)
                    {
                        var cell = purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[cIndex];
                        if ("Customer_GSTIN".Equals(cell.DisplayText))
                        {
                            supplierGstInColumnIndex = cIndex + 1;
                        }
                        else if ("Place_of_Supply".Equals(cell.DisplayText))
                        {
                            placeOfSupplyColumnIndex = cIndex + 1;
                        }
                    }

                    if (supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int rIndex = actualDataStartRow; rIndex < rowCount; rIndex++)
                        {
                            string supplierGstIn = purchaseSpreadSheet.ActiveSheet.Range[rIndex, supplierGstInColumnIndex].Value;
                            string placeOfSupply = purchaseSpreadSheet.ActiveSheet.Range[rIndex, placeOfSupplyColumnIndex].Value;

                            // The length check keeps Substring(0, 2) from throwing on a
                            // one-character GSTIN.
                            if (string.IsNullOrWhiteSpace(placeOfSupply) && !string.IsNullOrWhiteSpace(supplierGstIn) && supplierGstIn.Length >= 2)
                            {
                                string code = supplierGstIn.Substring(0, 2);
                                // A new GstInUtility and a fresh map are obtained for every row
                                // that needs a lookup.
                                GstInUtility gstInUtility = new GstInUtility();
                                var stateAndGstNumberMap = gstInUtility.GetStateAndGstNumberMap();
                                if (stateAndGstNumberMap.ContainsKey(code))
                                {
                                    placeOfSupply = stateAndGstNumberMap[code];
                                    purchaseSpreadSheet.ActiveSheet.Range[rIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, placeOfSupplyColumnIndex);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Opens the threshold settings dialog modally, seeded with the current
        /// Gstr2BTotalDifferenceSettings. Highlighting does not run when ShowDialog returns. It
        /// runs only from the Saved event handler, so a dialog closed without raising that event
        /// leaves the sheet as it was. Each call subscribes the handler on a new dialog instance.
        /// </summary>
        private void HighlightTotalDifference()
        {
            try
            {
                Gstr2BTotalDifferenceSettingsForm gstr2BTotalDifferenceSettingsForm = new Gstr2BTotalDifferenceSettingsForm(Gstr2BTotalDifferenceSettings);
                gstr2BTotalDifferenceSettingsForm.Gstr2BTotalDifferenceSettingsSaved += Gstr2BTotalDifferenceSettingsForm_Gstr2BTotalDifferenceSettingsSaved;
                gstr2BTotalDifferenceSettingsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting total difference. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Stores the settings carried by the event when the arguments are
        /// Gstr2BTotalDifferenceSettingsEventArgs, and keeps the previous settings for any other
        /// EventArgs. In both cases it then reruns the highlight pass over the whole sheet.
        /// </summary>
        private void Gstr2BTotalDifferenceSettingsForm_Gstr2BTotalDifferenceSettingsSaved(object sender, EventArgs e)
        {
            try
            {
                var eventArgs = e as Gstr2BTotalDifferenceSettingsEventArgs;
                if (eventArgs != null)
                {
                    this.Gstr2BTotalDifferenceSettings = eventArgs.Gstr2BTotalDifferenceSettings;
                }

                HighlightTotalDifferences();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving the total difference settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }


        }

        /// <summary>
        /// Checks every data row's Total against the sum of the amount columns between Narration
        /// and Total. Where they differ, it adds a comment to the Total cell, and it colours Total
        /// red or white according to the saved threshold. The pass stops at the first row that is
        /// blank across all used columns.
        /// </summary>
        private void HighlightTotalDifferences()
        {
            try
            {
                var rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;

                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                //finding the narration and total column index and round off column index
                for (int cIndex = 0; cIndex < columnCount; cIndex++)
                {
                    var cell = purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[cIndex];
                    if ("Narration".Equals(cell.DisplayText))
                    {
                        narrationColumnIndex = cIndex + 1;
                    }

                    // roundOffColumnIndex is the one-based column just left of Total. For example,
                    // Total at array position 9 gives totalColumnIndex 10 and roundOffColumnIndex
                    // 9.
                    if ("Total".Equals(cell.DisplayText))
                    {
                        roundOffColumnIndex = cIndex;
                        totalColumnIndex = cIndex + 1;
                    }
                }

                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 && totalColumnIndex != -1)
                {
                    // Unlike the supplier routines, this loop includes row rowCount itself.
                    for (int rIndex = actualDataStartRow; rIndex <= rowCount; rIndex++)
                    {
                        if (purchaseSpreadSheet.ActiveSheet.Range[rIndex, 1, rIndex, columnCount].IsBlank)
                        {
                            break;
                        }

                        string totalValue = purchaseSpreadSheet.ActiveSheet.Range[rIndex, totalColumnIndex].DisplayText;
                        decimal total = 0;
                        // Total display text that is empty or cannot be parsed leaves total at 0,
                        // so any non-zero row sum is then reported as a difference.
                        decimal.TryParse(totalValue, out total);

                        decimal currentRowSum = 0;

                        // Sums the columns from narrationColumnIndex + 1 through totalColumnIndex
                        // - 1, which includes the round-off column, with each value taken through
                        // RoundingCellValue. For example, Narration at 4 and Total at 10 sums
                        // columns 5 to 9.
                        for (int columnIndex = narrationColumnIndex + 1; columnIndex < totalColumnIndex; columnIndex++)
                        {
                            decimal cellValue = RoundingCellValue(rIndex, columnIndex);
                            currentRowSum = currentRowSum + cellValue;
                        }

                        // The comment text carries the computed sum so the user can compare it
                        // with Total. These cell comments are what ShowValidationErrorMessage
                        // steps through.
                        if (total - currentRowSum != 0)
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rIndex, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", currentRowSum.ToString());
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, totalColumnIndex);
                        }

                        //if there is a threshold setting to shwo the red colored highlight then ushow the red color
                        if (Gstr2BTotalDifferenceSettings != null)
                        {
                            if ("Threshold Actual Value".Equals(Gstr2BTotalDifferenceSettings.ThresholdCriteria))
                            {
                                // Actual-value mode compares the absolute difference. For example,
                                // total 1000 and sum 998.50 give 1.50, which turns red with a
                                // threshold of 1 and white with a threshold of 2.
                                if ((double)(Math.Abs(total - currentRowSum)) > Gstr2BTotalDifferenceSettings.ThresholdValue)
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rIndex, totalColumnIndex].CellStyle.Color = Color.Red;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, totalColumnIndex);
                                }
                                else
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rIndex, totalColumnIndex].CellStyle.Color = Color.White;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, totalColumnIndex);
                                }
                            }
                            else if ("Threshold %".Equals(Gstr2BTotalDifferenceSettings.ThresholdCriteria))
                            {
                                // Percent mode divides the absolute difference by total. For
                                // example, total 200 and sum 190 give 10 / 200 * 100 = 5, which
                                // turns red for any threshold below 5. Decimal division by a zero
                                // total would throw, so a zero total is red whenever the sum is
                                // non-zero and white when both are zero.
                                if (total == 0 ? currentRowSum != 0 : (double)(Math.Abs(total - currentRowSum) / total) * (100) > Gstr2BTotalDifferenceSettings.ThresholdValue)
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rIndex, totalColumnIndex].CellStyle.Color = Color.Red;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, totalColumnIndex);
                                }
                                else
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rIndex, totalColumnIndex].CellStyle.Color = Color.White;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, totalColumnIndex);
                                }
                            }
                        }
                        else
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rIndex, totalColumnIndex].CellStyle.Color = Color.White;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rIndex, totalColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighing total differences. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Takes a row, a column and the new text for that cell, and acts only when the column is
        /// the supplier name column. A name found in SupplierNameToGSTINMap with a non-null Ledger
        /// fills that row's GSTIN and place of supply from PartyGSTIN and State. A blank, unknown
        /// or null-mapped name clears both cells. The method relies on column indexes set by an
        /// earlier header scan, because it does not scan headers itself.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromSupplierName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (this.supplierNameColumnIndex.Equals(colIndex))
                {
                    // ContainsKey is checked before the indexer, so an unknown name falls to the
                    // clearing branch instead of throwing.
                    if (!String.IsNullOrWhiteSpace(newValue) && SupplierNameToGSTINMap.ContainsKey(newValue) && SupplierNameToGSTINMap[newValue] != null)
                    {
                        string gstIn = string.Empty;
                        string placeOfSupply = string.Empty;

                        Ledger supplier = SupplierNameToGSTINMap[newValue];
                        gstIn = supplier.PartyGSTIN;
                        placeOfSupply = supplier.State;

                        if (!string.IsNullOrWhiteSpace(gstIn))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = gstIn;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }
                        else
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = String.Empty;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(placeOfSupply))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = String.Empty;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = String.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = String.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gstIn and place of supply from supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds a dictionary from supplier name to GSTIN out of the sheet rows, skipping rows
        /// where either value is blank. When a name appears again, its later GSTIN overwrites the
        /// earlier one, so the last row wins. When the grid reports no rows, the header scan is
        /// skipped, and the indexes left by earlier scans decide whether the row loop runs.
        /// </summary>
        private Dictionary<string, string> PopulateSupplierGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> supplierGstInMap = new Dictionary<string, string>();

                var rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    var columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    //supplier name column index
                    for (int cIndex = 0; cIndex < columnCount; cIndex++)
                    {
                        var cell = purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[cIndex];
                        if ("Customer_Name".Equals(cell.DisplayText))
                        {
                            supplierNameColumnIndex = cIndex + 1;
                        }
                        else if ("Customer_GSTIN".Equals(cell.DisplayText))
                        {
                            supplierGstInColumnIndex = cIndex + 1;
                        }
                    }
                }



                //supplier gstin column index
                if (supplierGstInColumnIndex != -1 && supplierNameColumnIndex != -1)
                {
                    // columnCount is read again here because the earlier one is scoped inside the
                    // rowCount block. It bounds the blank-row test below.
                    int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    // Rows run from actualDataStartRow up to rowCount - 1.
                    for (int rIndex = actualDataStartRow; rIndex < rowCount; rIndex++)
                    {
                        //the current row is blank that means there is no supplier entry / internal json details row is reached hence break
                        if (purchaseSpreadSheet.ActiveSheet.Range[rIndex, 1, rIndex, columnCount].IsBlank)
                        {
                            break;
                        }

                        string supplierName = purchaseSpreadSheet.ActiveSheet.Range[rIndex, supplierNameColumnIndex].Value;
                        string gstIn = purchaseSpreadSheet.ActiveSheet.Range[rIndex, supplierGstInColumnIndex].Value;

                        if (!string.IsNullOrWhiteSpace(supplierName) && !string.IsNullOrWhiteSpace(gstIn))
                        {
                            supplierGstInMap[supplierName] = gstIn;
                        }
                    }
                }

                return supplierGstInMap;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating supplier GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Errors are logged and shown rather than rethrown, since this is a UI event handler.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Setting both indexes to 1 makes the next scan in ShowValidationErrorMessage start at
        /// column 1, and also at row 1 when a pass ends with no comment found.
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
                _logger.Error("Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Moves the grid's current cell to the next cell that has a comment, resuming from
        /// currentRowValidationIndex and currentColumnValidationIndex, so each press of the button
        /// goes one comment further. Example with comments at (3,2) and (3,5), starting from (1,1):
        /// the first press lands on (3,2) and leaves the column at 3. The second lands on (3,5) and
        /// leaves the column at 6. The third finds nothing, shows the message and resets to (1,1).
        /// The fourth lands on (3,2) again.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                // The used range's row and column counts serve as the last one-based indexes
                // scanned.
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                bool commentsFound = false;
                for (int rIndex = currentRowValidationIndex; rIndex <= rowCount; rIndex++)
                {
                    for (int cIndex = currentColumnValidationIndex; cIndex <= columnCount; cIndex++)
                    {
                        var comment = purchaseSpreadSheet.ActiveSheet.Range[rIndex, cIndex].Comment;
                        if (comment != null)
                        {
                            commentsFound = true;
                            currentRowValidationIndex = rIndex;
                            currentColumnValidationIndex = cIndex;
                            break;
                        }
                    }

                    if (commentsFound)
                    {
                        break;
                    }

                    // A row that finishes without a hit resets the column start to 1, so the next
                    // row is scanned from its first column. The row field is reset too, but the
                    // loop keeps its own rIndex, so the reset row value matters only when the scan
                    // ends with nothing found.
                    ResetRowAndColumnValidationIndex();
                }

                if (commentsFound)
                {
                    purchaseSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Moving one column past the found cell makes the next call resume after it
                    // instead of finding the same comment again.
                    currentColumnValidationIndex++;
                }
                else
                {
                    // After a scan that covered at least one row, both indexes are back at 1, so
                    // the next press starts again from the top.
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Deletes each column whose row-1 header is "Purchase", compared case-insensitively, when
        /// its cells from actualDataStartRow to the last used row are all blank. Columns 1 to
        /// columnCount - 1 are checked, and columnCount is read once before any deletion.
        /// </summary>
        private void DeleteUnusedPurchaseLedgers()
        {
            try
            {
                if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    var columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                    for (int cIndex = 1; cIndex < columnCount; cIndex++)
                    {
                        var cell = purchaseSpreadSheet.ActiveSheet.Range[1, cIndex];
                        if ("Purchase".ToUpper().Equals(cell.Value.ToUpper()))
                        {
                            var rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            if (purchaseSpreadSheet.ActiveSheet.Range[actualDataStartRow, cIndex, rowCount, cIndex].IsBlank)
                            {
                                purchaseSpreadSheet.ActiveSheet.DeleteColumn(cIndex);
                                // After DeleteColumn, the next column shifts left into position
                                // cIndex, so stepping back makes the loop recheck that position
                                // instead of skipping it. For example, deleting column 7 moves the
                                // old column 8 to 7, and the decrement to 6 followed by the loop's
                                // increment returns to 7.
                                cIndex--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused purchase ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Applies the same empty-column removal to columns grouped under "Duties and Taxes" in row
        /// 1. A column whose row-2 header is "Cess" is always kept, even when its data rows are
        /// empty.
        /// </summary>
        private void DeleteUnusedTaxLedgers()
        {
            try
            {
                if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    var columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                    for (int cIndex = 1; cIndex < columnCount; cIndex++)
                    {
                        var cellTopRow = purchaseSpreadSheet.ActiveSheet.Range[1, cIndex];
                        var cellBottomRow = purchaseSpreadSheet.ActiveSheet.Range[2, cIndex];

                        if ("Duties and Taxes".ToUpper().Equals(cellTopRow.Value.ToUpper()) && (!"Cess".ToUpper().Equals(cellBottomRow.Value.ToUpper())))
                        {
                            var rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            if (purchaseSpreadSheet.ActiveSheet.Range[actualDataStartRow, cIndex, rowCount, cIndex].IsBlank)
                            {
                                purchaseSpreadSheet.ActiveSheet.DeleteColumn(cIndex);
                                cIndex--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused tax ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, the managed components are left alone. base.Dispose runs in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
