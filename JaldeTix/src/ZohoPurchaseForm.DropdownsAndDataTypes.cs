/*
 * Sets up purchase entry by editing an Excel template at CsvTemplateFilePath and the on-screen
 * purchaseSpreadSheet. Each dropdown setter opens the template with Syncfusion XlsIO and finds the
 * columns whose header matches a ledger category. It then writes the sorted names from ledgersMap
 * into a hidden helper sheet, points a list validation at that sheet, and saves the template over
 * itself. Setters called in a row therefore each start from the file the previous one saved. The
 * input-ledger readers store the names found under those headers in inputLedgers; other methods
 * fill summary labels and add date and decimal validations.
 */
using BusinessEntity;
using BusinessEntity.Interface;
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
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;

namespace JaldeTix
{
    public partial class ZohoPurchaseForm : Form
    {
        /// <summary>
        /// Adds a dropdown of rounding-off ledger names to each template column headed "Rounding
        /// Off". Without a "PurchaseRoundingOffLedgers" entry in ledgersMap it returns before the
        /// template is opened, so the file is left unchanged.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    return;
                }

                List<int> roundingOffColumnIndexes = new List<int>();
                // The engine is disposed when the using block ends, so the save must happen inside
                // it. The template is reopened from disk on every call rather than shared with the
                // other setters.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excelApp = excelEngine.Excel;
                    excelApp.DefaultVersion = ExcelVersion.Excel2016;
                    excelApp.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workBook = excelApp.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    // The guard checks the row count of the on-screen grid, not the template. With
                    // an empty grid no columns are collected, yet the template is still saved
                    // below.
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i <= colCount; i++)
                        {
                            // Headers are read from row 1 and compared after upper-casing both
                            // sides, so "rounding off" matches but a header with extra spaces does
                            // not. This loop runs up to and including colCount.
                            if ("Rounding Off".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                roundingOffColumnIndexes.Add(i);
                            }
                        }
                    }
                    foreach (int roundingOffColumnIndex in roundingOffColumnIndexes)
                    {
                        // The validation is attached to a single cell, one row above
                        // actualDataStartRow in the matching column, not to the data rows beneath
                        // it.
                        IDataValidation validation = worksheet.Range[this.actualDataStartRow - 1, roundingOffColumnIndex].DataValidation;
                        // The names are sorted with the default string comparer, so ["Zeta",
                        // "Alpha"] becomes ["Alpha", "Zeta"].
                        var expenseLedgers = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name).ToList();
                        expenseLedgers.Sort();
                        // The helper sheet is created only when no sheet has exactly this name,
                        // because a template saved by an earlier run may already contain it.
                        if (workBook.Worksheets.Where(w => "PURCHASE_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("PURCHASE_ROUNDING_OFF_LEDGERS");
                        }
                        IWorksheet ledgersSheet = workBook.Worksheets["PURCHASE_ROUNDING_OFF_LEDGERS"];
                        // Clearing first matters because the dropdown's source is this sheet's
                        // UsedRange: a shorter list written over a longer old one would otherwise
                        // keep stale names at the bottom. Every matching column reuses this sheet,
                        // so all matched cells end up sharing one list.
                        ledgersSheet.Clear();
                        ledgersSheet.Visibility = WorksheetVisibility.Hidden;
                        // With no names, the helper sheet stays empty and hidden in the saved
                        // template, and no validation is added.
                        if (expenseLedgers.Count > 0)
                        {
                            IRange ledgerIRange = ledgersSheet.Range;
                            int count = 0;
                            foreach (var expenseLedger in expenseLedgers)
                            {
                                // Pre-increment puts the first name in row 1, since XlsIO indexes
                                // from 1; ["Alpha", "Zeta"] fills A1 and A2.
                                ledgerIRange[++count, 1].Value = expenseLedger;
                            }
                            // The User type with DataRange set to the helper sheet's used cells
                            // (A1:A2 in the example) makes the cell a list dropdown. With the
                            // error box off, a typed value outside the list is still accepted.
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = ledgersSheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Overwrites the template so that the next setter, which reopens it from disk,
                    // starts from these changes.
                    workBook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its details and rethrown unchanged, so the caller
                // still sees the failure.
                _logger.Error($"Exception while setting expense dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Stores, under the "Expenses / Income" key of inputLedgers, the row-2 name below each
        /// row-1 header reading "Expenses / Income", in column order. The template is read but
        /// never saved. With an empty grid the key still gets an empty list, replacing any earlier
        /// value.
        /// </summary>
        private void SetInputExpenseLedgers()
        {
            try
            {
                List<string> expenseLedgers = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excelApp = excelEngine.Excel;
                    excelApp.DefaultVersion = ExcelVersion.Excel2016;
                    excelApp.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workBook = excelApp.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < colCount; i++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                // Row 2 holds the ledger name for each category column. For
                                // example, two such headers with "Freight" and "Packing" beneath
                                // them give ["Freight", "Packing"].
                                expenseLedgers.Add(worksheet.Range[2, i].Value);
                            }
                        }
                    }
                    this.inputLedgers["Expenses / Income"] = expenseLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting input expense ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs the same column search as SetInputExpenseLedgers and also refreshes
        /// inputLedgers["Expenses / Income"]. It then gives each expense column a dropdown of
        /// ledgersMap["ExpenseLedgers"] names from a hidden "EXPENSE_LEDGERS" sheet and saves the
        /// template.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                List<int> expenseColumnIndexes = new List<int>();
                List<string> expenseLedgerNamesAsPerHeaders = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excelApp = excelEngine.Excel;
                    excelApp.DefaultVersion = ExcelVersion.Excel2016;
                    excelApp.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workBook = excelApp.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < colCount; i++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                expenseColumnIndexes.Add(i);
                                // The index and the name are added together, so the two lists stay
                                // aligned position by position.
                                expenseLedgerNamesAsPerHeaders.Add(worksheet.Range[2, i].Value);
                            }
                        }
                    }
                    // Assigned even when nothing matched, so a later reader sees an empty list
                    // rather than names left from an earlier call.
                    this.inputLedgers["Expenses / Income"] = expenseLedgerNamesAsPerHeaders;
                    foreach (int expenseLedgerColumnIndex in expenseColumnIndexes)
                    {
                        // Same single-cell placement as the rounding-off dropdown: the cell above
                        // the first data row in each expense column.
                        IDataValidation validation = worksheet.Range[actualDataStartRow - 1, expenseLedgerColumnIndex].DataValidation;
                        var expenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        expenseLedgers.Sort();
                        if (workBook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet ledgersSheet = workBook.Worksheets["EXPENSE_LEDGERS"];
                        ledgersSheet.Clear();
                        ledgersSheet.Visibility = WorksheetVisibility.Hidden;
                        if (expenseLedgers.Count > 0)
                        {
                            IRange ledgerIRange = ledgersSheet.Range;
                            int count = 0;
                            foreach (var expenseLedger in expenseLedgers)
                            {
                                ledgerIRange[++count, 1].Value = expenseLedger;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = ledgersSheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    workBook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting expense dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Mirrors SetInputExpenseLedgers for "Duties and Taxes" headers. It stores the row-2 tax
        /// ledger names under that key of inputLedgers without changing the template.
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                List<string> taxLedgers = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excelApp = excelEngine.Excel;
                    excelApp.DefaultVersion = ExcelVersion.Excel2016;
                    excelApp.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workBook = excelApp.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < colCount; i++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                taxLedgers.Add(worksheet.Range[2, i].Value);
                            }
                        }
                    }
                    this.inputLedgers["Duties and Taxes"] = taxLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting input tax ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Gives each "Duties and Taxes" column a dropdown of ledgersMap["TaxLedger"] names from a
        /// hidden "TAX_LEDGERS" sheet, then saves the template. It returns without touching the
        /// file when that key is missing.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                List<int> taxColumnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excelApp = excelEngine.Excel;
                    excelApp.DefaultVersion = ExcelVersion.Excel2016;
                    excelApp.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workBook = excelApp.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < colCount; i++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                taxColumnIndexes.Add(i);
                            }
                        }
                    }
                    foreach (int taxColumnIndex in taxColumnIndexes)
                    {
                        IDataValidation validation = worksheet.Range[actualDataStartRow - 1, taxColumnIndex].DataValidation;
                        var taxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        taxLedgers.Sort();
                        if (workBook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("TAX_LEDGERS");
                        }
                        IWorksheet ledgersSheet = workBook.Worksheets["TAX_LEDGERS"];
                        ledgersSheet.Clear();
                        ledgersSheet.Visibility = WorksheetVisibility.Hidden;
                        if (taxLedgers.Count > 0)
                        {
                            // The range is sized to the list and starts at A1, so the counter
                            // writes names to A1, A2 and so on. The dropdown still takes its
                            // source from the sheet's UsedRange.
                            IRange ledgerIRange = ledgersSheet.Range[1, 1, taxLedgers.Count, 1];
                            int count = 0;
                            foreach (var taxLedger in taxLedgers)
                            {
                                ledgerIRange[++count, 1].Value = taxLedger;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = ledgersSheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    workBook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting tax dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Gives the Supplier_Name column a dropdown of names from
        /// ledgersMap["PurchasePartyNameLedgers"]. Unlike the ledger setters, it uses only the
        /// first matching column and reads headers from the row above actualDataStartRow. Its
        /// validation also covers the data rows rather than one cell.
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
                    IApplication excelApp = excelEngine.Excel;
                    excelApp.DefaultVersion = ExcelVersion.Excel2016;
                    excelApp.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workBook = excelApp.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    // The row count comes from the on-screen grid and is reused below as the last
                    // row of the validated range.
                    int rows = purchaseSpreadSheet.ActiveGrid.RowCount;
                    // -1 marks "not found". The validation block is then skipped, though the
                    // template is still saved.
                    int supplierNameColumnIndex = -1;
                    if (rows > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < colCount; i++)
                        {
                            if ("Supplier_Name".ToUpper()
                                .Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                supplierNameColumnIndex = i;
                                break;
                            }
                        }
                    }
                    if (supplierNameColumnIndex != -1)
                    {
                        // The range runs from actualDataStartRow to rows in the supplier column.
                        // For example, a start of 3 and 50 grid rows covers rows 3 to 50, so every
                        // data row gets the same dropdown.
                        IDataValidation validation = worksheet.Range[actualDataStartRow, supplierNameColumnIndex, rows, supplierNameColumnIndex].DataValidation;
                        var supplierNames = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name).ToList();
                        supplierNames.Sort();
                        if (workBook.Worksheets.Where(w => "PURCHASE_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("PURCHASE_PARTYNAME_LEDGERS");
                        }
                        IWorksheet ledgersSheet = workBook.Worksheets["PURCHASE_PARTYNAME_LEDGERS"];
                        ledgersSheet.Clear();
                        ledgersSheet.Visibility = WorksheetVisibility.Hidden;
                        if (supplierNames.Count > 0)
                        {
                            IRange ledgerIRange = ledgersSheet.Range;
                            int count = 0;
                            foreach(var supplierName in supplierNames)
                            {
                                ledgerIRange[++count, 1].Value = supplierName;
                            }
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = ledgersSheet.UsedRange;
                            // No ErrorStyle is set here. With the error box off, a supplier name
                            // outside the list can still be typed into a cell.
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ShowErrorBox = false;
                        }
                    }
                    workBook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting supplier name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Stores, under "Purchase" in inputLedgers, the row-2 names beneath each row-1 "Purchase"
        /// header. The template is read without being saved.
        /// </summary>
        private void SetInputPurchaseLedgers()
        {
            try
            {
                List<string> purchaseLedgers = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excelApp = excelEngine.Excel;
                    excelApp.DefaultVersion = ExcelVersion.Excel2016;
                    excelApp.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workBook = excelApp.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();
                        for(int i = 1; i < colCount; i++)
                        {
                            if ("Purchase".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                purchaseLedgers.Add(worksheet.Range[2, i].Value);
                            }
                        }
                    }
                    this.inputLedgers["Purchase"] = purchaseLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting input purchase ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Gives every "Purchase" column a dropdown of ledgersMap["PurchaseLedger"] names. Unlike
        /// the other setters, it fills the hidden "PURCHASE_LEDGERS" sheet once, before the column
        /// loop. That sheet is therefore created, cleared, filled and saved even when no column
        /// matches.
        /// </summary>
        private void SetPurchaseLedgerNameDropdownValues()
        {
            try
            {
                if(!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    return;
                }

                List<int> purchaseLedgerColumnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excelApp = excelEngine.Excel;
                    excelApp.DefaultVersion = ExcelVersion.Excel2016;
                    excelApp.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workBook = excelApp.Workbooks[0];
                    IWorksheet worksheet = workBook.Worksheets[0];
                    if(purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int colCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < colCount; i++)
                        {
                            if ("Purchase".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                purchaseLedgerColumnIndexes.Add(i);
                            }
                        }
                    }
                    var purchaseLedgers = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                    purchaseLedgers.Sort();
                    if (workBook.Worksheets.Where(w => "PURCHASE_LEDGERS".Equals(w.Name)).Count() == 0)
                    {
                        workBook.Worksheets.Create("PURCHASE_LEDGERS");
                    }
                    IWorksheet ledgersSheet = workBook.Worksheets["PURCHASE_LEDGERS"];
                    ledgersSheet.Clear();
                    ledgersSheet.Visibility = WorksheetVisibility.Hidden;
                    if (purchaseLedgers.Count > 0)
                    {
                        IRange purchaseLedgerIRange = ledgersSheet.Range;
                        int count = 0;
                        foreach(var purchaseLedger in purchaseLedgers)
                        {
                            purchaseLedgerIRange[++count, 1].Value = purchaseLedger;
                        }
                    }
                    // Each matching column gets a validation on the cell above the first data row,
                    // all pointing at the same helper list. With an empty list no validation is
                    // set.
                    foreach (int purchaseLedgerColumnIndex in purchaseLedgerColumnIndexes)
                    {
                        IDataValidation validation = worksheet.Range[actualDataStartRow - 1, purchaseLedgerColumnIndex].DataValidation;
                        if (purchaseLedgers.Count > 0)
                        {
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = ledgersSheet.UsedRange;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ShowErrorBox = false;
                        }
                    }
                    workBook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Writes the current contents of the on-screen spreadsheet to inputFilePath. Failures are
        /// logged and rethrown.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                purchaseSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving input sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// This event handler loads from Zoho, through the business-layer classes, each ledgersMap
        /// list that is not yet present. It then rebuilds the dropdowns and runs the two follow-up
        /// checks. Lists already in the map are kept as they are, not fetched again.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                IZohoContactBl zohContactBl = new ZohoContactBl();
                IZohoLedgerBl zohoLedgerBl = new ZohoLedgerBl();
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = zohoLedgerBl.GetAllPurchaseTaxesLedgers(this.ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap["PurchaseAndExpenseLedger"] = zohoLedgerBl.GetPurchaseAndExpenseLedger(this.ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = zohoLedgerBl.GetPurchaseLedgers(this.ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = zohContactBl.GetZohoContacts(this.ZohoConfiguration);
                }
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = zohoLedgerBl.GetExpenseLedgers(this.ZohoConfiguration);
                }
                // Order matters: each setter reopens and resaves the template, so these four run
                // one after another on the same file. Every key they check was ensured above, so
                // none of them returns at its key check. The last two calls run only after all
                // four dropdowns are saved.
                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                HighlightMissingSupplierNames();
                ValidationInputLedgers();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Fills the two summary labels from ResultDataTable: the row count, and the sum of its
        /// Total column formatted by stringUtility. When the table is null, both labels keep their
        /// old text.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    this.lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();
                    decimal total = 0;
                    // Without a Total column, the amount shown is the formatted zero.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            decimal lineTotal;
                            // Blank and unparsable cells are skipped rather than failing: totals
                            // "10.5", "", "n/a" and "4" sum to 14.5. TryParse uses the current
                            // culture, so the decimal separator follows the machine's settings.
                            if (dr["Total"] != null && !string.IsNullOrWhiteSpace(dr["Total"].ToString())
                                && decimal.TryParse(dr["Total"].ToString(), out lineTotal))
                            {
                                total = total + lineTotal;
                            }
                        }
                    }
                    string formattedTotalAmount = this.stringUtility.GetLocalCurrencyData(total);
                    this.lblTotalAmount.Text = "Total Amount: " + formattedTotalAmount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Finds the Narration and Total headers in row 1 of the active sheet. It then gives every
        /// data cell from the column after Narration through Total a decimal validation.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int rows = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                // A sheet with nothing in it has no headers to find, so the method stops there
                // without a message.
                if (this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Columns are counted from the first row of the used range. Columns[index] is
                // zero-based, so index + 1 gives the 1-based sheet column.
                int columns = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int index = 0; index < columns; index++)
                {
                    // Matching is exact and case-sensitive on the displayed text. With no break, a
                    // later duplicate header overrides an earlier one.
                    if ("Total".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.totalColumnIndex = index + 1;
                    }
                    if ("Narration".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.narrationColumnIndex = index + 1;
                    }
                }
                // -1 is read as "not found": the error is shown and the method returns without
                // setting any validation. Narration is checked first, so when both headers are
                // missing only its message appears.
                if (this.narrationColumnIndex == -1)
                {
                    this.ShowErrorMessage("Narration column does not exists.", true);
                    return;
                }
                if (this.totalColumnIndex == -1)
                {
                    this.ShowErrorMessage("Total column does not exists.", true);
                    return;
                }
                // With Narration in column 4 and Total in column 7, columns 5, 6 and 7 are
                // validated. Total itself is included and Narration is not.
                for (int index = this.narrationColumnIndex + 1; index <= this.totalColumnIndex; index++)
                {
                    // Rows run from actualDataStartRow up to the grid's row count inclusive, with
                    // one validation set per cell.
                    for (int row = this.actualDataStartRow; row < rows + 1; row++)
                    {
                        IDataValidation Validation = this.purchaseSpreadSheet.ActiveSheet.Range[row, index].DataValidation;
                        Validation.AllowType = ExcelDataType.Decimal;
                        Validation.ErrorBoxText = "Only Decimal Values are allowed.";
                        Validation.ErrorBoxTitle = "Error";
                        Validation.ErrorStyle = ExcelErrorStyle.Stop;
                        Validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Comparing against decimal.MinValue admits any decimal, so the Stop-style
                        // error appears only for non-numeric input. The bound is formatted with
                        // the current culture.
                        Validation.FirstFormula = decimal.MinValue.ToString();
                        Validation.ShowPromptBox = true;
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting ledger columns data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Finds the first "Invoice_Date" header in row 1. It then puts a Stop-style date
        /// validation on each cell of that column, from actualDataStartRow to the grid's row count.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                int rows = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                if (this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columns = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int index = 0; index < columns; index++)
                {
                    // The break keeps the first match if the header appears twice, unlike the
                    // Narration and Total search.
                    if ("Invoice_Date".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.invoiceDateColumnIndex = index + 1;
                        break;
                    }
                }
                // Same "not found" handling as the ledger columns: the message is shown and
                // nothing is validated.
                if (this.invoiceDateColumnIndex == -1)
                {
                    this.ShowErrorMessage("Invoice_Date column does not exists.", true);
                    return;
                }

                for (int row = this.actualDataStartRow; row < rows + 1; row++)
                {
                    IDataValidation Validation = this.purchaseSpreadSheet.ActiveSheet.Range[row, this.invoiceDateColumnIndex].DataValidation;
                    Validation.AllowType = ExcelDataType.Date;
                    Validation.ErrorBoxText = "Only Date values are allowed.";
                    Validation.ErrorBoxTitle = "Error";
                    Validation.ErrorStyle = ExcelErrorStyle.Stop;
                    Validation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // Comparing with serial 1, the first spreadsheet date, accepts any valid date,
                    // so only non-date input is stopped.
                    Validation.FirstFormula = "1";
                    Validation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting invoice date column data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Applies both column validations to the live sheet, the date column first, but only when
        /// the grid has rows.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                // Each called method shows its own message and returns when its column is missing.
                // A missing Invoice_Date column therefore does not stop the ledger-column
                // validations.
                if (this.purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    this.SetInvoiceDateColumnDataType();
                    this.SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting data type on sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
