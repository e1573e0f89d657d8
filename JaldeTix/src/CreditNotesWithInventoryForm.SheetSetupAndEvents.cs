/*
 * Prepares the credit-note spreadsheet after a workbook loads and keeps its rows consistent while
 * the user edits. On load, the first worksheet becomes active. Header names in the header row are
 * matched to find the amount, quantity, rate, discount, total and date columns, whose positions
 * are stored in shared index fields where -1 means not found. Data validation, two-decimal number
 * formats and grid event handlers are then applied to the data rows. Edits flow through
 * ActiveSheet_CellValueChanged, which blocks re-entry and skips pastes, runs per-column
 * calculations, recomputes the row's round-off and total, and refreshes the summary figures.
 * Scrolling near the end appends rows and reapplies the setup, and upload results are written back
 * into the status columns.
 */
using BusinessEntity;
using BusinessLayer;
using System;
using System.Data;
using System.Drawing;
using ZohoResponseEntity;
using Utility;
using Utility.Interface;
using System.Windows.Forms;
using System.Linq;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO.Implementation;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using log4net;
using Syncfusion.Windows.Forms.Spreadsheet;

namespace JaldeTix
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        #region Helper Function
        /// <summary>
        /// This function will set the decimal data type on the amount, quantity, rate and discount columns.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            int rowCount;
            int currentColumn;
            int totalColumns;
            try
            {
                // rowCount comes from the grid rather than the worksheet, so validation covers
                // every row the grid holds, including blank rows added by VScrollBar_ValueChanged.
                rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                // A sheet with no used rows has no header to scan, so the method returns without a
                // message, adds no validation and leaves every index field as it was.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // The column count comes from the same row the header loop reads, so a header
                // beyond that count is never matched.
                totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Create header indexes
                for (currentColumn = 0; currentColumn < totalColumns; currentColumn++)
                {
                    // Rows[1] and Columns[] are zero-based arrays while Range[row, column] is
                    // 1-based, so each matched position gets +1. For example, "Total" at array
                    // position 9 sets totalColumnIndex to 10. If a header name appears twice,
                    // later matches overwrite earlier ones, so the rightmost occurrence wins.
                    if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                    {
                        totalColumnIndex = currentColumn + 1;
                    }
                    if ("Inventory_Amount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                    {
                        inventoryAmountColumnIndex = currentColumn + 1;
                    }
                    if ("Inventory_Qty".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                    {
                        inventoryQtyColumnIndex = currentColumn + 1;
                    }
                    if ("Inventory_Rate".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                    {
                        inventoryRateColumnIndex = currentColumn + 1;
                    }
                    if ("Discount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                    {
                        discountColumnIndex = currentColumn + 1;
                    }
                }

                // These checks rely on each index being -1 when its header was not found, because
                // the loop only assigns on a match. The first missing header shows its message and
                // stops the method, so no column gets validation. The order of the checks decides
                // which missing header is reported.
                if (inventoryAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Amount column does not exists.", true);
                    return;
                }
                if (totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }

                if (inventoryQtyColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Qty column does not exists.", true);
                    return;
                }

                if (inventoryRateColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Rate column does not exists.", true);
                    return;
                }

                if (discountColumnIndex == -1)
                {
                    ShowErrorMessage("Discount column does not exists", true);
                    return;
                }

                // Setting datatype for decimal columns between inventory amount column and total column
                for (currentColumn = inventoryAmountColumnIndex; currentColumn <= totalColumnIndex; currentColumn++)
                {
                    // Every column from Inventory_Amount through Total inclusive gets the same
                    // rule. With Inventory_Amount at 8 and Total at 12, columns 8 to 12 are
                    // covered; if Total sits left of Inventory_Amount, the outer loop runs zero
                    // times. Rows run from actualDataStartRow through rowCount inclusive.
                    for (int currentRow = actualDataStartRow; currentRow < rowCount + 1; currentRow++)
                    {
                        IDataValidation dateDataValidation = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, currentColumn].DataValidation;
                        // The Decimal type with the Stop style rejects non-numeric entries
                        // outright. The decimal.MinValue lower bound lets any number, negatives
                        // included, pass the comparison.
                        dateDataValidation.AllowType = ExcelDataType.Decimal;
                        dateDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dateDataValidation.ErrorBoxTitle = "Error";
                        dateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dateDataValidation.FirstFormula = decimal.MinValue.ToString();
                        dateDataValidation.ShowPromptBox = true;
                    }
                }

                // Quantity, rate and discount can lie outside the Inventory_Amount-to-Total span,
                // so each gets its own pass over the same rows.
                if (inventoryQtyColumnIndex != -1)
                {
                    for (int currentRow = actualDataStartRow; currentRow < rowCount + 1; currentRow++)
                    {
                        IDataValidation dateDataValidation = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryQtyColumnIndex].DataValidation;
                        dateDataValidation.AllowType = ExcelDataType.Decimal;
                        dateDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dateDataValidation.ErrorBoxTitle = "Error";
                        dateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dateDataValidation.FirstFormula = decimal.MinValue.ToString();
                        dateDataValidation.ShowPromptBox = true;
                    }
                }

                if (inventoryRateColumnIndex != -1)
                {
                    for (int currentRow = actualDataStartRow; currentRow < rowCount + 1; currentRow++)
                    {
                        IDataValidation dateDataValidation = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryRateColumnIndex].DataValidation;
                        dateDataValidation.AllowType = ExcelDataType.Decimal;
                        dateDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dateDataValidation.ErrorBoxTitle = "Error";
                        dateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dateDataValidation.FirstFormula = decimal.MinValue.ToString();
                        dateDataValidation.ShowPromptBox = true;
                    }
                }

                if (discountColumnIndex != -1)
                {
                    for (int currentRow = actualDataStartRow; currentRow < rowCount + 1; currentRow++)
                    {
                        IDataValidation dateDataValidation = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, discountColumnIndex].DataValidation;
                        dateDataValidation.AllowType = ExcelDataType.Decimal;
                        dateDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dateDataValidation.ErrorBoxTitle = "Error";
                        dateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Only discount uses zero as its lower bound, so a negative discount is
                        // rejected while the other decimal columns accept negatives.
                        decimal minValue = decimal.Zero;
                        dateDataValidation.FirstFormula = minValue.ToString();
                        dateDataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and rethrown to SetDataTypeOnSheet. The workbook-load and
                // scroll handlers catch it and show it to the user.
                _logger.Error($"Exception while setting ledger columns data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Writes one upload result per sheet row and counts the outcomes. Row i of ResultDataTable
        /// goes to sheet row actualDataStartRow + i, so the table must follow the same order as the
        /// sheet's data rows. Any status other than exactly "Failed", an empty one included, counts
        /// as a success. For example, statuses Success, Failed and empty give successCount 2 and
        /// failedCount 1, written to sheet rows start, start+1 and start+2.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            DataRow currentRow;
            try
            {
                int currentRowIndex = this.actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                for (int i = 0; i < ResultDataTable.Rows.Count; i++)
                {
                    currentRow = ResultDataTable.Rows[i];
                    var resultStatus = currentRow["Status"].ToString();
                    this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.statusColumnIndex].Value = resultStatus;
                    this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.statusCommentsColumnIndex].Value = currentRow["StatusComments"].ToString();

                    // The fill colour uses the same "Failed" test as the counting below, so a red
                    // cell always corresponds to an increment of failedCount.
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.statusColumnIndex].CellStyle.Color = "Failed".Equals(resultStatus) == true ? Color.Red : Color.Green;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Angle;
                    // Both written cells are invalidated so the grid repaints them with their new
                    // values and styles.
                    this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.statusColumnIndex);
                    this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.statusCommentsColumnIndex);
                    currentRowIndex++;
                    if ("Failed".Equals(resultStatus))
                    {
                        failedCount++;
                    }
                    else
                    {
                        successCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating the upload status details. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This function will set the Invoice Date column to Date data type.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            int currentRow;
            int currentColumn;
            int totalColumns;
            try
            {
                // Returns silently on an empty sheet. Otherwise the header scan and the
                // missing-header checks follow SetLedgersColumnDataType, and a missing date header
                // stops this method before any date rule is set.
                if (this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // With no grid rows, the header scan is skipped and nothing is validated or
                // reported.
                int rowCount = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    totalColumns = this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Create header indexes
                    for (currentColumn = 0; currentColumn < totalColumns; currentColumn++)
                    {
                        if ("Original_Invoice_Date".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                        {
                            originalInvoiceDateColumnIndex = currentColumn + 1;
                        }
                        if ("CN_Date".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                        {
                            cnDateColumnIndex = currentColumn + 1;
                        }
                    }

                    if (originalInvoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Original_Invoice_Date column does not exists.", true);
                        return;
                    }

                    if (cnDateColumnIndex == -1)
                    {
                        ShowErrorMessage("CN_Date column does not exists.", true);
                        return;
                    }

                    // Both date columns are set in one pass over rows actualDataStartRow through
                    // rowCount inclusive, the same row span the decimal rules use.
                    for (currentRow = actualDataStartRow; currentRow < rowCount + 1; currentRow++)
                    {
                        IDataValidation orgInvoicDateDataValidation = this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, this.originalInvoiceDateColumnIndex].DataValidation;
                        orgInvoicDateDataValidation.AllowType = ExcelDataType.Date;
                        orgInvoicDateDataValidation.ErrorBoxText = "Only Date values are allowed.";
                        orgInvoicDateDataValidation.ErrorBoxTitle = "Error";
                        orgInvoicDateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        orgInvoicDateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Serial 1 (the first spreadsheet date) as the lower bound accepts any
                        // real date.
                        orgInvoicDateDataValidation.FirstFormula = "1";
                        orgInvoicDateDataValidation.ShowPromptBox = true;

                        // CN_Date gets the same rule as Original_Invoice_Date: non-dates are
                        // rejected with the Stop style, and serial 1 is the minimum.
                        IDataValidation cnDateDataValidation = this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, this.cnDateColumnIndex].DataValidation;
                        cnDateDataValidation.AllowType = ExcelDataType.Date;
                        cnDateDataValidation.ErrorBoxText = "Only Date values are allowed.";
                        cnDateDataValidation.ErrorBoxTitle = "Error";
                        cnDateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        cnDateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        cnDateDataValidation.FirstFormula = "1";
                        cnDateDataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting invoice date column data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This function will set the appropriate data type on the sheet
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                // Both setters run only when the grid has rows. A missing header makes a setter
                // return rather than throw, so a missing date header still lets the decimal rules
                // be applied, and each setter reports its own missing column. Exceptions from
                // either setter are logged here and propagate.
                if (this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while setting data type on sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion

        private void creditNotesWithInventorySpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                // Each check short-circuits, so a workbook with no worksheets keeps its current
                // active sheet.
                if (this.creditNotesWithInventorySpreadSheet.Workbook != null && this.creditNotesWithInventorySpreadSheet.Workbook.Worksheets != null && this.creditNotesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // The first worksheet is made active, so the header scans and handlers below
                    // work on that sheet.
                    this.creditNotesWithInventorySpreadSheet.ActiveSheet = this.creditNotesWithInventorySpreadSheet.Workbook.Worksheets[0];
                }

                // Setup runs only when at least one grid was loaded.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // Setup order is: reset status colouring, validation rules, event handlers,
                    // then number formats. Handlers are added on every load that reaches this
                    // block. SetNumberFormat repeats the header scan, so its indexes do not depend
                    // on the validation pass having finished.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                }
            }
            catch (Exception ex)
            {
                // Unlike the helpers, this handler does not rethrow. Any setup exception is logged
                // and shown, and the setup steps after the failing one are skipped.
                string errorMessage = $"Excetpion while handling workbook loaded event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Applies two-decimal display formats. The column count here comes from UsedRange.Columns
        /// rather than the header row, and rows run from actualDataStartRow up to but not including
        /// rowCount. A number format changes only how a value is shown, and that shown form is the
        /// DisplayText that PopulateRunningSummary parses.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int totalColumns = this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int currentColumn = 0; currentColumn < totalColumns; currentColumn++)
                {
                    if ("Inventory_Amount".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                    {
                        inventoryAmountColumnIndex = currentColumn + 1;
                    }
                    if ("Total".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                    {
                        totalColumnIndex = currentColumn + 1;
                    }
                    if ("Inventory_Qty".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                    {
                        inventoryQtyColumnIndex = currentColumn + 1;
                    }
                    if ("Inventory_Rate".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                    {
                        inventoryRateColumnIndex = currentColumn + 1;
                    }
                    if ("Discount".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumn].DisplayText))
                    {
                        discountColumnIndex = currentColumn + 1;
                    }
                }

                // Each block is independent: a missing rate or discount header skips only its own
                // block, and the amount-to-total block needs both ends. With Inventory_Amount at 8
                // and Total at 12, columns 8 through 12 of each data row get "0.00".
                if (inventoryRateColumnIndex != -1)
                {
                    for (int currentRow = actualDataStartRow; currentRow < rowCount; currentRow++)
                    {
                        this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryRateColumnIndex].NumberFormat = "0.00";
                    }
                }
                if (discountColumnIndex != -1)
                {
                    for (int currentRow = actualDataStartRow; currentRow < rowCount; currentRow++)
                    {
                        this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, discountColumnIndex].NumberFormat = "0.00";
                    }
                }
                if (inventoryAmountColumnIndex != -1 && totalColumnIndex != -1)
                {
                    for (int currentRow = actualDataStartRow; currentRow < rowCount; currentRow++)
                    {
                        for (int currentCol = inventoryAmountColumnIndex; currentCol <= totalColumnIndex; currentCol++)
                        {
                            this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, currentCol].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while setting number format. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Attaches the grid, sheet, paste, keyboard, scrollbar and column-insert handlers. They
        /// hang off the current ActiveGrid and ActiveSheet, so they attach to whichever sheet
        /// WorkbookLoaded made active.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                this.creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += new CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);

                this.creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += new CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);

                // Setting cell value changed event to manipulate based on change (deleting or datachanged)
                this.creditNotesWithInventorySpreadSheet.ActiveSheet.CellValueChanged += new Syncfusion.XlsIO.Implementation.RangeImpl.CellValueChangedEventHandler(this.ActiveSheet_CellValueChanged);

                // A paste into many cells is handled through the Pasted event.
                // copyPasteEventTriggered, which ActiveSheet_CellValueChanged checks, lets the
                // paste skip per-cell validation.
                this.creditNotesWithInventorySpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(CopyPaste_Pasted);

                // Preview key down for row insert, delete and copy down shortcuts
                ((Control)(this.creditNotesWithInventorySpreadSheet.ActiveGrid)).PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);

                // Vertical scroll handler
                ((Syncfusion.Windows.Forms.ScrollControl)(this.creditNotesWithInventorySpreadSheet.ActiveGrid)).VScrollBar.ValueChanged += new EventHandler(VScrollBar_ValueChanged);

                // Column insertions on the grid model go to Model_ColumnsInserted, which fills row
                // 1 of the new column.
                this.creditNotesWithInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += new GridRangeInsertedEventHandler(Model_ColumnsInserted);
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while setting read only columns in sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This function will restrict editing on Status and Status Comments columns 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                // Column headers are read from sheet row 2. Any cell whose column header reads
                // Status or StatusComments refuses edits, the header cell included, so users
                // cannot type into these columns, while PopulateUploadStatusDetails still writes
                // them through the worksheet.
                if ("Status".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while cell begin edit. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // Walks left from the insert position, that column included, down to column 1, and
                // copies the first non-blank row-1 value into row 1 of the inserted column. For
                // example, inserting at column 6, with row-1 cells 6 and 5 blank and column 4
                // holding "Tax", writes "Tax" into column 6. If every cell is blank, nothing is
                // written.
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while handling inserted columns event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// To add some rows when a required threshold is met
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // 500 is the number of rows appended per batch, and 20 is how close to the end the
                // scroll must get. For example, with RowCount 1000, a next scroll line of 980 or
                // more appends 500 rows at row 1000.
                int InsertWhenNoOfRowsIs = Convert.ToInt32("500"); // to increase the row when scrolling reached
                int lineIndexToDetect = Convert.ToInt32("20"); // detecting when the scroll index has gone down to 20 lines before the last

                var gridQueryRow = this.creditNotesWithInventorySpreadSheet.ActiveGrid.ScrollRows;
                int scrollLineIndex;
                double scrollValueWithinLine;
                gridQueryRow.GetScrollLineIndex(out scrollLineIndex, out scrollValueWithinLine);
                // The test uses the line after the current scroll line, as reported by the grid's
                // scroll-row helper.
                int nextScrollLine = gridQueryRow.GetNextScrollLineIndex(scrollLineIndex);

                // to identify if the scroll value is nearing the rowcount to add more rows
                if (nextScrollLine >= this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount - lineIndexToDetect)
                {
                    // Rows are inserted into both the worksheet and the grid model so the two keep
                    // matching rows. Validation and number formats are set per row, so both are
                    // reapplied; SetDataTypeOnSheet redoes every row, not only the new ones.
                    this.creditNotesWithInventorySpreadSheet.ActiveSheet.InsertRow(this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount, InsertWhenNoOfRowsIs);
                    this.creditNotesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount, InsertWhenNoOfRowsIs);
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    this.creditNotesWithInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while handling vsscroll bar value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// To insert and remove rows through shortcuts
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Ctrl+Shift with either the main-keyboard or the keypad plus key inserts one
                // blank row at the current row. The worksheet and the grid model are changed at
                // the same index by the same count so they stay aligned.
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Oemplus) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Add))
                {
                    this.creditNotesWithInventorySpreadSheet.ActiveSheet.InsertRow(this.creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.creditNotesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(this.creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.OemMinus) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract))
                {
                    // The minus shortcut deletes the current row from both the worksheet and the
                    // grid model at the same index, keeping them aligned.
                    this.creditNotesWithInventorySpreadSheet.ActiveSheet.DeleteRow(this.creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    this.creditNotesWithInventorySpreadSheet.ActiveGrid.Model.RemoveRows(this.creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                //alt + d to paste values from above
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    int rowIndex = this.creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int colIndex = this.creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;

                    // Alt+D copies the cell directly above into the current cell, as the string
                    // Value returns. The rowIndex > 1 guard keeps the source row at 1 or below.
                    if (rowIndex > 1)
                    {
                        string stringToCopy = this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex - 1, colIndex].Value;

                        this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, colIndex].Value = stringToCopy;

                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while handling preview key down event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                // The guards each return before the progress bar is touched. They cover disabled
                // runtime checks, a paste in progress, an event already being handled, a header
                // row, and an unchanged value.
                if (this.doRunTimeChecks == false)
                {
                    return;
                }
                // Check added to avoid validating for each cell when copy pasting into multiple cells
                if (copyPasteEventTriggered == true)
                {
                    return;
                }

                // The calculations below write other cells of the row, such as round-off and
                // total. While this flag is set, the change events from those writes return here
                // instead of being processed as new edits.
                if (cellValueChangedEventTriggered == true)
                {
                    return;
                }

                // Do not do anything with header rows
                if (e.Range.Row < this.actualDataStartRow)
                {
                    return;
                }

                // An unchanged value skips all work. An empty cell's OldValue is null.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // The flag is set here and cleared at the end of the normal path or in the catch block.
                cellValueChangedEventTriggered = true;

                //Updating status message cell
                if (this.statusColumnIndex.Equals(e.Range.Column) || this.statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    // Edits to the Status or StatusComments columns only change the progress text;
                    // the same calculations below still run.
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.Range.Row}.", 1, true);
                }
                IncrementProgressBarValue(1);

                // A cleared cell has a null NewValue, which is passed on as an empty string, so
                // the handlers receive "" rather than null.
                string changedValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;

                // PopulateInventoryIndex is called before HandleRunTimeCalculations, which
                // compares the edited column against the index fields. GSTIN and place of supply
                // follow, then the record count and final total, so the totals see the values
                // written for this row.
                PopulateInventoryIndex();
                this.HandleRunTimeCalculations(e.Range.Row, e.Range.Column, changedValue);

                this.PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, changedValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // Clearing the flag here too keeps a failure in one edit from silencing every
                // later edit.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                var errorMessage = $"Exception while handling cell value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Dispatches an edit by column. An inventory-name edit goes to
        /// ValidateInventoryNameAndPopulateInventoryUnit, and a quantity, rate or discount edit
        /// goes to PopulateInventoryAmountForQtyRate with the matching enum value. Every edit then
        /// passes through the highlight checks and PopulateRunningSummary. Exceptions are logged
        /// and rethrown to ActiveSheet_CellValueChanged.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                if (colIndex.Equals(inventoryNameColumnIndex))
                {
                    ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }

                if (colIndex.Equals(inventoryQtyColumnIndex) || colIndex.Equals(inventoryRateColumnIndex) || colIndex.Equals(discountColumnIndex))
                {
                    // The nested conditional checks quantity first, then rate, and passes Discount
                    // when neither matches.
                    PopulateInventoryAmountForQtyRate(rowIndex, colIndex, colIndex.Equals(inventoryQtyColumnIndex) ? InventoryPriceColumnName.InventoryQty : colIndex.Equals(inventoryRateColumnIndex) ? InventoryPriceColumnName.InventoryRate : InventoryPriceColumnName.Discount, newValue);
                }

                HighlightMissingCustomerName(rowIndex, colIndex, newValue);
                HighlightMissingSalesLedgerName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);
                HighlightMissingVoucherChildType(rowIndex, colIndex, newValue);
                // PopulateRunningSummary runs last, so it reads the row as the steps above left
                // it.
                PopulateRunningSummary(rowIndex, colIndex, newValue);

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling run time calculations. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Recomputes one row's round-off and total. Nothing is written unless the amount,
        /// round-off, discount, quantity and rate indexes have all been found.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int rowCount = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int totalColumns = this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                if (inventoryAmountColumnIndex != -1 && roundOffColumnIndex != -1 && discountColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    // The sum is triggered only by edits to quantity, rate, discount, or a column
                    // from Inventory_Amount up to but not including the round-off column. A column
                    // whose row-2 header is Total is excluded.
                    if (currentColumnIndex.Equals(inventoryQtyColumnIndex) || currentColumnIndex.Equals(inventoryRateColumnIndex) || currentColumnIndex.Equals(discountColumnIndex) || (currentColumnIndex >= inventoryAmountColumnIndex && currentColumnIndex < roundOffColumnIndex))
                    {
                        if (!"Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && rowCount > 0)
                        {
                            decimal totalForAllColumns = decimal.Zero;
                            // The sum covers columns Inventory_Amount through round-off minus one.
                            // It parses each cell's DisplayText and skips blanks and text that is
                            // not a decimal. The edited column is left out of this loop.
                            for (int columnIndexInsideLoop = inventoryAmountColumnIndex; columnIndexInsideLoop < roundOffColumnIndex; columnIndexInsideLoop++)
                            {
                                if (columnIndexInsideLoop != currentColumnIndex)
                                {
                                    decimal columnValue;
                                    if (decimal.TryParse(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, columnIndexInsideLoop].DisplayText, out columnValue))
                                    {
                                        totalForAllColumns += columnValue;
                                    }
                                }
                            }

                            // When the edited column is an amount column, its value enters through
                            // RoundingCellValue instead of its display text. For example, with
                            // Inventory_Amount at 8 and round-off at 11, editing column 9 sums the
                            // parsed text of columns 8 and 10, then adds RoundingCellValue for
                            // column 9. A quantity, rate or discount edit adds nothing extra for
                            // the edited column.
                            if (!currentColumnIndex.Equals(inventoryQtyColumnIndex) && !currentColumnIndex.Equals(inventoryRateColumnIndex) && !currentColumnIndex.Equals(discountColumnIndex))
                            {
                                decimal columnRoundedValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                                totalForAllColumns += columnRoundedValue;
                            }

                            decimal originalValue;
                            decimal roundedOffValue;

                            // GetRoundOffAndTotalValues takes the current round-off setting and
                            // the sum, and returns originalValue, written to the Total column, and
                            // roundedOffValue, written to the round-off column. Each write is
                            // followed by InvalidateCell so the grid repaints that cell.
                            numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalForAllColumns, out originalValue, out roundedOffValue);

                            this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundedOffValue.ToString();
                            this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                            this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = originalValue.ToString();
                            this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while populating running summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
