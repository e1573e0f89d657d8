/*
 * Builds and checks the journal-with-inventory input grid and its CSV template. The dropdown
 * methods open the template through XlsIO, find a header cell on row actualDataStartRow - 2,
 * attach a list validation to that column, feed it from a hidden helper sheet and save the
 * template back. The verify button runs the company-match check, then SetDefaultVoucherType, then
 * PopulateResultDataTableAndValidateData(true). Several methods share one layout: data starts at
 * actualDataStartRow, a blank row ends a record, and two blank rows in a row end the data. The
 * ledger, cost-centre and control-check passes mark bad cells with cell comments and return false.
 */
namespace JaldeTix
{
    #region Namespace To Include.

    using BusinessEntity;
    using JaldeTix.Helper.Interface;
    using log4net;
    using PreProcessorLoader;
    using PreProcessorLoader.Interface;
    using PreProcessorUploader;
    using PreProcessorUploader.Interface;
    using PreProcessorUploader.Validator;
    using PreProcessorUploader.Validator.Interface;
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
    using global::Utility;
    using global::Utility.ExceptionHelper;

    #endregion Namespace To Include.

    /// <summary>
    /// Class to initialize the form and perform various operations for journal with inventory.
    /// </summary>
    public partial class JournalWithInventoryByRowForm : Form
    {
        #region Private methods.

        /// <summary>
        /// Method to set inventory unit values.
        /// </summary>
        private void SetInventoryUnitDropdownValues()
        {
            try
            {
                // The engine is disposed at the end of the block, so the workbook exists only for
                // this call; every change reaches the template only through the SaveAs at the end.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    // Opens the existing template file as a workbook, which becomes Workbooks[0]
                    // because this engine holds no other workbook.
                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workbook;
                    workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // Turns on formula calculation so that Range.Value gives a string for the
                    // header cells compared below.
                    worksheet.EnableSheetCalculations();

                    // The validation spans template rows from actualDataStartRow to the grid's
                    // RowCount, so the dropdown covers as many rows as the on-screen grid has.
                    int startRow = this.actualDataStartRow;
                    int endRow = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int unitColumn = -1;

                    if (endRow > 0)
                    {
                        // Scans the header row at actualDataStartRow - 2 for "Inventory_UOM",
                        // ignoring case because both sides are upper-cased; for example, with
                        // actualDataStartRow = 4 the header is read from row 2. The first match
                        // wins.
                        for (int columnIndex = 1, columnCount = worksheet.UsedRange.Columns.Count(); columnIndex < columnCount; columnIndex++)
                        {
                            if ("Inventory_UOM".ToUpper().Equals(worksheet.Range[this.actualDataStartRow - 2, columnIndex].Value.ToUpper()))
                            {
                                unitColumn = columnIndex;
                                break;
                            }
                        }
                    }

                    // When no header matches, the method returns before SaveAs, so the template
                    // file is left untouched.
                    if (unitColumn == -1)
                    {
                        return;
                    }

                    // This single range object carries the list rule for the whole unit column;
                    // its settings are applied further down, and only if there are units.
                    IDataValidation dataValidation = worksheet.Range[startRow, unitColumn, endRow, unitColumn].DataValidation;
                    // Sorting before Distinct gives a sorted list without duplicates, because
                    // Distinct keeps the first occurrence of each value in input order; for
                    // example, {"Nos","Kg","Nos"} becomes {"Kg","Nos"}.
                    this.units.Sort();

                    // Creating sheet
                    if (workbook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0)
                    {
                        // The helper sheet is created only when the template lacks one, so saving
                        // the template again does not add a second sheet.
                        workbook.Worksheets.Create("STOCK_UNITS");
                    }

                    IWorksheet unitsSheet = workbook.Worksheets["STOCK_UNITS"];
                    // Clearing and hiding the sheet removes values left from an earlier run and
                    // keeps the list source out of the user's view, while the dropdown can still
                    // read it.
                    unitsSheet.Clear();
                    unitsSheet.Visibility = WorksheetVisibility.Hidden;

                    if (this.units.Count > 0)
                    {
                        this.units = this.units.Distinct().ToList();

                        // After Clear the used range is expected to be empty, so the units are
                        // written only into a sheet with no used rows.
                        int rowCount = unitsSheet.UsedRange.Rows.Count();
                        if (rowCount == 0)
                        {
                            IRange range = unitsSheet.Range;
                            int index = 0;
                            foreach (string value in this.units)
                            {
                                // Writes each unit into column A, starting at row 1, because XlsIO
                                // ranges are 1-based; three units fill A1 to A3.
                                index++;
                                range[index, 1].Value = value;
                            }

                            // Recounts the rows so that the validation source below covers exactly
                            // the cells just written.
                            rowCount = unitsSheet.UsedRange.Rows.Count();
                        }

                        // A User validation with a DataRange makes Excel offer the cells
                        // A1..A{rowCount} of the helper sheet as the dropdown list.
                        dataValidation.AllowType = ExcelDataType.User;
                        dataValidation.DataRange = unitsSheet.UsedRange[1, 1, rowCount, 1];
                        // With the error box off, Excel still accepts a value typed in that is not
                        // in the list; only the prompt is shown.
                        dataValidation.ShowErrorBox = false;
                        dataValidation.IsPromptBoxVisible = true;
                        dataValidation.ShowPromptBox = true;
                    }

                    // Writes the workbook back over the template path it was loaded from, together
                    // with the hidden sheet and the new validation.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so the caller decides how the user is told.
                this._logger.Error($"Exception while setting inventory unit dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Method to set inventory name values.
        /// </summary>
        private void SetInventoryNameDropdownValues()
        {
            try
            {
                // Follows the same pattern as the unit dropdown, with two differences: the source
                // is the stock items, and the template is saved even when no name column is found.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workbook;
                    workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();

                    int startRow = this.actualDataStartRow;
                    int endRow = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int stockNameColumn = -1;

                    if (endRow > 0)
                    {
                        // Looks for the "Inventory_Name" header, ignoring case, on row
                        // actualDataStartRow - 2 of the template; stockNameColumn stays -1 when it
                        // is missing.
                        for (int columnIndex = 1, columnCount = worksheet.UsedRange.Columns.Count(); columnIndex < columnCount; columnIndex++)
                        {
                            if ("Inventory_Name".ToUpper().Equals(worksheet.Range[this.actualDataStartRow - 2, columnIndex].Value.ToUpper()))
                            {
                                stockNameColumn = columnIndex;
                                break;
                            }
                        }
                    }

                    // Start populating dropdown from startRow to endRow and from stockNameColumn to stockNameColumn.
                    if (stockNameColumn != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[startRow, stockNameColumn, endRow, stockNameColumn].DataValidation;
                        // The items are sorted but not deduplicated, so a name that occurs twice
                        // appears twice in the list.
                        this.stockItems.Sort();

                        // Creating sheet
                        if (workbook.Worksheets.Where(w => "STOCK_NAMES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("STOCK_NAMES");
                        }

                        IWorksheet stocksheet = workbook.Worksheets["STOCK_NAMES"];
                        // Clearing first means the sheet holds only the items written below; with
                        // no stock items the sheet stays empty and no validation is attached.
                        stocksheet.Clear();
                        stocksheet.Visibility = WorksheetVisibility.Hidden;

                        if (this.stockItems.Count > 0)
                        {
                            int rowCount = stocksheet.UsedRange.Rows.Count();
                            IRange range = stocksheet.Range;
                            int index = 0;
                            foreach (StockItem stockItem in this.stockItems)
                            {
                                index++;
                                // Row n holds the name in column A and the base units in column B;
                                // the dropdown reads only column A, so column B is an extra column
                                // next to each name.
                                range[index, 1].Value = stockItem.Name;
                                range[index, 2].Value = stockItem.BaseUnits;
                            }

                            rowCount = stocksheet.UsedRange.Rows.Count();
                            dataValidation.AllowType = ExcelDataType.User;
                            // Limits the list source to column A, rows 1..rowCount, so the
                            // base-units column never shows up in the dropdown.
                            dataValidation.DataRange = stocksheet.UsedRange[1, 1, rowCount, 1];
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }

                    // Called outside the column check, so the template is rewritten even when the
                    // name header was not found.
                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while setting inventory name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Event to handle the changed check event.
        /// </summary>
        /// <param name="sender">Variable of object type parameter.</param>
        /// <param name="e">Variable of Event arguments type parameter.</param>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Copies the checkbox state into doRunTimeChecks, where other code reads it; no
                // checks run here.
                this.doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while handling runtime checks checkbox event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Method to set the default voucher type.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            // Fills the Voucher_Type cell of data rows whose cell is blank. With exactly one
            // voucher type, that type is used; with several, only an exact, case-sensitive
            // "Journal" is used. A null or empty list changes nothing.
            try
            {
                if (this.voucherTypes != null && this.voucherTypes.Count() == 1)
                {
                    string journalWithInventoryChildVoucherType = this.voucherTypes[0];
                    int endRow = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (endRow > 0)
                    {
                        // The column count is taken from the first used row, and every row range
                        // below spans columns 1..columnCount.
                        int columnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                        {
                            // Grid Rows and Columns here are 0-based, while Range is 1-based, so a
                            // header found at index 3 is stored as column 4.
                            if ("Voucher_Type".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                            {
                                // voucherTypeColumnIndex is a field; when no header matches it
                                // keeps its earlier value, and cells are written only when it is
                                // not -1.
                                this.voucherTypeColumnIndex = columnIndex + 1;
                                break;
                            }
                        }

                        // The loop runs up to and including endRow and also reads row rowIndex +
                        // 1.
                        for (int rowIndex = this.actualDataStartRow; rowIndex < endRow + 1; rowIndex++)
                        {
                            // Skips a row only when it and the next row are both blank, but does
                            // not stop, so data after a double gap is still filled in this branch.
                            if (!(this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank && this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex + 1, 1, rowIndex + 1, columnCount].IsBlank))
                            {
                                // Writes only into rows that have some content and an empty or
                                // whitespace Voucher_Type cell; values the user entered are never
                                // overwritten.
                                if (!this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank && this.voucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.voucherTypeColumnIndex].Value))
                                {
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.voucherTypeColumnIndex].Value = journalWithInventoryChildVoucherType.ToString();
                                    // InvalidateCell makes the grid redraw the changed cell so the
                                    // new value shows at once.
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.voucherTypeColumnIndex);
                                }
                            }
                        }
                    }
                }
                else if (this.voucherTypes != null && this.voucherTypes.Count() > 1)
                {
                    // The match is exact and case-sensitive, so "journal" or "Journal Entry" would
                    // not be chosen.
                    string journalWithInventoryChildVoucherType = this.voucherTypes.FirstOrDefault(s => s.Equals("Journal"));

                    // Without a Journal type the method only logs and returns, leaving every
                    // voucher type cell as it was.
                    if (string.IsNullOrWhiteSpace(journalWithInventoryChildVoucherType))
                    {
                        this._logger.Info("journalWithInventoryChildVoucherType is null, empty or whitespace. Not able to set Journal as Voucher Type.");
                        return;
                    }

                    int endRow = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                    if (endRow > 0)
                    {
                        int columnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                        {
                            if ("Voucher_Type".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                            {
                                this.voucherTypeColumnIndex = columnIndex + 1;
                                break;
                            }
                        }

                        for (int rowIndex = this.actualDataStartRow; rowIndex < endRow + 1; rowIndex++)
                        {
                            // Unlike the single-type branch, this branch stops at the first blank
                            // row, so rows after a record gap are not filled here.
                            if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                            {
                                break;
                            }

                            if (this.voucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.voucherTypeColumnIndex].Value))
                            {
                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.voucherTypeColumnIndex].Value = journalWithInventoryChildVoucherType.ToString();
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.voucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting default voucher type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Boolean method to check if the tally company matches pririra company selection.
        /// </summary>
        /// <returns>Returns whether Tally and PririRa company are same.</returns>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // Delegates the comparison to uiHelper using EntityMetadata; exceptions are logged
                // and rethrown to the click handler.
                return this.uiHelper.IsTallyAndPririRaCompanyMatch(this.EntityMetadata);
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while matching Tally and PririRa Company. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Event to handle button click event.
        /// </summary>
        /// <param name="sender">Variable of Object type parameter.</param>
        /// <param name="e">Variable of Event arguments type parameter.</param>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                // The company check comes first, so on a mismatch the grid is neither changed nor
                // validated.
                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                // Voucher types are filled before validation, so blank type cells are not reported
                // when a default can be applied.
                this.SetDefaultVoucherType();
                this.PopulateResultDataTableAndValidateData(true);
            }
            catch (DuplicateColumnException ex)
            {
                this._logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                this.ShowErrorMessage($"Sales With Inventory sheet has duplicate header: {ex.ColumnName}", true);
            }
            catch (Exception ex)
            {
                string errorMessage = $"Exception while verifying the input sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Method to save the input file.
        /// </summary>
        /// <param name="inputFilePath">Variable to get input file path.</param>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                // Saves the grid's current contents, including values changed by the fill and
                // rounding passes, to the given path.
                this.journalWithInventorySpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while saving input sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Method to set pre processors.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                // Each call replaces all three processors, so they pick up the current
                // EntityMetadata and inputLedgers.
                this.PreProcessorLoader = new JournalByRowPreProcessorLoader(this.EntityMetadata, this.inputLedgers);
                this.PreProcessorUploader = new JournalByRowPreProcessorUploader(this.EntityMetadata);
                this.Validator = new JournalByRowValidator();
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while setting pre processors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Method to round off an inventory column.
        /// </summary>
        private void RoundOffColumn()
        {
            try
            {
                // With no used rows there is no header row to read, so the method returns before
                // Rows[1] is used.
                if (this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Start rounding off from actualDataStartRow to endRow.
                int endRow = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                // Walks the data rows until the first fully blank row; a single blank row ends the
                // rounding pass.
                for (int rowIndex = this.actualDataStartRow; rowIndex < endRow + 1; rowIndex++)
                {
                    if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }

                    for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {
                        // Picks columns whose grid header contains "Amount", which is
                        // case-sensitive, so both Debit_Amount and Credit_Amount columns match.
                        if (this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText.Contains("Amount"))
                        {
                            string displayText = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex + 1].DisplayText;
                            // A cell is processed when either its stored value or its displayed
                            // text is non-blank, which covers cells that show a formula result.
                            if (!string.IsNullOrWhiteSpace(this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex + 1].Value) || !string.IsNullOrWhiteSpace(displayText))
                            {
                                // RoundingCellValue may already write the rounded value into the
                                // cell; the write below happens only when the display text is a
                                // valid number.
                                decimal returnVal = this.RoundingCellValue(rowIndex, columnIndex + 1);
                                decimal parsedDisplay;
                                if (decimal.TryParse(this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex + 1].DisplayText, out parsedDisplay))
                                {
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex + 1].Value = returnVal.ToString();
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex + 1);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike most methods here, errors are shown to the user and not rethrown, so the
                // caller goes on after a failed rounding.
                string errorMessage = $"Exception while rounding off inventory qty. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Method to check if the decimal point of a cell is valid or not.
        /// </summary>
        /// <param name="s">Variable to get the cell value to be checked.</param>
        /// <returns>Returns whether the cell has decimal point valid or not.</returns>
        private bool HasValidDecimal(string s)
        {
            try
            {
                // A blank string or a number without a decimal point counts as valid, because
                // there is nothing to round.
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }

                // Counts the characters after the first dot: "12.5" gives 4 - 2 - 1 = 1, which is
                // valid, while "12.345" gives 6 - 2 - 1 = 3, which is not.
                return (s.Length - s.IndexOf(".") - 1) <= 2;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while checking is Decimal has valid decimal points. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Method to round a value.
        /// </summary>
        /// <param name="rowIndex">Variable to get the cell row index.</param>
        /// <param name="columnIndex">Variable to get the cell column index.</param>
        /// <param name="decimalPoints">Variable to get the decimal point to round off to. Default value is 2.</param>
        /// <returns>Returns the rounded value of the decimal.</returns>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal value;
                // Starts at zero, so a value that does not parse yields 0 unless the display text
                // parses later.
                value = new decimal();

                string cellValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // Rounds the stored value only when it parses and has more than two decimals; for
                // example, "12.345" becomes 12.35 and "-2.125" becomes -2.13, because AwayFromZero
                // moves midpoints away from zero.
                if (decimal.TryParse(cellValue, out value) && !this.HasValidDecimal(cellValue))
                {
                    value = Math.Round(value, decimalPoints, MidpointRounding.AwayFromZero);
                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                string cellDisplayText = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // A display text that does not parse returns the value from the Value check.
                if (!decimal.TryParse(cellDisplayText, out _))
                {
                    // Display text that is not a number, such as an error text, leaves the result
                    // from the stored-value step unchanged.
                    return value;
                }
                // A numeric display text replaces value even when it has at most two decimals, so
                // the number on screen decides the result; longer ones are rounded and written
                // back.
                if (decimal.TryParse(cellDisplayText, out value) && !this.HasValidDecimal(cellDisplayText))
                {
                    value = Math.Round(value, decimalPoints, MidpointRounding.AwayFromZero);
                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                return value;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while rounding cell vlaue. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Boolean method to validation the input ledgers.
        /// </summary>
        /// <returns>Returns whether the input ledgers are correct or not.</returns>
        private bool ValidationInputLedgers()
        {
            try
            {
                // Relies on PreProcessorLoader having been created, as SetPreProcessors does; the
                // return value is not used here.
                this.PreProcessorLoader.GetInputLedgers();
                // Names are upper-cased on both sides, so the match ignores case; "ALL" is the key
                // read from ledgersMap.
                List<string> ledgers = this.ledgersMap["ALL"].Select(l => l.Name.ToUpper()).ToList();
                bool valid = true;

                int endRow = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return valid;
                }

                // The list is cleared only when there are used rows, so an empty sheet leaves the
                // earlier contents in place.
                this.invalidCreditDebitLedgers.Clear();
                int columnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Start validation from actualDataStartRow to endRow.
                for (int rowIndex = this.actualDataStartRow; rowIndex <= endRow; rowIndex++)
                {
                    if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank && this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex + 1, 1, rowIndex + 1, columnCount].IsBlank)
                    {
                        break;
                    }

                    if (!this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                        {
                            // Ledger columns are found by headers on row actualDataStartRow - 2
                            // that start with "LEDGER_NAME" in any case, so several numbered
                            // ledger columns are all checked.
                            if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[this.actualDataStartRow - 2, columnIndex + 1].Value.ToUpper().StartsWith("Ledger_Name".ToUpper()))
                            {
                                string displayText = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex + 1].DisplayText;
                                // A name not in the known list is recorded, marked with a comment
                                // and makes the result false; the check goes on so every bad cell
                                // is marked.
                                if (!string.IsNullOrWhiteSpace(displayText) && !ledgers.Contains(displayText.ToUpper()))
                                {
                                    this.invalidCreditDebitLedgers.Add(displayText);
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex + 1].AddComment().Text = $"Ledger does not exists in tally.";
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex + 1);
                                    valid = false;
                                }

                                // An empty ledger cell whose right-hand neighbour (columnIndex + 2
                                // in 1-based terms) has a value is also flagged, so an amount
                                // without a ledger is rejected.
                                if (string.IsNullOrWhiteSpace(displayText) && !string.IsNullOrWhiteSpace(this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex + 2].Value))
                                {
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex + 1].AddComment().Text = $"Kindly select valid ledger name.";
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex + 1);
                                    valid = false;
                                }
                            }
                        }
                    }
                }

                return valid;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while validating input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Boolean method to validation the input cost centres.
        /// </summary>
        /// <returns>Returns whether cost centres are valid or not.</returns>
        private bool ValidationInputCostCentres()
        {
            try
            {
                // Cost centre names are upper-cased so that the check below ignores case.
                List<string> costCentres = this.CostCentres.Select(c => c.Name.ToUpper()).ToList();
                bool valid = true;

                int endRow = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return valid;
                }

                // As with ledgers, the list is cleared only once the sheet is known to have rows.
                this.invalidCostCentres.Clear();
                int columnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Start validation from actualDataStartRow to endRow.
                for (int rowIndex = this.actualDataStartRow; rowIndex <= endRow; rowIndex++)
                {
                    if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank && this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex + 1, 1, rowIndex + 1, columnCount].IsBlank)
                    {
                        break;
                    }

                    if (!this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                        {
                            // Matches every header that starts with "COST_CENTRE" in any case on
                            // row actualDataStartRow - 2.
                            if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[this.actualDataStartRow - 2, columnIndex + 1].Value.ToUpper().StartsWith("Cost_Centre".ToUpper()))
                            {
                                string displayText = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex + 1].DisplayText;
                                // Empty cost centre cells are allowed; only a non-empty name
                                // missing from CostCentres is flagged.
                                if (!string.IsNullOrWhiteSpace(displayText) && !costCentres.Contains(displayText.ToUpper()))
                                {
                                    this.invalidCostCentres.Add(displayText);
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex + 1].AddComment().Text = $"Kindly select valid cost centre name.";
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex + 1);
                                    valid = false;
                                }
                            }
                        }
                    }
                }

                return valid;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while validating input cost centres. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }


        /// <summary>
        /// Method to populate summary.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                // The label is left unchanged when no result table exists yet.
                if (this.ResultDataTable != null)
                {
                    this.lblTotalRecord.Text = "Total Records: " + this.ResultDataTable.Rows.Count.ToString();
                }
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while populating summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Method to get grouped records.
        /// </summary>
        /// <returns>Returns a dictionary contains grouped records.</returns>
        private Dictionary<int, List<int>> GetGroupRecords()
        {
            try
            {
                // The keys are 1, 2, 3… in the order the records appear, and each value lists that
                // record's sheet row numbers.
                Dictionary<int, List<int>> voucherNumberWiseRowIndex = new Dictionary<int, List<int>>();

                if (this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return voucherNumberWiseRowIndex;
                }

                int serialNo = 1;
                List<int> list = new List<int>();
                int endRow = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;

                int columnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int rowIndex = this.actualDataStartRow; rowIndex <= endRow; rowIndex++)
                {
                    // Example with data starting at row 3: rows 3 and 4 filled, row 5 blank, row 6
                    // filled, rows 7 and 8 blank gives {1:[3,4], 2:[6]}. The current list is
                    // stored only when a blank row is met.
                    if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank && this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex + 1, 1, rowIndex + 1, columnCount].IsBlank)
                    {
                        voucherNumberWiseRowIndex[serialNo] = list;
                        serialNo++;
                        list = new List<int>();
                        break;
                    }

                    if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        // Two blank rows in a row before any data would store an empty list;
                        // callers skip groups with no rows.
                        voucherNumberWiseRowIndex[serialNo] = list;
                        serialNo++;
                        list = new List<int>();
                    }
                    else
                    {
                        list.Add(rowIndex);
                    }
                }

                return voucherNumberWiseRowIndex;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while grouping the records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Method to set and highlight the control check.
        ///    ControlCheck is nothing but the difference between sum of debit amounts and credit amounts of the enitre record.
        ///    According to double entry system if we sum debit amounts and credit amounts the difference should be zero. To verify the same control check is implemented.
        /// </summary>
        /// <returns>Returns boolean value.</returns>
        private bool SetAndHighlightControlCheck()
        {
            try
            {
                int endRow = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                int columnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // The control column is found by the exact header "Control Check" in the grid's
                // first row, with 0-based grid columns turned into 1-based range columns.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Control Check".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        this.controlSpaceCheckColumnIndex = columnIndex + 1;
                        break;
                    }
                }

                bool returnVal = true;
                Dictionary<int, List<int>> voucherNumberWiseRowIndex = this.GetGroupRecords();
                foreach (int serialNo in voucherNumberWiseRowIndex.Keys)
                {
                    List<int> rowIndex = voucherNumberWiseRowIndex[serialNo];
                    decimal debitSum;
                    debitSum = new decimal();
                    decimal creditSum;
                    creditSum = new decimal();

                    foreach (int currRow in rowIndex)
                    {
                        for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                        {
                            // Sums the stored values of every column whose header on row
                            // actualDataStartRow - 2 starts with "DEBIT_AMOUNT"; values that do
                            // not parse are ignored.
                            if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[this.actualDataStartRow - 2, columnIndex + 1].Value.ToUpper().StartsWith("Debit_Amount".ToUpper()))
                            {
                                string value = this.journalWithInventorySpreadSheet.ActiveSheet.Range[currRow, columnIndex + 1].Value;
                                decimal parsedValue;
                                if (!string.IsNullOrWhiteSpace(value) && decimal.TryParse(value, out parsedValue))
                                {
                                    debitSum = debitSum + parsedValue;
                                }
                            }

                            if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[this.actualDataStartRow - 2, columnIndex + 1].Value.ToUpper().StartsWith("Credit_Amount".ToUpper()))
                            {
                                string value = this.journalWithInventorySpreadSheet.ActiveSheet.Range[currRow, columnIndex + 1].Value;
                                decimal parsedValue;
                                if (!string.IsNullOrWhiteSpace(value) && decimal.TryParse(value, out parsedValue))
                                {
                                    creditSum = creditSum + parsedValue;
                                }
                            }
                        }
                    }

                    // Skips empty groups, which have no first row to write into.
                    if (rowIndex.Count > 0)
                    {
                        // Example: debits 100 and 50 against a credit of 150 give 0, while a debit
                        // of 100 against a credit of 90 gives 10. The difference is written to the
                        // group's first row.
                        decimal controlSum = debitSum - creditSum;
                        this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex[0], this.controlSpaceCheckColumnIndex].Value = controlSum.ToString();
                        this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex[0], this.controlSpaceCheckColumnIndex);

                        // A non-zero difference marks the group and makes the method return false;
                        // further groups are still checked.
                        if (controlSum != decimal.Zero)
                        {
                            returnVal = false;
                            this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex[0], this.controlSpaceCheckColumnIndex].AddComment().Text = $"Sum Of Credit and Debit Amount should be 0.";
                            this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex[0], this.controlSpaceCheckColumnIndex);
                        }
                        else if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex[0], this.controlSpaceCheckColumnIndex].Comment != null)
                        {
                            this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex[0], this.controlSpaceCheckColumnIndex].Comment.Remove();
                            this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex[0], this.controlSpaceCheckColumnIndex);
                        }
                    }
                }

                return returnVal;
            }
            catch (Exception ex)
            {
                this._logger.Error($"Exception while setting and highlighting control check. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        #endregion Private methods.
    }
}
