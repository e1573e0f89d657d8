/*
 * Handles the spreadsheet side of a sales-with-inventory form. It finds columns by their header
 * text in row 1, recalculates each row's Inventory_Amount, Total and round-off cells, and fills
 * customer names and places of supply from lookup maps. Column positions live in shared index
 * fields as 1-based grid indexes, with -1 meaning the header was not found, and several methods
 * refresh those fields before using them. The round-off handler runs a fixed order: it rounds the
 * quantity, rate and discount cells, recomputes Inventory_Amount, then rebuilds Total and RoundOff
 * and the summed total label. The progress-bar members share the action name, record count and
 * message mode through properties that the bar's value-changed handler reads.
 */
using BusinessEntity;
using BusinessLayer;
using log4net;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using global::Utility.ExceptionHelper;

namespace JaldeTix
{
    public partial class SalesWithInventoryForm : Form
    {

        #region User Interface Event Listeners

        /// <summary>
        /// Calls ValidateAndCreateInventoryItems and reports any failure in a message instead of
        /// letting it escape the click handler. A duplicate header in the input data gets its own
        /// message, which names the repeated column.
        /// </summary>
        private void btnCreateNewMissingInventory_Click(object sender, EventArgs e)
        {
            try
            {
                string inventoryCreationFailureReason;
                ValidateAndCreateInventoryItems(out inventoryCreationFailureReason);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                // The full exception detail goes to the log, while the user sees only the name of
                // the duplicated header.
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage($"Purchase With Inventory sheet has duplicate header: {duplicateColumnException.ColumnName}", true);
            }
            catch (Exception ex)
            {
                // Any other failure is logged and shown with its full exception detail.
                string errorMessage = "Exception while creating new Inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Returns the round-off mode currently shown on the split button. The dropdown handler
        /// writes the chosen item's text there, so this reads back the user's last choice for
        /// numberUtility's total calculation. Errors are logged and rethrown to the caller.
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
        /// Applies the chosen round-off mode to every data row. It records the choice on the button
        /// and locates the Total, RoundOff and Inventory_Amount columns. It then rounds the inputs
        /// and recomputes Inventory_Amount. Finally it writes each row's adjusted Total and
        /// round-off difference and shows the sum of all totals in the label.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string clickedText = e.ClickedItem.Text;
                // The button text must be set first, because GetCurrentRoundOffValue further down
                // reads the mode back from it.
                splitRoundOffButton.Text = clickedText;
                // An empty sheet has no header row, so there is nothing to recalculate.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // Header names are read from row 1. The 0-based loop position becomes a 1-based
                // grid column by adding one.
                int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int colCount = 0; colCount < totalColumns; colCount++)
                {
                    // Neither header check breaks out of the loop, so when a header repeats, its
                    // rightmost occurrence sets the index.
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        // The RoundOff column is taken to be the one directly left of Total, and
                        // its header text is not checked. Example: a Total header at loop position
                        // 13 makes Total grid column 14 and RoundOff column 13.
                        totalColumnIndex = colCount + 1;
                        roundOffColumnIndex = colCount;
                    }

                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryAmountColumnIndex = colCount + 1;
                    }
                }

                // -1 marks a header that was not found. The handler stops with a message rather
                // than writing into an unknown column.
                if (totalColumnIndex == -1)
                {
                    string errorMessage = "Total column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    string errorMessage = "RoundOff column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    string errorMessage = "Inventory_Amount column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                //Round off value of the Inventory_Qty column.
                RoundOffColumn("Inventory_Qty");
                //Round off value of the Inventory_Rate column.
                RoundOffColumn("Inventory_Rate");
                //Round off value of the Discount column.
                RoundOffColumn("Discount");
                //Calculate Amount value in the Inventory_Amount column.
                CalculateInventoryAmount();

                // By this point Qty, Rate and Discount have been rounded and Inventory_Amount has
                // been recomputed from them. That order lets the totals below start from the
                // rounded line amounts.
                int totalRecords = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                decimal totalAmount = 0;
                // Rows run from actualDataStartRow to RowCount inclusive. The loop ends at the
                // first row whose cells 1..totalColumns are all blank, so data after a gap is left
                // unchanged.
                for (int incr = actualDataStartRow; incr < totalRecords + 1; incr++)
                {
                    //If any one column is blank, means that row didn't contain any data.
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[incr, 1, incr, totalColumns].IsBlank)
                    {
                        // A blank row ends the data: rows below it are neither recalculated nor
                        // counted in the label.
                        break;
                    }

                    decimal calculatedTotalAmount = 0;
                    // Adds Inventory_Amount and every column after it, up to but not including
                    // RoundOff, each taken through RoundingCellValue with 2 decimal places.
                    // Example: Inventory_Amount at column 10 and Total at 14 gives RoundOff 13, so
                    // columns 10, 11 and 12 are summed.
                    for (int colCount = inventoryAmountColumnIndex; colCount < roundOffColumnIndex; colCount++)
                    {
                        decimal rowCellValue = RoundingCellValue(incr, colCount, 2);
                        calculatedTotalAmount += rowCellValue;
                    }

                    decimal updatedTotal, roundOffValue;
                    // numberUtility turns the row sum and the selected mode into the adjusted
                    // total and the round-off difference.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), calculatedTotalAmount, out updatedTotal, out roundOffValue);

                    // Both results are written as text: the adjusted amount goes to Total and the
                    // difference to the column on its left. Each written cell is invalidated so
                    // the grid repaints the new value.
                    salesWithInventorySpreadSheet.ActiveSheet.Range[incr, totalColumnIndex].Value = updatedTotal.ToString();
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(incr, totalColumnIndex);
                    salesWithInventorySpreadSheet.ActiveSheet.Range[incr, roundOffColumnIndex].Value = roundOffValue.ToString();
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(incr, roundOffColumnIndex);
                    // The grand total is built by re-parsing the Total cell just written. A value
                    // that does not parse as a decimal is left out of the sum.
                    if (Decimal.TryParse(salesWithInventorySpreadSheet.ActiveSheet.Range[incr, totalColumnIndex].Value, out decimal currentRowTotalAmount))
                    {
                        // Example: two rows whose Total cells read 100.00 and 49.50 give a
                        // totalAmount of 149.50 for the label.
                        totalAmount = totalAmount + currentRowTotalAmount;
                    }
                }

                // The grand total is formatted as local currency before it is shown.
                var totalAmountFormatted = stringUtility.GetLocalCurrencyData(totalAmount);
                lblTotalAmount.Text = "Total Amount: " + totalAmountFormatted;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// On closing, asks whether to save when the worksheet holds unsaved data. Choosing No lets
        /// the form close and drops the changes. Choosing Yes saves, and a failed save cancels the
        /// close so the data stays on screen.
        /// </summary>
        private void SalesWithInventoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                var hasUnSavedWorkSheetData = uiHelper.HasWorkSheetUnSavedData(salesWithInventorySpreadSheet, actualDataStartRow - 2, actualDataStartRow);
                if (hasUnSavedWorkSheetData)
                {
                    // The question appears only when unsaved data was detected; otherwise the form
                    // closes without asking.
                    var userResponse = MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    if (DialogResult.Yes.Equals(userResponse))
                    {
                        var savedSuccessfully = uiHelper.SaveXlsxFile(salesWithInventorySpreadSheet);
                        if (savedSuccessfully)
                        {
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            // Cancelling keeps the form open when the save did not succeed, so the
                            // unsaved rows are not lost.
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If the check or the save throws, the error is shown but the close is not
                // cancelled, so the form still closes.
                string errorMessage = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Copies the checkbox state into doRunTimeChecks whenever the state changes.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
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

        #region progress bar

        /// <summary>
        /// Property to hold the current action, which is being performed.
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// Property to hold the Total Records Count.
        /// </summary>
        public int TotalRecordsCount { get; set; }

        /// <summary>
        /// Property to hold the value indicating whether to show the full message or partial message in the progress bar.
        /// </summary>
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Incremens the progress bar value.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            // Adds to the bar's current value. Any exception from the control is only logged, so
            // progress reporting does not stop the work it tracks.
            try
            {
                this.progressBar.Value += value;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Reset the progress bar value.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            // A blank action name keeps the previous ActionName, and the bar's value is then set
            // back to zero.
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }
                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the bar's caption from the shared properties. In full-message mode it shows just
        /// the action name; otherwise it shows a processed count and adds a refreshing note once
        /// the value reaches TotalRecordsCount. Example: ActionName "Import" at value 40 of 100
        /// shows "Import: 40 out of 100 records are processed."
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else if (this.progressBar.Value < TotalRecordsCount)
                {
                    e.Text = $"{ActionName}: {this.progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed.";
                }
                else
                {
                    e.Text = $"{ActionName}: {this.progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                }
                // Marking the event handled keeps the text set above as the caption.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Starts tracking a new action. The maximum equals the record count, so one increment per
        /// processed record fills the bar exactly. isFullMessage defaults to false, so record
        /// counts are shown.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                // The value-changed handler reads these three properties when it composes the
                // caption.
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;
                this.progressBar.Maximum = totalRecordsCount;
                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Returns the bar to idle. Full-message mode makes the caption show only the idle action
        /// name, without a record count.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                this.IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Trims surrounding whitespace in every data row of one named column. Only Inventory_Name,
        /// Customer_Name, Inventory_UOM and Invoice_Number are recognised. Any other name leaves
        /// the index at -1, and nothing is changed.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // A blank column name is ignored, just like an empty sheet.
                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int currentColumnIndex = -1;

                // The loop stops at the first matching header, so when headers repeat, the
                // leftmost column is trimmed.
                for (int colCount = 0; colCount < totalColumns; colCount++)
                {
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        currentColumnIndex = colCount + 1;
                        break;
                    }
                    else if (columnName.Equals("Customer_Name") && "Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        currentColumnIndex = colCount + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        currentColumnIndex = colCount + 1;
                        break;
                    }
                    else if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        currentColumnIndex = colCount + 1;
                        break;
                    }
                }

                // Nothing is trimmed when the requested header is not on the sheet.
                if (currentColumnIndex != -1)
                {
                    int totalRecords = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // Uses the same row range as the other loops: actualDataStartRow through
                    // RowCount inclusive, ending at the first blank row.
                    for (int incr = actualDataStartRow; incr < totalRecords + 1; incr++)
                    {
                        //If any one column is blank, means that row didn't contain any data.
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[incr, 1, incr, totalColumns].IsBlank)
                        {
                            break;
                        }

                        // The displayed text, trimmed, is written back as the cell's value. A null
                        // display text leaves the cell unchanged.
                        var currentValue = salesWithInventorySpreadSheet.ActiveSheet.Range[incr, currentColumnIndex].DisplayText;
                        if (currentValue != null)
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[incr, currentColumnIndex].Value = currentValue.Trim();
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(incr, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown and not rethrown, so the caller carries on after a failed
                // trim.
                string errorMessage = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Calculates the amount in the Inventory_Amount column, for the Sales With Inventory sheet.
        /// **** Rule ****
        /// Inventory_Amount(new) = ((Inventory_Rate * Inventory_Qty)-Discount%)
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // PopulateInventoryIndex fills the index fields used below. The row loop runs only
                // when both the quantity and rate columns were found.
                PopulateInventoryIndex();

                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    int totalRecords = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int incr = actualDataStartRow; incr < totalRecords + 1; incr++)
                    {
                        //If any one column is blank, means that row didn't contain any data.
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[incr, 1, incr, totalColumns].IsBlank)
                        {
                            break;
                        }

                        var inventoryQty = salesWithInventorySpreadSheet.ActiveSheet.Range[incr, inventoryQtyColumnIndex].DisplayText;
                        var inventoryRate = salesWithInventorySpreadSheet.ActiveSheet.Range[incr, inventoryRateColumnIndex].DisplayText;
                        var discount = salesWithInventorySpreadSheet.ActiveSheet.Range[incr, discountColumnIndex].DisplayText;

                        //Default the values to 0.00 if value is null or empty.
                        if (string.IsNullOrWhiteSpace(inventoryRate))
                        {
                            // Blank cells count as zero. A row with no discount is charged in
                            // full, and a row with no quantity or rate gets an amount of 0.
                            inventoryRate = "0.00";
                        }
                        if (string.IsNullOrWhiteSpace(inventoryQty))
                        {
                            inventoryQty = "0.00";
                        }
                        if (string.IsNullOrWhiteSpace(discount))
                        {
                            discount = "0.00";
                        }

                        //Calculate the value of the Inventory_Amount column.
                        if (Decimal.TryParse(inventoryQty, out decimal qty) && Decimal.TryParse(inventoryRate, out decimal rate) &&
                            Decimal.TryParse(discount, out decimal discountValue))
                        {
                            // Discount is a percentage taken off the line value. Example: quantity
                            // 3, rate 10.00 and discount 5 give 3 × 10.00 × 95/100 = 28.50. A row
                            // where any of the three texts fails to parse keeps its previous
                            // Inventory_Amount.
                            var value = qty * rate * ((100 - discountValue) / 100);
                            // The unrounded product is written first. RoundingCellValue is then
                            // called on that same cell with 2 decimal places.
                            salesWithInventorySpreadSheet.ActiveSheet.Range[incr, inventoryAmountColumnIndex].Value = value.ToString();
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(incr, inventoryAmountColumnIndex);
                            RoundingCellValue(incr, inventoryAmountColumnIndex, 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and swallowed, so the round-off handler goes on to the row
                // totals after a failure here.
                string errorMessage = "Exception while calculating inventory amount. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Rounds off the columns.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int currentColumnIndex = -1;

                // Only Inventory_Qty, Inventory_Rate and Discount are matched, and the first
                // matching header wins. Any other name leaves the index at -1, and the method does
                // nothing.
                for (int colCount = 0; colCount < totalColumns; colCount++)
                {
                    if (columnName.Equals("Inventory_Qty") && "Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        currentColumnIndex = colCount + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        currentColumnIndex = colCount + 1;
                        break;
                    }
                    else if (columnName.Equals("Discount") && "Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        currentColumnIndex = colCount + 1;
                        break;
                    }

                }

                if (currentColumnIndex != -1)
                {
                    int totalRecords = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int incr = actualDataStartRow; incr < totalRecords + 1; incr++)
                    {
                        //If any one column is blank, means that row didn't contain any data.
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[incr, 1, incr, totalColumns].IsBlank)
                        {
                            break;
                        }

                        var currentValue = salesWithInventorySpreadSheet.ActiveSheet.Range[incr, currentColumnIndex].DisplayText;
                        // A cell that is blank in both its stored value and its display text is
                        // skipped, so it stays empty instead of becoming 0.
                        if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[incr, currentColumnIndex].Value) && string.IsNullOrWhiteSpace(currentValue))
                        {
                            continue;
                        }

                        decimal currentCellValue = 0;

                        // Quantity goes through GetDecimalCellValue, while rate and discount go
                        // through RoundingCellValue with 2 decimal places. Either result is
                        // written back to the cell as text.
                        if ("Inventory_Qty".Equals(columnName))
                        {
                            currentCellValue = GetDecimalCellValue(incr, currentColumnIndex);
                        }
                        else
                        {
                            currentCellValue = RoundingCellValue(incr, currentColumnIndex, 2);
                        }
                        salesWithInventorySpreadSheet.ActiveSheet.Range[incr, currentColumnIndex].Value = currentCellValue.ToString();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(incr, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown and not rethrown, so the round-off handler continues with the
                // next column.
                string errorMessage = "Exception while rounding off inventory qty. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Set the Column indexes.
        /// </summary>
        private void SetColumnIndex()
        {
            try
            {
                // Reads every header in row 1 and records the 1-based column of each known name in
                // its field. The loop does not stop on a match, so for a repeated header the
                // rightmost column wins. Names absent from the sheet leave their field as it was.
                int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int colCount = 0; colCount < totalColumns; colCount++)
                {
                    if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        salesChildVoucherTypeColumnIndex = colCount + 1;
                    }
                    if ("Invoice_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        invoiceDateColumnIndex = colCount + 1;
                    }
                    if ("Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        invoiceNumberColumnIndex = colCount + 1;
                    }
                    if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        customerNameColumnIndex = colCount + 1;
                    }
                    if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        customerGstInColumnIndex = colCount + 1;
                    }
                    if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colCount + 1;
                    }
                    // This header is matched with a space, unlike the underscored names around it.
                    if ("Buyer Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        buyerNameColumnIndex = colCount + 1;
                    }
                    if ("Buyer_Address1".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        buyerAddress1ColumnIndex = colCount + 1;
                    }
                    if ("Buyer_Address2".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        buyerAddress2ColumnIndex = colCount + 1;
                    }
                    if ("Narration".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        narrationColumnIndex = colCount + 1;
                    }
                    if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        salesLedgerNameColumnIndex = colCount + 1;
                    }
                    if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryNameColumnIndex = colCount + 1;
                    }
                    if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryQtyColumnIndex = colCount + 1;
                    }
                    if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryRateColumnIndex = colCount + 1;
                    }
                    if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = colCount + 1;
                    }
                    if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        discountColumnIndex = colCount + 1;
                    }
                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryAmountColumnIndex = colCount + 1;
                    }
                    if ("Status".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        statusColumnIndex = colCount + 1;
                    }
                    if ("StatusComments".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        statusCommentsColumnIndex = colCount + 1;
                    }
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        // As in the round-off handler, RoundOff is taken to be the column
                        // immediately left of Total.
                        totalColumnIndex = colCount + 1;
                        roundOffColumnIndex = colCount;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting column index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Errors are logged and rethrown, so the caller decides how to report them.
                throw;
            }
        }

        /// <summary>
        /// Builds a map from customer name to GSTIN out of the sheet rows. Along the way it
        /// refreshes the shared Customer_Name and Customer_GSTIN index fields from the header row.
        /// </summary>
        private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> customerGstMap = new Dictionary<string, string>();
                //Get the current row count, if row count is 0, nothing to do just return.
                int currentRowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (currentRowCount > 0)
                {
                    int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int colCount = 0; colCount < totalColumns; colCount++)
                    {
                        if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                        {
                            customerNameColumnIndex = colCount + 1;
                        }
                        else if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                        {
                            customerGstInColumnIndex = colCount + 1;
                        }
                    }
                }

                //Column index found then fetch the customer GST IN data.
                if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
                {
                    int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // This loop stops before RowCount, unlike the inclusive loops in the rounding
                    // methods, and it also ends at the first blank row.
                    for (int incr = actualDataStartRow; incr < currentRowCount; incr++)
                    {
                        //If any one column is blank, means that row didn't contain any data.
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[incr, 1, incr, totalColumns].IsBlank)
                        {
                            break;
                        }

                        var currentCustomerName = salesWithInventorySpreadSheet.ActiveSheet.Range[incr, customerNameColumnIndex].Value;
                        var currentGstIn = salesWithInventorySpreadSheet.ActiveSheet.Range[incr, customerGstInColumnIndex].Value;
                        //Add the gst in and customer mapping to the map.
                        if (!(string.IsNullOrWhiteSpace(currentCustomerName) || string.IsNullOrWhiteSpace(currentGstIn)))
                        {
                            // Rows missing either value are skipped. A repeated customer name
                            // keeps the GSTIN from its last row. Example: rows A/X1 then A/X2
                            // leave A mapped to X2.
                            customerGstMap[currentCustomerName] = currentGstIn;
                        }
                    }
                }

                // The map is empty when either column is missing or no row has both values.
                return customerGstMap;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating customer GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// For each data row, looks up the GSTIN in GSTINToCustomerMap. When it finds a non-null
        /// ledger, it overwrites the customer name and place of supply with that ledger's Name and
        /// State. An empty Name or State clears the cell rather than keeping the old text, and rows
        /// with an unknown GSTIN are left alone.
        /// </summary>
        private void PopulateCustomerDetailFromGSTIN()
        {
            try
            {
                int currentRowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (currentRowCount > 0)
                {
                    int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Each header can equal at most one of the three names, so the else-if chain
                    // finds the same columns that separate checks would.
                    for (int colCount = 0; colCount < totalColumns; colCount++)
                    {
                        if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                        {
                            customerNameColumnIndex = colCount + 1;
                        }
                        else if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                        {
                            customerGstInColumnIndex = colCount + 1;
                        }
                        else if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                        {
                            placeOfSupplyColumnIndex = colCount + 1;
                        }
                    }

                    // All three columns must be found before any row is changed.
                    if (customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {

                        // There is no blank-row check here, so every row from actualDataStartRow
                        // to RowCount - 1 is looked up.
                        for (int incr = actualDataStartRow; incr < currentRowCount; incr++)
                        {
                            //Get the GSTIN entered in the sheet.
                            var currentCustomerGstIn = salesWithInventorySpreadSheet.ActiveSheet.Range[incr, customerGstInColumnIndex].Value;
                            // Both the key test and the null test must pass before Name and State
                            // are read from the ledger.
                            if (GSTINToCustomerMap.ContainsKey(currentCustomerGstIn) && GSTINToCustomerMap[currentCustomerGstIn] != null)
                            {
                                Ledger customerLedger = GSTINToCustomerMap[currentCustomerGstIn];
                                if (!string.IsNullOrWhiteSpace(customerLedger.Name))
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[incr, customerNameColumnIndex].Value = customerLedger.Name;
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(incr, customerNameColumnIndex);
                                }
                                else
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[incr, customerNameColumnIndex].Value = string.Empty;
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(incr, customerNameColumnIndex);
                                }

                                if (!string.IsNullOrWhiteSpace(customerLedger.State))
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[incr, placeOfSupplyColumnIndex].Value = customerLedger.State;
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(incr, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[incr, placeOfSupplyColumnIndex].Value = string.Empty;
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(incr, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting customer name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces CustomerAliasNameMap with the result from LedgerBL. Its keys are matched
        /// against sheet cell values, and its values become customer names. Failures are logged and
        /// rethrown.
        /// </summary>
        private void PopulateCustomerAliasNameMap()
        {
            try
            {
                LedgerBL ledgerBL = new LedgerBL();
                CustomerAliasNameMap = ledgerBL.GetSalesPartyNameLedgersWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populatig customer name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        

        /// <summary>
        /// Replaces each customer-name cell that matches a key in CustomerAliasNameMap with the
        /// mapped name. The map is loaded first when it is null or empty.
        /// </summary>
        private void SetCustomerNameFromAliasName()
        {
            try
            {
                //Get the current row count, if row count is 0, nothing to do just return.
                int currentRowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (currentRowCount > 0)
                {
                    int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int colCount = 0; colCount < totalColumns; colCount++)
                    {
                        if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                        {
                            customerNameColumnIndex = colCount + 1;
                            // The first Customer_Name header found is used.
                            break;
                        }
                    }

                    if (customerNameColumnIndex != -1)
                    {
                        // The map is loaded on demand. A map that comes back empty is requested
                        // again on the next call.
                        if (CustomerAliasNameMap == null || !CustomerAliasNameMap.Any())
                        {
                            //Populate the customer alias name map.
                            PopulateCustomerAliasNameMap();
                        }

                        if (CustomerAliasNameMap != null && CustomerAliasNameMap.Any())
                        {
                            // There is no blank-row check: every row up to RowCount - 1 is tested.
                            // A cell whose text is not a key, or maps to a blank name, is kept.
                            for (int incr = actualDataStartRow; incr < currentRowCount; incr++)
                            {
                                var currentValue = salesWithInventorySpreadSheet.ActiveSheet.Range[incr, customerNameColumnIndex].Value;
                                //Set the customer name from the map, if alias found.
                                if (CustomerAliasNameMap.ContainsKey(currentValue))
                                {
                                    string customerName = CustomerAliasNameMap[currentValue];
                                    if (!string.IsNullOrWhiteSpace(customerName))
                                    {
                                        salesWithInventorySpreadSheet.ActiveSheet.Range[incr, customerNameColumnIndex].Value = customerName;
                                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(incr, customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
                // The success message appears whenever no exception occurred, including when the
                // column was missing or no alias matched.
                ShowSuccessMessage("Customer Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name from alias name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        /// <summary>
        /// Shows the clicked item's text on the split button and runs the matching action. Text
        /// that matches no case does nothing.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string clickedText = e.ClickedItem.Text;
                splitGenericActoions.Text = clickedText;

                switch (clickedText)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    case "Refresh Ledgers":
                        ClearRequiredLedgers();
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Customer Detail From GSTIN":
                        // PopulateCustomerDetailFromGSTIN and SetCustomerNameFromAliasName rethrow
                        // after logging, so their failures reach the catch below and are shown to
                        // the user.
                        PopulateCustomerDetailFromGSTIN();
                        break;
                    case "Set Customer Name From Alias Name":
                        SetCustomerNameFromAliasName();
                        break;
                    case "Set Inventory Name From Alias Name":
                        SetInventoryNameFromAliasName();
                        break;
                    case "Set Place Of Supply From GSTIN":
                        PopulatePlaceOfSupplyFromGSTIN();
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
    }
}
