/*
 * Prepares the debit-note spreadsheet template and keeps its grid values consistent. On form load,
 * ledgers, stock items and voucher types are gathered first. Then a chain of dropdown builders
 * runs: each opens CsvTemplateFilePath with Syncfusion XlsIO, writes a list into a hidden
 * worksheet, points a data validation at it and saves the file back. Because each builder saves
 * over the same file, the next one starts from the changes the last one made, and the spreadsheet
 * control opens the file only at the end. The grid helpers find columns by the header text in row
 * 1 and then walk the data rows from actualDataStartRow.
 */
using BusinessEntity;
using BusinessEntity.ViewModel;
using BusinessLayer;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Syncfusion.Windows.Forms.Tools;
using System.Drawing;
using Intuit.Ipp.Data;
using Intuit.Ipp.Core;
using Ledger = BusinessEntity.Ledger;
using StockItem = BusinessEntity.StockItem;
using Syncfusion.Windows.Forms.CellGrid;

namespace JaldeTix
{
    public partial class DebitNotesWithInventoryForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Adds a purchase rounding-off ledger dropdown to every template column headed "Rounding
        /// Off". It does nothing when ledgersMap has no "PurchaseRoundingOffLedgers" entry, so that
        /// entry must be filled before this runs. Errors are logged and rethrown, so the form load
        /// handler reports them and skips every later setup step.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                // Collects the 1-based worksheet column numbers whose header matches, so one
                // template may hold several rounding-off columns.
                List<int> roundingOffColumnsIndexList = new List<int>();
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    return;
                }
                // The engine is disposed at the end of the using block, so the workbook must be
                // saved inside it.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excel = excelEngine.Excel;
                    excel.DefaultVersion = ExcelVersion.Excel2016;
                    excel.Workbooks.Add(CsvTemplateFilePath);   // When true is passed as hiddenSheets parameter it's breaking the dropdown entries for some reason so default is used.

                    //Create a new workbook from the existing workbook.
                    IWorkbook workbook = excel.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // Headers are only scanned when the grid reports rows; with zero rows the list
                    // stays empty and the template is saved back unchanged.
                    if (debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < columnCount; columnIndex++)
                        {
                            string header = worksheet.Range[1, columnIndex].Value;
                            // Upper-casing both sides makes the match case-insensitive, so a
                            // header of "ROUNDING OFF" also qualifies.
                            if ("Rounding Off".ToUpper().Equals(header.ToUpper()))
                            {
                                roundingOffColumnsIndexList.Add(columnIndex);
                            }
                        }
                    }
                    // The validation goes on the single cell in the row just above
                    // actualDataStartRow, in each matched column.
                    for (int j = 0; j < roundingOffColumnsIndexList.Count; j++)
                    {
                        //Gets the range of the cell for which the dropdown list to be inserted.
                        //Gets the data validation of the cell.
                        var validation = worksheet.Range[actualDataStartRow - 1, roundingOffColumnsIndexList[j]].DataValidation;
                        // The names are sorted so the dropdown reads alphabetically; for example
                        // "Round Off" and "Discount" land in A1 as "Discount" and A2 as "Round
                        // Off".
                        List<string> allPurchaseRoundingOffLedgers = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name).ToList();
                        allPurchaseRoundingOffLedgers.Sort();
                        // The list sheet is created only if absent, so running this again on a
                        // saved template reuses the sheet instead of adding a duplicate name.
                        if (workbook.Worksheets.Where(w => "PURCHASE_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_ROUNDING_OFF_LEDGERS");
                        }
                        IWorksheet worksheetContainingLedgerNames = workbook.Worksheets["PURCHASE_ROUNDING_OFF_LEDGERS"];
                        // Clearing first drops names left from an earlier save, so removed ledgers
                        // do not linger in the dropdown; for several matched columns the sheet is
                        // rewritten each pass with the same content.
                        worksheetContainingLedgerNames.Clear();
                        // Hiding the list sheet keeps the helper data out of the user's view while
                        // the validation can still reference it.
                        worksheetContainingLedgerNames.Visibility = WorksheetVisibility.Hidden;

                        // With no ledger names the validation is left unset, so the cell gets no
                        // dropdown, though the empty hidden sheet is still saved.
                        if (allPurchaseRoundingOffLedgers.Count > 0)
                        {
                            IRange range = worksheetContainingLedgerNames.Range;
                            //Sets the source of ledger values.
                            int row = 0;
                            foreach (string name in allPurchaseRoundingOffLedgers)
                            {
                                // Pre-increment makes the first name go to row 1, since XlsIO
                                // ranges are 1-based.
                                range[++row, 1].Value = name;
                            }
                            validation.AllowType = ExcelDataType.User;
                            //Sets the source of the list.
                            validation.DataRange = worksheetContainingLedgerNames.UsedRange;
                            //When the data in a cell doesn't match the list type then it displays an error message box.
                            validation.ShowErrorBox = false;
                            //Displays the prompt message box while selecting the cell.
                            validation.IsPromptBoxVisible = true;
                            //Sets the prompt box content type.
                            validation.ShowPromptBox = true;
                            //Sets the format for error dialog box.
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Overwrites the template so the next dropdown builder, and later the
                    // spreadsheet control, see this validation.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                // Rethrowing after logging lets DebitNotesWithInventoryForm_Load stop the
                // remaining setup and show the message.
                _logger.Error("Exception while setting round off dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds an expense ledger dropdown to every template column headed "Expenses / Income",
        /// using the "ExpenseLedgers" entry of ledgersMap. It follows the same open, edit, save
        /// sequence as the rounding-off builder. It returns without touching the file when that
        /// entry is missing, which is the case after ClearRequiredLedgers removes it.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // Holds the 1-based column numbers of all matching "Expenses / Income" headers.
                List<int> saleActualLedgersIndexColumnsIndexList = new List<int>();
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excel = excelEngine.Excel;
                    excel.DefaultVersion = ExcelVersion.Excel2016;
                    excel.Workbooks.Add(CsvTemplateFilePath);   // When true is passed as hiddenSheets parameter it's breaking the dropdown entries for some reason so default is used.

                    //Create a new workbook from the existing workbook.
                    IWorkbook workbook = excel.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // With an empty grid no columns are collected and the file is only re-saved.
                    if (debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < columnCount; columnIndex++)
                        {
                            string header = worksheet.Range[1, columnIndex].Value;
                            // Case-insensitive comparison of the header in row 1 against the
                            // expected title.
                            if ("Expenses / Income".ToUpper().Equals(header.ToUpper()))
                            {
                                saleActualLedgersIndexColumnsIndexList.Add(columnIndex);
                            }
                        }
                    }
                    // Each matched column gets its dropdown on the one cell just above the first
                    // data row.
                    for (int j = 0; j < saleActualLedgersIndexColumnsIndexList.Count; j++)
                    {
                        //Gets the range of the cell for which the dropdown list to be inserted.
                        //Gets the data validation of the cell.
                        var validation = worksheet.Range[actualDataStartRow - 1, saleActualLedgersIndexColumnsIndexList[j]].DataValidation;
                        // The names come from the expense ledgers and are sorted alphabetically
                        // before being written.
                        List<string> allPurchaseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        allPurchaseLedgers.Sort();
                        // The hidden "EXPENSE_LEDGERS" sheet is reused when it already exists in
                        // the template.
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet worksheetContainingLedgerNames = workbook.Worksheets["EXPENSE_LEDGERS"];
                        // Clearing before writing makes the sheet hold only the current ledger
                        // names.
                        worksheetContainingLedgerNames.Clear();
                        worksheetContainingLedgerNames.Visibility = WorksheetVisibility.Hidden;

                        // An empty ledger list leaves the cell without a list validation.
                        if (allPurchaseLedgers.Count > 0)
                        {
                            IRange range = worksheetContainingLedgerNames.Range;
                            //Sets the source of ledger values.
                            int row = 0;
                            foreach (string name in allPurchaseLedgers)
                            {
                                // Names fill column A from row 1 downward in sorted order.
                                range[++row, 1].Value = name;
                            }
                            validation.AllowType = ExcelDataType.User;
                            //Sets the source of the list.
                            validation.DataRange = worksheetContainingLedgerNames.UsedRange;
                            //When the data in a cell doesn't match the list type then it displays an error message box.
                            validation.ShowErrorBox = false;
                            //Displays the prompt message box while selecting the cell.
                            validation.IsPromptBoxVisible = true;
                            //Sets the prompt box content type.
                            validation.ShowPromptBox = true;
                            //Sets the format for error dialog box.
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Saving here is what makes the expense dropdown visible once the form opens
                    // the template.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown so the load handler halts the setup chain.
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds a tax ledger dropdown to every template column headed "Duties and Taxes", taking
        /// names from the "TaxLedger" entry of ledgersMap. The list sheet is also named
        /// "TaxLedger". Like the other builders it returns early when the entry is missing, as it
        /// is after ClearRequiredLedgers.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                // Gathers the 1-based column numbers whose header matches "Duties and Taxes".
                List<int> taxLedgersIndexColumnsIndexList = new List<int>();
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excel = excelEngine.Excel;
                    excel.DefaultVersion = ExcelVersion.Excel2016;
                    excel.Workbooks.Add(CsvTemplateFilePath);   // When true is passed as hiddenSheets parameter it's breaking the dropdown entries for some reason so default is used.

                    //Create a new workbook from the existing workbook.
                    IWorkbook workbook = excel.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // An empty grid skips the header scan, so no validation is added.
                    if (debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < columnCount; columnIndex++)
                        {
                            string header = worksheet.Range[1, columnIndex].Value;
                            // Case-insensitive header match on row 1.
                            if ("Duties and Taxes".ToUpper().Equals(header.ToUpper()))
                            {
                                taxLedgersIndexColumnsIndexList.Add(columnIndex);
                            }
                        }
                    }

                    // Each matching column receives the dropdown on the single cell one row above
                    // actualDataStartRow.
                    for (int j = 0; j < taxLedgersIndexColumnsIndexList.Count; j++)
                    {
                        //Gets the range of the cell for which the dropdown list to be inserted.
                        //Gets the data validation of the cell.
                        var validation = worksheet.Range[actualDataStartRow - 1, taxLedgersIndexColumnsIndexList[j]].DataValidation;
                        // Tax ledger names are sorted so the dropdown is alphabetical.
                        List<string> allTaxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        allTaxLedgers.Sort();
                        // Creates the hidden "TaxLedger" sheet only on the first run against a
                        // template that lacks it.
                        if (workbook.Worksheets.Where(w => "TaxLedger".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TaxLedger");
                        }
                        IWorksheet worksheetContainingLedgerNames = workbook.Worksheets["TaxLedger"];
                        // Clearing the sheet removes names from a previous run before the new ones
                        // are written.
                        worksheetContainingLedgerNames.Clear();
                        worksheetContainingLedgerNames.Visibility = WorksheetVisibility.Hidden;

                        // Without any tax ledgers the cell keeps no list validation.
                        if (allTaxLedgers.Count > 0)
                        {
                            IRange range = worksheetContainingLedgerNames.Range;
                            //Sets the source of ledger values.
                            int row = 0;
                            foreach (string name in allTaxLedgers)
                            {
                                // Writes one name per row in column A, starting at row 1.
                                range[++row, 1].Value = name;
                            }

                            validation.AllowType = ExcelDataType.User;
                            //Sets the source of the list.
                            validation.DataRange = worksheetContainingLedgerNames.UsedRange;
                            //When the data in a cell doesn't match the list type then it displays an error message box.
                            validation.ShowErrorBox = false;
                            //Displays the prompt message box while selecting the cell.
                            validation.IsPromptBoxVisible = true;
                            //Sets the prompt box content type.
                            validation.ShowPromptBox = true;
                            //Sets the format for error dialog box.
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Saves over the template so later builders and the final Open keep this
                    // dropdown.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                // Rethrown after logging so the load handler reports the failure and skips the
                // remaining steps.
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds a voucher-type dropdown over the data rows of the template's "Voucher_Type" column,
        /// listing debitNotesChildVoucherTypes. Unlike the ledger builders, it covers a block of
        /// cells from actualDataStartRow to the grid's row count rather than one cell. It reads its
        /// header from the row above the data instead of row 1. It runs even when no voucher types
        /// are loaded, in which case it only recreates and clears the hidden sheet.
        /// </summary>
        private void SetPurchaseChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication excel = excelEngine.Excel;
                    excel.DefaultVersion = ExcelVersion.Excel2016;
                    excel.Workbooks.Add(CsvTemplateFilePath);   // When true is passed as hiddenSheets parameter it's breaking the dropdown entries for some reason so default is used.

                    //Create a new workbook from the existing workbook.
                    IWorkbook workbook = excel.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // Enables formula evaluation on the template sheet while it is being edited.
                    worksheet.EnableSheetCalculations();
                    int startRow = actualDataStartRow;
                    // The grid's row count is used as the last worksheet row of the validation
                    // block.
                    int lastRow = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    // Stays at -1 when no "Voucher_Type" header is found, which skips all
                    // validation work below.
                    int lastColumn = -1;
                    if (lastRow > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < columnCount; columnIndex++)
                        {
                            // Headers here are read from the row just above actualDataStartRow,
                            // not from row 1.
                            string header = worksheet.Range[actualDataStartRow - 1, columnIndex].Value;
                            if ("Voucher_Type".ToUpper().Equals(header.ToUpper()))
                            {
                                lastColumn = columnIndex;
                                // Only the first matching column is used; later columns with the
                                // same header get no dropdown.
                                break;
                            }
                        }
                    }
                    if (lastColumn != -1)
                    {
                        //Gets the data validation of the cells for which the dropdown list to be inserted.
                        IDataValidation validation = worksheet.Range[startRow, lastColumn, lastRow, lastColumn].DataValidation;
                        // Sorts the shared field in place, so every later reader of
                        // debitNotesChildVoucherTypes sees the sorted order.
                        debitNotesChildVoucherTypes.Sort();
                        if (workbook.Worksheets.Where(w => "PURCHASE_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_CHILD_VOUCHER_TYPES");
                        }
                        IWorksheet worksheetContainingLedgerNames = workbook.Worksheets["PURCHASE_CHILD_VOUCHER_TYPES"];
                        // The sheet is cleared and hidden even when there are no voucher types, so
                        // an empty list sheet is still saved.
                        worksheetContainingLedgerNames.Clear();
                        worksheetContainingLedgerNames.Visibility = WorksheetVisibility.Hidden;
                        if (debitNotesChildVoucherTypes.Count > 0)
                        {
                            int rows = worksheetContainingLedgerNames.UsedRange.Rows.Count();
                            IRange range = worksheetContainingLedgerNames.Range;
                            //Sets the source of ledger values.
                            int row = 0;
                            foreach (string name in debitNotesChildVoucherTypes)
                            {
                                // Row is advanced before writing so the first type goes to row 1.
                                row++;
                                range[row, 1].Value = name;
                            }
                            // Recounted after writing so the list covers exactly the rows now
                            // filled; three types give rows 1 to 3.
                            rows = worksheetContainingLedgerNames.UsedRange.Rows.Count();
                            validation.AllowType = ExcelDataType.User;
                            //Sets the source of the list.
                            validation.DataRange = worksheetContainingLedgerNames.UsedRange[1, 1, rows, 1];

                            //When the data in a cell doesn't match the list type then it displays an error message box.
                            validation.ShowErrorBox = false;
                            //Displays the prompt message box while selecting the cell.
                            validation.IsPromptBoxVisible = true;
                            //Sets the prompt box content type.
                            validation.ShowPromptBox = true;
                        }
                    }
                    // Persists the voucher-type dropdown into the template for the next builder
                    // and the final Open.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }

            catch (Exception ex)
            {
                // Logged and rethrown so the form load stops and reports the error.
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Makes each data row's "Status" cell take the fill color of the cell just left of the
        /// "Total" column, except for rows whose status reads "Failed". Failed rows therefore keep
        /// their own color. Column positions are stored in statusColumnIndex, roundOffColumnIndex
        /// and totalColumnIndex for other code to use. These fields are not reset first, so a
        /// header missing on this call leaves the value set by an earlier call.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty sheet has no headers to locate, so nothing is changed.
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int lastRow = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    // Columns here is 0-based, so adding 1 gives the 1-based column number used by
                    // Range.
                    if ("Status".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusColumnIndex = columnIndex + 1;
                    }
                    if ("Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        // The 0-based index of "Total" equals the 1-based number of the column
                        // just left of it; for example "Total" at index 9 is column 10, and column
                        // 9 becomes the color source.
                        roundOffColumnIndex = columnIndex;
                        totalColumnIndex = columnIndex + 1;
                    }
                }

                // Both columns must be known, since the status cell copies its color from the
                // round-off cell of the same row.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    // The loop stops before lastRow - 1, so with 50 grid rows the last row
                    // recolored is 48.
                    for (int rowIndex = actualDataStartRow; rowIndex < lastRow - 1; rowIndex++)
                    {
                        string statusCellValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                        // Comparison is exact and case-sensitive, so only the text "Failed" keeps
                        // its color.
                        if (!"Failed".Equals(statusCellValue))
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown so the caller learns that recoloring failed.
                _logger.Error("Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the progress display to idle by setting IsFullMessage and zeroing the bar with
        /// the idle action text. Errors are only logged, so a failed reset never interrupts the
        /// caller.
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
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Gets the nature of return list..
        /// </summary>
        /// <returns>List<string></returns>
        private List<string> GetNatureOfReturnList()
        {
            try
            {
                // Builds the fixed set of seven nature-of-return options and returns them sorted
                // ascending. The two-digit prefixes keep the sort in numeric order, from "01-Sales
                // Return" to "07-Others". The Select is an identity projection, so the strings are
                // returned as written.
                return (new List<string>()
                {
                    "01-Sales Return",
                    "02-Post Sale Discount",
                    "03-Deficiency in Services",
                    "04-Correction in Invoice",
                    "05-Change in POS",
                    "06-Finalization of Provisional assessment",
                    "07-Others"
                }).OrderBy(s => s).Select(s => s).ToList();
            }
            catch (Exception ex)
            {
                // Logged and rethrown to the caller.
                _logger.Error("Exception while getting nature of return list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Increaes the progress bar value by the value provided.
        /// </summary>
        /// <param name="value"></param>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // ProgressBar throws ArgumentOutOfRangeException when the new value falls outside
                // Minimum to Maximum; the catch below logs it and the bar keeps its old value.
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                // Only the message is logged and nothing is rethrown, so progress updates never
                // stop the work they report on.
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Resets the progress bar value to 0 with the action name provided.
        /// </summary>
        /// <param name="actionName"></param>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                // A null or blank name keeps the previous ActionName, so callers can zero the bar
                // without changing its label.
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }
                // The bar is zeroed even when the name is kept.
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed like the increment path.
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }
        /// <summary>
        /// Called while loading the debit notes with inventory form.
        /// </summary>
        /// <param name="sender">DebitNotesWithInventoryForm</param>
        /// <param name="e">Event parameter</param>
        private void DebitNotesWithInventoryForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The window title shows the company name and ODBC port only when metadata and a
                // non-blank company name are present; otherwise it keeps its design-time text.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    this.Text = EntityMetadata.CompanyName + " - DebitNoteWithInventory - ODBC Port: " + EntityMetadata.TallyServerPort;
                }
                // Filtering, autofit, comments and undo history are set on the control before the
                // template file is opened at the end.
                debitNotesWithInventorySpreadSheet.AllowFiltering = true;
                debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                debitNotesWithInventorySpreadSheet.ActiveGrid.ShowComment = true;
                debitNotesWithInventorySpreadSheet.HistoryManager.Enabled = true;
                cbRunTimeChecks.Checked = false;
                // The setup order matters. The dropdown builders read ledgersMap and
                // debitNotesChildVoucherTypes and skip or write empty lists when these are absent,
                // so the loading calls run before them. Each builder opens CsvTemplateFilePath,
                // edits it and saves it back, so every builder works on the file saved by the one
                // before.
                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetGstInToSupplierNameMap();
                PopulateStockItems();
                PopulateDebitNotesChildVoucherTypes();
                GetCompanyList();
                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetPurchaseChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetNatureOfReturnDropdownValues();
                // Opening the template only after every builder has saved makes all the dropdowns
                // appear in the grid.
                debitNotesWithInventorySpreadSheet.Open(CsvTemplateFilePath);
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                // Any failure skips the remaining setup steps; the error is logged and shown, and
                // the form stays open.
                string errorMessage = "Exception while loading the debit notes With Inventory form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Sets the GSTIN to supplier names map for auto suggestion.
        /// </summary>
        private void SetGstInToSupplierNameMap()
        {
            try
            {
                // Both lookup maps are emptied first, so entries from an earlier call cannot
                // survive a rebuild.
                SupplierNameToGSTINMap.Clear();
                GSTINToSupplierMap.Clear();
                ILedgerBL ledgerBL = new LedgerBL();
                // Party ledgers are fetched only when the key is missing, so a list already in
                // ledgersMap is reused as it is.
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }
                // The fetched list may be stored as null, so it is checked before iterating.
                if (ledgersMap != null && ledgersMap.ContainsKey("PurchasePartyNameLedgers") && ledgersMap["PurchasePartyNameLedgers"] != null)
                {
                    foreach (Ledger ledger in ledgersMap["PurchasePartyNameLedgers"])
                    {
                        // Only ledgers with both a non-blank name and a non-blank GSTIN are
                        // mapped, so a ledger without GSTIN cannot be suggested either way.
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            // The indexer overwrites existing keys, so for duplicates the last
                            // ledger wins; two ledgers sharing one GSTIN leave only the later one
                            // in GSTINToSupplierMap.
                            SupplierNameToGSTINMap[(ledger.Name)] = ledger;
                            GSTINToSupplierMap[(ledger.PartyGSTIN)] = ledger;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown so form loading stops at this step.
                _logger.Error("Exception whlie setting Supplier Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes the unnecessary ledger from the ledgers list.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                // Removes six ledger groups from ledgersMap. Afterwards SetTaxDropdownValues and
                // SetExpenseDropdownValues return early until "TaxLedger" and "ExpenseLedgers" are
                // filled again. Purchase party and rounding-off groups are left in place.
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
                // Logged and rethrown to the caller.
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Trims the spaces in the column values.
        /// </summary>
        /// <param name="columnName"></param>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                // Does nothing on an empty sheet or a blank column name.
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }
                int totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;

                // Only five column names are recognised, and the requested name must match its
                // header exactly. Any other name leaves columnIndex at -1, so nothing is trimmed.
                for (int index = 0; index < totalColumns; index++)
                {
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        // Adding 1 converts the 0-based header index to the 1-based column number
                        // used by Range.
                        columnIndex = index + 1;
                        break;
                    }
                    else if (columnName.Equals("Customer_Name") && "Customer_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                    else if (columnName.Equals("Original_Invoice_Number") && "Original_Invoice_Number".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                    else if (columnName.Equals("CN_Number") && "CN_Number".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                }
                if (columnIndex != -1)
                {
                    int lastRow = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // The upper bound lastRow + 1 makes the last grid row inclusive.
                    for (int rowIndex = actualDataStartRow; rowIndex < lastRow + 1; rowIndex++)
                    {
                        // The first row blank across all header columns ends the pass, so rows
                        // below a gap are not trimmed.
                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }
                        string columnValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (columnValue != null)
                        {
                            // The trimmed display text is written back as the cell value, and the
                            // cell is invalidated so the grid repaints it.
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = columnValue.Trim();
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user rather than rethrown, so callers
                // continue after a failed trim.
                string errorMessage = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Populates the index of each inventory cells.
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                // Finds the 1-based column numbers of the inventory, total, discount, supplier and
                // place-of-supply headers in row 1 and stores them in the shared index fields used
                // by the calculators. There is no break, so a repeated header leaves its last
                // occurrence. A header that is missing keeps whatever value its field already had,
                // because nothing is reset here.
                int totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int index = 0; index < totalColumns; index++)
                {
                    if ("Inventory_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryNameColumnIndex = index + 1;
                    }
                    else if ("Inventory_UOM".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = index + 1;
                    }
                    else if ("Inventory_Amount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryAmountColumnIndex = index + 1;
                    }
                    else if ("Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        // As in ResetStatusColumnBackColor, the 0-based index of "Total" is the
                        // 1-based number of the column just left of it.
                        roundOffColumnIndex = index;
                        totalColumnIndex = index + 1;
                    }
                    else if ("Inventory_Qty".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryQtyColumnIndex = index + 1;
                    }
                    else if ("Inventory_Rate".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryRateColumnIndex = index + 1;
                    }
                    else if ("Discount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        discountColumnIndex = index + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        supplierGstInColumnIndex = index + 1;
                    }
                    else if ("Place_of_Supply".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        placeOfSupplyColumnIndex = index + 1;
                    }
                    else if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        supplierNameColumnIndex = index + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown; CalculateInventoryAmount catches it and shows it to the
                // user.
                _logger.Error("Exception while populating inventory index. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Calculates the inventory amount and sets the result to the cell.
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                // Sets Inventory_Amount to quantity times rate less a percentage discount for each
                // data row, down to the first fully blank row. An empty sheet returns at once.
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Refreshes the column indexes first, so the calculation follows the current
                // header layout.
                PopulateInventoryIndex();
                // Only quantity and rate columns are required here; the discount and amount
                // columns are used without being checked.
                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    int lastRow = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = actualDataStartRow; rowIndex < lastRow + 1; rowIndex++)
                    {
                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }
                        string qtyValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].DisplayText;
                        string rateValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].DisplayText;
                        string discountValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].DisplayText;
                        // Blank cells count as zero, so a row with no rate gets an amount of 0 and
                        // a blank discount means no discount.
                        if (string.IsNullOrWhiteSpace(rateValue))
                        {
                            rateValue = "0.00";
                        }
                        if (string.IsNullOrWhiteSpace(qtyValue))
                        {
                            qtyValue = "0.00";
                        }
                        if (string.IsNullOrWhiteSpace(discountValue))
                        {
                            discountValue = "0.00";
                        }
                        decimal inventoryQty, inventoryRate, discount;
                        // All three values must parse as decimals in the current culture; if any
                        // fails, the row is skipped and its existing amount is kept.
                        if (decimal.TryParse(qtyValue, out inventoryQty) && decimal.TryParse(rateValue, out inventoryRate) && decimal.TryParse(discountValue, out discount))
                        {
                            // The discount is a percentage; for example quantity 4, rate 250 and
                            // discount 10 give 4 × 250 × 90 / 100 = 900.
                            decimal inventoryAmount = (inventoryQty * (inventoryRate) * ((100 - discount) / 100));
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = inventoryAmount.ToString();
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                            // The raw product is written first and then passed to
                            // RoundingCellValue for that same cell.
                            RoundingCellValue(rowIndex, inventoryAmountColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown rather than rethrown, so a failed recalculation does
                // not stop the caller.
                string errorMessage = "Exception while calculating inventory amount. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
    }
}
