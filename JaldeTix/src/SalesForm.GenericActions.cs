/*
 * Provides the bulk actions of the sales spreadsheet form, each working on the active sheet by
 * finding columns from their header text in row 1 and then walking the data rows that begin at
 * actualDataStartRow. Every cell edit is followed by InvalidateCell so the grid repaints the new
 * value. The toolbar handlers pick an action by the clicked item's text, and the actions rethrow
 * after logging so that the handler shows one error message. Column positions are held in shared
 * fields such as customerNameColumnIndex and totalColumnIndex, and these are only assigned when a
 * header matches. The validation cursor fields carry the search position from one click of the
 * validation button to the next.
 */
using BusinessLayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using Utility;

namespace JaldeTix
{
    public partial class SalesForm : Form
    {
        #region ProgressHandler

        /// <summary>
        /// Stores the action name, record count and message mode in the form's properties, then
        /// sizes the progress bar so that one step per record fills it. A negative count makes
        /// ProgressBar.Maximum throw ArgumentOutOfRangeException, which is logged here and not
        /// rethrown.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        private void ResetProgressBar()
        {
            try
            {
                // The flag is set before the idle text is handed to ResetProgressBarValue, so the
                // two are applied together.
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }
        #endregion

        #region Generic Actions

        /// <summary>
        /// Trims surrounding whitespace from every data cell in one column. Only "Customer_Name"
        /// and "Invoice_Number" are accepted, and that header must also appear in row 1. Any other
        /// name leaves colIndex at -1, and the method does nothing.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                // An empty sheet has no header row to search, so it returns at once.
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (String.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                // The header scan uses the zero-based Columns collection of row 1, which is why a
                // match is stored as i + 1 to give the 1-based sheet column.
                var columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int colIndex = -1;
                for (int i = 0; i < columnCount; i++)
                {
                    // Both conditions must hold: the caller asked for this column, and row 1 has
                    // it as a header. A sheet that has both headers therefore still trims only the
                    // requested one.
                    if (columnName.Equals("Customer_Name") && "Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        colIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        colIndex = i + 1;
                        break;
                    }
                }

                if (colIndex != -1)
                {
                    int totalRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                    // The bound is RowCount + 1, so the last grid row is included. The loop stops
                    // at the first row that is blank across every header column, and any rows
                    // after that gap are left as they are.
                    for (int row = actualDataStartRow; row < totalRowCount + 1; row++)
                    {
                        if (salesSpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                        {
                            break;
                        }

                        // The shown text, not the raw Value, is trimmed and written back, so the
                        // cell ends up holding its displayed form.
                        var cellValue = salesSpreadSheet.ActiveSheet.Range[row, colIndex].DisplayText;
                        if (cellValue != null)
                        {
                            salesSpreadSheet.ActiveSheet.Range[row, colIndex].Value = cellValue.Trim();
                            salesSpreadSheet.ActiveGrid.InvalidateCell(row, colIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This action is called straight from UI flows, so the error is shown to the user
                // here instead of being rethrown.
                string message = $"Exception while triming inventory name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Checks, by text alone, that a number has at most two digits after its first '.'. Empty
        /// text and text with no '.' count as valid. For "12.345" the count is 6 - 2 - 1 = 3, so
        /// the result is false; for "12.5" the count is 1, so the result is true.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }

                return s.Length - s.IndexOf(".") - 1 <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is Decimal has valid decimal points. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Rounds a numeric cell to two decimals in place and returns its numeric value. The raw
        /// Value is checked first and the DisplayText second, and each one is rounded only when it
        /// has more than two decimal places. For example, Value "10.456" parses to 10.456, fails
        /// HasValidDecimal, and becomes 10.46 both in the cell and in the result.
        /// MidpointRounding.AwayFromZero turns 2.345 into 2.35 where banker's rounding would give
        /// 2.34.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal cellValue = 0;
                string value = salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // decimal.TryParse sets cellValue to 0 when it fails, so a non-numeric cell gives
                // 0 to the round-off sum.
                if (decimal.TryParse(value, out cellValue) && !HasValidDecimal(value))
                {
                    cellValue = Math.Round(cellValue, 2, MidpointRounding.AwayFromZero);
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                string displayText = salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // When the display text is not a number, the value parsed from Value is returned,
                // or 0 if Value did not parse either.
                if (!decimal.TryParse(displayText, out _))
                {
                    return cellValue;
                }
                // This TryParse always replaces cellValue with the parsed display text, even when
                // no rounding is needed.
                if (decimal.TryParse(displayText, out cellValue) && !HasValidDecimal(displayText))
                {
                    cellValue = Math.Round(cellValue, 2, MidpointRounding.AwayFromZero);
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                // The result comes from parsing the display text. When that text is not a number,
                // the value parsed from Value is returned above.
                return cellValue;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while rounding cell vlaue. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Reports whether any status cell in the rows covered by ResultDataTable holds exactly
        /// "Failed". The match is case-sensitive, and the whole range is scanned even after a
        /// match.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasFailedRecords = false;
                for (int row = actualDataStartRow; row < actualDataStartRow + ResultDataTable.Rows.Count; row++)
                {
                    string statusValue = salesSpreadSheet.ActiveSheet.Range[row, statusColumnIndex].Value;
                    if (!String.IsNullOrWhiteSpace(statusValue) && "Failed".Equals(statusValue))
                    {
                        hasFailedRecords = true;
                    }
                }

                return hasFailedRecords;
            }
            catch (Exception ex)
            {
                string message = $"Exception while checking has any failed records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Reduces the sheet to the rows that have not yet succeeded, then reloads it from a new
        /// file. When nothing failed, it only shows a message and the sheet is left untouched.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }

                // SalesEntities is cleared before the rows are deleted, so no entities from the
                // previous run stay matched to the shrunken sheet.
                SalesEntities.Clear();
                for (int row = actualDataStartRow; row < actualDataStartRow + ResultDataTable.Rows.Count; row++)
                {
                    string statusValue = salesSpreadSheet.ActiveSheet.Range[row, statusColumnIndex].Value;
                    // Rows whose status is blank are kept along with the "Failed" rows. Only rows
                    // that carry some other status are removed.
                    if (!String.IsNullOrWhiteSpace(statusValue) && !"Failed".Equals(statusValue))
                    {
                        salesSpreadSheet.ActiveSheet.DeleteRow(row);
                        // DeleteRow moves the next row up into the same index, so the counter
                        // steps back to check that row, which would otherwise be skipped.
                        row--;
                    }
                }

                // The filtered workbook is saved under AppDataFolder\Input with a name built from
                // the current time in ddMMyyyy_HHmmss form. It is then opened again, so the grid
                // shows the saved file. The names have a resolution of one second.
                string path = Path.Combine(AppDataFolder, "Input");
                string fileName = $"{DateTime.Now.ToString("ddMMyyyy_HHmmss")}.xlsx";
                path = Path.Combine(path, fileName);
                salesSpreadSheet.Workbook.SaveAs(path);
                salesSpreadSheet.Open(path);
            }
            catch (Exception ex)
            {
                string message = $"Exception while reloading failed entries. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                throw;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds a map from customer name to GSTIN out of the sheet's own rows. As a side effect,
        /// the shared name and GSTIN column index fields are updated.
        /// </summary>
        private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> customerGstInMap = new Dictionary<string, string>();
                int totalRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (totalRowCount > 0)
                {
                    var columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            // Every matching header overwrites the index, so the last match wins.
                            // A header that is absent leaves whatever value the field held before
                            // this call.
                            customerNameColumnIndex = i + 1;
                        }
                        else if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = i + 1;
                        }
                    }
                }

                if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
                {
                    var columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Unlike TrimColumnValues, the bound here leaves out the row at RowCount. The
                    // scan still stops at the first fully blank row.
                    for (int row = actualDataStartRow; row < totalRowCount; row++)
                    {
                        if (salesSpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                        {
                            break;
                        }

                        var customerName = salesSpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].Value;
                        var customerGstIn = salesSpreadSheet.ActiveSheet.Range[row, customerGstInColumnIndex].Value;

                        // Both cells must have text. When a name repeats, the GSTIN from the later
                        // row replaces the earlier one.
                        if (!String.IsNullOrWhiteSpace(customerName) && !String.IsNullOrWhiteSpace(customerGstIn))
                        {
                            customerGstInMap[customerName] = customerGstIn;
                        }
                    }
                }

                return customerGstInMap;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating customer GSTIN map from Sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Handles a change of the round-off mode. The button caption is set to the chosen item,
        /// each data row's Total and RoundOff cells are recalculated from its amount columns, and
        /// the grand total label is updated.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string clickedRoundOffItem = e.ClickedItem.Text;
                splitRoundOffButton.Text = clickedRoundOffItem;

                var columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // The round-off column is taken to be the one just left of Total. If the
                        // Total header sits at zero-based 9, then Total is sheet column 10 and
                        // RoundOff is column 9.
                        totalColumnIndex = i + 1;
                        roundOffColumnIndex = i;
                    }
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                }

                // Each required column is checked before any row is changed, so a missing header
                // leaves the sheet untouched and shows an error.
                if (totalColumnIndex == -1)
                {
                    string message = "Total column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    string message = "RoundOff column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                if (narrationColumnIndex == -1)
                {
                    string message = "Narration column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                decimal totalAmount = 0m;
                int totalRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                for (int row = actualDataStartRow; row < totalRowCount + 1; row++)
                {
                    if (salesSpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                    {
                        break;
                    }

                    decimal excludedColumnsValue = 0m;
                    // Only the columns strictly between Narration and RoundOff are summed. With
                    // Narration at 4 and RoundOff at 9, columns 5 to 8 are added.
                    // RoundingCellValue also rounds each of these cells in place while they are
                    // summed.
                    for (int col = narrationColumnIndex + 1; col < roundOffColumnIndex; col++)
                    {
                        decimal cellValue = RoundingCellValue(row, col);
                        excludedColumnsValue += cellValue;
                    }

                    // The computed total and round-off are written back as text. The grand total
                    // then re-parses what is in the Total cell, so a value that does not parse
                    // adds nothing to it.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), excludedColumnsValue, out decimal total, out decimal roundOff);
                    salesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].Value = total.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[row, roundOffColumnIndex].Value = roundOff.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(row, roundOffColumnIndex);

                    if (decimal.TryParse(salesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].Value, out decimal parsedTotal))
                    {
                        totalAmount += parsedTotal;
                    }
                }

                // The sum of the row totals is formatted as local currency for the label.
                string localTotalValue = stringUtility.GetLocalCurrencyData(totalAmount);
                lblTotalAmount.Text = "Total Amount: " + localTotalValue;
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling drop down item clicked event of the split round off button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Fills in customer name and place of supply from a ledger keyed by GSTIN, and it needs
        /// all three headers to be present. Rows whose GSTIN has no entry, or maps to null, are
        /// left unchanged.
        /// </summary>
        private void PopulateCustomerDetailFromGSTIN()
        {
            try
            {
                int totalRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (totalRowCount > 0)
                {
                    var columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = i + 1;
                        }
                        else if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }

                    if (customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // This loop has no blank-row stop, so it runs through RowCount - 1 and
                        // looks up every row, including empty ones.
                        for (int row = actualDataStartRow; row < totalRowCount; row++)
                        {
                            var customerGstIn = salesSpreadSheet.ActiveSheet.Range[row, customerGstInColumnIndex].Value;
                            if (GSTINToCustomerMap.ContainsKey(customerGstIn) && GSTINToCustomerMap[customerGstIn] != null)
                            {
                                var ledger = GSTINToCustomerMap[customerGstIn];
                                if (!string.IsNullOrWhiteSpace(ledger.Name))
                                {
                                    // The ledger overwrites the sheet cell. When the ledger's name
                                    // is blank, the cell is cleared rather than kept.
                                    salesSpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].Value = ledger.Name;
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(row, customerNameColumnIndex);
                                }
                                else
                                {
                                    salesSpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].Value = string.Empty;
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(row, customerNameColumnIndex);
                                }

                                // State follows the same rule as the name: a ledger state that is
                                // present replaces the place of supply, and a blank one clears it.
                                if (!string.IsNullOrWhiteSpace(ledger.State))
                                {
                                    salesSpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value = ledger.State;
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(row, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    salesSpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value = string.Empty;
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(row, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting customer name from GSTIN. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces the cached alias map with a fresh result from the business layer.
        /// </summary>
        private void PopulateCustomerAliasNameMap()
        {
            try
            {
                CustomerAliasNameMap = new LedgerBL().GetSalesPartyNameLedgersWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populatig customer name from alias. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces each customer name that appears as a key in the alias map with the mapped
        /// value. The map is loaded only when it is null or empty, so after one non-empty load it
        /// is reused until something else resets it.
        /// </summary>
        private void SetCustomerNameFromAliasName()
        {
            try
            {
                int totalRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (totalRowCount > 0)
                {
                    var columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = i + 1;
                            // This scan stops at the first Customer_Name header, while the other
                            // scans in this form keep the last match.
                            break;
                        }
                    }

                    if (customerNameColumnIndex != -1)
                    {
                        if (CustomerAliasNameMap == null || !CustomerAliasNameMap.Any())
                        {
                            PopulateCustomerAliasNameMap();
                        }

                        if (CustomerAliasNameMap != null && CustomerAliasNameMap.Any())
                        {
                            for (int row = actualDataStartRow; row < totalRowCount; row++)
                            {
                                string customerName = salesSpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].Value;
                                if (CustomerAliasNameMap.ContainsKey(customerName))
                                {
                                    string customerAliasName = CustomerAliasNameMap[customerName];
                                    // A blank mapped value leaves the original name in place.
                                    if (!string.IsNullOrWhiteSpace(customerAliasName))
                                    {
                                        salesSpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].Value = customerAliasName;
                                        salesSpreadSheet.ActiveGrid.InvalidateCell(row, customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }

                // The success message is shown even when the header was missing or the map stayed
                // empty.
                ShowSuccessMessage("Customer Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name from alias name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Moves the grid selection to the next cell that carries a comment, continuing from the
        /// cursor stored by the previous call. For example, with comments at (3,2) and (3,5), the
        /// first click selects (3,2) and the second selects (3,5). The third click finds nothing
        /// more, reports that, and leaves the cursor at (1,1), so the next click starts again at
        /// (3,2).
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                var rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool isValidationError = false;
                for (int row = currentRowValidationIndex; row <= rowCount; row++)
                {
                    // Only the row where the search resumes starts at the stored column.
                    for (int column = currentColumnValidationIndex; column <= columnCount; column++)
                    {
                        if (salesSpreadSheet.ActiveSheet.Range[row, column].Comment != null)
                        {
                            isValidationError = true;
                            currentRowValidationIndex = row;
                            currentColumnValidationIndex = column;
                            break;
                        }
                    }

                    if (isValidationError)
                    {
                        break;
                    }
                    // After a row with no comment, the cursor is reset to (1,1). Since row is a
                    // local counter, this only makes the next row start at column 1. It also
                    // leaves the cursor at (1,1) when the search runs off the end.
                    ResetRowAndColumnValidationIndex();
                }

                if (isValidationError)
                {
                    ((salesSpreadSheet.ActiveGrid as Syncfusion.Windows.Forms.CellGrid.SfCellGrid).CurrentCell as Syncfusion.Windows.Forms.CellGrid.GridCurrentCell).MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Moving one column on means the next call begins after the cell that was just
                    // shown instead of finding it again.
                    currentColumnValidationIndex += 1;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception while showing errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Sets the validation search back to row 1, column 1, the first cell of the 1-based sheet.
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

        #endregion

        /// <summary>
        /// Dispatches the generic-actions menu by the exact item text, after copying that text into
        /// the button caption. An unknown text changes only the caption. Exceptions rethrown by the
        /// actions are logged and shown here.
        /// </summary>
        private void sbGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string clickedItemText = e.ClickedItem.Text;
                splitGenericActoions.Text = clickedItemText;
                switch (clickedItemText)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    case "Refresh Ledgers":
                        // The ledgers are cleared before they are repopulated, so stale entries
                        // are not mixed with the refreshed ones.
                        ClearRequiredLedgers();
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Customer Detail From GSTIN":
                        PopulateCustomerDetailFromGSTIN();
                        break;
                    case "Set Customer Name From Alias Name":
                        SetCustomerNameFromAliasName();
                        break;
                    case "Set Place Of Supply From GSTIN":
                        PopulatePlaceOfSupplyFromGSTIN();
                        break;
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling drop down item clicked event of the split generic actions button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Fills the Place_of_Supply cells that are empty from the first two characters of the
        /// row's GSTIN. A value already present is never overwritten, and a prefix that is not in
        /// the state map leaves the cell empty.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                int totalRowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (totalRowCount > 0)
                {
                    var columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }

                    if (customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int row = actualDataStartRow; row < totalRowCount; row++)
                        {
                            var customerGstIn = salesSpreadSheet.ActiveSheet.Range[row, customerGstInColumnIndex].Value;
                            var placeOfSupplyValue = salesSpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value;
                            if (string.IsNullOrWhiteSpace(placeOfSupplyValue) && !string.IsNullOrWhiteSpace(customerGstIn) && customerGstIn.Length >= 2)
                            {
                                var stateCode = customerGstIn.Substring(0, 2);
                                // The state map is built again for every row that qualifies.
                                Dictionary<string, string> stateGSTINMap = new GstInUtility().GetStateAndGstNumberMap();

                                if (stateGSTINMap.ContainsKey(stateCode))
                                {
                                    placeOfSupplyValue = stateGSTINMap[stateCode];
                                    salesSpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value = placeOfSupplyValue;
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(row, placeOfSupplyColumnIndex);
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
        /// Thin click handler for the validation search. Any error is logged and shown.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                string message = $"Exception while showing validation errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Standard designer disposal: the container of designer components is released when
        /// disposing is true, and then the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
