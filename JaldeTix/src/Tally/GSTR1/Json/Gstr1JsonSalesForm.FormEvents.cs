/*
 * Drives the GSTR-1 JSON sales form's spreadsheet and progress bar. When a workbook loads, it adds
 * any ledger columns that the mappings know about but the sheet lacks. It then sets up the grid
 * and, unless a failed-entry reload is in progress, loads the GSTR-1 file. It also recomputes row
 * totals and round-off when the round-off mode changes, keeps only non-successful rows when failed
 * entries are reloaded, and asks to save on close. It reads a GSTR-1 JSON file into a flat
 * DataTable. Column positions come from header row 1 and are 1-based. They are kept in shared
 * fields that several handlers read and write.
 */
using BusinessEntity.GSTR1.JSON;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.Tally.GSTR1.Json
{
    public partial class Gstr1JsonSalesForm : Form
    {
        #region Properties

        /// <summary>
        /// Label shown in the progress bar text. It is set by ShowProgressBar and
        /// ResetProgressBarValue, and read by progressBar_ValueChanged.
        /// </summary>
        public string ActionName { get; set; }
        /// <summary>
        /// Record count used as the bar's Maximum and as the "out of" figure in the progress text.
        /// </summary>
        public int TotalRecordsCount { get; set; }
        /// <summary>
        /// When true, the progress text is only ActionName, with no record counts. ResetProgressBar
        /// sets it for the idle state.
        /// </summary>
        public bool IsFullMessage { get; set; }

        #endregion



        #region Event Functionality

        /// <summary>
        /// Adds value to the bar's current value. Any exception raised by the control while setting
        /// it is only logged, not rethrown, so progress reporting can never stop the work being
        /// tracked.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// Sets the bar back to zero. A null or blank actionName keeps the previous ActionName, so
        /// callers can reset the count without changing the label.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }
                progressBar.Value = 0;

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// Builds the bar's text from the shared properties each time the value changes. For
        /// example, with ActionName "Export", TotalRecordsCount 50 and value 20, the text is
        /// "Export: 20 out of 50 records are processed.". At value 50 the text also gets "
        /// Refreshing..".
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                // Full-message mode wins over the count, so the idle text from ResetProgressBar
                // shows without "0 out of 0".
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else if (progressBar.Value < TotalRecordsCount)
                {
                    e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed.";
                }
                else
                {
                    e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                }
                // Marks the event handled after setting e.Text, so the text composed here is the
                // one the event carries back to the control.
                e.Handled = true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// Starts a tracked action. It stores the label, the count and the mode before touching the
        /// control, because the ValueChanged handler reads them when Value is set to 0. Maximum
        /// equals the record count, so one increment per record fills the bar.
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
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Returns the bar to its idle state. IsFullMessage is set first so that the reset to zero
        /// shows only the label.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Trims surrounding whitespace from every data cell of one column, found by its header
        /// text in row 1. Only "Customer_Name" and "Invoice_Number" are matched, so any other name
        /// finds no column and nothing changes.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                // An empty sheet has no header row to search.
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                int totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int columnIndex = -1;

                for (int i = 0; i < totalColumns; i++)
                {
                    if (columnName.Equals("Customer_Name") && "Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // The loop index is 0-based over the header row's columns, while Range
                        // uses 1-based columns, hence i + 1.
                        columnIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int totalRows = salesSpreadSheet.ActiveGrid.RowCount;
                    // Walks data rows from actualDataStartRow up to the grid's RowCount inclusive.
                    // It stops at the first row whose cells from column 1 to the last header
                    // column are all blank, so rows after a gap are not trimmed.
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        if (salesSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank == true)
                        {
                            break;
                        }
                        string preCheckRemarks = salesSpreadSheet.ActiveSheet.Range[i, columnIndex].DisplayText;
                        if (preCheckRemarks != null)
                        {
                            salesSpreadSheet.ActiveSheet.Range[i, columnIndex].Value = preCheckRemarks.Trim();
                            // The grid repaints only the invalidated cell, so the trimmed value
                            // shows without a full refresh.
                            salesSpreadSheet.ActiveGrid.InvalidateCell(i, columnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Runs after the spreadsheet opens a workbook. It makes the first worksheet active, clears
        /// its comments, and inserts columns for mapped sales and tax ledgers that are missing from
        /// the sheet. The sales ledgers are added before the tax ledgers. The remaining grid setup
        /// and the GSTR-1 load happen only when the event reports grids.
        /// </summary>
        private void salesSpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (salesSpreadSheet.Workbook != null && salesSpreadSheet.Workbook.Worksheets != null && salesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    salesSpreadSheet.ActiveSheet = salesSpreadSheet.Workbook.Worksheets[0];
                }

                salesSpreadSheet.ActiveSheet.Comments.Clear();
                salesSpreadSheet.ActiveGrid.Invalidate();

                List<string> salesLedgersFromSheet = GetSalesLedgersFromSheet();

                // Except yields the mapped ledgers not present in the sheet, as distinct values,
                // so a ledger mapped twice still gets only one new column.
                List<string> missingSalesLedgerColumns = GetSalesLedgersFromMappings().Except(salesLedgersFromSheet).ToList();

                AddMissingSalesLedgerColumns(missingSalesLedgerColumns);

                List<string> taxLedgersFromSheet = GetTaxLedgersFromSheet();

                List<string> missingTaxLedgerColumns = GetTaxLedgersFromMappings().Except(taxLedgersFromSheet).ToList();

                AddMissingTaxLedgerColumns(missingTaxLedgerColumns);

                // Grid setup and file loading run only when the event reports at least one grid.
                if (args.GridCollection != null &&
                   args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();

                    SetDataTypeOnSheet();

                    SetCellEvents();

                    SetNumberFormat();

                    // LoadFailedEntries sets this flag before reopening the sheet of failed rows.
                    // Skipping LoadGSTR1File here keeps that sheet from being filled again with
                    // the GSTR-1 data. The flag is cleared after each load, so only the next load
                    // is affected.
                    if (!triggeredFailedLoadEntries)
                    {
                        LoadGSTR1File();
                    }
                    triggeredFailedLoadEntries = false;
                }
            }
            catch (Exception exception)
            {
                string errorMessage = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Inserts one column per missing sales ledger, starting at the index from
        /// GetLastSalesLedgerIndex. Row 1 holds the group label "Sales", row 2 the ledger name, and
        /// every used row copies the style of the column to its left. The index advances after each
        /// insert, so the new columns keep list order; for example, with a start of 8 and two
        /// ledgers, they land in columns 8 and 9.
        /// </summary>
        private void AddMissingSalesLedgerColumns(List<string> missingSalesLedgerColumns)
        {
            try
            {
                // The used row count is read once, before any insert, and bounds the style copy
                // loop. An empty sheet gets no columns.
                int totalRows = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRows == 0)
                {
                    return;
                }

                int columnIndex = GetLastSalesLedgerIndex();

                foreach (string missingSalesLedger in missingSalesLedgerColumns)
                {
                    salesSpreadSheet.ActiveSheet.InsertColumn(columnIndex);
                    salesSpreadSheet.ActiveSheet.Range[1, columnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[1, columnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value = "Sales";
                    salesSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);

                    salesSpreadSheet.ActiveSheet.Range[2, columnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[2, columnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[2, columnIndex].Value = missingSalesLedger;
                    salesSpreadSheet.ActiveGrid.InvalidateCell(2, columnIndex);

                    // Copies the left neighbour's style down all used rows, so the new column
                    // matches the formatting of the group it joins. Rows 1 and 2 are included
                    // again here.
                    for (int i = 1; i <= totalRows; i++)
                    {
                        salesSpreadSheet.ActiveSheet.Range[i, columnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[i, columnIndex - 1].CellStyle;
                    }

                    columnIndex++;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding missing sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same insertion as AddMissingSalesLedgerColumns, but it starts at the index from
        /// GetLastTaxLedgerIndex and labels row 1 "Duties and Taxes". It runs after the sales
        /// ledgers have been added, so the tax index reflects the columns already inserted.
        /// </summary>
        private void AddMissingTaxLedgerColumns(List<string> missingTaxLedgerColumns)
        {
            try
            {
                int totalRows = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRows == 0)
                {
                    return;
                }

                int columnIndex = GetLastTaxLedgerIndex();

                foreach (string missingTaxLedger in missingTaxLedgerColumns)
                {
                    salesSpreadSheet.ActiveSheet.InsertColumn(columnIndex);
                    salesSpreadSheet.ActiveSheet.Range[1, columnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[1, columnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value = "Duties and Taxes";
                    salesSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);

                    salesSpreadSheet.ActiveSheet.Range[2, columnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[2, columnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[2, columnIndex].Value = missingTaxLedger;
                    salesSpreadSheet.ActiveGrid.InvalidateCell(2, columnIndex);

                    for (int i = 1; i <= totalRows; i++)
                    {
                        salesSpreadSheet.ActiveSheet.Range[i, columnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[i, columnIndex - 1].CellStyle;
                    }

                    columnIndex++;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding missing sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reopens the blank template in the spreadsheet, then rebuilds the dropdown lists and
        /// clears the summary labels. Exceptions from any step are logged and shown, not rethrown.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {
            try
            {
                salesSpreadSheet.Open(CsvTemplateFilePath);

                PopulateSalesChildVoucherTypes();

                SetSalesChildVoucherNameDropdownValues();

                SetTaxDropdownValues();

                SetExpenseDropdownValues();

                SetRoundingOffDropdownValues();

                SetCustomerNameDropdownValues();

                SetSalesLedgerNameDropdownValues();

                ResetSummary();
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while resetting the sales spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Writes a voucher type dropdown into the template file. It uses a separate XlsIO engine
        /// rather than the open spreadsheet. The header is looked up in row actualDataStartRow - 1
        /// of the template. The validation covers that column from actualDataStartRow to the grid's
        /// RowCount. The list comes from a hidden sheet filled with the sorted
        /// salesChildVoucherTypes, and the template is saved back to the same path.
        /// </summary>
        private void SetSalesChildVoucherNameDropdownValues()
        {
            try
            {

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();

                    int startIndex = actualDataStartRow;

                    // The row count comes from the on-screen grid, not from the template opened
                    // here, so the validated range follows the grid's size.
                    int totalRows = salesSpreadSheet.ActiveGrid.RowCount;

                    int voucherTypeColumnIndex = -1;

                    if (totalRows > 0)
                    {
                        int totalColumns = worksheet.UsedRange.Columns.Count();

                        for (int i = 1; i < totalColumns; i++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                voucherTypeColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (voucherTypeColumnIndex != -1)
                    {
                        IDataValidation openingGrDataValidation = worksheet.Range[startIndex, voucherTypeColumnIndex, totalRows, voucherTypeColumnIndex].DataValidation;

                        // Sorts the shared list in place, so its order also changes for any other
                        // code that reads it later.
                        salesChildVoucherTypes.Sort();

                        // The list sheet is created only once and then reused. Clearing it each
                        // time removes values left from an earlier list that might be longer.
                        if (workbook.Worksheets.Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }

                        IWorksheet childVoucherTypesSheet = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];

                        childVoucherTypesSheet.Clear();
                        childVoucherTypesSheet.Visibility = WorksheetVisibility.Hidden;

                        if (salesChildVoucherTypes.Count > 0)
                        {
                            int customerSheetRows = childVoucherTypesSheet.UsedRange.Rows.Count();
                            var childVoucherTypesRange = childVoucherTypesSheet.Range;

                            // Writes one voucher type per row, starting at row 1 of column 1. The
                            // used range then covers exactly these values for the validation
                            // source.
                            int rowIndex = 0;
                            foreach (var customer in salesChildVoucherTypes)
                            {
                                rowIndex++;
                                childVoucherTypesRange[rowIndex, 1].Value = customer;
                            }

                            customerSheetRows = childVoucherTypesSheet.UsedRange.Rows.Count();

                            openingGrDataValidation.AllowType = ExcelDataType.User;
                            openingGrDataValidation.DataRange = childVoucherTypesSheet.UsedRange[1, 1, customerSheetRows, 1];
                            // With the error box off, Excel still offers the list but accepts
                            // typed values that are not in it.
                            openingGrDataValidation.ShowErrorBox = false;
                            openingGrDataValidation.IsPromptBoxVisible = true;
                            openingGrDataValidation.ShowPromptBox = true;
                        }

                    }

                    // Saved even when no Voucher_Type header is found, so the template is
                    // rewritten in every case.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private void ResetSummary()
        {
            try
            {
                lblTotalRecord.Text = "Total Records: ";
                lblTotalAmount.Text = "Total Amount: ";
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }


        /// <summary>
        /// The split button's text is the current round-off mode.
        /// splitRoundOffButton_DropDowItemClicked sets it and passes it on to numberUtility.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return splitRoundOffButton.Text;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Applies the chosen round-off mode to every data row. It finds the Total and Narration
        /// columns in header row 1, then sums each row's amount columns, gets the rounded total and
        /// the round-off from numberUtility, and writes both back. It also updates the total amount
        /// label with the sum of the new totals.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selectedText = e.ClickedItem.Text;

                splitRoundOffButton.Text = selectedText;

                int totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                        // RoundOff is taken as the column directly left of Total. For example,
                        // Total at 0-based 12 gives totalColumnIndex 13 and roundOffColumnIndex
                        // 12, both 1-based.
                        roundOffColumnIndex = i;
                    }

                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                }


                // These are shared fields, so a header not found in this scan leaves whatever
                // value an earlier scan stored.
                if (totalColumnIndex == -1)
                {
                    string errorMessage = "Total column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    string errorMessage = "RoundOff column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (narrationColumnIndex == -1)
                {
                    string errorMessage = "Narration column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                // Rows are processed up to the used row count and stop at the first fully blank
                // row, like TrimColumnValues.
                int totalRows = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                decimal tempTotalAmount = 0;

                for (int rowIndex = this.actualDataStartRow; rowIndex < totalRows + 1; rowIndex++)
                {
                    if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank == true)
                    {
                        break;
                    }
                    decimal itemTotal = 0;
                    // Sums the amount cells after Narration up to the column before RoundOff.
                    for (int columnIndex = narrationColumnIndex + 1; columnIndex < roundOffColumnIndex; columnIndex++)
                    {
                        // RoundingCellValue may rewrite a cell with more than two decimals, so the
                        // amount columns are normalised to two decimals as a side effect of
                        // summing.
                        decimal columnValue = RoundingCellValue(rowIndex, columnIndex);
                        itemTotal += columnValue;
                    }
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), itemTotal, out decimal realValue, out decimal roundOffValue);

                    salesSpreadSheet.ActiveSheet.Range[rowIndex, this.totalColumnIndex].Value = realValue.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[rowIndex, roundOffColumnIndex].Value = roundOffValue.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, roundOffColumnIndex);

                    // The total is read back from the cell just written, so the label sums the
                    // values the sheet holds. A cell that does not parse adds nothing.
                    if (decimal.TryParse(salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out decimal cellValue))
                    {
                        tempTotalAmount += cellValue;
                    }
                }

                string formatedTotalAmount = stringUtility.GetLocalCurrencyData(tempTotalAmount);
                lblTotalAmount.Text = "Total Amount: " + formatedTotalAmount;
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Returns true when the text has at most two characters after its first '.', and also for
        /// blank text or text with no '.'. For example, "12.5" gives 4 - 2 - 1 = 1 and is valid,
        /// while "12.345" gives 6 - 2 - 1 = 3 and is not.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }
                return (s.Length - s.IndexOf(".") - 1) <= 2;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }


        /// <summary>
        /// Returns a cell's amount, rounded to two decimals. Rounding is away from zero, so 2.345
        /// becomes 2.35 and -2.345 becomes -2.35, and a rounded value is written back to the cell.
        /// The raw Value is checked first, then the DisplayText. When the display text parses, its
        /// value replaces the raw one. When neither parses, the result is 0, because a failed
        /// TryParse sets its output to 0.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal rCellVal = 0;

                string cellVal = salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;

                if (decimal.TryParse(cellVal, out rCellVal))
                {
                    if (!HasValidDecimal(cellVal))
                    {
                        rCellVal = Math.Round(rCellVal, 2, MidpointRounding.AwayFromZero);
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = rCellVal.ToString();
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }

                string cellDisplayValue = salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;

                // When the display text parses, the return value comes from it. When it does not,
                // the value from the raw value check is returned.
                if (!decimal.TryParse(cellDisplayValue, out _))
                {
                    return rCellVal;
                }
                if (decimal.TryParse(cellDisplayValue, out rCellVal))
                {
                    if (!HasValidDecimal(cellDisplayValue))
                    {
                        rCellVal = Math.Round(rCellVal, 2, MidpointRounding.AwayFromZero);
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = rCellVal.ToString();
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
                return rCellVal;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyFailedRecords = false;
                // Checks as many sheet rows as ResultDataTable has rows, starting at
                // actualDataStartRow. The match on "Failed" is exact and case-sensitive.
                for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
                {
                    string vchStatus = salesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(vchStatus) && "Failed".Equals(vchStatus))
                    {
                        hasAnyFailedRecords = true;
                    }
                }
                return hasAnyFailedRecords;
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Keeps only rows that still need posting. A row is deleted only when its status is
        /// non-blank and not "Failed", so rows with an empty status stay. The trimmed workbook is
        /// saved under AppDataFolder\Input with a name built from the current time, then reopened.
        /// When no row failed, it shows a message and clears the reload flag instead.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    triggeredFailedLoadEntries = false;
                    return;
                }
                for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
                {
                    string vchStatus = salesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(vchStatus) && !"Failed".Equals(vchStatus))
                    {
                        salesSpreadSheet.ActiveSheet.DeleteRow(i);
                        // Deleting a row moves the next one up into position i, so i is stepped
                        // back to check that row too.
                        i--;
                    }
                }
                string folderPath = Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                folderPath = Path.Combine(folderPath, fileName);
                salesSpreadSheet.Workbook.SaveAs(folderPath);
                salesSpreadSheet.Open(folderPath);
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Sets triggeredFailedLoadEntries before the reload so that the workbook loaded handler,
        /// which reads it, skips LoadGSTR1File. The flag is cleared on failure, because no load
        /// will come to consume it.
        /// </summary>
        private void LoadFailedEntries()
        {
            try
            {
                triggeredFailedLoadEntries = true;
                ReloadFailedEntries();
            }
            catch (Exception exception)
            {
                triggeredFailedLoadEntries = false;
                _logger.Error("Exception while handling load failed entries event. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// On close, asks whether to save when uiHelper reports unsaved data. It passes the rows
        /// two above and at actualDataStartRow. Answering No closes without saving. Answering Yes
        /// closes only if the save succeeds; otherwise the close is cancelled. If an exception is
        /// caught, it is shown and the form still closes.
        /// </summary>
        private void Gstr1SalesForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            try
            {
                if (uiHelper.HasWorkSheetUnSavedData(salesSpreadSheet, this.actualDataStartRow - 2, this.actualDataStartRow))
                {
                    DialogResult result = MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result.Equals(DialogResult.Yes))
                    {
                        bool isFileSaved = uiHelper.SaveXlsxFile(salesSpreadSheet);
                        if (isFileSaved)
                        {
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Stores the checkbox state in doRunTimeChecks for other code of the form to read.
                this.doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Compares the first two characters of the two GSTINs, which hold the state code in the
        /// GST numbering. "29AAA…" and "29BBB…" match. A value that is null or shorter than two
        /// characters counts as empty, so two missing GSTINs compare as the same state, while one
        /// missing GSTIN does not match a valid one.
        /// </summary>
        private bool IsSameState(string customerGstIn, string salesLedgerGstIn)
        {
            try
            {
                string customerState = string.Empty;
                string salesState = string.Empty;
                if (!string.IsNullOrWhiteSpace(customerGstIn) && customerGstIn.Length >= 2)
                {
                    customerState = customerGstIn.Substring(0, 2);
                }
                if (!string.IsNullOrWhiteSpace(salesLedgerGstIn) && salesLedgerGstIn.Length >= 2)
                {
                    salesState = salesLedgerGstIn.Substring(0, 2);
                }
                return customerState.Equals(salesState);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking isSameState. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Deserialises a GSTR-1 JSON file with Json.NET and flattens it into a table of ten string
        /// columns. b2b invoices give one row per item, carrying the recipient GSTIN, invoice
        /// number, date and value. An invoice without items gives a single row with blank tax
        /// columns. Each b2cs entry gives a row with rates and taxes, today's date and no invoice
        /// number or GSTIN. "Reciever Name" is never filled.
        /// </summary>
        private DataTable ReadGSTR1JsonFile(string gstr1JsonFilePath)
        {
            try
            {
                DataTable gstr1DataTable = new DataTable();
                GSTR1JsonDataEntity gstr1JsonData = JsonConvert.DeserializeObject<GSTR1JsonDataEntity>(fileUtility.ReadFile(gstr1JsonFilePath));

                gstr1DataTable.Columns.Add("GSTIN/UIN of Recipient");
                gstr1DataTable.Columns.Add("Reciever Name");
                gstr1DataTable.Columns.Add("Invoice Number");
                gstr1DataTable.Columns.Add("Invoice Date");
                gstr1DataTable.Columns.Add("Invoice Value");
                gstr1DataTable.Columns.Add("Taxable Value");
                gstr1DataTable.Columns.Add("Rate");
                gstr1DataTable.Columns.Add("Integrated Tax");
                gstr1DataTable.Columns.Add("Central Tax");
                gstr1DataTable.Columns.Add("State/UT Tax");

                if (gstr1JsonData != null && gstr1JsonData.b2b != null && gstr1JsonData.b2b.Any())
                {
                    foreach (B2b b2bEntry in gstr1JsonData.b2b)
                    {
                        if (b2bEntry != null && b2bEntry.inv != null && b2bEntry.inv.Any())
                        {
                            foreach (Inv1 invoice in b2bEntry.inv)
                            {
                                DataRow dataRow = gstr1DataTable.NewRow();
                                dataRow["Invoice Date"] = invoice.idt;
                                dataRow["Invoice Number"] = invoice.inum;
                                dataRow["Invoice Value"] = invoice.val;
                                dataRow["GSTIN/UIN of Recipient"] = b2bEntry.ctin;

                                if (invoice.itms != null && invoice.itms.Any())
                                {
                                    // Each item of the invoice becomes a row of its own with the
                                    // invoice's values; the loader merges the rows of one invoice.
                                    foreach (var item in invoice.itms)
                                    {
                                        dataRow["Rate"] = item.itm_det.rt;
                                        dataRow["Taxable Value"] = item.itm_det.txval;
                                        dataRow["Integrated Tax"] = item.itm_det.iamt;
                                        dataRow["Central Tax"] = item.itm_det.camt;
                                        dataRow["State/UT Tax"] = item.itm_det.samt;
                                        // ItemArray is a copy of the values, so each item adds a
                                        // new row while dataRow is reused for the next item.
                                        // dataRow itself is never added in this branch, which is
                                        // why continue skips the Rows.Add below.
                                        gstr1DataTable.Rows.Add(dataRow.ItemArray);
                                    }
                                    continue;
                                }
                                gstr1DataTable.Rows.Add(dataRow);
                            }
                        }
                    }
                }

                if (gstr1JsonData != null && gstr1JsonData.b2cs != null && gstr1JsonData.b2cs.Any())
                {
                    foreach (B2cs b2csEntry in gstr1JsonData.b2cs)
                    {
                        if (b2csEntry != null)
                        {
                            DataRow dataRow = gstr1DataTable.NewRow();
                            dataRow["Invoice Date"] = DateTime.Now.Date;
                            dataRow["Rate"] = b2csEntry.rt;
                            dataRow["Taxable Value"] = b2csEntry.txval;
                            dataRow["Integrated Tax"] = b2csEntry.iamt;
                            dataRow["Central Tax"] = b2csEntry.camt;
                            dataRow["State/UT Tax"] = b2csEntry.samt;
                            gstr1DataTable.Rows.Add(dataRow);
                        }
                    }
                }

                return gstr1DataTable;
            }
            catch (Exception exception)
            {
                _logger.Error("Excpetion while reading GSTR 1 sheet. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Scans header row 1 and stores the 1-based column of each known header in the shared
        /// index fields. There is no break, so a repeated header keeps its last position. A header
        /// that is missing leaves its field unchanged. As in the round-off handler, RoundOff is set
        /// to the column left of Total.
        /// </summary>
        private void SetColumnIndex()
        {
            try
            {
                int totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < totalColumns; i++)
                {
                    string headerText = salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText;

                    if ("Customer_GSTIN".Equals(headerText))
                    {
                        customerGstInColumnIndex = i + 1;
                    }
                    if ("Customer_Name".Equals(headerText))
                    {
                        customerNameColumnIndex = i + 1;
                    }
                    if ("Invoice_Date".Equals(headerText))
                    {
                        invoiceDateColumnIndex = i + 1;
                    }
                    if ("Invoice_Number".Equals(headerText))
                    {
                        invoiceNumberColumnIndex = i + 1;
                    }
                    if ("Place_of_Supply".Equals(headerText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
                    }
                    if ("Receiver_Name".Equals(headerText))
                    {
                        receiverNameColumnIndex = i + 1;
                    }
                    if ("Status".Equals(headerText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("StatusComments".Equals(headerText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                    if ("Total".Equals(headerText))
                    {
                        totalColumnIndex = i + 1;
                        roundOffColumnIndex = i;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting column index. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Gives the grid enough rows for a table. A table larger than DefaultRowCount gets its row
        /// count plus 10, and otherwise the default is kept. With a default of 100, 250 rows give
        /// 260, while 80 rows or a null table give 100.
        /// </summary>
        private int GetMaxRowCount(DataTable dt)
        {
            try
            {
                if (dt != null && dt.Rows.Count > salesSpreadSheet.DefaultRowCount)
                {
                    return dt.Rows.Count + 10;
                }
                return salesSpreadSheet.DefaultRowCount;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion
    }
}
