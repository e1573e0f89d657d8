/*
 * Adds dropdown lists to the CSV template workbook at CsvTemplateFilePath and then checks the
 * sales data entered in the on-screen grid. Each Set…DropdownValues method opens the template with
 * Syncfusion XlsIO and finds its header column or columns on the first sheet. It writes the
 * choices to a hidden sheet, points a data validation at that list and saves the template back.
 * Because every method reloads and saves the same file, calls made one after another add to each
 * other's changes. PopulateResultDataTableAndValidateData saves the grid to a timestamped CSV, has
 * PreProcessorLoader build, validate and read the table, and refreshes the summary labels. It then
 * validates the rows and can offer to create missing Zoho ledgers or inventory items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using JaldeTix.Zoho;
using log4net;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;
using ZohoBusinessLayer;
using PreProcessorLoader.Interface;

namespace JaldeTix
{
    public partial class ZohoSalesWithInventoryForm : Form
    {
        #region Zoho Inventory Dropdown Population Methods

        /// <summary>
        /// Sets the Inventory Name dropdowns
        /// </summary>
        private void SetInventoryNameDropdownValues()
        {
            try
            {
                // The engine is disposed when the using block ends, so this method's changes last
                // only through the SaveAs call at its end.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];
                    workSheet.EnableSheetCalculations();
                    // The validated rows run from actualDataStartRow to the row count of the
                    // on-screen grid, not of the template. For example, a start row of 3 and a
                    // grid of 50 rows gives rows 3 to 50.
                    int dataStartRow = actualDataStartRow;
                    int dataEndRow = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    int slotNameColumnNumber = -1;
                    // With an empty grid no header is searched, the column stays -1, and the
                    // template is only saved again unchanged.
                    if (dataEndRow > 0)
                    {
                        // Headers are read from the row just above the data and compared
                        // case-insensitively. The loop keeps the column index below the used-range
                        // column count, and the first match wins.
                        for (int i = 1, ColumnCount = workSheet.UsedRange.Columns.Count(); i < ColumnCount; i++)
                        {
                            if ("Inventory_Name".ToUpper().Equals(workSheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                slotNameColumnNumber = i;
                                break;
                            }
                        }
                    }

                    if (slotNameColumnNumber != -1)
                    {
                        // One validation object covers every data cell of the found column, so a
                        // single list applies to the whole column.
                        IDataValidation validationAuditCategorySlotCallCenter = workSheet.Range[dataStartRow, slotNameColumnNumber, dataEndRow, slotNameColumnNumber].DataValidation;
                        // Sorts the shared stockItems field in place, so later readers of that
                        // list also see it in the sorted order.
                        stockItems.Sort();

                        // The hidden sheet is created on the first run only. On later runs the
                        // sheet saved in the template is reused.
                        if (workbook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }

                        IWorksheet hiddenSheetStockNames = workbook.Worksheets["STOCK_NAMES"];
                        // Clearing first means names left from an earlier run cannot stay in the
                        // list when there are now fewer stock items.
                        hiddenSheetStockNames.Clear();
                        hiddenSheetStockNames.Visibility = WorksheetVisibility.Hidden;

                        // With no stock items the hidden sheet stays empty and no list is attached
                        // to the column.
                        if (stockItems.Count > 0)
                        {
                            int usedRangeRowCount = hiddenSheetStockNames.UsedRange.Rows.Count();

                            var hiddenSheetRange = hiddenSheetStockNames.Range;
                            int count = 0;
                            foreach (StockItem item in stockItems)
                            {
                                // Rows start at 1, with the name in column A and the base unit in
                                // column B. For example, three items fill A1:A3 and B1:B3.
                                count = count + 1;
                                hiddenSheetRange[count, 1].Value = item.Name;
                                hiddenSheetRange[count, 2].Value = item.BaseUnits;
                            }
                            usedRangeRowCount = hiddenSheetStockNames.UsedRange.Rows.Count();

                            validationAuditCategorySlotCallCenter.AllowType = ExcelDataType.User;
                            // Only the first column of the hidden sheet's used rows becomes the
                            // list, so base units are stored but not offered in the dropdown.
                            validationAuditCategorySlotCallCenter.DataRange = hiddenSheetStockNames.UsedRange[1, 1, usedRangeRowCount, 1];
                            // With the error box off, a value typed outside the list is not
                            // rejected. The prompt box settings make the input prompt show.
                            validationAuditCategorySlotCallCenter.ShowErrorBox = false;
                            validationAuditCategorySlotCallCenter.IsPromptBoxVisible = true;
                            validationAuditCategorySlotCallCenter.ShowPromptBox = true;
                        }
                    }

                    // Overwrites the template so the next method that opens it starts from these
                    // changes.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                // Logged and then rethrown, so the caller still sees the failure.
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like SetInventoryNameDropdownValues but uses the Voucher_Type column and the
        /// salesChildVoucherTypes strings. It writes only one column on its hidden sheet.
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
                    IWorksheet workSheet = workbook.Worksheets[0];
                    workSheet.EnableSheetCalculations();
                    int dataStartRow = actualDataStartRow;
                    int dataEndRow = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    int slotNameColumnNumber = -1;
                    if (dataEndRow > 0)
                    {
                        for (int i = 1, ColumnCount = workSheet.UsedRange.Columns.Count(); i < ColumnCount; i++)
                        {
                            // Looks for the Voucher_Type header, case-insensitively, in the row
                            // above the data.
                            if ("Voucher_Type".ToUpper().Equals(workSheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                slotNameColumnNumber = i;
                                break;
                            }
                        }
                    }

                    if (slotNameColumnNumber != -1)
                    {
                        IDataValidation validationAuditCategorySlotCallCenter = workSheet.Range[dataStartRow, slotNameColumnNumber, dataEndRow, slotNameColumnNumber].DataValidation;
                        // Sorts the shared salesChildVoucherTypes field in place.
                        salesChildVoucherTypes.Sort();

                        if (workbook.Worksheets.Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }

                        IWorksheet hiddenSheetChildVoucherTypes = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        // Old voucher types are removed before the current ones are written.
                        hiddenSheetChildVoucherTypes.Clear();
                        hiddenSheetChildVoucherTypes.Visibility = WorksheetVisibility.Hidden;

                        if (salesChildVoucherTypes.Count > 0)
                        {
                            int usedRangeRowCount = hiddenSheetChildVoucherTypes.UsedRange.Rows.Count();

                            var hiddenSheetRange = hiddenSheetChildVoucherTypes.Range;
                            int count = 0;
                            foreach (string item in salesChildVoucherTypes)
                            {
                                count = count + 1;
                                // Each voucher type goes to column A, one per row, starting at row
                                // 1.
                                hiddenSheetRange[count, 1].Value = item;
                            }
                            usedRangeRowCount = hiddenSheetChildVoucherTypes.UsedRange.Rows.Count();

                            validationAuditCategorySlotCallCenter.AllowType = ExcelDataType.User;
                            // The list covers column A from row 1 to the last used row.
                            validationAuditCategorySlotCallCenter.DataRange = hiddenSheetChildVoucherTypes.UsedRange[1, 1, usedRangeRowCount, 1];
                            validationAuditCategorySlotCallCenter.ShowErrorBox = false;
                            validationAuditCategorySlotCallCenter.IsPromptBoxVisible = true;
                            validationAuditCategorySlotCallCenter.ShowPromptBox = true;
                        }
                    }

                    // Saves the template, which is reloaded by any later dropdown method.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the Inventory Unit dropdowns
        /// </summary>
        private void SetInventoryUnitDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];
                    workSheet.EnableSheetCalculations();
                    int dataStartRow = actualDataStartRow;
                    int dataEndRow = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    int slotNameColumnNumber = -1;
                    if (dataEndRow > 0)
                    {
                        for (int i = 1, ColumnCount = workSheet.UsedRange.Columns.Count(); i < ColumnCount; i++)
                        {
                            // Looks for the Inventory_UOM header, case-insensitively, in the row
                            // above the data.
                            if ("Inventory_UOM".ToUpper().Equals(workSheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                slotNameColumnNumber = i;
                                break;
                            }
                        }
                    }

                    // If no Inventory_UOM header was found, no validation is added, but the
                    // workbook is still saved.
                    if (slotNameColumnNumber == -1)
                    {
                        workbook.SaveAs(CsvTemplateFilePath);
                        return;
                    }
                    IDataValidation validationAuditCategorySlotCallCenter = workSheet.Range[dataStartRow, slotNameColumnNumber, dataEndRow, slotNameColumnNumber].DataValidation;
                    // Sorts the shared stockItems list in place, as the inventory name method
                    // does.
                    stockItems.Sort();

                    if (workbook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("STOCK_UNITS");
                    }

                    IWorksheet hiddenSheetStockUnits = workbook.Worksheets["STOCK_UNITS"];
                    // Clears old units so the list reflects only the current stock items.
                    hiddenSheetStockUnits.Clear();
                    hiddenSheetStockUnits.Visibility = WorksheetVisibility.Hidden;

                    if (stockItems.Count > 0)
                    {
                        // Units are gathered from the items and duplicates are dropped. For
                        // example, Nos, Kg and Nos give the two entries Nos and Kg.
                        List<string> units = new List<string>();
                        foreach (StockItem item in stockItems)
                        {
                            units.Add(item.BaseUnits);
                        }
                        units = units.Distinct().ToList();

                        int usedRangeRowCount = hiddenSheetStockUnits.UsedRange.Rows.Count();

                        // Units are written only when the hidden sheet reports no used rows.
                        // Otherwise the rows already on the sheet set the range.
                        if (usedRangeRowCount == 0)
                        {
                            var hiddenSheetRange = hiddenSheetStockUnits.Range;
                            int count = 0;
                            foreach (string unit in units)
                            {
                                count = count + 1;
                                hiddenSheetRange[count, 1].Value = unit;
                            }
                            usedRangeRowCount = hiddenSheetStockUnits.UsedRange.Rows.Count();
                        }

                        validationAuditCategorySlotCallCenter.AllowType = ExcelDataType.User;
                        // The dropdown covers column A of the hidden sheet up to its used row
                        // count.
                        validationAuditCategorySlotCallCenter.DataRange = hiddenSheetStockUnits.UsedRange[1, 1, usedRangeRowCount, 1];
                        validationAuditCategorySlotCallCenter.ShowErrorBox = false;
                        validationAuditCategorySlotCallCenter.IsPromptBoxVisible = true;
                        validationAuditCategorySlotCallCenter.ShowPromptBox = true;
                    }

                    // Saves the template with the unit list and its validation.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory unit dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the rounding off ledger dropdowns
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                // Without rounding-off ledgers in ledgersMap, the method returns before the
                // template is opened or saved.
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }

                List<int> slotNameColumnNumbers = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];

                    if (salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        // Headers are read from row 1, and this loop includes the last used
                        // column. Every matching column is collected, not only the first.
                        for (int i = 1, ColumnCount = workSheet.UsedRange.Columns.Count(); i <= ColumnCount; i++)
                        {
                            if ("Rounding Off".ToUpper().Equals(workSheet.Range[1, i].Value.ToUpper()))
                            {
                                slotNameColumnNumbers.Add(i);
                            }
                        }
                    }

                    foreach (int sNameColumnNumber in slotNameColumnNumbers)
                    {
                        // The validation goes on the single cell at row actualDataStartRow - 1 of
                        // each matched column, not on the data rows below it.
                        IDataValidation validationAuditCategorySlotCallCenter = workSheet.Range[actualDataStartRow - 1, sNameColumnNumber].DataValidation;

                        // The list is rebuilt and sorted for each matched column, so every such
                        // column gets the same sorted names.
                        List<string> cashLedgers = new List<string>(ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name));
                        cashLedgers.Sort();

                        if (workbook.Worksheets.Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        }
                        IWorksheet hiddenSheetRoundingOffLedgers = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];
                        // The hidden sheet is cleared and refilled for each matched column,
                        // leaving the same content after each pass.
                        hiddenSheetRoundingOffLedgers.Clear();
                        hiddenSheetRoundingOffLedgers.Visibility = WorksheetVisibility.Hidden;

                        if (cashLedgers.Count > 0)
                        {
                            var hiddenSheetRange = hiddenSheetRoundingOffLedgers.Range;
                            int count = 0;
                            foreach (string item in cashLedgers)
                            {
                                // The increment inside the index writes rows 1 to n of column A.
                                hiddenSheetRange[count = count + 1, 1].Value = item;
                            }

                            validationAuditCategorySlotCallCenter.AllowType = ExcelDataType.User;
                            // The whole used range of the hidden sheet, a single column of names,
                            // becomes the list.
                            validationAuditCategorySlotCallCenter.DataRange = hiddenSheetRoundingOffLedgers.UsedRange;
                            validationAuditCategorySlotCallCenter.ShowErrorBox = false;
                            validationAuditCategorySlotCallCenter.IsPromptBoxVisible = true;
                            validationAuditCategorySlotCallCenter.ShowPromptBox = true;
                            // Sets the error style to Warning, although the error box itself is
                            // turned off above.
                            validationAuditCategorySlotCallCenter.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Saved even when no "Rounding Off" column was found.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting round off dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the expense ledger dropdowns
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // Returns without touching the template when ledgersMap has no expense ledgers.
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                List<int> slotNameColumnNumbers = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];

                    if (salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        // Row 1 is scanned while the column index stays below the used column
                        // count, and every match is kept.
                        for (int i = 1, ColumnCount = workSheet.UsedRange.Columns.Count(); i < ColumnCount; i++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(workSheet.Range[1, i].Value.ToUpper()))
                            {
                                slotNameColumnNumbers.Add(i);
                            }
                        }
                    }

                    foreach (int sNameColumnNumber in slotNameColumnNumbers)
                    {
                        // Validation is set on row actualDataStartRow - 1 of each matched column.
                        IDataValidation validationAuditCategorySlotCallCenter = workSheet.Range[actualDataStartRow - 1, sNameColumnNumber].DataValidation;

                        // A sorted copy of the ledger names is made for each matched column.
                        List<string> cashLedgers = new List<string>(ledgersMap["ExpenseLedgers"].Select(l => l.Name));
                        cashLedgers.Sort();

                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet hiddenSheetExpenseLedgers = workbook.Worksheets["EXPENSE_LEDGERS"];
                        // Old ledger names are removed before writing, so the list matches
                        // ledgersMap.
                        hiddenSheetExpenseLedgers.Clear();
                        hiddenSheetExpenseLedgers.Visibility = WorksheetVisibility.Hidden;

                        if (cashLedgers.Count > 0)
                        {
                            var hiddenSheetRange = hiddenSheetExpenseLedgers.Range;
                            int count = 0;
                            foreach (string item in cashLedgers)
                            {
                                // Names fill column A starting at row 1.
                                hiddenSheetRange[count = count + 1, 1].Value = item;
                            }

                            validationAuditCategorySlotCallCenter.AllowType = ExcelDataType.User;
                            // The list points at the hidden sheet's whole used range.
                            validationAuditCategorySlotCallCenter.DataRange = hiddenSheetExpenseLedgers.UsedRange;
                            validationAuditCategorySlotCallCenter.ShowErrorBox = false;
                            validationAuditCategorySlotCallCenter.IsPromptBoxVisible = true;
                            validationAuditCategorySlotCallCenter.ShowPromptBox = true;
                            validationAuditCategorySlotCallCenter.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Saves the template for the next step.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the tax ledger dropdowns
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                // Returns early, without saving the template, when there are no tax ledgers.
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                List<int> slotNameColumnNumbers = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];

                    if (salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int i = 1, ColumnCount = workSheet.UsedRange.Columns.Count(); i < ColumnCount; i++)
                        {
                            // Matches the header in row 1, case-insensitively.
                            if ("Duties and Taxes".ToUpper().Equals(workSheet.Range[1, i].Value.ToUpper()))
                            {
                                slotNameColumnNumbers.Add(i);
                            }
                        }
                    }

                    foreach (int sNameColumnNumber in slotNameColumnNumbers)
                    {
                        // The validated cell is row actualDataStartRow - 1 in each matched column.
                        IDataValidation validationAuditCategorySlotCallCenter = workSheet.Range[actualDataStartRow - 1, sNameColumnNumber].DataValidation;

                        // Takes a sorted copy of the tax ledger names.
                        List<string> backOfficeSupervisorList = new List<string>(ledgersMap["TaxLedger"].Select(l => l.Name));
                        backOfficeSupervisorList.Sort();

                        // The hidden sheet is named TaxLedger, the same as the ledgersMap key.
                        if (workbook.Worksheets.Where(w => "TaxLedger".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TaxLedger");
                        }
                        IWorksheet hiddenSheetTaxLedger = workbook.Worksheets["TaxLedger"];
                        // Cleared first so only the current tax ledgers remain.
                        hiddenSheetTaxLedger.Clear();
                        hiddenSheetTaxLedger.Visibility = WorksheetVisibility.Hidden;

                        if (backOfficeSupervisorList.Count > 0)
                        {
                            var hiddenSheetRange = hiddenSheetTaxLedger.Range;
                            int count = 0;
                            foreach (string item in backOfficeSupervisorList)
                            {
                                // Writes the names to column A, rows 1 to n.
                                hiddenSheetRange[count = count + 1, 1].Value = item;
                            }

                            validationAuditCategorySlotCallCenter.AllowType = ExcelDataType.User;
                            // The dropdown source is the hidden sheet's whole used range.
                            validationAuditCategorySlotCallCenter.DataRange = hiddenSheetTaxLedger.UsedRange;
                            validationAuditCategorySlotCallCenter.ShowErrorBox = false;
                            validationAuditCategorySlotCallCenter.IsPromptBoxVisible = true;
                            validationAuditCategorySlotCallCenter.ShowPromptBox = true;
                            validationAuditCategorySlotCallCenter.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Saves the template with the tax dropdown.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion


        /// <summary>
        /// Shows the row count and the summed Total column of ResultDataTable in the two summary
        /// labels.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                // With no table the labels keep their previous text.
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();

                    decimal totalAmount = 0;
                    // Without a Total column the sum stays 0, which is still formatted and shown.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            decimal amount;
                            // Blank or unparsable totals are skipped. For example, "100.50", "",
                            // "abc" and "20" sum to 120.50.
                            if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()) && decimal.TryParse(row["Total"].ToString(), out amount))
                            {
                                totalAmount = totalAmount + amount;
                            }
                        }
                    }
                    // The sum is formatted by stringUtility before it is shown.
                    string currencyData = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + currencyData;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Saves and checks the grid data. It returns true only when both loader validation and row
        /// validation pass. With showSuccessPopUp it also tidies and recalculates the data, and
        /// shows a message on success.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // Clears the lists of missing names from any earlier run so counts are not mixed.
                invalidInputSalesPartyNameLedgers.Clear();
                invalidInputSalesLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInventoryItems.Clear();

                // The input CSV goes to the Input folder under AppDataFolder, named by the current
                // day, month, year, hour, minute and second.
                string desktopPath = Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                desktopPath = Path.Combine(desktopPath, fileName);

                // The grid is saved first, then its path is put on EntityMetadata, and only then
                // are the preprocessors set up and the schema created.
                SaveInputFile(desktopPath);

                EntityMetadata.FilePath = desktopPath;
                SetPreProcessors();

                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                string errorMessage;

                // On a failed loader check the error is shown and false is returned before any
                // data is read.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                // Only runs with the pop-up flag set trim the text columns, round the rate and
                // discount, and recompute amounts.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Customer_Name");
                    TrimColumnValues("Inventory_Name");
                    TrimColumnValues("Inventory_UOM");
                    TrimColumnValues("Invoice_Number");
                    RoundOffColumn("Inventory_Rate");
                    RoundOffColumn("Discount");
                    
                    
                    CalculateInventoryAmount();
                    // Saved again and the table rebuilt from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(desktopPath);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }

                // Fills the table from the saved CSV, which holds the tidied values when the flag
                // was set.
                PreProcessorLoader.ReadData(ResultDataTable, desktopPath);
                
                PopulateSummary();
                // Old cell comments are cleared and the grid redrawn before the rows are validated
                // again.
                salesWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                salesWithInventorySpreadSheet.ActiveGrid.Invalidate();

                string errorDescription;

                if (!ValidateInputDataAndSetError(out errorDescription))
                {
                    // Missing ledgers are offered first. If the user declines, the inventory check
                    // below still runs.
                    if ((invalidInputSalesPartyNameLedgers != null && invalidInputSalesPartyNameLedgers.Count() > 0) || (invalidInputSalesLedgers != null && invalidInputSalesLedgers.Count() > 0) || (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0))
                    {
                        // Only customer names are made distinct before the counts are shown.
                        invalidInputSalesPartyNameLedgers = invalidInputSalesPartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} customer(s) name, {1} tax ledgers and {2} sales ledgers are not available in Zoho. Do you want to create it?", invalidInputSalesPartyNameLedgers.Count, invalidInputTaxLedgers.Count,invalidInputSalesLedgers.Count), "Missing Ledger", 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // GSTINs from the sheet are used for new customers. A null map or a
                            // missing name gives an empty GSTIN.
                            Dictionary<string, string> customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();

                            List<LedgerCreation> invalidLedgers = invalidInputSalesPartyNameLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "customer", PartyGSTIN = customerGstInSheetMap == null ? string.Empty : (customerGstInSheetMap.ContainsKey(l) ? customerGstInSheetMap[l] : string.Empty) }).ToList();
                            // Sales ledgers are added under parent "income" and tax ledgers under
                            // "other_current_liability", after the customers.
                            invalidLedgers = invalidLedgers.Union(invalidInputSalesLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "income" })).ToList();
                            invalidLedgers = invalidLedgers.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "other_current_liability" })).ToList();


                            // The form opens without blocking and false is returned at once.
                            // Follow-up work is left to the NewLedgerCreated handler.
                            ZohoCreateNewLedgerForm f = new ZohoCreateNewLedgerForm(uiHelper, EntityMetadata, invalidLedgers, ZohoConfiguration);
                            f.NewLedgerCreated += CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            f.Show();
                            return false;
                        }
                    }
                    // Reached when there are no missing ledgers or the user declined to create
                    // them.
                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        invalidInventoryItems = invalidInventoryItems.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} inventory item(s) are not available in Zoho. Do you want to create it?", invalidInventoryItems.Count), "Missing Inventory", 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                        {
                            // Opens the inventory creation form without blocking.
                            // CreateInventoryForm_NewInventoryCreated handles what follows.
                            var f = new ZohoCreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, ZohoConfiguration);
                            f.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            f.Show();
                            return false;
                        }
                    }
                    // Reached when nothing was offered or the user said No. The validation
                    // description is shown and false returned.
                    ShowErrorMessage(errorDescription, true);
                    return false;
                }
                if (showSuccessPopUp)
                {
                    // The success message appears only for runs with the pop-up flag.
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (DuplicateColumnException exception)
            {
                // This catch must come before the general one, so duplicate columns get their own
                // log message before rethrowing.
                string message = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                throw;
            }
            catch (Exception ex)
            {
                // Logs any other failure and rethrows it to the caller.
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
