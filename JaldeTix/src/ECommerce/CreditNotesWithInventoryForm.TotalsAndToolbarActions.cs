/*
 * Prepares credit notes with inventory in a spreadsheet grid. It checks customer and sales ledger
 * names against lists in ledgersMap, works out line amounts from quantity, rate and discount, and
 * keeps the record-count and total-amount labels current. The paste and cell-end-edit handlers
 * send cells through the same steps, then recount records and totals, while a progress bar shows
 * text from fields that ShowProgressBar sets. Column positions come from header text in row 1 and
 * are stored in shared index fields that other methods reuse. Toolbar actions keep only failed
 * rows (by saving and reopening the workbook), fill customer details from GSTIN or alias maps, and
 * refresh ledgers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;


using log4net;
using log4net.Config;


using BusinessEntity;
using BusinessLayer;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Utility;


namespace JaldeTix.ECommerce
{
    /// <summary>
    /// This form represents import of credit notes with inventory from Excel to Tally.
    /// </summary>
    public partial class CreditNotesWithInventoryForm : Form
    {
        #region Private Functions

        /// <summary>
        /// Highlight the rows having no customer name in Tally.
        /// </summary>
        private void HighlightMissingCustomerName()
        {
            try
            {
                int totalRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // The grid's RowCount bounds the work. With zero rows nothing is scanned, and any
                // comments already on cells stay as they are.
                if (totalRows > NumericConstants.ZERO)
                {
                    // The width comes from the used cells of row 1, the header row. A column past
                    // the last used header cell is neither searched for a header nor included in
                    // the blank-row test below.
                    int totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[NumericConstants.ONE].Columns.Count();
                    // The loop is 0-based but stores the 1-based sheet column (columnIndex + 1).
                    // There is no break, so if the header text appears twice the right-most match
                    // is kept. Matching is exact and case-sensitive.
                    for (int columnIndex = NumericConstants.ZERO; columnIndex < totalColumns; columnIndex++)
                    {
                        if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            customerNameColumnIndex = columnIndex + NumericConstants.ONE;
                        }
                    }

                    // The index field is not reset before the scan. If the header is absent from
                    // row 1, this guard sees whatever value the field already held, and it skips
                    // the pass only while that value is -1.
                    if (-NumericConstants.ONE != customerNameColumnIndex)
                    {
                        // Rows run from actualDataStartRow up to totalRows - 1. Fully blank rows
                        // are skipped, so empty lines are never flagged.
                        for (int rowIndex = actualDataStartRow; rowIndex < totalRows; rowIndex++)
                        {
                            if (!creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, NumericConstants.ONE, rowIndex, totalColumns].IsBlank)
                            {
                                string customerNameCellValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value;
                                // If ledgersMap has no SalesPartyNameLedgers entry, nothing is
                                // marked or cleared, and existing comments stay on their cells.
                                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                                {
                                    List<Ledger> salesPartyLedgers = ledgersMap["SalesPartyNameLedgers"];
                                    bool ledgerExists = false;
                                    foreach (Ledger ledger in salesPartyLedgers)
                                    {
                                        // A blank customer name counts as a match on the first
                                        // pass through the loop, so a blank cell is not flagged as
                                        // long as the list has at least one entry. An empty list
                                        // leaves ledgerExists false, so every non-blank row gets
                                        // flagged, even one whose name is blank. Names compare
                                        // case-insensitively through ToUpper, so 'alpha' matches a
                                        // ledger named 'ALPHA'. Null ledgers and ledgers with
                                        // blank names never match.
                                        if (string.IsNullOrWhiteSpace(customerNameCellValue) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerNameCellValue.ToUpper().Equals(ledger.Name.ToUpper())))
                                        {
                                            ledgerExists = true;
                                            break;
                                        }
                                    }

                                    if (!ledgerExists)
                                    {
                                        // Marks the cell with a comment and invalidates it so the
                                        // grid redraws the marker at once.
                                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                    }
                                    else
                                    {
                                        // When the name now matches, any comment left from an
                                        // earlier pass is removed, whatever its text. Correcting a
                                        // cell and running this again therefore clears its marker.
                                        if (null != creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Comment)
                                        {
                                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Comment.Remove();
                                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Logs and rethrows, so the calling handler decides how to report the failure to
                // the user.
                _logger.Error("Exception while highlightinh missing customer name. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary> 
        /// Highlight the rows having no sales ledger name in Tally.
        /// </summary>
        private void HighlightMissingSalesLedgerName()
        {
            try
            {
                int totalRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > NumericConstants.ZERO)
                {
                    // Uses the same header-row scan as the customer check: a 1-based index, the
                    // last matching header wins, and the field is not reset when the header is
                    // absent.
                    int totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[NumericConstants.ONE].Columns.Count();
                    for (int columnIndex = NumericConstants.ZERO; columnIndex < totalColumns; columnIndex++)
                    {
                        if ("Sales_Ledger_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            salesLedgerNameColumnIndex = columnIndex + NumericConstants.ONE;
                        }
                    }

                    // Here the SalesLedger entry is tested together with the column guard, so the
                    // ledger list is fetched once, outside the row loop.
                    if (-NumericConstants.ONE != salesLedgerNameColumnIndex && ledgersMap.ContainsKey("SalesLedger"))
                    {
                        List<Ledger> salesLedgers = ledgersMap["SalesLedger"];
                        for (int rowIndex = actualDataStartRow; rowIndex < totalRows; rowIndex++)
                        {
                            if (!creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, NumericConstants.ONE, rowIndex, totalColumns].IsBlank)
                            {
                                string salesLedgerName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.salesLedgerNameColumnIndex].Value;
                                bool ledgerExists = false;
                                foreach (Ledger ledger in salesLedgers)
                                {
                                    // Uses the same matching rule as the customer check. A blank
                                    // name passes when the list is non-empty; otherwise names
                                    // compare case-insensitively against ledgers with non-blank
                                    // names.
                                    if (string.IsNullOrWhiteSpace(salesLedgerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && salesLedgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                                    {
                                        ledgerExists = true;
                                        break;
                                    }
                                }
                                if (!ledgerExists)
                                {
                                    // Adds the marker comment for a missing ledger. The else
                                    // branch removes an earlier comment, so corrected rows lose
                                    // their marker.
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.salesLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.salesLedgerNameColumnIndex);
                                }
                                else
                                {
                                    if (null != creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.salesLedgerNameColumnIndex].Comment)
                                    {
                                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.salesLedgerNameColumnIndex].Comment.Remove();
                                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.salesLedgerNameColumnIndex);
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// This function will populate the inventory amount for qty and rate.
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="inventoryPriceColumnName"></param>
        /// <param name="newValue"></param>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, InventoryPriceColumnName inventoryPriceColumnName, string newValue)
        {
            try
            {
                // All four column indices must be set (not -1). Otherwise the edit leaves the
                // amount cell untouched.
                if (inventoryRateColumnIndex != -1 &&
                          inventoryQtyColumnIndex != -1 &&
                          discountColumnIndex != -1 &&
                          inventoryAmountColumnIndex != -1)
                {
                    string inventoryQty = string.Empty;
                    string rate = string.Empty;
                    string discount = string.Empty;

                    // The edited cell is read again: through GetDecimalCellValue for quantity, or
                    // RoundingCellValue for rate and discount. The resulting decimal replaces the
                    // incoming newValue, so the text passed in by the caller is not what gets
                    // multiplied.
                    decimal formattedValue = 0;
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        formattedValue = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        formattedValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    }

                    newValue = formattedValue.ToString();
                    // The edited column supplies its own operand from newValue, and the other two
                    // are read from the row's displayed cell text. If the enum value is none of
                    // the three handled here, all three strings stay empty and take the default
                    // below.
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryRate))
                    {
                        rate = newValue;
                        inventoryQty = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        discount = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        inventoryQty = newValue;
                        rate = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if
                        (
                            inventoryPriceColumnName.Equals(InventoryPriceColumnName.Discount)
                        )
                    {
                        inventoryQty = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        rate = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = newValue;
                    }

                    // Blank operands default to NumericConstants.ZERO_POINT_ZERO_ZERO_VALUE, so a
                    // row with a quantity and rate but no discount still gets an amount.
                    if (string.IsNullOrWhiteSpace(rate))
                    {
                        rate = NumericConstants.ZERO_POINT_ZERO_ZERO_VALUE;
                    }

                    if (string.IsNullOrWhiteSpace(inventoryQty))
                    {
                        inventoryQty = NumericConstants.ZERO_POINT_ZERO_ZERO_VALUE;
                    }

                    if (string.IsNullOrWhiteSpace(discount))
                    {
                        discount = NumericConstants.ZERO_POINT_ZERO_ZERO_VALUE;
                    }

                    decimal qty = 0;
                    decimal rateValue = 0;
                    decimal disc = 0;

                    // If any operand fails to parse as a decimal, such as text typed into the
                    // quantity cell, the amount cell keeps its previous value.
                    if (decimal.TryParse(inventoryQty, out qty) &&
                        decimal.TryParse(rate, out rateValue) &&
                        decimal.TryParse(discount, out disc))
                    {
                        // Amount = quantity × rate × (Hundred − discount) / Hundred, so discount
                        // is taken as a share of Hundred. With Hundred as 100, qty 2, rate 50 and
                        // discount 10 give 2 × 50 × 90/100 = 90, and a discount of 0 gives 100.
                        decimal inventoryAmountValue = qty * rateValue * ((GlobalConstants.Hundred - disc) / GlobalConstants.Hundred);

                        // Writes the raw product as text and invalidates the cell for redraw, then
                        // passes the cell through RoundingCellValue. The decimal that call returns
                        // is discarded here.
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = inventoryAmountValue.ToString();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);

                        RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while populating inventory amount based on qty and rate. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Set the final total
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int totalRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // With no grid rows, the total label keeps its previous text.
                if (totalRows > NumericConstants.ZERO)
                {

                    decimal finalTotalAmount = default(decimal);
                    // Sums the total column from actualDataStartRow through totalRows inclusive.
                    // Cells that do not parse as a decimal, blanks included, add nothing. For
                    // example, totals of 100, blank and 50.5 give 150.5.
                    for (int rowIndex = actualDataStartRow; rowIndex < totalRows + NumericConstants.ONE; rowIndex++)
                    {
                        decimal totalValue = default(decimal);
                        if (decimal.TryParse(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out totalValue))
                        {
                            finalTotalAmount += totalValue;
                        }
                    }

                    // The sum is formatted by stringUtility.GetLocalCurrencyData before it is
                    // shown after the 'Total Amount: ' prefix.
                    string localCurrencyData = stringUtility.GetLocalCurrencyData(finalTotalAmount);
                    lblTotalAmount.Text = "Total Amount: " + localCurrencyData;
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting the final total. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// This function will find the total available records in the sheet.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int totalRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // The width here is the column count of the whole used range, not of the header
                // row as in the other methods of this class.
                int totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Starts one row above the data, so a sheet with no non-blank data rows gives a
                // count of 0.
                int maximumRow = actualDataStartRow - 1;
                // Tracks the last non-blank row, so blank rows between data rows still count. With
                // actualDataStartRow 2 and data in rows 2, 3 and 5, maximumRow ends at 5 and the
                // label shows 5 - 2 + 1 = 4.
                for (int rowIndex = actualDataStartRow; rowIndex < totalRows + NumericConstants.ONE; rowIndex++)
                {
                    if (!creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, NumericConstants.ONE, rowIndex, totalColumns].IsBlank)
                    {
                        maximumRow = rowIndex;
                    }
                }

                lblTotalRecord.Text = "Total Records: " + (maximumRow - actualDataStartRow + NumericConstants.ONE);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Stores the label, the total and the message mode in fields that progressBar_ValueChanged
        /// reads to build the bar text. It then sets the bar's maximum to totalRecordsCount and its
        /// value to 0. Failures are logged and not rethrown, so a progress bar problem does not
        /// stop the caller's work.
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
            catch (Exception exc)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
            }
        }

        #endregion

        #region Event Functions

        /// <summary>
        /// Paste event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                // With run-time checks switched off through cbRunTimeChecks, pasted data is left
                // as is: no derived values, counts or totals are recalculated.
                if (!doRunTimeChecks)
                {
                    return;
                }

                // The flag stays set for the whole handler and is cleared in the finally block.
                // Code that reads it during processing can tell the change comes from a paste, and
                // the flag is cleared even if processing throws.
                copyPasteEventTriggered = true;

                // A paste whose top row lies above the data start, such as one into the header
                // row, is ignored entirely, even if it reaches down into data rows.
                if (e.TargetRange.Top >= actualDataStartRow)
                {

                    if (e.TargetRange.IsCells)
                    {
                        int firstRow = e.TargetRange.Top;
                        int lastRow = e.TargetRange.Bottom;

                        int firstColumn = e.TargetRange.Left;
                        int lastColumn = e.TargetRange.Right;

                        // Progress is counted per row: a paste over rows 5 to 14 sets the maximum
                        // to 10 and steps once per row, whatever the number of columns.
                        ShowProgressBar("Data Validation is in progress", 
                                        ((lastRow - firstRow) + 1), 
                                        false
                                        );

                        // Called once per paste, before any pasted cell is processed.
                        PopulateInventoryIndex();

                        for (int row = firstRow; row <= lastRow; row++)
                        {
                            IncrementProgressBarValue(1);

                            for (int col = firstColumn; col <= lastColumn; col++)
                            {
                                string newValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, col].DisplayText;

                                // Each pasted cell goes through the same two steps, in the same
                                // order, as a single-cell edit, using the cell's display text
                                // after the paste.
                                PopulateGstInAndPlaceOfSupplyFromCustomerName(row, col, newValue);

                                HandleRunTimeCalculations(row, col, newValue);
                            }
                        }

                        // The record count and grand total are recomputed once after all cells
                        // rather than per cell, and then the progress bar is reset.
                        SetTotalRecords();

                        SetFinalTotal();

                        ResetProgressBar();
                    }
                }
            }
            catch (Exception exc)
            {
                // As an event handler it logs the error and shows it to the user instead of
                // rethrowing. The finally block still clears the paste flag.
                string message = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Cell end edit event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                // Edits in rows above actualDataStartRow, such as the header row, are ignored.
                if (e.RowcolumnIndex.RowIndex >= actualDataStartRow)
                {

                    // Edits to the status or status-comments column only change the progress
                    // label. The processing steps that follow are the same for every column.
                    if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                    {
                        // Uses full-message mode with a total of 1, so the bar text is just the
                        // action and row, e.g. 'Refreshing Status Column for row # 7'.
                        ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 
                                        NumericConstants.ONE,
                                        true);
                    }
                    else
                    {
                        ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 
                                        NumericConstants.ONE,
                                        true);
                    }

                    IncrementProgressBarValue(NumericConstants.ONE);


                    PopulateInventoryIndex();

                    // The edited cell's display text is read back from the sheet and sent through
                    // the same steps as a pasted cell, and the record count and total are then
                    // recomputed.
                    string newValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;

                    PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);

                    HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);


                    SetTotalRecords();

                    SetFinalTotal();

                    ResetProgressBar();
                }
            }
            catch (Exception exc)
            {
                // As in the paste handler, failures are logged and shown rather than rethrown.
                // This handler sets no paste flag, so there is nothing to clear.
                string message = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
        }

        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // doRunTimeChecks gates both the paste handler and the cell-edit handler.
                // Unchecking the box makes later edits skip all run-time processing until it is
                // checked again.
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception exc)
            {
                string message = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
        }


        /// <summary>
        /// This function will just check if it contains any failed records in it.
        /// </summary>
        /// <returns></returns> 
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasFailedRecords = false;

                // The rows checked are the ResultDataTable.Rows.Count rows starting at
                // actualDataStartRow, so a start of 2 with 3 result rows checks rows 2, 3 and 4. A
                // status counts only if it equals 'Failed' exactly, case included.
                int totalRows = actualDataStartRow + ResultDataTable.Rows.Count;
                for (int rowIndex = actualDataStartRow; rowIndex < totalRows; rowIndex++)
                {
                    string currentStatus = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;

                    if (!string.IsNullOrWhiteSpace(currentStatus) && "Failed".Equals(currentStatus))
                    {
                        hasFailedRecords = true;
                    }
                }

                return hasFailedRecords;
            }
            catch (Exception exc)
            {
                string message = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Reload the failed entries after removing pass entries.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                // With no failed status in the checked rows, the user gets a message, and the
                // sheet is neither trimmed nor saved.
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }

                // The bound is computed once from ResultDataTable, before any row is deleted.
                int totalRows = actualDataStartRow + ResultDataTable.Rows.Count;

                for (int rowIndex = actualDataStartRow; rowIndex < totalRows ; rowIndex++)
                {
                    string currentStatus = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;

                    //Only delete rows with status pass
                    if (!string.IsNullOrWhiteSpace(currentStatus) && !"Failed".Equals(currentStatus))
                    {
                        // Deleting shifts later rows up, so the index steps back to examine the
                        // row that moved into this position. If row 2 has passed and row 3 has
                        // failed, row 2 is deleted, and the old row 3 (now row 2) is checked next
                        // and kept. Rows with a blank status are kept as well.
                        creditNotesWithInventorySpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        rowIndex -= NumericConstants.ONE;
                    }
                }

                // The remaining rows are saved as a new workbook in the Input folder under
                // AppDataFolder. The file name is the current time in ddMMyyyy_HHmmss form plus
                // .xlsx.
                string directory = System.IO.Path.Combine(AppDataFolder, "Input");
                string file = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";

                // After this second Combine, the variable holds the full file path rather than a
                // folder.
                directory = System.IO.Path.Combine(directory, file);

                creditNotesWithInventorySpreadSheet.Workbook.SaveAs(directory);

                // Reopening the saved file makes the grid show the trimmed workbook.
                creditNotesWithInventorySpreadSheet.Open(directory);
            }
            catch (Exception exc)
            {
                string message = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                throw;
            }
        }

        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                // In full-message mode the bar text is the action name alone. Otherwise it shows a
                // count: with ActionName 'Data Validation is in progress', value 3 and total 10,
                // it reads 'Data Validation is in progress: 3 out of 10 records are processed.'
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else
                {
                    if (progressBar.Value < TotalRecordsCount)
                    {
                        e.Text = string.Format("{0}: {1} out of {2} records are processed.",
                                                                        ActionName,
                                                                        progressBar.Value.ToString(),
                                                                        TotalRecordsCount);
                    }
                    else
                    {
                        // Once the bar value reaches the total, the same text ends with
                        // 'Refreshing..'.
                        e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..",
                                                                        ActionName,
                                                                        progressBar.Value.ToString(),
                                                                        TotalRecordsCount);
                    }
                }

                // The event is marked handled after its text has been set.
                e.Handled = true;
            }
            catch (Exception exc)
            {
                // Only the exception message is logged here, and nothing is rethrown.
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + exc.Message);
            }
        }

        /// <summary>
        /// Builds a map from customer name to GSTIN out of the sheet's own rows. Locating the three
        /// headers also updates the shared column index fields that other methods use.
        /// </summary>
        private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> customerNameToGstInMap = new Dictionary<string, string>();

                int totalRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (totalRows > NumericConstants.ZERO)
                {
                    int totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[NumericConstants.ONE].Columns.Count();

                    for (int columnIndex = NumericConstants.ZERO; columnIndex < totalColumns; columnIndex++)
                    {
                        if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            customerNameColumnIndex = columnIndex + NumericConstants.ONE;
                        }
                        else if ("Customer_GSTIN".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            customerGstInColumnIndex = columnIndex + NumericConstants.ONE;
                        }
                        else if ("Place_of_Supply".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            placeOfSupplyColumnIndex = columnIndex + NumericConstants.ONE;
                        }
                    }
                }

                // All three columns must be located, even though place of supply is not read
                // below. When the header scan was skipped because the grid has no rows, this guard
                // tests the values the fields already held, and an empty map is returned when no
                // rows are visited.
                if (NumericConstants.MINUS_ONE != customerGstInColumnIndex && NumericConstants.MINUS_ONE != customerNameColumnIndex && NumericConstants.MINUS_ONE != placeOfSupplyColumnIndex)
                {
                    int totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[NumericConstants.ONE].Columns.Count();
                    for (int rowIndex = actualDataStartRow; rowIndex < totalRows; rowIndex++)
                    {
                        // Stops at the first fully blank row, so data after a gap is not read into
                        // the map.
                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, NumericConstants.ONE, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }

                        string customerNameCellValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value;
                        string customerCustomerGstinCellValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value;

                        // Rows missing either value are skipped. A name that appears again
                        // overwrites the earlier GSTIN, so the last row wins. Keys use the
                        // dictionary's default comparison, which is case-sensitive.
                        if (!string.IsNullOrWhiteSpace(customerNameCellValue) && !string.IsNullOrWhiteSpace(customerCustomerGstinCellValue))
                        {
                            customerNameToGstInMap[customerNameCellValue] = customerCustomerGstinCellValue;
                        }
                    }
                }

                return customerNameToGstInMap;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while populating customer GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// This function will populate the Customer details(name, pos) from GSTIN
        /// </summary>
        private void PopulateCustomerDetailFromGSTIN()
        {
            try
            {
                int totalRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > NumericConstants.ZERO)
                {
                    int totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[NumericConstants.ONE].Columns.Count();

                    for (int columnIndex = NumericConstants.ZERO; columnIndex < totalColumns; columnIndex++)
                    {
                        if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            customerNameColumnIndex = columnIndex + NumericConstants.ONE;
                        }
                        else if ("Customer_GSTIN".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            customerGstInColumnIndex = columnIndex + NumericConstants.ONE;
                        }
                        else if ("Place_of_Supply".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            placeOfSupplyColumnIndex = columnIndex + NumericConstants.ONE;
                        }
                    }

                    if (NumericConstants.MINUS_ONE != customerNameColumnIndex && NumericConstants.MINUS_ONE != customerGstInColumnIndex && NumericConstants.MINUS_ONE != placeOfSupplyColumnIndex)
                    {
                        for (int rowIndex = actualDataStartRow; rowIndex < totalRows; rowIndex++)
                        {
                            string customerCustomerGstinCellValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value;
                            // A row changes only when its GSTIN is a key in GSTINToCustomerMap
                            // with a non-null ledger. Other rows keep their current name and place
                            // of supply.
                            if (GSTINToCustomerMap.ContainsKey(customerCustomerGstinCellValue) && null != GSTINToCustomerMap[customerCustomerGstinCellValue])
                            {
                                Ledger ledger = GSTINToCustomerMap[customerCustomerGstinCellValue];

                                // The name cell is overwritten with the ledger's name, or cleared
                                // when that name is blank. Either way, a name already typed in the
                                // row is replaced.
                                if (!string.IsNullOrWhiteSpace(ledger.Name))
                                {
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value = ledger.Name;
                                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                }
                                else
                                {
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value = string.Empty;
                                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                }


                                // Place of supply is set from the ledger's State in the same way,
                                // and cleared when State is blank.
                                if (!string.IsNullOrWhiteSpace(ledger.State))
                                {
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = ledger.State;
                                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = string.Empty;
                                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting customer name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string itemName = e.ClickedItem.Text;

                // The split button's caption becomes the clicked item's text before the action
                // runs.
                splitGenericActoions.Text = itemName;

                // Dispatch is by exact menu text. An item with any other text only changes the
                // caption.
                switch (itemName)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;

                    case "Refresh Ledgers":
                        // The required ledgers are cleared and then populated again. The success
                        // message appears only if both calls return without throwing.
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
            catch (Exception exc)
            {
                string message = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                // Exceptions from any action, including the save and reopen in
                // ReloadFailedEntries, are logged here and shown to the user, because those
                // methods rethrow.
                ShowErrorMessage(message, showDetailException: false);
            }
        }

        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                int totalRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > NumericConstants.ZERO)
                {
                    int totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[NumericConstants.ONE].Columns.Count();

                    for (int columnIndex = NumericConstants.ZERO; columnIndex < totalColumns; columnIndex++)
                    {
                        if ("Customer_GSTIN".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            customerGstInColumnIndex = columnIndex + NumericConstants.ONE;
                        }
                        else if ("Place_of_Supply".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            placeOfSupplyColumnIndex = columnIndex + NumericConstants.ONE;
                        }
                    }

                    if (NumericConstants.MINUS_ONE != customerGstInColumnIndex && NumericConstants.MINUS_ONE != placeOfSupplyColumnIndex)
                    {
                        for (int rowIndex = actualDataStartRow; rowIndex < totalRows; rowIndex++)
                        {
                            string customerGstInNumber = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value;
                            string placeOfSupplyState = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value;

                            // Fills place of supply only where it is blank and the GSTIN has at
                            // least two characters, so existing entries are never overwritten. The
                            // first two characters of the GSTIN are the lookup key into the map.
                            if (string.IsNullOrWhiteSpace(placeOfSupplyState) && !string.IsNullOrWhiteSpace(customerGstInNumber) && customerGstInNumber.Length >= 2)
                            {
                                string actualGstinCode = customerGstInNumber.Substring(NumericConstants.ZERO, NumericConstants.TWO);
                                // The map from GstInUtility.GetStateAndGstNumberMap is fetched
                                // again for each row that reaches this point.
                                Dictionary<string, string> stateAndGstinMap = new GstInUtility().GetStateAndGstNumberMap();
                                // A prefix that is not in the map leaves the place-of-supply cell
                                // blank.
                                if (stateAndGstinMap.ContainsKey(actualGstinCode))
                                {
                                    placeOfSupplyState = stateAndGstinMap[actualGstinCode];
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = placeOfSupplyState;
                                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// This function will poulate customr alias name map from customer names.
        /// </summary>
        private void PopulateCustomerAliasNameMap()
        {
            try
            {
                // Replaces CustomerAliasNameMap with the result of
                // LedgerBL.GetSalesPartyNameLedgersWithAliasName. SetCustomerNameFromAliasName
                // looks up cell text among its keys and writes back the matching values as names.
                CustomerAliasNameMap = new LedgerBL().GetSalesPartyNameLedgersWithAliasName();
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while populatig customer name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// This function will set the customer name from customer alias name using the alias map. The
        /// alias is configurable in tally for the customer.
        /// </summary>
        private void SetCustomerNameFromAliasName()
        {
            try
            {
                int totalRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > NumericConstants.ZERO)
                {
                    int totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[NumericConstants.ONE].Columns.Count();

                    // This header scan breaks at the first 'Customer_Name' header, so the
                    // left-most match is used, unlike the other scans in this class.
                    for (int columnIndex = NumericConstants.ZERO; columnIndex < totalColumns; columnIndex++)
                    {
                        if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[NumericConstants.ONE].Columns[columnIndex].DisplayText))
                        {
                            customerNameColumnIndex = columnIndex + NumericConstants.ONE;
                            break;
                        }
                    }

                    if (-NumericConstants.ONE != customerNameColumnIndex)
                    {
                        // The alias map is loaded when it is null or empty, so while the ledgers
                        // return an empty map, each run queries them again.
                        if (null == CustomerAliasNameMap || !CustomerAliasNameMap.Any())
                        {
                            PopulateCustomerAliasNameMap();
                        }

                        if (null != CustomerAliasNameMap && CustomerAliasNameMap.Any())
                        {
                            for (int rowIndex = actualDataStartRow; rowIndex < totalRows; rowIndex++)
                            {
                                string customerNameCellValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value;
                                // A cell whose text is not a key is left unchanged, and so is one
                                // whose key maps to a blank name.
                                if (CustomerAliasNameMap.ContainsKey(customerNameCellValue))
                                {
                                    string customerName = CustomerAliasNameMap[customerNameCellValue];
                                    if (!string.IsNullOrWhiteSpace(customerName))
                                    {
                                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value = customerName;
                                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }

                // The success message is shown even when the header was missing or no alias
                // matched, because nothing above returns early.
                ShowSuccessMessage("Customer Name is successfully set from Alias Name.");
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting customer name from alias name. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from showing the validation errors is logged and shown to the user
                // rather than rethrown.
                ShowValidationErrorMessage();
            }
            catch (Exception exc)
            {
                string message = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
        }

        /// <summary>
        /// Reset the row and column index to default values.
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                // Puts the row and column validation index fields back to 1, the first sheet row
                // and column. On failure the exception is logged and rethrown like in the other
                // helpers.
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        #endregion
    }
}
