/*
 * Keeps the purchase form's ledger columns in step with the available ledgers. It works on two
 * workbooks: the template at CsvTemplateFilePath, opened fresh with Syncfusion XlsIO, and the live
 * purchaseSpreadSheet shown on the form. The template methods find columns by the category in row
 * 1 and record the ledger names from row 2 into inputLedgers. The dropdown methods also copy
 * sorted names from ledgersMap into hidden list sheets, point list validations at them and save
 * the template back to the same path. The live-sheet methods find columns by header text and
 * either return ledger names and positions or apply decimal validation. Every method logs a
 * failure and rethrows it.
 */
using BusinessEntity;
using BusinessLayer;
using log4net;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class Gstr2BPurchaseForm : Form
    {
        /// <summary>
        /// Fills inputLedgers["Expenses / Income"] with the ledger names under that category in the
        /// template. It only reads the template and never saves it. The scan runs only when the
        /// live grid has rows; with an empty grid the key is still set, to an empty list.
        /// </summary>
        private void SetInputExpenseLedgers()
        {
            try
            {
                List<string> expenseInputLedgers = new List<string>();

                using (var excelEngine = new ExcelEngine())
                {

                    var application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Each method loads the template from disk again, so it sees whatever an
                    // earlier method saved there.
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet newWorkSheet = application.Workbooks[0].Worksheets[0];
                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        // Columns from 1 up to, but not including, this used-column count are
                        // checked. The match ignores case because both sides are upper-cased. For
                        // example, "expenses / income" in row 1 still matches.
                        int colCount = newWorkSheet.UsedRange.Columns.Count();

                        for (int col = 1; col < colCount; col++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(newWorkSheet.Range[1, col].Value.ToUpper()))
                            {
                                // Row 2 of a matching column holds the ledger name. Two matching
                                // columns add two names, in column order.
                                expenseInputLedgers.Add(newWorkSheet.Range[2, col].Value);
                            }
                        }
                    }
                    // Replaces any earlier list under this key instead of appending to it.
                    inputLedgers["Expenses / Income"] = expenseInputLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Does the same expense-column scan as SetInputExpenseLedgers and also refreshes
        /// inputLedgers. It then turns the cell at row actualDataStartRow - 1 of each expense
        /// column into a dropdown, listed from the hidden EXPENSE_LEDGERS sheet. The template is
        /// saved even when no column matched.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // Without an "ExpenseLedgers" entry the method exits before touching the template
                // or inputLedgers.
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                List<int> expenseColIndex = new List<int>();
                List<string> expenseInputLedgers = new List<string>();
                using (var excelEngine = new ExcelEngine())
                {

                    var application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet newWorkSheet = workbook.Worksheets[0];
                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int colCount = newWorkSheet.UsedRange.Columns.Count();

                        for (int col = 1; col < colCount; col++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(newWorkSheet.Range[1, col].Value.ToUpper()))
                            {
                                expenseColIndex.Add(col);
                                expenseInputLedgers.Add(newWorkSheet.Range[2, col].Value);
                            }
                        }
                    }
                    // Set before the dropdown work, so inputLedgers is updated even if a later
                    // step throws.
                    inputLedgers["Expenses / Income"] = expenseInputLedgers;

                    foreach (int index in expenseColIndex)
                    {
                        // Only the single cell just above the first data row gets the dropdown,
                        // not the whole data column.
                        IDataValidation dataValidation = newWorkSheet.Range[actualDataStartRow - 1, index].DataValidation;

                        var ledgerNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        // Names are sorted with the default string comparer before they are
                        // written, so the dropdown lists them in that order.
                        ledgerNames.Sort();

                        // Creates the list sheet on the first run only. Later runs and later loop
                        // passes reuse the existing sheet by name.
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }

                        IWorksheet worksheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        // The sheet is cleared before it is rewritten, so ledgers removed from
                        // ledgersMap drop out of the list. It is rebuilt on every loop pass with
                        // the same names, so two expense columns end up sharing identical content.
                        worksheet.Clear();
                        worksheet.Visibility = WorksheetVisibility.Hidden;

                        // With an empty ledger list the sheet is left cleared and hidden, and that
                        // column's validation is not changed.
                        if (ledgerNames.Count > 0)
                        {
                            IRange range = worksheet.Range;
                            int rowIncrement = 0;
                            foreach (string name in ledgerNames)
                            {
                                // Names go down column A from row 1. For example, three ledgers
                                // fill A1:A3, and UsedRange below then covers exactly those cells.
                                range[++rowIncrement, 1].Value = name;
                            }

                            // A user-type validation backed by a range gives a list dropdown. With
                            // the error box off and a Warning style, typed values outside the list
                            // are still accepted.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = worksheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }

                    }
                    // Writes the validations and the hidden sheet back to the same template path
                    // that the next call will load.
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
        /// Fills inputLedgers["Duties and Taxes"] from the template. It uses the same scan as
        /// SetInputExpenseLedgers but with the tax category heading, and it does not save.
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                List<string> taxInputLedgers = new List<string>();

                using (var excelEngine = new ExcelEngine())
                {

                    var application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet newWorkSheet = application.Workbooks[0].Worksheets[0];
                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int colCount = newWorkSheet.UsedRange.Columns.Count();

                        for (int col = 1; col < colCount; col++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(newWorkSheet.Range[1, col].Value.ToUpper()))
                            {
                                taxInputLedgers.Add(newWorkSheet.Range[2, col].Value);
                            }
                        }
                    }
                    inputLedgers["Duties and Taxes"] = taxInputLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds tax ledger dropdowns above the first data row of each "Duties and Taxes" column,
        /// listed from the hidden TAX_LEDGERS sheet. Unlike the expense version, it leaves
        /// inputLedgers alone. It returns early without a "TaxLedger" entry in ledgersMap.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                List<int> taxColIndex = new List<int>();

                using (var excelEngine = new ExcelEngine())
                {

                    var application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    var workbook = application.Workbooks[0];
                    var worksheet = workbook.Worksheets[0];

                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();

                        for (int col = 1; col < colCount; col++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, col].Value.ToUpper()))
                            {
                                taxColIndex.Add(col);
                            }
                        }
                    }

                    foreach (int index in taxColIndex)
                    {
                        // One validation object per matching column, taken from the cell at row
                        // actualDataStartRow - 1.
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, index].DataValidation;

                        var ledgerNames = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();

                        // The hidden list sheet is created only if absent, then cleared and
                        // refilled for each matching column.
                        if (workbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TAX_LEDGERS");
                        }

                        IWorksheet taxLedgers = workbook.Worksheets["TAX_LEDGERS"];
                        taxLedgers.Clear();
                        taxLedgers.Visibility = WorksheetVisibility.Hidden;
                        if (ledgerNames.Count > 0)
                        {
                            // The range is sized to one column and as many rows as there are
                            // names. Each name is then written by row number counting from 1.
                            IRange range = taxLedgers.Range[1, 1, ledgerNames.Count, 1];
                            int rowIncrement = 0;
                            foreach (string name in ledgerNames)
                            {
                                range[++rowIncrement, 1].Value = name;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            // The list source is the used range of the hidden sheet, which holds
                            // only the names written just above.
                            dataValidation.DataRange = taxLedgers.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }

                    }
                    // Saved even when there are no tax columns, so an empty, hidden TAX_LEDGERS
                    // sheet can still be added to the template.
                    workbook.SaveAs(CsvTemplateFilePath);

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting tax dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds a supplier dropdown to every data row of the "Supplier_Name" column, listed from
        /// the hidden PURCHASE_PARTYNAME_LEDGERS sheet. It returns early when ledgersMap has no
        /// "PurchasePartyNameLedgers" entry.
        /// </summary>
        private void SetSupplierNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    return;
                }

                using (var excelEngine = new ExcelEngine())
                {

                    var application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    var workbook = application.Workbooks[0];
                    var worksheet = workbook.Worksheets[0];

                    // Holds the live grid's row count and is used below as both the scan guard and
                    // the last row of the validated range.
                    int lastColIndex = purchaseSpreadSheet.ActiveGrid.RowCount;
                    int supplierNameColIndex = -1;
                    if (lastColIndex > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();

                        for (int col = 1; col < colCount; col++)
                        {
                            // Unlike the category scans, this one reads the header row at
                            // actualDataStartRow - 1. It stops at the first match, so only the
                            // leftmost Supplier_Name column is used.
                            if ("Supplier_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, col].Value.ToUpper()))
                            {
                                supplierNameColIndex = col;
                                break;
                            }
                        }
                    }
                    if (supplierNameColIndex != -1)
                    {
                        // The range runs from actualDataStartRow down to lastColIndex. For
                        // example, a start row of 3 and a grid of 50 rows covers rows 3–50 of the
                        // supplier column.
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow, supplierNameColIndex, lastColIndex, supplierNameColIndex].DataValidation;

                        var ledgerNames = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();

                        if (workbook.Worksheets.Where(w => "PURCHASE_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_PARTYNAME_LEDGERS");
                        }

                        IWorksheet purchaseLedger = workbook.Worksheets["PURCHASE_PARTYNAME_LEDGERS"];
                        purchaseLedger.Clear();
                        // Hidden so the list source does not show up as a visible tab in the
                        // template.
                        purchaseLedger.Visibility = WorksheetVisibility.Hidden;

                        if (ledgerNames.Count > 0)
                        {
                            IRange range = purchaseLedger.Range;
                            int rowIncrement = 0;
                            foreach (string name in ledgerNames)
                            {
                                range[++rowIncrement, 1].Value = name;
                            }

                            // No ErrorStyle is set here, so the validation keeps whatever style
                            // the range already has.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = purchaseLedger.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }

                    // Saved whether or not a supplier column was found.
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
        /// Fills inputLedgers["Purchase"] with the row-2 ledger names of every column whose row-1
        /// category is "Purchase", ignoring case. It reads the template without saving it.
        /// </summary>
        private void SetInputPurchaseLedgers()
        {
            try
            {
                List<string> purchaseInputLedgers = new List<string>();

                using (var excelEngine = new ExcelEngine())
                {

                    var application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet newWorkSheet = application.Workbooks[0].Worksheets[0];
                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int colCount = newWorkSheet.UsedRange.Columns.Count();

                        for (int col = 1; col < colCount; col++)
                        {
                            if ("Purchase".ToUpper().Equals(newWorkSheet.Range[1, col].Value.ToUpper()))
                            {
                                purchaseInputLedgers.Add(newWorkSheet.Range[2, col].Value);
                            }
                        }
                    }
                    inputLedgers["Purchase"] = purchaseInputLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input purchase ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds purchase ledger dropdowns to the cell just above the first data row of each
        /// "Purchase" column. It returns early without a "PurchaseLedger" entry in ledgersMap.
        /// </summary>
        private void SetPurchaseLedgerNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    return;
                }

                List<int> purchaseColIndex = new List<int>();

                using (var excelEngine = new ExcelEngine())
                {

                    var application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    var workbook = application.Workbooks[0];
                    var worksheet = workbook.Worksheets[0];

                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();

                        for (int col = 1; col < colCount; col++)
                        {
                            if ("Purchase".ToUpper().Equals(worksheet.Range[1, col].Value.ToUpper()))
                            {
                                purchaseColIndex.Add(col);
                            }
                        }
                    }

                    // Unlike the expense and tax versions, the list sheet is built once, before
                    // the column loop, and all matching columns share it.
                    List<string> ledgerNames = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                    ledgerNames.Sort();

                    // Checks the name before creating the sheet, since the template may already
                    // carry PURCHASE_LEDGERS from an earlier save.
                    if (workbook.Worksheets.Where(w => "PURCHASE_LEDGERS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("PURCHASE_LEDGERS");
                    }

                    IWorksheet purchaseLedger = workbook.Worksheets["PURCHASE_LEDGERS"];
                    // The sheet is cleared and hidden even when there are no ledgers. With none,
                    // the loop below leaves every validation unchanged.
                    purchaseLedger.Clear();
                    purchaseLedger.Visibility = WorksheetVisibility.Hidden;
                    if (ledgerNames.Count > 0)
                    {
                        IRange range = purchaseLedger.Range;
                        int rowIncrement = 0;
                        foreach (string name in ledgerNames)
                        {
                            range[++rowIncrement, 1].Value = name;
                        }
                    }


                    // Each purchase column found in row 1 is pointed at the same hidden list
                    // range.
                    foreach (int index in purchaseColIndex)
                    {
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, index].DataValidation;
                        if (ledgerNames.Count > 0)
                        {
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = purchaseLedger.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }

                    // Persists the template so later loads see the updated list and validations.
                    workbook.SaveAs(CsvTemplateFilePath);

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the live purchase spreadsheet, including any validations applied to it, to the
        /// given path. Failures are logged and rethrown.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                purchaseSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs after new ledgers are created elsewhere. It reloads only the ledgersMap entries
        /// that already exist, so a category that was never loaded stays absent. It then rebuilds
        /// the template dropdowns and re-runs the supplier highlighting and input-ledger checks.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                // A fresh LedgerBL is made for each entry refreshed. Each call replaces the whole
                // list under its key.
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

                // These run one after another. Each loads the template saved by the one before, so
                // each method's changes survive into the next save.
                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                HighlightMissingSupplierNames();

                // Runs last so its checks see the refreshed ledgersMap and rebuilt dropdowns.
                ValidationInputLedgers();

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows the result row count and the sum of the "Total" column on the form's labels. It
        /// does nothing while ResultDataTable is null.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();
                    decimal totalAmount = 0;
                    // Without a Total column the amount stays 0 and is still shown.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            // Blank and unparseable cells are skipped rather than failing. For
                            // example, "100.50", "", "abc" and "20" sum to 120.50. Parsing follows
                            // the current culture.
                            if (dr["Total"] != null && !string.IsNullOrWhiteSpace(dr["Total"].ToString())
                            && decimal.TryParse(dr["Total"].ToString(), out decimal amount))
                            {
                                totalAmount = totalAmount + amount;
                            }
                        }
                    }

                    // The summed decimal is formatted for display by stringUtility before it is
                    // shown.
                    string formatedTotalAmount = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + formatedTotalAmount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// On the live sheet, applies decimal-only validation to every data cell between the
        /// Narration column (exclusive) and the Total column (inclusive). It stops with an error
        /// message if either column is not found.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // The column count comes from the used range, and header text is read from
                // Rows[1]. That is the same row GetPurchaseLedgersFromSheet takes ledger names
                // from.
                int colCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int col = 0; col < colCount; col++)
                {
                    // Rows[...].Columns is indexed from 0, so col + 1 turns it into the 1-based
                    // column number used by Range. There is no break, so the last matching header
                    // wins.
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        totalColumnIndex = col + 1;
                    }

                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        narrationColumnIndex = col + 1;
                    }
                }
                // These checks rely on both fields holding -1 before the scan when a column is
                // absent.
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

                // For example, Narration at column 8 and Total at 15 put validation on columns 9
                // through 15, Total itself included.
                for (int colIndex = narrationColumnIndex + 1; colIndex <= totalColumnIndex; colIndex++)
                {
                    // Rows run from actualDataStartRow through the grid's row count inclusive, one
                    // validation per cell.
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        IDataValidation dataVAl = purchaseSpreadSheet.ActiveSheet.Range[row, colIndex].DataValidation;

                        // Stop style rejects non-numeric entries with the error box. The
                        // comparison against Decimal.MinValue lets any number through, so only the
                        // type is enforced.
                        dataVAl.AllowType = ExcelDataType.Decimal;
                        dataVAl.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataVAl.ErrorBoxTitle = "Error";
                        dataVAl.ErrorStyle = ExcelErrorStyle.Stop;
                        dataVAl.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataVAl.FirstFormula = Decimal.MinValue.ToString();
                        dataVAl.ShowPromptBox = true;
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
        /// Applies the invoice date validation and then the ledger column validation to the live
        /// sheet, only when its grid has rows.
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
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the 1-based column just after the last "Purchase" column in the first header
        /// row, matching case exactly. For example, matches at 0-based positions 3 and 4 give index
        /// 5 and a result of 6.
        /// </summary>
        private int GetLastPurchaseLedgerIndex()
        {
            try
            {
                int index = -1;

                // An empty used range returns -1. A sheet with no "Purchase" header returns 0,
                // because -1 + 1 is returned below.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return index;
                }

                int colCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int col = 0; col < colCount; col++)
                {
                    if ("Purchase".Equals(purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[col].DisplayText))
                    {
                        index = col + 1;
                    }
                }
                // Adding 1 moves from the last purchase column to the one right after it.
                return index + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last purchase ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works the same way as GetLastPurchaseLedgerIndex for "Duties and Taxes" headers. It
        /// returns -1 for an empty sheet, 0 when no header matches, and otherwise the 1-based
        /// column after the last match.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int index = -1;

                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return index;
                }

                int colCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int col = 0; col < colCount; col++)
                {
                    if ("Duties and Taxes".Equals(purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[col].DisplayText))
                    {
                        index = col + 1;
                    }
                }
                return index + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lists the ledger names in Rows[1] under each exact "Purchase" header in Rows[0], in
        /// column order. An empty sheet gives an empty list, and duplicate names are kept.
        /// </summary>
        private List<string> GetPurchaseLedgersFromSheet()
        {
            try
            {
                List<string> purchaseLedgers = new List<string>();
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;

                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return purchaseLedgers;
                }

                int colCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int col = 0; col < colCount; col++)
                {
                    // The name is read as display text, so it is the formatted text shown in the
                    // cell.
                    if ("Purchase".Equals(purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[col].DisplayText))
                    {
                        purchaseLedgers.Add(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText);
                    }
                }
                return purchaseLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting purchase ledgers from sheets. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like GetPurchaseLedgersFromSheet but collects names under "Duties and Taxes"
        /// headers. It returns an empty list for an empty sheet or when nothing matches.
        /// </summary>
        private List<string> GetTaxLedgersFromSheet()
        {
            try
            {
                List<string> taxLedgers = new List<string>();
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;

                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxLedgers;
                }

                int colCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int col = 0; col < colCount; col++)
                {
                    // Matching here is case-sensitive, unlike the template scans, which upper-case
                    // both sides.
                    if ("Duties and Taxes".Equals(purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[col].DisplayText))
                    {
                        taxLedgers.Add(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText);
                    }
                }
                return taxLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting purchase ledgers from sheets. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


    }
}
