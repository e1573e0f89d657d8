/*
 * Prepares the template workbook at CsvTemplateFilePath with list dropdowns, and checks the totals
 * the user typed into the form's spreadsheet control. Each Set...DropdownValues method follows one
 * pattern. It opens the template with its own ExcelEngine and finds the target header column. It
 * writes sorted names from form state (ledgersMap, stockItems or units) into a hidden helper sheet
 * and points that column's data validation list at the helper sheet's used range. It then saves
 * the workbook back over the same path, so a later call opens the file an earlier call wrote.
 * ValidateTotalCheck saves the grid to a timestamped file, rebuilds the pre-processors, reloads
 * ResultDataTable, refreshes the summary labels and flags rows whose Total cell is blank,
 * unparsable or unequal to the sum of the amount columns before it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessLayer;
using DeviceManagerUtility.Interface;
using JaldeTix.Helper;
using ExcelDataUtility;
using ExcelDataUtility.Interface;
using LocalDbBusinessLayer.Interface;
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryWithBatchForm : Form
    {
        #region fields


        #endregion
        #region helper functions
        #region sheet management
        /// <summary>
        /// Adds a dropdown of rounding-off ledger names to each column whose first-row header reads
        /// "Rounding Off", ignoring case. Unlike the single-column ledger and inventory methods
        /// further down, it collects every matching column, not only the first one.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                // Without rounding-off ledgers in ledgersMap the template is not opened or saved
                // at all.
                if (!ledgersMap.ContainsKey(LedgerType.PurchaseRoundingOffLedgers.ToString())) return;

                // Stays empty when the grid has no rows, in which case the loop below does nothing
                // and the workbook is saved unchanged.
                List<int> columnIndices = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];

                    // The column search runs only when the form's grid has at least one row.
                    if (purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int cellCount = sheet.UsedRange.Columns.Count();
                        for (int i = 1; i < cellCount; i++)
                        {
                            // Both sides are upper-cased, so "ROUNDING OFF" and "rounding off"
                            // both match.
                            if ("Rounding Off".ToUpper().Equals(sheet.Range[1, i].Value.ToUpper()))
                                columnIndices.Add(i);
                        }
                    }


                    foreach (int columnIndex in columnIndices)
                    {
                        // The validation object belongs to the cell in row actualDataStartRow - 1
                        // of the matching column.
                        IDataValidation validation = sheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;

                        // The names are rebuilt and sorted for each matching column. Sort uses the
                        // default string comparer, so "Round Off A" comes before "Round Off B".
                        List<string> sortedExpenseLedgerNames = ledgersMap[LedgerType.PurchaseRoundingOffLedgers.ToString()].Select(l => l.Name).ToList();
                        sortedExpenseLedgerNames.Sort();

                        // The helper sheet is created only once. If several columns match, every
                        // later pass reuses it.
                        if (workbook.Worksheets.Where(w => "PURCHASE_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_ROUNDING_OFF_LEDGERS");
                        }
                        IWorksheet roundingOffLedgersSheet = workbook.Worksheets["PURCHASE_ROUNDING_OFF_LEDGERS"];
                        // Clearing first removes names from an earlier save, so a ledger deleted
                        // from ledgersMap no longer appears in the list.
                        roundingOffLedgersSheet.Clear();
                        // The sheet holds the list source only and is hidden from the person
                        // filling in the template.
                        roundingOffLedgersSheet.Visibility = WorksheetVisibility.Hidden;

                        // With no names, the helper sheet is left empty and the cell gets no list
                        // validation.
                        if (sortedExpenseLedgerNames.Count > 0)
                        {
                            IRange range = roundingOffLedgersSheet.Range;
                            int rowIndex = 0;
                            foreach (string name in sortedExpenseLedgerNames)
                            {
                                // The pre-increment makes the first name land in row 1. With names
                                // "A", "B", "C", rows 1 to 3 of column 1 are filled, so UsedRange
                                // covers exactly those three cells.
                                range[++rowIndex, 1].Value = name;
                            }
                            // ExcelDataType.User with DataRange set makes the cell a list dropdown
                            // fed by the helper sheet's cells.
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = roundingOffLedgersSheet.UsedRange;
                            // With the error box off, a value typed outside the list is not
                            // rejected by Excel. The list serves as a suggestion, and the prompt
                            // box stays on.
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Overwrites the template in place. Later dropdown methods reopen this saved
                    // file, so the helper sheets written here remain.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                // Logs the failure and rethrows it unchanged, so the caller still sees the
                // original exception.
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Works the same way as the rounding-off method. It uses the expense ledgers, every column
        /// headed "Expenses / Income" and a hidden EXPENSE_LEDGERS sheet.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // The method returns before touching the file when ledgersMap has no expense
                // ledger entry.
                if (!ledgersMap.ContainsKey(LedgerType.ExpenseLedgers.ToString())) return;

                List<int> columnIndices = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];

                    if (purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int cellCount = sheet.UsedRange.Columns.Count();
                        for (int i = 1; i < cellCount; i++)
                        {
                            // The match is case-insensitive, and every matching column in the
                            // first row is collected.
                            if ("Expenses / Income".ToUpper().Equals(sheet.Range[1, i].Value.ToUpper()))
                                columnIndices.Add(i);
                        }
                    }


                    foreach (int columnIndex in columnIndices)
                    {
                        IDataValidation validation = sheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;

                        List<string> sortedExpenseLedgerNames = ledgersMap[LedgerType.ExpenseLedgers.ToString()].Select(l => l.Name).ToList();
                        sortedExpenseLedgerNames.Sort();

                        // One EXPENSE_LEDGERS sheet is shared by all matching columns. It is
                        // cleared and refilled on each pass, so the last pass leaves the same
                        // sorted list in it.
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet expenseLedgersSheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        expenseLedgersSheet.Clear();
                        expenseLedgersSheet.Visibility = WorksheetVisibility.Hidden;

                        if (sortedExpenseLedgerNames.Count > 0)
                        {
                            IRange range = expenseLedgersSheet.Range;
                            int rowIndex = 0;
                            foreach (string name in sortedExpenseLedgerNames)
                            {
                                range[++rowIndex, 1].Value = name;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = expenseLedgersSheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Works the same way as the other multi-column methods. It uses the tax ledgers, every
        /// column headed "Duties and Taxes" and a hidden TAX_LEDGERS sheet. It also returns early
        /// when ledgersMap has no tax ledger entry.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey(LedgerType.TaxLedger.ToString())) return;

                List<int> columnIndices = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];

                    if (purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int cellCount = sheet.UsedRange.Columns.Count();
                        for (int i = 1; i < cellCount; i++)
                        {
                            // The header text is compared after upper-casing, matching in the
                            // first row of the template.
                            if ("Duties and Taxes".ToUpper().Equals(sheet.Range[1, i].Value.ToUpper()))
                                columnIndices.Add(i);
                        }
                    }


                    foreach (int columnIndex in columnIndices)
                    {
                        IDataValidation validation = sheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;

                        List<string> sortedTaxLedgerNames = ledgersMap[LedgerType.TaxLedger.ToString()].Select(l => l.Name).ToList();
                        sortedTaxLedgerNames.Sort();

                        // TAX_LEDGERS is created on first use and reused afterwards, then cleared
                        // below before the sorted names are written.
                        if (workbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TAX_LEDGERS");
                        }
                        IWorksheet taxLedgersSheet = workbook.Worksheets["TAX_LEDGERS"];
                        taxLedgersSheet.Clear();
                        taxLedgersSheet.Visibility = WorksheetVisibility.Hidden;

                        if (sortedTaxLedgerNames.Count > 0)
                        {
                            IRange range = taxLedgersSheet.Range;
                            int rowIndex = 0;
                            foreach (string name in sortedTaxLedgerNames)
                            {
                                range[++rowIndex, 1].Value = name;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = taxLedgersSheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Adds a dropdown of purchase ledger names to the first column whose header in row
        /// actualDataStartRow - 1 reads "Purchase_Ledger_Name". The list covers the whole data
        /// block from actualDataStartRow to the grid's row count.
        /// </summary>
        private void SetPurchaseLedgerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];

                    // The list is applied from the first data row down to lastRow. With
                    // actualDataStartRow = 3 and a grid of 50 rows, rows 3 to 50 of that column
                    // get the dropdown.
                    int firstRow = actualDataStartRow;
                    // lastRow comes from the on-screen grid, not from the template, so the grid's
                    // row count also sets how far down the template's validation reaches.
                    int lastRow = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    int columnIndex = -1;
                    if (lastRow > 0)
                    {
                        int cellCount = sheet.UsedRange.Columns.Count();
                        for (int i = 1; i < cellCount; i++)
                        {
                            // Here the header is searched in the row just above the data, not in
                            // row 1, and the search stops at the first match.
                            if ("Purchase_Ledger_Name".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                columnIndex = i;
                                break;
                            }
                        }
                    }


                    if (columnIndex != -1)
                    {
                        // A single validation covers the four-corner range (firstRow, column) to
                        // (lastRow, column), so every data cell in that column shares the same
                        // list.
                        IDataValidation validation = sheet.Range[firstRow, columnIndex, lastRow, columnIndex].DataValidation;

                        // The purchase ledger names are sorted alphabetically before being written
                        // to the hidden PurchaseLedger sheet.
                        List<string> sortedPurchaseLedgerNames = ledgersMap[LedgerType.PurchaseLedger.ToString()].Select(l => l.Name).ToList();
                        sortedPurchaseLedgerNames.Sort();

                        if (workbook.Worksheets.Where(w => "PurchaseLedger".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PurchaseLedger");
                        }
                        IWorksheet purchaseLedgerSheet = workbook.Worksheets["PurchaseLedger"];
                        purchaseLedgerSheet.Clear();
                        purchaseLedgerSheet.Visibility = WorksheetVisibility.Hidden;

                        if (sortedPurchaseLedgerNames.Count > 0)
                        {
                            IRange range = purchaseLedgerSheet.Range;
                            int rowIndex = 0;
                            foreach (string name in sortedPurchaseLedgerNames)
                            {
                                range[++rowIndex, 1].Value = name;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = purchaseLedgerSheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            // No ErrorStyle is set here, unlike the ledger methods above. The
                            // error box is still off, so values outside the list are accepted.
                            validation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Adds a dropdown of stock item names to the first "Inventory_Name" column in the header
        /// row above the data. It does this for every data row, using a hidden STOCK_NAMES sheet.
        /// </summary>
        private void SetInventoryNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];
                    sheet.EnableSheetCalculations();

                    int firstRow = actualDataStartRow;
                    int lastRow = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                    int columnIndex = -1;

                    if (lastRow > 0)
                    {
                        int cellCount = sheet.UsedRange.Columns.Count();
                        for (int i = 1; i < cellCount; i++)
                        {
                            // The header is compared case-insensitively in row actualDataStartRow
                            // - 1, and the search breaks at the first match.
                            if ("Inventory_Name".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                columnIndex = i;
                                break;
                            }
                        }
                    }


                    if (columnIndex != -1)
                    {
                        IDataValidation validation = sheet.Range[firstRow, columnIndex, lastRow, columnIndex].DataValidation;

                        // This sorts the shared stockItems field in place, so any later code that
                        // reads it sees the sorted order.
                        stockItems.Sort();

                        if (workbook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }
                        IWorksheet stockNamesSheet = workbook.Worksheets["STOCK_NAMES"];
                        stockNamesSheet.Clear();
                        stockNamesSheet.Visibility = WorksheetVisibility.Hidden;

                        // With no stock items, STOCK_NAMES stays empty and the column gets no
                        // list.
                        if (stockItems.Count > 0)
                        {
                            int usedRowCount = stockNamesSheet.UsedRange.Rows.Count();
                            IRange range = stockNamesSheet.Range;
                            int rowIndex = 0;
                            foreach (StockItem stockItem in stockItems)
                            {
                                rowIndex++;
                                range[rowIndex, 1].Value = stockItem.Name;
                                // Each item's BaseUnits is stored in column 2 beside its name. The
                                // dropdown below reads column 1 only, so the base units never
                                // appear as list choices.
                                range[rowIndex, 2].Value = stockItem.BaseUnits;
                            }

                            usedRowCount = stockNamesSheet.UsedRange.Rows.Count();
                            validation.AllowType = ExcelDataType.User;
                            // The list range is limited to column 1. For three items it is rows 1
                            // to 3 of the first column, and column 2 is excluded even though it is
                            // part of UsedRange.
                            validation.DataRange = stockNamesSheet.UsedRange[1, 1, usedRowCount, 1];
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Adds a dropdown of unit names to the first "Inventory_UOM" column in the header row
        /// above the data. The list covers every data row and is fed from a hidden STOCK_UNITS
        /// sheet.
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
                    IWorksheet sheet = workbook.Worksheets[0];
                    sheet.EnableSheetCalculations();

                    int firstRow = actualDataStartRow;
                    int lastRow = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                    int columnIndex = -1;

                    if (lastRow > 0)
                    {
                        int cellCount = sheet.UsedRange.Columns.Count();
                        // This search runs up to and including cellCount, so the last used column
                        // is also checked for the header.
                        for (int i = 1; i <= cellCount; i++)
                        {
                            if ("Inventory_UOM".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                columnIndex = i;
                                break;
                            }
                        }
                    }


                    if (columnIndex != -1)
                    {
                        IDataValidation validation = sheet.Range[firstRow, columnIndex, lastRow, columnIndex].DataValidation;

                        // This sorts the shared units field in place before duplicates are removed
                        // below.
                        units.Sort();

                        if (workbook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_UNITS");
                        }
                        IWorksheet stockUnitsSheet = workbook.Worksheets["STOCK_UNITS"];
                        stockUnitsSheet.Clear();
                        stockUnitsSheet.Visibility = WorksheetVisibility.Hidden;

                        if (units.Count > 0)
                        {
                            // Distinct keeps the first occurrence in the current order, so the
                            // sorted order survives. Sorted ["Kg", "Nos", "Nos"] becomes ["Kg",
                            // "Nos"], and the field itself is replaced by the distinct list.
                            units = units.Distinct().ToList();
                            int usedRowCount = stockUnitsSheet.UsedRange.Rows.Count();

                            // Units are written only when the helper sheet reports no used rows.
                            // usedRowCount is then re-read so the list covers what was just
                            // written.
                            if (usedRowCount == 0)
                            {
                                IRange range = stockUnitsSheet.Range;
                                int rowIndex = 0;
                                foreach (string unit in units)
                                {
                                    rowIndex++;
                                    range[rowIndex, 1].Value = unit;
                                }
                                usedRowCount = stockUnitsSheet.UsedRange.Rows.Count();
                            }

                            validation.AllowType = ExcelDataType.User;
                            // The list spans rows 1 to usedRowCount of column 1. With two units,
                            // that is the two cells holding "Kg" and "Nos".
                            validation.DataRange = stockUnitsSheet.UsedRange[1, 1, usedRowCount, 1];
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting inventory unit dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
        #endregion
        #region spreadsheet helper functions

        /// <summary>
        /// Writes the current contents of the form's spreadsheet control to inputFilePath. Failures
        /// are logged and rethrown.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                purchaseWithInventoryWithBatchSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception e)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
        #endregion
        #region pre processors
        /// <summary>
        /// Creates a new loader, uploader and validator on every call, replacing any earlier
        /// instances. The loader receives both EntityMetadata and inputLedgers.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                // ValidateTotalCheck sets EntityMetadata.FilePath before calling this, so the new
                // loader is built from metadata that already points at the file just saved.
                this.PreProcessorLoader = new global::PreProcessorLoader.PurchaseWithInventoryWithBatchPreProcessorLoader(EntityMetadata, inputLedgers);
                this.PreProcessorUploader = new global::PreProcessorUploader.PurchaseWithInventoryPreProcessorUploader(EntityMetadata);
                this.Validator = new global::PreProcessorUploader.Validator.PurcahseWithInventoryValidator();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
        #endregion
        #region validation helper functions
        /**
         * Steps:
         * 1. Check if there is a text in the total amount cell else add comment
         * 2. Now get difference of total amount - other ledger amounts is 0.
         * */
        private void ValidateTotalCheck()
        {
            try
            {
                // These four collections are emptied at the start of each check, so results from
                // an earlier run do not carry over.
                invalidPurchasePartyNameLedgers.Clear();
                invalidPurchaseLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInventoryItems.Clear();

                string errorMessage = string.Empty;

                // The saved snapshot goes into an "Input" folder under AppDataFolder. It is named
                // from the current time, for example 25122023_143005.csv.
                string inputTemplateFolder = Path.Combine(AppDataFolder, "Input");
                string inputTemplateFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                // From here on, inputTemplateFolder holds the full file path, not just the folder.
                inputTemplateFolder = Path.Combine(inputTemplateFolder, inputTemplateFileName);

                // The grid is saved first so that the loader reads what the user has typed,
                // including edits that were never saved.
                SaveInputFile(inputTemplateFolder);

                // The path must be set before SetPreProcessors runs, because the loader is built
                // from EntityMetadata.
                this.EntityMetadata.FilePath = inputTemplateFolder;
                SetPreProcessors();

                //reading the sheet data again with newly entered values
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                // A failed input check shows its message and ends the method. In that case no data
                // is read, the summary is not refreshed and old cell comments stay in place.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                // This fills ResultDataTable from the saved snapshot, and PopulateSummary reads
                // that table next.
                PreProcessorLoader.ReadData(ResultDataTable, inputTemplateFolder);

                PopulateSummary();

                // Old comments are removed before the scan, so only problems found in this run are
                // shown. The grid is then repainted.
                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Comments.Clear();
                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.Invalidate();

                // All three indices are reset to -1 so that a column found in an earlier run is
                // not reused if it is now missing.
                totalColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                roundOffColumnIndex = -1;

                // This message does not end the method. Whether the scan continues depends on the
                // used-range check that follows.
                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    ShowErrorMessage(errorMessage, true);
                }

                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) return;

                // cellCount is the number of columns in the sheet's first used row. It bounds both
                // the header search and the blank-row test below.
                int cellCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < cellCount; i++)
                {
                    if ("Total".Equals(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // Columns[i] is zero-based, while Range columns are one-based, hence i +
                        // 1. A "Total" header at Columns[7] gives totalColumnIndex 8.
                        this.totalColumnIndex = i + 1;
                        // Round-off is taken to be the column directly left of Total. In the same
                        // example it is column 7, so this index is set whenever Total is found.
                        roundOffColumnIndex = i;
                    }
                    if ("Inventory_Amount".Equals(this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        this.inventoryAmountColumnIndex = i + 1;
                }

                // A missing Total column stops the check here. The other messages do not stop the
                // loop below. If such a column is missing, its index stays -1 and is still used
                // afterwards.
                if (this.totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    errorMessage = "Inventory_Amount column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                }

                if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                }

                int lastRow = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                // The loop runs from the first data row to the grid's row count, inclusive.
                for (int i = this.actualDataStartRow; i < lastRow + 1; i++)
                {
                    // The scan stops at the first row that is blank from column 1 through
                    // cellCount, so rows below a gap are not checked.
                    if (this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, cellCount].IsBlank)
                        break;

                    string value = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].DisplayText;

                    decimal d;
                    // Of the three checks, only the first that applies adds a comment to the Total
                    // cell. Each flagged cell is then repainted on its own.
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, this.totalColumnIndex);
                    }
                    else if (!decimal.TryParse(value, out d))
                    {
                        this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, this.totalColumnIndex);
                    }
                    else
                    {
                        decimal amount = 0;

                        // The sum runs from the Inventory_Amount column up to the column just
                        // before Total. With Inventory_Amount at 5 and Total at 8, columns 5, 6
                        // and 7 are added.
                        for (int j = inventoryAmountColumnIndex; j < this.totalColumnIndex; j++)
                        {
                            string temp = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, j].DisplayText;
                            // Each term is the value RoundingCellValue returns for the cell with
                            // argument 2, not the raw display text held in temp.
                            decimal t = RoundingCellValue(i, j, 2);
                            amount = amount + t;
                        }

                        // Exact decimal equality is required. For example, a Total of 1180 against
                        // 1000 + 180 + 0 passes, while 1180.01 is flagged with the computed sum.
                        if ((d - amount) != 0)
                        {
                            this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", amount.ToString());
                            this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, this.totalColumnIndex);
                        }
                    }
                }
                // The success message appears once the scan ends, whether or not any cell was
                // flagged.
                ShowSuccessMessage("Total check completed successfully.");
            }
            catch (DuplicateColumnException dce)
            {
                // A DuplicateColumnException from any step gets its own log line before being
                // rethrown. Other exceptions fall through to the general handler.
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dce));
                throw;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while validating total check. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Shows the record count and the sum of the Total column from ResultDataTable. Nothing
        /// changes when the table is null.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    // The count includes every row in the table, even rows whose Total is blank or
                    // invalid.
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();

                    decimal totalAmount = 0.0M;

                    // Without a Total column, the amount stays 0 and is still shown, formatted as
                    // currency.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in this.ResultDataTable.Rows)
                        {
                            decimal parsedResult;
                            // Blank and unparsable totals are skipped instead of failing. Totals
                            // of "100", "", "abc" and "50.5" add up to 150.5.
                            if (row["Total"] != null &&
                                !String.IsNullOrWhiteSpace(row["Total"].ToString()) &&
                                decimal.TryParse(row["Total"].ToString(), out parsedResult))
                            {
                                totalAmount = totalAmount + parsedResult;
                            }
                        }
                    }
                    // The sum is turned into a local currency string by stringUtility before being
                    // shown on the label.
                    string totalAmountWithCurrency = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + totalAmountWithCurrency;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
        #endregion
