/*
 * Keeps the debit-note spreadsheet's derived values, counts and toolbar actions in step with what
 * the user types or pastes. When the run-time checks checkbox is on, the paste and cell-edit
 * handlers run the per-cell supplier and calculation steps, then recount records, re-sum the total
 * column and reset the progress bar. The progress bar text comes from the ActionName,
 * TotalRecordsCount and IsFullMessage fields, which ShowProgressBar sets and
 * progressBar_ValueChanged reads. Several helpers find columns by scanning header text and store
 * the positions in shared index fields, so later methods reuse whatever position the last scan
 * set. The split-button handler runs toolbar actions: fill place of supply from GSTIN, replace
 * names through alias maps loaded on first use, refresh ledgers, or keep only failed rows and
 * reopen the sheet from a saved copy.
 */
using BusinessEntity;
using BusinessLayer;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Utility.Interface;
using Utility;

namespace JaldeTix.ECommerce
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Adds a cell comment to the supplier name of each non-blank data row whose name matches
        /// no purchase-party ledger, and removes the cell's comment once the name matches. Matching
        /// ignores case. A blank supplier name counts as matched whenever the ledger list has
        /// entries. If ledgersMap has no "PurchasePartyNameLedgers" entry, no row is touched.
        /// </summary>
        private void HighlightMissingSupplierNames()
        {
            try
            {
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    // This column count bounds both the header scan and the blank test of each
                    // data row.
                    int lastColumnIndex = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < lastColumnIndex; i++)
                    {
                        // Columns is indexed from zero here while Range columns start at one,
                        // hence i + 1. With no break, the last matching header wins. The field is
                        // not reset first, so when no header matches it keeps the value from an
                        // earlier scan.
                        if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierNameColumnIndex = i + 1;
                        }
                    }

                    if (supplierNameColumnIndex != -1)
                    {
                        // Rows run from actualDataStartRow up to, but not including, the grid's
                        // RowCount.
                        for (int j = actualDataStartRow; j < rowCount; j++)
                        {
                            // Fully blank rows are skipped, so spare grid rows never get the
                            // comment.
                            if (!debitNotesWithInventorySpreadSheet.ActiveSheet.Range[j, 1, j, lastColumnIndex].IsBlank)
                            {
                                var supplierName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[j, supplierNameColumnIndex].Value;
                                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                                {
                                    var purchasePartyNameLedgers = ledgersMap["PurchasePartyNameLedgers"];

                                    bool alreadyExists = false;
                                    foreach (var ledger in purchasePartyNameLedgers)
                                    {
                                        // Both sides are upper-cased, so "abc traders" matches a
                                        // ledger named "ABC Traders". Null ledgers and ledgers
                                        // with blank names never match a non-blank supplier.
                                        if (string.IsNullOrWhiteSpace(supplierName) || ( (ledger != null) && (!string.IsNullOrWhiteSpace(ledger.Name) && supplierName.ToUpper().Equals(ledger.Name.ToUpper()))) )
                                        {
                                            alreadyExists = true;
                                            break;
                                        }
                                    }

                                    if (!alreadyExists)
                                    {
                                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[j, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                        // Invalidating the cell makes the grid repaint it, so the
                                        // comment marker appears without a wider refresh.
                                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, supplierNameColumnIndex);
                                    }
                                    else
                                    {
                                        // Only a cell that already carries a comment is changed,
                                        // and whatever comment it has is removed.
                                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[j, supplierNameColumnIndex].Comment != null)
                                        {
                                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[j, supplierNameColumnIndex].Comment.Remove();
                                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, supplierNameColumnIndex);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with full detail and rethrown, so the calling handler
                // decides how to report it.
                _logger.Error($"Exception while highlighting missing supplier names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Recomputes the row's amount as qty × rate × (100 − discount) / 100 after one of qty,
        /// rate or discount changes. The edited value is read back from the cell itself, and the
        /// other two come from their cells' display text. Example: qty 4, rate 250, discount 10
        /// gives 4 × 250 × 90 / 100 = 900. Nothing happens unless all four column indexes have been
        /// found.
        /// </summary>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, InventoryPriceColumnName inventoryPriceColumnName, string newValue)
        {
            try
            {
                if (inventoryRateColumnIndex != -1 && inventoryQtyColumnIndex != -1 && discountColumnIndex != -1 && inventoryAmountColumnIndex != -1)
                {
                    var inventoryQty = string.Empty;
                    var inventoryRate = string.Empty;
                    var discountPercent = string.Empty;

                    var updatedCellValue = 0.00m;

                    // Qty goes through GetDecimalCellValue, while rate and discount go through
                    // RoundingCellValue. Either result overwrites newValue, so the string passed
                    // in by the caller is not used.
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        updatedCellValue = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        updatedCellValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    }

                    newValue = updatedCellValue.ToString();

                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryRate))
                    {
                        inventoryRate = newValue;
                        inventoryQty = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        discountPercent = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        inventoryQty = newValue;
                        inventoryRate = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discountPercent = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.Discount))
                    {
                        inventoryQty = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        inventoryRate = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discountPercent = newValue;
                    }

                    // Blank inputs become "0.00". A missing qty or rate therefore yields an amount
                    // of 0 rather than skipping the row, and a blank discount means no discount.
                    if (string.IsNullOrWhiteSpace(inventoryRate))
                    {
                        inventoryRate = "0.00";
                    }

                    if (string.IsNullOrWhiteSpace(inventoryQty))
                    {
                        inventoryQty = "0.00";
                    }

                    if (string.IsNullOrWhiteSpace(discountPercent))
                    {
                        discountPercent = "0.00";
                    }

                    // If any of the three texts fails to parse, for example "abc" as the rate, the
                    // amount cell keeps its old value.
                    if (decimal.TryParse(inventoryQty, out decimal inventoryQtyDecimalValue) && decimal.TryParse(inventoryRate, out decimal inventoryRateDecimalValue) && decimal.TryParse(discountPercent, out decimal discountPercentDecimalValue))
                    {
                        // A discount of 100 gives 0. A larger discount gives a negative amount:
                        // qty 2, rate 50, discount 120 gives 2 × 50 × (−20 / 100) = −20.
                        var inventoryAmountValue = inventoryQtyDecimalValue * inventoryRateDecimalValue * ((100 - discountPercentDecimalValue) / 100);
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = inventoryAmountValue.ToString();
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);

                        // The unrounded amount is written first, and RoundingCellValue is then
                        // applied to the amount cell. Its return value is not needed here.
                        RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating inventory amount based on qty and rate. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Adds up every numeric value in the total column from actualDataStartRow through RowCount
        /// and shows the sum as local currency. Blank or non-numeric cells are skipped: "100", "",
        /// "n/a" and "50.5" give 150.5. When the grid has no rows, the label keeps its previous
        /// text.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    var total = 0.00m;
                    // The bound rowCount + 1 makes the row numbered RowCount part of the sum.
                    for (int i = actualDataStartRow; i < (rowCount + 1); i++)
                    {
                        if (decimal.TryParse(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value, out decimal potentialTotal))
                        {
                            total += potentialTotal;
                        }
                    }

                    // The decimal sum is formatted by stringUtility before it goes into the label.
                    var displayTotalCurrency = stringUtility.GetLocalCurrencyData(total);
                    lblTotalAmount.Text = $"Total Amount: {displayTotalCurrency}";
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting the final total. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Counts records as the span from actualDataStartRow to the last non-blank row, so blank
        /// rows between filled ones are counted. Example: data starts at row 3 and rows 3, 4 and 7
        /// are filled, giving 7 − 3 + 1 = 5.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // Here the width comes from the whole used range, not from its header row as in
                // the other scans.
                var columnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Starting one row above the data means a sheet with no filled data row shows 0
                // records.
                var totalRecords = actualDataStartRow - 1;

                for (int i = actualDataStartRow; i < (rowCount + 1); i++)
                {
                    if (!debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                    {
                        totalRecords = i;
                    }
                }

                lblTotalRecord.Text = $"Total Records: {totalRecords - actualDataStartRow + 1}";
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Stores the action name, the record total and the message mode for
        /// progressBar_ValueChanged to read, then sets the bar's maximum to the total and its value
        /// back to 0. Call it before IncrementProgressBarValue, so the increments count against the
        /// new maximum. An exception here is only logged and does not stop the caller's work.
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

        /// <summary>
        /// Runs the per-cell pipeline over every cell of a pasted block when run-time checks are
        /// on. A paste whose top row lies above actualDataStartRow is ignored completely, even if
        /// it reaches into data rows. The progress bar advances once per row, not once per cell.
        /// </summary>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                // The flag is set only after the checks-off return. The finally block clears it on
                // every exit, including the header-row return and exceptions.
                copyPasteEventTriggered = true;

                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                // Only targets whose IsCells flag is set are processed. Any other paste passes
                // through with no recalculation.
                if (e.TargetRange.IsCells)
                {
                    var startRow = e.TargetRange.Top;
                    var endRow = e.TargetRange.Bottom;
                    var startColumn = e.TargetRange.Left;
                    var endColumn = e.TargetRange.Right;

                    // Pasting into rows 5 to 9 sets the progress total to 9 − 5 + 1 = 5.
                    ShowProgressBar("Data Validation is in progress", endRow - startRow + 1, false);
                    // PopulateInventoryIndex runs once before the cell loop, not once per cell.
                    PopulateInventoryIndex();
                    for (; startRow <= endRow; startRow++)
                    {
                        IncrementProgressBarValue(1);
                        for (int i = startColumn; i <= endColumn; i++)
                        {
                            // DisplayText is the formatted text shown in the cell, not the raw
                            // value.
                            var currentCellValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[startRow, i].DisplayText;

                            // For each cell, the supplier-derived fields are filled before
                            // HandleRunTimeCalculations runs on that cell.
                            PopulateGstInAndPlaceOfSupplyFromSupplierName(startRow, i, currentCellValue);

                            HandleRunTimeCalculations(startRow, i, currentCellValue);
                        }
                    }

                    // The record count and total are recomputed once after the whole block, and
                    // only then is the bar reset.
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown to the user instead of being rethrown out of the
                // event handler.
                var errorMessage = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Runs the same per-cell pipeline as a paste, but for the single cell whose edit just
        /// ended. An edit in a status or status-comments column gets the "Refreshing Status Column"
        /// text instead. Both messages use a total of 1 and full-message mode, so the bar shows
        /// only the action text.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }

                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"Refreshing Status Column for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar($"Data Validation is in progress for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }
                // The bar is advanced before the work starts, so it stands full while the row is
                // processed.
                IncrementProgressBarValue(1);
                PopulateInventoryIndex();
                var currentCellValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;

                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, currentCellValue);

                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, currentCellValue);

                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Returns true if any data row's status text is exactly "Failed". The test is
        /// case-sensitive, so "failed" does not count. The number of rows scanned is
        /// ResultDataTable.Rows.Count, counted from actualDataStartRow, not the grid's row count.
        /// The loop has no early exit.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyFailedRecords = false;
                for (int i = actualDataStartRow; i < (actualDataStartRow + ResultDataTable.Rows.Count); i++)
                {
                    var status = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
                    {
                        hasAnyFailedRecords = true;
                    }
                }

                return hasAnyFailedRecords;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Leaves only failed rows: every row whose status is non-blank and not "Failed" is
        /// deleted. Rows marked "Failed" and rows with a blank status stay. The sheet is then saved
        /// under AppDataFolder/Input with a time-based name and reopened from that file. With no
        /// failed record, a message is shown and the sheet is left as it is.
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

                for (int i = actualDataStartRow; i < (actualDataStartRow + ResultDataTable.Rows.Count); i++)
                {
                    var status = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.DeleteRow(i);
                        // DeleteRow shifts the following rows up, so i-- makes the loop re-read
                        // the same index, which now holds the next row. Without it, the row after
                        // each deleted one would be skipped.
                        i--;
                    }
                }

                var inputFolder = Path.Combine(AppDataFolder, "Input");
                // The file name is built from the current local time: day, month and year, an
                // underscore, then hours, minutes and seconds.
                var fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                // From here the variable holds the full file path, not the folder.
                inputFolder = Path.Combine(inputFolder, fileName);

                // The workbook is saved first because Open then loads the grid from that file on
                // disk.
                debitNotesWithInventorySpreadSheet.Workbook.SaveAs(inputFolder);
                debitNotesWithInventorySpreadSheet.Open(inputFolder);
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// doRunTimeChecks gates both the paste and the cell-edit handlers. While it is off, both
        /// return at once without recalculating anything.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Works on the template workbook at CsvTemplateFilePath, not on the on-screen sheet. It
        /// finds the Purchase_Ledger_Name header, writes the sorted PurchaseLedger names into a
        /// hidden "PurchaseLedger" worksheet, and points that column's data validation at the list.
        /// The template is then saved back to the same path.
        /// </summary>
        private void SetPurchaseLedgerNameDropdownValues()
        {
            try
            {
                // The using block disposes the engine and its workbook after the save.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];

                    IWorksheet templateEntriesWorksheet = workbook.Worksheets[0];

                    // The validation range runs from actualDataStartRow to the on-screen grid's
                    // RowCount, so the template dropdown covers as many rows as the grid currently
                    // has.
                    var startRow = actualDataStartRow;

                    var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    int purchaseLedgerColumnIndex = -1;
                    if (rowCount > 0)
                    {
                        int lastColumnIndex = templateEntriesWorksheet.UsedRange.Columns.Count();
                        for(int i = 1; i < lastColumnIndex; i++)
                        {
                            // The header is looked for in row actualDataStartRow − 1 of the
                            // template. The comparison ignores case, and the first match ends the
                            // scan.
                            if("Purchase_Ledger_Name".ToUpper().Equals(templateEntriesWorksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                purchaseLedgerColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (purchaseLedgerColumnIndex != -1)
                    {
                        IDataValidation dataValidation = templateEntriesWorksheet.Range[startRow, purchaseLedgerColumnIndex, rowCount, purchaseLedgerColumnIndex].DataValidation;
                        // Indexing ledgersMap directly throws KeyNotFoundException when
                        // "PurchaseLedger" is absent; the catch logs it and rethrows. The names
                        // are sorted with the default string comparer.
                        var gstLedgers = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                        gstLedgers.Sort();
                        // The list sheet is created only when missing. Later runs reuse it.
                        if (workbook.Worksheets.Where(w => "PurchaseLedger".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PurchaseLedger");
                        }

                        IWorksheet purchaseLedgerWorksheet = workbook.Worksheets["PurchaseLedger"];
                        // The sheet is cleared before writing, so a shorter list leaves no old
                        // names below it.
                        purchaseLedgerWorksheet.Clear();
                        purchaseLedgerWorksheet.Visibility = WorksheetVisibility.Hidden;

                        // With no ledger names, the hidden sheet still exists but the validation
                        // is not configured.
                        if (gstLedgers.Count > 0)
                        {
                            var tableRange = purchaseLedgerWorksheet.Range;
                            int rowCounter = 0;
                            foreach (var gstLedger in gstLedgers)
                            {
                                // Pre-increment places the names in rows 1 to n of column 1. Three
                                // ledgers fill cells A1:A3.
                                tableRange[++rowCounter, 1].Value = gstLedger;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            // After the clear and the writes, the used range is exactly those n
                            // cells.
                            dataValidation.DataRange = purchaseLedgerWorksheet.UsedRange;
                            // With the error box off, the cell still accepts values not in the
                            // list. The list only offers choices, and a prompt is shown.
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting supplier name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sets the progress bar text from the fields ShowProgressBar filled. Full-message mode
        /// shows only the action name. Otherwise, with the action "Data Validation is in progress",
        /// a total of 5 and a value of 2, the text reads "...: 2 out of 5 records are processed.";
        /// once the value reaches the total, "Refreshing.." is added.
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else
                {
                    if(progressBar.Value < TotalRecordsCount)
                    {
                        e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed.";
                    }
                    else
                    {
                        e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                    }
                }

                e.Handled = true;
            }
            catch (Exception ex)
            {
                // Only the message is logged, and nothing is rethrown.
                _logger.Error($"Exception while handling progress bar value changed event. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Builds a map from supplier name to GSTIN out of the data rows. As a side effect, it
        /// updates both shared column index fields from the header row. The scan stops at the first
        /// fully blank row, so rows after a gap are not read. Rows missing either value are
        /// skipped, and a repeated name takes the GSTIN of its later row. Keys use the default
        /// comparer, so names that differ only in case are separate entries.
        /// </summary>
        private Dictionary<string, string> PopulateSupplierGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> supplierGstInMap = new Dictionary<string, string>();
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    int lastColumnIndex = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < lastColumnIndex; i++)
                    {
                        if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierNameColumnIndex = i + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierGstInColumnIndex = i + 1;
                        }
                    }
                }

                // This check also runs when the grid has no rows. The loop then does nothing and
                // an empty map is returned.
                if (supplierGstInColumnIndex != -1 && supplierNameColumnIndex != -1)
                {
                    var columnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = actualDataStartRow; i < rowCount; i++)
                    {
                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                        {
                            break;
                        }

                        var supplierName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Value;

                        var supplieGstRegNo = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierGstInColumnIndex].Value;

                        if (!string.IsNullOrWhiteSpace(supplierName) && !string.IsNullOrWhiteSpace(supplieGstRegNo))
                        {
                            supplierGstInMap[supplierName] = supplieGstRegNo;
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
        /// The clicked item's text becomes the button caption and selects the action by exact
        /// match; any other text does nothing. Exceptions that the actions log and rethrow are
        /// caught here and shown to the user.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var selectedAction = e.ClickedItem.Text;

                splitGenericActoions.Text = selectedAction;
                switch (selectedAction)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    case "Refresh Ledgers":
                        // Ledgers are cleared first and then loaded again. The success message
                        // appears only if both calls return without an exception.
                        ClearRequiredLedgers();
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Place Of Supply From GSTIN":
                        PopulatePlaceOfSupplyFromGSTIN();
                        break;
                    case "Set Supplier Detail From GSTIN":
                        PopulateSupplierDetailFromGSTIN();
                        break;
                    case "Set Supplier Name From Alias Name":
                        SetSupplierNameFromAliasName();
                        break;
                    case "Set Inventory Name From Alias Name":
                        SetInventoryNameFromAliasName();
                        break;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Fills blank Place_of_Supply cells from the first two characters of Supplier_GSTIN,
        /// looked up in the GstInUtility state map. A non-blank place of supply is never
        /// overwritten. A GSTIN shorter than two characters, or a code missing from the map, leaves
        /// the cell blank.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    var lastColumnIndex = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < lastColumnIndex; i++)
                    {
                        if ("Supplier_GSTIN".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }

                    if (supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int i = actualDataStartRow; i < rowCount; i++)
                        {
                            var supplierGstIn = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierGstInColumnIndex].Value;

                            // Despite its name, this variable holds the place-of-supply cell's
                            // value.
                            var ledgerName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, placeOfSupplyColumnIndex].Value;

                            if (string.IsNullOrWhiteSpace(ledgerName) && !string.IsNullOrWhiteSpace(supplierGstIn) && supplierGstIn.Length >= 2)
                            {
                                var stateGstCode = supplierGstIn.Substring(0, 2);

                                // A fresh map is obtained for each row that needs a lookup.
                                var stateAndGstInMap = new GstInUtility().GetStateAndGstNumberMap();

                                if (stateAndGstInMap.ContainsKey(stateGstCode))
                                {
                                    ledgerName = stateAndGstInMap[stateGstCode];
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, placeOfSupplyColumnIndex].Value = ledgerName;
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, placeOfSupplyColumnIndex);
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
        /// Replaces each Inventory_Name cell whose exact text is a key in InventoryAliasNameMap
        /// with the mapped value, provided that value is non-blank. The map is loaded when it is
        /// null or empty; if it is still empty after loading, nothing changes. The first matching
        /// header is used.
        /// </summary>
        private void SetInventoryNameFromAliasName()
        {
            try
            {
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var columnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Inventory_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            inventoryNameColumnIndex = i + 1;
                            break;
                        }
                    }
                    if (inventoryNameColumnIndex != -1)
                    {
                        if(InventoryAliasNameMap == null || (InventoryAliasNameMap != null && !InventoryAliasNameMap.Any()))
                        {
                            PopulateInventoryNameAliasNameMap();
                        }

                        if(InventoryAliasNameMap != null && InventoryAliasNameMap.Any())
                        {
                            for (int i = actualDataStartRow; i < rowCount; i++)
                            {
                                var inventoryName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].Value;
                                // The lookup uses the cell's current text and the map's own
                                // comparer. Cells not found in the map are left as they are.
                                if (InventoryAliasNameMap.ContainsKey(inventoryName))
                                {
                                    string inventoryAliasName = InventoryAliasNameMap[inventoryName];
                                    if (!string.IsNullOrWhiteSpace(inventoryAliasName))
                                    {
                                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].Value = inventoryAliasName;
                                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, inventoryNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }

                // The message is shown on every path that ends without an exception, including
                // when the header is missing or the map is empty.
                ShowSuccessMessage("Inventory Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting inventory name from alias name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces InventoryAliasNameMap wholesale with the result from InventoryBL.
        /// SetInventoryNameFromAliasName calls it only when the map is null or empty.
        /// </summary>
        private void PopulateInventoryNameAliasNameMap()
        {
            try
            {
                InventoryAliasNameMap = new InventoryBL().GetInventoryNameWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populatig inventory name from alias. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces SupplierAliasNameMap wholesale with the result from LedgerBL.
        /// SetSupplierNameFromAliasName calls it only when the map is null or empty.
        /// </summary>
        private void PopulateSupplierAliasNameMap()
        {
            try
            {
                SupplierAliasNameMap = new LedgerBL().GetPurchasePartyNameLedgersWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populatig supplier name from alias. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Works like the inventory version but on the Supplier_Name column, and it updates the
        /// shared supplierNameColumnIndex. It does not itself re-run the ledger check, so the
        /// missing-ledger comments stay until HighlightMissingSupplierNames runs again.
        /// </summary>
        private void SetSupplierNameFromAliasName()
        {
            try
            {
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var columnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierNameColumnIndex = i + 1;
                            break;
                        }
                    }
                    if (supplierNameColumnIndex != -1)
                    {
                        if(SupplierAliasNameMap == null || (SupplierAliasNameMap != null && !SupplierAliasNameMap.Any()))
                        {
                            PopulateSupplierAliasNameMap();
                        }

                        if(SupplierAliasNameMap != null && SupplierAliasNameMap.Any())
                        {
                            for (int i = actualDataStartRow; i < rowCount; i++)
                            {
                                var supplierName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Value;
                                // A cell whose text is not a key keeps its value, and a blank
                                // mapped value is never written.
                                if (SupplierAliasNameMap.ContainsKey(supplierName))
                                {
                                    string supplierAliasName = SupplierAliasNameMap[supplierName];
                                    if (!string.IsNullOrWhiteSpace(supplierAliasName))
                                    {
                                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Value = supplierAliasName;
                                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, supplierNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }

                // As with the inventory action, this message follows every run that ends without
                // an exception, even when nothing was replaced.
                ShowSuccessMessage("Supplier Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting supplier name from alias name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
