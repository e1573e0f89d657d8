/*
 * Prepares the spreadsheet control for importing debit notes with inventory and writes upload
 * results back into it. When a workbook loads, the first worksheet becomes active. Named columns
 * are then found by their text in the second row, where the first row holds group headings such as
 * "Expenses / Income" and "Duties and Taxes", and decimal and date validation is attached to the
 * data rows. If entities are loaded and fit in the grid, missing expense and tax ledger columns
 * are inserted beside their groups, and name-to-column maps are passed on for population;
 * otherwise a new import sheet is generated. The methods share the form's one-based column index
 * fields, actualDataStartRow, DebitNotesWithInventoryEntities and ResultDataTable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using BusinessEntity;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Utility;
using Syncfusion.XlsIO;
using System.Data;
using BusinessLayer;

namespace JaldeTix.ECommerce
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        #region Methods

        /// <summary>
        /// Finds the Total, Inventory_Amount, Inventory_Qty, Inventory_Rate and Discount columns by
        /// their text in the second sheet row, stores their one-based positions in the form's index
        /// fields, and attaches decimal validation to every data row of those columns. The first
        /// required column found missing shows an error and ends the method, so no validation is
        /// applied at all in that case.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                // The grid's row count is the last sheet row that gets validation; the loops below
                // run from actualDataStartRow up to and including this value.
                int totalRows = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                // An empty used range has no header row to read, so nothing is set.
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                
                for (int column = 0; column < totalColumns; column++)
                {
                    // Position column in the row becomes sheet column column + 1, the one-based
                    // numbering Range[row, column] uses; e.g. a Total header at position 30 gives
                    // totalColumnIndex 31. If a header text appears twice, the rightmost match
                    // wins because later iterations overwrite.
                    if ("Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        totalColumnIndex = column + 1;
                    }
                    if ("Inventory_Amount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryAmountColumnIndex = column + 1;
                    }
                    if ("Inventory_Qty".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryQtyColumnIndex = column + 1;
                    }
                    if ("Inventory_Rate".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryRateColumnIndex = column + 1;
                    }
                    if ("Discount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        discountColumnIndex = column + 1;
                    }
                }

                // -1 is treated as "not found"; the checks run in this fixed order and each
                // returns after its message, so only the first missing column is reported.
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

                // Every column from Inventory_Amount through Total inclusive gets decimal
                // validation. In GenerateDataTable's order that span holds the amount, Misc
                // Expense, Income, each expense ledger, each tax ledger and Total itself. If Total
                // sits left of Inventory_Amount, the span is empty.
                for (int column = inventoryAmountColumnIndex; column <= totalColumnIndex; column++)
                {
                    for (int row = actualDataStartRow; row < totalRows + 1; row++)
                    {
                        IDataValidation dataValidation = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, column].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // decimal.MinValue as the floor with GreaterOrEqual admits any decimal,
                        // negatives included, so the rule enforces only the value type.
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                // Quantity lies outside the Amount-to-Total span (before it in GenerateDataTable's
                // order), so it gets its own pass with the same any-decimal rule.
                if (inventoryQtyColumnIndex != -1) {
                    for (int row = actualDataStartRow; row < totalRows + 1; row++)
                    {
                        IDataValidation dataValidation = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryQtyColumnIndex].DataValidation;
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
                    for (int row = actualDataStartRow; row < totalRows + 1; row++)
                    {
                        IDataValidation dataValidation = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryRateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                // Discount is the only column here whose floor is zero, so the validation box
                // rejects a negative discount.
                if (discountColumnIndex != -1)
                {
                    for (int row = actualDataStartRow; row < totalRows + 1; row++)
                    {
                        IDataValidation dataValidation = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, discountColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = decimal.Zero.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs and rethrows so the caller decides how to report the failure.
                _logger.Error($"Exception while setting ledger columns data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Writes each row of ResultDataTable back into the sheet: table row n goes to sheet row
        /// actualDataStartRow + n, so the result table must be in the same order as the sheet's
        /// data rows. Counts come back through the out parameters, and any status other than
        /// exactly "Failed" counts as a success.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                var currentRow = actualDataStartRow;

                // Counters are set before the loop so they are defined when ResultDataTable has no
                // rows; both then come back as zero.
                successCount = 0;
                failedCount = 0;

                foreach (DataRow dataRow in ResultDataTable.Rows)
                {
                    var status = dataRow["Status"].ToString();

                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].Value = status;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, statusCommentsColumnIndex].Value = dataRow["StatusComments"].ToString();
                    // Red fill for "Failed", green for anything else, with white text and a solid
                    // pattern so the fill colour is drawn.
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;
                    // Values are written through the worksheet model, so the grid cells are
                    // invalidated to repaint them.
                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, statusColumnIndex);
                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, statusCommentsColumnIndex);
                    currentRow++;

                    if ("Failed".Equals(status))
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
        /// Locates Original_Invoice_Date and DN_Date in the second row and puts date-only
        /// validation on both for every data row. Both columns must exist; the first one missing
        /// shows an error and ends the method before any validation is added.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalRows = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    int totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    
                    for (int column = 0; column < totalColumns; column++)
                    {
                        if ("Original_Invoice_Date".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            // Stored one-based like the ledger indexes; a later duplicate header
                            // overwrites an earlier one.
                            invoiceDateColumnIndex = column + 1;
                        }

                        if ("DN_Date".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            dnDateColumnIndex = column + 1;
                        }
                    }

                    if (invoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Original_Invoice_Date column does not exists.", true);
                        return;
                    }

                    if (dnDateColumnIndex == -1)
                    {
                        ShowErrorMessage("DN_Date column does not exists.", true);
                        return;
                    }


                    // One pass covers both date columns over the same row range the ledger
                    // validation uses: actualDataStartRow through the grid's row count.
                    for (int row = actualDataStartRow; row < totalRows + 1; row++)
                    {
                        IDataValidation dataValidation = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Date;
                        dataValidation.ErrorBoxText = "Only Date values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Serial 1 (the first spreadsheet date) as the floor means the only rule
                        // enforced is that the value is a date.
                        dataValidation.FirstFormula = "1";
                        dataValidation.ShowPromptBox = true;

                        IDataValidation dataValidationDnDate = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, dnDateColumnIndex].DataValidation;
                        dataValidationDnDate.AllowType = ExcelDataType.Date;
                        dataValidationDnDate.ErrorBoxText = "Only Date values are allowed.";
                        dataValidationDnDate.ErrorBoxTitle = "Error";
                        dataValidationDnDate.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidationDnDate.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidationDnDate.FirstFormula = "1";
                        dataValidationDnDate.ShowPromptBox = true;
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
        /// Runs the date setup before the ledger setup. A missing column inside either only returns
        /// from that method after its own error, so the other still runs.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                // An empty grid has no rows to validate.
                if (debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();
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
        /// Runs when a workbook is opened in the spreadsheet control. It activates the first
        /// worksheet, then, if grids were created, prepares the sheet and imports or generates
        /// data. Errors are logged and shown rather than rethrown, so this handler is where
        /// exceptions from the methods below end up.
        /// </summary>
        private void debitNotesWithInventorySpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                //set the first sheet as the active sheet
                if (debitNotesWithInventorySpreadSheet.Workbook != null && debitNotesWithInventorySpreadSheet.Workbook.Worksheets != null && debitNotesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // Every step below works on ActiveSheet, so the first sheet must be active
                    // before they run.
                    debitNotesWithInventorySpreadSheet.ActiveSheet = debitNotesWithInventorySpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }

                //Performing data refine and data verification
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // These steps run only when at least one grid is loaded. Validation and
                    // formats are set before LoadDebitNotesWithInventoryEntities inserts any
                    // ledger columns.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();

                    LoadDebitNotesWithInventoryEntities();
                }
            }
            catch (Exception ex)
            {
                // The full exception detail is both logged and shown to the user.
                string errorMessage = $"Excetpion while handling workbook loaded event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);

                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Maps each expense ledger name to its one-based column. A column qualifies when its
        /// first-row heading is exactly "Expenses / Income", and its second-row text is the ledger
        /// name; e.g. a heading at position 22 with "Freight" below gives Freight → 23. An empty
        /// sheet yields an empty map, and a repeated name keeps its rightmost column.
        /// </summary>
        private Dictionary<string, int> GetExpenseColumnsInSheet()
        {
            try
            {
                var columnWithDataTypeMetadata = new Dictionary<string, int>();
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return columnWithDataTypeMetadata;
                }

                var totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    var headerCell = debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i];
                    if ("Expenses / Income".Equals(headerCell.DisplayText))
                    {
                        var dataColumnCell = debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i];
                        columnWithDataTypeMetadata[dataColumnCell.DisplayText] = i + 1;
                    }
                }

                return columnWithDataTypeMetadata;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Excetpion while getting all expense columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Collects the expense ledger names that entities use but the sheet has no column for,
        /// each once, in the order first met across all entities. Null entities, empty expense
        /// lists and blank names are skipped. Matching is exact string comparison, so names that
        /// differ only in case are treated as different.
        /// </summary>
        private List<string> GetMissingExpenseLedgerColumns()
        {
            try
            {
                List<string> existingExpenselLedgerNames = this.GetExpenseColumnsInSheet().Keys.ToList();
                List<string> missingExpenseLedgerNames = new List<string>();

                foreach (var debitNotesWithInventoryEntity in this.DebitNotesWithInventoryEntities)
                {
                    if (debitNotesWithInventoryEntity != null && debitNotesWithInventoryEntity.ExpenseEntities != null && debitNotesWithInventoryEntity.ExpenseEntities.Any())
                    {
                        foreach (var expenseEntity in debitNotesWithInventoryEntity.ExpenseEntities)
                        {
                            if (expenseEntity != null && !string.IsNullOrWhiteSpace(expenseEntity.ExpenseLedgerName) && !existingExpenselLedgerNames.Contains(expenseEntity.ExpenseLedgerName) && !missingExpenseLedgerNames.Contains(expenseEntity.ExpenseLedgerName))
                            {
                                missingExpenseLedgerNames.Add(expenseEntity.ExpenseLedgerName);
                            }
                        }
                    }
                }

                return missingExpenseLedgerNames;

            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while getting missing expense ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Inserts one column per missing expense ledger right after the last "Expenses / Income"
        /// column, or after the used range when there is none. It returns only the new ledgers with
        /// their columns. Each new column gets the group heading in row 1, its ledger name in row
        /// 2, and the styles of the column to its left.
        /// </summary>
        private Dictionary<string, int> AddMissingExpenseLedgerColumns()
        {
            try
            {
                Dictionary<string, int> expenseLedgerColumnIndex = new Dictionary<string, int>();
                List<string> missingExpenseLedgerColumns = this.GetMissingExpenseLedgerColumns();
                // The used range's row count bounds the style copying; zero means an empty sheet,
                // so nothing is inserted and the map stays empty.
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return expenseLedgerColumnIndex;
                }

                // 0 means no expense heading exists (see GetLastExpenseLedgerIndex); the -1
                // empty-sheet result cannot reach here because of the check above.
                int newColumnIndex = this.GetLastExpenseLedgerIndex();
                if (newColumnIndex == 0)
                {
                    // Appending: with 25 used columns, the first new ledger goes to column 26.
                    newColumnIndex = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count() + 1;
                }
                foreach (var missingExpenseLedgerColumn in missingExpenseLedgerColumns)
                {
                    // InsertColumn shifts the columns at and right of this position one place to
                    // the right. This is why LoadDebitNotesWithInventoryEntities re-reads the
                    // existing column positions after inserting.
                    debitNotesWithInventorySpreadSheet.ActiveSheet.InsertColumn(newColumnIndex);
                    //set the heading cell as Expenses / Income
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, newColumnIndex].CellStyle = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, newColumnIndex - 1].CellStyle;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, newColumnIndex].Value = "Expenses / Income";
                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, newColumnIndex);

                    //set the sub heading cell as expense ledger value
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, newColumnIndex].CellStyle = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, newColumnIndex - 1].CellStyle;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, newColumnIndex].Value = missingExpenseLedgerColumn;
                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(2, newColumnIndex);

                    //set the data rows
                    for (int row = 1; row <= rowCount; row++)
                    {
                        // Copies each used row's style from the left neighbour, so the new cells
                        // match that column's formatting.
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, newColumnIndex].CellStyle = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, newColumnIndex - 1].CellStyle;
                    }

                    expenseLedgerColumnIndex[missingExpenseLedgerColumn] = newColumnIndex;
                    // The next missing ledger goes directly to the right, so new columns keep
                    // GetMissingExpenseLedgerColumns' order.
                    newColumnIndex++;
                }

                return expenseLedgerColumnIndex;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while adding missing expense ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns the one-based column just right of the last "Expenses / Income" heading, the
        /// insertion point for new expense ledgers. Example: last heading at position 22 → column
        /// 23 → returns 24. With no such heading, lastIndex stays -1 and 0 is returned; an empty
        /// sheet returns -1 directly.
        /// </summary>
        private int GetLastExpenseLedgerIndex()
        {
            try
            {
               int lastIndex = -1;

                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastIndex;
                }

                var totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    var headerCell = debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i];
                    if ("Expenses / Income".Equals(headerCell.DisplayText))
                    {
                        lastIndex = i + 1;
                    }
                }

                return lastIndex + 1;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Excpetion while getting last expense ledger index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Same lookup as GetExpenseColumnsInSheet for columns whose first-row heading is exactly
        /// "Duties and Taxes", mapping each tax name in row 2 to its one-based column.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                var columnWithDataTypeMetadata = new Dictionary<string, int>();
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return columnWithDataTypeMetadata;
                }

                var totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    var headerCell = debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i];
                    if ("Duties and Taxes".Equals(headerCell.DisplayText))
                    {
                        var dataColumnCell = debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i];
                        columnWithDataTypeMetadata[dataColumnCell.DisplayText] = i + 1;
                    }
                }

                return columnWithDataTypeMetadata;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Excetpion while getting all tax columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Tax names used by entities but absent from the sheet's tax columns, distinct and in
        /// first-seen order. Null entities, null or empty tax lists and blank names are skipped.
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                List<string> channelDetailsLedgerColumnNames = this.GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingChannelDetailsLedgerNames = new List<string>();

                foreach (var debitNotesWithInventoryEntity in this.DebitNotesWithInventoryEntities)
                {
                    if (debitNotesWithInventoryEntity != null && debitNotesWithInventoryEntity.TaxEntities != null && debitNotesWithInventoryEntity.TaxEntities.Any())
                    {
                        foreach (var taxEntity in debitNotesWithInventoryEntity.TaxEntities)
                        {
                            if (taxEntity != null && !String.IsNullOrWhiteSpace(taxEntity.TaxName) && !channelDetailsLedgerColumnNames.Contains(taxEntity.TaxName) && !missingChannelDetailsLedgerNames.Contains(taxEntity.TaxName))
                            {
                                missingChannelDetailsLedgerNames.Add(taxEntity.TaxName);
                            }
                        }
                    }
                }

                return missingChannelDetailsLedgerNames;

            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while getting missing tax ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Insertion point after the last "Duties and Taxes" heading: that column + 1, 0 when there
        /// is none, and -1 for an empty sheet.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int lastIndex = -1;

                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastIndex;
                }

                var totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    var headerCell = debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i];
                    if ("Duties and Taxes".Equals(headerCell.DisplayText))
                    {
                        lastIndex = i + 1;
                    }
                }

                return lastIndex + 1;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Excpetion while getting last tax ledger index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Does for tax ledgers under a "Duties and Taxes" heading what
        /// AddMissingExpenseLedgerColumns does for expenses, returning only the new tax names and
        /// their columns. It runs after the expense insertion, so it sees the sheet already widened
        /// by any new expense columns.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> taxLedgerColumnIndex = new Dictionary<string, int>();
                List<string> missingTaxLedgerColumns = this.GetMissingTaxLedgerColumns();
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return taxLedgerColumnIndex;
                }

                int newColumnIndex = this.GetLastTaxLedgerIndex();
                // No tax heading yet: new tax columns go after the used range, which by now
                // includes any expense columns just appended.
                if (newColumnIndex == 0)
                {
                    newColumnIndex = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count() + 1;
                }
                foreach (var missingTaxLedgerColumn in missingTaxLedgerColumns)
                {
                    debitNotesWithInventorySpreadSheet.ActiveSheet.InsertColumn(newColumnIndex);
                    //set the heading cell as Duties And Taxes
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, newColumnIndex].CellStyle = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, newColumnIndex - 1].CellStyle;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, newColumnIndex].Value = "Duties and Taxes";
                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, newColumnIndex);

                    //set the sub heading cell as tax ledger value
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, newColumnIndex].CellStyle = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, newColumnIndex - 1].CellStyle;
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, newColumnIndex].Value = missingTaxLedgerColumn;
                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(2, newColumnIndex);

                    //set the data rows
                    for (int row = 1; row <= rowCount; row++)
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, newColumnIndex].CellStyle = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, newColumnIndex - 1].CellStyle;
                    }

                    taxLedgerColumnIndex[missingTaxLedgerColumn] = newColumnIndex;
                    newColumnIndex++;
                }

                return taxLedgerColumnIndex;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while adding missing tax ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Chooses between importing into the current sheet and producing a fresh import sheet.
        /// With entities loaded and fewer of them than grid rows, it makes sure every expense and
        /// tax ledger has a column, builds name-to-column maps and hands them to
        /// PopulateDebitNotesWithInventoryFromImportedData. With too many entities it generates a
        /// new sheet file and offers to open it; with none it does nothing.
        /// </summary>
        private void LoadDebitNotesWithInventoryEntities()
        {
            try
            {
                if (this.DebitNotesWithInventoryEntities != null && this.DebitNotesWithInventoryEntities.Any())
                {
                    // Example: 40 entities on a 120-row grid import in place, while 150 entities
                    // lead to a generated sheet.
                    if (this.DebitNotesWithInventoryEntities.Count < debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount)
                    {
                        this._logger.Info("Start importing the debit notes with inventory data.");
                        //Expense Ledger
                        var addedExpenseColumns = this.AddMissingExpenseLedgerColumns();
                        // Reading existing columns after the insertion picks up the positions
                        // shifted by the new columns. Because new columns carry their ledger names
                        // in row 2, this read includes them too.
                        var preExistingExpenseColumns = this.GetExpenseColumnsInSheet();

                        //Tax Ledger
                        var addedTaxColumns = this.AddMissingTaxLedgerColumns();
                        var prexistingTaxColumns = this.GetTaxColumnsInSheet();

                        //Adding pre-existing tax and expense columns index
                        foreach (var channelDetailsLedgerName in prexistingTaxColumns.Keys)
                        {
                            // Fresh positions overwrite the returned ones where names overlap, so
                            // each map ends up covering every ledger column of its group in the
                            // sheet.
                            addedTaxColumns[channelDetailsLedgerName] = prexistingTaxColumns[channelDetailsLedgerName];
                        }

                        foreach (var expenseLedgerName in preExistingExpenseColumns.Keys)
                        {
                            addedExpenseColumns[expenseLedgerName] = preExistingExpenseColumns[expenseLedgerName];
                        }

                        PopulateDebitNotesWithInventoryFromImportedData(addedTaxColumns, addedExpenseColumns);
                    }
                    else
                    {
                        string fileNamePath = GenerateSheetToImportData();
                        if (MessageBox.Show("Sales With Inventory Import Sheet is successfully created at " + fileNamePath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            Process.Start(fileNamePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error($"Excetpion while loading debit notes with inventory entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Builds the empty column layout for a generated import sheet: fixed columns first, then
        /// each distinct expense ledger name, then each distinct tax name, then Total, all typed as
        /// string. A name that matches an existing column, including a fixed one such as "Income",
        /// gets no second column because of the Contains checks; Columns.Add would throw on a
        /// duplicate name.
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                var destinationTable = new DataTable();
                destinationTable.Columns.Add(new DataColumn("VoucherType", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Original_Invoice_Date", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Original_Invoice_Number", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Order_Date", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Order_Number", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Customer_Name", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Customer_GSTIN", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Place_of_Supply", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Seller_Name", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Seller_Address1", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Seller_Address2", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Narration", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Sales_Ledger_Name", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Inventory_Name", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("HSN_Code", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Inventory_Qty", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Inventory_Rate", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Inventory_UOM", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Discount", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Inventory_Amount", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Misc Expense", typeof(string)));
                destinationTable.Columns.Add(new DataColumn("Income", typeof(string)));

                //Expense Ledgers
                foreach (var debitNotesWithInvetory in this.DebitNotesWithInventoryEntities)
                {
                    foreach (ExpenseEntity expense in debitNotesWithInvetory.ExpenseEntities)
                    {
                        if (!destinationTable.Columns.Contains(expense.ExpenseLedgerName))
                        {
                            destinationTable.Columns.Add(new DataColumn { ColumnName = expense.ExpenseLedgerName, DataType = typeof(string) });
                        }
                    }
                }

                //Tax Ledgers
                foreach (var debitNotesWithInvetory in this.DebitNotesWithInventoryEntities)
                {
                    // A null tax list is treated as empty.
                    foreach (BusinessEntity.QuickBooks.TaxEntity tax in debitNotesWithInvetory.TaxEntities ?? Enumerable.Empty<BusinessEntity.QuickBooks.TaxEntity>())
                    {
                        if (!destinationTable.Columns.Contains(tax.TaxName))
                        {
                            destinationTable.Columns.Add(new DataColumn { ColumnName = tax.TaxName, DataType = typeof(string) });
                        }
                    }
                }

                // Total is added last, making it the rightmost column and closing the
                // Inventory_Amount-to-Total span that SetLedgersColumnDataType validates.
                destinationTable.Columns.Add(new DataColumn("Total", typeof(string)));
                return destinationTable;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while generating data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        #endregion Methods
    }
}
