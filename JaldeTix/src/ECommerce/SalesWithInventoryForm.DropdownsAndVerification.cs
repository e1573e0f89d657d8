/*
 * Builds dropdown lists into the workbook at CsvTemplateFilePath and checks the grid's sales data
 * before it is used. Each Set…DropdownValues method loads that file with Syncfusion XlsIO, finds
 * header columns, writes a sorted name list into a hidden sheet, points a list validation at it,
 * and saves over the same path, so each later call starts from what the earlier ones saved.
 * PopulateResultDataTableAndValidateData copies the grid to a timestamped CSV, runs the
 * preprocessors to validate and load it into ResultDataTable, and refreshes the summary labels. On
 * failure it offers to open forms that create missing ledgers, units or items. The unit-created
 * handler adds the new units and re-marks the grid.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExceptionUtility = Utility.ExceptionUtility;

namespace JaldeTix.ECommerce
{
    public partial class SalesWithInventoryForm : Form
    {

        /// <summary>
        /// Finds the first Inventory_UOM header in the row just above the data, then gives the data
        /// rows of that column a dropdown fed from the hidden STOCK_UNITS sheet. If the header is
        /// not found, it returns without saving.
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
                    int startDataRow = actualDataStartRow;
                    // The last row comes from the on-screen grid's row count, not from the
                    // template, so the validation spans as many rows as the grid shows.
                    int endDataRow = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int unitOfMeasurementIndex = -1;
                    // With an empty grid the search is skipped and the index stays -1, which
                    // triggers the early return below.
                    if (endDataRow > 0)
                    {
                        // i is read once as the used column count, and j walks the 1-based columns
                        // up to it. Upper-casing both sides makes the header match ignore case.
                        for (int i = worksheet.UsedRange.Columns.Count(), j = 1; j <= i; j++)
                        {
                            // The header row is actualDataStartRow - 1. For example, if data
                            // starts on row 3, row 2 is searched.
                            if ("Inventory_UOM".ToUpper()
                                .Equals(worksheet.Range[actualDataStartRow - 1, j].Value.ToUpper()))
                            {
                                unitOfMeasurementIndex = j;
                                break;
                            }
                        }
                    }

                    if (unitOfMeasurementIndex == -1)
                    {
                        // Leaves before SaveAs, so the template file is left as it was.
                        return;
                    }

                    IDataValidation dataValidation =
                        worksheet.Range[startDataRow, unitOfMeasurementIndex, endDataRow, unitOfMeasurementIndex]
                            .DataValidation;
                    // Sorts the shared units field in place. The same list is later handed to
                    // CreateInventoryForm.
                    units.Sort();
                    // Creates the holder sheet only the first time. After that the saved copy is
                    // found by name and reused.
                    if (workbook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("STOCK_UNITS");
                    }

                    IWorksheet dropdownHolderSheet = workbook.Worksheets["STOCK_UNITS"];
                    // Clearing drops entries from an earlier save, so the list reflects only the
                    // current units.
                    dropdownHolderSheet.Clear();
                    dropdownHolderSheet.Visibility = WorksheetVisibility.Hidden;
                    // With no units the validation is left unset, but the empty hidden sheet is
                    // still saved.
                    if (units.Count > 0)
                    {
                        // Replaces the shared units field with a deduplicated list, so repeated
                        // entries added later are removed on the next call.
                        units = units.Distinct().ToList();
                        // After the Clear above, the used row count is expected to be 0, so the
                        // write block runs. Otherwise the rows already there are used as the list.
                        int dropdownSheetRows = dropdownHolderSheet.UsedRange.Rows.Count();
                        if (dropdownSheetRows == 0)
                        {
                            IRange dropdownSheetRanges = dropdownHolderSheet.Range;
                            int i = 0;
                            foreach (var unit in units)
                            {
                                // Pre-incrementing makes writes start at row 1, the first valid
                                // XlsIO row.
                                ++i;
                                dropdownSheetRanges[i, 1].Value = unit;
                            }

                            // Recounting makes the validation range match the written cells
                            // exactly. For example, 4 units give A1:A4.
                            dropdownSheetRows = dropdownHolderSheet.UsedRange.Rows.Count();
                        }

                        // A User-type validation with a DataRange shows those cells as a dropdown.
                        // With the error box off, values typed outside the list are still
                        // accepted.
                        dataValidation.AllowType = ExcelDataType.User;
                        dataValidation.DataRange = dropdownHolderSheet.UsedRange[1, 1, dropdownSheetRows, 1];
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                    }

                    // Overwrites the template in place. The other dropdown methods reload this
                    // path, so their changes build on this one.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                // Logs the detail and rethrows the original exception to the caller.
                _logger.Error("Exception while setting inventory unit dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds a rounding-off ledger dropdown under every column whose row-1 header is "Rounding
        /// Off", ignoring case. The list comes from the SalesRoundingOffLedgers entry of ledgersMap
        /// and is kept on the hidden SALES_ROUNDING_OFF_LEDGERS sheet.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                // Without that map entry it returns before the workbook is opened, so the file is
                // not rewritten.
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }

                // Collects every matching column, unlike the unit method, which stops at the first
                // match.
                List<int> headerColumnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    if (salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int i = worksheet.UsedRange.Columns.Count(), j = 1; j <= i; j++)
                        {
                            // Headers are searched on row 1 here, not on the row above the data.
                            if ("Rounding Off".ToUpper().Equals(worksheet.Range[1, j].Value.ToUpper()))
                            {
                                headerColumnIndexes.Add(j);
                            }
                        }
                    }

                    foreach (var columnIndex in headerColumnIndexes)
                    {
                        // The validation is attached to a single cell per matched column, in row
                        // actualDataStartRow - 1.
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        // Names are copied from the map entry and sorted. No deduplication happens
                        // here.
                        List<string> distinctLedgerNames =
                            ledgersMap["SalesRoundingOffLedgers"]
                                .Select(l => l.Name)
                                .ToList();
                        distinctLedgerNames.Sort();
                        // When several columns match, the same sheet is found, cleared and
                        // refilled each time, so all of them point at one identical list.
                        if (workbook.Worksheets.Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        }

                        IWorksheet dropdownHolderSheet = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];
                        dropdownHolderSheet.Clear();
                        dropdownHolderSheet.Visibility = WorksheetVisibility.Hidden;
                        // An empty ledger list leaves the sheet blank and hidden, and that
                        // column's validation is left unset.
                        if (distinctLedgerNames.Count > 0)
                        {
                            IRange dropdownSheetRanges = dropdownHolderSheet.Range;
                            int i = 0;
                            foreach (var distinctLedgerName in distinctLedgerNames)
                            {
                                // The pre-increment inside the indexer puts the first name in row
                                // 1.
                                dropdownSheetRanges[++i, 1].Value = distinctLedgerName;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            // After the Clear and refill, the used range is exactly A1 down to the
                            // last written name.
                            dataValidation.DataRange = dropdownHolderSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Saving over the template lets later dropdown methods build on these changes.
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
        /// Follows the same steps as the rounding-off method, but for columns headed "Expenses /
        /// Income". It uses the ExpenseLedgers map entry and the hidden EXPENSE_LEDGERS sheet.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // Returns before touching the workbook when no expense ledgers were loaded.
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                List<int> headerColumnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    if (salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int i = worksheet.UsedRange.Columns.Count(), j = 1; j <= i; j++)
                        {
                            // Every matching column is collected, so a sheet with two "Expenses /
                            // Income" columns gets two validated cells.
                            if ("Expenses / Income".ToUpper().Equals(worksheet.Range[1, j].Value.ToUpper()))
                            {
                                headerColumnIndexes.Add(j);
                            }
                        }
                    }

                    foreach (var columnIndex in headerColumnIndexes)
                    {
                        // One cell per column is validated, in the row just above the data start.
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        List<string> distinctLedgerNames =
                            ledgersMap["ExpenseLedgers"]
                                .Select(l => l.Name)
                                .ToList();
                        distinctLedgerNames.Sort();
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }

                        IWorksheet dropdownHolderSheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        // The shared holder sheet is rebuilt for each matched column, so its
                        // contents always equal the current sorted list.
                        dropdownHolderSheet.Clear();
                        dropdownHolderSheet.Visibility = WorksheetVisibility.Hidden;
                        if (distinctLedgerNames.Count > 0)
                        {
                            IRange dropdownSheetRanges = dropdownHolderSheet.Range;
                            int i = 0;
                            foreach (var distinctLedgerName in distinctLedgerNames)
                            {
                                dropdownSheetRanges[++i, 1].Value = distinctLedgerName;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            // The dropdown source is the hidden sheet's whole used range, which
                            // after refilling is just column A.
                            dataValidation.DataRange = dropdownHolderSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Persists the changes to the same template path used by the other dropdown
                    // methods.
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
        /// Follows the same steps again, for columns headed "Duties and Taxes". It uses the
        /// TaxLedger map entry and a hidden sheet that is also named TaxLedger.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                // No TaxLedger entry means no tax dropdown, and the file is left untouched.
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                List<int> headerColumnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    if (salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int i = worksheet.UsedRange.Columns.Count(), j = 1; j <= i; j++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, j].Value.ToUpper()))
                            {
                                headerColumnIndexes.Add(j);
                            }
                        }
                    }

                    foreach (var columnIndex in headerColumnIndexes)
                    {
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        List<string> distinctLedgerNames =
                            ledgersMap["TaxLedger"]
                                .Select(l => l.Name)
                                .ToList();
                        distinctLedgerNames.Sort();
                        // The holder sheet name matches the map key, unlike the upper-case names
                        // used by the other methods.
                        if (workbook.Worksheets.Where(w => "TaxLedger".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TaxLedger");
                        }

                        IWorksheet dropdownHolderSheet = workbook.Worksheets["TaxLedger"];
                        dropdownHolderSheet.Clear();
                        dropdownHolderSheet.Visibility = WorksheetVisibility.Hidden;
                        // The validation is set only when at least one tax ledger name exists.
                        if (distinctLedgerNames.Count > 0)
                        {
                            IRange dropdownSheetRanges = dropdownHolderSheet.Range;
                            int i = 0;
                            foreach (var distinctLedgerName in distinctLedgerNames)
                            {
                                dropdownSheetRanges[++i, 1].Value = distinctLedgerName;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = dropdownHolderSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Saves over the template so the tax list survives for the next reload.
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
        /// Shows the record count and the sum of the Total column in the summary labels. If
        /// ResultDataTable is null, both labels are left unchanged.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();

                    var totalResult = 0m;
                    // Without a Total column the sum stays 0, and 0 is still formatted and shown.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            // A missing cell value is DBNull, whose ToString is empty, so it is
                            // skipped here. Non-numeric text fails TryParse and is skipped too.
                            // For example, "100.50", "", "abc" and "20" add up to 120.50.
                            if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()) &&
                                decimal.TryParse(row["Total"].ToString(), out decimal result))
                            {
                                totalResult += result;
                            }
                        }
                    }

                    // The decimal sum is formatted by stringUtility before display.
                    var formattedValue = stringUtility.GetLocalCurrencyData(totalResult);
                    lblTotalAmount.Text = "Total Amount: " + formattedValue;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns true only when the grid's data passes every check. showSuccessPopUp marks an
        /// explicit verification run: it also normalizes the data and resaves it before reading,
        /// and shows a success message at the end.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // Emptying the invalid lists keeps entries from an earlier run out of the counts
                // and prompts below.
                ResetRowAndColumnValidationIndex();
                invalidSalesPartyNameLedgers.Clear();
                invalidSalesLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInventoryItems.Clear();
                invalidInventoryUnits.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();
                string salesWithInventoryCopyFileDirectory = Path.Combine(AppDataFolder, "Input");
                // The copy is named by day, month, year, hour, minute and second, so two runs
                // within the same second write the same file.
                string salesWithInventoryCopyFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                salesWithInventoryCopyFileDirectory = Path.Combine(salesWithInventoryCopyFileDirectory,
                    salesWithInventoryCopyFileName);
                SaveInputFile(salesWithInventoryCopyFileDirectory);
                // EntityMetadata is pointed at the copy before the preprocessors are set up and
                // the schema is built.
                EntityMetadata.FilePath = salesWithInventoryCopyFileDirectory;
                SetPreProcessors();
                ResultDataTable = PreProcessorLoader.CreateTableSchema();
                string bulkErrorMessage;
                // A failed input check shows the bulk message and returns false before any rows
                // are read, so ResultDataTable holds only the schema.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out bulkErrorMessage))
                {
                    ShowErrorMessage(bulkErrorMessage, true);
                    return false;
                }

                // Trims key text columns, rounds rate and discount, and recalculates the amount.
                // It then resaves the copy and rebuilds an empty schema, so ReadData loads the
                // normalized values into a fresh table.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Customer_Name");
                    TrimColumnValues("Inventory_Name");
                    TrimColumnValues("Inventory_UOM");
                    TrimColumnValues("Invoice_Number");
                    RoundOffColumn("Inventory_Rate");
                    RoundOffColumn("Discount");
                    CalculateInventoryAmount();
                    SaveInputFile(salesWithInventoryCopyFileDirectory);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }

                // Rows are always read from the timestamped copy, not from the template.
                PreProcessorLoader.ReadData(ResultDataTable, salesWithInventoryCopyFileDirectory);
                PopulateSummary();
                // Removes grid comments left from earlier runs and repaints before revalidating.
                salesWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                salesWithInventorySpreadSheet.ActiveGrid.Invalidate();
                string errorMessage;
                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    // && binds tighter than ||, so this is true when any of the four ledger lists
                    // has entries. Ledgers are offered first, then units, then items. Accepting a
                    // prompt opens a form and returns false, so later categories wait for the next
                    // run. Declining falls through to the next category.
                    if (invalidSalesPartyNameLedgers != null && invalidSalesPartyNameLedgers.Count() > 0
                        || invalidSalesLedgers != null && invalidSalesLedgers.Count() > 0
                        || invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0
                        || invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0)
                    {
                        // Only the customer names are deduplicated. The tax, expense and sales
                        // counts in the message are shown as collected.
                        invalidSalesPartyNameLedgers = invalidSalesPartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show(
                            $"{invalidSalesPartyNameLedgers.Count} customer(s) name, {invalidInputTaxLedgers.Count} tax(es) name, {invalidInputExpenseLedgers.Count} expense ledgers and {invalidSalesLedgers.Count} sales ledgers are not available in Tally. Do you want to create it?",
                            "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // GSTINs are looked up by customer name from the sheet. A name with no
                            // entry, or a null map, gets an empty string.
                            Dictionary<string, string> customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();
                            List<LedgerCreation> ledgerCreations = invalidSalesPartyNameLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Sundry Debtors",
                                PartyGSTIN = customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l) ? customerGstInSheetMap[l] : string.Empty
                            }).ToList();
                            // Each kind of missing ledger is added with its parent group. Sales
                            // ledgers are also flagged as inventory-affected.
                            ledgerCreations
                                = ledgerCreations.Union(
                                invalidSalesLedgers.Select(l => new LedgerCreation()
                                {
                                    Name = l,
                                    Parent = "Sales Accounts",
                                    InventoryAffected = "Yes"
                                })).ToList();
                            ledgerCreations
                                = ledgerCreations.Union(
                                invalidInputExpenseLedgers.Select(l => new LedgerCreation()
                                {
                                    Name = l,
                                    Parent = "Direct Expenses"
                                })).ToList();
                            ledgerCreations
                                = ledgerCreations.Union(
                                invalidInputTaxLedgers.Select(l => new LedgerCreation()
                                {
                                    Name = l,
                                    Parent = "Duties & Taxes",
                                })).ToList();

                            // Show is modeless, so the method returns false at once. The
                            // NewLedgerCreated handler runs later, when the form raises its event.
                            CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgerCreations);
                            createNewLedgerForm.NewLedgerCreated += CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            createNewLedgerForm.Show();
                            return false;
                        }
                    }

                    if (invalidInventoryUnits != null && invalidInventoryUnits.Any())
                    {
                        // Units are deduplicated before counting, so the prompt shows each missing
                        // unit once.
                        invalidInventoryUnits = invalidInventoryUnits.Distinct().ToList();
                        var stockUnits = invalidInventoryUnits.Select(u => new UnitCreation() { Name = u }).ToList();
                        if (MessageBox.Show($"{invalidInventoryUnits.Count} units are not available in Tally. Do you want to create it?", "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // Same modeless pattern: CreateNewUnitForm_NewUnitCreated handles the
                            // result after this method has returned.
                            CreateNewUnitForm createNewUnitForm = new CreateNewUnitForm(uiHelper, EntityMetadata, stockUnits);
                            createNewUnitForm.NewUnitCreated += CreateNewUnitForm_NewUnitCreated;
                            createNewUnitForm.Show();
                            return false;
                        }
                    }

                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        invalidInventoryItems = invalidInventoryItems.Distinct().ToList();
                        if (MessageBox.Show($"{invalidInventoryItems.Count} inventory item(s) are not available in Tally. Do you want to create it?", "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The current units list is passed so the form can offer the known
                            // units.
                            CreateInventoryForm createInventoryForm = new CreateInventoryForm(uiHelper, EntityMetadata,
                                invalidInventoryItems, units);
                            createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            createInventoryForm.Show();
                            return false;
                        }
                    }

                    // Reached when no missing category applied or the user declined every prompt.
                    // The general validation message is then shown.
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // Automatic runs pass false and finish silently. Only explicit verification
                // confirms success.
                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException ex)
            {
                // Duplicate columns get their own log message before being rethrown.
                string errorMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds newly created units to the shared units list and re-marks the unit column.
        /// Duplicates are left in the list until the next dropdown build deduplicates it.
        /// </summary>
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {
                var newUnit = e.Units;
                // A null or empty result adds nothing, but the grid is still re-marked.
                if (newUnit != null && newUnit.Any())
                {
                    units.AddRange(newUnit);
                }
                HighlightMissingUnitName();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading units after creating new units created successfully. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Marks each data row's Inventory_UOM cell with a comment when its unit is not in units,
        /// and removes the comment when it is. It needs more than one used row and a non-empty
        /// units list.
        /// </summary>
        private void HighlightMissingUnitName()
        {
            try
            {
                int rows = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rows > 1)
                {
                    // The column count comes from the first row of the used range.
                    int cols = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    if (units != null && units.Any())
                    {
                        for (int i = 0; i < cols; i++)
                        {
                            // Unlike the template methods, this header match is exact and
                            // case-sensitive on the displayed text. Columns[i] is 0-based, hence
                            // the + 1 below.
                            if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                inventoryUnitOfMeasurementColumnIndex = i + 1;
                                break;
                            }
                        }

                        // If the column is not set, the user is told, and nothing is marked.
                        if (inventoryUnitOfMeasurementColumnIndex == -1)
                        {
                            ShowErrorMessage("Inventory_UOM column does not exists.", false);
                            return;
                        }

                        // Scans from actualDataStartRow through the last used row inclusive. For
                        // example, rows = 10 checks up to row 10. It stops early at the first
                        // completely blank row.
                        for (int i = actualDataStartRow; i < rows + 1; i++)
                        {
                            if (salesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, cols].IsBlank)
                            {
                                break;
                            }

                            string unit = salesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                            // A blank unit counts as valid. List.Contains is case-sensitive, so
                            // "kg" does not match "KG".
                            if (String.IsNullOrWhiteSpace(unit) || units.Contains(unit))
                            {
                                salesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].Comment?.Remove();
                                // Repainting only this cell makes the removed comment marker
                                // disappear.
                                salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, inventoryUnitOfMeasurementColumnIndex);
                            }
                            else
                            {
                                // Unknown units get the comment, and the cell is repainted so the
                                // marker shows.
                                salesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Unit does not exists in tally.";
                                salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, inventoryUnitOfMeasurementColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Logs and rethrows, so the event's raiser sees the failure.
                _logger.Error("Exception while highlighting missing unit name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
