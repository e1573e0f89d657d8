/*
 * Adds drop-down lists to the sales-with-inventory CSV template and runs the verification pass on
 * the grid's data. Each Set...DropdownValues method works the same way. It opens the workbook at
 * CsvTemplateFilePath with the XlsIO engine, finds its target columns by header text and writes
 * sorted values into a hidden helper worksheet. It then points the column's data validation at
 * that sheet and saves the workbook back to the same path. PopulateResultDataTableAndValidateData
 * saves the grid to a timestamped input file, has PreProcessorLoader build and fill
 * ResultDataTable, and refreshes the summary labels. When validation fails, it offers forms that
 * create the missing ledgers, units or inventory items, and those forms report back through events
 * such as NewUnitCreated.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using PreProcessorLoader.Interface;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class SalesWithInventoryForm : Form
    {
        #region Attribute

        #endregion

        #region Private Method 
        /// <summary>
        /// Adds a drop-down of registration names from gstRegisterations to the
        /// GST_Registration_Type column. The list lives on a hidden GST_REGISTRATION_TYPES sheet.
        /// The header is searched for in row actualDataStartRow - 1, and validation covers rows
        /// actualDataStartRow through the grid's current row count. If no header matches, nothing
        /// is changed, but the workbook is still saved. Any exception is logged and rethrown to the
        /// caller.
        /// </summary>
        private void SetGstRegisterationTypeDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    // Opens the template file itself as a workbook; the SaveAs at the end
                    // overwrites the same path, so the validation persists in that file.
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();

                    int startRow = actualDataStartRow;
                    // The end row comes from the on-screen grid, not from the template, so
                    // validation follows the grid's size: with a data start row of 3 and 50 grid
                    // rows, rows 3 to 50 of the column get the list.
                    var lastRow = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int column = -1;

                    //Find the column at which GST registration type is mentioned
                    if (lastRow > 0)
                    {
                        // The comparison upper-cases both sides, so "gst_registration_type" also
                        // matches; the break keeps only the first matching column.
                        for (int i = 1; i < worksheet.UsedRange.Columns.Count(); i++)
                        {
                            if ("GST_Registration_Type".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                column = i;
                                break;
                            }
                        }
                    }
                    if (column != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[startRow, column, lastRow, column].DataValidation;
                        // Sorts the shared field in place, so later users of gstRegisterations
                        // also see the sorted order.
                        gstRegisterations.Sort();

                        //Create GST_REGISTRATION_TYPES sheet if it does not exist
                        if (workbook.Worksheets.Where(w => "GST_REGISTRATION_TYPES".Equals(w.Name)).Count() == 0)
                            workbook.Worksheets.Create("GST_REGISTRATION_TYPES");
                        // The sheet is guaranteed to exist here because the check above creates it
                        // when no sheet has that exact name.
                        IWorksheet gstRegisterationWorksheet = workbook.Worksheets["GST_REGISTRATION_TYPES"];

                        //Clear old data
                        gstRegisterationWorksheet.Clear();
                        // Hidden keeps the source list off the visible tabs while it can still
                        // serve as the validation range.
                        gstRegisterationWorksheet.Visibility = WorksheetVisibility.Hidden;

                        // With no registrations, the helper sheet stays empty and no list is
                        // attached to the column, but the workbook is still saved.
                        if (gstRegisterations.Count > 0)
                        {
                            int rowCount = gstRegisterationWorksheet.UsedRange.Rows.Count();
                            var range = gstRegisterationWorksheet.Range;
                            int i = 0;

                            // Names go to column A and GST numbers to column B, starting at row 1;
                            // only column A becomes the list source. For example, three entries
                            // fill A1:A3 and B1:B3, and the list range is A1:A3.
                            foreach (var regDetails in gstRegisterations)
                            {
                                i++;
                                range[i, 1].Value = regDetails.Name;
                                range[i, 2].Value = regDetails.GstRegNumber;
                            }

                            // Recounted after writing, so the list range ends at the last row the
                            // helper sheet reports as used.
                            rowCount = gstRegisterationWorksheet.UsedRange.Rows.Count();

                            //Create list in any selected column and set its datasource to the list created above.
                            dataValidation.AllowType = ExcelDataType.User;
                            // The User type with a cell range as DataRange gives a list-style
                            // drop-down; ShowErrorBox false lets users type values that are not in
                            // the list without being blocked.
                            dataValidation.DataRange = gstRegisterationWorksheet.UsedRange[1, 1, rowCount, 1];
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting gst registration type dropdown values. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(e))}");
                throw;
            }
        }
        /// <summary>
        /// Adds a drop-down of the units in the units field to the Inventory_UOM column, backed by
        /// a hidden STOCK_UNITS sheet. The header lookup and row span are the same as for the GST
        /// column. Unlike that method, it returns without saving when the header is missing.
        /// </summary>
        private void SetInventoryUnitDropdownValues()
        {
            try
            {
                //Read csv file in SpreadSheet
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    //Loading the CSV file
                    application.Workbooks.Add(CsvTemplateFilePath);

                    //Access first worksheet from the workbook.
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();

                    int startRow = actualDataStartRow;
                    var lastRow = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int column = -1;

                    //Find the column at which unit is mentioned
                    if (lastRow > 0)
                    {
                        for (int i = 1; i <= worksheet.UsedRange.Columns.Count(); i++)
                        {
                            if ("Inventory_UOM".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                column = i;
                                break;
                            }
                        }
                    }

                    // The early return still disposes the engine through the using block, but it
                    // skips SaveAs, so the template file is left untouched.
                    if (column == -1)
                        return;

                    IDataValidation dataValidation = worksheet.Range[startRow, column, lastRow, column].DataValidation;
                    // Sorting happens before de-duplication, and Distinct keeps first-seen order,
                    // so the list stays sorted: ["Nos","Kg","Nos"] sorts to ["Kg","Nos","Nos"] and
                    // then becomes ["Kg","Nos"].
                    units.Sort();

                    //Create STOCK_UNITS sheet if it does not exist
                    if (workbook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0)
                        workbook.Worksheets.Create("STOCK_UNITS");
                    IWorksheet stockUnitWorksheet = workbook.Worksheets["STOCK_UNITS"];

                    //Clear old data
                    stockUnitWorksheet.Clear();
                    stockUnitWorksheet.Visibility = WorksheetVisibility.Hidden;

                    if (units.Count > 0)
                    {
                        // Reassigns the units field to a new de-duplicated list, so later readers
                        // of units, such as CreateInventoryForm, get this list.
                        units = units.Distinct().ToList();
                        int rowCount = stockUnitWorksheet.UsedRange.Rows.Count();

                        // Units are written only when the cleared helper sheet reports no used
                        // rows; otherwise the rows it reports are used as the list source.
                        if (rowCount == 0)
                        {
                            var range = stockUnitWorksheet.Range;
                            int i = 0;
                            foreach (var unit in units)
                            {
                                i++;
                                range[i, 1].Value = unit;
                            }
                            // After writing, rowCount becomes the row span the sheet reports,
                            // which sets the end of the A-column list range below.
                            rowCount = stockUnitWorksheet.UsedRange.Rows.Count();
                        }

                        //Create list in any selected column and set its datasource to the list created above.
                        dataValidation.AllowType = ExcelDataType.User;
                        dataValidation.DataRange = stockUnitWorksheet.UsedRange[1, 1, rowCount, 1];
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting inventory unit dropdown values. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(e))}");
                throw;
            }
        }
        /// <summary>
        /// Adds a drop-down of rounding-off ledger names to every column whose row-1 header reads
        /// "Rounding Off", ignoring case. Each matched column gets validation only on the single
        /// cell at row actualDataStartRow - 1. The method returns before touching the file when
        /// ledgersMap has no SalesRoundingOffLedgers entry.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                    return;

                // Unlike the GST and unit lookups, there is no break, so several columns can match
                // and each one collects an entry here.
                List<int> roundingOffColumns = new List<int>();

                //Read csv file in SpreadSheet
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    //Loading the CSV file
                    application.Workbooks.Add(CsvTemplateFilePath);

                    //Access first worksheet from the workbook.
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    //Find the columns at which rounding off is mentioned
                    if (this.salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int i = 1; i <= worksheet.UsedRange.Columns.Count(); i++)
                        {
                            // Headers are read from row 1, not from the row actualDataStartRow - 1
                            // that the GST and unit methods search.
                            if ("Rounding Off".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                roundingOffColumns.Add(i);
                            }
                        }
                    }

                    // For each matched column, the ledger list is rebuilt and the helper sheet is
                    // cleared and refilled. Every column therefore ends up pointing at the same
                    // sheet holding the same sorted names.
                    foreach (var column in roundingOffColumns)
                    {
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, column].DataValidation;
                        var ledgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name).ToList();
                        ledgers.Sort();

                        if (workbook.Worksheets.Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                            workbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        IWorksheet ledgerWorksheet = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];

                        //Clear old data
                        ledgerWorksheet.Clear();
                        ledgerWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgers.Count > 0)
                        {
                            var range = ledgerWorksheet.Range;
                            int i = 0;
                            foreach (string ledger in ledgers)
                            {
                                // The pre-increment writes the first ledger to row 1, so the names
                                // fill A1 down to An with no gap.
                                range[++i, 1].Value = ledger;
                            }

                            //Create list in any selected column and set its datasource to the list created above.
                            dataValidation.AllowType = ExcelDataType.User;
                            // The whole used range is the list source, which here is just column A
                            // rows 1 to n.
                            dataValidation.DataRange = ledgerWorksheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting round off dropdown values. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(e))}");
                throw;
            }
        }
        /// <summary>
        /// Same flow as the rounding-off method, for columns headed "Expenses / Income" in row 1.
        /// It uses the ExpenseLedgers names on a hidden EXPENSE_LEDGERS sheet and returns early
        /// when that map key is absent.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                    return;

                List<int> expenseColumns = new List<int>();

                //Read csv file in SpreadSheet
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    //Loading the CSV file
                    application.Workbooks.Add(CsvTemplateFilePath);

                    //Access first worksheet from the workbook.
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    //Find the columns at which expenses / income is mentioned
                    if (this.salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        // Matching is case-insensitive and collects every matching column in
                        // left-to-right order.
                        for (int i = 1; i < worksheet.UsedRange.Columns.Count(); i++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                expenseColumns.Add(i);
                            }
                        }
                    }

                    foreach (var column in expenseColumns)
                    {
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, column].DataValidation;
                        var ledgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        ledgers.Sort();

                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        IWorksheet ledgerWorksheet = workbook.Worksheets["EXPENSE_LEDGERS"];

                        //Clear old data
                        ledgerWorksheet.Clear();
                        // Clearing before refilling means ledgers removed from the map do not
                        // linger in the drop-down after the next call.
                        ledgerWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgers.Count > 0)
                        {
                            var range = ledgerWorksheet.Range;
                            int i = 0;
                            foreach (string ledger in ledgers)
                            {
                                range[++i, 1].Value = ledger;
                            }

                            //Create list in any selected column and set its datasource to the list created above.
                            dataValidation.AllowType = ExcelDataType.User;
                            // The validation source covers every cell the helper sheet reports as
                            // used, which is the ledger names in column A.
                            dataValidation.DataRange = ledgerWorksheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting expense dropdown values. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(e))}");
                throw;
            }
        }
        /// <summary>
        /// Same flow as the rounding-off method, for columns headed "Duties and Taxes" in row 1. It
        /// fills a hidden sheet named "TaxLedger", matching the map key it reads, and returns early
        /// when that key is missing.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                    return;

                List<int> taxColumns = new List<int>();

                //Read csv file in SpreadSheet
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    //Loading the CSV file
                    application.Workbooks.Add(CsvTemplateFilePath);

                    //Access first worksheet from the workbook.
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    //Find the columns at which duties and taxes are mentioned
                    if (this.salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int i = 1; i < worksheet.UsedRange.Columns.Count(); i++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                taxColumns.Add(i);
                            }
                        }
                    }

                    foreach (var column in taxColumns)
                    {
                        // Only the cell at row actualDataStartRow - 1 in each matched column gets
                        // the list, not the data rows beneath it.
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, column].DataValidation;
                        var ledgers = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        ledgers.Sort();

                        // The helper sheet is looked up by exact, case-sensitive name before being
                        // created, so repeated calls reuse one sheet.
                        if (workbook.Worksheets.Where(w => "TaxLedger".Equals(w.Name)).Count() == 0)
                            workbook.Worksheets.Create("TaxLedger");
                        IWorksheet ledgerWorksheet = workbook.Worksheets["TaxLedger"];

                        //Clear old data
                        ledgerWorksheet.Clear();
                        ledgerWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgers.Count > 0)
                        {
                            var range = ledgerWorksheet.Range;
                            int i = 0;
                            foreach (string ledger in ledgers)
                            {
                                range[++i, 1].Value = ledger;
                            }

                            //Create list in any selected column and set its datasource to the list created above.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = ledgerWorksheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting supplier name dropdown values. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(e))}");
                throw;
            }
        }
        /// <summary>
        /// Shows the row count of ResultDataTable and the sum of its Total column in the two
        /// labels. When the table is null, both labels are left as they were.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    // This counts every row in the table, including rows whose Total is blank.
                    this.lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count;

                    decimal totalAmount = 0;
                    // Without a Total column, the amount label still updates and shows the
                    // formatted value of zero.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            // Blank, DBNull (whose ToString is empty) and unparsable cells are
                            // skipped rather than failing the sum. For example, "100.50", "",
                            // "abc" and "20" give 120.50. Parsing uses the current culture.
                            if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()) && decimal.TryParse(row["Total"].ToString(), out decimal amount))
                                totalAmount = totalAmount + amount;
                        }
                    }
                    // Formatting of the total is left to stringUtility, so the label shows
                    // whatever local currency text it returns.
                    var currencVal = this.stringUtility.GetLocalCurrencyData(totalAmount);
                    this.lblTotalAmount.Text = "Total Amount: " + currencVal;
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while populating summary. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(e))}");
                throw;
            }
        }
        /// <summary>
        /// Saves the grid, rebuilds and fills ResultDataTable, then validates the data. It returns
        /// true only when both the loader's input check and ValidateInputDataAndSetError pass.
        /// showSuccessPopUp also turns on the trim, round and amount-recalculation step and the
        /// final success message. It returns false after showing an error, or right after opening a
        /// creation form, whose outcome arrives later through its event.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // Every invalid-... list is emptied here so the prompts below count only what this
                // run's validation finds.
                this.ResetRowAndColumnValidationIndex();
                this.invalidSalesPartyNameLedgers.Clear();
                this.invalidSalesLedgers.Clear();
                this.invalidTaxLedgers.Clear();
                this.invalidInventoryItems.Clear();
                this.invalidInventoryUnits.Clear();
                this.invalidInputTaxLedgers.Clear();
                this.invalidInputExpenseLedgers.Clear();
                this.invalidInputRoundingOffLedgers.Clear();

                string filePath = Path.Combine(AppDataFolder, "Input");
                // The name has second precision, so two runs within the same second write to the
                // same input file.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                filePath = Path.Combine(filePath, fileName);

                // The grid is written out and EntityMetadata.FilePath is set first, so the path is
                // already in place when SetPreProcessors and the loader run.
                SaveInputFile(filePath);
                this.EntityMetadata.FilePath = filePath;
                SetPreProcessors();

                // This creates only the empty table with its columns; rows are added later by
                // ReadData.
                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();

                string output;
                // The loader checks the input against the new schema; on failure its message is
                // shown and nothing is read or validated further.
                if (!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out output))
                {
                    ShowErrorMessage(output, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    // Trimming, rounding and the amount recalculation run only on an explicit
                    // verification (showSuccessPopUp true). Other callers read the grid data as it
                    // is.
                    TrimColumnValues("Customer_Name");
                    TrimColumnValues("Inventory_Name");
                    TrimColumnValues("Inventory_UOM");
                    TrimColumnValues("Invoice_Number");
                    RoundOffColumn("Inventory_Rate");
                    RoundOffColumn("Discount");
                    CalculateInventoryAmount();

                    // Save again and rebuild the table from that file, because the loader keeps the
                    // rows it read when the table was first built.
                    SaveInputFile(filePath);
                    this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }

                // Fills the table from the file written above; on the cleanup path, that is the
                // second save, which holds the trimmed and recalculated values.
                this.PreProcessorLoader.ReadData(this.ResultDataTable, filePath);
                // The summary labels are refreshed from the freshly read rows before validation,
                // so they update even when validation then fails.
                PopulateSummary();

                // Old cell comments are removed and the grid repainted before validation runs
                // again on the new data.
                this.salesWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                this.salesWithInventorySpreadSheet.ActiveGrid.Invalidate();

                string errorMessage;
                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    // The ledger prompt appears when any of the customer, sales, expense or tax
                    // lists has entries. Only the customer list is de-duplicated before the counts
                    // are put into the message.
                    if ((this.invalidSalesPartyNameLedgers != null && this.invalidSalesPartyNameLedgers.Count() > 0) ||
                        (this.invalidSalesLedgers != null && this.invalidSalesLedgers.Count() > 0) ||
                        (this.invalidInputExpenseLedgers != null && this.invalidInputExpenseLedgers.Count() > 0) ||
                        (this.invalidInputTaxLedgers != null && this.invalidInputTaxLedgers.Count() > 0))
                    {
                        this.invalidSalesPartyNameLedgers = this.invalidSalesPartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} customer(s) name, {1} tax(es) name, {2} expense ledgers and {3} sales ledgers are not available in Tally. Do you want to create it?",
                            this.invalidSalesPartyNameLedgers.Count, this.invalidInputTaxLedgers.Count, this.invalidInputExpenseLedgers.Count, this.invalidSalesLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // GSTINs are taken from the sheet by customer name; customers without
                            // an entry get an empty PartyGSTIN.
                            var customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();
                            var ledgers = this.invalidSalesPartyNameLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Sundry Debtors",
                                PartyGSTIN = customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l) ? customerGstInSheetMap[l] : string.Empty
                            }).ToList();
                            // All missing ledgers are merged into one batch for a single form,
                            // each tagged with its parent group: customers, sales, direct expenses
                            // or duties and taxes.
                            ledgers = ledgers.Union(this.invalidSalesLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Sales Accounts", InventoryAffected = "Yes" })).ToList();
                            ledgers = ledgers.Union(this.invalidInputExpenseLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Direct Expenses" })).ToList();
                            ledgers = ledgers.Union(this.invalidInputTaxLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Duties & Taxes" })).ToList();

                            CreateNewLedgerForm createSalesPartyNameLedgersForm = new CreateNewLedgerForm(this.uiHelper, this.EntityMetadata, ledgers);
                            // The handler is attached before Show. Because the form is shown
                            // non-modally, this method returns false at once, and completion is
                            // handled in the event handler.
                            createSalesPartyNameLedgersForm.NewLedgerCreated += CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            createSalesPartyNameLedgersForm.Show();
                            return false;
                        }
                    }

                    // The unit prompt is reached only when the ledger prompt was not shown or was
                    // declined. The prompts run in a fixed order (ledgers, units, items), and at
                    // most one form opens per run.
                    if (this.invalidInventoryUnits != null && this.invalidInventoryUnits.Any())
                    {
                        this.invalidInventoryUnits = this.invalidInventoryUnits.Distinct().ToList();
                        var unitCreation = this.invalidInventoryUnits.Select(u => new UnitCreation { Name = u }).ToList();
                        // The count in the message is taken after de-duplication, so a unit
                        // repeated on many rows counts once.
                        if (MessageBox.Show(string.Format("{0} units are not available in Tally. Do you want to create it?", this.invalidInventoryUnits.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            var createNewUnitForm = new CreateNewUnitForm(this.uiHelper, this.EntityMetadata, unitCreation);
                            createNewUnitForm.NewUnitCreated += CreateNewUnitForm_NewUnitCreated;
                            createNewUnitForm.Show();
                            return false;
                        }
                    }

                    if (this.invalidInventoryItems != null && this.invalidInventoryItems.Count() > 0)
                    {
                        this.invalidInventoryItems = this.invalidInventoryItems.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} inventory item(s) are not available in Tally. Do you want to create it?", this.invalidInventoryItems.Count), "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The current units list is passed along with the missing item names,
                            // so the item form gets the units known at this point.
                            var createInventoryForm = new CreateInventoryForm(this.uiHelper, this.EntityMetadata, this.invalidInventoryItems, this.units);
                            createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            createInventoryForm.Show();
                            return false;
                        }
                    }

                    // This point is reached when no creation prompt applied or every prompt was
                    // declined, so the validation message is shown instead.
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }
                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException e)
            {
                string errorMessage = $"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(e)}";
                _logger.Error(errorMessage);
                throw;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while populating the result datatable. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(e))}");
                throw;
            }
        }
        /// <summary>
        /// Handles the unit form's creation event. It appends the returned units to the shared
        /// units field and re-runs the missing-unit highlighting. The highlighting runs even when
        /// no units come back. The STOCK_UNITS drop-down in the template is not rebuilt here.
        /// </summary>
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {
                var newUnits = e.Units;
                if (newUnits != null && newUnits.Any())
                {
                    // AddRange appends without checking for duplicates, so a unit already in the
                    // list can appear twice until SetInventoryUnitDropdownValues de-duplicates it.
                    this.units.AddRange(newUnits);
                }
                this.HighlightMissingUnitName();
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while reloading units after creating new units created successfully. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(exception))}");
                throw;
            }
        }
        #endregion
    }
}
