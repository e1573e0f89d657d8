/*
 * Builds dropdown lists into the CSV template workbook and checks the purchase-with-inventory grid
 * before import. Each Set...DropdownValues method opens the template at CsvTemplateFilePath with
 * XlsIO and finds its target column by header text. It writes sorted names into a hidden helper
 * sheet, points a list-type data validation at that sheet, and saves back to the same path, so
 * each call builds on the file the previous one saved. ValidateTotalCheck and
 * ValidateAndCreateInventoryItems both save the grid to a new timestamped CSV and rebuild the
 * pre-processors against it. They then load it into ResultDataTable, refresh the summary labels,
 * and attach comments to offending grid cells. Every method logs any exception and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using log4net;
using log4net.Repository.Hierarchy;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.XlsIO;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryForm : Form
    {

        /// <summary>
        /// Adds a tax-ledger dropdown to every template column headed "Duties and Taxes", sourcing
        /// the list from a hidden TAX_LEDGERS sheet.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                // Without a TaxLedger entry there are no names to offer, so the template is left
                // untouched and not re-saved.
                if(!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }
                List<int> taxLedgerColumnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // Columns are only searched when the on-screen grid has rows; with an empty
                    // grid no indexes are collected, and the workbook is saved unchanged.
                    if (purchaseWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int numberOfColumn = worksheet.UsedRange.Columns.Count();
                        // Reads header row 1 from column 1 up to, but not including, the
                        // used-range column count, ignoring case. With 12 used columns, columns 1
                        // to 11 are checked. Every match is kept, so several tax columns can each
                        // get a dropdown.
                        for (int columnIndex = 1; columnIndex < numberOfColumn; columnIndex++)
                        {
                            string columnName = worksheet.Range[1, columnIndex].Value;
                            if ("Duties and Taxes".ToUpper().Equals(columnName.ToUpper()))
                            {
                                taxLedgerColumnIndexes.Add(columnIndex);
                            }
                        }
                    }
                    foreach (int taxLedgerColumnIndex in taxLedgerColumnIndexes)
                    {
                        // The validation covers a single cell in the column, at row
                        // actualDataStartRow - 1, not a run of data rows.
                        IDataValidation DVCells = worksheet.Range[this.actualDataStartRow - 1, taxLedgerColumnIndex].DataValidation;

                        // The sorted name list is rebuilt and the helper sheet re-cleared for each
                        // matching column, so every column ends up pointing at the same contents.
                        List<string> taxLedgerNames = this.ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        taxLedgerNames.Sort();
                        // The helper sheet is created only on first use. Clearing it afterwards
                        // stops names from an earlier save from lingering below a shorter new
                        // list.
                        if (workbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TAX_LEDGERS");
                        }
                        IWorksheet ledgersWorksheet = workbook.Worksheets["TAX_LEDGERS"];
                        ledgersWorksheet.Clear();
                        ledgersWorksheet.Visibility = WorksheetVisibility.Hidden;

                        // With no tax ledgers, the hidden sheet still exists but stays empty, and
                        // no validation is attached.
                        if (taxLedgerNames.Count > 0)
                        {
                            IRange Series1 = ledgersWorksheet.Range;
                            int rowIndex = 0;
                            foreach (string taxLedgerName in taxLedgerNames)
                            {
                                // Pre-increment puts the first name in row 1, because XlsIO ranges
                                // are 1-based. Three names fill rows 1 to 3 of column 1.
                                Series1[++rowIndex, 1].Value = taxLedgerName;
                            }
                            DVCells.AllowType = ExcelDataType.User;
                            // UsedRange of the freshly cleared sheet spans exactly the names just
                            // written, so the dropdown has no trailing blanks.
                            DVCells.DataRange = ledgersWorksheet.UsedRange;
                            // With the error box off, a typed value that is not in the list is
                            // still accepted.
                            DVCells.ShowErrorBox = false;

                            DVCells.IsPromptBoxVisible = true;
                            DVCells.ShowPromptBox = true;
                            DVCells.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    
                    // Overwrites the template in place, so later dropdown methods open this
                    // updated file.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Exception while setting supplier name dropdown values. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

        /// <summary>
        /// Adds a purchase-ledger dropdown over the data rows of the first column headed
        /// "Purchase_Ledger_Name", backed by a hidden PurchaseLedger sheet.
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
                    IWorksheet worksheet = workbook.Worksheets[0];

                    int dataStartRowIndex = actualDataStartRow;
                    // The grid's row count doubles as the last row of the validated range.
                    var existingRowCount = this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int purchaseLedgerNameColumnIndex = -1;
                    if (existingRowCount > 0)
                    {
                        int numberOfColumn = worksheet.UsedRange.Columns.Count();
                        // Headers are read from row actualDataStartRow - 1, case-insensitively,
                        // and the scan stops at the first match. As in the tax scan, the last used
                        // column is not checked.
                        for (int columnIndex = 1; columnIndex < numberOfColumn; columnIndex++)
                        {
                            string columnName = worksheet.Range[this.actualDataStartRow - 1, columnIndex].Value;
                            if ("Purchase_Ledger_Name".ToUpper().Equals(columnName.ToUpper()))
                            {
                                purchaseLedgerNameColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    if (purchaseLedgerNameColumnIndex != -1)
                    {
                        // Example: actualDataStartRow 3 and 50 grid rows validate rows 3 to 50 of
                        // the found column.
                        IDataValidation DVCells = worksheet.Range[dataStartRowIndex, purchaseLedgerNameColumnIndex, existingRowCount, purchaseLedgerNameColumnIndex].DataValidation;

                        // Indexing ledgersMap with "PurchaseLedger" assumes the key is present,
                        // unlike the tax method, which tests ContainsKey first.
                        List<string> purchaseLedgerNames = this.ledgersMap["PurchaseLedger"].Select(p => p.Name).ToList();
                        purchaseLedgerNames.Sort();
                        // Same create-once, clear, then hide sequence as the tax sheet, but under
                        // its own sheet name.
                        if (workbook.Worksheets.Where(w => "PurchaseLedger".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PurchaseLedger");
                        }
                        IWorksheet ledgersWorksheet = workbook.Worksheets["PurchaseLedger"];
                        ledgersWorksheet.Clear();
                        ledgersWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (purchaseLedgerNames.Count > 0)
                        {
                            IRange Series1 = ledgersWorksheet.Range;
                            int rowIndex = 0;
                            foreach (string purchaseLedgerName in purchaseLedgerNames)
                            {
                                Series1[++rowIndex, 1].Value = purchaseLedgerName;
                            }
                            // The list source is the UsedRange of the helper sheet, so only the
                            // written names appear. No ErrorStyle is set here, unlike the tax
                            // dropdown.
                            DVCells.AllowType = ExcelDataType.User;
                            DVCells.DataRange = ledgersWorksheet.UsedRange;
                            DVCells.ShowErrorBox = false;

                            DVCells.IsPromptBoxVisible = true;
                            DVCells.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Exception while setting customer name dropdown values. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

        /// <summary>
        /// Adds an inventory-name dropdown over the data rows of the first "Inventory_Name" column,
        /// backed by a hidden STOCK_NAMES sheet that also records each item's base units.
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
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // Turns on XlsIO sheet calculation for the main template sheet before it is
                    // edited and saved.
                    worksheet.EnableSheetCalculations();
                    int dataStartRowIndex = actualDataStartRow;
                    var existingRowCount = this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int inventoryNameColumnIndex = -1;
                    if (existingRowCount > 0)
                    {
                        int numberOfColumn = worksheet.UsedRange.Columns.Count();
                        // Case-insensitive header search on row actualDataStartRow - 1 that stops
                        // at the first match.
                        for (int columnIndex = 1; columnIndex < numberOfColumn; columnIndex++)
                        {
                            string columnName = worksheet.Range[this.actualDataStartRow - 1, columnIndex].Value;
                            if ("Inventory_Name".ToUpper().Equals(columnName.ToUpper()))
                            {
                                inventoryNameColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    if (inventoryNameColumnIndex != -1)
                    {
                        IDataValidation DVCells = worksheet.Range[dataStartRowIndex, inventoryNameColumnIndex, existingRowCount, inventoryNameColumnIndex].DataValidation;

                        // Sorts the shared stockItems field in place, using the element type's
                        // default comparison. The new order stays in the field for every other
                        // method that reads it.
                        stockItems.Sort();
                        if (workbook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }
                        IWorksheet stockNamesWorksheet = workbook.Worksheets["STOCK_NAMES"];
                        stockNamesWorksheet.Clear();
                        stockNamesWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (stockItems.Count > 0)
                        {
                            int numberOfRows = stockNamesWorksheet.UsedRange.Rows.Count();
                            IRange Series1 = stockNamesWorksheet.Range;
                            int rowIndex = 0;
                            foreach (var stockItem in stockItems)
                            {
                                // Column 1 holds the name and column 2 the base units, row by row.
                                // The dropdown uses only column 1.
                                rowIndex++;
                                Series1[rowIndex, 1].Value = stockItem.Name;
                                Series1[rowIndex, 2].Value = stockItem.BaseUnits;
                            }
                            // The row count is taken again after writing, so the validation range
                            // covers every name written. Five items give rows 1 to 5 of column 1.
                            numberOfRows = stockNamesWorksheet.UsedRange.Rows.Count();
                            DVCells.AllowType = ExcelDataType.User;
                            DVCells.DataRange = stockNamesWorksheet.UsedRange[1, 1, numberOfRows, 1];
                            DVCells.ShowErrorBox = false;
                            DVCells.IsPromptBoxVisible = true;
                            DVCells.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Exception while setting inventory name dropdown values. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

        /// <summary>
        /// Adds an inventory-unit dropdown over the data rows of the first "Inventory_UOM" column,
        /// backed by a hidden STOCK_UNITS sheet.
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
                    IWorksheet worksheet = workbook.Worksheets[0];

                    worksheet.EnableSheetCalculations();
                    int dataStartRowIndex = actualDataStartRow;
                    var existingRowCount = this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int inventoryUnitColumnIndex = -1;
                    if (existingRowCount > 0)
                    {
                        int numberOfColumn = worksheet.UsedRange.Columns.Count();
                        // This scan uses <=, so unlike the other header scans it also checks the
                        // last used column.
                        for (int columnIndex = 1; columnIndex <= numberOfColumn; columnIndex++)
                        {
                            string columnName = worksheet.Range[this.actualDataStartRow - 1, columnIndex].Value;
                            if ("Inventory_UOM".ToUpper().Equals(columnName.ToUpper()))
                            {
                                inventoryUnitColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    if (inventoryUnitColumnIndex != -1)
                    {
                        IDataValidation DVCells = worksheet.Range[dataStartRowIndex, inventoryUnitColumnIndex, existingRowCount, inventoryUnitColumnIndex].DataValidation;

                        // Sorts the shared units field in place before the helper sheet is
                        // prepared.
                        units.Sort();
                        if (workbook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_UNITS");
                        }
                        IWorksheet unitsWorksheet = workbook.Worksheets["STOCK_UNITS"];
                        unitsWorksheet.Clear();
                        unitsWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (units.Count > 0)
                        {
                            // Replaces the units field with a deduplicated list, so later calls
                            // see no repeats. For example, sorted ["Kg", "Nos", "Nos"] becomes
                            // ["Kg", "Nos"].
                            units = units.Distinct().ToList();
                            int numberOfRows = unitsWorksheet.UsedRange.Rows.Count();
                            // Units are written only when the cleared sheet reports no used rows.
                            // If rows are reported, their count sizes the validation range as it
                            // stands.
                            if(numberOfRows == 0)
                            {
                                IRange Series1 = unitsWorksheet.Range;
                                int rowIndex = 0;
                                foreach (var unit in units)
                                {
                                    rowIndex++;
                                    Series1[rowIndex, 1].Value = unit;
                                }
                                numberOfRows = unitsWorksheet.UsedRange.Rows.Count();
                            }
                            
                            DVCells.AllowType = ExcelDataType.User;
                            // The range spans rows 1 to numberOfRows of column 1 on the units
                            // sheet.
                            DVCells.DataRange = unitsWorksheet.UsedRange[1, 1, numberOfRows, 1];
                            DVCells.ShowErrorBox = false;
                            DVCells.IsPromptBoxVisible = true;
                            DVCells.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Exception while setting inventory unit dropdown values. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

        /// <summary>
        /// Writes the current grid contents to inputFilePath, the file the pre-processor loader
        /// later reads.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                this.purchaseWithInventorySpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Exception while saving input sheet. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

        /// <summary>
        /// Creates a new loader, uploader and validator on every call, tied to the current
        /// EntityMetadata. Callers set EntityMetadata.FilePath first, so the objects are built
        /// against the newly saved file.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                // Only the loader receives inputLedgers.
                PreProcessorLoader = new PurchaseWithInventoryPreProcessorLoader(this.EntityMetadata, inputLedgers);
                PreProcessorUploader = new PurchaseWithInventoryPreProcessorUploader(this.EntityMetadata);
                Validator = new PreProcessorUploader.Validator.PurcahseWithInventoryValidator();
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Exception while setting pre processors. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

        /// <summary>
        /// Saves the grid, loads it through the pre-processor, refreshes the summary, then checks
        /// each data row's Total against the sum of the amount columns from Inventory_Amount up to
        /// the column before Total. Mismatches are marked with cell comments.
        /// </summary>
        private void ValidateTotalCheck()
        {
            try
            {
                // Resets all four invalid-item lists, so results from earlier runs do not carry
                // over.
                this.invalidPurchasePartyNameLedgers.Clear();
                this.invalidPurchaseLedgers.Clear();
                this.invalidTaxLedgers.Clear();
                this.invalidInventoryItems.Clear();

                string errorMessage;
                string inputDirectoryPath = Path.Combine(this.AppDataFolder, "Input");
                // Names the snapshot by local time to the second, under AppDataFolder\Input.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                string inputFilePath = Path.Combine(inputDirectoryPath, inputFileName);
                this.SaveInputFile(inputFilePath);

                // FilePath must be set before SetPreProcessors so the rebuilt loader and uploader
                // see the new snapshot's path.
                this.EntityMetadata.FilePath = inputFilePath;
                this.SetPreProcessors();

                // The schema is created first because ValidateInput checks against it. If
                // validation fails, the error is shown and nothing is read.
                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                if (!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                {
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }

                // ReadData fills ResultDataTable, which PopulateSummary then totals for the
                // labels.
                this.PreProcessorLoader.ReadData(this.ResultDataTable, inputFilePath);
                this.PopulateSummary();
                // Comments from any previous check are removed, and the grid is repainted, before
                // new ones are added.
                this.purchaseWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                this.purchaseWithInventorySpreadSheet.ActiveGrid.Invalidate();
                this.totalColumnIndex = -1;
                this.inventoryAmountColumnIndex = -1;
                this.roundOffColumnIndex = -1;

                // A grid shorter than the header row gets an error message, but the method carries
                // on.
                if (this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount < this.actualDataStartRow - 1)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    this.ShowErrorMessage(errorMessage, true);
                }

                // An empty sheet ends the check quietly, with no success message.
                if (this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int numberOfColumn = this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Header cells in row 1 are matched exactly and with case. The zero-based index is
                // stored plus one as a 1-based range column. Total at index 9 gives
                // totalColumnIndex 10 and roundOffColumnIndex 9, the column just left of Total. A
                // later duplicate header overwrites an earlier one.
                for (int columnIndex = 0; columnIndex < numberOfColumn; columnIndex++)
                {
                    if ("Total".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                        this.roundOffColumnIndex = columnIndex;
                    }
                    if ("Inventory_Amount".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        this.inventoryAmountColumnIndex = columnIndex + 1;
                    }
                }

                // Only a missing Total column stops the check. The two messages below are shown
                // but do not return.
                if (this.totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (this.inventoryAmountColumnIndex == -1)
                {
                    errorMessage = "Inventory_Amount column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                }

                if (this.roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                }

                int totalRows = this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                // Walks data rows from actualDataStartRow and stops at the first row that is blank
                // across all header columns, so rows after a gap are not checked.
                for (int rowIndex = this.actualDataStartRow; rowIndex <= totalRows; rowIndex++)
                {
                    if(this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, numberOfColumn].IsBlank)
                    {
                        break;
                    }
                    // Amount Match Check
                    string totalValue = this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                    decimal totalAmount = 0;
                    // A blank or non-decimal Total gets its own comment, and the sum comparison is
                    // skipped for that row.
                    if (string.IsNullOrWhiteSpace(totalValue))
                    {
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                    }
                    else if (!decimal.TryParse(totalValue, out totalAmount))
                    {
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                    }
                    else
                    {
                        decimal debitTotal = 0;
                        // Adds RoundingCellValue results, with 2 as the last argument, for every
                        // column from Inventory_Amount up to but excluding Total, so the round-off
                        // column is included. With Inventory_Amount at 5 and Total at 10, cells
                        // 100.00, 18.00, 0, 0 and 0.50 in columns 5 to 9 sum to 118.50, which
                        // matches a Total of 118.5.
                        for (int colunmIndex = inventoryAmountColumnIndex; colunmIndex < this.totalColumnIndex; colunmIndex++)
                        {
                            string debitValue = this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, colunmIndex].DisplayText;
                            decimal currentDebitValue = RoundingCellValue(rowIndex, colunmIndex, 2);
                            debitTotal += currentDebitValue;
                        }
                        // Comparison is exact, with no tolerance. The comment shows the computed
                        // debit total so the user can see the gap.
                        if ((totalAmount - debitTotal) != 0)
                        {
                            this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", debitTotal.ToString());
                            this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        }
                    }
                }
                // Shown whenever the row loop finishes, however many cells were flagged.
                ShowSuccessMessage("Total check completed successfully.");
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException exception)
            {
                _logger.Error(string.Format("Duplicate column exist in input data table. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Exception while validating total check. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

        /// <summary>
        /// Updates the record-count and total-amount labels from ResultDataTable. Nothing changes
        /// when the table is null.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (this.ResultDataTable != null)
                {
                    this.lblTotalRecord.Text = "Total Records: " + this.ResultDataTable.Rows.Count.ToString();

                    decimal totalAmount = 0;
                    // Without a Total column, the amount label shows a formatted zero.
                    if (this.ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in this.ResultDataTable.Rows)
                        {
                            // Blank cells, including DBNull, which converts to an empty string,
                            // and unparseable values are skipped rather than failing the sum. Rows
                            // totalling 10, "", "abc" and 5.5 give 15.5.
                            if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()))
                            {
                                decimal rowAmount;
                                if(decimal.TryParse(row["Total"].ToString(), out rowAmount))
                                {
                                    totalAmount += rowAmount;
                                }
                            }
                        }
                    }

                    // The sum is formatted through stringUtility into local currency text before
                    // display.
                    string localizedTotalAmount = this.stringUtility.GetLocalCurrencyData(totalAmount);
                    this.lblTotalAmount.Text = "Total Amount: " + localizedTotalAmount;
                }
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Exception while populating summary. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

        /// <summary>
        /// Saves and reloads the grid as ValidateTotalCheck does, flags blank name or unit cells,
        /// then finds names missing from stockItems and offers to create them. Returns true only
        /// when nothing was flagged.
        /// </summary>
        private bool ValidateAndCreateInventoryItems(out string errorMessage)
        {
            try
            {
                // Only the inventory list is reset here. The other invalid-item lists keep their
                // contents.
                this.invalidInventoryItems.Clear();
                string inputDirectoryPath = Path.Combine(this.AppDataFolder, "Input");
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                string inputFilePath = Path.Combine(inputDirectoryPath, inputFileName);
                this.SaveInputFile(inputFilePath);

                this.EntityMetadata.FilePath = inputFilePath;
                this.SetPreProcessors();

                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                if (!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                {
                    this.ShowErrorMessage(errorMessage, true);
                    return false;
                }

                this.PreProcessorLoader.ReadData(this.ResultDataTable, inputFilePath);
                this.PopulateSummary();
                this.purchaseWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                this.purchaseWithInventorySpreadSheet.ActiveGrid.Invalidate();

                bool isValid = true;

                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;

                // The remaining early exits return false with errorMessage set, but no dialog; the
                // caller decides how to show it.
                if (this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount < this.actualDataStartRow - 1)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }

                // An empty sheet counts as valid.
                if (this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return isValid;
                }

                int numberOfColumn = this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Exact, case-sensitive match on row 1 headers, stored as 1-based columns. Both
                // columns are required below.
                for (int columnIndex = 0; columnIndex < numberOfColumn; columnIndex++)
                {
                    if ("Inventory_Name".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = columnIndex + 1;
                    }
                    if ("Inventory_UOM".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = columnIndex + 1;
                    }
                }

                if (inventoryNameColumnIndex == -1)
                {
                    errorMessage = "Inventory_Name column does not exists.";
                    return false;
                }

                if (inventoryUnitOfMeasurementColumnIndex == -1)
                {
                    errorMessage = "Inventory_UOM column does not exists.";
                    return false;
                }


                int totalRows = this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                // First pass: a blank name or unit cell gets a comment and marks the run invalid.
                // The scan stops at the first fully blank row.
                for (int rowIndex = this.actualDataStartRow; rowIndex <= totalRows; rowIndex++)
                {
                    if (this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, numberOfColumn].IsBlank)
                    {
                        break;
                    }
                    if (string.IsNullOrWhiteSpace(this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText))
                    {
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        // errorMessage is overwritten only in this pass. If only the missing-item
                        // pass fails, it keeps whatever ValidateInput left.
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    if (string.IsNullOrWhiteSpace(this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }

                // Second pass: a non-blank name absent from stockItems is collected as a new
                // StockItem and commented. Matching is exact and case-sensitive.
                for (int rowIndex = this.actualDataStartRow; rowIndex <= totalRows; rowIndex++)
                {
                    if (this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, numberOfColumn].IsBlank)
                    {
                        break;
                    }
                    string inventoryName = this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryNameColumnIndex].DisplayText;
                    string inventoryUnit = this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    // hsnCodeColumnIndex is not located in this method, so the HSN code is read
                    // from whatever column that field already holds.
                    string hsnCode = this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.hsnCodeColumnIndex].DisplayText;
                    // The name list is rebuilt from stockItems for every row.
                    if (!string.IsNullOrWhiteSpace(inventoryName) && !this.stockItems.Select(s => s.Name).ToList().Contains(inventoryName))
                    {
                        // The new item takes the row's name and unit, an empty string and 0, plus
                        // the row's HSN code.
                        var stockItem = new StockItem(inventoryName, inventoryUnit, "", 0);
                        stockItem.HSNCode = hsnCode;
                        this.invalidInventoryItems.Add(stockItem);

                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.inventoryNameColumnIndex);
                        isValid = false;
                    }
                }

                if(this.invalidInventoryItems != null && this.invalidInventoryItems.Count() > 0)
                {
                    // Distinct relies on StockItem's own equality, so items from repeated rows
                    // merge only if that type compares by value. The list is then ordered by name.
                    this.invalidInventoryItems = this.invalidInventoryItems.Distinct().OrderBy(i => i.Name).ToList();
                    // If the user says Yes, the creation form opens without blocking and false is
                    // returned at once. The NewInventoryCreated handler is subscribed to pick up
                    // the result.
                    if (MessageBox.Show(string.Format("{0} inventory item(s) are not available in Tally. Do you want to create it?", this.invalidInventoryItems.Count), "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        var frmCreateInventory = new CreateInventoryForm(this.uiHelper, this.EntityMetadata, this.invalidInventoryItems, null);
                        frmCreateInventory.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                        frmCreateInventory.Show();
                        return false;
                    }
                }
                else
                {
                    // This message appears whenever no names are missing, even if blank cells were
                    // flagged in the first pass.
                    this.ShowSuccessMessage("There are no missing inventory names.");
                }
                // Also reached when the user declines creation; missing items already set isValid
                // to false.
                return isValid;
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException exception)
            {
                _logger.Error(string.Format("Duplicate column exist in input data table. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error(string.Format("Exception while validating inventory names. Exception: {0}", ExceptionUtility.GetExceptionDetail(exception)));
                throw;
            }
        }

    }
}
