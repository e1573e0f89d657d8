/*
 * Prepares the purchase-with-inventory spreadsheet after a workbook loads and keeps its computed
 * columns current while the user edits. Columns are found by matching header text in row 2 (row 1
 * holds group names such as "Duties and Taxes"), and their 1-based positions are stored in shared
 * index fields that the code treats as not found while they hold -1. The load handler applies date
 * and decimal validation, cell events and "0.00" formats before loading entities;
 * PopulateRunningSummary then relies on those index fields to rewrite a row's round-off and total
 * after an edit. Other methods fill a voucher-type dropdown in the template file on disk and
 * insert columns for tax ledgers that the entities use but the sheet lacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BusinessEntity;
using DeviceManagerUtility;
using log4net;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Spreadsheet;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Utility.Interface;
using Utility;
using Syncfusion.Windows.Forms.CellGrid;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryForm : Form
    {
        /// <summary>
        /// Recomputes the round-off and total cells of one row after the cell at
        /// currentRowIndex/currentColumnIndex changes. It adds up the row's cells from
        /// Inventory_Amount up to, but not including, the round-off column. It then passes that sum
        /// to numberUtility together with the current round-off setting and writes back the two
        /// results.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                // The row count serves only to skip an empty grid.
                int currentRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;

                // Runs only when all five index fields are set and the edited column is quantity,
                // rate, discount, or lies in the amount range [Inventory_Amount, round-off). The
                // total column is not checked here, so totalColumnIndex must already have been
                // found by the setup methods.
                if (inventoryAmountColumnIndex != -1 && roundOffColumnIndex != -1 && discountColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1 && (currentColumnIndex.Equals(inventoryQtyColumnIndex) || currentColumnIndex.Equals(inventoryRateColumnIndex) || currentColumnIndex.Equals(discountColumnIndex) || (currentColumnIndex >= inventoryAmountColumnIndex && currentColumnIndex < roundOffColumnIndex)))
                {
                    // Columns whose row 1 header reads "Total" are left alone.
                    if (!"Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) && currentRowCount > 0)
                    {
                        decimal summaryTotalAmountValue = decimal.Zero;

                        // Example: with Inventory_Amount at column 5 and round-off at column 9,
                        // columns 5 to 8 are summed.
                        for (int runningSummaryColumnIndex = inventoryAmountColumnIndex; runningSummaryColumnIndex < roundOffColumnIndex; runningSummaryColumnIndex++)
                        {
                            decimal cellAmountValue; 
                            // The edited column is skipped here, and cells whose displayed text is
                            // empty or not a number add nothing.
                            if (runningSummaryColumnIndex != currentColumnIndex && decimal.TryParse(purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, runningSummaryColumnIndex].DisplayText, out cellAmountValue))
                            {
                                summaryTotalAmountValue = summaryTotalAmountValue + cellAmountValue;
                            }
                        }

                        // For a quantity, rate or discount edit only the other amount cells count.
                        // For an edit inside the amount range, the edited cell is added back
                        // through RoundingCellValue at 2 places. Example: other cells 100.25 and
                        // 20 plus an edited value of 30 give a sum of 150.25.
                        if (!(currentColumnIndex.Equals(inventoryQtyColumnIndex) || currentColumnIndex.Equals(inventoryRateColumnIndex) || currentColumnIndex.Equals(discountColumnIndex)))
                        {
                            decimal cellValue = RoundingCellValue(currentRowIndex, currentColumnIndex, 2);
                            summaryTotalAmountValue = summaryTotalAmountValue + cellValue;
                        }

                        // Both results come back as out values. The round-off goes to the
                        // round-off column and the total goes to the Total column, each stored as
                        // a string.
                        numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), summaryTotalAmountValue, out decimal totalValue, out decimal roundOffTotalValue);

                        // Each write is followed by InvalidateCell so the grid repaints the new
                        // value.
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffTotalValue.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = totalValue.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // The error is logged and rethrown, so the caller decides how the failure reaches
                // the user.
                throw;
            }
        }

        /// <summary>
        /// Cancels editing for any cell whose column header in row 2 is "Status" or
        /// "StatusComments", which keeps those columns read-only in the grid.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                // The header is read from row 2 of the edited cell's column, whatever row is being
                // edited.
                if ("Status".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) || "StatusComments".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                string message = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                // As an event handler it logs and shows the error instead of rethrowing it.
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Finds the Invoice_Date column by its row 2 header and attaches date validation with a
        /// Stop error box to each data row of that column.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                // A sheet with no used rows returns at once, and invoiceDateColumnIndex keeps
                // whatever value it held before.
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int currentRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (currentRowCount > 0)
                {

                    // The loop bound is the column count of the used range's second row, while the
                    // match reads the sheet's 0-based Rows[1].Columns. The +1 turns it into a
                    // 1-based column: a match at Columns[3] stores column 4.
                    int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int currentColumnIndex = 0; currentColumnIndex < columnCount; currentColumnIndex++)
                    {
                        if ("Invoice_Date".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                        {
                            invoiceDateColumnIndex = currentColumnIndex + 1;
                            break;
                        }
                    }

                    // The field is not reset before the scan, so this message appears only if no
                    // earlier scan stored a column either.
                    if (invoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Invoice_Date column does not exists.", true);
                        return;
                    }

                    // Rows run from actualDataStartRow through currentRowCount inclusive.
                    for (int rowIndex = actualDataStartRow; rowIndex < (currentRowCount + 1); rowIndex++)
                    {
                        IDataValidation dataValidation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Date;
                        dataValidation.ErrorBoxText = "Only Date values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // With serial 1 (the first spreadsheet date) as the lower bound, every
                        // date passes the comparison. In practice the rule only enforces that the
                        // cell holds a date.
                        dataValidation.FirstFormula = "1";
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Finds the Total, Inventory_Amount, Inventory_Qty, Inventory_Rate and Discount columns by
        /// their row 2 headers and attaches decimal validation to their data rows. Every column
        /// from Inventory_Amount through Total, including any ledger columns between them, gets the
        /// same rule.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {

                // The grid row count is read before the empty-sheet check; it bounds every
                // validation loop below at currentRowCount inclusive.
                int currentRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // A header that appears twice keeps its rightmost column, because the scan does
                // not stop at the first match.
                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int currentColumnIndex = 0; currentColumnIndex < columnCount; currentColumnIndex++)
                {
                    if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                    {
                        totalColumnIndex = currentColumnIndex + 1;
                    }

                    if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = currentColumnIndex + 1;
                    }

                    if ("Inventory_Qty".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = currentColumnIndex + 1;
                    }

                    if ("Inventory_Rate".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = currentColumnIndex + 1;
                    }

                    if ("Discount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                    {
                        discountColumnIndex = currentColumnIndex + 1;
                    }
                }

                // The checks run in this order, and the first missing header shows its message and
                // ends the method with no validation applied.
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

                // Both ends are inclusive, so the Total column itself also gets the decimal rule.
                for (int columnIndex = inventoryAmountColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < (currentRowCount + 1); rowIndex++)
                    {
                        IDataValidation dataValidation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // A lower bound of decimal.MinValue lets any decimal pass, so this rule
                        // only rejects non-numeric input.
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                if (inventoryQtyColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < (currentRowCount + 1); rowIndex++)
                    {
                        IDataValidation dataValidation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                if (inventoryRateColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < (currentRowCount + 1); rowIndex++)
                    {
                        IDataValidation dataValidation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                if (discountColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < (currentRowCount + 1); rowIndex++)
                    {
                        IDataValidation dataValidation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Discount alone has a lower bound of zero, so a negative discount is
                        // stopped by the error box.
                        dataValidation.FirstFormula = decimal.Zero.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs the date setup first and then the ledger setup for a grid that has rows. The ledger
        /// step also sets the index fields that PopulateRunningSummary reads.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                int currentRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;

                // A grid with zero rows gets no validation and no column lookup.
                if (currentRowCount <= 0)
                {
                    return;
                }

                // If the date step cannot find its column it shows a message and returns normally,
                // so the ledger step still runs.
                SetInvoiceDateColumnDataType();
                SetLedgersColumnDataType();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Builds a Voucher_Type dropdown in the template file at CsvTemplateFilePath through a
        /// separate XlsIO engine, not in the grid on screen. The sorted voucher types go into a
        /// hidden sheet, a list validation on the voucher column points at that sheet's used cells,
        /// and the workbook is saved back over the same file.
        /// </summary>
        private void SetPurchaseChildVoucherNameDropdownValues()
        {
            try
            {
                // The using block disposes the engine after the save, or when an exception leaves
                // the block.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // The template file is opened as a workbook, and its first worksheet is the
                    // one searched.
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];
                    sheet.EnableSheetCalculations();

                    int currentRow = actualDataStartRow;
                    int currentRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int purchaseChildVoucherColumn = -1;

                    if (currentRowCount > 0)
                    {
                        int columnCount = sheet.UsedRange.Columns.Count();

                        // Columns 1 to columnCount - 1 are checked, and the header is read from
                        // the row just above actualDataStartRow.
                        for (int columnNumber = 1; columnNumber < columnCount; columnNumber++)
                        {
                            // Both sides are upper-cased, so the header match ignores case.
                            if ("Voucher_Type".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, columnNumber].Value.ToUpper()))
                            {
                                purchaseChildVoucherColumn = columnNumber;
                                break;
                            }
                        }
                    }

                    if (purchaseChildVoucherColumn != -1)
                    {
                        // The validation range covers the voucher column from actualDataStartRow
                        // down to the on-screen grid's row count.
                        IDataValidation dataValidation = sheet.Range[currentRow, purchaseChildVoucherColumn, currentRowCount, purchaseChildVoucherColumn].DataValidation;

                        // Sort reorders purchaseChildVoucherTypes in place, so the list stays
                        // sorted for later callers.
                        purchaseChildVoucherTypes.Sort();

                        if (workbook.Worksheets.Where(w => "PURCHASE_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_CHILD_VOUCHER_TYPES");
                        }

                        IWorksheet voucherTypeSheet = workbook.Worksheets["PURCHASE_CHILD_VOUCHER_TYPES"];
                        // The hidden sheet is reused across calls and cleared first, so entries
                        // left by an earlier run do not stay in the dropdown source.
                        voucherTypeSheet.Clear();
                        // Hiding the sheet keeps the list source out of view while the dropdown
                        // still reads it.
                        voucherTypeSheet.Visibility = WorksheetVisibility.Hidden;

                        if (purchaseChildVoucherTypes.Count > 0)
                        {
                            int totalLedgersCount = voucherTypeSheet.UsedRange.Rows.Count();
                            IRange range = voucherTypeSheet.Range;
                            int currentRowIndex = 0;

                            foreach (string label in purchaseChildVoucherTypes)
                            {
                                currentRowIndex = currentRowIndex + 1;
                                range[currentRowIndex, 1].Value = label;
                            }

                            totalLedgersCount = voucherTypeSheet.UsedRange.Rows.Count();
                            dataValidation.AllowType = ExcelDataType.User;
                            // The source range is column A from row 1 to the last used row, one
                            // voucher type per row. Example: three types fill A1:A3.
                            dataValidation.DataRange = voucherTypeSheet.UsedRange[1, 1, totalLedgersCount, 1];
                            // With the error box off, the cell is not limited to values from the
                            // list.
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }
                    // The save runs even when no voucher column was found, rewriting the template
                    // file unchanged apart from any sheet changes.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Rescans the row 2 headers, updating the same index fields, and gives a "0.00" format to
        /// the rate, discount and Inventory_Amount-through-Total cells. A missing header only skips
        /// its own part, with no message.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int currentRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;

                // The column count comes from the whole used range, and unlike the other scans
                // this method has no empty-sheet check.
                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int currentColumnIndex = 0; currentColumnIndex < columnCount; currentColumnIndex++)
                {
                    if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = currentColumnIndex + 1;
                    }

                    if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                    {
                        totalColumnIndex = currentColumnIndex + 1;
                    }

                    if ("Inventory_Qty".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = currentColumnIndex + 1;
                    }

                    if ("Inventory_Rate".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = currentColumnIndex + 1;
                    }

                    if ("Discount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentColumnIndex].DisplayText))
                    {
                        discountColumnIndex = currentColumnIndex + 1;
                    }
                }

                // Format loops cover rows from actualDataStartRow up to, but not including,
                // currentRowCount.
                if (inventoryRateColumnIndex != -1)
                {
                    // Example: with actualDataStartRow 3 and 10 grid rows, rows 3 to 9 are
                    // formatted.
                    for (int rowIndex = actualDataStartRow; rowIndex < currentRowCount; rowIndex++)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].NumberFormat = "0.00";
                    }
                }

                if (discountColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < currentRowCount; rowIndex++)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].NumberFormat = "0.00";
                    }
                }

                if (inventoryAmountColumnIndex != -1 && totalColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < currentRowCount; rowIndex++)
                    {
                        for (int columnIndex = inventoryAmountColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs when the spreadsheet control finishes loading a workbook: it selects the first
        /// worksheet, applies the row limit and then runs the column setup.
        /// </summary>
        private void purchaseWithInventorySpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                // Each part is null-checked, so a load without worksheets skips sheet selection
                // without an exception.
                if (purchaseWithInventorySpreadSheet.Workbook != null && purchaseWithInventorySpreadSheet.Workbook.Worksheets != null && purchaseWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    purchaseWithInventorySpreadSheet.ActiveSheet = purchaseWithInventorySpreadSheet.Workbook.Worksheets[0];
                    // The first worksheet becomes the active sheet before any setup step reads
                    // ActiveSheet.
                    SetSheetMaxRowCount();
                }

                // The setup steps run only when the load produced at least one grid. Data types
                // and cell events are set before the entities are loaded.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    LoadPurchaseWithInventoryEntities();
                }
            }
            catch (Exception exception)
            {
                string message = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                // The error is logged and shown, not rethrown, so a failing setup step leaves the
                // workbook open in whatever state it reached.
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// This returns a map from ledger name (row 2) to the 1-based column index of each column
        /// whose row 1 group header is "Duties and Taxes" or "Expenses / Income". A duplicate name
        /// keeps its last column.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                // An empty used range returns this empty map.
                Dictionary<string, int> taxColumns = new Dictionary<string, int>();

                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxColumns;
                }

                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    // Rows[0] is the group row and Rows[1] is the ledger-name row, both read by
                    // 0-based column. Example: "Duties and Taxes" over "CGST" at Columns[6] maps
                    // CGST to 7.
                    if ("Duties and Taxes".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText) ||
                        "Expenses / Income".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        taxColumns[purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText] = columnIndex + 1;
                    }
                }
                return taxColumns;
            }
            catch (Exception exception)
            {
                _logger.Error("Excetpion while lgetting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Lists, in first-seen order and without repeats, the tax names used by
        /// PurchaseWithInventoryEntities that do not yet head a column in either ledger group.
        /// Example: a sheet holding CGST and entities naming CGST, SGST and SGST give [SGST].
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                List<string> taxColumnsInSheet = GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingTaxColumns = new List<string>();

                foreach (PurchaseWithInventoryEntity purchaseWithInventoryEntity in PurchaseWithInventoryEntities)
                {
                    // Null entities, and entities without tax entries, add nothing.
                    if (purchaseWithInventoryEntity != null && purchaseWithInventoryEntity.TaxEntities != null && purchaseWithInventoryEntity.TaxEntities.Any())
                    {
                        foreach (var taxEntity in purchaseWithInventoryEntity.TaxEntities)
                        {
                            // Null tax entries and blank names are skipped, and names are matched
                            // exactly, with case counting.
                            if (taxEntity != null && !string.IsNullOrWhiteSpace(taxEntity.TaxName) && !taxColumnsInSheet.Contains(taxEntity.TaxName) && !missingTaxColumns.Contains(taxEntity.TaxName))
                            {
                                missingTaxColumns.Add(taxEntity.TaxName);
                            }
                        }
                    }
                }

                return missingTaxColumns;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting missing tax ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This returns the 1-based column just after the last "Duties and Taxes" column. For
        /// example, tax columns ending at column 8 give 9. With no tax column, the result is the
        /// column just after Inventory_Amount.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                // An empty sheet returns -1 itself, not a column.
                int lastIndex = -1;

                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastIndex;
                }

                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    // Only the "Duties and Taxes" group counts here; "Expenses / Income" columns
                    // do not move the insertion point.
                    if ("Duties and Taxes".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        lastIndex = columnIndex + 1;
                    }
                }

                // Example: with no tax column and Inventory_Amount at column 5, the result is 6.
                return (lastIndex == -1 ? inventoryAmountColumnIndex : lastIndex) + 1;
            }
            catch (Exception exception)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This inserts one column of the ledger group per missing ledger after the existing tax
        /// columns and returns each new name with its 1-based column.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns(List<string> missingTaxLedgerColumns, string ledgerGroup)
        {
            try
            {
                // Keys are the ledger names in the order given, and values are the 1-based columns
                // they were placed in.
                Dictionary<string, int> addedTaxLedgerColumns = new Dictionary<string, int>();

                int rowCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                if (rowCount == 0)
                {
                    return addedTaxLedgerColumns;
                }

                // An empty sheet has already returned above, so the -1 that GetLastTaxLedgerIndex
                // gives for an empty sheet is never used as a column here.
                int totalLedgerIndex = GetLastTaxLedgerIndex();

                foreach (string missingTaxLedger in missingTaxLedgerColumns)
                {
                    // Inserting shifts the column at this position and every later column one
                    // place right. The stored index fields, such as totalColumnIndex, are not
                    // updated in this method.
                    purchaseWithInventorySpreadSheet.ActiveSheet.InsertColumn(totalLedgerIndex);

                    // Row 1 and row 2 take the style of the column to the left before the group
                    // name and ledger name are written.
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, totalLedgerIndex].CellStyle = purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, totalLedgerIndex - 1].CellStyle;
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, totalLedgerIndex].Value = ledgerGroup;
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, totalLedgerIndex);

                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, totalLedgerIndex].CellStyle = purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, totalLedgerIndex - 1].CellStyle;
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, totalLedgerIndex].Value = missingTaxLedger;
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(2, totalLedgerIndex);

                    // rowCount was taken before any insertion. Every used row, header rows
                    // included, copies its style from the neighbouring column on the left.
                    for (int currentRowIndex = 1; currentRowIndex <= rowCount; currentRowIndex++)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalLedgerIndex].CellStyle = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalLedgerIndex - 1].CellStyle;
                    }

                    // A name repeated in the input gets a column for each occurrence, but the map
                    // keeps only the last.
                    addedTaxLedgerColumns[missingTaxLedger] = totalLedgerIndex;

                    // Each new column goes right of the previous one, so the added columns keep
                    // list order. Example: a start of 9 with [SGST, IGST] puts SGST at 9 and IGST
                    // at 10.
                    totalLedgerIndex = totalLedgerIndex + 1;
                }

                return addedTaxLedgerColumns;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

    }
}
