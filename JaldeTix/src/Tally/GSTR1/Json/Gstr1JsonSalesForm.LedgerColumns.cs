/*
 * Builds ledger dropdowns, ledger lists and cell validation for the GSTR-1 sales input sheet, and
 * removes ledger columns that hold no data. The dropdown methods each open the template workbook
 * at CsvTemplateFilePath in their own ExcelEngine, write sorted names from ledgersMap into a
 * hidden helper sheet, point the header cell's list validation at it and save the file again.
 * Because every call reloads and resaves that file, calls made one after another build on each
 * other's changes. The remaining methods read or change the live salesSpreadSheet. They locate
 * ledger columns by the group header in row 1 and the ledger name in row 2, and they fill
 * inputLedgers and the totalColumnIndex and narrationColumnIndex fields.
 */
using BusinessEntity;
using BusinessLayer;
using log4net;
using Newtonsoft.Json;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using Encoding = System.Text.Encoding;

namespace JaldeTix.Tally.GSTR1.Json
{
    public partial class Gstr1JsonSalesForm : Form
    {
        /// <summary>
        /// Attaches a list of the known expense ledger names to the header cell of every "Expenses
        /// / Income" column in the template, and records the expense ledger names that sit in those
        /// columns' second row under inputLedgers. Without an "ExpenseLedgers" entry in ledgersMap
        /// it returns at once, so neither the template nor inputLedgers changes.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                    return;
                List<int> expenseColumnIndexes = new List<int>();
                List<string> expenseLedgers = new List<string>();
                using (var excelEngine = new ExcelEngine())
                {
                    IApplication appli = excelEngine.Excel;
                    appli.DefaultVersion = ExcelVersion.Excel2016;
                    IWorkbooks workbooks = appli.Workbooks;
                    workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook1 = workbooks[0];
                    IWorksheet templateWorksheet = workbook1.Worksheets[0];
                    // Columns are scanned only when the live grid has rows; an empty grid leaves
                    // both lists empty, and inputLedgers then receives an empty expense list.
                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        var totalColumns = templateWorksheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < totalColumns; columnIndex++)
                        {
                            // The group header in row 1 is matched case-insensitively, and the
                            // ledger name is taken from row 2 of the same column.
                            if ("Expenses / Income".ToUpper().Equals(templateWorksheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                expenseColumnIndexes.Add(columnIndex);
                                expenseLedgers.Add(templateWorksheet.Range[2, columnIndex].Value);
                            }
                        }
                    }
                    inputLedgers["Expenses / Income"] = expenseLedgers;
                    foreach (int columnIndex in expenseColumnIndexes)
                    {
                        // The validation goes on the header row just above the first data row, so
                        // the dropdown shows on the column's header cell.
                        IDataValidation dataValidation = templateWorksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        var expenseLedgerNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        expenseLedgerNames.Sort();
                        // The hidden sheet is created once and then reused; the Clear below wipes
                        // any names left from an earlier run before the current list is written.
                        if (workbook1.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                            workbook1.Worksheets.Create("EXPENSE_LEDGERS");
                        IWorksheet expenseLedgersWorksheet = workbook1.Worksheets["EXPENSE_LEDGERS"];
                        // Each matching column clears and rewrites this sheet from the same sorted
                        // list, so after the loop it holds the sorted expense names in column A,
                        // rows 1 to n.
                        expenseLedgersWorksheet.Clear();
                        expenseLedgersWorksheet.Visibility = WorksheetVisibility.Hidden;
                        // An empty ledger list leaves the hidden sheet blank and the header cell
                        // without a list validation.
                        if (expenseLedgerNames.Count > 0)
                        {
                            IRange expenseLedgerRange = expenseLedgersWorksheet.Range;
                            int rowIndex = 0;
                            foreach (var expenseLedgerName in expenseLedgerNames)
                            {
                                expenseLedgerRange[++rowIndex, 1].Value = expenseLedgerName;
                            }
                            // The list source is the used range of the hidden sheet, so it covers
                            // exactly the names just written. With the error box turned off, a
                            // value that is not in the list is still accepted.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = expenseLedgersWorksheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Saving back to the template path is what later dropdown methods and readers
                    // of the template see.
                    workbook1.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Records, under the "Duties and Taxes" key of inputLedgers, the ledger name in row 2 of
        /// every template column whose row 1 header reads "Duties and Taxes". It only reads the
        /// template and never saves it, and an empty live grid stores an empty list.
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                List<string> taxLedgers = [];
                using (var excelEngine = new ExcelEngine())
                {
                    IApplication appli = excelEngine.Excel;
                    appli.DefaultVersion = ExcelVersion.Excel2016;
                    IWorkbooks workbooks = appli.Workbooks;
                    workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook1 = workbooks[0];
                    IWorksheet templateWorksheet = workbook1.Worksheets[0];
                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        var totalColumns = templateWorksheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < totalColumns; columnIndex++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(templateWorksheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                taxLedgers.Add(templateWorksheet.Range[2, columnIndex].Value);
                            }
                        }
                    }
                    inputLedgers["Duties and Taxes"] = taxLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds the sorted tax ledger names from ledgersMap as a list validation on the header cell
        /// of each "Duties and Taxes" column in the template, using a hidden TAX_LEDGERS sheet, and
        /// saves the template. It does nothing when ledgersMap has no "TaxLedger" key.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                    return;
                List<int> taxColumnIndexes = new List<int>();
                using (var excelEngine = new ExcelEngine())
                {
                    IApplication appli = excelEngine.Excel;
                    appli.DefaultVersion = ExcelVersion.Excel2016;
                    IWorkbooks workbooks = appli.Workbooks;
                    workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook1 = workbooks[0];
                    IWorksheet templateWorksheet = workbook1.Worksheets[0];
                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        var totalColumns = templateWorksheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < totalColumns; columnIndex++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(templateWorksheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                taxColumnIndexes.Add(columnIndex);
                            }
                        }
                    }
                    foreach (int columnIndex in taxColumnIndexes)
                    {
                        // The validation sits on the header row just above the first data row, as
                        // in the expense dropdown.
                        IDataValidation dataValidation = templateWorksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        var taxLedgerNames = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        taxLedgerNames.Sort();
                        if (workbook1.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                            workbook1.Worksheets.Create("TAX_LEDGERS");
                        IWorksheet taxLedgersWorksheet = workbook1.Worksheets["TAX_LEDGERS"];
                        taxLedgersWorksheet.Clear();
                        taxLedgersWorksheet.Visibility = WorksheetVisibility.Hidden;
                        if (taxLedgerNames.Count > 0)
                        {
                            // The range covers column A, rows 1 to the number of names; for 3
                            // names the list fills A1 to A3, which the used range below then
                            // returns as the list source.
                            IRange taxLedgerRange = taxLedgersWorksheet.Range[1, 1, taxLedgerNames.Count, 1];
                            int rowIndex = 0;
                            foreach (var taxLedgerName in taxLedgerNames)
                            {
                                taxLedgerRange[++rowIndex, 1].Value = taxLedgerName;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = taxLedgersWorksheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    workbook1.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting tax dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Puts a list of sales party names on the data cells of the Customer_Name column in the
        /// template and saves it. When ledgersMap has no "SalesPartyNameLedgers" key it returns
        /// without touching the file.
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                    return;
                using (var excelEngine = new ExcelEngine())
                {
                    IApplication appli = excelEngine.Excel;
                    appli.DefaultVersion = ExcelVersion.Excel2016;
                    IWorkbooks workbooks = appli.Workbooks;
                    workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook1 = workbooks[0];
                    IWorksheet templateWorksheet = workbook1.Worksheets[0];
                    // The live grid's row count doubles as the last row of the validation range
                    // below.
                    var totalRows = this.salesSpreadSheet.ActiveGrid.RowCount;
                    int customerColumn = -1;
                    if (totalRows > 0)
                    {
                        var totalColumns = templateWorksheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < totalColumns; columnIndex++)
                        {
                            // Unlike the ledger columns, Customer_Name is found in the header row
                            // just above the data, and the scan stops at the first match.
                            if ("Customer_Name".ToUpper().Equals(templateWorksheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                customerColumn = columnIndex;
                                break;
                            }
                        }
                    }

                    // If no Customer_Name header is found, customerColumn stays -1, no validation
                    // is added, and the template is still saved unchanged.
                    if (customerColumn != -1)
                    {
                        // The range runs from the first data row to the grid's row count in the
                        // customer column. With actualDataStartRow 4 and 50 grid rows, for
                        // example, it covers rows 4 to 50.
                        IDataValidation dataValidation = templateWorksheet.Range[actualDataStartRow, customerColumn, totalRows, customerColumn].DataValidation;
                        var salesPartyLedgerNames = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name).ToList();
                        salesPartyLedgerNames.Sort();

                        if (workbook1.Worksheets.Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                            workbook1.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        IWorksheet partyNameLedgersWorksheet = workbook1.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        partyNameLedgersWorksheet.Clear();
                        partyNameLedgersWorksheet.Visibility = WorksheetVisibility.Hidden;
                        if (salesPartyLedgerNames.Count > 0)
                        {
                            IRange partyNameLedgerRange = partyNameLedgersWorksheet.Range;
                            int rowIndex = 0;
                            foreach (var salesPartyLedgerName in salesPartyLedgerNames)
                            {
                                partyNameLedgerRange[++rowIndex, 1].Value = salesPartyLedgerName;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            // The error box is turned off here as well, so a party name missing
                            // from the list can still be typed in.
                            dataValidation.DataRange = partyNameLedgersWorksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    workbook1.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Stores, under the "Sales" key of inputLedgers, the row 2 ledger names of every template
        /// column whose row 1 header is "Sales". It reads the template without saving it, and an
        /// empty live grid stores an empty list.
        /// </summary>
        private void SetInputSalesLedgers()
        {
            try
            {
                List<string> salesLedgers = [];
                using (var excelEngine = new ExcelEngine())
                {
                    IApplication appli = excelEngine.Excel;
                    appli.DefaultVersion = ExcelVersion.Excel2016;
                    IWorkbooks workbooks = appli.Workbooks;
                    workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook1 = workbooks[0];
                    IWorksheet templateWorksheet = workbook1.Worksheets[0];
                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        var totalColumns = templateWorksheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < totalColumns; columnIndex++)
                        {
                            if ("Sales".ToUpper().Equals(templateWorksheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                salesLedgers.Add(templateWorksheet.Range[2, columnIndex].Value);
                            }
                        }
                    }
                    inputLedgers["Sales"] = salesLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting input sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Deletes every "Sales" column of the live sheet whose cells from the first data row down
        /// to the last used row are all blank.
        /// </summary>
        private void DeleteUnusedSalesLedgers()
        {
            try
            {
                if (this.salesSpreadSheet.ActiveGrid.RowCount <= 0)
                    return;
                var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 1; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Sales".ToUpper().Equals(salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value.ToUpper()))
                    {
                        int totalRows = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                        // Only the data rows are tested, so the header and ledger-name rows do not
                        // count as content.
                        if (salesSpreadSheet.ActiveSheet.Range[actualDataStartRow, columnIndex, totalRows, columnIndex].IsBlank)
                        {
                            salesSpreadSheet.ActiveSheet.DeleteColumn(columnIndex);
                            // Deleting shifts the next column into this index, and stepping back
                            // means it is checked too. For example, if blank Sales columns sit at
                            // 5 and 6, deleting 5 moves the old 6 to 5, the index drops to 4, and
                            // the loop's increment brings it back to 5.
                            columnIndex--;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while deleting unused sales ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Deletes every "Duties and Taxes" column of the live sheet that has no data below the
        /// header rows, using the same step back after each deletion as the sales version.
        /// </summary>
        private void DeleteUnusedTaxLedgers()
        {
            try
            {
                if (this.salesSpreadSheet.ActiveGrid.RowCount <= 0)
                    return;
                var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 1; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Duties and Taxes".ToUpper().Equals(salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value.ToUpper()))
                    {
                        // A column whose ledger name is "Cess" is always kept, even when it has no
                        // data.
                        if ("Cess".ToUpper().Equals(salesSpreadSheet.ActiveSheet.Range[2, columnIndex].Value.ToUpper()))
                            continue;
                        int totalRows = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                        if (salesSpreadSheet.ActiveSheet.Range[actualDataStartRow, columnIndex, totalRows, columnIndex].IsBlank)
                        {
                            salesSpreadSheet.ActiveSheet.DeleteColumn(columnIndex);
                            columnIndex--;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused tax ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the sorted sales ledger names to a hidden SALES_LEDGERS sheet of the template and
        /// attaches them as a list to the header cell of each "Sales" column, then saves the
        /// template. It returns early only when ledgersMap has no "SalesLedger" key.
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesLedger"))
                    return;
                List<int> salesColumnIndexes = new List<int>();
                using (var excelEngine = new ExcelEngine())
                {
                    IApplication appli = excelEngine.Excel;
                    appli.DefaultVersion = ExcelVersion.Excel2016;
                    IWorkbooks workbooks = appli.Workbooks;
                    workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook1 = workbooks[0];
                    IWorksheet templateWorksheet = workbook1.Worksheets[0];

                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        var totalColumns = templateWorksheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < totalColumns; columnIndex++)
                        {
                            if ("Sales".ToUpper().Equals(templateWorksheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                salesColumnIndexes.Add(columnIndex);
                            }
                        }
                    }
                    // The hidden sheet is built once before the column loop, so it is created and
                    // cleared even when the template has no Sales columns.
                    var salesLedgerNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                    salesLedgerNames.Sort();

                    IWorksheet salesLedgerWorksheet;
                    if (workbook1.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count() == 0)
                        workbook1.Worksheets.Create("SALES_LEDGERS");
                    salesLedgerWorksheet = workbook1.Worksheets["SALES_LEDGERS"];
                    salesLedgerWorksheet.Clear();
                    salesLedgerWorksheet.Visibility = WorksheetVisibility.Hidden;
                    if (salesLedgerNames.Count > 0)
                    {
                        IRange salesLedgerRange = salesLedgerWorksheet.Range;
                        int rowIndex = 0;
                        foreach (var salesLedgerName in salesLedgerNames)
                        {
                            salesLedgerRange[++rowIndex, 1].Value = salesLedgerName;
                        }
                    }

                    // An empty ledger list leaves each Sales header cell without list validation.
                    foreach (int salesColumnIndex in salesColumnIndexes)
                    {
                        IDataValidation dataValidation = templateWorksheet.Range[actualDataStartRow - 1, salesColumnIndex].DataValidation;

                        if (salesLedgerNames.Count > 0)
                        {
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = salesLedgerWorksheet.UsedRange;

                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    workbook1.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the current contents of the live spreadsheet to the given path; any failure is
        /// logged and then passed on to the caller.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                this.salesSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs after a new ledger is created. It reloads each ledger list that ledgersMap already
        /// holds from the business layer, then rebuilds the dropdowns and re-runs the checks. Keys
        /// that are missing stay missing, so their dropdown methods return at once.
        /// </summary>
        private void CreateSalesPartyNameLedgersForm_NewLedgerCreated(object? sender, EventArgs e)
        {
            try
            {
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                // Each of these calls loads the template saved by the one before and saves it
                // again, so all four dropdown sets end up in the file.
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();

                // The dropdowns are rebuilt before the highlight and validation steps, so those
                // steps run after the ledger lists have been reloaded.
                HighlightMissingCustomerNames();
                ValidationInputLedgers();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading sales party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows the row count and the sum of the "Total" column of ResultDataTable in the summary
        /// labels. A null table leaves both labels unchanged.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    // The count includes every row, even rows whose Total could not be parsed.
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();
                    decimal totalAmount = 0;
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            // Blank or unparsable totals are skipped instead of failing the sum.
                            // For example, "100.50", "", "abc" and "20" give 120.50 from the four
                            // rows.
                            if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()) && decimal.TryParse(row["Total"].ToString(), out decimal result))
                            {
                                totalAmount += result;
                            }
                        }
                    }

                    // Without a "Total" column the sum stays 0, and the label still shows that 0
                    // in the local currency format.
                    string formattedTotal = this.stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + formattedTotal;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Stores the 1-based positions of the "Narration" and "Total" headers in the live sheet,
        /// then restricts every data cell from the column after Narration through the Total column
        /// to decimal input.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                var totalRows = salesSpreadSheet.ActiveGrid.RowCount;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;
                // The column count is taken from the second used row, which holds the Narration
                // and Total headers.
                var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for(int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    // The header row and columns are read through zero-based indexes, so adding 1
                    // turns them into the 1-based column numbers that Range expects.
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                }

                // A field still at -1 means its header was not found. The user is then shown an
                // error and no validation is applied.
                if (narrationColumnIndex == -1)
                {
                    ShowErrorMessage("Narration column does not exists.", true);
                    return;
                }

                if (totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }

                // With Narration at 4 and Total at 10, for example, columns 5 through 10 are
                // validated from the first data row down to the grid's row count.
                for (int columnIndex = narrationColumnIndex + 1; columnIndex <= totalColumnIndex; columnIndex++)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < (totalRows + 1); rowIndex++)
                    {
                        IDataValidation dataValidation = salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // A lower bound of decimal.MinValue lets any decimal pass, so the check
                        // only rejects non-numeric input, and the Stop style blocks such entries.
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Applies the date and ledger column validation, but only when the live grid has rows.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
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
        /// Returns the 1-based column just after the last "Sales" column of the live sheet, where a
        /// new sales ledger column would go.
        /// </summary>
        private int GetLastSalesLedgerIndex()
        {
            try
            {
                var lastLedgerIndex = -1;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return lastLedgerIndex;
                var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    // The match is exact and case-sensitive, and the last match wins. Sales
                    // headers at zero-based 4 and 5 give lastLedgerIndex 6.
                    if ("Sales".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        lastLedgerIndex = columnIndex + 1;
                    }
                }
                // The value in the example above becomes 7. When there is no Sales column, -1
                // becomes 0, while an empty used range returns -1 earlier.
                return lastLedgerIndex + 1;
            }
            catch(Exception ex)
            {
                _logger.Error("Excpetion while getting last sales ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the 1-based column just after the last "Duties and Taxes" column of the live
        /// sheet. The results follow the sales version: 0 when there is no such column and -1 for
        /// an empty used range.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                var lastLedgerIndex = -1;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return lastLedgerIndex;
                var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Duties and Taxes".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        lastLedgerIndex = columnIndex + 1;
                    }
                }
                return lastLedgerIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lists, from left to right, the ledger names in the second row under every header in the
        /// first row that exactly reads "Sales". An empty used range gives an empty list.
        /// </summary>
        private List<string> GetSalesLedgersFromSheet()
        {
            try
            {
                List<string> salesLedgers = new List<string>();
                var totalRows = salesSpreadSheet.ActiveGrid.RowCount;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return salesLedgers;
                var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Sales".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        // Rows[0] holds the group header and Rows[1] the ledger name, which match
                        // rows 1 and 2 of the Range lookups elsewhere in this class.
                        salesLedgers.Add(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText);
                    }
                }
                return salesLedgers;
            }
            catch(Exception ex)
            {
                _logger.Error("Excpetion while getting sales ledgers from sheets. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lists, in column order, the second-row ledger names under each first-row header that
        /// exactly reads "Duties and Taxes". An empty used range gives an empty list.
        /// </summary>
        private List<string> GetTaxLedgersFromSheet()
        {
            try
            {
                List<string> taxLedgers = new List<string>();
                var totalRows = salesSpreadSheet.ActiveGrid.RowCount;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return taxLedgers;
                var totalColumns = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Duties and Taxes".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        taxLedgers.Add(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText);
                    }
                }
                return taxLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting sales ledgers from sheets. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
