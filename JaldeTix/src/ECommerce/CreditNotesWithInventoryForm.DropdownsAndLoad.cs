/*
 * Builds in-cell drop-down lists for the credit-note import template and runs the form's load
 * sequence. Each Set...DropdownValues method opens the template at CsvTemplateFilePath in its own
 * Syncfusion ExcelEngine and finds its target column by a header caption. It then writes the
 * choices to a hidden helper sheet, points a data validation list at that sheet, and saves the
 * workbook back to the same path, so the next method builds on the saved result. The choices come
 * either from shared form lists, which are sorted in place, or from ledgersMap. The load handler
 * fills ledgersMap and the item lists before the setters read them, and opens the template in the
 * spreadsheet control only after every setter has saved. The ledger helpers keep ledgersMap and
 * the two GSTIN lookup maps in step, and the progress-bar and trim helpers log their failures
 * instead of rethrowing them.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using log4net;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        #region SetDropdown values

        /// <summary>
        /// Adds a stock-item name drop-down over the Inventory_Name data cells. stockItems is
        /// sorted in place, so the shared list stays in the order StockItem's default comparison
        /// gives for every later reader.
        /// </summary>
        private void SetInventoryNameDropdownValues()
        {
            try
            {
                // A fresh engine per method; the using block disposes it, so the only thing
                // carried to the next setter is the file saved at the end.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Workbooks.Add with the path loads the saved template, so this method sees
                    // the lists that setters run before it have already written.
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet activeWorksheet = workbook.Worksheets[0];
                    activeWorksheet.EnableSheetCalculations();

                    // Validation spans actualDataStartRow down to the grid's current RowCount;
                    // e.g. with data starting at row 3 and RowCount 500, rows 3 to 500 of the
                    // found column get the list.
                    int itemRowStart = actualDataStartRow;
                    int itemRowEnd = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int itemColumn = -1;

                    // An empty grid (RowCount 0) leaves itemColumn at -1, so no list is added but
                    // the template is still saved.
                    if (itemRowEnd > 0)
                    {
                        int columnCount = activeWorksheet.UsedRange.Columns.Count();
                        for (int c = 1; c < columnCount; c++)
                        {
                            // The header match is case-insensitive and reads the row just above
                            // the first data row, not row 1.
                            if ("Inventory_Name".ToUpper().Equals(activeWorksheet.Range[actualDataStartRow - 1, c].Value.ToUpper()))
                            {
                                itemColumn = c;
                                break;
                            }
                        }
                    }
                    if (itemColumn != -1)
                    {
                        IDataValidation itemDataValidation = activeWorksheet.Range[itemRowStart, itemColumn, itemRowEnd, itemColumn].DataValidation;

                        // Sorting before writing makes the helper sheet, and therefore the
                        // drop-down, list the names in order.
                        stockItems.Sort();
                        // The helper sheet is reused if an earlier save created it. Clear then
                        // drops old names, so a shorter list leaves no stale rows behind.
                        if (workbook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }
                        IWorksheet stockItemListSheet = workbook.Worksheets["STOCK_NAMES"];
                        stockItemListSheet.Clear();
                        // Hidden so it does not show as a visible tab, while it still serves as
                        // the validation source.
                        stockItemListSheet.Visibility = WorksheetVisibility.Hidden;
                        // With no stock items the helper sheet stays empty and the column gets no
                        // list.
                        if (stockItems.Count > 0)
                        {
                            int stockItemRowCount = stockItemListSheet.UsedRange.Rows.Count();

                            IRange currentRow = stockItemListSheet.Range;
                            int i = 0;
                            foreach (StockItem item in stockItems)
                            {
                                i++;
                                // Rows start at 1, so the first item goes to A1 with its base
                                // units beside it in column B. Only column A feeds the drop-down.
                                currentRow[i, 1].Value = item.Name;
                                currentRow[i, 2].Value = item.BaseUnits;
                            }
                            stockItemRowCount = stockItemListSheet.UsedRange.Rows.Count();
                            // User type with ShowErrorBox off makes the cell offer the list while
                            // still accepting typed text that is not in it.
                            itemDataValidation.AllowType = ExcelDataType.User;
                            // The source runs from A1 down to the sheet's used row count; e.g. 40
                            // stock items give STOCK_NAMES A1:A40.
                            itemDataValidation.DataRange = stockItemListSheet.UsedRange[1, 1, stockItemRowCount, 1];
                            itemDataValidation.ShowErrorBox = false;
                            itemDataValidation.IsPromptBoxVisible = true;
                            itemDataValidation.ShowPromptBox = true;
                        }
                    }
                    // Saving over the template path is what lets later setters, and the final Open
                    // in the load handler, see this list.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                // Logged and then rethrown, so the load handler's catch reports it and the
                // remaining setup steps are skipped.
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Like the other list builders, the column is checked for -1 before the range is built,
        /// so a template without an "Inventory_UOM" header in the row above the data skips the
        /// drop-down and the template is still saved.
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
                    IWorksheet activeWorksheet = workbook.Worksheets[0];
                    activeWorksheet.EnableSheetCalculations();

                    int itemRowStart = actualDataStartRow;
                    int itemRowEnd = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int itemColumn = -1;

                    if (itemRowEnd > 0)
                    {
                        int columnCount = activeWorksheet.UsedRange.Columns.Count();
                        for (int c = 1; c <= columnCount; c++)
                        {
                            if ("Inventory_UOM".ToUpper().Equals(activeWorksheet.Range[actualDataStartRow - 1, c].Value.ToUpper()))
                            {
                                itemColumn = c;
                                break;
                            }
                        }
                    }

                    if (itemColumn == -1)
                    {
                        workbook.SaveAs(CsvTemplateFilePath);
                        return;
                    }

                    IDataValidation itemDataValidation = activeWorksheet.Range[itemRowStart, itemColumn, itemRowEnd, itemColumn].DataValidation;

                    // Sorting first means Distinct, which keeps first occurrences in their order,
                    // still yields a sorted list.
                    units.Sort();

                    if (workbook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("STOCK_UNITS");
                    }
                    IWorksheet stockItemUnitListSheet = workbook.Worksheets["STOCK_UNITS"];
                    stockItemUnitListSheet.Clear();
                    stockItemUnitListSheet.Visibility = WorksheetVisibility.Hidden;
                    if (units.Count > 0)
                    {
                        // The units field is replaced by its de-duplicated copy, so later readers
                        // see no repeats. Example: [Nos, Kg, Nos] sorts to [Kg, Nos, Nos] and
                        // becomes [Kg, Nos], written to A1:A2.
                        units = units.Distinct().ToList();
                        int stockItemRowCount = stockItemUnitListSheet.UsedRange.Rows.Count();
                        // Values are written only when the cleared sheet reports no used rows. The
                        // validation is set either way, using whatever row count the sheet then
                        // has.
                        if (stockItemRowCount == 0)
                        {
                            IRange currentRow = stockItemUnitListSheet.Range;
                            int i = 0;
                            foreach (string item in units)
                            {
                                i++;
                                currentRow[i, 1].Value = item;
                            }
                            stockItemRowCount = stockItemUnitListSheet.UsedRange.Rows.Count();
                        }
                        itemDataValidation.AllowType = ExcelDataType.User;
                        itemDataValidation.DataRange = stockItemUnitListSheet.UsedRange[1, 1, stockItemRowCount, 1];
                        itemDataValidation.ShowErrorBox = false;
                        itemDataValidation.IsPromptBoxVisible = true;
                        itemDataValidation.ShowPromptBox = true;
                    }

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
        /// Attaches the sales rounding-off ledger names to every column captioned Rounding Off.
        /// When ledgersMap has no SalesRoundingOffLedgers entry, for instance right after
        /// ClearRequiredLedgers, it returns without opening or saving the template.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }

                List<int> columns = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet activeWorksheet = workbook.Worksheets[0];
                    // Captions are searched in row 1 here, not in the row above the data. Every
                    // matching column is collected, not just the first.
                    if (this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = activeWorksheet.UsedRange.Columns.Count();
                        for (int c = 1; c <= columnCount; c++)
                        {
                            if ("Rounding Off".ToUpper().Equals(activeWorksheet.Range[1, c].Value.ToUpper()))
                            {
                                columns.Add(c);
                            }
                        }
                    }

                    foreach (int column in columns)
                    {
                        // The validation goes on a single cell per column, in the row just above
                        // the data, so the ledger is picked once per column rather than per data
                        // row. Example: with actualDataStartRow 3 and the caption in column 12,
                        // only L2 gets the list.
                        IDataValidation dataValidation = activeWorksheet.Range[actualDataStartRow - 1, column].DataValidation;
                        // Names are copied into a new list before sorting, so the ledger order
                        // inside ledgersMap is left as it was.
                        List<string> ledgersNames = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name).ToList();
                        ledgersNames.Sort();
                        // The helper sheet is handled inside the loop, so with several matching
                        // columns it is cleared and rewritten with the same names each time, and
                        // every such column points at it.
                        if (workbook.Worksheets.Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        }
                        IWorksheet ledgerNamesSheet = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];
                        ledgerNamesSheet.Clear();
                        ledgerNamesSheet.Visibility = WorksheetVisibility.Hidden;
                        // An empty ledger list still clears the sheet, but the cell gets no
                        // validation.
                        if (ledgersNames.Count > 0)
                        {

                            IRange currentRow = ledgerNamesSheet.Range;
                            int i = 0;
                            foreach (string item in ledgersNames)
                            {
                                currentRow[++i, 1].Value = item;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            // The source is the helper sheet's whole used range, which is column A
                            // from row 1 to the ledger count.
                            dataValidation.DataRange = ledgerNamesSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // ShowErrorBox is off, so the Warning style takes effect only if the
                            // error box is switched on.
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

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
        /// Same steps as the rounding-off setter, for row-1 columns captioned Expenses / Income,
        /// using the ExpenseLedgers entry and the hidden EXPENSE_LEDGERS sheet. Without that entry
        /// it returns before the template is opened or saved.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                List<int> columns = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet activeWorksheet = workbook.Worksheets[0];
                    if (this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = activeWorksheet.UsedRange.Columns.Count();
                        for (int c = 1; c <= columnCount; c++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(activeWorksheet.Range[1, c].Value.ToUpper()))
                            {
                                columns.Add(c);
                            }
                        }
                    }

                    foreach (int column in columns)
                    {
                        // One cell per matching column, in the row above the data, receives the
                        // expense ledger choice.
                        IDataValidation dataValidation = activeWorksheet.Range[actualDataStartRow - 1, column].DataValidation;
                        List<string> ledgersNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        ledgersNames.Sort();
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet ledgerNamesSheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        ledgerNamesSheet.Clear();
                        ledgerNamesSheet.Visibility = WorksheetVisibility.Hidden;
                        if (ledgersNames.Count > 0)
                        {

                            IRange currentRow = ledgerNamesSheet.Range;
                            int i = 0;
                            foreach (string item in ledgersNames)
                            {
                                currentRow[++i, 1].Value = item;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = ledgerNamesSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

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
        /// Tax ledger variant of the same steps: the row-1 caption is Duties and Taxes, and the
        /// names come from the TaxLedger entry. Without that entry nothing is opened or saved.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                List<int> columns = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet activeWorksheet = workbook.Worksheets[0];
                    if (this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = activeWorksheet.UsedRange.Columns.Count();
                        for (int c = 1; c <= columnCount; c++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(activeWorksheet.Range[1, c].Value.ToUpper()))
                            {
                                columns.Add(c);
                            }
                        }
                    }

                    foreach (int column in columns)
                    {
                        IDataValidation dataValidation = activeWorksheet.Range[actualDataStartRow - 1, column].DataValidation;
                        List<string> ledgersNames = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        ledgersNames.Sort();

                        // The helper sheet shares the map key's name, TaxLedger, so a workbook
                        // holding a sheet of that name has its contents replaced.
                        if (workbook.Worksheets.Where(w => "TaxLedger".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TaxLedger");
                        }
                        IWorksheet ledgerNamesSheet = workbook.Worksheets["TaxLedger"];
                        ledgerNamesSheet.Clear();
                        ledgerNamesSheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgersNames.Count > 0)
                        {

                            IRange currentRow = ledgerNamesSheet.Range;
                            int i = 0;
                            foreach (string item in ledgersNames)
                            {
                                currentRow[++i, 1].Value = item;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = ledgerNamesSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds the child voucher type list over the Voucher_Type data cells, using the same header
        /// row and row span as the stock-name setter. creditNotesChildVoucherTypes is sorted in
        /// place, so the shared list stays sorted afterwards.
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
                    IWorksheet activeWorksheet = workbook.Worksheets[0];
                    activeWorksheet.EnableSheetCalculations();

                    int itemRowStart = actualDataStartRow;
                    int itemRowEnd = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int itemColumn = -1;

                    // An empty grid or a missing Voucher_Type header skips the list, and the
                    // template is saved regardless.
                    if (itemRowEnd > 0)
                    {
                        int columnCount = activeWorksheet.UsedRange.Columns.Count();
                        for (int c = 1; c < columnCount; c++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(activeWorksheet.Range[actualDataStartRow - 1, c].Value.ToUpper()))
                            {
                                itemColumn = c;
                                break;
                            }
                        }
                    }

                    if (itemColumn != -1)
                    {
                        IDataValidation itemDataValidation = activeWorksheet.Range[itemRowStart, itemColumn, itemRowEnd, itemColumn].DataValidation;

                        creditNotesChildVoucherTypes.Sort();

                        if (workbook.Worksheets.Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }
                        IWorksheet childVoucherTypesSheet = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        childVoucherTypesSheet.Clear();
                        childVoucherTypesSheet.Visibility = WorksheetVisibility.Hidden;
                        if (creditNotesChildVoucherTypes.Count > 0)
                        {
                            int stockItemRowCount = childVoucherTypesSheet.UsedRange.Rows.Count();

                            IRange currentRow = childVoucherTypesSheet.Range;
                            int i = 0;
                            // Types go to rows 1 upward in column A; e.g. three types fill A1:A3,
                            // and the validation points at exactly those rows.
                            foreach (string productVoucherTypeName in creditNotesChildVoucherTypes)
                            {
                                i++;
                                currentRow[i, 1].Value = productVoucherTypeName;
                            }

                            stockItemRowCount = childVoucherTypesSheet.UsedRange.Rows.Count();
                            itemDataValidation.AllowType = ExcelDataType.User;
                            itemDataValidation.DataRange = childVoucherTypesSheet.UsedRange[1, 1, stockItemRowCount, 1];
                            itemDataValidation.ShowErrorBox = false;
                            itemDataValidation.IsPromptBoxVisible = true;
                            itemDataValidation.ShowPromptBox = true;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion SetDropdown values

        #region Load

        /// <summary>
        /// Returns the bar to its idle state. IsFullMessage is set first, so it is already true
        /// when ResetProgressBarValue updates ActionName. Failures are only logged.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Returns the fixed seven nature-of-return choices. The two-digit prefixes make string
        /// ordering match the listed order, with 01-Sales Return first and 07-Others last. An entry
        /// added without such a prefix would sort by its text instead.
        /// </summary>
        private List<string> GetNatureOfReturnList()
        {
            try
            {
                return new List<string> {
                    "01-Sales Return",
                    "02-Post Sale Discount",
                    "03-Deficiency in Services",
                    "04-Correction in Invoice",
                    "05-Change in POS",
                    "06-Finalization of Provisional assessment",
                    "07-Others"
                }.OrderBy(s => s)
                    .ToList();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting nature of return list. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Adds value to the bar's current value. Any exception from the update is logged with its
        /// message only and swallowed, so a progress update never aborts the caller's work.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while incrementing the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Zeroes the bar. A null or blank actionName keeps the previous ActionName rather than
        /// clearing it. Errors are logged and swallowed, as in the increment.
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
                _logger.Error($"Exception while resetting the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Order matters here. ClearTemplateFile runs before any setter. Ledgers, the GSTIN maps,
        /// stock items, voucher types and companies are populated before the drop-down setters read
        /// them. Each setter saves the template before the next one reopens it.
        /// </summary>
        private void CreditNotesWithInventoryForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The company name and ODBC port go into the title only when metadata with a
                // non-blank company name exists; otherwise the existing title stays.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    this.Text = EntityMetadata.CompanyName + " - CreditNoteWithInventory - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                SetSheetMaxRowCount();

                creditNotesWithInventorySpreadSheet.AllowFiltering = true;
                creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                creditNotesWithInventorySpreadSheet.ActiveGrid.ShowComment = true;
                creditNotesWithInventorySpreadSheet.HistoryManager.Enabled = true;
                this.cbRunTimeChecks.Checked = false;

                // Everything from here on works against the template file, and the grid does not
                // show that file until the Open call at the end.
                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetGstInToCustomerNameMap();
                PopulateStockItems();
                PopulateCreditNotesChildVoucherTypes();
                GetCompanyList();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                // These setters read ActiveGrid.RowCount before the template is opened, so their
                // validation ranges use the row count the grid has at this point.
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetSalesChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetNatureOfReturnDropdownValues();
                // Opened last so the grid loads a file that already holds every saved drop-down
                // list.
                creditNotesWithInventorySpreadSheet.Open(CsvTemplateFilePath);

                ResetProgressBar();
            }
            catch (Exception ex)
            {
                // An exception from any step ends the load here. The remaining steps, including
                // ResetProgressBar, are skipped, and the message is logged and shown.
                string message = "Exception while loading the credit notes With Inventory form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Rebuilds the two lookups between customer ledger names and GSTINs from the
        /// SalesPartyNameLedgers entry of ledgersMap.
        /// </summary>
        private void SetGstInToCustomerNameMap()
        {
            try
            {
                // Both maps are cleared first, so ledgers missing from the current list do not
                // linger from an earlier build.
                CustomerNameToGSTINMap.Clear();
                GSTINToCustomerMap.Clear();

                ILedgerBL ledgerBL = new LedgerBL();

                // The party ledgers are fetched through LedgerBL only when the entry is absent. An
                // entry already present is reused, and after ClearRequiredLedgers a fresh fetch
                // happens.
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }
                if (ledgersMap != null)
                {
                    if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                    {
                        if (ledgersMap["SalesPartyNameLedgers"] != null)
                        {
                            foreach (Ledger ledger in ledgersMap["SalesPartyNameLedgers"])
                            {
                                // Only ledgers with both a non-blank GSTIN and a non-blank name
                                // are mapped. A later ledger overwrites an earlier one under the
                                // same key, so two ledgers sharing a GSTIN leave only the last in
                                // GSTINToCustomerMap, while both names stay in
                                // CustomerNameToGSTINMap.
                                if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                                {
                                    CustomerNameToGSTINMap[ledger.Name] = ledger;
                                    GSTINToCustomerMap[ledger.PartyGSTIN] = ledger;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception whlie setting Customer Name to GSTIN Map. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Removes the six ledger lists built during load and leaves any other keys in ledgersMap.
        /// Afterwards the tax, expense and rounding-off setters return early until these entries
        /// are filled again, and SetGstInToCustomerNameMap fetches party ledgers anew.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap.Remove("TaxLedger");
                }
                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap.Remove("SalesLedger");
                }
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap.Remove("SalesPartyNameLedgers");
                }
                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap.Remove("SalesAndExpenseLedger");
                }
                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap.Remove("ExpenseLedgers");
                }
                if (ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    ledgersMap.Remove("SalesRoundingOffLedgers");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Trims surrounding whitespace from every data cell of one named column in the on-screen
        /// sheet. The template file on disk is not touched.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                // The column count comes from the first used row, and it also bounds the blank-row
                // test below.
                int totalColumns = this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;

                // Only the five captions checked here are recognised, each compared
                // case-sensitively against the display text of row 1. Any other columnName leaves
                // columnIndex at -1, so nothing changes.
                for (int i = 0; i < totalColumns; i++)
                {
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // Columns is indexed from 0 while Range is 1-based, so a header found at
                        // position 0 maps to column 1.
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("Customer_Name") && "Customer_Name".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("Original_Invoice_Number") && "Original_Invoice_Number".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("CN_Number") && "CN_Number".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int dataRowsCount = this.creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // Walks from actualDataStartRow through RowCount inclusive and stops at the
                    // first row that is blank across all header columns. Example: with data in
                    // rows 3 to 10 and row 11 empty, the walk stops at 11 and rows after the gap
                    // stay untrimmed.
                    for (int i = actualDataStartRow; i < dataRowsCount + 1; i++)
                    {
                        if (this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                        {
                            break;
                        }

                        // The displayed text, not the raw value, is trimmed and written back, so
                        // the cell ends up holding that text.
                        string itemName = this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, columnIndex].DisplayText;
                        if (itemName != null)
                        {
                            this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, columnIndex].Value = itemName.Trim();
                            // The grid is told to repaint the changed cell so the trimmed value
                            // appears at once.
                            this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user rather than rethrown, so the caller
                // carries on.
                string message = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
        #endregion Load
    }
}
