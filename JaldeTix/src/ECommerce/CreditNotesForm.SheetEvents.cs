/*
 * Drives the credit-notes spreadsheet on this form: it loads imported entities into the sheet,
 * wires the grid events, and runs per-row checks as the user types, edits or pastes.
 * LoadCreditNotesEntities merges the ledger column maps, fills the sheet directly or through a CSV
 * export when the grid is too short, then drops ledger columns that hold no data. SetCellEvents
 * attaches the handlers. The edit, value-change and paste handlers share one sequence:
 * SetColumnIndexes refreshes the column-number fields, then the helpers fill GSTIN and place of
 * supply, comment unknown customer names, and recompute round-off and total, before the
 * record-count and amount labels are refreshed. doRunTimeChecks gates that checking, and the
 * copyPasteEventTriggered and cellValueChangedEventTriggered flags stop nested value-change events
 * from running it again.
 */
using BusinessEntity;
using log4net;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO.Implementation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using static Syncfusion.XlsIO.Implementation.RangeImpl;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesForm : Form
    {

        /// <summary>
        /// Fills the sheet from CreditNotesEntities and does nothing when the list is null or
        /// empty. Any failure is logged and rethrown to the caller.
        /// </summary>
        private void LoadCreditNotesEntities()
        {
            try
            {
                if (CreditNotesEntities != null && CreditNotesEntities.Any())
                {
                    _logger.Info("Start importing the sales data.");
                    // The columns the sheet already has override the positions returned by the
                    // add-missing call. For each shared name, the sheet's column number is kept.
                    Dictionary<string, int> salesColumns = AddMissingSalesLedgerColumns();
                    Dictionary<string, int> columnsInSheet = GetSalesColumnsInSheet();
                    foreach (string columnName in columnsInSheet.Keys)
                    {
                        salesColumns[columnName] = columnsInSheet[columnName];
                    }

                    Dictionary<string, int> taxColumns = AddMissingTaxLedgerColumns();
                    Dictionary<string, int> taxColumnsInSheet = GetTaxColumnsInSheet();
                    foreach (string taxColumnName in taxColumnsInSheet.Keys)
                    {
                        taxColumns[taxColumnName] = taxColumnsInSheet[taxColumnName];
                    }

                    // With more entities than grid rows, the rows are written into an enlarged
                    // grid and saved as a CSV. The data rows are then cleared again. For example,
                    // 500 entities on a 200-row grid raise RowCount to 510, and later rows
                    // actualDataStartRow through actualDataStartRow + 500 are cleared.
                    if (CreditNotesEntities.Count > creditNotesSpreadSheet.ActiveGrid.RowCount)
                    {
                        // Create flat file and open it to update.
                        creditNotesSpreadSheet.ActiveGrid.RowCount = CreditNotesEntities.Count + 10;

                        PopulateCreditNotesFromImportedData(taxColumns, salesColumns);

                        // importFolder is reused, so after the next combine it holds the full file
                        // path (AppDataFolder\Import\CreditNotes_<timestamp>.csv) rather than a
                        // folder.
                        string importFolder = Path.Combine(AppDataFolder, "Import");
                        string fileName = $"CreditNotes_{DateTime.Now.ToString("ddMMyyyy_HHmmss")}.csv";
                        importFolder = Path.Combine(importFolder, fileName);
                        creditNotesSpreadSheet.SaveAs(importFolder);

                        if (MessageBox.Show($"Sales Import Sheet is successfully created at {importFolder}.. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // Process.Start on a .csv path opens it with whatever program the
                            // system associates with that extension.
                            Process.Start(importFolder);
                        }

                        int totalColumns = creditNotesSpreadSheet.Workbook.Worksheets[0].UsedRange.Columns.Count();
                        // Clears the rows just exported across every used column, so the grid no
                        // longer shows the data that went to the file.
                        creditNotesSpreadSheet.Workbook.Worksheets[0].Range[actualDataStartRow, 1, actualDataStartRow + CreditNotesEntities.Count, totalColumns].Clear();
                    }
                    else
                    {
                        PopulateCreditNotesFromImportedData(taxColumns, salesColumns);
                    }

                    // Runs in both branches, after population, so only ledger columns that stayed
                    // blank for these entities are removed.
                    DeleteUnusedSalesLedgers();
                    DeleteUnusedTaxLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Excetpion while loading sales entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Removes every column whose row-1 group label is "Sales" (case-insensitive) and whose
        /// data rows are all blank. The check runs only when the grid has rows.
        /// </summary>
        private void DeleteUnusedSalesLedgers()
        {
            try
            {
                if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                    for (int colIndex = 1; colIndex <= totalColumns; colIndex++)
                    {
                        if ("Sales".ToUpper().Equals(creditNotesSpreadSheet.ActiveSheet.Range[1, colIndex].Value.ToUpper()))    // First Row
                        {
                            int totalRows = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            // Checks only from actualDataStartRow down to the last used row, so
                            // the header rows of the column do not count as data.
                            if (creditNotesSpreadSheet.ActiveSheet.Range[actualDataStartRow, colIndex, totalRows, colIndex].IsBlank)
                            {
                                creditNotesSpreadSheet.ActiveSheet.DeleteColumn(colIndex);
                                // Deleting a column shifts the next one left into colIndex.
                                // Stepping back makes the loop check that shifted column as well.
                                colIndex--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting unused sales ledger. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Works like DeleteUnusedSalesLedgers for "Duties and Taxes" columns. A column whose row-2
        /// name is "Cess" is always kept, even when its data rows are blank.
        /// </summary>
        private void DeleteUnusedTaxLedgers()
        {
            try
            {
                if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                    for (int colIndex = 1; colIndex <= totalColumns; colIndex++)
                    {
                        if ("Duties and Taxes".ToUpper().Equals(creditNotesSpreadSheet.ActiveSheet.Range[1, colIndex].Value.ToUpper()) && !"Cess".ToUpper().Equals(creditNotesSpreadSheet.ActiveSheet.Range[2, colIndex].Value.ToUpper()))    // First Row
                        {
                            int totalRows = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            if (creditNotesSpreadSheet.ActiveSheet.Range[actualDataStartRow, colIndex, totalRows, colIndex].IsBlank)
                            {
                                creditNotesSpreadSheet.ActiveSheet.DeleteColumn(colIndex);
                                colIndex--;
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
        /// Cancels editing in any column whose row-2 name is exactly "Status" or "StatusComments",
        /// so those columns cannot be typed into. Errors are shown to the user rather than rethrown
        /// out of the grid event.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(creditNotesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(creditNotesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                String message = $"Exception while cell begin edit. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
        }

        /// <summary>
        /// Gives a newly inserted column the row-1 group label of the nearest labelled column on
        /// its left. Inserted columns then fall under a group such as "Sales", and the
        /// unused-ledger cleanup treats them as part of it.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // Scanning starts at the inserted column itself and moves left. It stops at the
                // first non-blank row-1 cell, and it copies nothing if every column to the left is
                // blank.
                for (int colIndex = e.InsertAt; colIndex > 0; colIndex--)
                {
                    if (!string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[1, colIndex].Value))
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = creditNotesSpreadSheet.ActiveSheet.Range[1, colIndex].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                String message = $"Exception while handling inserted columns event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
        }

        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int thresholdScrollValue = Convert.ToInt32("500");
                int remainingRowsThreshold = Convert.ToInt32("20");

                int rowIndex;
                double scrollOffset;
                creditNotesSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out rowIndex, out scrollOffset);
                if (creditNotesSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(rowIndex) >= (creditNotesSpreadSheet.ActiveGrid.RowCount - remainingRowsThreshold))
                {
                    // Rows are inserted both in the worksheet and in the grid model, so the two
                    // keep the same row count and positions.
                    creditNotesSpreadSheet.ActiveSheet.InsertRow(creditNotesSpreadSheet.ActiveGrid.RowCount, thresholdScrollValue);
                    creditNotesSpreadSheet.ActiveGrid.Model.InsertRows(creditNotesSpreadSheet.ActiveGrid.RowCount, thresholdScrollValue);
                    // The appended rows get the same data types and number formats as the rest of
                    // the sheet, and the repaint then shows them.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    creditNotesSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                String message = $"Exception while handling vsscroll bar value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
        }


        /// <summary>
        /// Keyboard row editing. One pair of combinations, including Ctrl+Shift+Add, inserts a row
        /// at the current cell, and another pair, including Ctrl+Shift+Subtract, deletes the
        /// current row. Alt+D copies the value from the cell above.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    creditNotesSpreadSheet.ActiveSheet.InsertRow(creditNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    // The worksheet and grid model are changed together so that the row indexes
                    // stay aligned between them.
                    creditNotesSpreadSheet.ActiveGrid.Model.InsertRows(creditNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    creditNotesSpreadSheet.ActiveSheet.DeleteRow(creditNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    creditNotesSpreadSheet.ActiveGrid.Model.RemoveRows(creditNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int rowIndex = creditNotesSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int columnIndex = creditNotesSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;

                    // Row 1 has nothing above it, so Alt+D is ignored there.
                    if (rowIndex > 1)
                    {
                        string value = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                String message = $"Exception while handling preview key down event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
        }

        /// <summary>
        /// Subscribes the seven grid, sheet, paste, scroll and column-insert handlers. Each call
        /// adds another subscription, so calling it a second time would make every handler run
        /// twice per event.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                creditNotesSpreadSheet.ActiveGrid.CurrentCellBeginEdit += new CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                creditNotesSpreadSheet.ActiveGrid.CurrentCellEndEdit += new CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                creditNotesSpreadSheet.ActiveSheet.CellValueChanged += new CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                creditNotesSpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                creditNotesSpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                creditNotesSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += new EventHandler(VScrollBar_ValueChanged);
                creditNotesSpreadSheet.ActiveGrid.Model.ColumnsInserted += new GridRangeInsertedEventHandler(Model_ColumnsInserted);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting read only columns in sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Validates a pasted block once for the whole range instead of once per changed cell, then
        /// refreshes the totals a single time.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // Raised before any work so that ActiveSheet_CellValueChanged returns at once for
                // cells this paste changes. The finally block lowers it again on every path,
                // including the early returns.
                copyPasteEventTriggered = true;
                // A paste that starts in the header rows is skipped entirely, even when part of it
                // reaches the data rows.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                if (doRunTimeChecks)
                {
                    if (e.TargetRange.IsCells)
                    {
                        int topPastedRow = e.TargetRange.Top;
                        int bottomPastedRow = e.TargetRange.Bottom;
                        int leftPastedColumn = e.TargetRange.Left;
                        int rightPastedColumn = e.TargetRange.Right;

                        // The progress bar's maximum is the number of pasted rows. For example,
                        // rows 10 to 14 give 5.
                        ShowProgressBar($"Data Validation is in progress", bottomPastedRow - topPastedRow + 1);
                        SetColumnIndexes();
                        while (topPastedRow <= bottomPastedRow)
                        {
                            for (int colIndex = leftPastedColumn; colIndex <= rightPastedColumn; colIndex++)
                            {
                                string dataInRange = creditNotesSpreadSheet.ActiveSheet.Range[topPastedRow, colIndex].DisplayText;
                                // Each cell is passed with its DisplayText. Every helper first
                                // checks whether the column is relevant to it, so calling all
                                // three for each cell is harmless.
                                PopulateGstInAndPlaceOfSupplyFromCustomerName(topPastedRow, colIndex, dataInRange);
                                HighlightMissingCustomerName(topPastedRow, colIndex, dataInRange);
                                PopulateRunningSummary(topPastedRow, colIndex, dataInRange);
                            }
                            topPastedRow++;
                        }

                        SetTotalRecords();
                        SetFinalTotal();
                        ResetProgressBar();
                    }
                }
            }
            catch (Exception ex)
            {
                String message = $"Exception while handling paste event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Runs the row checks after a single cell value changes. It returns early when checks are
        /// off, during a paste, while already inside a change, on a header row, or when the value
        /// did not actually change.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (doRunTimeChecks)
                {
                    if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                    {
                        return;
                    }

                    if (e.Range.Row < actualDataStartRow)
                    {
                        return;
                    }

                    // object.Equals treats two nulls as equal and compares boxed values by value,
                    // so a re-entered identical value does nothing.
                    if (object.Equals(e.OldValue, e.NewValue))
                    {
                        return;
                    }

                    // Set before any writes so that nested change events return at once. It is
                    // reset at the end of the successful path, or in the catch below.
                    cellValueChangedEventTriggered = true;
                    // The status columns only change the progress message. The checks below run
                    // the same way for every column.
                    if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                    {
                        ShowProgressBar($"Refreshing Status Column for row # {e.Range.Row}", 1, isFullMessage: true);
                    }
                    else
                    {
                        ShowProgressBar($"Data Validation is in progress for row # {e.Range.Row}.", 1, isFullMessage: true);
                    }

                    IncrementProgressBarValue(1);

                    // The column numbers are refreshed before the helpers read them, because
                    // columns may have been inserted or deleted since the last event.
                    SetColumnIndexes();
                    // A cleared cell arrives as null and is passed to the helpers as an empty
                    // string.
                    String newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                    HighlightMissingCustomerName(e.Range.Row, e.Range.Column, newValue);
                    PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValue);
                    PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                    cellValueChangedEventTriggered = false;
                }
            }
            catch (Exception ex)
            {
                // The flag is lowered here too, because an exception would otherwise leave it set
                // and block every later change event.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                String message = $"Exception while handling active sheet value change event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
        }

        /// <summary>
        /// Reads the column names from entry 1 of the zero-based Rows array and stores one-based
        /// column numbers for the other helpers. A name that is not found leaves its field
        /// unchanged.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Columns is zero-based too, so each match stores colIndex + 1 to fit Range[row,
                // col].
                for (int colIndex = 0; colIndex < totalColumns; colIndex++)
                {
                    if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerNameColumnIndex = colIndex + 1;
                    }
                    else if ("Customer_GSTIN".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        customerGstInColumnIndex = colIndex + 1;
                    }
                    else if ("Status".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        statusColumnIndex = colIndex + 1;
                    }
                    else if ("StatusComments".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        statusCommentsColumnIndex = colIndex + 1;
                    }
                    else if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        narrationColumnIndex = colIndex + 1;
                    }
                    else if ("Invoice_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = colIndex + 1;
                    }
                    else if ("DN_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        cnDateColumnIndex = colIndex + 1;
                    }
                    else if ("Invoice_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = colIndex + 1;
                    }
                    else if ("DN_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        creditNoteNumberColumnIndex = colIndex + 1;
                    }
                    else if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        // The round-off column is taken to be the one just left of Total. For
                        // example, Total at zero-based 12 gives totalColumnIndex 13 and
                        // roundOffColumnIndex 12.
                        roundOffColumnIndex = colIndex;
                        totalColumnIndex = colIndex + 1;
                    }
                    else if ("Voucher_Type".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        creditNoteChildVoucherTypeColumnIndex = colIndex + 1;
                    }
                    else if ("Nature_of_Return".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        natureOfReturnColumnIndex = colIndex + 1;
                    }
                    else if ("Place_of_Supply".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colIndex + 1;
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
        /// Runs the same row checks as ActiveSheet_CellValueChanged when an edit is committed,
        /// reading the value from the sheet. Unlike that handler, it does not look at the re-entry
        /// flags.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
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
                    ShowProgressBar($"Refreshing Status Column for row # {e.RowcolumnIndex.RowIndex}", 1, isFullMessage: true);
                }
                else
                {
                    ShowProgressBar($"Data Validation is in progress for row # {e.RowcolumnIndex.RowIndex}.", 1, isFullMessage: true);
                }

                IncrementProgressBarValue(1);

                SetColumnIndexes();
                // Reads Value rather than DisplayText, so the helpers get the raw stored text and
                // not the formatted display.
                String existingValue = creditNotesSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                HighlightMissingCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, existingValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, existingValue);
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, existingValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                String message = $"Exception while handling cell end edit event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
        }

        /// <summary>
        /// Counts records as the rows from actualDataStartRow to the last non-blank row, including
        /// blank rows in between. For example, with data starting at row 3 and rows 3, 4 and 7
        /// filled, the count is 5. With no data, lastRow stays at actualDataStartRow − 1 and the
        /// count is 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int totalRows = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int lastRow = actualDataStartRow - 1;
                for (int rowNumber = actualDataStartRow; rowNumber < totalRows + 1; rowNumber++)
                {
                    if (!creditNotesSpreadSheet.ActiveSheet.Range[rowNumber, 1, rowNumber, totalColumns].IsBlank)
                    {
                        lastRow = rowNumber;
                    }
                }

                lblTotalRecord.Text = $"Total Records: {lastRow - actualDataStartRow + 1}";
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Sums the Total column over the data rows. Cells that do not parse as decimal, such as
        /// blanks or text, are skipped. The label is left unchanged when the used range has no
        /// rows.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int totalRows = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRows > 0)
                {
                    decimal totalAmount = 0;

                    for (int rowNumber = actualDataStartRow; rowNumber < totalRows + 1; rowNumber++)
                    {
                        if (decimal.TryParse(creditNotesSpreadSheet.ActiveSheet.Range[rowNumber, totalColumnIndex].Value, out decimal cellValue))
                        {
                            totalAmount += cellValue;
                        }
                    }

                    // Formatting to the local currency is done by stringUtility. This method only
                    // supplies the decimal sum.
                    string finalTotalAmount = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = $"Total Amount: {finalTotalAmount}";
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Recomputes the round-off and Total cells of one row when a cell between the Narration
        /// and round-off columns changes. It is skipped while either index is -1 or when row 1 of
        /// the edited column reads "Total".
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int totalRows = creditNotesSpreadSheet.ActiveGrid.RowCount;

                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 && currentColumnIndex > narrationColumnIndex && currentColumnIndex < roundOffColumnIndex && !"Total".Equals(creditNotesSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) && totalRows > 0)
                {
                    decimal totalAmount = 0;
                    // The sum runs from the Narration column up to just before round-off, using
                    // each cell's DisplayText. The edited column is left out here and added below
                    // as its rounded value. Text cells such as Narration fail TryParse and add
                    // nothing. For example, with Narration at 10, round-off at 15 and an edit in
                    // 12, columns 10, 11, 13 and 14 are summed, and then the rounded value of 12
                    // is added.
                    for (int i = narrationColumnIndex; i < roundOffColumnIndex; i++)
                    {
                        if (i != currentColumnIndex)
                        {
                            if (decimal.TryParse(creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, i].DisplayText, out decimal val))
                            {
                                totalAmount += val;
                            }
                        }
                    }

                    decimal valueEnteredNow = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    totalAmount += valueEnteredNow;
                    // numberUtility splits the row sum using the current round-off setting. The
                    // second output goes into the Total column and the fourth into the round-off
                    // column.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalAmount, out decimal out2nd, out decimal out4th);
                    creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = out4th.ToString();
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                    creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = out2nd.ToString();
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating running summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Acts only on the Customer_Name column. A name found in CustomerNameToGSTINMap with a
        /// ledger fills Customer_GSTIN from PartyGSTIN and Place_of_Supply from State. A blank
        /// value, an unknown name or a null entry clears both cells.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (customerNameColumnIndex.Equals(colIndex))
                {
                    if (!string.IsNullOrWhiteSpace(newValue) && CustomerNameToGSTINMap.ContainsKey(newValue) && CustomerNameToGSTINMap[newValue] != null)
                    {
                        string gstInValue = string.Empty;
                        string placeOfSupplyValue = string.Empty;

                        // Blank PartyGSTIN or State values are written as empty strings, so stale
                        // values from a previous customer are always overwritten.
                        Ledger ledger = CustomerNameToGSTINMap[newValue];
                        gstInValue = ledger.PartyGSTIN;
                        placeOfSupplyValue = ledger.State;

                        // Values For Customer_GSTIN
                        if (!string.IsNullOrWhiteSpace(gstInValue))
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = gstInValue;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }
                        else
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(placeOfSupplyValue))
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupplyValue;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating gstIn and place of supply from customer name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Adds a cell comment when a Customer_Name value matches no ledger in
        /// ledgersMap["SalesPartyNameLedgers"], and removes any comment once the name matches.
        /// Nothing happens when that key is absent.
        /// </summary>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, string customerName)
        {
            try
            {
                if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    List<Ledger> supplierNameLedgers = ledgersMap["SalesPartyNameLedgers"];
                    // A blank name counts as present only inside the loop. With an empty ledger
                    // list the loop never runs, so even a blank name is marked as missing.
                    bool missing = true;
                    foreach (Ledger ledger in supplierNameLedgers)
                    {
                        // Names are compared case-insensitively through ToUpper. Null ledgers and
                        // ledgers with blank names never match.
                        if (string.IsNullOrWhiteSpace(customerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerName.ToUpper().Equals(ledger.Name.ToUpper())))
                        {
                            missing = false;
                            break;
                        }
                    }

                    if (missing)
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if(creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        (creditNotesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment as Syncfusion.XlsIO.IShape).Remove();
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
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
        /// Shows the collected validation errors. Like the other event handlers, it displays
        /// failures to the user instead of rethrowing them.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                String message = $"Exception while showing validation errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, showDetailException: false);
            }
        }
    }
}
