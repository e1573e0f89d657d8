/*
 * Builds in-cell dropdown lists and input checks for the purchase import sheet, and keeps the
 * on-screen grid usable while it is edited. Each Set…DropdownValues method loads the workbook at
 * CsvTemplateFilePath and finds its ledger columns by header text. It writes the sorted names from
 * ledgersMap onto a hidden sheet, points those columns' list validation at that sheet, and saves
 * the workbook back to the same path, so the methods must run one after another. The SetInput…
 * readers take the ledger name under each matching header into inputLedgers without saving. The
 * rest works on purchaseSpreadSheet directly: decimal and date rules, event wiring, header copying
 * for inserted columns, growing the grid on scroll, and filling the total labels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessLayer;
using log4net;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using Utility;

namespace JaldeTix
{
    public partial class PurchaseForm : Form
    {

        /// <summary>
        /// Adds an expense-ledger dropdown to each "Expenses / Income" column of the template and
        /// records those columns' row-2 ledger names in inputLedgers. Errors are logged and
        /// rethrown to the caller.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // With no expense list loaded, it returns at once: the template is not opened or
                // saved, and inputLedgers keeps whatever it held for this group.
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }
                List<int> columnIndexList = new List<int>();
                List<string> inputList = new List<string>();
                // The engine is disposed at the end of the using block, so every step that needs
                // the workbook, including the final save, has to happen inside it.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet inputSheet = workbook.Worksheets[0];
                    // An empty grid skips the header scan, so inputLedgers gets an empty list and
                    // no column receives a dropdown, but the workbook is still saved.
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = inputSheet.UsedRange.Columns.Count();
                        // Row 1 holds the group header and row 2 the ledger name under it. The
                        // ToUpper on both sides makes the match case-insensitive, so "EXPENSES /
                        // INCOME" also counts.
                        for (int colIndex = 1; colIndex < columnCount; colIndex++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(inputSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                columnIndexList.Add(colIndex);
                                inputList.Add(inputSheet.Range[2, colIndex].Value);
                            }
                        }
                    }
                    // The list is assigned even when empty, replacing any earlier entry for this
                    // group.
                    inputLedgers["Expenses / Income"] = inputList;
                    foreach (int i in columnIndexList)
                    {
                        // The rule goes on the cell one row above the data, in the matched column.
                        IDataValidation validation = inputSheet.Range[actualDataStartRow - 1, i].DataValidation;
                        List<string> ledgerList = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        ledgerList.Sort();
                        // The sheet is created only on first use and cleared on every pass. A
                        // shorter ledger list therefore never leaves old names below the new ones.
                        // With several matching columns the sheet is refilled each time, always
                        // with the same list.
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet expenseLedgerWorksheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        expenseLedgerWorksheet.Clear();
                        expenseLedgerWorksheet.Visibility = WorksheetVisibility.Hidden;
                        if (ledgerList.Count > 0)
                        {
                            IRange range = expenseLedgerWorksheet.Range;
                            int count = 0;
                            foreach (string name in ledgerList)
                            {
                                // The pre-increment starts writing at row 1. For the sorted names
                                // Electricity, Freight, Rent, the cells filled are A1, A2 and A3.
                                range[++count, 1].Value = name;
                            }
                            validation.AllowType = ExcelDataType.User;
                            // The list source is whatever the hidden sheet uses, A1:A3 in the
                            // example above, so it follows the current count of names.
                            validation.DataRange = expenseLedgerWorksheet.UsedRange;
                            // With the error box off and a Warning style, a value typed outside
                            // the list is not blocked. The prompt box is shown on the cell.
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Writing back to the template path lets the next setter, which reloads the
                    // same file, see this method's hidden sheet and rules.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting expense dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Collects the ledger names under every "Duties and Taxes" header into inputLedgers. It
        /// only reads the template, so nothing it does is saved.
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                List<string> inputList = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet inputSheet = workbook.Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = inputSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnCount; colIndex++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(inputSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                inputList.Add(inputSheet.Range[2, colIndex].Value);
                            }
                        }
                    }
                    // An empty list is stored when the grid has no rows or no header matches.
                    inputLedgers["Duties and Taxes"] = inputList;
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting input tax ledgers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Adds a tax-ledger dropdown to each "Duties and Taxes" column, using a hidden TAX_LEDGERS
        /// sheet. The flow and save match the expense version, and errors are logged and rethrown.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }
                List<int> columnIndexList = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet inputSheet = workbook.Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = inputSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnCount; colIndex++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(inputSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                columnIndexList.Add(colIndex);
                            }
                        }
                    }
                    foreach (int i in columnIndexList)
                    {
                        IDataValidation validation = inputSheet.Range[actualDataStartRow - 1, i].DataValidation;
                        List<string> ledgerList = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        ledgerList.Sort();
                        if (workbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TAX_LEDGERS");
                        }
                        IWorksheet taxLedgerWorksheet = workbook.Worksheets["TAX_LEDGERS"];
                        taxLedgerWorksheet.Clear();
                        taxLedgerWorksheet.Visibility = WorksheetVisibility.Hidden;
                        if (ledgerList.Count > 0)
                        {
                            // The write target here is sized to the list (one column,
                            // ledgerList.Count rows). The validation below still takes its range
                            // from the sheet's UsedRange.
                            IRange range = taxLedgerWorksheet.Range[1, 1, ledgerList.Count, 1];
                            int count = 0;
                            foreach (string name in ledgerList)
                            {
                                range[++count, 1].Value = name;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = taxLedgerWorksheet.UsedRange;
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
                _logger.Error($"Exception while setting tax dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Adds a supplier-name dropdown over the data rows of the Supplier_Name column, fed from a
        /// hidden PURCHASE_PARTYNAME_LEDGERS sheet, then saves the template.
        /// </summary>
        private void SetSupplierNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    return;
                }
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet inputSheet = workbook.Worksheets[0];
                    // The grid's row count sets the last row of the validated range below.
                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    int customerColumnIndex = -1;
                    if (rowCount > 0)
                    {
                        int columnCount = inputSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnCount; colIndex++)
                        {
                            // Unlike the ledger groups, this header is looked for in the row just
                            // above the data, and only its first match is used.
                            if ("Supplier_Name".ToUpper().Equals(inputSheet.Range[actualDataStartRow - 1, colIndex].Value.ToUpper()))
                            {
                                customerColumnIndex = colIndex;
                                break;
                            }
                        }
                    }
                    // Left at -1 when the grid is empty or no header matches. In that case no
                    // sheet is built and no rule is added, though the file is still saved.
                    if (customerColumnIndex != -1)
                    {
                        // The rule covers every cell from actualDataStartRow down to rowCount in
                        // that column. For example, with data starting at row 3 and 500 grid rows,
                        // that is rows 3 through 500.
                        IDataValidation validation = inputSheet.Range[actualDataStartRow, customerColumnIndex, rowCount, customerColumnIndex].DataValidation;
                        List<string> ledgerList = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name).ToList();
                        ledgerList.Sort();
                        if (workbook.Worksheets.Where(w => "PURCHASE_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_PARTYNAME_LEDGERS");
                        }
                        IWorksheet purchasePartynameLedgerWorksheet = workbook.Worksheets["PURCHASE_PARTYNAME_LEDGERS"];
                        purchasePartynameLedgerWorksheet.Clear();
                        purchasePartynameLedgerWorksheet.Visibility = WorksheetVisibility.Hidden;
                        if (ledgerList.Count > 0)
                        {
                            IRange range = purchasePartynameLedgerWorksheet.Range;
                            int count = 0;
                            foreach (string name in ledgerList)
                            {
                                range[++count, 1].Value = name;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = purchasePartynameLedgerWorksheet.UsedRange;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ShowErrorBox = false;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting supplier name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Collects the ledger names under every "Purchase" header into inputLedgers["Purchase"].
        /// The template is read only and not saved.
        /// </summary>
        private void SetInputPurchaseLedgers()
        {
            try
            {
                List<string> inputList = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet inputSheet = workbook.Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = inputSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnCount; colIndex++)
                        {
                            if ("Purchase".ToUpper().Equals(inputSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                inputList.Add(inputSheet.Range[2, colIndex].Value);
                            }
                        }
                    }
                    inputLedgers["Purchase"] = inputList;
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting input purchase ledgers. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Adds a purchase-ledger dropdown to each "Purchase" column. Errors are logged and
        /// rethrown.
        /// </summary>
        private void SetPurchaseLedgerNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    return;
                }
                List<int> columnIndexList = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet inputSheet = workbook.Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = inputSheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnCount; colIndex++)
                        {
                            if ("Purchase".ToUpper().Equals(inputSheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                columnIndexList.Add(colIndex);
                            }
                        }
                    }
                    List<string> ledgerList = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                    ledgerList.Sort();

                    // Here the hidden sheet is created, cleared and filled once, before the column
                    // loop. It is rebuilt even when no "Purchase" column is found.
                    if (workbook.Worksheets.Where(w => "PURCHASE_LEDGERS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("PURCHASE_LEDGERS");
                    }
                    IWorksheet purchaseLedgerWorksheet = workbook.Worksheets["PURCHASE_LEDGERS"];
                    purchaseLedgerWorksheet.Clear();
                    purchaseLedgerWorksheet.Visibility = WorksheetVisibility.Hidden;
                    if (ledgerList.Count > 0)
                    {
                        IRange range = purchaseLedgerWorksheet.Range;
                        int count = 0;
                        foreach (string name in ledgerList)
                        {
                            range[++count, 1].Value = name;
                        }
                    }

                    foreach (int columnIndex in columnIndexList)
                    {
                        IDataValidation validation = inputSheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        // An empty ledger list leaves the columns without a rule but keeps the
                        // sheet empty and hidden.
                        if (ledgerList.Count > 0)
                        {
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = purchaseLedgerWorksheet.UsedRange;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ShowErrorBox = false;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting customer name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Writes the grid's current contents to the given path. Failures are logged and rethrown.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                purchaseSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while saving input sheet. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Runs after new ledgers are created: it reloads the ledger lists, rebuilds every dropdown
        /// and then runs the two checks after them.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                // Only keys already present are refreshed, through a new LedgerBL each time. A
                // list that was never loaded stays absent, so its setter below returns early.
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }
                if (ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }
                if (ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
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
                // Each setter reloads and saves the template in turn. Running them in sequence
                // keeps each one's hidden sheet and rules in the file that the next one opens.
                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                HighlightMissingSupplierNames();
                ValidationInputLedgers();
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Shows the row count of ResultDataTable and the sum of its Total column. When the table
        /// is null, both labels keep their previous text.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count;
                    decimal totalAmount = 0;
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            // Blank or unparsable cells are skipped rather than failing the sum.
                            // For example, "100.50", "", "abc" and "20" add up to 120.50.
                            if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()) && decimal.TryParse(row["Total"].ToString(), out decimal currentValue))
                            {
                                totalAmount += currentValue;
                            }
                        }
                    }
                    string totalAmountToDisplay = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + totalAmountToDisplay;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Finds the Narration and Total headers in row 1 of the grid, then allows only decimals in
        /// every data cell of the columns after Narration up to and including Total.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                // An empty sheet has no header row to read, so the method stops.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Header positions are read with a 0-based index, but the fields store 1-based
                // sheet columns, hence the +1. Without a break, the last match wins.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                }
                // The loop only sets the fields on a match, so they must hold -1 before this call
                // for these checks to catch a missing header. A missing header stops the method
                // after showing the message.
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
                // Narration itself is excluded. For example, Narration at column 5 and Total at
                // column 9 gives columns 6 through 9.
                for (int columnIndex = narrationColumnIndex + 1; columnIndex <= totalColumnIndex; columnIndex++)
                {
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        IDataValidation dataValidation = purchaseSpreadSheet.ActiveSheet.Range[row, columnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // A lower bound of decimal.MinValue accepts any decimal, so the rule only
                        // enforces the type. The Stop style rejects anything else with the error
                        // box text above.
                        dataValidation.FirstFormula = (decimal.MinValue).ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting ledger columns data type. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Finds the Invoice_Date header and sets a date rule on its cells from actualDataStartRow
        /// through the grid's last row.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The first match is used and stored 1-based. As above, the field must hold -1
                // beforehand for the check below to detect a missing header.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Invoice_Date".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                        break;
                    }
                }
                if (invoiceDateColumnIndex == -1)
                {
                    ShowErrorMessage("Invoice_Date column does not exists.", true);
                    return;
                }
                for (int row = actualDataStartRow; row < rowCount + 1; row++)
                {
                    IDataValidation dataValidation = purchaseSpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].DataValidation;
                    dataValidation.AllowType = ExcelDataType.Date;
                    dataValidation.ErrorBoxText = "Only Date values are allowed.";
                    dataValidation.ErrorBoxTitle = "Error";
                    dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // A lower bound of serial 1 (the first spreadsheet date) lets any date
                    // through, so only the type is checked.
                    dataValidation.FirstFormula = "1";
                    dataValidation.ShowPromptBox = true;
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting invoice date column data type. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// Applies the date rule and then the decimal rules, but only when the grid has rows. Each
        /// step shows its own message and returns if its header is missing, and the other step
        /// still runs.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting data type on sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Wires the grid's edit, value-change, paste, key, scroll and column-insert events to this
        /// form's handlers. Each call adds the handlers again, so a second call would make each one
        /// run twice per event.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                purchaseSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                purchaseSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                purchaseSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                purchaseSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                purchaseSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                purchaseSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                purchaseSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting read only columns in sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void Model_ColumnsRemoved(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeRemovedEventArgs e)
        {
        }

        /// <summary>
        /// Gives a newly inserted column a row-1 header by copying the nearest non-blank header at
        /// or to the left of the insert point. The header-scanning setters then treat it as part of
        /// that group.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                // The walk starts at the inserted column itself. If that column already has a
                // header, it copies onto itself and nothing changes. For example, inserting at
                // column 7 with column 6 headed "Purchase" gives column 7 the header "Purchase".
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = purchaseSpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // In this event handler, errors are logged and shown to the user instead of being
                // rethrown.
                string errorMessage = $"Exception while handling inserted columns event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Grows the grid while the user scrolls, so there are always free rows below the visible
        /// area.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Adds 500 rows at a time once the next scroll line is within 20 rows of the end.
                int newRows = Convert.ToInt32("500");
                int dataRowsBufferAvailabel = Convert.ToInt32("20");
                purchaseSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out int scrollLineScrollIndex, out double showScrollHintAt);
                // For example, with 1000 rows the growth starts when the next line index reaches
                // 980.
                if (purchaseSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(scrollLineScrollIndex) >= purchaseSpreadSheet.ActiveGrid.RowCount - dataRowsBufferAvailabel)
                {
                    // Rows are added to both the sheet and the grid model at the current end,
                    // which keeps the two row counts in step.
                    purchaseSpreadSheet.ActiveSheet.InsertRow(purchaseSpreadSheet.ActiveGrid.RowCount, newRows);
                    purchaseSpreadSheet.ActiveGrid.Model.InsertRows(purchaseSpreadSheet.ActiveGrid.RowCount, newRows);
                    // Both rule setters walk every row from actualDataStartRow again, so the new
                    // rows get the date and decimal rules too. After that the grid is redrawn.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    purchaseSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling vsscroll bar value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
    }
}
