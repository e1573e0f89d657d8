/*
 * Recalculates and edits rows of a purchase-with-inventory spreadsheet in the form's grid, and
 * drives the form's progress bar text. Header cells in sheet row 1 are matched by exact text to
 * find column positions, which are stored in form fields shared by the methods. Data rows start at
 * actualDataStartRow, and most row loops stop at the first row that is blank across the used
 * columns. The round-off action depends on a fixed order: round the rate column, compute each
 * row's inventory amount, then sum each row's amount columns into Total and RoundOff. Other
 * actions trim text columns, keep only failed rows and reload them from a new file, and fill
 * supplier name and place of supply from a GSTIN lookup.
 */
using TorbeZaWebClient;
using BusinessEntity;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using QuickBooksBusinessLayer.Interface;
using QuickBooksBusinessLayer;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using TallyServiceLayer;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using ZohoResponseEntity;
using ZohoBusinessLayer.Interface;
using ZohoBusinessLayer;
using DeviceManagerUtility;
using Utility.Interface;
using System.Runtime.InteropServices.ComTypes;
using BusinessLayer.Interface;
using Syncfusion.XlsIO;
using BusinessLayer;
using log4net;

namespace JaldeTix
{
    public partial class ZohoPurchaseWithInventoryForm : Form
    {
        /// <summary>
        /// Recomputes the Total and RoundOff cells of every data row using the round-off mode just
        /// picked, then shows the grand total in the label.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string dropDownButtonText = e.ClickedItem.Text;
                // The button caption takes the chosen item's text, so the current round-off mode
                // can be read back from the button afterwards.
                splitRoundOffButton.Text = dropDownButtonText;
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;
                // The column count comes from the first row of the used range, which is taken to
                // be the header row.
                var maxCol = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < maxCol; i++)
                {
                    // RoundOff is assumed to sit directly left of Total. Example: a Total header
                    // at zero-based position 8 gives totalColumnIndex 9 and roundOffColumnIndex 8,
                    // both as one-based sheet columns.
                    if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        //Note: Add 1 as XLS IO library indexing start with 1
                        totalColumnIndex = i + 1;
                        roundOffColumnIndex = i;
                    }
                    if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        //Note: Add 1 as XLS IO library indexing start with 1
                        inventoryAmountColumnIndex = i + 1;
                    }
                }
                // The column lookups above only assign these fields when a header matches, so the
                // checks stop the action with an error message before any cell is written.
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
                if (inventoryAmountColumnIndex == -1)
                {
                    string message = "Inventory_Amount column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }
                // Order matters here: the rate is rounded first so that CalculateInventoryAmount
                // multiplies the rounded rate, and the amounts must be written before the row sums
                // below read them.
                RoundOffColumn("Inventory_Rate");
                RoundOffColumn("Discount");
                CalculateInventoryAmount();
                var maxRow = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                decimal totalAmount = 0;
                // The upper bound is inclusive, so the grid's last row is visited; the loop ends
                // early at the first row with no content in columns 1 to maxCol.
                for (int row = actualDataStartRow; row < maxRow + 1; row++)
                {
                    if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, maxCol].IsBlank)
                        break;
                    decimal cellSum = 0;
                    // Sums every column from Inventory_Amount up to, but not including, RoundOff,
                    // each read through RoundingCellValue with 2 as its last argument. Example:
                    // Inventory_Amount in column 5 and RoundOff in column 8 sums columns 5, 6 and
                    // 7.
                    for (int loopColumn = inventoryAmountColumnIndex; loopColumn < roundOffColumnIndex; loopColumn++)
                    {
                        string dispText = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, loopColumn].DisplayText;
                        decimal dispVal = RoundingCellValue(row, loopColumn, 2);

                        cellSum += dispVal;
                    }
                    // Splits the row sum into the value written to Total and the value written to
                    // RoundOff, using the current round-off setting.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), cellSum,
                        out decimal totalValue, out decimal roundOffValue);
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].Value = totalValue.ToString();
                    // Each written cell is invalidated so the grid repaints it with the new value.
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, roundOffColumnIndex].Value = roundOffValue.ToString();
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, roundOffColumnIndex);
                    // The grand total is built from the text stored back in the Total cell, so a
                    // value that does not parse as decimal is left out of the sum.
                    var isValidTotal = decimal.TryParse(purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].Value, out decimal rowTotalAmount);
                    if (isValidTotal)
                        totalAmount += rowTotalAmount;
                }
                // The label shows the sum of every row total, formatted by the string utility as
                // local currency.
                var totalCurrencyValue = stringUtility.GetLocalCurrencyData(totalAmount);
                lblTotalAmount.Text = "Total Amount: " + totalCurrencyValue;
            }
            catch (Exception exc)
            {
                string message = "Exception while handling drop down item clicked event of the split round off button. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Asks whether to save before closing when the sheet holds unsaved data, and keeps the
        /// form open only when the user chooses to save and the save fails.
        /// </summary>
        private void PurchaseWithInventoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The two row arguments are passed as two rows above the data start and the data
                // start itself.
                if (uiHelper.HasWorkSheetUnSavedData(purchaseWithInventorySpreadSheet, actualDataStartRow - 2,
                    actualDataStartRow))
                {
                    // Choosing No lets the form close without saving.
                    if (DialogResult.Yes == MessageBox.Show("File contains unsaved data. Do you want to save it?",
                        "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                    {
                        if (uiHelper.SaveXlsxFile(purchaseWithInventorySpreadSheet))
                            ShowSuccessMessage("File is saved successfully.");
                        else
                            e.Cancel = true;
                    }
                }
            }
            catch (Exception exc)
            {
                string message = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// State read by progressBar_ValueChanged to build the progress text; ShowProgressBar and
        /// ResetProgressBar set it.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }
        /// <summary>
        /// Adds to the current bar value; any exception from the setter is logged and swallowed, so
        /// the bar keeps its old value.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value = progressBar.Value + value;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + exc.Message);
            }
        }
        /// <summary>
        /// Sets the bar back to zero and replaces the action name only when a non-blank one is
        /// given, so a blank argument keeps the previous label.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }
                progressBar.Value = 0;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + exc.Message);
            }
        }
        /// <summary>
        /// Supplies the bar's text on each value change: the bare action name in full-message mode,
        /// otherwise a processed count such as "Import: 3 out of 10 records are processed.".
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else if (progressBar.Value < TotalRecordsCount)
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed.", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                }
                else
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                }
                // Handled tells the control to show e.Text in place of its own default text.
                e.Handled = true;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + exc.Message);
            }
        }
        /// <summary>
        /// Starts a new run: the bar's Maximum is set to the record count so the value counts
        /// processed records, and the value starts from zero.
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
            catch (Exception exc)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
            }
        }
        /// <summary>
        /// Shows the idle text. IsFullMessage is set before the value is reset, so a value-changed
        /// event raised by the reset shows the plain action name and not a record count.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
            }
        }

        /// <summary>
        /// Copies the checkbox state into the doRunTimeChecks field used by the rest of the form.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception exc)
            {
                string message = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Trims leading and trailing white space from every data cell of one named text column.
        /// Only Inventory_Name, Supplier_Name, Inventory_UOM and Invoice_Number are matched; any
        /// other name, or a column missing from the header, leaves the sheet unchanged.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;
                if (String.IsNullOrWhiteSpace(columnName))
                    return; 
                var maxCol = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                // The first header that matches the requested name wins, and the loop breaks
                // there.
                for (int i = 0; i < maxCol; i++)
                {
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        //Note: Add 1 as XLS IO library indexing start with 1
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("Supplier_Name") && "Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        //Note: Add 1 as XLS IO library indexing start with 1
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        //Note: Add 1 as XLS IO library indexing start with 1
                        columnIndex = i + 1;
                        break;
                    }
                    if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        //Note: Add 1 as XLS IO library indexing start with 1
                        columnIndex = i + 1;
                        break;
                    }
                }
                if (columnIndex != -1)
                {
                    var maxRow = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int loopRow = actualDataStartRow; loopRow < maxRow + 1; loopRow++)
                    {
                        if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[loopRow, 1, loopRow, maxCol].IsBlank)
                            break;
                        // The trimmed display text is written back as the cell value, so the cell
                        // then holds the text as it was shown and not its raw value.
                        string columnValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[loopRow, columnIndex].DisplayText;
                        if (columnValue != null)
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[loopRow, columnIndex].Value = columnValue.Trim();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(loopRow, columnIndex);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                string message = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Writes quantity times rate into the Inventory_Amount cell of every data row. The
        /// quantity and rate columns come from PopulateInventoryIndex, and the amount column is the
        /// inventoryAmountColumnIndex field, which this method does not set itself.
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;
                var maxCol = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                PopulateInventoryIndex();
                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    var maxRow = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int loopRow = actualDataStartRow; loopRow < maxRow + 1; loopRow++)
                    {
                        if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[loopRow, 1, loopRow, maxCol].IsBlank)
                            break;
                        string qtyValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[loopRow, inventoryQtyColumnIndex].DisplayText;
                        string rateValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[loopRow, inventoryRateColumnIndex].DisplayText;
                        // A blank rate or quantity counts as zero, so that row's amount becomes 0.
                        // Example: quantity "3" and rate "12.50" give 37.50.
                        if (String.IsNullOrWhiteSpace(rateValue)) rateValue = "0.00";
                        if (String.IsNullOrWhiteSpace(qtyValue)) qtyValue = "0.00";
                        var isValidQty = decimal.TryParse(qtyValue, out decimal qtyData);
                        var isValidRate = decimal.TryParse(rateValue, out decimal rateData);
                        // If either text does not parse as decimal, the row's existing amount is
                        // left untouched.
                        if (isValidQty && isValidRate)
                        {
                            var inventoryAmount = qtyData * rateData;
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[loopRow, inventoryAmountColumnIndex].Value = inventoryAmount.ToString();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(loopRow, inventoryAmountColumnIndex);
                            // The returned value is not used; only the RoundingCellValue call on
                            // the new amount is needed here.
                            RoundingCellValue(loopRow, inventoryAmountColumnIndex, 2);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                string message = "Exception while calculating inventory amount. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Writes back the value from RoundingCellValue, with 2 as its last argument, into each
        /// non-empty data cell of the named column. Only the Inventory_Rate header is matched, so
        /// any other name leaves columnIndex at -1 and no cell changes.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;
                var maxCol = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int i = 0; i < maxCol; i++)
                {
                    if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        //Note: Add 1 as XLS IO library indexing start with 1
                        columnIndex = i + 1;
                        break;
                    }
                }
                if (columnIndex != -1)
                {
                    var maxRow = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int row = actualDataStartRow; row < maxRow + 1; row++)
                    {
                        if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, maxCol].IsBlank)
                            break;
                        string dispVal = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, columnIndex].DisplayText;
                        // A cell is skipped only when both its raw value and its displayed text
                        // are blank, so empty cells are not filled with a number.
                        if (!(String.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, columnIndex].Value) &&
                            String.IsNullOrWhiteSpace(dispVal)))
                        {
                            var val = RoundingCellValue(row, columnIndex, 2);
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, columnIndex].Value = val.ToString();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, columnIndex);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                string message = "Exception while rounding off inventory qty. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Scans the status cells of the rows in ResultDataTable and reports whether any is exactly
        /// "Failed".
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyFailedRecords = false;
                // Rows are taken as starting at actualDataStartRow and running for as many rows as
                // ResultDataTable has, so the sheet and the result table must line up row for row.
                for (int count = actualDataStartRow; count < (actualDataStartRow + ResultDataTable.Rows.Count); count++)
                {
                    string currentResult = purchaseWithInventorySpreadSheet.ActiveSheet.Range[count, statusColumnIndex].Value;
                    // The match is exact and case-sensitive: any other status text counts as not
                    // failed.
                    if ((!String.IsNullOrWhiteSpace(currentResult)) && "Failed".Equals(currentResult))
                    {
                        hasAnyFailedRecords = true;
                    }
                }
                return hasAnyFailedRecords;
            }
            catch (Exception exc)
            {
                string message = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                // The exception is logged and rethrown so the calling action shows its own error.
                throw;
            }
        }

        /// <summary>
        /// Deletes every data row whose status is set to anything other than "Failed", then saves
        /// the workbook under a new timestamped name in the Input folder and reopens it. Rows with
        /// an empty status are kept.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }
                for (int count = actualDataStartRow; count < (actualDataStartRow + ResultDataTable.Rows.Count); count++)
                {
                    string currentResult = purchaseWithInventorySpreadSheet.ActiveSheet.Range[count, statusColumnIndex].Value;
                    if ((!String.IsNullOrWhiteSpace(currentResult)) && !"Failed".Equals(currentResult))
                    {
                        // After a delete the rows below move up, so count is stepped back to check
                        // the row that now occupies this index.
                        purchaseWithInventorySpreadSheet.ActiveSheet.DeleteRow(count);
                        count--;
                    }
                }
                string inputFolderPath = Path.Combine(AppDataFolder, "Input");
                // The file name is built from the current day, month, year, hour, minute and
                // second, so each reload writes a new file and keeps earlier inputs.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputFolderPath = Path.Combine(inputFolderPath, inputFileName);
                purchaseWithInventorySpreadSheet.Workbook.SaveAs(inputFolderPath);
                // Reopening the saved copy makes the grid show the filtered workbook.
                purchaseWithInventorySpreadSheet.Open(inputFolderPath);
            }
            catch (Exception exc)
            {
                string message = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Builds a map from supplier name to GSTIN from the data rows, keeping only rows where
        /// both cells are non-blank. A repeated supplier name keeps the GSTIN of its last row.
        /// </summary>
        private Dictionary<string, string> PopulateSupplierGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> supplierGstInMap = new Dictionary<string, string>();
                // Access the worksheet
                var maxRow = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                // The header scan also sets the supplierNameColumnIndex and
                // supplierGstInColumnIndex fields, which PopulateSupplierDetailFromGSTIN uses as
                // well.
                if (maxRow > 0)
                {
                    var maxCol = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < maxCol; i++)
                    {
                        if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            //Note: Add 1 as XLS IO library indexing start with 1
                            supplierNameColumnIndex = i + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            //Note: Add 1 as XLS IO library indexing start with 1
                            supplierGstInColumnIndex = i + 1;
                        }
                    }
                }
                // If either column is missing, the map is returned empty.
                if ((supplierGstInColumnIndex != -1) && (supplierNameColumnIndex != -1))
                {
                    var maxCol = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // The upper bound here is exclusive, so the grid's last row is not read; the
                    // loop also stops at the first fully blank row.
                    for (int loopRow = actualDataStartRow; loopRow < maxRow; loopRow++)
                    {
                        if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[loopRow, 1, loopRow, maxCol].IsBlank)
                            break;
                        string supplierNameValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[loopRow, supplierNameColumnIndex].Value;
                        string supplierGstInValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[loopRow, supplierGstInColumnIndex].Value;
                        if (!String.IsNullOrWhiteSpace(supplierNameValue) &&
                            !String.IsNullOrWhiteSpace(supplierGstInValue))
                        {
                            // The indexer overwrites an existing key instead of throwing, so
                            // duplicate supplier names are allowed. Example: two rows with the
                            // same supplier name and different GSTINs keep the second GSTIN.
                            supplierGstInMap[supplierNameValue] = supplierGstInValue;
                        }
                    }
                }
                return supplierGstInMap;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while populating supplier GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Runs the generic action named by the clicked item's text; unknown texts do nothing.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string dropDownButtonText = e.ClickedItem.Text;
                splitGenericActoions.Text = dropDownButtonText;
                switch (dropDownButtonText)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    // Clearing before populating means ledgers that no longer exist are dropped
                    // from memory and not kept beside the new ones.
                    case "Refresh Ledgers":
                        // Clear items first.
                        ClearRequiredLedgers();
                        // Populate Ledger In-Memeory.
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Supplier Detail From GSTIN":
                        PopulateSupplierDetailFromGSTIN();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                string message = "Exception while handling drop down item clicked event of the split generic actions button. " +
                    "Exception: " + ExceptionUtility.GetExceptionDetail(exc);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Looks up each data row's GSTIN in GSTINToSupplierMap and, on a match, writes the
        /// supplier's name into Supplier_Name and its state into Place_of_Supply. Rows with a GSTIN
        /// that is not in the map are left unchanged.
        /// </summary>
        private void PopulateSupplierDetailFromGSTIN()
        {
            try
            {
                int lastRow = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (lastRow > 0)
                {
                    var colCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < colCount; i++)
                    {
                        if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            //Note: Add 1 as XLS IO library indexing start with 1
                            supplierNameColumnIndex = i + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            //Note: Add 1 as XLS IO library indexing start with 1
                            supplierGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            //Note: Add 1 as XLS IO library indexing start with 1
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }
                    // All three columns must be found; otherwise no row is changed.
                    if ((supplierNameColumnIndex != -1) && (supplierGstInColumnIndex != -1) && (placeOfSupplyColumnIndex != -1))
                    {
                        // This loop has no blank-row stop: it visits every row from the data start
                        // up to, but not including, the grid's row count.
                        for (int rowLoop = actualDataStartRow; rowLoop < lastRow; rowLoop++)
                        {
                            string supplierGSTINValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowLoop, supplierGstInColumnIndex].Value;
                            // Check if supplier exists;
                            if (GSTINToSupplierMap.ContainsKey(supplierGSTINValue) && GSTINToSupplierMap[supplierGSTINValue] != null)
                            {
                                Ledger supplier = GSTINToSupplierMap[supplierGSTINValue];
                                // A blank supplier name or state clears the target cell, so stale
                                // text from earlier edits does not remain beside the looked-up
                                // GSTIN.
                                if (!String.IsNullOrWhiteSpace(supplier.Name))
                                {
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowLoop, supplierNameColumnIndex].Value = supplier.Name;
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowLoop, supplierNameColumnIndex);
                                }
                                else
                                {
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowLoop, supplierNameColumnIndex].Value = string.Empty;
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowLoop, supplierNameColumnIndex);
                                }
                                if (!String.IsNullOrWhiteSpace(supplier.State))
                                {
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowLoop, placeOfSupplyColumnIndex].Value = supplier.State;
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowLoop, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowLoop, placeOfSupplyColumnIndex].Value = string.Empty;
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowLoop, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while getting customer name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                // The exception is logged and rethrown so the caller reports it.
                throw;
            }
        }

        /// <summary>
        /// Releases the designer container's components when disposing, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
