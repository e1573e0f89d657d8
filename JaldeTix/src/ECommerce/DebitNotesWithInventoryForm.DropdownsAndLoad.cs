/*
 * Builds and applies dropdown lists for the debit-note spreadsheet template, and holds the form's
 * load sequence plus a few grid and progress-bar helpers. Each Set*DropdownValues method opens the
 * workbook at CsvTemplateFilePath, finds its target column by header text, writes the sorted
 * source values to a hidden worksheet, points a data validation at that list, and saves back to
 * the same path. Each method reloads the file that the previous one saved, so their edits
 * accumulate. The load handler fills ledgersMap, units, the stock items and the child voucher
 * types before any dropdown method reads them. Only after the last save does it open the finished
 * template in the spreadsheet control.
 */
using BusinessEntity.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;

namespace JaldeTix.ECommerce {
    public partial class DebitNotesWithInventoryForm : Form {

        /// <summary>
        /// Adds a unit-of-measure dropdown to the Inventory_UOM column of the template, using the
        /// values in this.units. If the column header is not found, or the grid has no rows, the
        /// method returns without saving the file.
        /// </summary>
        private void SetInventoryUnitDropdownValues() {
            try {
                using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine()) {
                    Syncfusion.XlsIO.IApplication excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorkbook workBook = excelApplication.Workbooks[0];
                    Syncfusion.XlsIO.IWorksheet templateWorkSheet = workBook.Worksheets[0];
                    templateWorkSheet.EnableSheetCalculations();
                    // The validation covers rows actualDataStartRow through the grid's current
                    // RowCount, so it is sized to the grid at the moment of the call.
                    int dataStartRow = this.actualDataStartRow;
                    int rowCount = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int dataColumnIndex = -1;
                    if (rowCount > 0) {
                        // The header is matched case-insensitively in the row just above the first
                        // data row. The first match wins, and the loop stops there.
                        int actualColumnCount = templateWorkSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex <= actualColumnCount; columnIndex++) {
                            if ("Inventory_UOM".ToUpper().Equals(templateWorkSheet.Range[this.actualDataStartRow - 1, columnIndex].Value.ToUpper())) {
                                dataColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    if (dataColumnIndex == -1) {
                        return;
                    }
                    // The validation object is taken before the hidden list sheet is built, then
                    // configured once the sheet is filled.
                    Syncfusion.XlsIO.IDataValidation vaLidationSourceCell = templateWorkSheet.Range[dataStartRow, dataColumnIndex, rowCount, dataColumnIndex].DataValidation;
                    // The list is sorted before Distinct. LINQ Distinct keeps first occurrences in
                    // order, so the result stays sorted; for example, {"Nos","Kg","Kg"} becomes
                    // {"Kg","Kg","Nos"} and then {"Kg","Nos"}.
                    this.units.Sort();
                    // The hidden list sheet is created only when no sheet named STOCK_UNITS
                    // exists. It is then looked up by name and cleared, so a rerun never stacks
                    // old values under new ones.
                    if (workBook.Worksheets.Where(w => "STOCK_UNITS".Equals(w.Name)).Count() == 0) {
                        workBook.Worksheets.Create("STOCK_UNITS");
                    }
                    Syncfusion.XlsIO.IWorksheet debitNotesInventoryUnitsWorkSheet = workBook.Worksheets["STOCK_UNITS"];
                    debitNotesInventoryUnitsWorkSheet.Clear();
                    debitNotesInventoryUnitsWorkSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;

                    if (this.units.Count > 0) {
                        this.units = this.units.Distinct().ToList();
                        // Values are written only when the list sheet reports no used rows. After
                        // the Clear above, this normally means a fresh write starting at A1.
                        int totalRecordsCount = debitNotesInventoryUnitsWorkSheet.UsedRange.Rows.Count();
                        if (totalRecordsCount == 0) {
                            var range = debitNotesInventoryUnitsWorkSheet.Range;
                            int index = 0;
                            foreach (string value in this.units) {
                                index++;
                                range[index, 1].Value = value;
                            }
                            totalRecordsCount = debitNotesInventoryUnitsWorkSheet.UsedRange.Rows.Count();
                        }
                        vaLidationSourceCell.AllowType = Syncfusion.XlsIO.ExcelDataType.User;
                        // The dropdown source is column A, rows 1 to the written count. With
                        // {"Kg","Nos"}, that is A1:A2 of the hidden sheet.
                        vaLidationSourceCell.DataRange = debitNotesInventoryUnitsWorkSheet.UsedRange[1, 1, totalRecordsCount, 1];
                        // With the error box off, a typed value outside the list is accepted; the
                        // list only offers suggestions.
                        vaLidationSourceCell.ShowErrorBox = false;
                        vaLidationSourceCell.IsPromptBoxVisible = true;
                        vaLidationSourceCell.ShowPromptBox = true;
                    }
                    // The save overwrites the template in place. The next dropdown method loads
                    // this saved state, so the call order in the load handler matters.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex) {
                // Logs the full exception detail and then rethrows. A failure here aborts the rest
                // of the load sequence, and the load handler shows the error.
                this._logger.Error("Exception while setting inventory unit dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Adds a dropdown of purchase rounding-off ledger names to every template column headed
        /// "Rounding Off". If ledgersMap has no PurchaseRoundingOffLedgers entry, the method
        /// returns before opening the file.
        /// </summary>
        private void SetRoundingOffDropdownValues() {
            try {
                if (!this.ledgersMap.ContainsKey("PurchaseRoundingOffLedgers")) {
                    return;
                }
                List<int> dataSourceColumns = new List<int>();
                using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine()) {
                    Syncfusion.XlsIO.IApplication excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorkbook workBook = excelApplication.Workbooks[0];
                    Syncfusion.XlsIO.IWorksheet templateWorkSheet = workBook.Worksheets[0];
                    // Unlike the unit and voucher-type methods, this search reads header row 1. It
                    // also collects every matching column instead of stopping at the first.
                    if (this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0) {
                        int actualColumnCount = templateWorkSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex <= actualColumnCount; columnIndex++) {
                            if ("Rounding Off".ToUpper().Equals(templateWorkSheet.Range[1, columnIndex].Value.ToUpper())) {
                                dataSourceColumns.Add(columnIndex);
                            }
                        }
                    }

                    foreach (int dataSourceColumn in dataSourceColumns) {
                        // The validation is attached to the single cell one row above
                        // actualDataStartRow in the matched column, not to a range of data rows.
                        Syncfusion.XlsIO.IDataValidation vaLidationSourceCell = templateWorkSheet.Range[this.actualDataStartRow - 1, dataSourceColumn].DataValidation;
                        // Names are taken from the ledger objects and sorted with the default
                        // string comparer. Duplicates are not removed.
                        List<string> salesLedgerValues = this.ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name).ToList();
                        salesLedgerValues.Sort();
                        if (workBook.Worksheets.Where(w => "PURCHASE_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0) {
                            workBook.Worksheets.Create("PURCHASE_ROUNDING_OFF_LEDGERS");
                        }
                        Syncfusion.XlsIO.IWorksheet debitNotesSalesRoundOffLedgersWorkSheet = workBook.Worksheets["PURCHASE_ROUNDING_OFF_LEDGERS"];
                        // The hidden sheet is cleared and rewritten for each matched column. When
                        // two columns match, both end up pointing at the same final list.
                        debitNotesSalesRoundOffLedgersWorkSheet.Clear();
                        debitNotesSalesRoundOffLedgersWorkSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        if (salesLedgerValues.Count > 0) {
                            var range = debitNotesSalesRoundOffLedgersWorkSheet.Range;
                            int index = 0;
                            foreach (string value in salesLedgerValues) {
                                // The pre-increment writes the first name to row 1, so the names
                                // fill A1 downward with no gap.
                                range[++index, 1].Value = value;
                            }
                            vaLidationSourceCell.AllowType = Syncfusion.XlsIO.ExcelDataType.User;
                            // The source is the whole used range of the hidden sheet, which after
                            // the clear holds only the names just written.
                            vaLidationSourceCell.DataRange = debitNotesSalesRoundOffLedgersWorkSheet.UsedRange;
                            vaLidationSourceCell.ShowErrorBox = false;
                            vaLidationSourceCell.IsPromptBoxVisible = true;
                            vaLidationSourceCell.ShowPromptBox = true;
                            // The Warning error style applies only if an error box is shown, and
                            // ShowErrorBox is false just above.
                            vaLidationSourceCell.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Warning;
                        }
                    }
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex) {
                this._logger.Error("Exception while setting round off dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as the rounding-off method, using the ExpenseLedgers entry of
        /// ledgersMap, columns headed "Expenses / Income" in row 1, and a hidden EXPENSE_LEDGERS
        /// sheet. If the ledger key is missing, nothing is opened or saved.
        /// </summary>
        private void SetExpenseDropdownValues() {
            try {
                if (!this.ledgersMap.ContainsKey("ExpenseLedgers")) {
                    return;
                }
                List<int> dataSourceColumns = new List<int>();
                using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine()) {
                    Syncfusion.XlsIO.IApplication excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorkbook workBook = excelApplication.Workbooks[0];
                    Syncfusion.XlsIO.IWorksheet templateWorkSheet = workBook.Worksheets[0];
                    if (this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0) {
                        int actualColumnCount = templateWorkSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex <= actualColumnCount; columnIndex++) {
                            if ("Expenses / Income".ToUpper().Equals(templateWorkSheet.Range[1, columnIndex].Value.ToUpper())) {
                                dataSourceColumns.Add(columnIndex);
                            }
                        }
                    }

                    foreach (int dataSourceColumn in dataSourceColumns) {
                        Syncfusion.XlsIO.IDataValidation vaLidationSourceCell = templateWorkSheet.Range[this.actualDataStartRow - 1, dataSourceColumn].DataValidation;
                        // Each matched column recomputes and resorts the same name list, so the
                        // output is identical for every such column.
                        List<string> salesLedgerValues = this.ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        salesLedgerValues.Sort();
                        if (workBook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0) {
                            workBook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        Syncfusion.XlsIO.IWorksheet debitNotesSalesExpenseWorkSheet = workBook.Worksheets["EXPENSE_LEDGERS"];
                        // Clearing before the write keeps only the current expense names in the
                        // source range used below.
                        debitNotesSalesExpenseWorkSheet.Clear();
                        debitNotesSalesExpenseWorkSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        if (salesLedgerValues.Count > 0) {
                            var range = debitNotesSalesExpenseWorkSheet.Range;
                            int index = 0;
                            foreach (string value in salesLedgerValues) {
                                range[++index, 1].Value = value;
                            }
                            vaLidationSourceCell.AllowType = Syncfusion.XlsIO.ExcelDataType.User;
                            vaLidationSourceCell.DataRange = debitNotesSalesExpenseWorkSheet.UsedRange;
                            vaLidationSourceCell.ShowErrorBox = false;
                            vaLidationSourceCell.IsPromptBoxVisible = true;
                            vaLidationSourceCell.ShowPromptBox = true;
                            vaLidationSourceCell.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Warning;
                        }
                    }
                    // Saves even when no header matched. The template is then rewritten with only
                    // a possibly newly created, empty hidden sheet.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex) {
                this._logger.Error("Exception while setting expense dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds the tax ledger dropdown for columns headed "Duties and Taxes" in row 1, using
        /// names from ledgersMap["TaxLedger"]. The hidden sheet is named TaxLedger, the same as the
        /// map key.
        /// </summary>
        private void SetTaxDropdownValues() {
            try {
                if (!this.ledgersMap.ContainsKey("TaxLedger")) {
                    return;
                }
                List<int> dataSourceColumns = new List<int>();
                using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine()) {
                    Syncfusion.XlsIO.IApplication excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorkbook workBook = excelApplication.Workbooks[0];
                    Syncfusion.XlsIO.IWorksheet templateWorkSheet = workBook.Worksheets[0];
                    if (this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount > 0) {
                        int actualColumnCount = templateWorkSheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex <= actualColumnCount; columnIndex++) {
                            if ("Duties and Taxes".ToUpper().Equals(templateWorkSheet.Range[1, columnIndex].Value.ToUpper())) {
                                dataSourceColumns.Add(columnIndex);
                            }
                        }
                    }

                    foreach (int dataSourceColumn in dataSourceColumns) {
                        Syncfusion.XlsIO.IDataValidation vaLidationSourceCell = templateWorkSheet.Range[this.actualDataStartRow - 1, dataSourceColumn].DataValidation;
                        // Handling taxesAndDuties
                        List<string> taxDataValidationValue = this.ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        // Sorting gives the dropdown alphabetical order no matter what order the
                        // ledgers were loaded in.
                        taxDataValidationValue.Sort();
                        if (workBook.Worksheets.Where(w => "TaxLedger".Equals(w.Name)).Count() == 0) {
                            workBook.Worksheets.Create("TaxLedger");
                        }
                        Syncfusion.XlsIO.IWorksheet taxLedgerWorkSheet = workBook.Worksheets["TaxLedger"];
                        taxLedgerWorkSheet.Clear();
                        taxLedgerWorkSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        // With an empty ledger list, the hidden sheet stays cleared and the
                        // validation cell is left unconfigured.
                        if (taxDataValidationValue.Count > 0) {
                            var range = taxLedgerWorkSheet.Range;
                            int index = 0;
                            foreach (string value in taxDataValidationValue) {
                                range[++index, 1].Value = value;
                            }
                            vaLidationSourceCell.AllowType = Syncfusion.XlsIO.ExcelDataType.User;
                            vaLidationSourceCell.DataRange = taxLedgerWorkSheet.UsedRange;
                            vaLidationSourceCell.ShowErrorBox = false;
                            vaLidationSourceCell.IsPromptBoxVisible = true;
                            vaLidationSourceCell.ShowPromptBox = true;
                            vaLidationSourceCell.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Warning;
                        }
                    }
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex) {
                this._logger.Error("Exception while setting supplier name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds a dropdown of debit-note child voucher types to the Voucher_Type column. The header
        /// is matched case-insensitively in the row above the first data row. The list comes from
        /// debitNotesChildVoucherTypes, which the load handler fills just before.
        /// </summary>
        private void SetPurchaseChildVoucherNameDropdownValues() {
            try {
                using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine()) {
                    Syncfusion.XlsIO.IApplication excelApplication = excelEngine.Excel;
                    excelApplication.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    excelApplication.Workbooks.Add(CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorkbook workBook = excelApplication.Workbooks[0];
                    Syncfusion.XlsIO.IWorksheet templateWorkSheet = workBook.Worksheets[0];
                    templateWorkSheet.EnableSheetCalculations();
                    int dataStartRow = this.actualDataStartRow;
                    int rowCount = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int dataColumnIndex = -1;
                    if (rowCount > 0) {
                        int actualColumnCount = templateWorkSheet.UsedRange.Columns.Count();
                        // The loop stops at the first match. It compares columns from 1 up to, but
                        // not including, actualColumnCount.
                        for (int columnIndex = 1; columnIndex < actualColumnCount; columnIndex++) {
                            if ("Voucher_Type".ToUpper().Equals(templateWorkSheet.Range[this.actualDataStartRow - 1, columnIndex].Value.ToUpper())) {
                                dataColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }
                    // When no Voucher_Type header is found, no validation is set, but the workbook
                    // is still saved.
                    if (dataColumnIndex != -1) {
                        // As with units, the validation spans rows actualDataStartRow through the
                        // grid's RowCount in the matched column.
                        Syncfusion.XlsIO.IDataValidation vaLidationSourceCell = templateWorkSheet.Range[dataStartRow, dataColumnIndex, rowCount, dataColumnIndex].DataValidation;
                        // The voucher-type list is sorted in place, so the field itself stays
                        // sorted after this call. No duplicate removal is applied here.
                        debitNotesChildVoucherTypes.Sort();
                        if (workBook.Worksheets.Where(w => "PURCHASE_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0) {
                            workBook.Worksheets.Create("PURCHASE_CHILD_VOUCHER_TYPES");
                        }
                        Syncfusion.XlsIO.IWorksheet debitNotesPurchaseChildVoucherTypesWorkSheet = workBook.Worksheets["PURCHASE_CHILD_VOUCHER_TYPES"];
                        debitNotesPurchaseChildVoucherTypesWorkSheet.Clear();
                        debitNotesPurchaseChildVoucherTypesWorkSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        if (debitNotesChildVoucherTypes.Count > 0) {
                            // This value is read again after the loop below, and that second count
                            // decides the dropdown source size.
                            int totalRecordsCount = debitNotesPurchaseChildVoucherTypesWorkSheet.UsedRange.Rows.Count();
                            var range = debitNotesPurchaseChildVoucherTypesWorkSheet.Range;
                            int index = 0;
                            foreach (string value in debitNotesChildVoucherTypes) {
                                index++;
                                range[index, 1].Value = value;
                            }
                            totalRecordsCount = debitNotesPurchaseChildVoucherTypesWorkSheet.UsedRange.Rows.Count();
                            vaLidationSourceCell.AllowType = Syncfusion.XlsIO.ExcelDataType.User;
                            // The source is column A, rows 1 to the count written. With three
                            // voucher types, that is A1:A3.
                            vaLidationSourceCell.DataRange = debitNotesPurchaseChildVoucherTypesWorkSheet.UsedRange[1, 1, totalRecordsCount, 1];
                            vaLidationSourceCell.ShowErrorBox = false;
                            vaLidationSourceCell.IsPromptBoxVisible = true;
                            vaLidationSourceCell.ShowPromptBox = true;
                        }
                    }
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex) {
                // Logs and rethrows, which stops the remaining steps of the load sequence.
                this._logger.Error("Exception while setting inventory name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Restores the back color of Status cells in the live grid, except for rows whose status
        /// reads "Failed". It locates the Status and Total columns in header row 1 and stores their
        /// indexes in shared fields for other code in the form.
        /// </summary>
        private void ResetStatusColumnBackColor() {
            try {
                if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) {
                    return;
                }
                // The column count comes from the first used row, which is taken to be the header
                // row.
                int actualColumnCount = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int actualRowCount = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // The Columns collection is zero-based and sheet ranges are one-based, hence the
                // +1. A Status header found later in the row overwrites an earlier one.
                for (int columnIndex = 0; columnIndex < actualColumnCount; columnIndex++) {
                    if ("Status".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText)) {
                        this.statusColumnIndex = columnIndex + 1;
                    }
                    if ("Total".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText)) {
                        // roundOffColumnIndex keeps the zero-based position of Total, which as a
                        // one-based sheet column is the column just left of Total. For example,
                        // Total at position 7 gives totalColumnIndex 8 and roundOffColumnIndex 7.
                        this.roundOffColumnIndex = columnIndex;
                        this.totalColumnIndex = columnIndex + 1;
                    }
                }
                // Colors are copied only when both indexes are set, meaning neither is -1.
                if (this.statusColumnIndex != -1 && this.roundOffColumnIndex != -1) {
                    // Rows run from actualDataStartRow up to RowCount minus 2. A "Failed" status
                    // keeps its highlight, and every other status cell takes the back color of the
                    // column left of Total.
                    for (int rowIndex = this.actualDataStartRow; rowIndex < actualRowCount - 1; rowIndex++) {
                        if (!"Failed".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].DisplayText)) {
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].CellStyle.Color = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Errors are logged and rethrown to the caller.
                this._logger.Error("Exception while resetting status column back color. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Puts the progress bar back to zero with the idle label "No Action In Progress." and sets
        /// IsFullMessage. Failures are only logged, so a display problem never interrupts the
        /// caller.
        /// </summary>
        private void ResetProgressBar() {
            try {
                this.IsFullMessage = true;
                this.ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex) {
                this._logger.Error("Exception while showing progress bar. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Method to generate the nature of return list
        /// </summary>
        /// <returns>returns the nature of return list on successful response, else throws exception</returns>
        private List<string> GetNatureOfReturnList() {
            // Each entry starts with a two-digit code, so the ascending string sort keeps them in
            // numeric order, from 01 to 07.
            try {
                return (from s in new List<string> { "01-Sales Return", "02-Post Sale Discount", "03-Deficiency in Services", "04-Correction in Invoice", "05-Change in POS", "06-Finalization of Provisional assessment", "07-Others" }
                        orderby s ascending
                        select s).ToList();
            }
            catch (Exception ex) {
                // The list is built in memory, and the catch only logs and rethrows.
                this._logger.Error("Exception while getting nature of return list. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Method to increment the progress bar value
        /// </summary>
        /// <param name="value">value to be incremented</param>
        private void IncrementProgressBarValue(int value) {
            try {
                // Adds to the current value. A ProgressBar throws when Value goes past Maximum,
                // and that exception is caught here and logged by message only, so the bar stays
                // at its last value.
                this.progressBar.Value = this.progressBar.Value + value;
            }
            catch (Exception ex) {
                this._logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Method to reset the progress bar value
        /// </summary>
        /// <param name="actionName">name of the action to be set</param>
        private void ResetProgressBarValue(string actionName) {
            try {
                // A null, empty or whitespace name keeps the previous ActionName, but the bar is
                // still reset to zero.
                if (!string.IsNullOrWhiteSpace(actionName)) {
                    this.ActionName = actionName;
                }
                // Zero is always within the bar's range, so this line resets the bar no matter the
                // previous value.
                this.progressBar.Value = 0;
            }
            catch (Exception ex) {
                this._logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Method to trigger on debit notes With Inventory form load
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event data</param>
        private void DebitNotesWithInventoryForm_Load(object sender, EventArgs e) {
            // Runs once when the form opens. It configures the grid, rebuilds the template file
            // with all dropdowns, then opens that file in the spreadsheet control.
            try {
                // The caption is set only when metadata with a non-blank company name is present;
                // otherwise the designer caption stays.
                if (this.EntityMetadata != null && !string.IsNullOrWhiteSpace(this.EntityMetadata.CompanyName)) {
                    this.Text = this.EntityMetadata.CompanyName + " - DebitNoteWithInventory - ODBC Port: " + this.EntityMetadata.TallyServerPort;
                }
                this.debitNotesWithInventorySpreadSheet.AllowFiltering = true;
                this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                this.debitNotesWithInventorySpreadSheet.ActiveGrid.ShowComment = true;
                this.debitNotesWithInventorySpreadSheet.HistoryManager.Enabled = true;
                this.cbRunTimeChecks.Checked = false;
                // The template is cleared before any dropdown method loads it, so each load starts
                // from a fresh file.
                ClearTemplateFile();
                // Ledgers, GSTIN maps, stock items, child voucher types and the company list are
                // loaded first, because the dropdown methods below read them.
                this.PopulateRequiredLedgers();
                this.SetGstInToSupplierNameMap();
                this.PopulateStockItems();
                this.PopulateDebitNotesChildVoucherTypes();
                this.GetCompanyList();
                // Each dropdown step opens, edits and saves CsvTemplateFilePath in turn. If a step
                // throws, the remaining steps and the Open call are skipped.
                this.SetSupplierNameDropdownValues();
                this.SetPurchaseLedgerNameDropdownValues();
                this.SetInventoryNameDropdownValues();
                this.SetInventoryUnitDropdownValues();
                this.SetPurchaseChildVoucherNameDropdownValues();
                this.SetTaxDropdownValues();
                this.SetExpenseDropdownValues();
                this.SetRoundingOffDropdownValues();
                this.SetNatureOfReturnDropdownValues();
                // The control opens the template only after every save, so the user sees all of
                // the dropdowns.
                this.debitNotesWithInventorySpreadSheet.Open(CsvTemplateFilePath);
                this.ResetProgressBar();
            }
            catch (Exception ex) {
                // Every failure during load is logged and shown to the user, so the form stays
                // open instead of crashing.
                string errorMessage = "Exception while loading the debit notes With Inventory form. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Rebuilds two lookups from the purchase party ledgers: supplier name to ledger, and GSTIN
        /// to ledger. Ledgers are fetched from the business layer only when ledgersMap has no
        /// PurchasePartyNameLedgers entry yet.
        /// </summary>
        private void SetGstInToSupplierNameMap() {
            try {
                // Both maps are emptied first, so removed or renamed ledgers do not linger between
                // calls.
                this.SupplierNameToGSTINMap.Clear();
                this.GSTINToSupplierMap.Clear();
                BusinessLayer.ILedgerBL ledgerBL = new BusinessLayer.LedgerBL();
                if (!this.ledgersMap.ContainsKey("PurchasePartyNameLedgers")) {
                    this.ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }
                if (this.ledgersMap != null && this.ledgersMap.ContainsKey("PurchasePartyNameLedgers") && this.ledgersMap["PurchasePartyNameLedgers"] != null) {
                    foreach (BusinessEntity.Ledger ledger in this.ledgersMap["PurchasePartyNameLedgers"]) {
                        // A ledger enters the maps only if it has both a GSTIN and a name. If two
                        // ledgers share a name or a GSTIN, the later one overwrites the earlier.
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name)) {
                            this.SupplierNameToGSTINMap[ledger.Name] = ledger;
                            this.GSTINToSupplierMap[ledger.PartyGSTIN] = ledger;
                        }
                    }
                }
            }
            catch (Exception ex) {
                this._logger.Error("Exception whlie setting Supplier Name to GSTIN Map. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes the listed ledger categories from ledgersMap when they are present. Any other
        /// keys, including the purchase-side ones, stay as they are.
        /// </summary>
        private void ClearRequiredLedgers() {
            try {
                // Each removal is guarded, so calling this on an empty or partly filled map is
                // harmless.
                if (this.ledgersMap.ContainsKey("TaxLedger")) {
                    this.ledgersMap.Remove("TaxLedger");
                }
                if (this.ledgersMap.ContainsKey("SalesLedger")) {
                    this.ledgersMap.Remove("SalesLedger");
                }
                if (this.ledgersMap.ContainsKey("SalesPartyNameLedgers")) {
                    this.ledgersMap.Remove("SalesPartyNameLedgers");
                }
                if (this.ledgersMap.ContainsKey("SalesAndExpenseLedger")) {
                    this.ledgersMap.Remove("SalesAndExpenseLedger");
                }
                if (this.ledgersMap.ContainsKey("ExpenseLedgers")) {
                    this.ledgersMap.Remove("ExpenseLedgers");
                }
                if (this.ledgersMap.ContainsKey("SalesRoundingOffLedgers")) {
                    this.ledgersMap.Remove("SalesRoundingOffLedgers");
                }
            }
            catch (Exception ex) {
                this._logger.Error("Exception while clearing required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Trims leading and trailing whitespace from every data cell in one named column of the
        /// live grid; for example, " Bolt 10mm " becomes "Bolt 10mm". Only Inventory_Name,
        /// Supplier_Name, Inventory_UOM, Original_Invoice_Number and CN_Number are recognized, and
        /// any other name changes nothing.
        /// </summary>
        private void TrimColumnValues(string columnName) {
            try {
                if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) {
                    return;
                }
                if (string.IsNullOrWhiteSpace(columnName)) {
                    return;
                }
                // The header row is row 1 here, and its used cell count limits both the header
                // search and the blank-row check below.
                int actualColumnCount = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int currentCoulmnIndex = 0; currentCoulmnIndex < actualColumnCount; currentCoulmnIndex++) {
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCoulmnIndex].DisplayText)) {
                        // The zero-based position in the Columns collection becomes a one-based
                        // sheet column index.
                        columnIndex = currentCoulmnIndex + 1;
                        break;
                    }
                    if (columnName.Equals("Supplier_Name") && "Supplier_Name".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCoulmnIndex].DisplayText)) {
                        columnIndex = currentCoulmnIndex + 1;
                        break;
                    }
                    if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCoulmnIndex].DisplayText)) {
                        columnIndex = currentCoulmnIndex + 1;
                        break;
                    }
                    if (columnName.Equals("Original_Invoice_Number") && "Original_Invoice_Number".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCoulmnIndex].DisplayText)) {
                        columnIndex = currentCoulmnIndex + 1;
                        break;
                    }
                    if (columnName.Equals("CN_Number") && "CN_Number".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[currentCoulmnIndex].DisplayText)) {
                        columnIndex = currentCoulmnIndex + 1;
                        break;
                    }
                }
                if (columnIndex != -1) {
                    int actualRowCount = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // Rows run from actualDataStartRow through RowCount inclusive, but the loop
                    // stops at the first row that is entirely blank across the header's columns.
                    // Data after a gap is therefore left untrimmed.
                    for (int currentRowIndex = this.actualDataStartRow; currentRowIndex < actualRowCount + 1; currentRowIndex++) {
                        if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, 1, currentRowIndex, actualColumnCount].IsBlank) {
                            break;
                        }
                        string displayText = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, columnIndex].DisplayText;
                        if (displayText != null) {
                            // The trimmed text is written back as the cell value, and then the
                            // cell is invalidated so the grid repaints it at once.
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, columnIndex].Value = displayText.Trim();
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Errors are logged and shown in a message to the user, not rethrown, so a caller
                // continues after a failed trim.
                string errorMessage = "Exception while triming inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }
    }
}
