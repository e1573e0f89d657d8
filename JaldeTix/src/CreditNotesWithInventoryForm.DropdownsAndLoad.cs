/*
 * Prepares the spreadsheet template for credit notes with inventory and loads it into the form's
 * spreadsheet control. Each dropdown method opens the workbook at CsvTemplateFilePath with the
 * Syncfusion XlsIO engine and finds its column by a header caption. It then writes a sorted list
 * of values into a hidden sheet, points an in-cell list validation at that sheet, and saves the
 * workbook back to the same path. Each later method therefore starts from the file the earlier one
 * saved. The Load handler runs the Populate and map-building calls first, then the dropdown
 * methods in a fixed order, and only then opens the finished file in the grid. Other helpers build
 * GSTIN lookups from party ledgers, drop cached ledger lists, trim text in chosen columns and
 * drive the progress bar.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace JaldeTix
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        #region Methods
        /// <summary>
        /// Adds a list dropdown to the Inventory_Name column, fed from a hidden STOCK_NAMES sheet.
        /// The header is looked up in row actualDataStartRow - 1, and the validation covers rows
        /// actualDataStartRow through the grid's RowCount of that column. For example, with a data
        /// start row of 3, a RowCount of 50 and the header in column 4, the range is rows 3 to 50
        /// of column 4. When no header matches, nothing is added, but the file is still saved.
        /// </summary>
        private void SetInventoryNameDropdownValues()
        {
            try
            {
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    // Each dropdown method builds its own engine and workbook inside a using
                    // block, so the engine is disposed before the next method reopens the same
                    // file.
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2013;
                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    var workbook = application.Workbooks[0];
                    var worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();
                    int startRow = actualDataStartRow;
                    // The grid's RowCount sets the last row of the validated range, and a count of
                    // zero skips the header search altogether.
                    int noOfRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int inventoryNameColumn = -1;
                    if (noOfRows > 0)
                    {
                        int noOfColumns = worksheet.UsedRange.Columns.Count();
                        for (int column = 1; column < noOfColumns; column++)
                        {
                            // Both sides are upper-cased, so the caption match ignores letter
                            // case. The break makes the first matching column win.
                            if ("Inventory_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, column].Value.ToUpper()))
                            {
                                inventoryNameColumn = column;
                                break;
                            }
                        }
                    }
                    if (inventoryNameColumn != -1)
                    {
                        var billPartyNameCell = worksheet.Range[startRow, inventoryNameColumn, noOfRows, inventoryNameColumn];
                        var billPartyNameDataValidation = billPartyNameCell.DataValidation;
                        // The shared stockItems field is sorted in place, so other code on the
                        // form that reads it afterwards also sees the sorted order.
                        stockItems.Sort();
                        // The hidden list sheet is created once and then reused, because the
                        // template is saved back with it. Clear removes entries left from an
                        // earlier run, so a shorter list leaves no stale rows behind.
                        if (workbook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }
                        var stockItemNames = workbook.Worksheets["STOCK_NAMES"];
                        stockItemNames.Clear();
                        stockItemNames.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        // With no stock items the list sheet stays empty and hidden, and no
                        // validation is written on the column.
                        if (stockItems.Count > 0)
                        {
                            int statusNameRow = stockItemNames.UsedRange.Rows.Count();
                            var customerNameCell = stockItemNames.Range;
                            int cusomerRow = 0;
                            // Names go in column A and base units in column B, one item per row
                            // starting at row 1. Only column A feeds the dropdown.
                            foreach (var item in stockItems)
                            {
                                cusomerRow++;
                                customerNameCell[cusomerRow, 1].Value = item.Name;
                                customerNameCell[cusomerRow, 2].Value = item.BaseUnits;
                            }

                            // The row count is taken again after writing, so the list range runs
                            // from A1 down to the last item; three items give A1:A3.
                            statusNameRow = stockItemNames.UsedRange.Rows.Count();
                            billPartyNameDataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.List;
                            billPartyNameDataValidation.DataRange = stockItemNames.UsedRange[1, 1, statusNameRow, 1];
                            // With the error box off, values typed outside the list are not
                            // blocked, so the dropdown acts as a suggestion.
                            billPartyNameDataValidation.ShowErrorBox = false;
                            billPartyNameDataValidation.IsPromptBoxVisible = true;
                            billPartyNameDataValidation.ShowPromptBox = true;
                        }
                    }
                    // Saving to the same path is what carries this dropdown on to the next Set
                    // method and to the Open call in the Load handler.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds a list dropdown to the Inventory_UOM column, fed from a hidden STOCK_UNITS sheet.
        /// It uses the same header row and data row range as the inventory name dropdown. The
        /// header scan runs from column 1 through the used column count.
        /// </summary>
        private void SetInventoryUnitDropdownValues()
        {
            try
            {
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2013;
                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    var workbook = application.Workbooks[0];
                    var worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();
                    int startRow = actualDataStartRow;
                    int noOfRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int inventoryUnitColumn = -1;
                    if (noOfRows > 0)
                    {
                        int noOfColumns = worksheet.UsedRange.Columns.Count();
                        for (int column = 1; column <= noOfColumns; column++)
                        {
                            if ("Inventory_UOM".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, column].Value.ToUpper()))
                            {
                                inventoryUnitColumn = column;
                                break;
                            }
                        }
                    }
                    // The range is only built when the Inventory_UOM header was found; otherwise
                    // no unit validation is written.
                    var billPartyNameCell = inventoryUnitColumn != -1 ? worksheet.Range[startRow, inventoryUnitColumn, noOfRows, inventoryUnitColumn] : null;
                    var billPartyNameDataValidation = billPartyNameCell != null ? billPartyNameCell.DataValidation : null;
                    // The list is sorted before Distinct runs. Distinct keeps first-seen order, so
                    // the deduplicated list stays sorted.
                    units.Sort();
                    if (workbook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("STOCK_UNITS");
                    }
                    var stockItemUnits = workbook.Worksheets["STOCK_UNITS"];
                    // The sheet is cleared and hidden even when the header is missing, so the
                    // saved template carries an emptied STOCK_UNITS sheet in that case.
                    stockItemUnits.Clear();
                    stockItemUnits.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                    // A missing header leaves the validation null, so no units are written and no
                    // dropdown is added.
                    if (billPartyNameDataValidation != null && units.Count > 0)
                    {
                        // The deduplicated list replaces the units field itself, not just a local
                        // copy.
                        units = units.Distinct().ToList();
                        int statusNameRow = stockItemUnits.UsedRange.Rows.Count();
                        // Units are written only when the cleared sheet reports no used rows. The
                        // count taken after writing sets the end of the list range, so five
                        // distinct units give A1:A5.
                        if (statusNameRow == 0)
                        {
                            var stockUnitCell = stockItemUnits.Range;
                            int unitRow = 0;
                            foreach (var item in units)
                            {
                                unitRow++;
                                stockUnitCell[unitRow, 1].Value = item;
                            }
                            statusNameRow = stockItemUnits.UsedRange.Rows.Count();
                        }

                        billPartyNameDataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.List;
                        billPartyNameDataValidation.DataRange = stockItemUnits.UsedRange[1, 1, statusNameRow, 1];
                        billPartyNameDataValidation.ShowErrorBox = false;
                        billPartyNameDataValidation.IsPromptBoxVisible = true;
                        billPartyNameDataValidation.ShowPromptBox = true;
                    }
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory unit dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Puts a ledger-name dropdown on the cell in row actualDataStartRow - 1 under every column
        /// whose row-1 caption is "Rounding Off". The list comes from the hidden
        /// SALES_ROUNDING_OFF_LEDGERS sheet. If ledgersMap has no SalesRoundingOffLedgers entry,
        /// the method returns before opening the template, so the file is not rewritten. Unlike the
        /// inventory dropdowns, every matching column is collected, not just the first one.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }
                List<int> roundingOffColumns = new List<int>();
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2013;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    var workbook = application.Workbooks[0];
                    var worksheet = workbook.Worksheets[0];
                    // The header search runs only when the grid has rows. An empty grid leaves the
                    // column list empty, and the workbook is saved back without new validation.
                    if (creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int noOfColumns = worksheet.UsedRange.Columns.Count();
                        // Captions are compared in row 1 without regard to letter case, and each
                        // match is kept, so one ledger list can serve several Rounding Off
                        // columns.
                        for (int column = 1; column < noOfColumns; column++)
                        {
                            if ("Rounding Off".ToUpper().Equals(worksheet.Range[1, column].Value.ToUpper()))
                            {
                                roundingOffColumns.Add(column);
                            }
                        }
                    }

                    foreach (var roundingOffColumn in roundingOffColumns)
                    {
                        // The validation targets a single cell, the one just above the data rows,
                        // so the ledger is chosen once per column rather than once per data row.
                        var ledgerNameDataValidation = worksheet.Range[actualDataStartRow - 1, roundingOffColumn].DataValidation;
                        // The names are rebuilt, and the list sheet is cleared and refilled, on
                        // every pass of the loop. With two matching columns the sheet is written
                        // twice with the same sorted names, and both cells point at it.
                        List<string> ledgerNames = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();
                        if (workbook.Worksheets.Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        }
                        var listWorksheet = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];
                        listWorksheet.Clear();
                        listWorksheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        // An empty ledger list leaves the list sheet blank and the cell without a
                        // dropdown.
                        if (ledgerNames.Count > 0)
                        {
                            var ledgerCell = listWorksheet.Range;
                            int ledgerRow = 0;
                            foreach (var name in ledgerNames)
                            {
                                ledgerCell[++ledgerRow, 1].Value = name;
                            }

                            ledgerNameDataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.List;
                            // The whole used range of the list sheet is the source: column A only,
                            // from row 1 to the number of ledger names.
                            ledgerNameDataValidation.DataRange = listWorksheet.UsedRange;
                            ledgerNameDataValidation.ShowErrorBox = false;
                            ledgerNameDataValidation.IsPromptBoxVisible = true;
                            ledgerNameDataValidation.ShowPromptBox = true;
                            ledgerNameDataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Stop;
                        }
                    }
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting round off dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as the rounding-off dropdown. It is keyed on ExpenseLedgers in
        /// ledgersMap, matches "Expenses / Income" captions in row 1, and uses the hidden
        /// EXPENSE_LEDGERS sheet. Without that key it returns before touching the template.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }
                List<int> expenseColumns = new List<int>();
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2013;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    var workbook = application.Workbooks[0];
                    var worksheet = workbook.Worksheets[0];
                    if (creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int noOfColumns = worksheet.UsedRange.Columns.Count();
                        for (int column = 1; column < noOfColumns; column++)
                        {
                            // The caption must match including its spaces and slash; only letter
                            // case is ignored.
                            if ("Expenses / Income".ToUpper().Equals(worksheet.Range[1, column].Value.ToUpper()))
                            {
                                expenseColumns.Add(column);
                            }
                        }
                    }

                    // Each matching caption column gets its own single-cell dropdown, and all of
                    // them point at the same EXPENSE_LEDGERS list.
                    foreach (var expenseColumn in expenseColumns)
                    {
                        var ledgerNameDataValidation = worksheet.Range[actualDataStartRow - 1, expenseColumn].DataValidation;
                        List<string> ledgerNames = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        var listWorksheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        listWorksheet.Clear();
                        listWorksheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        if (ledgerNames.Count > 0)
                        {
                            var ledgerCell = listWorksheet.Range;
                            int ledgerRow = 0;
                            foreach (var name in ledgerNames)
                            {
                                ledgerCell[++ledgerRow, 1].Value = name;
                            }

                            ledgerNameDataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.List;
                            ledgerNameDataValidation.DataRange = listWorksheet.UsedRange;
                            ledgerNameDataValidation.ShowErrorBox = false;
                            ledgerNameDataValidation.IsPromptBoxVisible = true;
                            ledgerNameDataValidation.ShowPromptBox = true;
                            ledgerNameDataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Stop;
                        }
                    }
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps, keyed on TaxLedger. It matches "Duties and Taxes" captions in
        /// row 1 and uses a hidden sheet named TaxLedger. When ledgersMap has no TaxLedger entry,
        /// for example after ClearRequiredLedgers has removed it, it returns without touching the
        /// file.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }
                List<int> dutyAndTaxColumns = new List<int>();
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2013;
                    application.Workbooks.Add(this.CsvTemplateFilePath);

                    var workbook = application.Workbooks[0];
                    var worksheet = workbook.Worksheets[0];
                    if (creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int noOfColumns = worksheet.UsedRange.Columns.Count();
                        for (int column = 1; column < noOfColumns; column++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, column].Value.ToUpper()))
                            {
                                dutyAndTaxColumns.Add(column);
                            }
                        }
                    }

                    // Every "Duties and Taxes" column gets its own dropdown on the cell above the
                    // data rows, and each refills the shared TaxLedger sheet with the same sorted
                    // names.
                    foreach (var dutyAndTaxColumn in dutyAndTaxColumns)
                    {
                        var ledgerNameDataValidation = worksheet.Range[actualDataStartRow - 1, dutyAndTaxColumn].DataValidation;
                        List<string> ledgerNames = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();
                        if (workbook.Worksheets.Where(w => "TaxLedger".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TaxLedger");
                        }
                        var listWorksheet = workbook.Worksheets["TaxLedger"];
                        listWorksheet.Clear();
                        listWorksheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        if (ledgerNames.Count > 0)
                        {
                            var ledgerCell = listWorksheet.Range;
                            int ledgerRow = 0;
                            foreach (var name in ledgerNames)
                            {
                                ledgerCell[++ledgerRow, 1].Value = name;
                            }

                            ledgerNameDataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.List;
                            ledgerNameDataValidation.DataRange = listWorksheet.UsedRange;
                            ledgerNameDataValidation.ShowErrorBox = false;
                            ledgerNameDataValidation.IsPromptBoxVisible = true;
                            ledgerNameDataValidation.ShowPromptBox = true;
                            ledgerNameDataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Stop;
                        }
                    }
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds a list dropdown to the Voucher_Type column, fed from the hidden
        /// SALES_CHILD_VOUCHER_TYPES sheet, which is filled from creditNotesChildVoucherTypes. The
        /// header lookup and row range match the inventory name dropdown. No grid rows, no matching
        /// header, or an empty type list each leave the cells without validation, but the file is
        /// still saved.
        /// </summary>
        private void SetSalesChildVoucherNameDropdownValues()
        {
            try
            {
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2013;
                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    var workbook = application.Workbooks[0];
                    var worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();
                    int startRow = actualDataStartRow;
                    int noOfRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int salesChildVoucherColumn = -1;
                    if (noOfRows > 0)
                    {
                        int noOfColumns = worksheet.UsedRange.Columns.Count();
                        for (int column = 1; column < noOfColumns; column++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, column].Value.ToUpper()))
                            {
                                salesChildVoucherColumn = column;
                                break;
                            }
                        }
                    }
                    if (salesChildVoucherColumn != -1)
                    {
                        var childVoucherCell = worksheet.Range[startRow, salesChildVoucherColumn, noOfRows, salesChildVoucherColumn];
                        var childVoucherDataValidation = childVoucherCell.DataValidation;
                        // The types are sorted in place, so the dropdown and any later reader of
                        // the field see them in alphabetical order.
                        creditNotesChildVoucherTypes.Sort();
                        if (workbook.Worksheets.Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }
                        var creditNoteChildVoucherTypes = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        creditNoteChildVoucherTypes.Clear();
                        creditNoteChildVoucherTypes.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        if (creditNotesChildVoucherTypes.Count > 0)
                        {
                            int childVoucherTypeRow = creditNoteChildVoucherTypes.UsedRange.Rows.Count();
                            var cNoteChildVoucherNameCell = creditNoteChildVoucherTypes.Range;
                            int childVoucherTypeS = 0;
                            foreach (var item in creditNotesChildVoucherTypes)
                            {
                                childVoucherTypeS++;
                                cNoteChildVoucherNameCell[childVoucherTypeS, 1].Value = item;
                            }
                            // The row count after writing bounds the list; four types give A1:A4.
                            childVoucherTypeRow = creditNoteChildVoucherTypes.UsedRange.Rows.Count();
                            childVoucherDataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.List;
                            childVoucherDataValidation.DataRange = creditNoteChildVoucherTypes.UsedRange[1, 1, childVoucherTypeRow, 1];
                            childVoucherDataValidation.ShowErrorBox = false;
                            childVoucherDataValidation.IsPromptBoxVisible = true;
                            childVoucherDataValidation.ShowPromptBox = true;
                        }
                    }
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the bar back to zero with the idle caption and sets IsFullMessage. Failures are
        /// only logged, so a problem here never aborts the caller, unlike the dropdown methods,
        /// which rethrow.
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
                _logger.Error("Exception while showing progress bar. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Returns the fixed nature-of-return choices as a new list on each call. Every entry
        /// starts with a two-digit code, so sorting by the whole string keeps them in code order,
        /// 01 to 07.
        /// </summary>
        private List<string> GetNatureOfReturnList()
        {
            try
            {
                var corporates = new List<string>()
                {
                    "01-Sales Return",
                    "02-Post Sale Discount",
                    "03-Deficiency in Services",
                    "04-Correction in Invoice",
                    "05-Change in POS",
                    "06-Finalization of Provisional assessment",
                    "07-Others",
                };

                return corporates.OrderBy(s => s).ToList();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting nature of return list. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds to the current bar value. A WinForms ProgressBar throws ArgumentOutOfRangeException
        /// when the new value falls outside Minimum to Maximum; that exception is caught and logged
        /// here, and the value stays as it was.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }
        /// <summary>
        /// Sets the bar to zero and replaces ActionName only when the given text is not blank.
        /// Null, empty or whitespace text keeps the previous action name.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }
                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }
        /// <summary>
        /// Runs when the form loads. It titles the window when metadata is present, sets up the
        /// grid, fills lookup data, rewrites the template with every dropdown, and then opens the
        /// template. The order matters because each Set method reads and saves CsvTemplateFilePath,
        /// and Open must come after the last save for the grid to show all dropdowns.
        /// </summary>
        private void CreditNotesWithInventoryForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A null metadata object or a blank company name leaves the default window title.
                if (null != EntityMetadata && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    this.Text = EntityMetadata.CompanyName + " - CreditNoteWithInventory" + " - ODBC Port: " + EntityMetadata.TallyServerPort;
                }
                creditNotesWithInventorySpreadSheet.AllowFiltering = true;
                creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                creditNotesWithInventorySpreadSheet.ActiveGrid.ShowComment = true;
                creditNotesWithInventorySpreadSheet.HistoryManager.Enabled = true;
                // Disabling the runtimr checks before loading the Spreadsheet.
                cbRunTimeChecks.Checked = false;
                // The lookup data has to be in place before the Set calls below, because they read
                // stockItems, creditNotesChildVoucherTypes and ledgersMap. The ledger dropdowns
                // skip silently when their ledgersMap key is absent.
                this.ClearTemplateFile();
                this.PopulateRequiredLedgers();
                this.SetGstInToCustomerNameMap();
                this.PopulateStockItems();
                this.PopulateCreditNotesChildVoucherTypes();
                this.GetCompanyList();
                this.SetCustomerNameDropdownValues();
                this.SetSalesLedgerNameDropdownValues();
                this.SetInventoryNameDropdownValues();
                this.SetInventoryUnitDropdownValues();
                this.SetSalesChildVoucherNameDropdownValues();
                this.SetTaxDropdownValues();
                this.SetExpenseDropdownValues();
                this.SetRoundingOffDropdownValues();
                this.SetNatureOfReturnDropdownValues();
                // The template is opened only after every dropdown method has saved, so the grid
                // shows the final file.
                this.creditNotesWithInventorySpreadSheet.Open(this.CsvTemplateFilePath);
                this.ResetProgressBar();
            }
            catch (Exception ex)
            {
                // A failing step skips all remaining steps, including the Open call. The error is
                // logged and shown to the user instead of being rethrown.
                var message = "Exception while loading the credit notes With Inventory form. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Rebuilds the two lookups between customer name and GSTIN from the party ledgers. Both
        /// maps are cleared first, so a ledger that has left the source list also leaves the
        /// lookups. The ledger list is fetched through LedgerBL only when ledgersMap lacks the
        /// SalesPartyNameLedgers key; otherwise the cached list is reused.
        /// </summary>
        private void SetGstInToCustomerNameMap()
        {
            try
            {
                CustomerNameToGSTINMap.Clear();
                GSTINToCustomerMap.Clear();
                ILedgerBL ledgerBL = new LedgerBL();
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesPartyNameLedgers") && ledgersMap["SalesPartyNameLedgers"] != null)
                {
                    foreach (var ledger in ledgersMap["SalesPartyNameLedgers"])
                    {
                        // Ledgers missing either a name or a GSTIN are skipped. When two ledgers
                        // share a name or a GSTIN, the later one replaces the earlier in that map,
                        // so the two maps can point at different ledgers for one name or GSTIN.
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            CustomerNameToGSTINMap[ledger.Name] = ledger;
                            GSTINToCustomerMap[ledger.PartyGSTIN] = ledger;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception whlie setting Customer Name to GSTIN Map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes the six cached ledger lists from ledgersMap. SetGstInToCustomerNameMap fetches
        /// the party ledgers again when its key is missing. The tax, expense and rounding-off
        /// dropdown methods instead return early until their keys are put back.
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
                _logger.Error("Exception while clearing required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Trims leading and trailing white space from the cells of one named column in the grid's
        /// active sheet. Only Inventory_Name, Customer_Name, Inventory_UOM, Original_Invoice_Number
        /// and CN_Number are recognised; any other name finds no column and nothing changes. Errors
        /// are logged and shown to the user, not rethrown.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                // An empty used range means there is no header row to search, so nothing is
                // trimmed.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                //if column name is blank
                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }
                // The width of the first used row bounds both the header search and the blank-row
                // test further down.
                int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                //find the cloumnIndex of the desried column
                for (int i = 0; i < columnCount; i++)
                {
                    // Columns[i] is zero-based while Range takes one-based column numbers, hence i
                    // + 1; a match at i = 2 gives column 3. Header comparison here is exact and
                    // case-sensitive, unlike in the dropdown methods.
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("Customer_Name") && "Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("Original_Invoice_Number") && "Original_Invoice_Number".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("CN_Number") && "CN_Number".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                }
                if (columnIndex != -1)
                {
                    int actualRowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // Rows are walked from actualDataStartRow through RowCount inclusive. The walk
                    // stops at the first row that is blank across all header columns, so data
                    // after a gap is left untrimmed.
                    for (int row = actualDataStartRow; row < actualRowCount + 1; row++)
                    {
                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                        {
                            break;
                        }
                        string cellValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, columnIndex].DisplayText;
                        if (cellValue != null)
                        {
                            // The trimmed display text becomes the cell value, replacing whatever
                            // underlying value the cell held. InvalidateCell then redraws the cell
                            // so the grid shows the change.
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, columnIndex].Value = cellValue.Trim();
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while triming inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
        #endregion
    }
}
