/*
 * Keeps the sales spreadsheet consistent while the user edits, pastes, inserts or deletes rows and
 * scrolls. SetCellEvents attaches the handlers. Cell edits, value changes and pastes all run the
 * same steps: find the header columns, fill GSTIN and place of supply from the customer name, mark
 * customer names missing from the ledger list with a cell comment, recompute the row's round-off
 * and total, and refresh the record-count and amount labels. The handlers share the column-index
 * fields, the doRunTimeChecks switch and two re-entrancy flags that stop one handler's cell writes
 * from starting another pass. Scrolling near the end appends blank rows, and the ledger helpers
 * flatten the GSTR1 settings into distinct ledger-name lists.
 */
namespace JaldeTix.Tally.GSTR1.EInvoice
{
    using BusinessEntity;
    using BusinessEntity.GSTR1;
    using Syncfusion.Windows.Forms.CellGrid;
    using Syncfusion.Windows.Forms.CellGrid.Helpers;
    using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
    using Syncfusion.XlsIO;
    using Syncfusion.XlsIO.Implementation;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using global::Utility;
    using global::Utility.Interface;

    public partial class Gstr1EInvoiceSalesForm : Form
    {
        #region Methods

        #region Private Methods
        /// <summary>
        /// Finds the column headed Invoice_Date and puts date-only validation on every data row of
        /// that column. It reports an error and stops when the header is missing. Helper failures
        /// are logged and rethrown to the caller.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                var rowCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                // An empty used range has no header row to scan, so the method leaves before
                // indexing Rows[1].
                if (this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                var columnCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The loop variable walks columns, not rows. The Columns array is zero-based, so a
                // match at position 4 stores sheet column 5. The first match ends the scan.
                for (var rowIndex = 0; rowIndex < columnCount; rowIndex++)
                {
                    if ("Invoice_Date".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[rowIndex].DisplayText))
                    {
                        this.invoiceDateColumnIndex = rowIndex + 1;
                        break;
                    }
                }

                // -1 is the not-found value, so the field has to start at -1 for this check to
                // catch a missing header.
                if (this.invoiceDateColumnIndex == -1)
                {
                    this.ShowErrorMessage("Invoice_Date column does not exists.", true);
                    return;
                }

                // The bound rowCount + 1 makes the grid's last row inclusive. With
                // actualDataStartRow 3 and RowCount 100, rows 3 through 100 get validation.
                for (var rowIndex = this.actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    var validation = this.salesSpreadSheet.ActiveSheet.Range[rowIndex, this.invoiceDateColumnIndex].DataValidation;
                    validation.AllowType = ExcelDataType.Date;
                    validation.ErrorBoxText = "Only Date values are allowed.";
                    validation.ErrorBoxTitle = "Error";
                    validation.ErrorStyle = ExcelErrorStyle.Stop;
                    // The Date type with Stop style rejects non-date entries. Comparing against
                    // serial 1 (the first spreadsheet date) lets any real date through.
                    validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    validation.FirstFormula = "1";
                    validation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Exception while setting invoice date column data type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Subscribes the form's handlers to the grid, sheet, paste and scroll events of the sheet
        /// that is active at call time. Each call adds another subscription, so calling it twice
        /// would make every handler run twice per event.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                // Begin-edit blocks the status columns. End-edit, value-changed and paste start
                // the validation steps. The key, scroll and column-insert handlers keep the grid's
                // shape in step with the sheet.
                this.salesSpreadSheet.ActiveGrid.CurrentCellBeginEdit += new CurrentCellBeginEditEventHandler(this.ActiveGrid_CurrentCellBeginEdit);
                this.salesSpreadSheet.ActiveGrid.CurrentCellEndEdit += new CurrentCellEndEditEventHandler(this.ActiveGrid_CurrentCellEndEdit);
                this.salesSpreadSheet.ActiveSheet.CellValueChanged += new RangeImpl.CellValueChangedEventHandler(this.ActiveSheet_CellValueChanged);
                this.salesSpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(this.CopyPaste_Pasted);
                this.salesSpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(this.ActiveGrid_PreviewKeyDown);
                this.salesSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += new EventHandler(this.VScrollBar_ValueChanged);
                this.salesSpreadSheet.ActiveGrid.Model.ColumnsInserted += new GridRangeInsertedEventHandler(this.Model_ColumnsInserted);
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Exception while setting read only columns in sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void Model_ColumnsRemoved(object sender, GridRangeRemovedEventArgs e)
        {

        }

        /// <summary>
        /// Gives a newly inserted column a row-1 value by copying the nearest non-blank row-1 value
        /// at or to the left of the insert point. Example: inserting at column 5, where columns 5
        /// and 4 are blank in row 1 and column 3 holds a value, copies column 3's value into column
        /// 5. If no value exists back to column 1, nothing is written. Errors are shown to the
        /// user, not rethrown.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                for (int columnIndex = e.InsertAt; columnIndex > 0; columnIndex--)
                {
                    if (!string.IsNullOrWhiteSpace(this.salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value))
                    {
                        this.salesSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = this.salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string excpMsg = "Exception while handling inserted columns event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                Gstr1EInvoiceSalesForm._logger.Error(excpMsg);
                this.ShowErrorMessage(excpMsg, false);
            }
        }

        /// <summary>
        /// Adds rows without limit as the user scrolls. Once the next scroll line reaches within 20
        /// rows of the grid's end, 500 rows are inserted at the end. Example: with RowCount 1000, a
        /// next line index of 980 or more triggers the insert at row 1000.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int insertAfter = Convert.ToInt32("500");
                int preExistingRows = Convert.ToInt32("20");
                Int32 top;
                double scrollTop;
                this.salesSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out top, out scrollTop);
                if (this.salesSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(top) >= (this.salesSpreadSheet.ActiveGrid.RowCount - preExistingRows))
                {
                    // Rows are inserted into both the worksheet and the grid model so their row
                    // counts stay equal. The data types and number formats are then reapplied so
                    // the new rows format like the old ones, and the control is repainted.
                    this.salesSpreadSheet.ActiveSheet.InsertRow(this.salesSpreadSheet.ActiveGrid.RowCount, insertAfter);
                    this.salesSpreadSheet.ActiveGrid.Model.InsertRows(this.salesSpreadSheet.ActiveGrid.RowCount, insertAfter);
                    this.SetDataTypeOnSheet();
                    this.SetNumberFormat();
                    this.salesSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string excpMsg = "Exception while handling vsscroll bar value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                Gstr1EInvoiceSalesForm._logger.Error(excpMsg);
                this.ShowErrorMessage(excpMsg, false);
            }
        }

        /// <summary>
        /// Handles keyboard shortcuts. Ctrl+Shift+Plus inserts a row at the current cell, and
        /// Ctrl+Shift+Minus deletes the current row. Alt+D copies the value of the cell directly
        /// above into the current cell.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Both the numeric-keypad key and the main-keyboard key are accepted for plus, and
                // the same holds for minus below.
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Add) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Oemplus))
                {
                    // The sheet and the grid model are changed together with the same row index
                    // and count, so the grid keeps showing the sheet's rows.
                    this.salesSpreadSheet.ActiveSheet.InsertRow(this.salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.salesSpreadSheet.ActiveGrid.Model.InsertRows(this.salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract) || e.KeyData == (Keys.Control | Keys.Shift | Keys.OemMinus))
                {
                    this.salesSpreadSheet.ActiveSheet.DeleteRow(this.salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.salesSpreadSheet.ActiveGrid.Model.RemoveRows(this.salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    var rowIndex = this.salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    var columnIndex = this.salesSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    // Row 1 has no cell above it, so Alt+D does nothing there. Only the copied
                    // cell is invalidated for repaint.
                    if (rowIndex > 1)
                    {
                        string aboveCellValue = this.salesSpreadSheet.ActiveSheet.Range[rowIndex - 1, columnIndex].Value;
                        this.salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = aboveCellValue;
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string excpMsg = "Exception while handling preview key down event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                Gstr1EInvoiceSalesForm._logger.Error(excpMsg);
                this.ShowErrorMessage(excpMsg, false);
            }
        }

        /// <summary>
        /// Runs the validation steps for one changed cell. Its guards keep it from acting during a
        /// paste, during its own writes, on header rows or when the value did not change. The
        /// shared flag is cleared on success and on failure, so a failure cannot leave later edits
        /// ignored.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // With run-time checks switched off, the handler does nothing, for example while
                // the sheet is being loaded in bulk.
                if (!doRunTimeChecks)
                {
                    return;
                }

                // Either flag means a paste pass or this handler's own pass is already running.
                // Writes made there, such as the round-off and total values, fire this event again
                // and must not start a second pass.
                if (this.copyPasteEventTriggered || this.cellValueChangedEventTriggered)
                {
                    return;
                } 

                if (e.Range.Row < this.actualDataStartRow)
                {
                    return;
                }

                // object.Equals handles null on either side, so a null-to-null change or a rewrite
                // of the same value does no work.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // The flag is set before the helpers write any cells, so the nested value-changed
                // events they cause return early at the guard above.
                this.cellValueChangedEventTriggered = true;

                if (this.statusColumnIndex.Equals(e.Range.Column) || this.statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    // Edits in the status columns show a status-refresh message. Any other column
                    // shows the data-validation message. Both messages use a one-step progress
                    // bar.
                    this.ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    this.ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }

                this.IncrementProgressBarValue(1);

                // A null new value, as from clearing a cell, is passed on as an empty string. A
                // blank customer name is then handled by the blank-name rule in
                // HighlightMissingCustomerName.
                var newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;

                this.HighlightMissingCustomerName(e.Range.Row, e.Range.Column, newValue);

                // The index fields are refreshed before the populate and summary steps because
                // those steps read the narration, round-off and total column indexes.
                this.SetColumnIndexes();

                this.PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValue);

                this.PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);

                // The record count and grand total are recomputed over the whole sheet after the
                // row itself has been updated.
                this.SetTotalRecords();

                this.SetFinalTotal();

                this.ResetProgressBar();

                this.cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // The flag is cleared and the progress bar reset here too, so a failure does not
                // leave later edits skipped. The error is shown, not rethrown, so it does not
                // escape the grid's event.
                this.cellValueChangedEventTriggered = false;
                this.ResetProgressBar();
                string excpMsg = "Exception while handling cell value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                Gstr1EInvoiceSalesForm._logger.Error(excpMsg);
                this.ShowErrorMessage(excpMsg, false);
            }
        }

        /// <summary>
        /// Re-validates every cell of a pasted block after the paste completes, then refreshes the
        /// totals once. The copyPasteEventTriggered flag stays set throughout, so value-changed
        /// events from the paste and from these writes are ignored. The finally block clears it on
        /// every exit path.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // The flag is set before the early returns, so the finally block always has
                // something to clear and the ordering stays the same for any exit.
                this.copyPasteEventTriggered = true;
                if (e.TargetRange.Top < this.actualDataStartRow)
                {
                    return;
                }
                if (!this.doRunTimeChecks)
                {
                    return;
                }
                // Only cell-range pastes are processed. Other kinds of target range skip
                // validation but still clear the flag.
                if (e.TargetRange.IsCells)
                {
                    var currentRowIndex = e.TargetRange.Top;
                    var maxRowIndex = e.TargetRange.Bottom;
                    var currentColumnIndex = e.TargetRange.Left;
                    var maxColumnIndex = e.TargetRange.Right;

                    // The progress bar gets one step per pasted row. Pasting rows 5 through 14
                    // gives 10 steps.
                    this.ShowProgressBar("Data Validation is in progress", (maxRowIndex - currentRowIndex + 1), false);

                    this.SetColumnIndexes();

                    for (; currentRowIndex <= maxRowIndex; currentRowIndex++)
                    {
                        this.IncrementProgressBarValue(1);

                        // Each cell uses its DisplayText, so the helpers see the formatted text
                        // and not the raw stored value.
                        for (var colTemp = currentColumnIndex; colTemp <= maxColumnIndex; colTemp++)
                        {
                            var cellValue = this.salesSpreadSheet.ActiveSheet.Range[currentRowIndex, colTemp].DisplayText;

                            this.PopulateGstInAndPlaceOfSupplyFromCustomerName(currentRowIndex, colTemp, cellValue);

                            this.HighlightMissingCustomerName(currentRowIndex, colTemp, cellValue);

                            this.PopulateRunningSummary(currentRowIndex, colTemp, cellValue);
                        }
                    }

                    // Totals are computed once after the whole block instead of once per cell.
                    this.SetTotalRecords();

                    this.SetFinalTotal();

                    this.ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                string excpMsg = "Exception while handling paste event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                Gstr1EInvoiceSalesForm._logger.Error(excpMsg);
                this.ShowErrorMessage(excpMsg, false);
            }
            finally
            {
                this.copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Runs the same steps as the value-changed handler when the user finishes editing a cell
        /// in place. It has no re-entrancy flag of its own. Rows above actualDataStartRow and runs
        /// with checks switched off are ignored.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                if (e.RowcolumnIndex.RowIndex < this.actualDataStartRow)
                {
                    return;
                }
                if (this.statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || this.statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    this.ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 1, true);
                }
                else
                {
                    this.ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 1, true);
                }
                this.IncrementProgressBarValue(1);

                // The stored Value of the cell is read here, while the paste path reads
                // DisplayText.
                var cellValue = this.salesSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;

                this.SetColumnIndexes();

                this.PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, cellValue);

                this.HighlightMissingCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, cellValue);

                this.PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, cellValue);

                this.SetTotalRecords();

                this.SetFinalTotal();

                this.ResetProgressBar();
            }
            catch (Exception ex)
            {
                string excpMsg = "Exception while handling cell end edit event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                Gstr1EInvoiceSalesForm._logger.Error(excpMsg);
                this.ShowErrorMessage(excpMsg, false);
            }
        }

        /// <summary>
        /// Checks every non-blank data row's customer name against the SalesPartyNameLedgers list.
        /// Names that are not found get a cell comment, and names that are found have any existing
        /// comment removed. Nothing changes when the Customer_Name header or the ledger-map entry
        /// is missing.
        /// </summary>
        private void HighlightMissingCustomerNames()
        {
            try
            {
                if (this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                var columnCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The loop does not break, so if the header appears more than once, the last match
                // wins.
                for (var colTemp = 0; colTemp < columnCount; colTemp++)
                {
                    if ("Customer_Name".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        this.customerNameColumnIndex = colTemp + 1;
                    }
                }
                if (this.customerNameColumnIndex != -1)
                {
                    for (var rowIndex = this.actualDataStartRow; rowIndex < this.salesSpreadSheet.ActiveGrid.RowCount; rowIndex++)
                    {
                        // A row counts as blank only when every cell from column 1 to the header
                        // width is empty. Such rows are skipped and keep any comment they already
                        // have.
                        var blank = this.salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank;
                        if (!blank)
                        {
                            var customerName = this.salesSpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value;
                            if (this.ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                            {
                                var salesPartyLedgers = this.ledgersMap["SalesPartyNameLedgers"];
                                bool ledgerExists = false;
                                foreach (var ledger in salesPartyLedgers)
                                {
                                    // The match ignores case through ToUpper. A blank name is
                                    // treated as found, but only if the ledger list has at least
                                    // one entry, because the test runs inside the loop. With an
                                    // empty list, even a blank name gets the comment.
                                    if (string.IsNullOrWhiteSpace(customerName) || ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerName.ToUpper().Equals(ledger.Name.ToUpper()))
                                    {
                                        ledgerExists = true;
                                        break;
                                    }
                                }
                                if (!ledgerExists)
                                {
                                    // The comment marks the cell, and invalidating the cell makes
                                    // the grid repaint it with the comment indicator.
                                    this.salesSpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    this.salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                }
                                else
                                {
                                    // A name that now matches loses an earlier not-found comment,
                                    // so correcting a name clears the mark.
                                    if (this.salesSpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Comment != null)
                                    {
                                        this.salesSpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Comment.Remove();
                                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Exception while highlighting missing customer names. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Single-cell form of the customer-name check, used by the edit, value-changed and paste
        /// handlers. It acts only when the cell's column has the header Customer_Name in sheet row
        /// 2, so it can be called for every cell of a row or block without harm.
        /// </summary>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, string customerName)
        {
            try
            {
                // The header is read directly from sheet row 2 of the current column, so this
                // check works without customerNameColumnIndex being set.
                var columnName = this.salesSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value;
                if ("Customer_Name".Equals(columnName))
                {
                    if (this.ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                    {
                        var salesPartyLedgers = this.ledgersMap["SalesPartyNameLedgers"];
                        bool ledgerExists = false;
                        foreach (var ledger in salesPartyLedgers)
                        {
                            if (string.IsNullOrWhiteSpace(customerName) || ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerName.ToUpper().Equals(ledger.Name.ToUpper()))
                            {
                                ledgerExists = true;
                                break;
                            }
                        }
                        if (!ledgerExists)
                        {
                            this.salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else
                        {
                            if (this.salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                            {
                                this.salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                                this.salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Exception while highlighting missing customer name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Counts data rows up to the last non-blank row, including any blank rows between.
        /// Example: with actualDataStartRow 3 and the last non-blank row at 10, the label shows 8.
        /// If no row has data, maxRowWithData stays at actualDataStartRow - 1 and the count is 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int rowCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                int maxRowWithData = this.actualDataStartRow - 1;
                // The used-range row count is treated as the last row number to scan.
                for (int rowIndex = this.actualDataStartRow; rowIndex < (rowCount + 1); rowIndex++)
                {
                    var blank = this.salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank;
                    if (!blank)
                    {
                        maxRowWithData = rowIndex;
                    }
                }

                this.lblTotalRecord.Text = "Total Records: " + (maxRowWithData - this.actualDataStartRow + 1);
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Exception while setting total records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds up the Total column over the data rows and shows the sum in the amount label. It
        /// reads totalColumnIndex, so SetColumnIndexes has to run first. An empty used range leaves
        /// the label unchanged.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int rowCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount > 0)
                {
                    decimal totalAmount = 0;
                    for (int rowIndex = this.actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        decimal decimalValue;
                        // Cells that do not parse as decimals, such as blank cells, add nothing to
                        // the sum.
                        if (decimal.TryParse(this.salesSpreadSheet.ActiveSheet.Range[rowIndex, this.totalColumnIndex].Value, out decimalValue))
                        {
                            totalAmount += decimalValue;
                        }
                    }
                    var updatedAmount = stringUtility.GetLocalCurrencyData(totalAmount);
                    this.lblTotalAmount.Text = "Total Amount: " + updatedAmount;
                }
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Exception while setting total records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Matches the header labels to their column fields, storing one-based sheet column
        /// numbers. The loop never breaks, so a repeated header keeps its last position. Any label
        /// that is not found leaves its field at its earlier value.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                var columnCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (var colTemp = 0; colTemp < columnCount; colTemp++)
                {
                    if ("Voucher_Type".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        this.salesChildVoucherTypeColumnIndex = colTemp + 1;
                    }
                    if ("Narration".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        this.narrationColumnIndex = colTemp + 1;
                    }
                    if ("Customer_GSTIN".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        this.customerGstInColumnIndex = colTemp + 1;
                    }
                    if ("Place_of_Supply".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        this.placeOfSupplyColumnIndex = colTemp + 1;
                    }
                    if ("Receiver_Name".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        this.receiverNameColumnIndex = colTemp + 1;
                    }
                    if ("Cess".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        this.cessColumnIndex = colTemp + 1;
                    }
                    // Both spellings of the rate header, with and without the space, map to the
                    // same field.
                    if ("Rate (%)".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText) || "Rate(%)".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        this.rateCommaPctIndex = colTemp + 1;
                    }
                    if ("Total".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        // The round-off column is the column just before Total. If Total is at
                        // array position 9, totalColumnIndex becomes 10 and roundOffColumnIndex
                        // becomes 9.
                        this.roundOffColumnIndex = colTemp;
                        this.totalColumnIndex = colTemp + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Exception while setting column indexes. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes one row's round-off and total when a cell between the narration and round-off
        /// columns changes. Nothing happens when either index is -1, when the edited column is
        /// outside that range, or when the used range is empty.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                var rowCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                decimal val;
                if (this.narrationColumnIndex != -1 && currentColumnIndex > this.narrationColumnIndex && !decimal.TryParse(newValue, out val))
                {
                    this.salesSpreadSheet.ActiveSheet.EnableSheetCalculations();
                    decimal computedVal;
                    if (decimal.TryParse(this.salesSpreadSheet.ActiveSheet.CalcEngine.ParseAndComputeFormula(newValue), out computedVal))
                    {
                        newValue = computedVal.ToString();
                    }
                }

                if (this.narrationColumnIndex != -1 && this.roundOffColumnIndex != -1)
                {
                    // Only columns strictly between narration and round-off trigger a recompute. A
                    // column whose row-1 header reads Total is excluded as well.
                    if (currentColumnIndex > this.narrationColumnIndex && currentColumnIndex < this.roundOffColumnIndex && !("Total".Equals(this.salesSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value)))
                    {
                        if (rowCount > 0)
                        {
                            decimal total = 0;
                            // The sum runs from the narration column up to the column before
                            // round-off. Text cells, the narration itself included, fail TryParse
                            // and add nothing. The edited column is skipped here and added
                            // separately below.
                            for (var columnTemp = this.narrationColumnIndex; columnTemp < this.roundOffColumnIndex; columnTemp++)
                            {
                                decimal cellValue;
                                // Example: with narration at column 8, round-off at 12 and an edit
                                // in column 10, columns 8, 9 and 11 are summed from DisplayText,
                                // and column 10 is then added through RoundingCellValue.
                                if (columnTemp != currentColumnIndex && decimal.TryParse(this.salesSpreadSheet.ActiveSheet.Range[currentRowIndex, columnTemp].DisplayText, out cellValue))
                                {
                                    total = total + cellValue;
                                }
                            }
                            var curCellValue = this.RoundingCellValue(currentRowIndex, currentColumnIndex);
                            total = total + curCellValue;
                            var roundOffValue = this.GetCurrentRoundOffValue();
                            decimal amount;
                            decimal totalAmount;
                            // The rounding helper splits the row sum into two out values.
                            // totalAmount goes to the round-off column and amount goes to the
                            // Total column, in that order.
                            this.numberUtility.GetRoundOffAndTotalValues(roundOffValue, total, out amount, out totalAmount);

                            this.salesSpreadSheet.ActiveSheet.Range[currentRowIndex, this.roundOffColumnIndex].Value = totalAmount.ToString();
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.roundOffColumnIndex);
                            this.salesSpreadSheet.ActiveSheet.Range[currentRowIndex, this.totalColumnIndex].Value = amount.ToString();
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.totalColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Exception while populating running summary. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Makes the status columns read-only. Beginning an edit is cancelled when the column's
        /// sheet row-2 header is Status or StatusComments. Errors are reported, not rethrown.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {

                if ("Status".Equals(this.salesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(this.salesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                } 
            }
            catch (Exception ex)
            {
                string excpMsg = "Exception while cell begin edit. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                Gstr1EInvoiceSalesForm._logger.Error(excpMsg);
                this.ShowErrorMessage(excpMsg, false);
            }
        }

        /// <summary>
        /// Finds the Narration and Total columns and applies the "0.00" number format to every data
        /// row from the narration column through the Total column inclusive. Formatting is skipped
        /// when either index is -1.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                var rowCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                var columnCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (var colTemp = 0; colTemp < columnCount; colTemp++)
                {
                    if ("Narration".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        this.narrationColumnIndex = colTemp + 1;
                    }
                    if ("Total".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[colTemp].DisplayText))
                    {
                        this.totalColumnIndex = colTemp + 1;
                    }
                }
                if (this.narrationColumnIndex != -1 && this.totalColumnIndex != -1)
                {
                    // The row bound is exclusive of RowCount, so the grid's last row is not
                    // formatted.
                    for (var rowIndex = this.actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        for (var colTemp = this.narrationColumnIndex; colTemp <= this.totalColumnIndex; colTemp++)
                        {
                            this.salesSpreadSheet.ActiveSheet.Range[rowIndex, colTemp].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Exception while setting number format. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Flattens every configured sales ledger setting into one list of ledger names, one entry
        /// for each non-blank rate slot. An absent settings object or list gives an empty list.
        /// </summary>
        private List<string> GetSalesLedgersFromMappings()
        {
            try
            {
                var allSalesLedgers = new List<string>();
                if (this.GSTR1Setting != null && this.GSTR1Setting.Gstr1EInvoiceSalesLedgerSettings != null)
                {
                    foreach (GSTR1EInvoiceSalesLedgerSetting ledgerSetting in this.GSTR1Setting.Gstr1EInvoiceSalesLedgerSettings)
                    {
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales0Pct))
                        {
                            allSalesLedgers.Add(ledgerSetting.Sales0Pct);
                        }

                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales3Pct))
                        {
                            allSalesLedgers.Add(ledgerSetting.Sales3Pct);
                        }

                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales5Pct))
                        {
                            allSalesLedgers.Add(ledgerSetting.Sales5Pct);
                        }

                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales12Pct))
                        {
                            allSalesLedgers.Add(ledgerSetting.Sales12Pct);
                        }

                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales18Pct))
                        {
                            allSalesLedgers.Add(ledgerSetting.Sales18Pct);
                        }

                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Sales28Pct))
                        {
                            allSalesLedgers.Add(ledgerSetting.Sales28Pct);
                        }
                    }
                }
                // Distinct removes names reused across settings or rate slots and keeps the first
                // occurrence's order.
                return allSalesLedgers.Distinct().ToList();
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Excpetion while getting sales ledgers from mappings. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds the tax ledger list the same way from the per-rate tax ledger settings. The
        /// result has no zero-rate slot, and Cess is always present.
        /// </summary>
        private List<string> GetTaxLedgersFromMappings()
        {
            try
            {
                var allTaxLedgers = new List<string>();
                if (this.GSTR1Setting != null && this.GSTR1Setting.Gstr1EInvoiceTaxLedgerSettings != null)
                {
                    foreach (GSTR1EInvoiceTaxLedgerSetting ledgerSetting in this.GSTR1Setting.Gstr1EInvoiceTaxLedgerSettings)
                    {
                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Rate3Pct))
                        {
                            allTaxLedgers.Add(ledgerSetting.Rate3Pct);
                        }

                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Rate5Pct))
                        {
                            allTaxLedgers.Add(ledgerSetting.Rate5Pct);
                        }

                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Rate12Pct))
                        {
                            allTaxLedgers.Add(ledgerSetting.Rate12Pct);
                        }

                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Rate18Pct))
                        {
                            allTaxLedgers.Add(ledgerSetting.Rate18Pct);
                        }

                        if (!string.IsNullOrWhiteSpace(ledgerSetting.Rate28Pct))
                        {
                            allTaxLedgers.Add(ledgerSetting.Rate28Pct);
                        }
                    }
                }
                // Cess is added whether or not it is configured. Distinct then collapses a
                // configured Cess entry into this one.
                allTaxLedgers.Add("Cess");
                return allTaxLedgers.Distinct().ToList();
            }
            catch (Exception ex)
            {
                Gstr1EInvoiceSalesForm._logger.Error("Excpetion while getting sales ledgers from mappings. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #endregion
    }
}
