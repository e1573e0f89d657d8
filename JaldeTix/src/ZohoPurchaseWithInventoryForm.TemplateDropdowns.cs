/*
 * Builds dropdown lists inside the template workbook at CsvTemplateFilePath from ledger names in
 * ledgersMap and from stockItems. It also saves the on-screen grid and creates the loader,
 * uploader and validator. Each dropdown method opens the template with XlsIO, finds its target
 * column by header text on the first worksheet, writes sorted names to a hidden worksheet, points
 * a list validation at those cells and saves over the same path. Since each method reloads and
 * resaves the file itself, calling several in turn layers their changes into one template. Every
 * method logs any exception and rethrows it.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using log4net;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    public partial class ZohoPurchaseWithInventoryForm : Form
    {
        /// <summary>
        /// Adds a supplier dropdown to the Supplier_Name column of the template, using the names
        /// under the PurchasePartyNameLedgers key. The header row searched is actualDataStartRow -
        /// 1, and the validation covers rows actualDataStartRow through the grid's row count.
        /// </summary>
        private void SetSupplierNameDropdownValues()
        {
            try
            {
                // Without this key there is nothing to list, so the method returns before opening
                // the template and the file is left untouched.
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    return;
                }

                // Disposing the engine at the end of the block releases the workbook; the saved
                // file is the only thing carried on to the next dropdown method.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Loading from CsvTemplateFilePath brings in whatever earlier dropdown calls
                    // saved there, so their hidden sheets and validations are already present.
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workBook = application.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    // Data rows start at actualDataStartRow, so the header row is the one just
                    // above it; with actualDataStartRow = 2 the headers are read from row 1.
                    int dataStartRow = actualDataStartRow; // skip header row;
                    // The extent comes from the form's grid, not from the template, and becomes
                    // the last row of the validation range.
                    int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int customerNameColumnIndex = -1;

                    // When the grid has no rows the column index stays -1, no validation is added,
                    // and the workbook is still saved.
                    if (rowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            // Upper-casing both sides makes the header match case-insensitive, and
                            // the break keeps the first matching column.
                            if ("Supplier_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                customerNameColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (customerNameColumnIndex != -1)
                    {
                        // Example: actualDataStartRow 2, a grid of 50 rows and the header found in
                        // column 4 give a validation over D2:D50.
                        var dataValidation = worksheet.Range[dataStartRow, customerNameColumnIndex, rowCount, customerNameColumnIndex].DataValidation;
                        // List<string>.Sort uses the default culture-aware string comparison, so
                        // the dropdown shows names in alphabetical order.
                        List<string> ledgerNames = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();

                        // The sheet is created only on the first run; later runs find it by name
                        // and reuse it.
                        if (workBook.Worksheets.Where(w => "PURCHASE_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("PURCHASE_PARTYNAME_LEDGERS");
                        }
                        IWorksheet partyNameLedgersSheet = workBook.Worksheets["PURCHASE_PARTYNAME_LEDGERS"];
                        // Clearing removes the previous run's list, so a shorter ledger list does
                        // not leave old names below the new ones inside the used range.
                        partyNameLedgersSheet.Clear();
                        // Hiding keeps the lookup list out of the user's view while the validation
                        // can still refer to it.
                        partyNameLedgersSheet.Visibility = WorksheetVisibility.Hidden;

                        // With no ledger names the hidden sheet stays empty and no list is
                        // attached to the column.
                        if (ledgerNames.Count > 0)
                        {
                            IRange range = partyNameLedgersSheet.Range;
                            int index = 0;
                            foreach (string ledgerName in ledgerNames)
                            {
                                // Pre-incrementing starts at row 1 because XlsIO rows are 1-based;
                                // three names land in A1, A2 and A3.
                                range[++index, 1].Value = ledgerName;
                            }

                            // ExcelDataType.User makes this a list validation drawn from
                            // DataRange; with the error box off, a typed value outside the list is
                            // not rejected by an error dialog, while the prompt box still shows
                            // when the cell is selected.
                            dataValidation.AllowType = ExcelDataType.User;
                            // After the clear and rewrite the used range is exactly the written
                            // names, for example A1:A3 for three ledgers.
                            dataValidation.DataRange = partyNameLedgersSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // The workbook is written back over the template path even when no column or
                    // no names were found.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // A bare throw keeps the original stack trace for the caller after the detail has
                // been logged.
                throw;
            }
        }

        /// <summary>
        /// Puts a rounding-off ledger dropdown on each column whose row-1 header is Rounding Off,
        /// using the names under PurchaseRoundingOffLedgers.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    return;
                }

                // Several columns can share this header, so every match is kept rather than only
                // the first.
                List<int> columnsIndexes = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workBook = application.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                   

                    if (purchaseWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i <= columnCount; i++)
                        {
                            // Unlike the supplier lookup, headers here are read from row 1 and the
                            // loop runs through columnCount inclusive without breaking.
                            if ("Rounding Off".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                columnsIndexes.Add(i);
                            }
                        }
                    }

                    foreach (int columnsIndex in columnsIndexes)
                    {
                        // The validation is attached to the single cell at row actualDataStartRow
                        // - 1 of the matched column, not to a span of data rows.
                        var dataValidation = worksheet.Range[actualDataStartRow - 1, columnsIndex].DataValidation;

                        // The list is rebuilt on each pass and is the same for every matched
                        // column.
                        List<string> ledgerNames = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();

                        if (workBook.Worksheets.Where(w => "PURCHASE_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("PURCHASE_ROUNDING_OFF_LEDGERS");
                        }
                        // Every matched column refers to this one hidden sheet, which is cleared
                        // and refilled on each pass; with two matching columns the list is written
                        // twice and both validations point at the same A1:An range.
                        IWorksheet roundingOffLedgersSheet = workBook.Worksheets["PURCHASE_ROUNDING_OFF_LEDGERS"];
                        roundingOffLedgersSheet.Clear();
                        roundingOffLedgersSheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgerNames.Count > 0)
                        {
                            IRange range = roundingOffLedgersSheet.Range;
                            int index = 0;
                            foreach (string ledgerName in ledgerNames)
                            {
                                range[++index, 1].Value = ledgerName;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = roundingOffLedgersSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }

                        
                    }

                    // Saved once, after all matched columns have been processed.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the rounding-off dropdown, for columns headed Expenses / Income in row
        /// 1, filled from the ExpenseLedgers entry.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // With the key missing, the template is neither opened nor saved.
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                List<int> columnsIndexes = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workBook = application.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    

                    if (purchaseWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            // Every column with this header text, ignoring case, gets the same
                            // expense list.
                            if ("Expenses / Income".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                columnsIndexes.Add(i);
                            }
                        }
                    }

                    foreach (int columnsIndex in columnsIndexes)
                    {
                        // As with rounding off, only the cell at row actualDataStartRow - 1 of
                        // each matched column receives the validation.
                        var dataValidation = worksheet.Range[actualDataStartRow - 1, columnsIndex].DataValidation;

                        List<string> ledgerNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();

                        if (workBook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        // EXPENSE_LEDGERS holds the list for all matched columns; clearing it
                        // first keeps only the current names.
                        IWorksheet expenseLedgersSheet = workBook.Worksheets["EXPENSE_LEDGERS"];
                        expenseLedgersSheet.Clear();
                        expenseLedgersSheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgerNames.Count > 0)
                        {
                            IRange range = expenseLedgersSheet.Range;
                            int index = 0;
                            foreach (string ledgerName in ledgerNames)
                            {
                                range[++index, 1].Value = ledgerName;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = expenseLedgersSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }

                        
                    }

                    // Saving over the template lets the next dropdown method see these changes.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Tax ledger dropdown for columns headed Duties and Taxes in row 1, filled from the
        /// TaxLedger entry.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                List<int> columnsIndexes = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workBook = application.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                 

                    if (purchaseWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            // All matching columns are collected; an empty list leaves the loop
                            // below with nothing to do.
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                columnsIndexes.Add(i);
                            }
                        }
                    }

                    foreach (int columnsIndex in columnsIndexes)
                    {
                        var dataValidation = worksheet.Range[actualDataStartRow - 1, columnsIndex].DataValidation;

                        List<string> ledgerNames = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();

                        if (workBook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("TAX_LEDGERS");
                        }
                        // TAX_LEDGERS is shared by every matched column and rewritten on each
                        // pass.
                        IWorksheet taxLedgersSheet = workBook.Worksheets["TAX_LEDGERS"];
                        taxLedgersSheet.Clear();
                        taxLedgersSheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgerNames.Count > 0)
                        {
                            IRange range = taxLedgersSheet.Range;
                            int index = 0;
                            foreach (string ledgerName in ledgerNames)
                            {
                                range[++index, 1].Value = ledgerName;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = taxLedgersSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }

                        
                    }

                    // Saved even when no Duties and Taxes column exists.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Purchase ledger dropdown on the Purchase_Ledger_Name column, using the same header-row
        /// and data-row rules as the supplier dropdown.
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
                    IWorkbook workBook = application.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    int dataStartRow = actualDataStartRow; // skip header row;
                    int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int customerNameColumnIndex = -1;

                    if (rowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            // Case-insensitive match on the header row just above
                            // actualDataStartRow; the first matching column is used.
                            if ("Purchase_Ledger_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                customerNameColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (customerNameColumnIndex != -1)
                    {
                        var dataValidation = worksheet.Range[dataStartRow, customerNameColumnIndex, rowCount, customerNameColumnIndex].DataValidation;
                        // There is no ContainsKey check in this method: if the column is found and
                        // ledgersMap has no PurchaseLedger entry, the indexer throws
                        // KeyNotFoundException, which is logged and rethrown, and the template is
                        // not saved.
                        List<string> ledgerNames = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();

                        // The hidden sheet takes the same name as the ledgersMap key.
                        if (workBook.Worksheets.Where(w => "PurchaseLedger".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("PurchaseLedger");
                        }
                        IWorksheet purchaseLedgerSheet = workBook.Worksheets["PurchaseLedger"];
                        purchaseLedgerSheet.Clear();
                        purchaseLedgerSheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgerNames.Count > 0)
                        {
                            IRange range = purchaseLedgerSheet.Range;
                            int index = 0;
                            foreach (string ledgerName in ledgerNames)
                            {
                                range[++index, 1].Value = ledgerName;
                            }

                            // ErrorStyle is not assigned here, unlike the ledger dropdowns above.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = purchaseLedgerSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }

                    // Written back over the template path whether or not the column was found.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Stock item dropdown on the Inventory_Name column, listing each item's name from
        /// stockItems; each item's base unit is also written beside it on the hidden sheet.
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
                    IWorkbook workBook = application.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    worksheet.EnableSheetCalculations();
                    int dataStartRow = actualDataStartRow; // skip header row;
                    int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int customerNameColumnIndex = -1;

                    if (rowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            if ("Inventory_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                customerNameColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (customerNameColumnIndex != -1)
                    {
                        var dataValidation = worksheet.Range[dataStartRow, customerNameColumnIndex, rowCount, customerNameColumnIndex].DataValidation;
                        // Sorting the stockItems field in place changes its order for every later
                        // user of the list; the order comes from Comparer<StockItem>.Default.
                        stockItems.Sort();

                        if (workBook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("STOCK_NAMES");
                        }
                        IWorksheet stockNamesSheet = workBook.Worksheets["STOCK_NAMES"];
                        stockNamesSheet.Clear();
                        stockNamesSheet.Visibility = WorksheetVisibility.Hidden;

                        if (stockItems.Count > 0)
                        {
                            // This first count is replaced after the loop; only the recount is
                            // used for the data range.
                            int customerWorkSheetRowCount = stockNamesSheet.UsedRange.Rows.Count();
                            IRange range = stockNamesSheet.Range;
                            int index = 0;
                            // Column A holds the name and column B the base unit, row by row; two
                            // items fill A1:B2.
                            foreach (StockItem stockItem in stockItems)
                            {
                                ++index;
                                range[index, 1].Value = stockItem.Name;
                                range[index, 2].Value = stockItem.BaseUnits;
                            }

                            customerWorkSheetRowCount = stockNamesSheet.UsedRange.Rows.Count();
                            dataValidation.AllowType = ExcelDataType.User;
                            // UsedRange spans both columns, so the data range is cut down to
                            // column A, rows 1 to the recount; with three items that is A1:A3 and
                            // the units never appear in the dropdown.
                            dataValidation.DataRange = stockNamesSheet.UsedRange[1, 1, customerWorkSheetRowCount, 1];
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }

                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Unit-of-measure dropdown on the Inventory_UOM column, listing each distinct base unit
        /// found among stockItems.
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
                    IWorkbook workBook = application.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    worksheet.EnableSheetCalculations();
                    int dataStartRow = actualDataStartRow;
                    int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount; ;
                    int inventoryUnitColumnIndex = -1;

                    if (rowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            if ("Inventory_UOM".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                inventoryUnitColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (inventoryUnitColumnIndex != -1)
                    {
                        var dataValidation = worksheet.Range[dataStartRow, inventoryUnitColumnIndex, rowCount, inventoryUnitColumnIndex].DataValidation;
                        // stockItems is sorted again here, so the unit order does not depend on
                        // the inventory name dropdown having run first.
                        stockItems.Sort();

                        if (workBook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("STOCK_UNITS");
                        }
                        IWorksheet stockUnitsSheet = workBook.Worksheets["STOCK_UNITS"];
                        stockUnitsSheet.Clear();
                        stockUnitsSheet.Visibility = WorksheetVisibility.Hidden;

                        if (stockItems.Count > 0)
                        {
                            // Units are collected per item and then deduplicated; LINQ Distinct
                            // keeps first-seen order, so items with units Nos, Kg, Nos give Nos,
                            // Kg.
                            List<string> baseUnits = new List<string>();
                            foreach (StockItem stockItem in stockItems)
                            {
                                baseUnits.Add(stockItem.BaseUnits);
                            }
                            baseUnits = baseUnits.Distinct().ToList();

                            int customerWorkSheetRowCount = stockUnitsSheet.UsedRange.Rows.Count();
                            // Units are written only when the hidden sheet's used range reports no
                            // rows; the count is then re-read so the data range covers rows 1 to
                            // n.
                            if (customerWorkSheetRowCount == 0)
                            {
                                IRange range = stockUnitsSheet.Range;
                                int index = 0;
                                foreach (string baseUnit in baseUnits)
                                {
                                    ++index;
                                    range[index, 1].Value = baseUnit;
                                }

                                customerWorkSheetRowCount = stockUnitsSheet.UsedRange.Rows.Count();
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            // The range is limited to column A, rows 1 to the counted row total;
                            // two distinct units give A1:A2.
                            dataValidation.DataRange = stockUnitsSheet.UsedRange[1, 1, customerWorkSheetRowCount, 1];
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }

                    // Saving over the template keeps the unit list for later loads of the file.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting inventory unit dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Writes the current contents of the on-screen spreadsheet control to inputFilePath,
        /// logging and rethrowing any failure.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                purchaseWithInventorySpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Creates the loader, uploader and validator for purchase-with-inventory data and stores
        /// them in members of the form.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                // The loader is built from EntityMetadata and inputLedgers as they stand at this
                // call, the uploader from EntityMetadata alone.
                PreProcessorLoader = new PurchaseWithInventoryPreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new PurchaseWithInventoryPreProcessorUploader(EntityMetadata);
                Validator = new PurcahseWithInventoryValidator();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
