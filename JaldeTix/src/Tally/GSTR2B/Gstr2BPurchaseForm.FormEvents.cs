/*
 * Keeps the GSTR-2B purchase spreadsheet in step with the ledger mappings and handles the form's
 * spreadsheet, round-off, progress bar and failed-entry events. When a workbook loads, ledger
 * names from GSTR2BSetting that have no column yet are inserted next to the existing purchase and
 * tax ledger columns. The remaining sheet setup and the GSTR-2B load run after that. The reset
 * toggle reopens the template and rebuilds its dropdown lists, and the voucher type list is
 * written into the template file through a separate XlsIO engine. Reloading failed entries deletes
 * the other rows, then saves and reopens the workbook, with triggeredFailedLoadEntries telling the
 * load handler to skip the GSTR-2B load that one time. Column positions found by header text are
 * kept in shared index fields that the round-off and status code read.
 */
using BusinessEntity;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using ExcelDataUtility;
using JaldeTix.Helper.Interface;
using JaldeTix.Helper;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class Gstr2BPurchaseForm : Form
    {
        #region Private Methods

        /// <summary>
        /// To get tax ledgers from mappings.
        /// </summary>
        /// <returns>Returns tax ledgers.</returns>
        private List<string> GetTaxLedgersFromMappings()
        {
            try
            {
                // Collects every non-blank ledger name from the Rate3Pct through Rate28Pct fields
                // of each tax ledger setting, in that field order, then appends "Cess" whether or
                // not any setting exists. Distinct drops repeats with a case-sensitive match and
                // keeps first positions. For example, one setting naming "GST" for two rates plus
                // a second setting naming "GST" again yields ["GST", "Cess"], and with no settings
                // the result is just ["Cess"].
                List<string> taxLedgers = new List<string>();
                if (GSTR2BSetting!=null && GSTR2BSetting.Gstr2BTaxLedgerSettings != null)
                {
                    foreach (var ledger in GSTR2BSetting.Gstr2BTaxLedgerSettings)
                    {
                        if (!string.IsNullOrWhiteSpace(ledger.Rate3Pct))
                        {
                            taxLedgers.Add(ledger.Rate3Pct);
                        }
                        if (!string.IsNullOrWhiteSpace(ledger.Rate5Pct))
                        {
                            taxLedgers.Add(ledger.Rate5Pct);
                        }
                        if (!string.IsNullOrWhiteSpace(ledger.Rate12Pct))
                        {
                            taxLedgers.Add(ledger.Rate12Pct);
                        }
                        if (!string.IsNullOrWhiteSpace(ledger.Rate18Pct))
                        {
                            taxLedgers.Add(ledger.Rate18Pct);
                        }
                        if (!string.IsNullOrWhiteSpace(ledger.Rate28Pct))
                        {
                            taxLedgers.Add(ledger.Rate28Pct);
                        }
                    }
                }
                // "Cess" is added after the loop, so it sits last unless a setting already named a
                // ledger "Cess", in which case Distinct keeps that earlier position.
                taxLedgers.Add("Cess");
                return taxLedgers.Distinct().ToList();
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so the workbook loaded handler that calls this catches it
                // and shows the message.
                _logger.Error("Excpetion while getting purchase ledgers from mappings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To add missing purchase ledger columns.
        /// </summary>
        private void AddMissingPurchaseLedgerColumns(List<string> missingPurchaseLedgerColumns)
        {
            try
            {
                // The used row count is taken once, before any column is inserted, and reused for
                // every style copy below. An empty used range returns without inserting anything,
                // even when ledgers are missing.
                int maxRowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                if (maxRowCount == 0)
                {
                    return;
                }

                // Each missing ledger gets a new column at this index, and InsertColumn shifts the
                // column already there one place right. The index then grows by one, so the next
                // ledger lands just after it and the mapping's order is kept. For example, with
                // index 8 and missing ledgers A and B, A goes to column 8 and B to column 9.
                int taxLedgerIndex = GetLastPurchaseLedgerIndex();
                foreach (var missingPurchaseLedgerColumn in missingPurchaseLedgerColumns)
                {
                    purchaseSpreadSheet.ActiveSheet.InsertColumn(taxLedgerIndex);

                    // Row 1 takes the group label "Purchase" and row 2 the ledger name, both
                    // styled like the column to the left so the new column matches its group.
                    // InvalidateCell makes the grid repaint each changed cell.
                    purchaseSpreadSheet.ActiveSheet.Range[1, taxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[1, taxLedgerIndex - 1].CellStyle;
                    purchaseSpreadSheet.ActiveSheet.Range[1, taxLedgerIndex].Value = @"Purchase";
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, taxLedgerIndex);

                    purchaseSpreadSheet.ActiveSheet.Range[2, taxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[2, taxLedgerIndex - 1].CellStyle;
                    purchaseSpreadSheet.ActiveSheet.Range[2, taxLedgerIndex].Value = missingPurchaseLedgerColumn;
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(2, taxLedgerIndex);

                    // Copies the left neighbour's style down every used row, rows 1 and 2
                    // included, so the data cells share the neighbour's format. The neighbour is
                    // read at index - 1, so the insert index has to be 2 or more to address a real
                    // column.
                    for (int i = 1; i <= maxRowCount; i++)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, taxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[i, taxLedgerIndex - 1].CellStyle;
                    }

                    taxLedgerIndex++;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To add missing tax ledger columns.
        /// </summary>
        private void AddMissingTaxLedgerColumns(List<string> missingTaxLedgerColumns)
        {
            try
            {
                // Follows the same steps as the purchase ledger version, but places columns from
                // GetLastTaxLedgerIndex and labels row 1 "Duties and Taxes". An empty used range
                // again returns with no change.
                int maxRowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                if (maxRowCount == 0)
                {
                    return;
                }

                int taxLedgerIndex = GetLastTaxLedgerIndex();
                foreach (var missingTaxLedgerColumn in missingTaxLedgerColumns)
                {
                    purchaseSpreadSheet.ActiveSheet.InsertColumn(taxLedgerIndex);

                    purchaseSpreadSheet.ActiveSheet.Range[1, taxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[1, taxLedgerIndex - 1].CellStyle;
                    purchaseSpreadSheet.ActiveSheet.Range[1, taxLedgerIndex].Value = @"Duties and Taxes";
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, taxLedgerIndex);

                    purchaseSpreadSheet.ActiveSheet.Range[2, taxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[2, taxLedgerIndex - 1].CellStyle;
                    purchaseSpreadSheet.ActiveSheet.Range[2, taxLedgerIndex].Value = missingTaxLedgerColumn;
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(2, taxLedgerIndex);

                    for (int i = 1; i <= maxRowCount; i++)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, taxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[i, taxLedgerIndex - 1].CellStyle;
                    }

                    taxLedgerIndex++;
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown to the workbook loaded handler.
                _logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Spreadsheet Events

        /// <summary>
        /// Purchase SpreadSheet WorkbookLoaded Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void purchaseSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                // The first worksheet is made active whenever the workbook has one, so every later
                // step here works on sheet 0.
                if (purchaseSpreadSheet.Workbook != null && purchaseSpreadSheet.Workbook.Worksheets != null && purchaseSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    purchaseSpreadSheet.ActiveSheet = purchaseSpreadSheet.Workbook.Worksheets[0];
                }
                // Clears all cell comments on the active sheet and repaints the grid before the
                // columns change.
                purchaseSpreadSheet.ActiveSheet.Comments.Clear();
                purchaseSpreadSheet.ActiveGrid.Invalidate();

                // Ledgers named in the mapping but absent from the sheet are found with Except, a
                // case-sensitive set difference that also drops repeats. So "Purchase 5%" on the
                // sheet does not cover "purchase 5%" in the mapping, and the latter gets its own
                // column. Purchase columns are inserted first, and the tax ledger index is read
                // afterwards, so it reflects the shift those inserts cause.
                List<string> currentPurchaseLedgers = GetPurchaseLedgersFromSheet();
                List<string> purchaseLedgersInMapping = GetPurchaseLedgersFromMappings();
                List<string> purchaseMissingClolums = purchaseLedgersInMapping.Except(currentPurchaseLedgers).ToList();
                AddMissingPurchaseLedgerColumns(purchaseMissingClolums);

                List<string> currentTaxLedgers = GetTaxLedgersFromSheet();
                List<string> taxLedgerInMapping = GetTaxLedgersFromMappings();
                List<string> missingTaxLedgerColumns = taxLedgerInMapping.Except(currentTaxLedgers).ToList();
                AddMissingTaxLedgerColumns(missingTaxLedgerColumns);

                // The remaining setup runs only when the workbook has at least one grid.
                if (args.GridCollection!=null && args.GridCollection.Count > 0)
                {
                    // These calls run after the column inserts, so they see the final column
                    // layout.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();

                    // No need to trigger this method while loading failed entries.
                    if (!triggeredFailedLoadEntries)
                    {
                        LoadGSTR2BFile();
                    }
                    // The flag is cleared after every load that has a grid. Only the one reload
                    // started by LoadFailedEntries skips the GSTR-2B load, and the next ordinary
                    // load runs it again.
                    triggeredFailedLoadEntries = false;
                }
            }
            catch (Exception ex)
            {
                // Logged and shown, not rethrown. The sheet stays in whatever state the failing
                // step left it.
                string errorMessage = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #endregion

        #region Toggle Button

        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                // Reopens the template file and replaces what is on the sheet, whichever way the
                // toggle was switched. The toggle state itself is never read.
                purchaseSpreadSheet.Open(CsvTemplateFilePath);

                // Runs before the dropdown setters because
                // SetPurchaseChildVoucherNameDropdownValues sorts and writes the
                // purchaseChildVoucherTypes list.
                PopulatePurchaseChildVoucherTypes();

                SetPurchaseChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();

                // Puts the summary labels back to their bare captions to match the reopened
                // template.
                ResetSummary();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while resetting the purchase spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #endregion

       #region SpreadSheet Dropdowns

       /// <summary>
        /// To set purchase child voucher name dropdown values.
        /// </summary>
        private void SetPurchaseChildVoucherNameDropdownValues()
        {
            try
            {
                // Works on the template file through its own XlsIO ExcelEngine rather than on the
                // on-screen spreadsheet. The using block disposes the engine after the file is
                // saved at the end.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook sheetWorKBook = application.Workbooks[0];
                    IWorksheet workSheet = sheetWorKBook.Worksheets[0];
                    workSheet.EnableSheetCalculations();

                    // columnIndex stays -1 when no Voucher_Type header is found. The validation is
                    // then skipped, and the workbook is saved without the list sheet being
                    // touched.
                    int columnIndex = -1;
                    int startRow = actualDataStartRow;

                    // The validation's last row comes from the on-screen grid's RowCount, not from
                    // the template, so the list covers as many rows as the visible grid. A grid
                    // with no rows skips the header search.
                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int colCount = workSheet.UsedRange.Columns.Count();
                        // The header is searched for in row actualDataStartRow - 1 of the
                        // template, across columns 1 through colCount - 1. Both sides are
                        // upper-cased, so "voucher_type" also matches, and the first match wins.
                        for (int col = 1; col < colCount; col++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(workSheet.Range[actualDataStartRow - 1, col].Value.ToUpper()))
                            {
                                columnIndex = col;
                                break;
                            }
                        }
                    }

                    if (columnIndex != -1)
                    {
                        // The validation spans rows startRow through rowCount of that single
                        // column. For example, a start row of 3 and 500 grid rows gives rows 3 to
                        // 500.
                        IDataValidation dataValidation = workSheet.Range[startRow, columnIndex, rowCount, columnIndex].DataValidation;

                        // Sorted in place, so the list field itself stays sorted after this call.
                        purchaseChildVoucherTypes.Sort();
                        // The hidden list sheet is created only when missing but is always
                        // cleared. Names from an earlier run therefore never linger below a
                        // shorter new list.
                        if (sheetWorKBook.Worksheets.Where(w => "PURCHASE_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            sheetWorKBook.Worksheets.Create("PURCHASE_CHILD_VOUCHER_TYPES");
                        }

                        IWorksheet dropdownSheet = sheetWorKBook.Worksheets["PURCHASE_CHILD_VOUCHER_TYPES"];
                        dropdownSheet.Clear();
                        dropdownSheet.Visibility = WorksheetVisibility.Hidden;

                        // With no voucher types the list sheet is left empty and no validation is
                        // attached.
                        if (purchaseChildVoucherTypes.Count > 0)
                        {
                            int maxRowCount = dropdownSheet.UsedRange.Rows.Count();
                            IRange range = dropdownSheet.Range;
                            int row = 0;
                            foreach (string voucherType in purchaseChildVoucherTypes)
                            {
                                row++;
                                // Names go into column A from row 1 down, one per row, in sorted
                                // order.
                                range[row, 1].Value = voucherType;
                            }

                            // The used range after writing covers just the names, so three types
                            // give a list source of A1:A3 on the hidden sheet. With ShowErrorBox
                            // off, entries outside the list are not rejected, while the prompt box
                            // is still enabled.
                            maxRowCount = dropdownSheet.UsedRange.Rows.Count();
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = dropdownSheet.UsedRange[1, 1, maxRowCount, 1];
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }
                    
                    // Saves over the template path, so the list is part of the template the next
                    // time it is opened.
                    sheetWorKBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Summary

        /// <summary>
        /// To reset the summary.
        /// </summary>
        private void ResetSummary()
        {
            try
            {
                lblTotalRecord.Text = @"Total Records: ";
                lblTotalAmount.Text = @"Total Amount: ";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Round off
        private string GetCurrentRoundOffValue()
        {
            try
            {
                // The split button's caption holds the round-off choice: the drop-down handler
                // writes the clicked item's text into it, and this returns that text for the total
                // calculation.
                return splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Round Off Drop Down Event

        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The caption is updated first, so GetCurrentRoundOffValue below returns the newly
                // chosen item.
                string roundOffValue = e.ClickedItem.Text;
                splitRoundOffButton.Text = roundOffValue;

                
                // Headers are read from row 1 by zero-based position, so a match at position p
                // means column p + 1. RoundOff is taken as the column just left of Total: Total at
                // position 19 gives totalColumnIndex 20 and roundOffColumnIndex 19. There is no
                // break, so the last matching header wins, and a field keeps its earlier value
                // when no header matches.
                int colCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int column = 0; column < colCount; column++)
                {
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        totalColumnIndex = column + 1;
                        roundOffColumnIndex = column;
                    }
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        narrationColumnIndex = column + 1;
                    }
                }

                // A value of -1 is treated as not found. Each missing column stops the
                // recalculation with a message before any cell changes.
                if (totalColumnIndex == -1)
                {
                    string message = "Total column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }
                if (roundOffColumnIndex == -1)
                {
                    string message = "RoundOff column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }
                if (narrationColumnIndex == -1)
                {
                    string message = "Narration column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                
                // Walks rows from actualDataStartRow to the last used row and stops at the first
                // row whose cells 1 through colCount are all blank. Rows below such a gap are left
                // unchanged.
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                decimal totalSum = 0;
                for (int row = actualDataStartRow; row < rowCount + 1; row++)
                {
                    if (purchaseSpreadSheet.ActiveSheet.Range[row, 1, row, colCount].IsBlank)
                    {
                        break;
                    }

                    decimal sum = 0;
                    // Amounts are summed from the column after Narration up to, but not including,
                    // RoundOff. For example, Narration in column 10 and RoundOff in column 19
                    // gives columns 11 to 18. Each cell is rounded to 2 places as it is read.
                    for (int col = narrationColumnIndex + 1; col < roundOffColumnIndex; col++)
                    {
                        // RoundingCellValue can also rewrite a cell that has more than two
                        // decimals while the row is being summed.
                        var cellValue = RoundingCellValue(row, col);
                        sum += cellValue;
                    }

                    // numberUtility turns the row sum into a total and a round-off amount for the
                    // selected choice. Both are written as text into their columns.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), sum, out decimal totalValue, out decimal roundOff);

                    // Set Total Value
                    purchaseSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].Value = totalValue.ToString();
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);

                    // Set Round Off Value
                    purchaseSpreadSheet.ActiveSheet.Range[row, roundOffColumnIndex].Value = roundOff.ToString();
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(row, roundOffColumnIndex);

                    // The grand total re-reads each written Total cell and adds it only if it
                    // parses, so the label sums what the rows show. For example, row totals 100
                    // and 250.5 give a label built by stringUtility from 350.5.
                    decimal totalValueClolumnValue;
                    if (decimal.TryParse(purchaseSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].Value, out totalValueClolumnValue))
                    {
                        totalSum = totalSum + totalValueClolumnValue;
                    }
                }


                string localCurrencyTotalAmount = stringUtility.GetLocalCurrencyData(totalSum);
                lblTotalAmount.Text = @"Total Amount: " + localCurrencyTotalAmount;
            }
            catch (Exception ex)
            {
                // Logged and shown, not rethrown, since this is an event handler.
                string errorMessage = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #endregion

        #region Purchase Form Events

        /// <summary>
        /// Purchase Form Closing.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">FormClosingEventArgs object.</param>
        private void Gstr2BPurchaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // uiHelper checks for unsaved data using rows actualDataStartRow - 2 and
                // actualDataStartRow. Answering No closes without saving; Yes saves, and a failed
                // save sets e.Cancel so the form stays open. An exception here is only logged and
                // shown, so the form still closes.
                if (uiHelper.HasWorkSheetUnSavedData(purchaseSpreadSheet, actualDataStartRow-2, actualDataStartRow))
                {
                    DialogResult dialogResult = MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (DialogResult.Yes.Equals(dialogResult))
                    {
                        if (uiHelper.SaveXlsxFile(purchaseSpreadSheet))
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
                string errorMessage = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #endregion

        #region CheckBox Events
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Copies the checkbox state into doRunTimeChecks and changes nothing else.
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        #endregion

        #region Progressbar
        /// <summary>
        /// These three properties are set by ShowProgressBar and ResetProgressBar and read by the
        /// value changed handler to build the bar's text.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// To Increment Progress Bar Value.
        /// </summary>
        /// <param name="value">Value to be incremented.</param>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // Adds to the current value. Any exception is only logged, so progress reporting
                // does not stop the work it tracks.
                progressBar.Value = progressBar.Value + value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// To Reset Progress Bar Value.
        /// </summary>
        /// <param name="actionName">Action name.</param>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                // A blank action name keeps the previous ActionName, so only the count restarts.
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
        /// Progress bar value changed event.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                // With IsFullMessage set, the bar shows ActionName alone. Otherwise it shows a
                // count such as "Import: 40 out of 250 records are processed.", and once the value
                // reaches the total " Refreshing.." is appended. Handled is set so the bar takes
                // this text.
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else
                {
                    if (progressBar.Value < TotalRecordsCount)
                    {
                        e.Text = $@"{ActionName}: {progressBar.Value} out of {TotalRecordsCount} records are processed.";
                    }
                    else
                    {
                        e.Text = $@"{ActionName}: {progressBar.Value} out of {TotalRecordsCount} records are processed. Refreshing..";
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
        /// To show Progress Bar.
        /// </summary>
        /// <param name="actionName">Action name.</param>
        /// <param name="totalRecordsCount">Total record count.</param>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                // Maximum equals the record count, so one increment per record fills the bar.
                // isFullMessage defaults to false, which gives the counted text.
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
        /// To reset Progress Bar.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                // IsFullMessage is set before the value reset, so the idle text reads "No Action
                // In Progress." with no count.
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }
        #endregion

        private void TrimColumnValues(string columnName)
        {
            try
            {
                // Returns early on an empty used range or a blank column name.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                int colCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int colIndex = -1;
                // Only "Supplier_Name" and "Invoice_Number" are recognised; any other name leaves
                // colIndex at -1 and nothing is trimmed. The row 1 header must match exactly, and
                // its zero-based position is turned into a one-based column.
                for (int column = 0; column < colCount; column++)
                {
                    if (columnName.Equals("Supplier_Name") && "Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        colIndex = column + 1;
                        break;
                    }
                    if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        colIndex = column + 1;
                        break;
                    }
                }

                if (colIndex!=-1)
                {
                    // Rows run from actualDataStartRow to the grid's RowCount and stop at the
                    // first fully blank row. Each cell's display text, not its raw value, is
                    // trimmed and written back. So "  INV-01 " becomes "INV-01", and the stored
                    // value takes the shown form.
                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        if (purchaseSpreadSheet.ActiveSheet.Range[row, 1, row, colCount].IsBlank)
                        {
                            break;
                        }
                        var value = purchaseSpreadSheet.ActiveSheet.Range[row, colIndex].DisplayText;
                        if (value != null)
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[row, colIndex].Value = value.Trim();
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(row, colIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and shown, not rethrown, so the caller carries on.
                string errorMessage = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// To check is Decimal has valid decimal points.
        /// </summary>
        /// <param name="s">String.</param>
        /// <returns></returns>
        private bool HasValidDecimal(string s)
        {
            try
            {
                // Blank text, or text without a dot, counts as valid. Otherwise the characters
                // after the first dot are counted: "12.5" gives 1 and "12.50" gives 2, both valid,
                // while "12.345" gives 6 - 2 - 1 = 3 and fails.
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".")==-1)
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
        /// To rounding cell vlaue.
        /// </summary>
        /// <param name="rowIndex">Row index.</param>
        /// <param name="columnIndex">Column Index.</param>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                // The raw value is parsed first. If it has more than two decimals it is rounded
                // half away from zero and written back, so "10.125" becomes 10.13 and "-10.125"
                // becomes -10.13. A raw value that does not parse leaves cValue at 0.
                decimal cValue = 0;
                string dataValue = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                if (decimal.TryParse(dataValue, out cValue))
                {
                    if (!HasValidDecimal(dataValue))
                    {
                        cValue = Math.Round(cValue, 2, MidpointRounding.AwayFromZero);
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cValue.ToString();
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }

                // The display text is then checked the same way, which catches cells whose shown
                // text carries extra decimals. When it parses, its value, rounded if needed,
                // replaces the raw result.
                string displayText = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (!decimal.TryParse(displayText, out _))
                {
                    return cValue;
                }
                if (decimal.TryParse(displayText, out cValue))
                {
                    if (!HasValidDecimal(displayText))
                    {
                        cValue = Math.Round(cValue, 2, MidpointRounding.AwayFromZero);
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cValue.ToString();
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
                // The display text's parse decides the result. If it does not parse, the value
                // from the raw value check is returned above.
                return cValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To check has any failed records.
        /// </summary>
        /// <returns>Is failed records exists in the sheet.</returns>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool isFailedRecordExists = false;
                // Checks the status column from actualDataStartRow through actualDataStartRow +
                // ResultDataTable.Rows.Count - 1; with start row 3 and 5 result rows that is rows
                // 3 to 7. Only an exact, case-sensitive "Failed" counts.
                for (int row = actualDataStartRow; row < (actualDataStartRow + ResultDataTable.Rows.Count); row++)
                {
                    var statusValue = purchaseSpreadSheet.ActiveSheet.Range[row, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(statusValue) && "Failed".Equals(statusValue))
                    {
                        isFailedRecordExists = true;
                    }
                }
                return isFailedRecordExists;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// To reload failed entries.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                // With no failed rows the user is told so and the flag is cleared here, since no
                // reload will follow for the load handler to clear it.
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    triggeredFailedLoadEntries = false;
                    return;
                }

                // Deletes each row whose status is set and is not "Failed"; rows with a blank
                // status are kept. After a delete the next row moves up into the same index, so
                // row is stepped back to check it. The loop end comes from ResultDataTable's row
                // count, which the deletions do not change.
                for (int row = actualDataStartRow; row < (actualDataStartRow + ResultDataTable.Rows.Count); row++)
                {
                    var statusValue = purchaseSpreadSheet.ActiveSheet.Range[row, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(statusValue) && !"Failed".Equals(statusValue))
                    {
                        purchaseSpreadSheet.ActiveSheet.DeleteRow(row);
                        row--;
                    }
                }
                
                // The remaining rows are saved as a new .xlsx file in the Input folder under
                // AppDataFolder, named by the current time in ddMMyyyy_HHmmss form. That file is
                // then opened, which loads the rows back into the grid.
                string destinationFolder = Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                destinationFolder = Path.Combine(destinationFolder, fileName);
                purchaseSpreadSheet.Workbook.SaveAs(destinationFolder);
                purchaseSpreadSheet.Open(destinationFolder);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// To load failed entries.
        /// </summary>
        private void LoadFailedEntries()
        {
            try
            {
                // Sets the flag before the reload, so the load that follows skips the GSTR-2B
                // load. On failure the flag is cleared again and the exception rethrown.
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
        /// To read GSTR-2B sheet.
        /// </summary>
        /// <returns></returns>
        private DataTable ReadGSTR2BSheet()
        {
            try
            {
                DataTable dtB2B = null;
                ExcelDataHelper excelDataHelper = new ExcelDataHelper();
                // Reads the workbook at GSTR2BSetting.GSTR2BFilePath and keeps only the table
                // named "B2B".
                DataSet dsEWBByGST = excelDataHelper.ReadExcelData(GSTR2BSetting.GSTR2BFilePath, true);
                if (dsEWBByGST != null && dsEWBByGST.Tables.Count > 0 && dsEWBByGST.Tables.Contains("B2B"))
                { 
                    dtB2B = dsEWBByGST.Tables["B2B"]; 
                }

                // With more than four rows, rows 3 and 4 are treated as two header lines. A blank
                // cell in row 4 takes the row 3 text from the same column, and a column blank in
                // both rows is only logged. For example, "Invoice details" in row 3 above a blank
                // row 4 gives that column the header "Invoice details". The first four rows are
                // then removed, so the merged row 4 becomes row 0.
                if (dtB2B.Rows.Count > 4)
                {
                    int colCount = dtB2B.Columns.Count;
                    DataRow headerRow1 = dtB2B.Rows[4];
                    DataRow headerRow2 = dtB2B.Rows[3];
                    for (int col = 0; col < colCount; col++)
                    {
                        if (string.IsNullOrWhiteSpace(headerRow1[col].ToString()) && string.IsNullOrWhiteSpace(headerRow2[col].ToString()))
                        {
                            _logger.Warn(string.Format("{0} column header is blank.", col + 1));
                            continue;
                        }

                        if (string.IsNullOrWhiteSpace(headerRow1[col].ToString()))
                        {
                            headerRow1[col] = headerRow2[col].ToString();
                        }
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        dtB2B.Rows.RemoveAt(0);
                    }
                }

                // Row 0's text becomes each column's name, and the row is then removed, leaving
                // only data. If two columns have the same header text, DataTable rejects the
                // rename with an exception, which is logged and rethrown.
                if (dtB2B.Rows.Count > 0)
                {
                    DataRow headerRow = dtB2B.Rows[0];
                    foreach (DataColumn column in dtB2B.Columns)
                    {
                        column.ColumnName = headerRow[column].ToString();
                    }
                    dtB2B.Rows.RemoveAt(0);
                }
                    

                return dtB2B;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while reading GSTR 2B sheet. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To set column index.
        /// </summary>
        private void SetColumnIndex()
        {
            try
            {
                // Scans the row 1 headers and stores one-based column numbers in the shared index
                // fields; Total also sets roundOffColumnIndex to the column left of it. There is
                // no break, so a header that appears twice keeps its last position, and a header
                // that is not found leaves its field unchanged.
                int colCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int column = 0; column < colCount; column++)
                {
                    if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        supplierGstInColumnIndex = column + 1;
                    }
                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        supplierNameColumnIndex = column + 1;
                    }
                    if ("Invoice_Date".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        invoiceDateColumnIndex = column + 1;
                    }
                    if ("Invoice_Number".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        invoiceNumberColumnIndex = column + 1;
                    }
                    if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        placeOfSupplyColumnIndex = column + 1;
                    }
                    if ("Trade/Legal name of the Supplier".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        tradeLegalNameoftheSupplierIndex = column + 1;
                    }
                   
                    if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        statusColumnIndex = column + 1;
                    }
                    if ("StatusComments".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        statusCommentsColumnIndex = column + 1;
                    }
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        totalColumnIndex = column + 1;
                        roundOffColumnIndex = column;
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
        /// To get max row count.
        /// </summary>
        /// <param name="dt">DataTable.</param>
        /// <returns>Returns max row count.</returns>
        private int GetMaxRowCount(DataTable dt)
        {
            try
            {
                // Returns the grid's default row count unless the table has more rows, in which
                // case ten spare rows are added. With a default of 1000 and 1200 table rows the
                // result is 1210, and a null table gives the default.
                if (dt != null && dt.Rows.Count > purchaseSpreadSheet.DefaultRowCount)
                {
                    return dt.Rows.Count + 10;
                }
                return purchaseSpreadSheet.DefaultRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// To set sheet max row count.
        /// </summary>
        /// <param name="dt">DataTable.</param>
        private void SetSheetMaxRowCount(DataTable dt)
        {
            try
            {
                // Sets the row count on the first sheet's grid, looked up by name, and on the
                // active grid, which the loaded handler sets to sheet 0. With no worksheets
                // nothing changes.
                if (purchaseSpreadSheet.Workbook != null && purchaseSpreadSheet.Workbook.Worksheets != null && purchaseSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet sheet = purchaseSpreadSheet.Workbook.Worksheets[0];
                    int maxRowCount = GetMaxRowCount(dt);
                    purchaseSpreadSheet.GridCollection[sheet.Name].RowCount = maxRowCount;
                    purchaseSpreadSheet.ActiveGrid.RowCount = maxRowCount;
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
