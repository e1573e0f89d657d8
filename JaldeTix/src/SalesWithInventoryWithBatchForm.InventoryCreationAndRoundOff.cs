/*
 * Validates and recalculates the rows of a Syncfusion spreadsheet of sales with inventory, and
 * drives the form's progress text. Inventory checking saves the grid to a CSV and runs the
 * preprocessor validation and load. It then marks cells whose inventory name or unit is blank or
 * unknown, and can open a form to create the unknown items; that form's completion event reloads
 * the lookup lists. Choosing a round-off mode rounds quantity, rate and discount, recomputes each
 * line's Inventory_Amount, and writes each row's Total and RoundOff and the grand total label. The
 * helpers find columns by header text in sheet row 2, walk data rows from actualDataStartRow and
 * stop at the first fully blank row, while the progress members share ActionName,
 * TotalRecordsCount and IsFullMessage for the bar's text.
 */
using BusinessEntity;
using BusinessLayer.Interface;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using BusinessLayer;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using global::Utility.ExceptionHelper;
using Utility.Interface;
using ZohoBusinessLayer.Interface;

namespace JaldeTix
{
    public partial class SalesWithInventoryWithBatchForm : Form
    {
        #region Private Methods

        /// <summary>
        /// Returns true when the sheet has no used rows, or when every data row up to the first
        /// blank row has a non-blank Inventory_Name and Inventory_UOM whose name is found in
        /// stockItems. A missing header or a too-short grid returns false with errorMessage set,
        /// while per-row problems are written as cell comments. Exceptions are logged and rethrown,
        /// so callers such as btnCreateNewMissingInventory_Click must catch them.
        /// </summary>
        private bool ValidateAndCreateInventoryItems(out string errorMessage)
        {
            try
            {
                // Emptied on each run so the list holds only the misses found in this pass; the
                // creation prompt counts it.
                invalidInventoryItems.Clear();
                // The preprocessors read the sheet from this CSV rather than from the grid, so the
                // file is written before EntityMetadata.FilePath is set and SetPreProcessors runs.
                var folderPath = System.IO.Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                string filePath = System.IO.Path.Combine(folderPath, fileName);
                SaveInputFile(filePath);

                EntityMetadata.FilePath = filePath;
                SetPreProcessors();

                // ValidateInput receives the freshly built schema table; when it fails, its
                // message is shown and the method returns before ReadData.
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // ReadData fills ResultDataTable from the CSV saved above, and PopulateSummary
                // runs only after that load.
                PreProcessorLoader.ReadData(this.ResultDataTable, filePath);
                PopulateSummary();

                // Comments from an earlier run are cleared so that only issues found in this pass
                // remain, and the grid is invalidated to repaint without them.
                salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Comments.Clear();
                salesWithInventoryWithBatchSpreadSheet.ActiveGrid.Invalidate();
                bool result = true;
                // Reset to -1 so the header scan below can tell a missing column from one found on
                // an earlier run.
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;

                // A grid with fewer rows than actualDataStartRow - 1 is rejected before any header
                // lookup.
                if (salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount < (actualDataStartRow - 1))
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }
                else
                {
                    // This counts the used range's rows; zero means an empty sheet, which passes
                    // with result still true.
                    int columnCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                    if (columnCount == 0)
                    {
                        return result;
                    }
                    int columnLength = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Rows[1] is the zero-based array entry for sheet row 2, and i is zero-based,
                    // so i + 1 is the one-based column Range expects; a header at i = 3 gives
                    // column 4. The loop does not stop on a match, so if a header appears twice
                    // the later column wins.
                    for (int i = 0; i < columnLength; i++)
                    {
                        if ("Inventory_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            inventoryNameColumnIndex = i + 1;
                        }

                        if ("Inventory_UOM".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            inventoryUnitOfMeasurementColumnIndex = i + 1;
                        }
                    }

                    if (inventoryNameColumnIndex == -1)
                    {
                        errorMessage = "Inventory_Name column does not exists.";
                        return false;
                    }

                    if (inventoryUnitOfMeasurementColumnIndex == -1)
                    {
                        errorMessage = "Inventory_UOM column does not exists.";
                        return false;
                    }

                    int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    // First pass: a blank name or unit gets a comment on that cell and clears
                    // result. Scanning stops at the first fully blank row, so rows after a gap are
                    // not checked.
                    for (int i = actualDataStartRow; i < (rowCount + 1); i++)
                    {
                        if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, columnLength].IsBlank)
                            break;

                        if (string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].DisplayText))
                        {
                            var inventoryCell = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].AddComment();
                            inventoryCell.Text = "Kindly provide valid inventory name.";
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, inventoryNameColumnIndex);

                            // Every blank cell sets the same general text; the specific problem is
                            // only in the cell comment.
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }

                        if (string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                        {
                            var inventoryUnitCell = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].AddComment();
                            inventoryUnitCell.Text = "Kindly provide valid inventory unit of measurement.";
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, inventoryUnitOfMeasurementColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            result = false;
                        }
                    }

                    // Second pass: each row with a name is looked up in stockItems through a
                    // StockItem built from its name and unit, with an empty third argument and
                    // zero amount. Rows with a blank name were already flagged above and are
                    // skipped here.
                    for (int i = actualDataStartRow; i <= rowCount; i++)
                    {
                        if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, columnLength].IsBlank)
                            break;

                        var inventoryName = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].DisplayText;
                        var inventoryUnit = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].DisplayText;

                        if (!string.IsNullOrWhiteSpace(inventoryName))
                        {

                            StockItem stockItem = new StockItem(inventoryName, inventoryUnit, "", 0.0m);
                            if (!stockItems.Contains(stockItem))
                            {
                                // A miss is added once per row, so an item used on several rows
                                // appears several times until the Distinct below.
                                invalidInventoryItems.Add(stockItem);

                                salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                                salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, inventoryNameColumnIndex);

                                salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                                salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, inventoryUnitOfMeasurementColumnIndex);

                                result = false;
                            }
                        }                     
                    }

                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        // Distinct collapses repeats using StockItem's equality, and the list is
                        // sorted by Name before it is counted in the prompt and handed to
                        // CreateInventoryForm.
                        invalidInventoryItems = invalidInventoryItems.Distinct().OrderBy(i => i.Name).ToList();
                        if (MessageBox.Show($"{invalidInventoryItems.Count} inventory item(s) are not available in Tally. Do you want to create it?", "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The creation form is shown modelessly and the method returns false
                            // at once. When the form raises NewInventoryCreated,
                            // CreateInventoryForm_NewInventoryCreated reloads stockItems and the
                            // dropdowns, so running the check again compares rows against the
                            // reloaded list.
                            CreateInventoryForm createInventoryForm = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, null);
                            createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            createInventoryForm.Show();
                            return false;
                        }
                    }
                    else
                    {
                        // This reports only that no name lookup failed; rows flagged for a blank
                        // name or unit still leave result false.
                        ShowSuccessMessage("There are no missing inventory names.");
                    }

                    // Reached when no creation form was opened. If misses were found and the
                    // prompt was declined, result is already false.
                    return result;
                }
            }
            catch (DuplicateColumnException ex)
            {
                // Rethrown unchanged so btnCreateNewMissingInventory_Click can report the
                // duplicated header from ex.ColumnName.
                _logger.Error("Duplicate column exist in input data table. Exception: " + ex.GetExceptionDetail());
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validation inventory names. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        private void CreateInventoryForm_NewInventoryCreated(object sender, EventArgs e)
        {
            try
            {
                // The list is emptied before PopulateStockItems runs so the reload replaces the
                // earlier entries, and the name and unit dropdowns are then rebuilt from it.
                stockItems.Clear();

                PopulateStockItems();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
            }
            catch (Exception ex)
            {
                // Unlike the other handlers in this form, this one rethrows, so the error reaches
                // the code in CreateInventoryForm that raised the event.
                _logger.Error("Exception while reloading inventories. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Makes the Status and StatusComments columns read-only by cancelling any edit that starts
        /// in them. The column is identified by the header text in sheet row 2, read through
        /// Range's one-based indexes; errors are logged and shown, not thrown.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                var columnName = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value;
                if ("Status".Equals(columnName) || "StatusComments".Equals(columnName))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while cell begin edit. Excpetion: " + ex.GetExceptionDetail();
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Resets the form: the stock items, child voucher types and every dropdown source are
        /// reloaded, then the template at CsvTemplateFilePath is opened in place of the sheet's
        /// current contents. Any exception is logged and shown rather than thrown.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                PopulateStockItems();

                PopulateSalesChildVoucherTypes();

                SetCustomerNameDropdownValues();

                SetSalesLedgerNameDropdownValues();

                SetInventoryNameDropdownValues();

                SetInventoryUnitDropdownValues();

                SetSalesChildVoucherNameDropdownValues();

                SetTaxDropdownValues();

                SetExpenseDropdownValues();

                SetRoundingOffDropdownValues();

                salesWithInventoryWithBatchSpreadSheet.Open(CsvTemplateFilePath);

            }
            catch (Exception ex)
            {
                var message = "Exception while resetting the sales spread sheet. Exception: " + ex.GetExceptionDetail();
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Button entry point for ValidateAndCreateInventoryItems. Only the exceptions that method
        /// rethrows are handled here, and a duplicate header gets its own message naming the
        /// column.
        /// </summary>
        private void btnCreateNewMissingInventory_Click(object sender, EventArgs e)
        {
            try
            {
                string errorMessage;
                ValidateAndCreateInventoryItems(out errorMessage);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ex.GetExceptionDetail());
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while creating new Inventory. Exception: " + ex.GetExceptionDetail();
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// The split button's caption is the selected round-off mode.
        /// splitRoundOffButton_DropDowItemClicked sets it, and each row's total passes it to
        /// numberUtility.GetRoundOffAndTotalValues.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }


        /// <summary>
        /// Applies the round-off mode picked from the split button's dropdown to every data row.
        /// The caption is set first because GetCurrentRoundOffValue reads it inside the row loop.
        /// Inputs are rounded and amounts recomputed, then each row's Total and RoundOff are
        /// rewritten and the grand total label is refreshed.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var selectedRoundOffValue = e.ClickedItem.Text;
                splitRoundOffButton.Text = selectedRoundOffValue;

                if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnLength = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnLength; i++)
                {
                    // RoundOff is taken to be the column immediately left of Total. A zero-based
                    // header index i gives Total at one-based column i + 1 and RoundOff at column
                    // i, so Total at i = 8 gives totalColumnIndex 9 and roundOffColumnIndex 8.
                    if ("Total".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                        roundOffColumnIndex = i;
                    }
                    if ("Inventory_Amount".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                }

                if (totalColumnIndex == -1)
                {
                    string message = $"Total column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    string message = $"RoundOff column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    string message = $"Inventory_Amount column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                // Order matters: quantity, rate and discount are normalised first so that
                // CalculateInventoryAmount works from the rounded inputs.
                RoundOffColumn("Inventory_Qty");
                RoundOffColumn("Inventory_Rate");
                RoundOffColumn("Discount");
                CalculateInventoryAmount();

                int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                decimal totalAmountSum = 0.0m;
                for (int i = actualDataStartRow; i < (rowCount + 1); i++)
                {
                    if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, columnLength].IsBlank)
                        break;

                    decimal totalAmount = 0.0m;
                    // A row's total is the sum of every column from Inventory_Amount up to, but
                    // not including, RoundOff, each rounded to two places. With Inventory_Amount
                    // at column 5 and RoundOff at column 8, columns 5, 6 and 7 are added.
                    for (int j = inventoryAmountColumnIndex; j < roundOffColumnIndex; j++)
                    {
                        decimal cellValue = 0.0m;
                        cellValue = RoundingCellValue(i, j, 2);
                        totalAmount += cellValue;
                    }

                    decimal result = 0.0m;
                    decimal roundOff = 0.0m;
                    // The mode text and the raw sum go to GetRoundOffAndTotalValues. The rounded
                    // total goes to the Total cell and the round-off amount to the RoundOff cell.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalAmount, out result, out roundOff);

                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value = result.ToString();
                    salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, totalColumnIndex);

                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].Value = roundOff.ToString();
                    salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, roundOffColumnIndex);
                    decimal totalAmountValue = 0.0m;
                    // The grand total is built from the Total text just written, and a value that
                    // fails decimal.TryParse adds nothing.
                    if (decimal.TryParse(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value, out totalAmountValue))
                    {
                        totalAmountSum = totalAmountSum + totalAmountValue;
                    }
                }

                var displayAmount = stringUtility.GetLocalCurrencyData(totalAmountSum);
                lblTotalAmount.Text = "Total Amount: " + displayAmount;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ex.GetExceptionDetail();
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Before the form closes, asks to save if uiHelper reports unsaved data, passing
        /// actualDataStartRow - 2 and actualDataStartRow. Yes saves through uiHelper.SaveXlsxFile,
        /// and if that returns false the close is cancelled so the data stays open. Choosing No, or
        /// an exception, lets the form close without saving.
        /// </summary>
        private void SalesWithInventoryWithBatchForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (uiHelper.HasWorkSheetUnSavedData(salesWithInventoryWithBatchSpreadSheet, actualDataStartRow - 2, actualDataStartRow))
                {
                    var dialog = MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (DialogResult.Yes.Equals(dialog))
                    {
                        var flag = uiHelper.SaveXlsxFile(salesWithInventoryWithBatchSpreadSheet);
                        if (flag)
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
                string message = "Exception while handling form closing event. Exception: " + ex.GetExceptionDetail();
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Copies the checkbox state into doRunTimeChecks each time it changes.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling runtime checks checkbox event. Exception: " + ex.GetExceptionDetail();
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        #endregion

        #region Progress Logic

        /// <summary>
        /// Shared progress state: ShowProgressBar and ResetProgressBar set these, and
        /// progressBar_ValueChanged reads them to build the bar's text.
        /// </summary>
        public string ActionName { get; set; }

        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Adds value to the bar's position. Any exception is logged with its message only and not
        /// rethrown, so a progress update never stops the work being tracked.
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
        /// A blank actionName keeps the previous ActionName, so the bar can be zeroed without
        /// changing its label. Maximum is left unchanged.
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
        /// Builds the bar's text on every value change. With IsFullMessage set only ActionName is
        /// shown; otherwise a record count is shown, and once the value reaches TotalRecordsCount a
        /// Refreshing suffix is added. For action Sync with a total of 50, value 49 shows the count
        /// alone and value 50 adds the suffix.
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
                        e.Text = string.Format("{0}: {1} out of {2} records are processed.",
                                            ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                    }
                    else
                    {
                        e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..",
                                        ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                    }
                }
                // Marked handled so the bar shows the text assigned above.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// The action, total and message mode are stored before the bar is touched, so a
        /// ValueChanged raised by the assignments below already formats with the new values.
        /// Maximum equals the record count, so increments of 1 per record fill the bar after the
        /// last record.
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
                _logger.Error("Exception while showing progress bar. Exception: " + ex.GetExceptionDetail());
            }
        }

        /// <summary>
        /// Returns the bar to its idle state. IsFullMessage is set before the value reset so the
        /// idle label shows without a record count.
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
                _logger.Error("Exception while showing progress bar. Exception: " + ex.GetExceptionDetail());
            }
        }

        #endregion

        #region Raw CSV File Logic

        /// <summary>
        /// Trims leading and trailing white space from one column's cells in the data rows. Only
        /// Inventory_Name, Customer_Name, Inventory_UOM and Invoice_Number are recognised; any
        /// other name, or a header not in row 2, leaves columnIndex at -1 and nothing changes. The
        /// first matching header is used.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                int columnLength = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int i = 0; i < columnLength; i++)
                {
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Customer_Name") && "Customer_Name".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {

                    int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    for (int i = actualDataStartRow; i < (rowCount + 1); i++)
                    {
                        if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, columnLength].IsBlank)
                            break;

                        // The cell's displayed text, not its raw value, is what gets trimmed and
                        // written back as the new value.
                        string columnValue = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, columnIndex].DisplayText;
                        if (columnValue != null)
                        {
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, columnIndex].Value = columnValue.Trim();
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while triming inventory name. Exception: " + ex.GetExceptionDetail();
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Recomputes Inventory_Amount for each data row as quantity times rate times (100 minus
        /// discount) / 100, with the discount treated as a percentage. Column positions come from
        /// PopulateInventoryIndex, and rows are processed only when the quantity and rate columns
        /// were found.
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnLength = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                PopulateInventoryIndex();

                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    for (int i = actualDataStartRow; i < (rowCount + 1); i++)
                    {
                        if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, columnLength].IsBlank)
                            break;

                        string qtyData = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryQtyColumnIndex].DisplayText;
                        string rateData = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryRateColumnIndex].DisplayText;
                        string discountData = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, discountColumnIndex].DisplayText;
                        // A blank input counts as zero, so a row with no discount keeps its full
                        // amount and a row with no rate or quantity gets 0.
                        if (string.IsNullOrWhiteSpace(rateData))
                        {
                            rateData = "0.00";
                        }

                        if (string.IsNullOrWhiteSpace(qtyData))
                        {
                            qtyData = "0.00";
                        }

                        if (string.IsNullOrWhiteSpace(discountData))
                        {
                            discountData = "0.00";
                        }

                        decimal qty = 0.0m;
                        decimal rate = 0.0m;
                        decimal discount = 0.0m;

                        // If any of the three texts fails to parse as decimal, the row's amount is
                        // left as it was.
                        if (decimal.TryParse(qtyData, out qty) &&
                            decimal.TryParse(rateData, out rate) &&
                            decimal.TryParse(discountData, out discount)
                        )
                        {
                            // Example: quantity 3, rate 150.00 and discount 10 give 450.00 × 0.9 =
                            // 405.000. That value is written first, and RoundingCellValue is then
                            // applied to the same cell with two decimal places.
                            var amount = qty * rate * ((100 - discount) / 100);
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryAmountColumnIndex].Value = amount.ToString();
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, inventoryAmountColumnIndex);
                            RoundingCellValue(i, inventoryAmountColumnIndex, 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while calculating inventory amount. Exception: " + ex.GetExceptionDetail();
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Normalises one numeric column in the data rows; only Inventory_Qty, Inventory_Rate and
        /// Discount are recognised, and any other name leaves the sheet unchanged. Quantities go
        /// through GetDecimalCellValue, while rates and discounts go through RoundingCellValue with
        /// two decimal places, and the result is written back as text.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {
                if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnLength = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int i = 0; i < columnLength; i++)
                {
                    if (columnName.Equals("Inventory_Qty") && "Inventory_Qty".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Discount") && "Discount".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    for (int i = actualDataStartRow; i < (rowCount + 1); i++)
                    {
                        if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, columnLength].IsBlank)
                            break;

                        string columnValue = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, columnIndex].DisplayText;
                        // A cell is processed when either its raw value or its display text is
                        // non-blank, so empty cells stay empty and are not written as 0.
                        if (!string.IsNullOrWhiteSpace(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, columnIndex].Value) || !string.IsNullOrWhiteSpace(columnValue))
                        {
                            decimal roundOffValue = 0.0m;

                            if ("Inventory_Qty".Equals(columnName))
                            {                            
                                roundOffValue = GetDecimalCellValue(i, columnIndex);                              
                            }
                            else
                            {
                                roundOffValue = RoundingCellValue(i, columnIndex, 2);
                            }

                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, columnIndex].Value = roundOffValue.ToString();
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, columnIndex);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                string message = "Exception while rounding off inventory qty. Exception: " + ex.GetExceptionDetail();
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        #endregion
    }
}
