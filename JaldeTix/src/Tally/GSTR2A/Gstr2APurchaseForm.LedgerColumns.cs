/*
 * Keeps the purchase import sheet and its Excel template in step with the ledger lists the form
 * holds. Several methods open the workbook at CsvTemplateFilePath with Syncfusion XlsIO and find
 * columns by the group name in header row 1, with the ledger name in row 2. Some of them only
 * record those names in inputLedgers. Others write a sorted ledger list to a hidden sheet, point a
 * list validation at it and save the workbook back to the same path. Other methods work on the
 * live purchaseSpreadSheet control: they fill the summary labels, put decimal validation on amount
 * cells, and read ledger names or column positions from its first two rows.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Utility;
using BusinessEntity;
using Utility.Interface;
using BusinessLayer;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Spreadsheet;

namespace JaldeTix.Tally.GSTR2A
{
    public partial class Gstr2APurchaseForm : Form
    {
        /// <summary>
        /// Fills the two summary labels from ResultDataTable: the row count, and the sum of each
        /// Total cell that parses as a decimal. Blank or unparseable cells are skipped, so Total
        /// values 120.50, "", "abc" and 79.50 give a count of 4 and an amount of 200. A missing
        /// Total column leaves the amount at 0, and a null table leaves both labels as they were.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();
                    
                    decimal totalAmount = 0;
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row["Total"] != null && !String.IsNullOrWhiteSpace(row["Total"].ToString()))
                            {
                                decimal amount;
                                // TryParse uses the current culture, so digit grouping and the
                                // decimal separator in the cell text must match it, or the value
                                // is silently left out of the sum.
                                bool isParsed = decimal.TryParse(row["Total"].ToString(), out amount);
                                if (isParsed)
                                {
                                    totalAmount += amount;
                                }
                            }
                        }
                    }
                    
                    // The sum is formatted by stringUtility, so the currency layout comes from
                    // that helper and not from a plain ToString.
                    String totalAmountStr = this.stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + totalAmountStr;
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception detail and rethrows, so the caller still sees the
                // failure; the other methods here follow the same pattern.
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rebuilds inputLedgers["Expenses / Income"] from the template file, not from the grid.
        /// Each scanned column whose row-1 header matches "Expenses / Income", ignoring case,
        /// contributes the ledger name found in row 2 of that column. The template is only read
        /// here and is never saved.
        /// </summary>
        private void SetInputExpenseLedgers()
        {
            try
            {
                List<string> inputLedgers = new List<string>();
                // Disposing the engine at the end of the using block also closes the workbook
                // opened from the template path.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Workbooks.Add with a path opens that file, so workbook 0 is the template and
                    // its first worksheet is the one carrying the group and ledger headers.
                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateSheet = workbook.Worksheets[0];

                    // The grid's row count only gates the scan; the headers are read from the
                    // template. An empty grid therefore stores an empty list and discards any
                    // earlier names.
                    if (this.purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = templateSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < (columnCount); columnIndex++)
                        {
                            // Both sides are uppercased, so "EXPENSES / INCOME" or "expenses /
                            // income" in the template header also match.
                            if ("Expenses / Income".ToUpper().Equals(templateSheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                // Row 2 holds the ledger under its group header; a column headed
                                // "Expenses / Income" over "Freight" adds "Freight".
                                inputLedgers.Add(templateSheet.Range[2, columnIndex].Value);
                            }
                        }
                    }
                    // The key is overwritten, not merged, so repeated calls do not pile up
                    // duplicate names.
                    this.inputLedgers["Expenses / Income"] = inputLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Does the same header scan as SetInputExpenseLedgers and also turns each expense column's
        /// cell above actualDataStartRow into a dropdown of the current ExpenseLedgers names. It
        /// then saves the template back over CsvTemplateFilePath. Without an ExpenseLedgers entry
        /// in ledgersMap it returns before opening the file, and inputLedgers keeps its previous
        /// value.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                if (!this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                // Collected during the header scan so that validations can be attached once the
                // scan is finished.
                List<int> expenseColumnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateSheet = workbook.Worksheets[0];

                    List<string> inputLedgers = new List<string>();
                    if (this.purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = templateSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < (columnCount); columnIndex++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(templateSheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                expenseColumnIndexes.Add(columnIndex);
                                inputLedgers.Add(templateSheet.Range[2, columnIndex].Value);
                            }
                        }
                    }
                    this.inputLedgers["Expenses / Income"] = inputLedgers;

                    // Sheet setup sits inside this loop. With several expense columns, the hidden
                    // sheet is cleared and refilled once per column with the same sorted list.
                    // With no expense column it is never created.
                    foreach (var expenseCol in expenseColumnIndexes)
                    {
                        // The validation targets one cell per column, the cell one row above
                        // actualDataStartRow, and not the data cells below it.
                        IDataValidation validation = templateSheet.Range[actualDataStartRow - 1, expenseCol].DataValidation;

                        // Names are sorted with the default string comparer, so dropdown order
                        // follows the current culture and not the order in ledgersMap.
                        List<string> expenseLedgerNames = this.ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        expenseLedgerNames.Sort();

                        // The sheet is created only when no worksheet has exactly this name, so a
                        // template saved by an earlier call reuses its sheet.
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet expenseSheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        // Clearing first removes names left from a longer earlier list; a shorter
                        // new list would otherwise keep stale entries at the bottom.
                        expenseSheet.Clear();
                        expenseSheet.Visibility = WorksheetVisibility.Hidden;

                        // With no ledger names the sheet stays empty and the cell's validation is
                        // not touched, so whatever validation the template already had remains.
                        if (expenseLedgerNames.Count > 0)
                        {
                            IRange masterRange = expenseSheet.Range;
                            int expenseRow = 0;
                            foreach (string expense in expenseLedgerNames)
                            {
                                // Pre-increment writes the first name to row 1, column A, so N
                                // names fill A1 to AN and the sheet's UsedRange is exactly that
                                // list.
                                masterRange[++expenseRow, 1].Value = expense;
                            }

                            // A User-type validation with a DataRange gives a list dropdown fed
                            // from the hidden sheet. With the error box off, typing a value that
                            // is not in the list is not blocked.
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = expenseSheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Saving back to the same template path means the later dropdown methods,
                    // which reopen this file, build on these changes.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs the same template header scan as SetInputExpenseLedgers for the "Duties and Taxes"
        /// group and replaces inputLedgers["Duties and Taxes"] with the row-2 names. The template
        /// is read but not saved.
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                List<string> inputLedgers = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateSheet = workbook.Worksheets[0];

                    if (this.purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = templateSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < (columnCount); columnIndex++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(templateSheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                inputLedgers.Add(templateSheet.Range[2, columnIndex].Value);
                            }
                        }
                    }
                    this.inputLedgers["Duties and Taxes"] = inputLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Attaches a dropdown of sorted TaxLedger names, kept on the hidden TAX_LEDGERS sheet, to
        /// the cell above actualDataStartRow in each "Duties and Taxes" column, then saves the
        /// template. Unlike SetExpenseDropdownValues it leaves inputLedgers alone. It does nothing
        /// when ledgersMap has no TaxLedger key.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                List<int> taxLedgerColumnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateSheet = workbook.Worksheets[0];
                    if (this.purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = templateSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < (columnCount); columnIndex++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(templateSheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                taxLedgerColumnIndexes.Add(columnIndex);
                            }
                        }
                    }

                    // As with expenses, the hidden sheet is cleared and refilled once per tax
                    // column and is never created when the template has no tax column.
                    foreach (var taxCol in taxLedgerColumnIndexes)
                    {
                        IDataValidation validation = templateSheet.Range[actualDataStartRow - 1, taxCol].DataValidation;

                        List<string> cgstLedgerNames = this.ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        cgstLedgerNames.Sort();

                        if (workbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TAX_LEDGERS");
                        }
                        IWorksheet taxSheet = workbook.Worksheets["TAX_LEDGERS"];
                        taxSheet.Clear();
                        taxSheet.Visibility = WorksheetVisibility.Hidden;

                        if (cgstLedgerNames.Count > 0)
                        {
                            // The range starts at A1 and spans one row per name in column A, and
                            // the loop below fills it from row 1 downward.
                            IRange cgstMasterRange = taxSheet.Range[1, 1, cgstLedgerNames.Count, 1];
                            int cgstRow = 0;
                            foreach (string cgst in cgstLedgerNames)
                            {
                                cgstMasterRange[++cgstRow, 1].Value = cgst;
                            }

                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = taxSheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Saved back to the template path so the next dropdown writer opens a file
                    // that already holds the tax list.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting tax dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Puts a dropdown of sorted PurchasePartyNameLedgers names on the data rows of the
        /// template's Supplier_Name column, then saves the template. Only the first matching column
        /// is used. The method returns early, without opening the file, when the ledger key is
        /// missing.
        /// </summary>
        private void SetSupplierNameDropdownValues()
        {
            try
            {
                if (!this.ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    return;
                }
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateSheet = workbook.Worksheets[0];

                    // endRow is the grid's row count, used as the last template row of the
                    // validation range. With actualDataStartRow 3 and 50 grid rows, the dropdown
                    // spans rows 3 to 50 of that column.
                    int endRow = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                    // -1 means no Supplier_Name header was found. It also stays -1 when the grid
                    // is empty, which skips the validation.
                    int supplierColumnIndex = -1;
                    if (endRow > 0)
                    {
                        int columnCount = templateSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < (columnCount); columnIndex++)
                        {
                            // The header is looked for in the row just above the data,
                            // actualDataStartRow - 1, and not in the group row 1 used by the
                            // ledger scans.
                            if ("Supplier_Name".ToUpper().Equals(templateSheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                supplierColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    if (supplierColumnIndex != -1)
                    {
                        // Unlike the other dropdowns, this validation covers the data cells
                        // themselves, from actualDataStartRow to endRow in a single column.
                        IDataValidation validation = templateSheet.Range[actualDataStartRow, supplierColumnIndex, endRow, supplierColumnIndex].DataValidation;

                        List<string> customerLedgerNames = this.ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name).ToList();
                        customerLedgerNames.Sort();

                        if (workbook.Worksheets.Where(w => "PURCHASE_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_PARTYNAME_LEDGERS");
                        }
                        IWorksheet partyNameLedgersSheet = workbook.Worksheets["PURCHASE_PARTYNAME_LEDGERS"];
                        partyNameLedgersSheet.Clear();
                        partyNameLedgersSheet.Visibility = WorksheetVisibility.Hidden;

                        if (customerLedgerNames.Count > 0)
                        {
                            IRange masterRange = partyNameLedgersSheet.Range;
                            int customerRow = 0;
                            foreach (string customer in customerLedgerNames)
                            {
                                masterRange[++customerRow, 1].Value = customer;
                            }
                            // The error box is switched off, so a supplier name not in the list
                            // can still be typed.
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = partyNameLedgersSheet.UsedRange;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ShowErrorBox = false;
                        }
                    }

                    // Reached even when no Supplier_Name column was found; the template is then
                    // saved without a supplier dropdown.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs the same template header scan for the "Purchase" group and replaces
        /// inputLedgers["Purchase"] with the row-2 ledger names. The template is read but not
        /// saved.
        /// </summary>
        private void SetInputPurchaseLedgers()
        {
            try
            {
                List<string> inputLedgers = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateSheet = workbook.Worksheets[0];

                    if (this.purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = templateSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < (columnCount); columnIndex++)
                        {
                            if ("Purchase".ToUpper().Equals(templateSheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                inputLedgers.Add(templateSheet.Range[2, columnIndex].Value);
                            }
                        }
                    }
                    this.inputLedgers["Purchase"] = inputLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input purchase ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Gives the cell above actualDataStartRow in each "Purchase" column a dropdown of sorted
        /// PurchaseLedger names. Unlike the expense and tax versions, the hidden PURCHASE_LEDGERS
        /// sheet is created, cleared and filled once, before the column loop. It therefore exists
        /// and is saved even when the template has no Purchase column.
        /// </summary>
        private void SetPurchaseLedgerNameDropdownValues()
        {
            try
            {
                if (!this.ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    return;
                }
                List<int> purchaseColumnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet templateSheet = workbook.Worksheets[0];

                    if (this.purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = templateSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < (columnCount); columnIndex++)
                        {
                            if ("Purchase".ToUpper().Equals(templateSheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                purchaseColumnIndexes.Add(columnIndex);
                            }
                        }
                    }

                    // The sorted list is built once and shared by every Purchase column's
                    // validation.
                    List<string> customerLedgerNames = this.ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                    customerLedgerNames.Sort();

                    if (workbook.Worksheets.Where(w => "PURCHASE_LEDGERS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("PURCHASE_LEDGERS");
                    }
                    IWorksheet purchaseLedgersSheet = workbook.Worksheets["PURCHASE_LEDGERS"];
                    purchaseLedgersSheet.Clear();
                    purchaseLedgersSheet.Visibility = WorksheetVisibility.Hidden;

                    if (customerLedgerNames.Count > 0)
                    {
                        IRange masterRange = purchaseLedgersSheet.Range;
                        int customerRow = 0;
                        foreach (string customer in customerLedgerNames)
                        {
                            masterRange[++customerRow, 1].Value = customer;
                        }
                    }

                    // Each Purchase column gets the same DataRange. An empty ledger list leaves
                    // the existing validation as it is, even though the hidden sheet has already
                    // been cleared.
                    foreach (var purchaseLedgerCol in purchaseColumnIndexes)
                    {
                        IDataValidation validation = templateSheet.Range[actualDataStartRow - 1, purchaseLedgerCol].DataValidation;
                        if (customerLedgerNames.Count > 0)
                        {
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = purchaseLedgersSheet.UsedRange;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ShowErrorBox = false;
                        }
                    }
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the current contents of the live spreadsheet control to inputFilePath. Failures
        /// are logged and rethrown.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                this.purchaseSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs after a ledger has been created. It reloads from LedgerBL only the lists this form
        /// already holds in ledgersMap, so keys absent at load time stay absent. It then rewrites
        /// the four template dropdowns in a fixed order; each opens the file the one before saved,
        /// so all four changes end up in the template. The highlighting and input-ledger checks run
        /// last, after ledgersMap and the template are refreshed. Any exception is logged and
        /// rethrown out of the handler.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    // Each call replaces the whole list stored under its key, not just the new
                    // ledger.
                    ILedgerBL ledgerBl = new LedgerBL();
                    this.ledgersMap["PurchasePartyNameLedgers"] = ledgerBl.GetPurchaseLedgerForPartyName();
                }

                if (ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ILedgerBL ledgerBl = new LedgerBL();
                    this.ledgersMap["PurchaseLedger"] = ledgerBl.GetPurchaseLedgerNames();
                }

                if (this.ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ILedgerBL ledgerBl = new LedgerBL();
                    this.ledgersMap["PurchaseAndExpenseLedger"] = ledgerBl.GetAllPurchaseLedgerNames();
                }

                if(this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL ledgerBl = new LedgerBL();
                    this.ledgersMap["ExpenseLedgers"] = ledgerBl.GetAllExpenseLedgers();
                }

                if(this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL ledgerBl = new LedgerBL();
                    this.ledgersMap["TaxLedger"] = ledgerBl.GetAllTaxesLedgers();
                }

                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();

                HighlightMissingSupplierNames();
                ValidationInputLedgers();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Puts decimal validation on the amount cells of the live grid: every column after
        /// Narration up to and including Total, over the data rows. Headers are looked for in
        /// Rows[1], the second sheet row, where ledger names sit. Each header's 0-based position is
        /// stored 1-based in totalColumnIndex or narrationColumnIndex. If either field is -1 after
        /// the scan, an error message is shown and no validation is set.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int endRow = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                if (this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Width comes from the used range's second row; because the used range is
                // rectangular, this is the number of used columns.
                int totalColumnsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumnsCount; columnIndex++)
                {
                    // Exact, case-sensitive match on the displayed text. If a header repeats, the
                    // last occurrence wins because the loop keeps overwriting the field.
                    if ("Total".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                    if ("Narration".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                }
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
                // Example: Narration at 0-based position 4 and Total at 8 give fields 5 and 9, so
                // columns 6 to 9 are validated, with Total included and Narration excluded.
                for (int columnIndex = narrationColumnIndex + 1; columnIndex <= totalColumnIndex; columnIndex++)
                {
                    // Rows run from actualDataStartRow through endRow inclusive, endRow being the
                    // grid's row count.
                    for (int index = actualDataStartRow; index < (endRow + 1); index++)
                    {
                        IDataValidation validation = this.purchaseSpreadSheet.ActiveSheet.Range[index, columnIndex].DataValidation;
                        // A Decimal type with GreaterOrEqual decimal.MinValue accepts any number,
                        // so the rule only rejects non-numeric text. Stop style blocks such
                        // entries behind the error box.
                        validation.AllowType = ExcelDataType.Decimal;
                        validation.ErrorBoxText = "Only Decimal Values are allowed.";
                        validation.ErrorBoxTitle = "Error";
                        validation.ErrorStyle = ExcelErrorStyle.Stop;
                        validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        validation.FirstFormula = decimal.MinValue.ToString();
                        validation.ShowPromptBox = true;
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
        /// Applies the invoice-date validation and then the ledger amount validation, only when the
        /// grid has rows; on an empty grid neither runs.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (this.purchaseSpreadSheet.ActiveGrid.RowCount > 0)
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
        /// Returns the 1-based column just after the last column whose first-row header is exactly
        /// "Purchase". For example, "Purchase" at 0-based positions 3 and 4 sets the local to 5,
        /// and the method returns 6. With no such header it returns 0 (-1 + 1); with an empty used
        /// range it returns -1. Callers must tell both apart from a real column.
        /// </summary>
        private int GetLastPurchaseLedgerIndex()
        {
            try
            {
                int purchaseColStartIndex = -1;
                if (this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return purchaseColStartIndex;
                }
                int columnCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < (columnCount); columnIndex++)
                {
                    // Rows[0] is the first sheet row, which holds the ledger group names. The
                    // match here is exact and case-sensitive, unlike the uppercased matching done
                    // against the template.
                    if ("Purchase".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        purchaseColStartIndex = columnIndex + 1;
                    }
                }
                return purchaseColStartIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last purchase ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like GetLastPurchaseLedgerIndex for the "Duties and Taxes" group. It returns the
        /// 1-based column after the last tax column, 0 when there is none, and -1 when the used
        /// range is empty.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int purchaseColStartIndex = -1;
                if (this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return purchaseColStartIndex;
                }
                int columnCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < (columnCount); columnIndex++)
                {
                    if ("Duties and Taxes".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        purchaseColStartIndex = columnIndex + 1;
                    }
                }
                return purchaseColStartIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads purchase ledger names from the live grid, not the template. For each column whose
        /// first-row header is exactly "Purchase", the displayed text in the second row of that
        /// column is added, in column order. Duplicates are kept, and an empty used range gives an
        /// empty list.
        /// </summary>
        private List<String> GetPurchaseLedgersFromSheet()
        {
            try
            {
                List<string> purchaseLedgers = new List<string>();
                int endRow = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                if (this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return purchaseLedgers;
                }
                int totalColumnsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumnsCount; columnIndex++)
                {
                    if ("Purchase".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        purchaseLedgers.Add(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText);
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
        /// Works like GetPurchaseLedgersFromSheet for the "Duties and Taxes" group, returning the
        /// second-row ledger names under those headers in column order. It returns an empty list
        /// for an empty sheet.
        /// </summary>
        private List<String> GetTaxLedgersFromSheet()
        {
            try
            {
                List<string> taxLedgers = new List<string>();
                int endRow = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                if (this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxLedgers;
                }
                int totalColumnsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumnsCount; columnIndex++)
                {
                    if ("Duties and Taxes".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        taxLedgers.Add(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText);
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
