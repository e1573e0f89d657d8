/*
 * Handles the events of a Windows Forms screen built around a Syncfusion spreadsheet that holds
 * GSTR1 e-invoice sales rows, and holds the helpers those events use. When a workbook loads, the
 * handler selects the first worksheet and inserts any sales or tax ledger columns that the
 * mappings name but the sheet lacks. It then sets up cell types, events and number formats, and
 * loads the e-invoice file unless the load came from a failed-entries reload. Choosing a round-off
 * mode recomputes each row's Total and RoundOff cells from the amount columns that lie between
 * Narration and RoundOff. The methods share form fields: column indexes found by matching header
 * text, actualDataStartRow, ResultDataTable and the triggeredFailedLoadEntries flag.
 * LoadFailedEntries sets that flag before ReloadFailedEntries reopens a trimmed copy of the sheet,
 * which runs the workbook-loaded handler again.
 */
using TorbeZaWebClient;
using BusinessEntity;
using BusinessEntity.GSTR1;
using ExcelDataUtility;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader;
using PreProcessorUploader;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using Utility;
using Utility.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;

namespace JaldeTix.Tally.GSTR1.EInvoice
{
    public partial class Gstr1EInvoiceSalesForm : Form
    {
        /// <summary>
        /// Inserts one column per missing sales ledger name, starting at the index from
        /// GetLastSalesLedgerIndex. Each new column gets "Sales" in row 1 and the ledger name in
        /// row 2, and every used row copies its cell style from the column to its left. The names
        /// go into consecutive columns, so they keep their list order. An empty list or an empty
        /// used range leaves the sheet unchanged. Errors are logged and rethrown to the
        /// workbook-loaded handler.
        /// </summary>
        private void AddMissingSalesLedgerColumns(List<string> missingSalesLedgerColumns)
        {
            try
            {
                int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // An empty sheet has no header cells to copy styles from, so nothing is inserted.
                if (rowCount == 0)
                {
                    return;
                }

                int salesLedgerColumnIndex = GetLastSalesLedgerIndex();
                foreach (string missingSalesLedgerColumn in missingSalesLedgerColumns)
                {
                    // Inserting at this index shifts the existing column at that position, and all
                    // columns after it, one place to the right. The column at index - 1 then
                    // becomes the style source for the new column.
                    salesSpreadSheet.ActiveSheet.InsertColumn(salesLedgerColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[1, salesLedgerColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[1, salesLedgerColumnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[1, salesLedgerColumnIndex].Value = "Sales";
                    salesSpreadSheet.ActiveGrid.InvalidateCell(1, salesLedgerColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[2, salesLedgerColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[2, salesLedgerColumnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[2, salesLedgerColumnIndex].Value = missingSalesLedgerColumn;
                    salesSpreadSheet.ActiveGrid.InvalidateCell(2, salesLedgerColumnIndex);

                    // The row count was taken before any column was inserted, and it covers the
                    // two header rows again. As a result, rows 1 and 2 get their style copied a
                    // second time here.
                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerColumnIndex - 1].CellStyle;
                    }

                    // The next missing name goes just right of the column just added. For example,
                    // a start index of 10 with two names fills columns 10 and 11.
                    salesLedgerColumnIndex++;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works the same way as AddMissingSalesLedgerColumns, but starts at the index from
        /// GetLastTaxLedgerIndex and writes "Duties and Taxes" as the row 1 group header. The
        /// ledger name goes in row 2.
        /// </summary>
        private void AddMissingTaxLedgerColumns(List<string> missingTaxLedgerColumns)
        {
            try
            {
                int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return;
                }

                int salesLedgerColumnIndex = GetLastTaxLedgerIndex();
                foreach (string missingSalesLedgerColumn in missingTaxLedgerColumns)
                {
                    salesSpreadSheet.ActiveSheet.InsertColumn(salesLedgerColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[1, salesLedgerColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[1, salesLedgerColumnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[1, salesLedgerColumnIndex].Value = "Duties and Taxes";
                    salesSpreadSheet.ActiveGrid.InvalidateCell(1, salesLedgerColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[2, salesLedgerColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[2, salesLedgerColumnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[2, salesLedgerColumnIndex].Value = missingSalesLedgerColumn;
                    salesSpreadSheet.ActiveGrid.InvalidateCell(2, salesLedgerColumnIndex);

                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerColumnIndex - 1].CellStyle;
                    }

                    salesLedgerColumnIndex++;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs each time a workbook opens in the spreadsheet, including the template reset and the
        /// failed-entries reload. The order matters. The first worksheet must be active before the
        /// ledger columns are added, because both add methods work on ActiveSheet. The columns are
        /// also added before the cell setup runs. Exceptions are logged and shown rather than
        /// rethrown, so a failed step stops the rest of the handler.
        /// </summary>
        private void salesSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                // When the workbook has no worksheets, whatever ActiveSheet already refers to
                // stays in use.
                if (salesSpreadSheet.Workbook != null && salesSpreadSheet.Workbook.Worksheets != null && salesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    salesSpreadSheet.ActiveSheet = salesSpreadSheet.Workbook.Worksheets[0];
                }

                salesSpreadSheet.ActiveSheet.Comments.Clear();
                salesSpreadSheet.ActiveGrid.Invalidate();

                List<string> salesLedgersFromSheet = GetSalesLedgersFromSheet();
                List<string> salesLedgersFromMappings = GetSalesLedgersFromMappings();
                // Except yields the mapping names absent from the sheet using ordinal,
                // case-sensitive string equality, and it drops duplicates. For example, mappings
                // {A, B, B} against a sheet with {A} yield {B}.
                List<string> missingSalesLedgerColumns = salesLedgersFromMappings.Except(salesLedgersFromSheet).ToList();
                AddMissingSalesLedgerColumns(missingSalesLedgerColumns);

                List<string> taxLedgersFromSheet = GetTaxLedgersFromSheet();
                List<string> taxLedgersFromMappings = GetTaxLedgersFromMappings();
                List<string> missingTaxLedgerColumns = taxLedgersFromMappings.Except(taxLedgersFromSheet).ToList();
                AddMissingTaxLedgerColumns(missingTaxLedgerColumns);

                // Cell setup and loading of the e-invoice file run only when the loaded workbook
                // has at least one grid.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();

                    // LoadFailedEntries sets this flag before reopening the sheet, so a reload of
                    // failed rows skips LoadGSTR1File. Every other load calls it.
                    if (!triggeredFailedLoadEntries)
                    {
                        LoadGSTR1File();
                    }
                    // The flag is cleared only inside this branch, so a load without grids leaves
                    // it set for the next load.
                    triggeredFailedLoadEntries = false;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Fires on any toggle state change, both on and off. It reopens the template and rebuilds
        /// the dropdown lists. PopulateSalesChildVoucherTypes must run before
        /// SetSalesChildVoucherNameDropdownValues, because the latter sorts and writes the
        /// salesChildVoucherTypes list that the former fills. Errors are logged and shown instead
        /// of rethrown.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                salesSpreadSheet.Open(CsvTemplateFilePath);
                PopulateSalesChildVoucherTypes();
                SetSalesChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                ResetSummary();
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while resetting the sales spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Opens the template file in a separate ExcelEngine workbook, not the one on screen. It
        /// finds the column whose header, one row above actualDataStartRow, equals "Voucher_Type"
        /// ignoring case. The sorted child voucher types are written to column A of a hidden
        /// SALES_CHILD_VOUCHER_TYPES sheet. That column then gets a list validation that points at
        /// this range for the data rows. The workbook is saved back over the template path, and the
        /// using block disposes the engine.
        /// </summary>
        private void SetSalesChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEnginePurchase = new ExcelEngine())
                {
                    IApplication application = excelEnginePurchase.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];
                    workSheet.EnableSheetCalculations();
                    var dataStartRowIndex = actualDataStartRow;
                    // The validation range ends at the row count of the on-screen grid, not at the
                    // used rows of the template workbook.
                    var rowCount = salesSpreadSheet.ActiveGrid.RowCount;

                    var salesChildVoucherNameColumnIndex = -1;
                    if (rowCount > 0)
                    {
                        // Columns are scanned from 1 up to one less than the used column count,
                        // with 1-based Range indexes.
                        for (int columnIndex = 1; columnIndex < workSheet.UsedRange.Columns.Count(); columnIndex++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(workSheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                salesChildVoucherNameColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }

                    // When no Voucher_Type header is found, no validation is set, but the template
                    // is still saved.
                    if (salesChildVoucherNameColumnIndex != -1)
                    {
                        //Creates the validation
                        IDataValidation chartValidation = workSheet.Range[dataStartRowIndex, salesChildVoucherNameColumnIndex, rowCount, salesChildVoucherNameColumnIndex].DataValidation;

                        // Sort reorders the shared field in place, so later readers of
                        // salesChildVoucherTypes also see it sorted.
                        salesChildVoucherTypes.Sort();
                        if (workbook.Worksheets.Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }

                        IWorksheet childVoucherTypesWorkSheet = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        // Clearing the sheet first removes entries from an earlier run, so the
                        // list holds only the current voucher types.
                        childVoucherTypesWorkSheet.Clear();
                        childVoucherTypesWorkSheet.Visibility = WorksheetVisibility.Hidden;
                        // With no voucher types, the validation object is fetched but left
                        // unconfigured.
                        if (salesChildVoucherTypes.Count > 0)
                        {
                            var usedRowCount = childVoucherTypesWorkSheet.UsedRange.Rows.Count();

                            IRange childVoucherTypesRange = childVoucherTypesWorkSheet.Range;
                            int rowIndex = 0;
                            foreach (string salesChildVoucherType in salesChildVoucherTypes)
                            {
                                rowIndex++;
                                childVoucherTypesRange[rowIndex, 1].Value = salesChildVoucherType;
                            }

                            // Recounted after writing, so the range covers exactly the rows
                            // filled. For example, three types give A1:A3.
                            usedRowCount = childVoucherTypesWorkSheet.UsedRange.Rows.Count();

                            // ExcelDataType.User takes its allowed values from DataRange. With
                            // ShowErrorBox off, a typed value outside the list raises no error
                            // box, while the prompt box stays visible.
                            chartValidation.AllowType = ExcelDataType.User;
                            chartValidation.DataRange = childVoucherTypesWorkSheet.UsedRange[1, 1, usedRowCount, 1];

                            chartValidation.ShowErrorBox = false;
                            chartValidation.IsPromptBoxVisible = true;
                            chartValidation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clears the record count and amount figures and keeps only the label prefixes. The
        /// round-off handler fills the amount back in later.
        /// </summary>
        private void ResetSummary()
        {
            try
            {
                lblTotalRecord.Text = "Total Records: ";
                lblTotalAmount.Text = "Total Amount: ";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The selected round-off mode is stored as the split button's text, which the dropdown
        /// click handler sets. It is passed as is to numberUtility.GetRoundOffAndTotalValues.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Stores the chosen round-off mode, then recalculates every data row from
        /// actualDataStartRow until the first fully blank row. Each row's item amounts are summed,
        /// and the Total and RoundOff cells are filled from the chosen mode. The grand total label
        /// shows the sum of the new Total cells. Errors are logged and shown rather than rethrown.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string changedRoundOffValue = e.ClickedItem.Text;
                splitRoundOffButton.Text = changedRoundOffValue;

                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    // Rows and Columns are 0-based arrays, while Range takes 1-based numbers.
                    // Adding one converts the position, and the plain position is the column just
                    // left of Total. For example, position 12 gives Total at column 13 and
                    // RoundOff at column 12.
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                        roundOffColumnIndex = columnIndex;
                    }

                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                }

                // A value of -1 means the header was never matched. The handler then shows a
                // message and returns with no rows changed, although the button text has already
                // switched to the new mode.
                if (totalColumnIndex == -1)
                {
                    var errorMessage = "Total column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    var errorMessage = "RoundOff column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (narrationColumnIndex == -1)
                {
                    var errorMessage = "Narration column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                var rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                decimal totalAmount = 0;
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    // Recalculation stops at the first row whose cells are all blank, so rows
                    // below a gap keep their old totals.
                    if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }

                    decimal total = 0;
                    // The sum runs from the column after Narration up to the column just before
                    // RoundOff. For example, Narration at 0-based 5 and RoundOff at 0-based 11
                    // give narrationColumnIndex 6 and roundOffColumnIndex 12, so columns 7 to 11
                    // are summed.
                    for (int itemColumnIndex = narrationColumnIndex + 1; itemColumnIndex < roundOffColumnIndex; itemColumnIndex++)
                    {
                        // Beyond returning the amount, RoundingCellValue may also rewrite the cell
                        // to two decimals.
                        decimal amount = RoundingCellValue(rowIndex, itemColumnIndex);
                        total += amount;
                    }

                    decimal totalWithRoundOff = 0;
                    decimal roundOff = 0;
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), total, out totalWithRoundOff, out roundOff);
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = totalWithRoundOff.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[rowIndex, roundOffColumnIndex].Value = roundOff.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, roundOffColumnIndex);

                    // The grand total adds the value parsed back from the Total cell just written.
                    // A Total that does not parse adds nothing.
                    if (decimal.TryParse(salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out decimal amount2))
                    {
                        totalAmount = totalAmount + amount2;
                    }
                }

                var totalAmountValue = stringUtility.GetLocalCurrencyData(totalAmount);
                lblTotalAmount.Text = "Total Amount: " + totalAmountValue;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }


        /// <summary>
        /// When the sheet holds data not yet saved, asks whether to save it. Answering Yes saves
        /// and lets the form close, but if the save fails the close is cancelled so the data is not
        /// lost. Answering No closes without saving. If an exception occurs, it is logged and
        /// shown, and the close goes ahead because Cancel is never set on that path.
        /// </summary>
        private void Gstr1SalesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (uiHelper.HasWorkSheetUnSavedData(salesSpreadSheet, headerRow: (actualDataStartRow - 2), actualDataStartRow))
                {
                    var message = "File contains unsaved data. Do you want to save it?";
                    var dialogPromptResult = MessageBox.Show(message, "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (DialogResult.Yes.Equals(dialogPromptResult))
                    {
                        var isSaveSuccessfull = uiHelper.SaveXlsxFile(salesSpreadSheet);
                        if (isSaveSuccessfull)
                        {
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // The checkbox state is copied into doRunTimeChecks, which is read outside this
                // handler.
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #region Progress Bar
        /// <summary>
        /// These three properties hold the progress state that progressBar_ValueChanged reads to
        /// build the bar's text.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Adds to the current value. Any exception is only logged with its message, so a progress
        /// update never interrupts the work it reports on.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// A blank action name keeps the previous ActionName, and only the value is set back to
        /// zero.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the bar text each time the value changes. In full-message mode only ActionName is
        /// shown. Otherwise the text reports progress against TotalRecordsCount. For example, 20 of
        /// 50 gives "Action: 20 out of 50 records are processed.", and once the value reaches 50 it
        /// adds "Refreshing..". The event is marked handled together with the text set here.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else
                {
                    if (progressBar.Value < TotalRecordsCount)
                    {
                        e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed.";
                    }
                    else
                    {
                        e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                    }
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// The properties are set before Value is reset, because that reset triggers the
        /// value-changed handler that reads them. Maximum equals the record count, so one increment
        /// per record fills the bar.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Turns on full-message mode so the idle bar shows only the action name, "No Action In
        /// Progress.".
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
        #endregion
        /// <summary>
        /// Trims leading and trailing spaces in one column, found by its header text. Only
        /// "Customer_Name" and "Invoice_Number" are matched, so any other name changes nothing.
        /// Each data row up to the first fully blank row gets its trimmed display text written back
        /// as the cell value. Errors are logged and shown.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                // Rows[1].Columns is a 0-based array, so the matched position plus one gives the
                // 1-based column for Range.
                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int itemColumnIndex = -1;
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if (columnName.Equals("Customer_Name") && "Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        itemColumnIndex = columnIndex + 1;
                        break;
                    }

                    if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        itemColumnIndex = columnIndex + 1;
                        break;
                    }
                }

                if (itemColumnIndex != -1)
                {
                    // The loop's upper bound is the on-screen grid's row count, and the blank-row
                    // check usually stops it earlier.
                    var rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        if (salesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            break;
                        }

                        var itemValue = salesSpreadSheet.ActiveSheet.Range[rowIndex, itemColumnIndex].DisplayText;
                        // The trimmed text is written back to every non-blank-row cell, even when
                        // trimming changes nothing.
                        if (itemValue != null)
                        {
                            salesSpreadSheet.ActiveSheet.Range[rowIndex, itemColumnIndex].Value = itemValue.Trim();
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, itemColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Returns true when the text is blank, has no dot, or has at most two characters after its
        /// first dot. For example, "12.5" and "12" pass, while "12.345" fails because 6 - 2 - 1 = 3
        /// characters follow the dot. It counts characters, not digits.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }

                return (s.Length - s.IndexOf(".") - 1) <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads a cell as a decimal, rounding it to two places and writing it back when more than
        /// two decimals appear. It checks twice: first the raw value, then the display text,
        /// because formatting can make them differ. Rounding is away from zero, so "10.005" becomes
        /// 10.01 and "-10.005" becomes -10.01. A cell that parses in neither form returns 0.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal cellValue = 0;
                // Value is the raw cell text, before any display formatting.
                var range = salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                if (decimal.TryParse(range, out cellValue) && !HasValidDecimal(range))
                {
                    cellValue = Math.Round(cellValue, 2, MidpointRounding.AwayFromZero);
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                string displayValue = salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (!decimal.TryParse(displayValue, out _))
                {
                    return cellValue;
                }
                if (decimal.TryParse(displayValue, out cellValue) && !HasValidDecimal(displayValue))
                {
                    cellValue = Math.Round(cellValue, 2, MidpointRounding.AwayFromZero);
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }
                // The result comes from the display text. When that text is not a number, the
                // value from the raw value check is returned above.
                return cellValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private bool HasAnyFailedRecords()
        {
            try
            {
                var hasFailedRecords = false;
                // Scans exactly as many rows as ResultDataTable has, starting at
                // actualDataStartRow. Status must equal "Failed" in case and spelling. The scan
                // continues after the first match, which does not change the result.
                for (int rowIndex = actualDataStartRow; rowIndex < actualDataStartRow + ResultDataTable.Rows.Count; rowIndex++)
                {
                    var status = salesSpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && status.Equals("Failed"))
                    {
                        hasFailedRecords = true;
                    }
                }
                return hasFailedRecords;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Keeps only the failed rows and reopens them as a new workbook. When no row has failed,
        /// shows a message, clears the failed-load flag and returns with the sheet unchanged.
        /// Otherwise it deletes every row whose status is set but is not "Failed", so rows with a
        /// blank status stay. The result is saved under the Input folder of AppDataFolder, in a
        /// file named from the current day, month, year and time, and then opened.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    triggeredFailedLoadEntries = false;
                    return;
                }

                for (int rowIndex = actualDataStartRow; rowIndex < actualDataStartRow + ResultDataTable.Rows.Count; rowIndex++)
                {
                    var status = salesSpreadSheet.ActiveSheet.Range[rowIndex, this.statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && !status.Equals("Failed"))
                    {
                        salesSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        // Deleting a row moves the rows below it up one place, so the index steps
                        // back to check the row that has moved into this position.
                        rowIndex--;
                    }
                }

                var folderPath = Path.Combine(AppDataFolder, "Input");
                var fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                folderPath = Path.Combine(folderPath, fileName);
                salesSpreadSheet.Workbook.SaveAs(folderPath);
                // Opening the saved copy runs the workbook-loaded handler. Because
                // triggeredFailedLoadEntries is set, that handler skips LoadGSTR1File.
                salesSpreadSheet.Open(folderPath);
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Sets the flag before the reload, so the workbook-loaded handler that the reload triggers
        /// leaves the failed rows in place. On an exception the flag is cleared, so a later normal
        /// load still calls LoadGSTR1File, and the exception is rethrown.
        /// </summary>
        private void LoadFailedEntries()
        {
            try
            {
                triggeredFailedLoadEntries = true;
                ReloadFailedEntries();
            }
            catch (Exception ex)
            {
                triggeredFailedLoadEntries = false;
                _logger.Error("Exception while handling load failed entries event. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the workbook at GSTR1Setting.GSTR1EInvoiceFilePath into a DataTable. The file must
        /// contain a table named "b2b, sez, de" or "b2b", or an exception is thrown. If both exist,
        /// "b2b" is used because it is assigned last. The first two rows are dropped, and the next
        /// row supplies the column names and is removed as well. For example, 10 rows leave a
        /// header row plus 7 data rows.
        /// </summary>
        private DataTable ReadGSTR1Sheet()
        {
           
            try
            {
                DataTable dataTable = null;

                ExcelDataHelper _eDataHelper = new ExcelDataHelper();
                var excelData = _eDataHelper.ReadExcelData(GSTR1Setting.GSTR1EInvoiceFilePath, true);
                if (!excelData.Tables.Contains("b2b, sez, de") && !excelData.Tables.Contains("b2b"))
                {
                    throw new Exception("Excel does not contains sheet with name b2b, sez, de or b2b");
                }
                if (excelData != null && excelData.Tables.Count > 0 && excelData.Tables.Contains("b2b, sez, de"))
                {
                    dataTable = excelData.Tables["b2b, sez, de"];
                }
                if (excelData != null && excelData.Tables.Count > 0 && excelData.Tables.Contains("b2b"))
                {
                    dataTable = excelData.Tables["b2b"];
                }

                //removing the first two rows and getting headers from the next row
                if (dataTable.Rows.Count >= 2)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        dataTable.Rows.RemoveAt(0);
                    }
                }

                // With fewer than two rows, nothing is dropped first, so row 0 becomes the header.
                // An empty table keeps its original column names.
                if (dataTable.Rows.Count > 0)
                {
                    DataRow columnNames = dataTable.Rows[0];
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // Each header cell's text becomes the column name. Two equal header texts
                        // make the rename throw, since a DataTable does not allow duplicate column
                        // names.
                        column.ColumnName = columnNames[column].ToString();
                    }
                    dataTable.Rows.RemoveAt(0);
                }
                return dataTable;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while reading GSTR 1 sheet. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Finds each known header by exact text and stores its 1-based column in the shared index
        /// fields that other methods use. If a header appears twice, the later match wins. A header
        /// that is not found leaves its field at its previous value. RoundOff is taken to be the
        /// column just left of Total.
        /// </summary>
        private void SetColumnIndex()
        {
            try
            {
                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerGstInColumnIndex = columnIndex + 1;
                    }

                    if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerNameColumnIndex = columnIndex + 1;
                    }

                    if ("Invoice_Date".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                    }

                    if ("Invoice_Number".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = columnIndex + 1;
                    }

                    if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                    }

                    if ("Receiver_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        receiverNameColumnIndex = columnIndex + 1;
                    }

                    if ("Status".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusColumnIndex = columnIndex + 1;
                    }

                    if ("StatusComments".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusCommentsColumnIndex = columnIndex + 1;
                    }

                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                        roundOffColumnIndex = columnIndex;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting column index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Returns the row count the grid should have. A table larger than the spreadsheet's
        /// default row count gets its row count plus 10 spare rows, and any other table, including
        /// null, gets the default. For example, with a default of 100, 250 rows give 260 and 80
        /// rows give 100.
        /// </summary>
        private int GetMaxRowCount(DataTable dt)
        {
            try
            {
                if (dt != null && dt.Rows.Count > salesSpreadSheet.DefaultRowCount)
                {
                    return dt.Rows.Count + 10;
                }
                else
                {
                    return salesSpreadSheet.DefaultRowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Applies the row count from GetMaxRowCount to the grid of the first worksheet, looked up
        /// by name, and to the active grid. When the workbook has no worksheets, nothing changes.
        /// </summary>
        private void SetSheetMaxRowCount(DataTable dt)
        {
            try
            {
                if (salesSpreadSheet.Workbook != null && salesSpreadSheet.Workbook.Worksheets != null && salesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet workSheet = salesSpreadSheet.Workbook.Worksheets[0];
                    var rowCount = GetMaxRowCount(dt);
                    salesSpreadSheet.GridCollection[workSheet.Name].RowCount = rowCount;
                    salesSpreadSheet.ActiveGrid.RowCount = rowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
