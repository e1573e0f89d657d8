/*
 * Keeps a Syncfusion sales spreadsheet consistent as the user pastes or edits cells, and sets up
 * its validation and dropdowns from a template. The paste and end-edit handlers locate columns by
 * their header text, then for each changed cell fill GSTIN and place of supply from the customer,
 * flag unknown customer ledgers with a cell comment, and recompute the row's round-off and total
 * before refreshing the record-count and amount labels. The column index fields are shared form
 * state, refreshed by header scans before use and compared against -1 to mean absent. Setup
 * methods attach date, decimal and list validation to data rows. A progress bar reports the work
 * while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using ExceptionUtility = global::Utility.ExceptionUtility;

namespace JaldeTix
{
    public partial class SalesForm : Form
    {
        #region PROPERTIES
        /// <summary>
        /// Action text that progressBar_ValueChanged shows, alone or followed by a processed-count
        /// message.
        /// </summary>
        public string ActionName { get; set; }
        /// <summary>
        /// Denominator for the "n out of m records" progress text; the bar is full once its value
        /// reaches this count.
        /// </summary>
        public int TotalRecordsCount { get; set; }
        #endregion

        #region CUSTOM EVENTS

        /// <summary>
        /// Revalidates every cell in a pasted block, one cell at a time in row-major order, then
        /// refreshes both summary labels once at the end rather than per cell.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // Raised for the whole handler; the finally block clears it on every exit path,
                // including the two early returns below.
                copyPasteEventTriggered = true;
                // Pastes that start in the header rows are ignored entirely, even if the block
                // extends into data rows.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                if (!doRunTimeChecks)
                {
                    return;
                }

                // Only a cell block is processed; any other kind of target range falls through
                // with the flag still reset in finally.
                if (e.TargetRange.IsCells)
                {
                    int rowIndexTop = e.TargetRange.Top;
                    int rowIndexBottom = e.TargetRange.Bottom;
                    int colIndexLeft = e.TargetRange.Left;
                    int colIndexRight = e.TargetRange.Right;

                    // The total is the number of pasted rows, e.g. a paste into rows 5 to 9 gives
                    // 5.
                    ShowProgressBar(actionName: "Data Validation is in progress", totalRecordsCount: rowIndexBottom - rowIndexTop + 1, isFullMessage: false);

                    // Headers are rescanned first so the per-cell helpers compare against the
                    // sheet's current column positions.
                    SetColumnIndexes();
                    for (int rowIndex = rowIndexTop; rowIndex <= rowIndexBottom; rowIndex++)
                    {
                        for (int colIndex = colIndexLeft; colIndex <= colIndexRight; colIndex++)
                        {
                            // DisplayText is read here, the formatted text as shown, whereas the
                            // end-edit handler reads the raw Value.
                            string newValue = salesSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].DisplayText;

                            // The customer fill-in runs before the summary so that a pasted
                            // customer name updates GSTIN and place of supply before any totals
                            // are recomputed.
                            PopulateGstInAndPlaceOfSupplyFromCustomerName(rowIndex, colIndex, newValue);
                            HighlightMissingCustomerName(rowIndex, colIndex, newValue);
                            PopulateRunningSummary(rowIndex, colIndex, newValue);
                        }
                    }

                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                // Errors from any helper are rethrown by that helper and end up here, where they
                // are logged and shown without stopping the form.
                string errMessage = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMessage);
                ShowErrorMessage(errMessage, false);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Runs the same checks as the paste handler for a single edited cell, skipping them when
        /// runtime checks are switched off or the cell lies above the data rows.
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

                // Status and StatusComments edits get their own progress text; the same three
                // helpers still run for them afterwards.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar(actionName: $"Refreshing Status Column for row # {e.RowcolumnIndex.RowIndex}", totalRecordsCount: 1, isFullMessage: true);
                }
                else
                {
                    ShowProgressBar(actionName: $"Data Validation is in progress for row # {e.RowcolumnIndex.RowIndex}.", totalRecordsCount: 1, isFullMessage: true);
                }

                // With a total of one, a single increment takes the bar straight to full.
                IncrementProgressBarValue(1);
                SetColumnIndexes();
                string newValue = salesSpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].Value;
                
                HighlightMissingCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                PopulateRunningSummary(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string errMessage = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMessage);
                ShowErrorMessage(errMessage, false);
            }
        }

        /// <summary>
        /// Only acts when the edited column is the customer name column; for any other column it
        /// does nothing. A known customer with a ledger entry copies that ledger's GSTIN and state
        /// into the row; an empty or unknown name clears both cells.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (customerNameColumnIndex.Equals(colIndex))
                {
                    // The lookup key is the cell text exactly as entered, so any difference in
                    // spelling from the map key falls to the clearing branch below.
                    if (!string.IsNullOrWhiteSpace(newValue) && CustomerNameToGSTINMap.ContainsKey(newValue) && CustomerNameToGSTINMap[newValue] != null)
                    {
                        string stateGSTIN = string.Empty;
                        string state = string.Empty;


                        Ledger matchedLedger = CustomerNameToGSTINMap[newValue];
                        stateGSTIN = matchedLedger.PartyGSTIN;
                        state = matchedLedger.State;

                        // A ledger with a blank GSTIN still overwrites the cell with an empty
                        // string, so a stale GSTIN from an earlier customer never survives a
                        // change of customer.
                        if (!string.IsNullOrWhiteSpace(stateGSTIN))
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = stateGSTIN;
                            // Each cell written through the sheet model is invalidated so the grid
                            // repaints it immediately.
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }
                        else
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(state))
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = state;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);

                        salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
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
        /// Counts records as the index of the last non-blank data row, so blank rows in the middle
        /// still count. Example: data starting at row 3 with row 7 as the last non-blank row gives
        /// 7 - 3 + 1 = 5.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                int totalColumnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count(); //figure out total column which has value

                // Starting one row above the data means a sheet with no filled rows shows 0.
                int MaxfilledRowIndex = actualDataStartRow - 1;
                // Scans through rowCount inclusive, checking columns 1 through the used-range
                // column count of each row.
                for (int i = actualDataStartRow; i < rowCount + 1; i++)
                {
                    if (!salesSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumnCount].IsBlank)
                    {
                        MaxfilledRowIndex = i;
                    }
                }

                lblTotalRecord.Text = $"Total Records: {MaxfilledRowIndex - actualDataStartRow + 1}";
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Adds up the Total column over the data rows and shows the sum as local currency; cells
        /// that do not parse as decimals, including blanks, are skipped. With no grid rows the
        /// label is left unchanged.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    decimal totalAmount = 0;

                    for (int i = actualDataStartRow; i < rowCount + 1; i++)
                    {
                        if (decimal.TryParse(salesSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value, out decimal currentValue))
                        {
                            totalAmount += currentValue;
                        }
                    }

                    string totalAmountStr = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = $"Total Amount: {totalAmountStr}";
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting total records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Finds each needed column by exact header text in the second sheet row. Rows and Columns
        /// are zero-based here while Range is one-based, hence the i + 1. There is no break, so a
        /// duplicated header ends with the index of its last occurrence, and a header that is not
        /// found leaves its field at the previous value.
        /// </summary>
        private void SetColumnIndexes()
        {
            try
            {
                int totalColumnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count(); //figure out total column which has value

                /// Header should be on second row
                for (int i = 0; i < totalColumnCount; i++)
                {
                    if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        salesChildVoucherTypeColumnIndex = i + 1;
                    }
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                    if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerGstInColumnIndex = i + 1;
                    }
                    if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
                    }
                    if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = i + 1;
                    }
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // The round-off column is taken to sit immediately left of Total. Example:
                        // "Total" at zero-based i = 7 gives totalColumnIndex 8 and
                        // roundOffColumnIndex 7.
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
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
        /// Rescans the Narration and Total headers, then applies a two-decimal number format to
        /// every cell from the Narration column through the Total column inclusive.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                int totalColumnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count(); //figure out total column which has value

                /// Header should be on second row
                for (int i = 0; i < totalColumnCount; i++)
                {
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }

                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }
                }

                if (narrationColumnIndex != -1 && totalColumnIndex != -1)
                {
                    // Rows run from actualDataStartRow up to rowCount - 1.
                    for (int rIndex = actualDataStartRow; rIndex < rowCount; rIndex++)
                    {
                        for (int cIndex = narrationColumnIndex; cIndex <= totalColumnIndex; cIndex++)
                        {
                            salesSpreadSheet.ActiveSheet.Range[rIndex, cIndex].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting number format. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }

        }

        /// <summary>
        /// Recomputes one row's round-off and total after an amount cell changes, using the
        /// round-off mode shown on splitRoundOffButton.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                // Acts only for columns strictly between Narration and round-off, where the header
                // text in sheet row 1 is not "Total".
                if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 &&
                    currentColumnIndex > narrationColumnIndex && currentColumnIndex < roundOffColumnIndex &&
                    !"Total".Equals(salesSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) && rowCount > 0)
                {
                    decimal sum = 0;
                    /// Runnning summary shuold not include "Total" column and ROUND OFF
                    for (int cIndex = narrationColumnIndex; cIndex < roundOffColumnIndex; cIndex++)
                    {
                        // The edited cell is skipped here and added separately below through
                        // RoundingCellValue, so it is rounded before it joins the sum. Example:
                        // Narration in column 5, round-off in 9, edit in 7: columns 5, 6 and 8 are
                        // summed as displayed, then the rounded value of column 7 is added.
                        if (cIndex != currentColumnIndex)
                        {
                            // Cells that do not parse, such as blank cells or text in the
                            // Narration column itself, add nothing.
                            if (decimal.TryParse(salesSpreadSheet.ActiveSheet.Range[currentRowIndex, cIndex].DisplayText, out decimal decimalValue))
                            {
                                sum = sum + decimalValue;
                            }
                        }
                    }

                    //Rounding the available decimal value to required decimal place and applying round to get actual value
                    decimal currentValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    sum += currentValue;

                    // Splits the row sum into a round-off adjustment and a final total according
                    // to the current round-off mode; both results are written back as plain
                    // decimal strings.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), sum, out decimal total, out decimal roundOffValue);

                    salesSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffValue.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = total.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating running summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Marks a customer name cell with a comment when its name is not among the sales party
        /// ledgers, and removes an existing comment once the name matches. The column is recognised
        /// by the header in sheet row 2, not by customerNameColumnIndex. Nothing happens if the
        /// ledger map has no sales party entry.
        /// </summary>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, string customerName)
        {
            try
            {
                if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                    {
                        List<Ledger> supplierNames = ledgersMap["SalesPartyNameLedgers"];

                        bool isValidledger = false;
                        foreach (Ledger supplierName in supplierNames)
                        {
                            // An empty name counts as valid, so clearing a cell removes its
                            // warning instead of adding one; names are compared after upper-casing
                            // both sides.
                            if (string.IsNullOrWhiteSpace(customerName) ||
                                (supplierName != null && !string.IsNullOrWhiteSpace(supplierName.Name) &&
                                customerName.ToUpper().Equals(supplierName.Name.ToUpper())))
                            {
                                // An empty name takes this branch only when the ledger list has at
                                // least one entry, since the check sits inside the loop.
                                isValidledger = true;
                                break;
                            }
                        }

                        if (!isValidledger)
                        {
                            // AddComment is called each time a name fails, so a repeated failing
                            // edit sets the warning text again.
                            salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = $"Ledger does not exists in tally.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            salesSpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            salesSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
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
        /// Blocks editing of any cell whose row-2 header is Status or StatusComments, at any row
        /// index; setting Cancel stops the editor from opening.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(salesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                        "StatusComments".Equals(salesSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string errMessage = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMessage);
                ShowErrorMessage(errMessage, false);
            }
        }
        #endregion

        /// <summary>
        /// Applies validation only when the grid has rows, setting up the date column before the
        /// amount columns.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    /// INVOICE DATE
                    SetInvoiceDateColumnDataType();

                    /// SET LEDGERS COLUMN DATA TYPE
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting data type on sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Restricts every cell after Narration up to and including Total to decimal input, for
        /// rows actualDataStartRow through rowCount.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // The column count comes from the second row of the used range.
                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < columnCount; i++)
                {
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }

                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                }

                // A missing column is reported to the user and no validation is applied.
                if (narrationColumnIndex == -1)
                {
                    ShowErrorMessage("Narration column does not exists.", true);
                    return;
                }

                if (totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }


                for (int cIndex = narrationColumnIndex + 1; cIndex <= totalColumnIndex; cIndex++)
                {
                    for (int rIndex = actualDataStartRow; rIndex < rowCount + 1; rIndex++)
                    {
                        IDataValidation validation = salesSpreadSheet.ActiveSheet.Range[rIndex, cIndex].DataValidation;
                        validation.AllowType = ExcelDataType.Decimal;
                        validation.ErrorBoxText = "Only Decimal Values are allowed.";
                        validation.ErrorBoxTitle = "Error";
                        validation.ErrorStyle = ExcelErrorStyle.Stop;
                        // The lower bound is decimal.MinValue, so the comparison itself admits
                        // every decimal and the effective rule is the type check; the Stop style
                        // rejects anything else.
                        validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        validation.FirstFormula = decimal.MinValue.ToString();
                        validation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting ledger columns data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Limits the invoice date column to date input using the same any-value rule, with
        /// serial 1 (the first spreadsheet date) as the lower bound.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < columnCount; i++)
                {
                    // Unlike the other header scans, this one stops at the first match.
                    if ("Invoice_Date".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = i + 1;
                        break;
                    }
                }

                if (invoiceDateColumnIndex == -1)
                {
                    ShowErrorMessage("Invoice_Date column does not exists.", true);
                    return;
                }

                // One validation per row, for rows actualDataStartRow through rowCount.
                for (int rIndex = actualDataStartRow; rIndex < rowCount + 1; rIndex++)
                {
                    IDataValidation validation = salesSpreadSheet.ActiveSheet.Range[rIndex, invoiceDateColumnIndex].DataValidation;
                    validation.AllowType = ExcelDataType.Date;
                    validation.ErrorBoxText = "Only Date values are allowed.";
                    validation.ErrorBoxTitle = "Error";
                    validation.ErrorStyle = ExcelErrorStyle.Stop;
                    validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    validation.FirstFormula = "1";
                    validation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting invoice date column data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Reloads the template into the on-screen sheet, then rebuilds the dropdown lists and
        /// clears the summary labels. PopulateSalesChildVoucherTypes has to run before
        /// SetSalesChildVoucherNameDropdownValues, which reads the list it fills.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                /// Reset the original csv template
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
            catch (Exception ex)
            {
                string errMessage = "Exception while resetting the sales spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMessage);
                ShowErrorMessage(errMessage, false);
            }
        }

        /// <summary>
        /// Works on a separate XlsIO copy of the template file rather than the on-screen sheet: it
        /// writes the sorted child voucher types to a hidden helper sheet, points a list validation
        /// on the Voucher_Type column at them, and saves the file back over the template path. The
        /// sheet shown on screen picks this up only when the template is opened again.
        /// </summary>
        private void SetSalesChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    //Load the spreadsheet
                    application.Workbooks.Add(CsvTemplateFilePath);

                    //Load first workbook  
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();

                    int rowStartIndex = actualDataStartRow;
                    int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                    int columnIndex = -1;

                    if (rowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();

                        /// Header should be on second row
                        for (int j = 1; j < columnCount; j++)
                        {
                            // The header row is the row just above the data rows in one-based
                            // terms; matching ignores case and checks columns 1 through
                            // columnCount - 1.
                            if ("Voucher_Type".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, j].Value.ToUpper()))
                            {
                                columnIndex = j;
                                break;
                            }
                        }
                    }

                    if (columnIndex != -1)
                    {
                        // The validated range spans from the first data row down to the on-screen
                        // grid's row count, applied to the template copy.
                        IDataValidation validation = worksheet.Range[rowStartIndex, columnIndex, rowCount, columnIndex].DataValidation;
                        // Sorts the shared list in place, so later readers see it in sorted order.
                        salesChildVoucherTypes.Sort();

                        if (workbook.Worksheets.Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }
                        IWorksheet existingWorksheet = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        //clear old data
                        existingWorksheet.Clear();
                        existingWorksheet.Visibility = WorksheetVisibility.Hidden;

                        // With no voucher types the helper sheet stays empty and the validation is
                        // left untouched, but the file is still saved.
                        if (salesChildVoucherTypes.Count > 0)
                        {
                            int lastCellRow = existingWorksheet.UsedRange.Rows.Count();

                            IRange activeCell = existingWorksheet.Range;

                            //Copy contents to used range of another worksheet.  
                            int rIndex = 0;
                            foreach (string salesChildVoucherType in salesChildVoucherTypes)
                            {
                                // Values go into column A starting at row 1, one per row, e.g.
                                // three types fill A1 to A3 and the validation range becomes
                                // A1:A3.
                                rIndex++;
                                activeCell[rIndex, 1].Value = salesChildVoucherType;
                            }

                            lastCellRow = existingWorksheet.UsedRange.Rows.Count();
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = existingWorksheet.UsedRange[1, 1, lastCellRow, 1];
                            // The error box is off, so the list only suggests values and does not
                            // reject other input.
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting inventory name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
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
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting the summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// The button's text names the current round-off mode passed to GetRoundOffAndTotalValues.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting current round off value. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Offers to save unsaved sheet data before the form closes. Answering No closes without
        /// saving, while a failed save after Yes cancels the close so the data is not lost.
        /// </summary>
        private void SalesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                //Check for unsaved data.
                if (uiHelper.HasWorkSheetUnSavedData(salesSpreadSheet, actualDataStartRow - 2, actualDataStartRow))
                {
                    if (DialogResult.Yes.Equals(MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)))
                    {
                        if (uiHelper.SaveXlsxFile(salesSpreadSheet))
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
            catch (Exception ex)
            {
                string errMessage = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMessage);
                ShowErrorMessage(errMessage, false);
            }
        }

        /// <summary>
        /// Batch form of HighlightMissingCustomerName that checks every non-blank data row,
        /// locating the column by header scan; rows run up to RowCount - 1 and blank rows are
        /// skipped, so their comments are left as they are.
        /// </summary>
        private void HighlightMissingCustomerNames()
        {
            try
            {
                if (salesSpreadSheet.ActiveGrid.RowCount == 0)
                {
                    return;
                }

                int totalColumnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalColumnCount; i++)
                {
                    if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = i + 1;
                    }
                }

                if (customerNameColumnIndex != -1)
                {
                    for (int r = actualDataStartRow; r < salesSpreadSheet.ActiveGrid.RowCount; r++)
                    {
                        if (!salesSpreadSheet.ActiveSheet.Range[r, 1, r, totalColumnCount].IsBlank)
                        {
                            // Reads the raw Value, and an empty name is treated as valid in the
                            // same way as in the single-cell check.
                            string customerName = salesSpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].Value;
                            if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                            {
                                List<Ledger> supplierNames = ledgersMap["SalesPartyNameLedgers"];

                                bool isValidledger = false;
                                foreach (Ledger supplierName in supplierNames)
                                {
                                    if (string.IsNullOrWhiteSpace(customerName) ||
                                        (supplierName != null && !string.IsNullOrWhiteSpace(supplierName.Name) &&
                                        customerName.ToUpper().Equals(supplierName.Name.ToUpper())))
                                    {
                                        isValidledger = true;
                                        break;
                                    }
                                }

                                if (!isValidledger)
                                {
                                    salesSpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].AddComment().Text = $"Ledger does not exists in tally.";
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(r, customerNameColumnIndex);
                                }
                                else if (salesSpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].Comment != null)
                                {
                                    salesSpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].Comment.Remove();
                                    salesSpreadSheet.ActiveGrid.InvalidateCell(r, customerNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while highlighting missing supplier names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Sets the switch that the paste and end-edit handlers check before doing any validation.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string errMessage = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMessage);
                ShowErrorMessage(errMessage, false);
            }

        }

        /// <summary>
        /// Selects whether the progress text is ActionName alone or the processed-count message.
        /// </summary>
        public bool IsFullMessage { get; set; }

        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // Failures here are logged but not rethrown, so a progress bar error never
                // interrupts validation.
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// A blank action name keeps the previous ActionName and only resets the bar to zero.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the bar's caption on each value change. Example: ActionName "X", value 3 of 10
        /// gives "X: 3 out of 10 records are processed."; at 10 or above, "Refreshing.." is
        /// appended. Setting Handled makes the control show this text.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else
                {
                    if (progressBar.Value < TotalRecordsCount)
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
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }
    }
}
