/*
 * Prepares a loaded credit-note spreadsheet for editing and import, and writes import results back
 * into it. When a workbook loads, the handler makes the first worksheet active and grows its grid
 * to fit the data. It then attaches decimal and date validation to columns found by their header
 * text. Finally it either fills the sheet from CreditNotesWithInventoryEntities or, when the
 * entity count is not below the grid's row count, exports those entities to a CSV file. The header
 * lookups store 1-based column numbers in shared fields that the validation loops reuse, and
 * PopulateUploadStatusDetails copies per-row results from ResultDataTable into the status columns
 * while counting failures and successes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using BusinessEntity;
using BusinessEntity.QuickBooks;
using log4net;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Spreadsheet;
using Utility;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using TorbeZaWebClient;
using PreProcessorUploader;
using System.Data;
using PreProcessorLoader;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Finds the Total, Inventory_Amount, Inventory_Qty, Inventory_Rate and Discount headers by
        /// exact display-text match, then attaches decimal validation to the data rows under them.
        /// A header that is not matched leaves its field unchanged, so each -1 check below reports
        /// a missing column only when the field held -1 before this call.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                // When reached through the workbook-loaded handler, the grid's row count has
                // already been raised to maxRowCount, so the loops below also cover the spare
                // empty rows, not just rows holding data.
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // An empty used range has no header row to search, so no index is set and no
                // validation is added.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // The column count comes from the used range, so the header search stops at the
                // last used column.
                int colCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < colCount; i++)
                {
                    
                    // Columns[i] is zero-based while Range[row, col] is 1-based, hence i + 1. For
                    // example, a "Total" header at Columns[4] stores 5. The match is exact and
                    // case-sensitive, so "total" or "Total " is not found. If a header appears
                    // twice, the later column wins.
                    if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }
                    if ("Inventory_Amount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                    if ("Inventory_Qty".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                    }
                    if ("Inventory_Rate".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                    }
                    if ("Discount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = i + 1;
                    }
                }

                // The checks run in this fixed order and return at the first miss, so nothing is
                // validated and the user sees one missing column per attempt.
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

                // Covers every column from Inventory_Amount through Total inclusive, which takes
                // in any expense and tax ledger columns placed between them. If Total sits left of
                // Inventory_Amount, this loop adds nothing. Rows run from actualDataStartRow to
                // rowCount inclusive because the bound is rowCount + 1.
                for (int col = inventoryAmountColumnIndex; col <= totalColumnIndex; col++)
                {
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        var validation = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, col].DataValidation;
                        validation.AllowType = ExcelDataType.Decimal;
                        validation.ErrorBoxText = "Only Decimal Values are allowed.";
                        validation.ErrorBoxTitle = "Error";
                        // The Stop style blocks a rejected entry instead of only warning about it.
                        validation.ErrorStyle = ExcelErrorStyle.Stop;
                        validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // The lower bound is the smallest decimal value, so the rule accepts any
                        // decimal, negatives included, and rejects only non-numeric input.
                        validation.FirstFormula = Decimal.MinValue.ToString();
                        validation.ShowPromptBox = true;
                    }
                }

                // Quantity, rate and discount sit before Inventory_Amount in the layout
                // GenerateDataTable builds, so they fall outside the span above and each gets its
                // own pass.
                if (inventoryQtyColumnIndex != -1)
                {
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        var validation = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryQtyColumnIndex].DataValidation;
                        validation.AllowType = ExcelDataType.Decimal;
                        validation.ErrorBoxText = "Only Decimal Values are allowed.";
                        validation.ErrorBoxTitle = "Error";
                        validation.ErrorStyle = ExcelErrorStyle.Stop;
                        validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        validation.FirstFormula = Decimal.MinValue.ToString();
                        validation.ShowPromptBox = true;
                    }
                }

                if (inventoryRateColumnIndex != -1)
                {
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        var validation = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryRateColumnIndex].DataValidation;
                        validation.AllowType = ExcelDataType.Decimal;
                        validation.ErrorBoxText = "Only Decimal Values are allowed.";
                        validation.ErrorBoxTitle = "Error";
                        validation.ErrorStyle = ExcelErrorStyle.Stop;
                        validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        validation.FirstFormula = Decimal.MinValue.ToString();
                        validation.ShowPromptBox = true;
                    }
                }

                // Discount uses zero as its lower bound, so unlike the other numeric columns a
                // negative discount is rejected.
                if (discountColumnIndex != -1)
                {
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        var validation = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, discountColumnIndex].DataValidation;
                        validation.AllowType = ExcelDataType.Decimal;
                        validation.ErrorBoxText = "Only Decimal Values are allowed.";
                        validation.ErrorBoxTitle = "Error";
                        validation.ErrorStyle = ExcelErrorStyle.Stop;
                        validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        validation.FirstFormula = Decimal.Zero.ToString();
                        validation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // A bare throw keeps the original stack trace, and the caller decides how the user
                // sees the failure.
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Writes each ResultDataTable row's Status and StatusComments into the sheet, pairing the
        /// nth result row with sheet row actualDataStartRow + n. The results must therefore be in
        /// the same order as the sheet rows that were uploaded. The counts come from the same pass:
        /// a status of exactly "Failed" counts as failed, and any other value, empty included,
        /// counts as success.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                // The row advances once per result row, whatever the status, so the pairing stays
                // aligned.
                int row = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                foreach (DataRow dr in ResultDataTable.Rows)
                {
                    var status = dr["Status"].ToString();
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].Value = status;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, statusCommentsColumnIndex].Value = dr["StatusComments"].ToString();
                    // Red marks "Failed"; every other status, including a blank one, is painted
                    // green.
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? System.Drawing.Color.Red : System.Drawing.Color.Green;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Grid;
                    // The grid is asked to redraw both changed cells so the new values and colors
                    // appear.
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, statusColumnIndex);
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, statusCommentsColumnIndex);
                    row++;
                    if ("Failed".Equals(status))
                    {
                        failedCount = failedCount + 1;
                    }
                    else
                    {
                        successCount = successCount + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Finds the Original_Invoice_Date and CN_Date headers the same way the ledger lookup does
        /// and attaches date validation to both columns for each data row. As there, the -1 checks
        /// rely on the fields holding -1 before the call.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    // The column count again comes from the used range's header row, so only used
                    // columns are searched.
                    int colCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < colCount; i++)
                    {
                        if ("Original_Invoice_Date".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            originalInvoiceDateColumnIndex = i + 1;
                        }

                        if ("CN_Date".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            creditNoteDateColumnIndex = i + 1;
                        }
                    }

                    // The invoice date is checked first, so if both headers are missing only that
                    // one is reported.
                    if (originalInvoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Original_Invoice_Date column does not exists.", true);
                        return;
                    }

                    if (creditNoteDateColumnIndex == -1)
                    {
                        ShowErrorMessage("CN_Date column does not exists.", true);
                        return;
                    }

                    // One pass per row sets both date columns, from actualDataStartRow through
                    // rowCount inclusive.
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        var validation = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, originalInvoiceDateColumnIndex].DataValidation;
                        validation.AllowType = ExcelDataType.Date;
                        validation.ErrorBoxText = "Only Date values are allowed.";
                        validation.ErrorBoxTitle = "Error";
                        validation.ErrorStyle = ExcelErrorStyle.Stop;
                        validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Serial 1 (the first spreadsheet date) is the lowest bound, so any valid
                        // date is accepted.
                        validation.FirstFormula = "1";
                        validation.ShowPromptBox = true;

                        // Each range has its own DataValidation, so reusing the variable for the
                        // second column leaves the first column's rule in place.
                        validation = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, creditNoteDateColumnIndex].DataValidation;
                        validation.AllowType = ExcelDataType.Date;
                        validation.ErrorBoxText = "Only Date values are allowed.";
                        validation.ErrorBoxTitle = "Error";
                        validation.ErrorStyle = ExcelErrorStyle.Stop;
                        validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        validation.FirstFormula = "1";
                        validation.ShowPromptBox = true;
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Both steps loop up to ActiveGrid.RowCount, so this must run after the grid's row count
        /// is set, as the workbook-loaded handler does. A grid with zero rows skips both steps.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sizes the first worksheet's grid and the active grid to GetMaxRowCount and keeps the
        /// result in maxRowCount. Nothing changes when the workbook is null or has no worksheets.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (creditNotesWithInventorySpreadSheet.Workbook != null && creditNotesWithInventorySpreadSheet.Workbook.Worksheets != null &&
                    creditNotesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet sheet = creditNotesWithInventorySpreadSheet.Workbook.Worksheets[0];
                    maxRowCount = GetMaxRowCount();
                    // Both the grid found by sheet name in GridCollection and the active grid get
                    // the same count.
                    creditNotesWithInventorySpreadSheet.GridCollection[sheet.Name].RowCount = maxRowCount;
                    creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount = maxRowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Picks the largest of three values: DefaultRowCount; the entity count plus ten spare
        /// rows, used only when the entities outnumber the default; and the used rows of the first
        /// worksheet. For example, a default of 100, 250 entities and 40 used rows gives max(100,
        /// 260, 40) = 260. With 80 entities the entity term is skipped and the result is 100.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                int _maxRowCount = creditNotesWithInventorySpreadSheet.DefaultRowCount;
                // Any() is checked before Count(), so a null or empty list keeps the default.
                if (CreditNotesWithInventoryEntities != null && CreditNotesWithInventoryEntities.Any() && CreditNotesWithInventoryEntities.Count() > creditNotesWithInventorySpreadSheet.DefaultRowCount)
                {
                    _maxRowCount = Math.Max(_maxRowCount, CreditNotesWithInventoryEntities.Count() + 10);
                }
                // The used-range term stops existing sheet rows from being cut off when the sheet
                // already holds more rows than the other two terms.
                _maxRowCount = Math.Max(_maxRowCount, creditNotesWithInventorySpreadSheet.Workbook.Worksheets[0].UsedRange.Rows.Count());
                return _maxRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handles the spreadsheet's workbook-loaded event by activating and sizing the first
        /// worksheet, then preparing it and loading entities.
        /// </summary>
        private void creditNotesWithInventorySpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (creditNotesWithInventorySpreadSheet.Workbook != null && creditNotesWithInventorySpreadSheet.Workbook.Worksheets != null &&
                    creditNotesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // The first worksheet is made active before sizing, so the row count and
                    // header lookups that follow work on it.
                    creditNotesWithInventorySpreadSheet.ActiveSheet = creditNotesWithInventorySpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();

                }

                // The validation, events, formats and entity loading run only when the loaded
                // workbook produced at least one grid.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // Order matters here. The status column is reset, validation is attached to
                    // the already-sized grid, cell events and number formats are set, and entity
                    // loading comes last.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    LoadCreditNotesWithInventoryEntities();
                }
            }
            catch (Exception ex)
            {
                // This is the top of the call chain, so the error is logged and shown instead of
                // rethrown. The helpers below all rethrow, so their failures arrive here.
                string errMsg = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg, false);
            }
        }

        /// <summary>
        /// Chooses between filling the sheet and exporting a CSV. With the grid sized by
        /// GetMaxRowCount, the fill branch runs whenever the entity count is below the grid's row
        /// count. For example, a default of 100 with 250 entities gives 260 rows, so the sheet is
        /// filled. With exactly DefaultRowCount entities and no larger used range, the row count
        /// equals the entity count and the CSV branch runs.
        /// </summary>
        private void LoadCreditNotesWithInventoryEntities()
        {
            try
            {
                // A null or empty entity list does nothing, and no message is shown.
                if (CreditNotesWithInventoryEntities != null && CreditNotesWithInventoryEntities.Any())
                {
                    if (CreditNotesWithInventoryEntities.Count() < creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount)
                    {
                        _logger.Info("Start importing the sales with inventory data.");

                        Dictionary<string, int> outExpenseColMap = AddMissingExpenseLedgerColumns();
                        Dictionary<string, int> expenseColMap = GetExpenseColumnsInSheet();

                        Dictionary<string, int> outTaxColMap = AddMissingTaxLedgerColumns();
                        Dictionary<string, int> colMap = GetTaxColumnsInSheet();

                        // The maps are merged so that columns found by scanning the sheet
                        // overwrite same-named entries from the add step, and the sheet's actual
                        // positions win.
                        foreach (string col in colMap.Keys)
                        {
                            outTaxColMap[col] = colMap[col];
                        }

                        foreach (string col in expenseColMap.Keys)
                        {
                            outExpenseColMap[col] = expenseColMap[col];
                        }

                        // Receives the merged tax and expense maps, which name each ledger column
                        // and its position.
                        PopulateCreditNotesWithInventoryFromImportedData(outTaxColMap, outExpenseColMap);
                    }
                    else
                    {
                        // The CSV path is shown to the user and, on Yes, passed to Process.Start
                        // to open the file.
                        String importDataFile = GenerateSheetToImportData();
                        if (MessageBox.Show("Sales With Inventory Import Sheet is successfully created at " + importDataFile + ".. Do you want to Open it?", "Success",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            System.Diagnostics.Process.Start(importDataFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while loading credit notes with inventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Builds an empty DataTable with columns in this order: the fixed columns, then each
        /// distinct expense ledger name in first-seen order across all entities, then each distinct
        /// tax name, then Total last. Every column is typed as string. Keeping Total last puts all
        /// ledger columns between Inventory_Amount and Total, the span SetLedgersColumnDataType
        /// validates as decimals.
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("VoucherType", typeof(string)));
                dt.Columns.Add(new DataColumn("Invoice_Date", typeof(string)));
                dt.Columns.Add(new DataColumn("Invoice_Number", typeof(string)));
                dt.Columns.Add(new DataColumn("Order_Date", typeof(string)));
                dt.Columns.Add(new DataColumn("Order_Number", typeof(string)));
                dt.Columns.Add(new DataColumn("Customer_Name", typeof(string)));
                dt.Columns.Add(new DataColumn("Customer_GSTIN", typeof(string)));
                dt.Columns.Add(new DataColumn("Place_of_Supply", typeof(string)));
                dt.Columns.Add(new DataColumn("Buyer_Name", typeof(string)));
                dt.Columns.Add(new DataColumn("Buyer_Address1", typeof(string)));
                dt.Columns.Add(new DataColumn("Buyer_Address2", typeof(string)));
                dt.Columns.Add(new DataColumn("Narration", typeof(string)));
                dt.Columns.Add(new DataColumn("Sales_Ledger_Name", typeof(string)));
                dt.Columns.Add(new DataColumn("Inventory_Name", typeof(string)));
                dt.Columns.Add(new DataColumn("HSN_Code", typeof(string)));
                dt.Columns.Add(new DataColumn("Inventory_Qty", typeof(string)));
                dt.Columns.Add(new DataColumn("Inventory_Rate", typeof(string)));
                dt.Columns.Add(new DataColumn("Inventory_UOM", typeof(string)));
                dt.Columns.Add(new DataColumn("Discount", typeof(string)));
                dt.Columns.Add(new DataColumn("Inventory_Amount", typeof(string)));
                dt.Columns.Add(new DataColumn("Misc Expense", typeof(string)));
                dt.Columns.Add(new DataColumn("Income", typeof(string)));

                foreach (CreditNotesWithInventoryEntity creditNotesWithInventoryEntity in CreditNotesWithInventoryEntities)
                {
                    foreach (ExpenseEntity expenseEntity in creditNotesWithInventoryEntity.ExpenseEntities)
                    {
                        // The Contains check skips names already present, so a ledger named like
                        // an existing column shares that column.
                        if (!dt.Columns.Contains(expenseEntity.ExpenseLedgerName))
                        {
                            dt.Columns.Add(new DataColumn(expenseEntity.ExpenseLedgerName, typeof(string)));
                        }
                    }
                }

                foreach (CreditNotesWithInventoryEntity creditNotesWithInventoryEntity in CreditNotesWithInventoryEntities)
                {
                    // A null TaxEntities list is treated as empty, so that entity adds no tax
                    // columns.
                    foreach (TaxEntity taxEntity in creditNotesWithInventoryEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                    {
                        if (!dt.Columns.Contains(taxEntity.TaxName))
                        {
                            dt.Columns.Add(new DataColumn(taxEntity.TaxName, typeof(string)));
                        }
                    }
                }

                // Total is added after every ledger column so it stays the last column.
                dt.Columns.Add(new DataColumn("Total", typeof(string)));

                return dt;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while generating data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills one DataRow per entity into the table from GenerateDataTable, exports it as a CSV
        /// under AppDataFolder\Import, and returns the full path. Cells for ledger columns that an
        /// entity lacks are left unset in its row.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                DataTable dt = GenerateDataTable();
                foreach (CreditNotesWithInventoryEntity creditNotesWithInventoryEntity in CreditNotesWithInventoryEntities)
                {
                    DataRow dr = dt.NewRow();

                    dr["VoucherType"] = creditNotesWithInventoryEntity.VoucherType;
                    // Dates are written as "dd-MMM-yy" text into string columns, so the CSV
                    // keeps that format. Any time-of-day part is dropped.
                    dr["Invoice_Date"] = creditNotesWithInventoryEntity.InvoiceDate.ToString("dd-MMM-yy");
                    dr["Invoice_Number"] = creditNotesWithInventoryEntity.InvoiceNumber;
                    // Order_Date uses the same text format as Invoice_Date.
                    dr["Order_Date"] = creditNotesWithInventoryEntity.OrderDate.ToString("dd-MMM-yy");
                    dr["Order_Number"] = creditNotesWithInventoryEntity.OrderId;
                    dr["Customer_Name"] = creditNotesWithInventoryEntity.CustomerName;
                    dr["Customer_GSTIN"] = creditNotesWithInventoryEntity.CustomerGstIn;
                    dr["Place_of_Supply"] = creditNotesWithInventoryEntity.PlaceOfSupply;
                    dr["Buyer_Name"] = creditNotesWithInventoryEntity.BuyerName;
                    dr["Buyer_Address1"] = creditNotesWithInventoryEntity.BuyerAddress1;
                    dr["Buyer_Address2"] = creditNotesWithInventoryEntity.BuyerAddress2;
                    dr["Narration"] = creditNotesWithInventoryEntity.Narration;
                    dr["Sales_Ledger_Name"] = creditNotesWithInventoryEntity.SalesLedgerName;
                    dr["Inventory_Name"] = creditNotesWithInventoryEntity.InventoryName;
                    dr["HSN_Code"] = creditNotesWithInventoryEntity.HsnCode;
                    dr["Inventory_Qty"] = creditNotesWithInventoryEntity.InventoryQty;
                    dr["Inventory_Rate"] = creditNotesWithInventoryEntity.InventoryRate;
                    dr["Inventory_UOM"] = creditNotesWithInventoryEntity.UnitOfMeasurement;
                    dr["Discount"] = creditNotesWithInventoryEntity.Discount;
                    dr["Inventory_Amount"] = creditNotesWithInventoryEntity.InventoryAmount;

                    // Each expense and tax amount lands in the column named after its ledger or
                    // tax. GenerateDataTable created those columns from the same names, so the
                    // indexer finds them.
                    foreach (ExpenseEntity expenseEntity in creditNotesWithInventoryEntity.ExpenseEntities)
                    {
                        dr[expenseEntity.ExpenseLedgerName] = expenseEntity.ExpenseAmount.ToString() ?? string.Empty;
                    }

                    // A null tax list writes no tax cells for this entity.
                    foreach (TaxEntity taxEntity in creditNotesWithInventoryEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                    {
                        dr[taxEntity.TaxName] = taxEntity.TaxAmount.ToString() ?? string.Empty;
                    }

                    // Total is copied from the entity as it is, not summed from the cells above.
                    dr["Total"] = creditNotesWithInventoryEntity.TotalAmount.ToString() ?? string.Empty;

                    dt.Rows.Add(dr);
                }

                string exportDataFilePath = Path.Combine(AppDataFolder, "Import");
                // The file name carries a to-the-second timestamp in ddMMyyyy_HHmmss form, so two
                // exports within the same second produce the same name.
                string exportDataFile = "CreditNoteWithInventory_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                exportDataFilePath = Path.Combine(exportDataFilePath, exportDataFile);
                // The table is written to the file through uiHelper, and the same path is returned
                // for the caller to show and open.
                uiHelper.Export(exportDataFilePath, dt);

                return exportDataFilePath;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
