/*
 * Builds and maintains the ledger columns of the sales input spreadsheet. It reads ledger headings
 * from the CSV template workbook, writes sorted ledger names from ledgersMap into hidden
 * worksheets, and binds list validation to matching cells so users pick names from a dropdown.
 * Column roles come from the first two sheet rows: row 1 holds a category such as Sales, Duties
 * and Taxes or Expenses / Income, and row 2 holds the ledger name under it. Each dropdown method
 * opens the template file in its own ExcelEngine, edits it and saves it back to the same path, so
 * calls made one after another build on each other's saved output. The remaining methods work on
 * the live salesSpreadSheet control: they drop blank ledger columns, set decimal validation, total
 * the result table for the summary labels, and list ledger names and positions.
 */
namespace JaldeTix.Tally.GSTR1.EInvoice
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using BusinessEntity;
    using BusinessLayer;

    using log4net;

    using Syncfusion.Windows.Forms.Tools;
    using Syncfusion.XlsIO;

    using global::Utility;

    public partial class Gstr1EInvoiceSalesForm : Form
    {
        /// <summary>
        /// Records in inputLedgers the expense/income ledger names heading the template's columns,
        /// and gives each of those columns a dropdown of the sorted expense ledger names. It
        /// returns at once, touching neither inputLedgers nor the file, when ledgersMap has no
        /// ExpenseLedgers entry.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                // Holds the one-based column numbers whose row 1 category is Expenses / Income.
                // The row 2 names of the same columns go into the parallel list below, in the same
                // order.
                var totalColumnsWithExpenseName = new List<int>();
                var totalinputLedgerNames = new List<string>();
                using (var excelEngine = new ExcelEngine())
                {
                    var excelApplication = excelEngine.Excel;
                    // The template is loaded in Excel 2016 format, and the SaveAs at the end
                    // writes back over the same path.
                    excelApplication.DefaultVersion = ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = excelApplication.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // The column scan runs only when the on-screen grid has rows. With an empty
                    // grid both lists stay empty, inputLedgers gets an empty list and no
                    // validation is added, yet the file is still saved.
                    int totalColumns = worksheet.UsedRange.Columns.Count();
                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int tcol = 1; tcol < totalColumns; tcol++)
                        {
                            // Both sides are upper-cased, so the match ignores case and a heading
                            // written as expenses / income also counts.
                            if ("Expenses / Income".ToUpper().Equals(worksheet.Range[1, tcol].Value.ToUpper()))
                            {
                                totalColumnsWithExpenseName.Add(tcol);
                                totalinputLedgerNames.Add(worksheet.Range[2, tcol].Value);
                            }
                        }
                    }

                    // The entry is replaced rather than merged, so names found by an earlier call
                    // do not carry over.
                    inputLedgers["Expenses / Income"] = totalinputLedgerNames;
                    foreach (var columnIndex in totalColumnsWithExpenseName)
                    {
                        // The dropdown is bound to a single cell in the matching column: the row
                        // just above the first data row.
                        IDataValidation validation = worksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        // The list is rebuilt and sorted for each matching column. The result is
                        // the same every time and gives an alphabetical dropdown.
                        var accountLedgers = this.ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        accountLedgers.Sort();

                        // The hidden list sheet is created only when missing. Later calls, and
                        // later runs on the saved file, reuse it.
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }

                        var updatedWorksheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        // Clearing first removes names written on an earlier pass, so a shorter
                        // list leaves no stale entries below its end.
                        updatedWorksheet.Clear();
                        updatedWorksheet.Visibility = WorksheetVisibility.Hidden;

                        // With no expense ledgers the header cell keeps whatever validation it
                        // had, and the list sheet stays empty.
                        if (accountLedgers.Count > 0)
                        {
                            IRange ledgerCell = updatedWorksheet.Range;
                            int currentRow = 0;
                            foreach (var ledgerName in accountLedgers)
                            {
                                // The pre-increment puts the first name in row 1. For names Cash
                                // and Rent, Cash lands in A1 and Rent in A2, and UsedRange then
                                // spans A1:A2.
                                ledgerCell[++currentRow, 1].Value = ledgerName;
                            }

                            validation.AllowType = ExcelDataType.List;
                            // UsedRange covers just the cells written above, so the dropdown
                            // offers every ledger name and nothing else.
                            validation.DataRange = updatedWorksheet.UsedRange;
                            // With the error box off and a warning style, a value outside the list
                            // is not blocked.
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception detail, then rethrows with a bare throw so the caller
                // gets the original exception and stack trace. Every method here handles failures
                // this way.
                _logger.Error("Exception while setting expense dropdown values. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Collects the row 2 names of every template column whose row 1 category is Duties and
        /// Taxes, and stores them in inputLedgers under that category. It reads the template but
        /// never saves it, so the file is left as it was.
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                var totalinputLedgerNames = new List<string>();
                using (var excelEngine = new ExcelEngine())
                {
                    var excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = excelApplication.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    int totalColumns = worksheet.UsedRange.Columns.Count();
                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        // Column numbers are one-based here, matching Range[row, column] indexing.
                        for (int tcol = 1; tcol < totalColumns; tcol++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, tcol].Value.ToUpper()))
                            {
                                totalinputLedgerNames.Add(worksheet.Range[2, tcol].Value);
                            }
                        }
                    }

                    // This replaces any earlier entry. An empty grid leaves an empty list under
                    // this key.
                    inputLedgers["Duties and Taxes"] = totalinputLedgerNames;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input tax ledgers. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Gives every Duties and Taxes column in the template a dropdown of sorted tax ledger
        /// names, kept on the hidden TAX_LEDGERS sheet, then saves the template. It does nothing
        /// when ledgersMap has no TaxLedger entry.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                // Only column positions are gathered here; the names under these columns are
                // collected by SetInputTaxLedgers.
                var totalColumnsWithTaxName = new List<int>();

                using (var excelEngine = new ExcelEngine())
                {
                    var excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = excelApplication.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int totalColumns = worksheet.UsedRange.Columns.Count();
                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int tcol = 1; tcol < totalColumns; tcol++)
                        {
                            // The category match ignores case, the same rule SetInputTaxLedgers
                            // uses, so both methods see the same columns.
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, tcol].Value.ToUpper()))
                            {
                                totalColumnsWithTaxName.Add(tcol);
                            }
                        }
                    }

                    foreach (var columnIndex in totalColumnsWithTaxName)
                    {
                        IDataValidation validation = worksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        var ledgers = this.ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        ledgers.Sort();

                        if (workbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TAX_LEDGERS");
                        }

                        var updatedWorksheet = workbook.Worksheets["TAX_LEDGERS"];
                        // Cleared on every pass so names removed from the map since the last save
                        // disappear from the dropdown.
                        updatedWorksheet.Clear();
                        updatedWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgers.Count > 0)
                        {
                            IRange ledgerCell = updatedWorksheet.Range[1, 1, ledgers.Count, 1];
                            int currentRow = 0;
                            foreach (var ledgerName in ledgers)
                            {
                                ledgerCell[++currentRow, 1].Value = ledgerName;
                            }

                            // The list validation points at the names just written. The header
                            // cell shows a prompt and only warns on values outside the list.
                            validation.AllowType = ExcelDataType.List;
                            validation.DataRange = updatedWorksheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Written back to the template path, so later dropdown methods that reopen the
                    // file see this sheet and validation.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting tax dropdown values. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Finds the first template column headed Customer_Name and puts a dropdown of sorted sales
        /// party ledgers on its data cells, then saves the template. It returns early when
        /// ledgersMap lacks SalesPartyNameLedgers.
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    return;
                }

                using (var excelEngine = new ExcelEngine())
                {
                    var excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = excelApplication.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int activeGridRecordCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                    // Stays -1 when no column matches or the grid is empty. In that case the
                    // validation step is skipped but the file is still saved.
                    int customerNameWithTaxName = -1;
                    if (activeGridRecordCount > 0)
                    {
                        int totalColumns = worksheet.UsedRange.Columns.Count();
                        for (int tcol = 1; tcol < totalColumns; tcol++)
                        {
                            // Unlike the ledger columns, this heading is looked for in the row
                            // just above the data rather than in row 1, and the first match ends
                            // the search.
                            if ("Customer_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, tcol].Value.ToUpper()))
                            {
                                customerNameWithTaxName = tcol;
                                break;
                            }
                        }
                    }

                    if (customerNameWithTaxName != -1)
                    {
                        // The range runs down this one column from the first data row to the row
                        // numbered by the grid's row count. If data starts at row 3 and the grid
                        // has 10 rows, rows 3 through 10 get the dropdown.
                        IDataValidation validation = worksheet.Range[
                            actualDataStartRow,
                            customerNameWithTaxName,
                            activeGridRecordCount,
                            customerNameWithTaxName].DataValidation;
                        var accountLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name).ToList();
                        accountLedgers.Sort();

                        // The party names get their own hidden sheet, so clearing it never touches
                        // the tax, sales or expense lists.
                        if (workbook.Worksheets.Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }

                        var updatedWorksheet = workbook.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        updatedWorksheet.Clear();
                        updatedWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (accountLedgers.Count > 0)
                        {
                            IRange ledgerCell = updatedWorksheet.Range;
                            int currentRow = 0;
                            foreach (var ledgerName in accountLedgers)
                            {
                                ledgerCell[++currentRow, 1].Value = ledgerName;
                            }

                            // Only a prompt is configured here, with the error box off and no
                            // error style set.
                            validation.AllowType = ExcelDataType.List;
                            validation.DataRange = updatedWorksheet.UsedRange;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ShowErrorBox = false;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(
                    "Exception while setting customer name dropdown values. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs the same scan as SetInputTaxLedgers for the Sales category. Row 2 names of each
        /// Sales column go into inputLedgers under Sales, and the template is not saved.
        /// </summary>
        private void SetInputSalesLedgers()
        {
            try
            {
                var totalinputLedgerNames = new List<string>();
                using (var excelEngine = new ExcelEngine())
                {
                    var excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = excelApplication.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    int totalColumns = worksheet.UsedRange.Columns.Count();
                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int tcol = 1; tcol < totalColumns; tcol++)
                        {
                            if ("Sales".ToUpper().Equals(worksheet.Range[1, tcol].Value.ToUpper()))
                            {
                                totalinputLedgerNames.Add(worksheet.Range[2, tcol].Value);
                            }
                        }
                    }

                    // Replaces any earlier Sales entry; with an empty grid the list stored is
                    // empty.
                    inputLedgers["Sales"] = totalinputLedgerNames;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input sales ledgers. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This methods deletes the sales ledgers which are empty with no data.
        /// </summary>
        private void DeleteUnusedSalesLedgers()
        {
            try
            {
                // Works on the live spreadsheet control rather than the template file, so the
                // template is untouched.
                if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int totalColumns = this.salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                    for (int tcol = 1; tcol < totalColumns; tcol++)
                    {
                        if ("Sales".ToUpper().Equals(this.salesSpreadSheet.ActiveSheet.Range[1, tcol].Value.ToUpper()))
                        {
                            int totalRows = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            // A column counts as unused when every cell from the first data row
                            // down to the last used row is blank. Header rows 1 and 2 fall outside
                            // the checked range.
                            if (this.salesSpreadSheet.ActiveSheet.Range[actualDataStartRow, tcol, totalRows, tcol].IsBlank)
                            {
                                this.salesSpreadSheet.ActiveSheet.DeleteColumn(tcol);
                                // Deleting shifts the next column into this index, so stepping
                                // back makes the loop test it too. With blank Sales columns at 5
                                // and 6, column 5 is deleted, the old 6 becomes 5, and it is
                                // checked next.
                                tcol--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused sales ledger. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This methods deletes the taax ledgers which are empty with no data.
        /// Cess is exception and would never be empty unless no data.
        /// </summary>
        private void DeleteUnusedTaxLedgers()
        {
            try
            {
                // With an empty grid no column is examined or removed.
                if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int totalColumns = this.salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                    for (int tcol = 1; tcol < totalColumns; tcol++)
                    {
                        // The Cess test on the row 2 name ignores case. A Cess column is kept even
                        // when empty, while other Duties and Taxes columns follow the same
                        // blank-column rule as sales.
                        if ("Duties and Taxes".ToUpper().Equals(
                                    this.salesSpreadSheet.ActiveSheet.Range[1, tcol]
                                        .Value.ToUpper())
                            && !"Cess".ToUpper().Equals(
                                this.salesSpreadSheet.ActiveSheet.Range[2, tcol]
                                    .Value.ToUpper()))
                        {
                            int totalRows = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            // Same blank test as for sales: data rows only, from the first data
                            // row to the last used row.
                            if (this.salesSpreadSheet.ActiveSheet.Range[actualDataStartRow, tcol, totalRows, tcol].IsBlank)
                            {
                                this.salesSpreadSheet.ActiveSheet.DeleteColumn(tcol);
                                // Steps back so the column that moved into this index is also
                                // examined.
                                tcol--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused tax ledger. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the sorted SalesLedger names once to the hidden SALES_LEDGERS sheet and binds
        /// list validation to the header cell above the data in each Sales column, then saves the
        /// template. Unlike the tax and expense versions, the list sheet is created and filled even
        /// when no Sales column is found.
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    return;
                }

                var totalColumnsWithSalesName = new List<int>();
                using (var excelEngine = new ExcelEngine())
                {
                    var excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = excelApplication.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int totalColumns = worksheet.UsedRange.Columns.Count();
                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int tcol = 1; tcol < totalColumns; tcol++)
                        {
                            // The match ignores case, the same rule used by SetInputSalesLedgers
                            // and DeleteUnusedSalesLedgers.
                            if ("Sales".ToUpper().Equals(worksheet.Range[1, tcol].Value.ToUpper()))
                            {
                                totalColumnsWithSalesName.Add(tcol);
                            }
                        }
                    }

                    // Built once outside the column loop, so every Sales column shares one list
                    // and one hidden sheet.
                    var ledgers = this.ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                    ledgers.Sort();

                    if (workbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("SALES_LEDGERS");
                    }

                    var updatedWorksheet = workbook.Worksheets["SALES_LEDGERS"];
                    updatedWorksheet.Clear();
                    updatedWorksheet.Visibility = WorksheetVisibility.Hidden;

                    if (ledgers.Count > 0)
                    {
                        IRange ledgerCell = updatedWorksheet.Range;
                        int currentRow = 0;
                        foreach (var ledgerName in ledgers)
                        {
                            // The first name goes to row 1 of column A, so UsedRange covers
                            // exactly the names written.
                            ledgerCell[++currentRow, 1].Value = ledgerName;
                        }
                    }

                    foreach (var columnIndex in totalColumnsWithSalesName)
                    {
                        IDataValidation validation = worksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;

                        // An empty list leaves the header cells without list validation, though
                        // the cleared sheet is still saved.
                        if (ledgers.Count > 0)
                        {
                            validation.AllowType = ExcelDataType.List;
                            validation.DataRange = updatedWorksheet.UsedRange;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ShowErrorBox = false;
                        }
                    }

                    // Saving back to the same path lets the next dropdown method in a chained call
                    // pick up this sheet.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(
                    "Exception while setting customer name dropdown values. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the live spreadsheet, with any column deletions and validations made on it, to
        /// the given path. Failures are logged and rethrown.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                this.salesSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error(
                    "Exception while saving input sheet. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reloads from LedgerBL each ledger list already present in ledgersMap, then rebuilds the
        /// template dropdowns and reruns the customer name highlighting and the input ledger check.
        /// Keys absent from the map stay absent, so a list the form never loaded is not added here.
        /// </summary>
        private void CreateSalesPartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    // Each refresh overwrites the stored list as a whole, so ledgers deleted
                    // elsewhere also drop out.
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

                // Each dropdown method reopens and re-saves the template in turn. All four changes
                // end up in the file, each building on the one saved before it.
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                // Highlighting and the input ledger check run after the map has been refreshed.
                HighlightMissingCustomerNames();
                ValidationInputLedgers();
            }
            catch (Exception ex)
            {
                _logger.Error(
                    "Exception while reloading sales party name ledgers after creating new ledgers successfully. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Popule summary of invoice count and total amount.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                // With no result table the labels keep their previous text.
                if (ResultDataTable != null)
                {
                    // The record count includes every row, even those whose Total is blank or
                    // cannot be parsed.
                    this.lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();

                    Decimal totalAmount = 0;

                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            decimal parsed = 0;
                            // Blank or non-numeric totals are skipped instead of failing, using
                            // the current culture's number format. Totals of 100.50, empty, abc
                            // and 20 give 120.50.
                            if (dr["Total"] != null && !string.IsNullOrWhiteSpace(dr["Total"].ToString())
                                && decimal.TryParse(dr["Total"].ToString(), out parsed))
                            {
                                totalAmount += parsed;
                            }
                        }
                    }

                    // A missing Total column leaves the amount at zero, which is still formatted
                    // and shown.
                    var formattedTotalAmount = this.stringUtility.GetLocalCurrencyData(totalAmount);

                    this.lblTotalAmount.Text = "Total Amount: " + formattedTotalAmount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Finds the Narration and Total columns by their labels and puts decimal-only validation
        /// on every data cell from the column after Narration through Total. If either label is
        /// missing, it shows an error and stops.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int activeGridRecordCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                // An empty used range means there are no labels to find, so nothing is validated.
                if (this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // The index is a zero-based position in the row, and adding 1 gives the one-based
                // column number Range expects. Later matches overwrite earlier ones, so the last
                // column with each label wins.
                for (int tcol = 0; tcol < this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count(); tcol++)
                {
                    if ("Total".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[tcol].DisplayText))
                    {
                        totalColumnIndex = tcol + 1;
                    }

                    if ("Narration".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[tcol].DisplayText))
                    {
                        narrationColumnIndex = tcol + 1;
                    }
                }

                // -1 is the not-found marker. The message is shown and no validation is set.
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

                // For Narration at column 8 and Total at 12, columns 9 through 12 are validated,
                // so the ledger amount columns and Total itself accept decimals only.
                for (int tcol = narrationColumnIndex + 1; tcol <= totalColumnIndex; tcol++)
                {
                    // Rows run from the first data row through the row equal to the grid's row
                    // count.
                    for (int row = actualDataStartRow; row < activeGridRecordCount + 1; row++)
                    {
                        IDataValidation validation = this.salesSpreadSheet.ActiveSheet.Range[row, tcol].DataValidation;
                        validation.AllowType = ExcelDataType.Decimal;
                        validation.ErrorBoxText = "Only Decimal Values are allowed.";
                        validation.ErrorBoxTitle = "Error";
                        validation.ErrorStyle = ExcelErrorStyle.Stop;
                        validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Compared greater-or-equal against the smallest decimal, every decimal
                        // passes. The real check is the Decimal type, with Stop style rejecting
                        // text.
                        validation.FirstFormula = decimal.MinValue.ToString();
                        validation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SetDataTypeOnSheet()
        {
            try
            {
                // Date validation comes first, then the ledger amount columns. Both are skipped
                // when the grid is empty.
                if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This methods returns the last index of the sales ledger in the sheet.
        /// </summary>
        /// <returns>The last index of the sales ledger.</returns>
        private int GetLastSalesLedgerIndex()
        {
            try
            {
                // Returned as -1 only when the sheet has no used rows.
                int lastSalesIndex = -1;

                if (this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastSalesIndex;
                }

                for (int tcol = 0; tcol < this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count(); tcol++)
                {
                    // Rows[0] is read as the category row, the row that Range[1, column] addresses
                    // elsewhere. The match is exact and case-sensitive, unlike the template scans.
                    if ("Sales".Equals(this.salesSpreadSheet.ActiveSheet.Rows[0].Columns[tcol].DisplayText))
                    {
                        // tcol + 1 turns the zero-based position into a column number, and the
                        // last matching column is kept.
                        lastSalesIndex = tcol + 1;
                    }
                }

                // One past the last Sales column. Sales in columns 4 and 5 gives 6, and with no
                // Sales column the result is 0.
                return lastSalesIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last sales ledger index. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This methods returns the last index of the tax ledger in the sheet.
        /// </summary>
        /// <returns>The last index of the tax ledger.</returns>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                // Returned as -1 only when the sheet has no used rows.
                int lastInputIndex = -1;

                if (this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastInputIndex;
                }

                for (int tcol = 0; tcol < this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count(); tcol++)
                {
                    // Exact, case-sensitive match on the category row; the last Duties and Taxes
                    // column found is kept.
                    if ("Duties and Taxes".Equals(this.salesSpreadSheet.ActiveSheet.Rows[0].Columns[tcol].DisplayText))
                    {
                        lastInputIndex = tcol + 1;
                    }
                }

                // One past the last Duties and Taxes column. Tax columns at 7 through 9 give 10,
                // and with none the result is 0.
                return lastInputIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This method gets all the sales ledgers from the sheet.
        /// </summary>
        /// <returns>The list containing all the sales ledgers.</returns>
        private List<string> GetSalesLedgersFromSheet()
        {
            try
            {
                var salesLedgers = new List<string>();
                int activeGridRecordCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                if (this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return salesLedgers;
                }

                for (int tcol = 0; tcol < this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count(); tcol++)
                {
                    // For each column whose category row reads exactly Sales, the display text of
                    // the name row below it is taken, left to right. Duplicate names are kept.
                    if ("Sales".Equals(this.salesSpreadSheet.ActiveSheet.Rows[0].Columns[tcol].DisplayText))
                    {
                        salesLedgers.Add(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[tcol].DisplayText);
                    }
                }

                // An empty list means either no used rows or no Sales column.
                return salesLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting sales ledgers from sheets. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like GetSalesLedgersFromSheet for Duties and Taxes columns. No name is filtered,
        /// so Cess columns are included.
        /// </summary>
        private List<string> GetTaxLedgersFromSheet()
        {
            try
            {
                var taxLedgers = new List<string>();
                int activeGridRecordCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                if (this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxLedgers;
                }

                for (int tcol = 0; tcol < this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count(); tcol++)
                {
                    if ("Duties and Taxes".Equals(this.salesSpreadSheet.ActiveSheet.Rows[0].Columns[tcol].DisplayText))
                    {
                        // Display text is used, so the name appears as shown in the grid, in
                        // left-to-right order with duplicates kept.
                        taxLedgers.Add(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[tcol].DisplayText);
                    }
                }

                return taxLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting sales ledgers from sheets. Exception: "
                              + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
