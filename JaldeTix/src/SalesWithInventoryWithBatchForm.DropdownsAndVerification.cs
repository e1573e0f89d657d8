/*
 * Builds Excel pick lists on the sales import template and turns the grid into a checked result
 * table. Each dropdown method opens the workbook at CsvTemplateFilePath with a fresh ExcelEngine,
 * finds its target columns by header text, writes a sorted name list into a hidden helper sheet,
 * points a user-type data validation at that list and saves back to the same path, so each call
 * rereads what the previous one saved. PopulateResultDataTableAndValidateData saves the grid to a
 * time-stamped CSV, runs the preprocessor loader over it and fills the summary labels through
 * PopulateSummary. When names are missing in Tally it offers non-modal forms to create ledgers,
 * units or inventory items. The units field is shared: the unit dropdown sorts and dedups it, the
 * inventory form receives it, and the unit-created handler appends to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using Utility;
using global::Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix
{
    public partial class SalesWithInventoryWithBatchForm : Form
    {
        /// <summary>
        /// Offers the sales child voucher types as a pick list in the template's Voucher_Type
        /// column, over rows actualDataStartRow to the grid's row count. The header is looked for
        /// in row actualDataStartRow - 1. If the grid has no rows or no header matches, no helper
        /// sheet is touched and the workbook is saved back as it was loaded.
        /// </summary>
        private void SetSalesChildVoucherNameDropdownValues()
        {
            try
            {
                // Disposing the engine at the end of the block, also when an exception leaves it,
                // releases the workbook opened from the template.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    //Set the default application version as Excel 2016.
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Loads the template file as a new workbook; it is index 0 because this engine
                    // holds no other workbook.
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    worksheet.EnableSheetCalculations();

                    int startRow = actualDataStartRow;
                    // The grid's row count is used as the last template row to cover; if
                    // actualDataStartRow were 3 and the grid had 50 rows, the pick list would span
                    // rows 3 to 50 of the found column.
                    int endRow = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                    // -1 marks that no header was found and is checked before any range is built.
                    int columnIndex = -1;

                    if (endRow > 0)
                    {
                        for (int c = 1, k = worksheet.UsedRange.Columns.Count(); c < k; c++)
                        {
                            // Both sides go through ToUpper, so a header typed voucher_type still
                            // matches; the loop stops at the first matching column.
                            if ("Voucher_Type".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, c].Value.ToUpper()))
                            {
                                columnIndex = c;
                                break;
                            }
                        }
                    }

                    if (columnIndex != -1)
                    {
                        IDataValidation validation = worksheet.Range[startRow, columnIndex, endRow, columnIndex].DataValidation;

                        // Sorting in place gives the pick list alphabetical order and also leaves
                        // the shared field sorted for later readers.
                        salesChildVoucherTypes.Sort();
                        // The helper sheet is created only if the workbook has none by that exact
                        // name, since a template saved by an earlier call already keeps it.
                        if (workbook.Worksheets.Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }

                        var subVoucherWorkSheet = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        // Clearing before writing drops names left from the previous save, so a
                        // shorter list leaves no stale entries below it; hiding keeps the helper
                        // sheet out of view.
                        subVoucherWorkSheet.Clear();
                        subVoucherWorkSheet.Visibility = WorksheetVisibility.Hidden;

                        if (salesChildVoucherTypes.Count > 0)
                        {
                            int rowCount = subVoucherWorkSheet.UsedRange.Rows.Count();
                            var names = subVoucherWorkSheet.Range;
                            int index = 0;
                            // Names go into column A from row 1 down: types B and A, sorted to A
                            // and B, land in A1 and A2.
                            foreach (string voucherType in salesChildVoucherTypes)
                            {
                                index++;
                                names[index, 1].Value = voucherType;
                            }
                            // The used row count after writing sizes the list range; two names
                            // give rows 1 to 2.
                            rowCount = subVoucherWorkSheet.UsedRange.Rows.Count();
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = subVoucherWorkSheet.UsedRange[1, 1, rowCount, 1];
                            // With the error box off, a value not in the list is still accepted;
                            // the list only prompts.
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                        }
                    }

                    // Saves over the template path so the next dropdown method opens the workbook
                    // with this validation in place.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                // Logs and rethrows so the caller still sees the failure; the using block has
                // already disposed the engine.
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same flow as the voucher type list, for the Inventory_UOM column and the shared units
        /// field, except that here the helper sheet is created and cleared even when no header is
        /// found.
        /// </summary>
        private void SetInventoryUnitDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    //Set the default application version as Excel 2016.
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    worksheet.EnableSheetCalculations();

                    int startRow = actualDataStartRow;
                    int endRow = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                    int columnIndex = -1;

                    if (endRow > 0)
                    {
                        // As above, the header row is actualDataStartRow - 1 and the match ignores
                        // case.
                        for (int c = 1, k = worksheet.UsedRange.Columns.Count(); c <= k; c++)
                        {
                            if ("Inventory_UOM".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, c].Value.ToUpper()))
                            {
                                columnIndex = c;
                                break;
                            }
                        }
                    }

                    // With no grid rows or no "Inventory_UOM" header, no range is built and no
                    // pick list is set, but the template is still saved below.
                    IDataValidation validation = columnIndex != -1 ? worksheet.Range[startRow, columnIndex, endRow, columnIndex].DataValidation : null;

                    // Sorted in place even when no column was found, so the shared units list
                    // leaves this method in order.
                    units.Sort();
                    if (workbook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("STOCK_UNITS");
                    }

                    var unitWorkSheet = workbook.Worksheets["STOCK_UNITS"];
                    unitWorkSheet.Clear();
                    unitWorkSheet.Visibility = WorksheetVisibility.Hidden;

                    // Both a non-empty unit list and a found column are needed; otherwise the
                    // helper sheet stays empty and hidden.
                    if (units.Count > 0 && validation != null)
                    {
                        // Distinct yields items in first-seen order, so the sort order survives:
                        // Box, Box, Nos become Box, Nos. The field itself is replaced, which also
                        // drops repeats the unit-created handler appended.
                        units = units.Distinct().ToList();
                        int rowCount = unitWorkSheet.UsedRange.Rows.Count();
                        // Names are written only when the just-cleared sheet reports no used rows;
                        // otherwise the reported row count is taken as the list length.
                        if (rowCount == 0)
                        {
                            var names = unitWorkSheet.Range;
                            int index = 0;
                            foreach (string unitName in units)
                            {
                                index++;
                                names[index, 1].Value = unitName;
                            }
                            rowCount = unitWorkSheet.UsedRange.Rows.Count();
                        }
                        validation.AllowType = ExcelDataType.User;
                        // The list range runs from A1 down rowCount rows; two units give A1:A2.
                        validation.DataRange = unitWorkSheet.UsedRange[1, 1, rowCount, 1];
                        validation.ShowErrorBox = false;
                        validation.IsPromptBoxVisible = true;
                        validation.ShowPromptBox = true;
                    }

                    // Saved even when no validation was set, so the emptied STOCK_UNITS sheet is
                    // stored too.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting inventory unit dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds rounding-off ledger names as a pick list on every column whose row 1 header reads
        /// Rounding Off, ignoring case. Returns at once, without opening or saving the template,
        /// when ledgersMap has no SalesRoundingOffLedgers entry.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }

                // Holds every matching column index, as the scan below does not stop at the first
                // match.
                List<int> roundingOffColumns = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    //Set the default application version as Excel 2016.
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // Headers are scanned only when the grid has rows; with none, the list stays
                    // empty and the template is saved as loaded.
                    if (salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int c = 1, k = worksheet.UsedRange.Columns.Count(); c <= k; c++)
                        {
                            if ("Rounding Off".ToUpper().Equals(worksheet.Range[1, c].Value.ToUpper()))
                            {
                                roundingOffColumns.Add(c);
                            }
                        }
                    }

                    foreach (int fromExpenseColumn in roundingOffColumns)
                    {
                        // The validation is taken from the single cell in row actualDataStartRow -
                        // 1 of the matched column.
                        IDataValidation validation = worksheet.Range[actualDataStartRow - 1, fromExpenseColumn].DataValidation;

                        // The names are rebuilt and sorted for each matching column; two Rounding
                        // Off columns build the same list twice.
                        var ledgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name).ToList();
                        ledgers.Sort();

                        if (workbook.Worksheets.Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        }

                        var roundingOffWorksheet = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];
                        // Cleared and refilled for each column with the same sorted names, so
                        // every validation points at an identical list and repeat passes do not
                        // stack entries.
                        roundingOffWorksheet.Clear();
                        roundingOffWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgers.Count > 0)
                        {
                            var names = roundingOffWorksheet.Range;
                            int index = 0;
                            foreach (string ledgerName in ledgers)
                            {
                                // Pre-increment starts writing at row 1: the first ledger goes to
                                // A1, the third to A3.
                                names[++index, 1].Value = ledgerName;
                            }
                            validation.AllowType = ExcelDataType.User;
                            // The helper sheet's whole used range is the list, which after Clear
                            // and refill covers the rows just written.
                            validation.DataRange = roundingOffWorksheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting round off dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same steps as the rounding-off list, for columns headed Expenses / Income and the
        /// ExpenseLedgers entry of ledgersMap, using a hidden EXPENSE_LEDGERS sheet.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // No ExpenseLedgers entry means the template is neither opened nor saved.
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                List<int> expenseColumns = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    //Set the default application version as Excel 2016.
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    if (salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int c = 1, k = worksheet.UsedRange.Columns.Count(); c < k; c++)
                        {
                            // Headers come from row 1 here, not from the row above
                            // actualDataStartRow used for the voucher and unit columns.
                            if ("Expenses / Income".ToUpper().Equals(worksheet.Range[1, c].Value.ToUpper()))
                            {
                                expenseColumns.Add(c);
                            }
                        }
                    }

                    foreach (int fromExpenseColumn in expenseColumns)
                    {
                        IDataValidation validation = worksheet.Range[actualDataStartRow - 1, fromExpenseColumn].DataValidation;

                        // An ExpenseLedgers entry holding no ledgers still creates and clears the
                        // hidden sheet for each matched column but sets no validation.
                        var ledgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        ledgers.Sort();

                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }

                        var expenseWorksheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        expenseWorksheet.Clear();
                        expenseWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgers.Count > 0)
                        {
                            var names = expenseWorksheet.Range;
                            int index = 0;
                            foreach (string ledgerName in ledgers)
                            {
                                names[++index, 1].Value = ledgerName;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = expenseWorksheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same steps again for columns headed Duties and Taxes, filled from the TaxLedger entry of
        /// ledgersMap into a hidden sheet also named TaxLedger.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                List<int> taxColumns = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    //Set the default application version as Excel 2016.
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    if (salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int c = 1, k = worksheet.UsedRange.Columns.Count(); c < k; c++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, c].Value.ToUpper()))
                            {
                                taxColumns.Add(c);
                            }
                        }
                    }

                    foreach (int taxColumn in taxColumns)
                    {
                        IDataValidation validation = worksheet.Range[actualDataStartRow - 1, taxColumn].DataValidation;

                        var ledgers = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        ledgers.Sort();

                        // The sheet lookup uses case-sensitive string equality against the exact
                        // name TaxLedger.
                        if (workbook.Worksheets.Where(w => "TaxLedger".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TaxLedger");
                        }

                        var taxWorksheet = workbook.Worksheets["TaxLedger"];
                        taxWorksheet.Clear();
                        taxWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgers.Count > 0)
                        {
                            var names = taxWorksheet.Range;
                            int index = 0;
                            foreach (string ledgerName in ledgers)
                            {
                                names[++index, 1].Value = ledgerName;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = taxWorksheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Shows the row count and the summed Total column of ResultDataTable on two labels; does
        /// nothing when the table is null.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count;
                    // With no Total column the amount stays 0 and is still shown.
                    decimal totalAmount = 0M;
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow dataRow in ResultDataTable.Rows)
                        {
                            // DBNull, blank or non-decimal cells are skipped instead of failing,
                            // parsing with the current culture: Totals 100.50, blank, abc and 20
                            // sum to 120.50.
                            if (dataRow["Total"] != null && !String.IsNullOrWhiteSpace(dataRow["Total"].ToString()) && decimal.TryParse(dataRow["Total"].ToString(), out decimal amount))
                            {
                                totalAmount += amount;
                            }
                        }
                    }

                    // Formatting is left to stringUtility, so the label shows whatever currency
                    // text it returns.
                    string formattedTotalAmount = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + formattedTotalAmount;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Populating the result data table and Validates the result data table for invalid data
        /// </summary>
        /// <param name="showSuccessPopUp">Flag to show the success popup</param>
        /// <returns>Returns true, if no error found in input data</returns>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            // Steps run in a fixed order: reset state, save the grid to a CSV, set up
            // preprocessors, build and check the schema, optionally clean and resave, read rows,
            // update the summary, then validate names and offer to create missing ones. Returns
            // false on any problem, including when a creation form is opened.
            try
            {
                //Reset the row and column indexes
                ResetRowAndColumnValidationIndex();

                // Reset all lists
                invalidSalesPartyNameLedgers.Clear();
                // Clearing the lists first keeps names and counts from an earlier run out of this
                // run's prompts.
                invalidSalesLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInventoryItems.Clear();
                invalidInventoryUnits.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();

                //Build the input file path with current date/time suffix
                string inputFilePath = Path.Combine(AppDataFolder, "Input");
                // The name carries the time to the second in ddMMyyyy_HHmmss form, so runs in
                // different seconds write different files under the Input folder.
                string uniqueFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFilePath = Path.Combine(inputFilePath, uniqueFileName);

                //Save input file
                SaveInputFile(inputFilePath);

                // EntityMetadata gets the path before SetPreProcessors runs, and ReadData below
                // reads from the same path.
                EntityMetadata.FilePath = inputFilePath;
                SetPreProcessors();

                //Create datatable and get the preprocessed datatable
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                //Validate input
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out string validationMessage))
                {
                    // Schema problems stop the run here, before any row is read or any cell
                    // comment cleared.
                    ShowErrorMessage(validationMessage, true);
                    return false;
                }

                // Only the call asking for a success popup cleans the grid: names and invoice
                // numbers are trimmed, rate and discount rounded, and amounts recalculated.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Customer_Name");
                    TrimColumnValues("Inventory_Name");
                    TrimColumnValues("Inventory_UOM");
                    TrimColumnValues("Invoice_Number");
                    RoundOffColumn("Inventory_Rate");
                    RoundOffColumn("Discount");
                    CalculateInventoryAmount();

                    // Save again and rebuild the table from that file, because the loader keeps the
                    // rows it read when the table was first built.
                    SaveInputFile(inputFilePath);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }

                //Populate entity for the result datatable
                PreProcessorLoader.ReadData(ResultDataTable, inputFilePath);
                PopulateSummary();

                // Old cell comments are cleared and the grid redrawn, so marks from a previous run
                // are gone before ValidateInputDataAndSetError runs.
                salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Comments.Clear();
                salesWithInventoryWithBatchSpreadSheet.ActiveGrid.Invalidate();

                if (!ValidateInputDataAndSetError(out string failureMessage))
                {
                    // The ledger prompt appears when any of the customer, sales, expense or tax
                    // lists holds a name.
                    if (invalidSalesPartyNameLedgers != null && invalidSalesPartyNameLedgers.Count() > 0
                        || (invalidSalesLedgers != null && invalidSalesLedgers.Count() > 0)
                        || (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0)
                        || (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0))
                    {
                        // Customer names are deduplicated before counting and before building
                        // ledgers, so a customer missing on five rows is counted and created once.
                        invalidSalesPartyNameLedgers = invalidSalesPartyNameLedgers.Distinct().ToList();
                        // Answering No falls through to the unit check, then the inventory check,
                        // and finally the plain error message.
                        if (MessageBox.Show($"{invalidSalesPartyNameLedgers.Count} customer(s) name, {invalidInputTaxLedgers.Count} tax(es) name, {invalidInputExpenseLedgers.Count} expense ledgers and {invalidSalesLedgers.Count} sales ledgers are not available in Tally. Do you want to create it?",
                            "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // GSTINs read from the sheet are attached to new customer ledgers by
                            // exact name; a customer without one gets an empty string.
                            var customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();
                            var ledgersToCreate = invalidSalesPartyNameLedgers
                                .Select(l => new LedgerCreation()
                                {
                                    Name = l,
                                    Parent = "Sundry Debtors",
                                    PartyGSTIN = (customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l)) ? customerGstInSheetMap[l] : string.Empty
                                })
                                .ToList();

                            // Union concatenates the groups and drops entries equal under
                            // LedgerCreation's equality; the four groups get parents Sundry
                            // Debtors, Sales Accounts, Direct Expenses and Duties & Taxes.
                            ledgersToCreate = ledgersToCreate
                                .Union(invalidSalesLedgers
                                    .Select(l => new LedgerCreation()
                                    {
                                        Name = l,
                                        Parent = "Sales Accounts",
                                        InventoryAffected = "Yes"
                                    })
                                ).ToList();

                            ledgersToCreate = ledgersToCreate
                                .Union(invalidInputExpenseLedgers
                                    .Select(l => new LedgerCreation()
                                    {
                                        Name = l,
                                        Parent = "Direct Expenses"
                                    })
                                ).ToList();

                            ledgersToCreate = ledgersToCreate
                                .Union(invalidInputTaxLedgers
                                    .Select(l => new LedgerCreation()
                                    {
                                        Name = l,
                                        Parent = "Duties & Taxes"
                                    })
                                ).ToList();

                            // The form opens non-modally and this method returns false at once;
                            // any follow-up runs in
                            // CreateSalesPartyNameLedgersForm_NewLedgerCreated when the form
                            // raises NewLedgerCreated.
                            var createNewLedgersForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgersToCreate);
                            createNewLedgersForm.NewLedgerCreated += CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            createNewLedgersForm.Show();
                            return false;
                        }
                    }

                    if (invalidInventoryUnits != null && invalidInventoryUnits.Any())
                    {
                        // Repeated unit names from many rows collapse to one UnitCreation each.
                        invalidInventoryUnits = invalidInventoryUnits.Distinct().ToList();
                        var unitsToCreate = invalidInventoryUnits.Select(u => new UnitCreation()
                        {
                            Name = u
                        }).ToList();

                        // The count shown is taken after dedup, so three rows with an unknown unit
                        // Box count as one.
                        if (MessageBox.Show($"{invalidInventoryUnits.Count} units are not available in Tally. Do you want to create it?",
                            "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            var createNewUnitForm = new CreateNewUnitForm(uiHelper, EntityMetadata, unitsToCreate);
                            createNewUnitForm.NewUnitCreated += CreateNewUnitForm_NewUnitCreated;
                            createNewUnitForm.Show();
                            return false;
                        }
                    }

                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        invalidInventoryItems = invalidInventoryItems.Distinct().ToList();
                        if (MessageBox.Show($"{invalidInventoryItems.Count} inventory item(s) are not available in Tally. Do you want to create it?",
                            "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The shared units list goes to the inventory form, so names added by
                            // the unit-created handler are offered there too.
                            var inventoryCreationForm = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, units);
                            inventoryCreationForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            inventoryCreationForm.Show();
                            return false;
                        }
                    }

                    // Reached when no name is missing or the user declines every offer; shows the
                    // message from ValidateInputDataAndSetError.
                    ShowErrorMessage(failureMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    // Shown only when requested; other callers get just the true result.
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                string message = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException);
                _logger.Error(message);
                // Both catches use throw; so the caller gets the original stack trace.
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Handler of new unit created popup event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argument</param>
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {
                // Appends created unit names to the shared units field; repeats can build up there
                // until SetInventoryUnitDropdownValues removes them with Distinct.
                var unitNames = e.Units;

                if (unitNames != null && unitNames.Any())
                {
                    // A null or empty e.Units leaves the list unchanged, but the highlight below
                    // still runs.
                    units.AddRange(unitNames);
                }

                // Runs after the append so it sees the updated units list.
                HighlightMissingUnitName();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading units after creating new units created successfully. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
