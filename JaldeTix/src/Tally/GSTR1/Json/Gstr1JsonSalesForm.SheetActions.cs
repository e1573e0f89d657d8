/*
 * Backs the editable sales sheet of a GSTR-1 JSON form. It finds columns by their header text and
 * fills customer name, GSTIN and place of supply from lookup dictionaries, and it can build a
 * name-to-GSTIN map back from the sheet rows. It checks each row's Total against the sum of the
 * amount columns between Narration and Total, and it steps through commented cells one button
 * click at a time. Column positions and the validation cursor are form fields that one method sets
 * and others read, so a header scan must have stored the columns before a cell edit can be mapped.
 * Every cell write is followed by InvalidateCell so the grid repaints that cell.
 */
using BusinessEntity;
using BusinessEntity.GSTR1.JSON;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.XlsIO;
using log4net;
using System.Windows.Forms;
using Utility;
using System.Drawing;
using Syncfusion.Windows.Forms.CellGrid;

namespace JaldeTix.Tally.GSTR1.Json
{
    public partial class Gstr1JsonSalesForm : Form
    {
        #region Private Methods

        /// <summary>
        /// This method is used to populate customer name from GSTIN
        /// </summary>
        private void PopulateCustomerNameFromGSTIN()
        {
            // Each method here logs failures with full detail and then uses a bare throw, so
            // callers see the original stack trace; only the button handler and
            // ShowValidationErrorMessage show a message instead of rethrowing.
            try
            {
                var gridRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                // A grid with no rows skips all work, and the column index fields keep whatever
                // earlier scans stored.
                if (gridRowCount > 0)
                {
                    // Header names are read from the row at Rows[1]. The loop index i is
                    // zero-based, so i + 1 gives the one-based column that Range[row, column]
                    // expects; for example, a header found at i = 2 becomes column 3.
                    var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (var i = 0; i < totalColumns; i++)
                    {
                        if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = (i + 1);
                        }
                        else if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = (i + 1);
                        }
                        else if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = (i + 1);
                        }
                    }

                    // A value of -1 means the header was not found, and all three columns must be
                    // known before any row is touched. Indexes are only ever set, never cleared,
                    // here.
                    if (customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // Rows run from actualDataStartRow up to, but not including, gridRowCount.
                        // A row whose GSTIN is not a key of GSTINToCustomerMap is left exactly as
                        // it was.
                        for (var rowIndex = actualDataStartRow; rowIndex < gridRowCount; rowIndex++)
                        {
                            var customerGstIn = salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value;
                            if (GSTINToCustomerMap.ContainsKey(customerGstIn))
                            {
                                var customer = GSTINToCustomerMap[customerGstIn];
                                // A mapped customer with a blank name clears the name cell rather
                                // than leaving a stale name beside the GSTIN; the state branch
                                // below treats a blank State the same way.
                                if (!string.IsNullOrWhiteSpace(customer.Name))
                                {
                                    // InvalidateCell makes the grid redraw the cell so the new
                                    // value shows at once.
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = customer.Name;
                                    (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                                else
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = string.Empty;
                                    (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, customerNameColumnIndex);
                                }

                                if (!string.IsNullOrWhiteSpace(customer.State))
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = customer.State;
                                    (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                                    (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting customer name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This method is used to highlight total difference
        /// </summary>
        private void HighlightTotalDifference()
        {
            try
            {
                // The dialog receives the current settings. The Saved event is wired before the
                // blocking ShowDialog call, so a save inside the dialog reaches the handler below,
                // which stores the settings and reruns the highlighting.
                Gstr1JsonTotalDifferenceSettingsForm Gstr1JsonTotalDifferenceSettingsForm = new Gstr1JsonTotalDifferenceSettingsForm(Gstr1JsonTotalDifferenceSettings);
                Gstr1JsonTotalDifferenceSettingsForm.Gstr1TotalDifferenceSettingsSaved += Gstr1TotalDifferenceSettingsForm_Gstr1TotalDifferenceSettingsSaved;
                Gstr1JsonTotalDifferenceSettingsForm.ShowDialog();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting total difference. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This method is triggered when the total difference settings are saved
        /// </summary>
        private void Gstr1TotalDifferenceSettingsForm_Gstr1TotalDifferenceSettingsSaved(object sender, EventArgs e)
        {
            try
            {
                // If the arguments are not the settings event type, the previous settings stay in
                // place, but the highlighting is still recomputed.
                Gstr1JsonTotalDifferenceSettingsEventArgs Gstr1JsonTotalDifferenceSettingsEventArgs = e as Gstr1JsonTotalDifferenceSettingsEventArgs;
                if (Gstr1JsonTotalDifferenceSettingsEventArgs != null)
                {
                    Gstr1JsonTotalDifferenceSettings = Gstr1JsonTotalDifferenceSettingsEventArgs.Gstr1JsonTotalDifferenceSettings;
                }
                HighlightTotalDifferences();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving the total difference settings. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This method is used to higlight total difference
        /// </summary>
        private void HighlightTotalDifferences()
        {
            try
            {
                var rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                // Both header checks are independent ifs. The column just left of Total goes into
                // roundOffColumnIndex, and the amounts summed later are the columns strictly
                // between Narration and Total.
                var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (var i = 0; i < totalColumns; i++)
                {
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = (i + 1);
                    }
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        roundOffColumnIndex = i;
                        totalColumnIndex = (i + 1);
                    }
                }
                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 && totalColumnIndex != -1)
                {
                    // This loop includes rowCount itself and stops at the first row where every
                    // used column is blank, so rows after a gap are never checked.
                    for (var rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                    {
                        if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }
                        var totalAmount = salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                        // A Total that fails to parse, including an empty cell, leaves
                        // totalDebitAmount at zero, so the row is compared as if its Total were 0.
                        decimal.TryParse(totalAmount, out decimal totalDebitAmount);
                        var totalDifference = 0.0M;
                        // With Narration in column 4 and Total in column 9, this sums columns 5 to
                        // 8, each value coming from RoundingCellValue.
                        for (var columnIndex = (narrationColumnIndex + 1); columnIndex < totalColumnIndex; columnIndex++)
                        {
                            decimal difference = RoundingCellValue(rowIndex, columnIndex);
                            totalDifference += difference;
                        }

                        //This condition is checked so as to highlight the total difference mismatch.
                        if ((totalDebitAmount - totalDifference) != decimal.Zero)
                        {
                            // The cell comment quotes the summed amount columns, not the Total
                            // cell, and ShowValidationErrorMessage later stops on such commented
                            // cells. Matching rows get no comment here.
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", totalDifference.ToString());
                            (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, totalColumnIndex);
                        }

                        //Total difference highlight based on settings
                        if (Gstr1JsonTotalDifferenceSettings != null)
                        {
                            // A ThresholdCriteria that matches neither string leaves the cell
                            // colour unchanged, while null settings paint the cell white in the
                            // else branch below.
                            if ("Threshold Actual Value".Equals(Gstr1JsonTotalDifferenceSettings.ThresholdCriteria))
                            {
                                // In actual-value mode, the absolute gap is compared as a double.
                                // For example, a Total of 1000 and a sum of 990.50 give 9.50,
                                // which turns red only when ThresholdValue is below 9.50.
                                if ((double)Math.Abs(totalDebitAmount - totalDifference) > Gstr1JsonTotalDifferenceSettings.ThresholdValue)
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].CellStyle.Color = Color.Red;
                                    (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, totalColumnIndex);
                                }
                                else
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].CellStyle.Color = Color.White;
                                    (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, totalColumnIndex);
                                }
                            }
                            else if ("Threshold %".Equals(Gstr1JsonTotalDifferenceSettings.ThresholdCriteria))
                            {
                                // In percent mode, the gap is divided by the Total: 1000 against
                                // 990 gives 1 percent, which is red when the threshold is below 1.
                                // A zero Total cannot be divided by, so then any nonzero sum
                                // counts as over the threshold and a zero sum as within it.
                                if (totalDebitAmount == decimal.Zero ? totalDifference != decimal.Zero : ((double)(Math.Abs(totalDebitAmount - totalDifference) / totalDebitAmount) * 100) > Gstr1JsonTotalDifferenceSettings.ThresholdValue)
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].CellStyle.Color = Color.Red;
                                    (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, totalColumnIndex);
                                }
                                else
                                {
                                    salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].CellStyle.Color = Color.White;
                                    (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, totalColumnIndex);
                                }
                            }
                        }
                        else
                        {
                            // With no settings saved, every checked Total cell is reset to white,
                            // clearing earlier red marks.
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].CellStyle.Color = Color.White;
                            (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, totalColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighing total differences. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This method is used to populate gstIn and place of supply from customer name
        /// </summary>
        /// <param name="rowIndex">This parameter contains row index</param>
        /// <param name="colIndex">This parameter contains column index</param>
        /// <param name="newValue">This parameter contains new value</param>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                // Acts only when the edited column equals the customer name index from the last
                // header scan; edits in any other column do nothing here.
                if (customerNameColumnIndex.Equals(colIndex))
                {
                    // A blank name, a name missing from CustomerNameToGSTINMap, or a null entry
                    // all go to the else branch, which blanks both the GSTIN and place of supply
                    // cells of the row.
                    if (!string.IsNullOrWhiteSpace(newValue) && CustomerNameToGSTINMap.ContainsKey(newValue) && CustomerNameToGSTINMap[newValue] != null)
                    {
                        var customerGstIn = string.Empty;
                        var placeOfSupply = string.Empty;
                        // The matched entry supplies PartyGSTIN and State, and a blank value in
                        // either one clears its cell instead of keeping an older value.
                        var ledger = CustomerNameToGSTINMap[newValue];
                        customerGstIn = ledger.PartyGSTIN;
                        placeOfSupply = ledger.State;

                        if (!string.IsNullOrWhiteSpace(customerGstIn))
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = customerGstIn;
                            (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }
                        else
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                            (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(placeOfSupply))
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                            (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                        (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, customerGstInColumnIndex);

                        salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        (salesSpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating gstIn and place of supply from customer name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This method is used to populate customer gstIn map from sheet
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                // The map stays empty when the grid has no rows or either header is missing.
                var customerNameToGstInMap = new Dictionary<string, string>();
                var gridRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (gridRowCount > 0)
                {
                    var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (var i = 0; i < totalColumns; i++)
                    {
                        if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = (i + 1);
                        }
                        else if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = (i + 1);
                        }
                    }
                }
                // The column fields may still hold values from an earlier scan even when this grid
                // had no rows; gridRowCount is then zero, so the row loop does not run.
                if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
                {
                    var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (var rowIndex = actualDataStartRow; rowIndex < gridRowCount; rowIndex++)
                    {
                        // Reading stops at the first row whose used columns are all blank.
                        if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }
                        var customerName = salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value;
                        var customerGstIn = salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(customerName) && !string.IsNullOrWhiteSpace(customerGstIn))
                        {
                            // Rows lacking a name or a GSTIN are skipped, and a repeated name
                            // overwrites the earlier entry, so the last such row's GSTIN wins.
                            customerNameToGstInMap[customerName] = customerGstIn;
                        }
                    }
                }
                return customerNameToGstInMap;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating customer GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This function is called on click of the show validation errors button
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures are logged and shown to the user rather than rethrown, so an error does
                // not escape the button click.
                ShowValidationErrorMessage();
            }
            catch (Exception exception)
            {
                var message = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// This method is used to reset row and column validation index
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                // One-based row and column where the next search for a commented cell begins.
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Show validation error
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                // The used range's row and column counts serve as the last indexes searched.
                var totalRows = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                var hasNextError = false;
                // The search resumes from the saved position. Only the first row starts at the
                // saved column; later rows start at column 1 because of the reset below.
                for (var rowIndex = currentRowValidationIndex; rowIndex <= totalRows; rowIndex++)
                {
                    for (var columnIndex = currentColumnValidationIndex; columnIndex <= totalColumns; columnIndex++)
                    {
                        if (salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Comment != null)
                        {
                            hasNextError = true;
                            currentRowValidationIndex = rowIndex;
                            currentColumnValidationIndex = columnIndex;
                            break;
                        }
                    }
                    if (hasNextError)
                    {
                        break;
                    }
                    // Reached only after a row with no comment from its start column. Resetting
                    // sends the next row back to column 1, and if the scan ends with no hit, the
                    // next click starts from the top of the sheet.
                    ResetRowAndColumnValidationIndex();
                }
                if (hasNextError)
                {
                    salesSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Moving one column past the cell shown makes the next click continue after
                    // it. With comments at (3,2) and (5,4), the first click selects (3,2) and
                    // saves (3,3). The second click scans the rest of row 3, resets, passes row 4
                    // and stops at (5,4).
                    currentColumnValidationIndex += 1;
                }
                else
                {
                    // The cursor has already been reset to (1,1) by this point, so clicking again
                    // repeats the search from the start.
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception exception)
            {
                var message = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        #endregion

        #region Cleaning up resources

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when disposing is true, meaning a call through Dispose
            // rather than from a finalizer. base.Dispose runs in both cases so the form releases
            // its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
