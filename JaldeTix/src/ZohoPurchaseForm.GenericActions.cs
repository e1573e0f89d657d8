/*
 * These are the generic actions of the purchase form, all working on the active sheet of
 * purchaseSpreadSheet, whose header sits in row 1 and whose data starts at actualDataStartRow.
 * Several helpers find a column by matching its header text, then walk the data rows and write
 * values back, invalidating each changed cell so the grid repaints. The column indexes they find
 * are stored in fields (supplierNameColumnIndex, supplierGstInColumnIndex,
 * placeOfSupplyColumnIndex), so one scan's result is seen by the others. The data helpers log and
 * rethrow, and the split-button handler is where those errors are caught and shown to the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorbeZaWebClient;
using BusinessEntity;
using DeviceManagerUtility;
using ExcelDataUtility;
using log4net;
using LocalDbBusinessLayer;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using ZohoBusinessLayer;
using ZohoResponseEntity;
using TallyServiceLayer;
using System.IO;

using Boolean = System.Boolean;
using ProgressBar = Syncfusion.Windows.Forms.Tools.ProgressBarAdv;
using Syncfusion.Data.Extensions;
using Utility;

namespace JaldeTix
{
    public partial class ZohoPurchaseForm : Form
    {
        #region Private Methods
        /// <summary>
        /// Stores the action name, total count and message mode for later progress updates, then
        /// restarts the bar at zero with its maximum equal to the total. A failure here is only
        /// logged, so the calling action still runs.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;

                this.progressBar.Maximum = totalRecordsCount;
                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }
        /// <summary>
        /// Switches to full-message mode and then hands the idle text to ResetProgressBarValue.
        /// Failures are logged, not shown.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                this.IsFullMessage = true;
                this.ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Trims the cells of one data column in place. Only "Supplier_Name" and "Invoice_Number"
        /// are handled; any other name leaves columnIndex at -1 and nothing is changed.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) { return; }
                if (string.IsNullOrWhiteSpace(columnName)) { return; }

                // The header row is read through the zero-based Columns collection, while Range is
                // addressed one-based, so a match at position 0 becomes column 1.
                var columnsCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                var columnIndex = -1;
                for (var columnIndexIterator = 0; columnIndexIterator < columnsCount; columnIndexIterator++)
                {
                    if (columnName.Equals("Supplier_Name") && columnName.Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndexIterator].DisplayText))
                    {
                        columnIndex = columnIndexIterator + 1; break;
                    }
                    else if (columnName.Equals("Invoice_Number") && columnName.Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndexIterator].DisplayText))
                    {
                        columnIndex = columnIndexIterator + 1; break;
                    }
                }
                if (columnIndex != -1)
                {
                    var rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                    // The upper bound is inclusive of RowCount, and the walk stops at the first
                    // row that is blank across every header column, so data after a gap is not
                    // trimmed.
                    for (var rowIndex = this.actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank) { break; }

                        var cellValue = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        // The displayed text, not the raw value, is trimmed and stored back as the
                        // cell value. For example, "  ABC Traders " becomes "ABC Traders".
                        if (cellValue != null) { purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.Trim(); this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex); }
                    }
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while triming inventory name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Returns true for blank text, for text without a dot, or for text with at most two
        /// characters after the first dot. Any other input returns false.
        /// </summary>
        private Boolean HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1) { return true; }

                // For example, "12.345" has length 6 with the dot at index 2, so 6 - 2 - 1 = 3 and
                // the result is false. For "12.5" the count is 1 and the result is true.
                return ((s.Length - s.IndexOf(".") - 1)) <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is Decimal has valid decimal points. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Rounds the cell to two decimals in two passes, first on the stored value and then on the
        /// displayed text, and returns the last parsed number. If the displayed text does not
        /// parse, the number from the first pass is returned. For example, 12.345
        /// becomes 12.35, 12.344 becomes 12.34 and -2.675 becomes -2.68.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal result;
                result = 0;
                var rawCellValue = this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // TryParse leaves result at 0 when the raw value is not a number. Rounding and
                // write-back happen only when there are more than two decimals.
                if (decimal.TryParse(rawCellValue, out result) && !this.HasValidDecimal(rawCellValue))
                {
                    result = Math.Round(result, 2, MidpointRounding.AwayFromZero);
                    this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = result.ToString();
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                // The display text is read again after the first pass, because the text the grid
                // shows may differ from the stored value.
                var handledText = this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // When the displayed text is not numeric, the first-pass number, or 0, is returned
                // without a second write.
                if (!decimal.TryParse(handledText, out _))
                {
                    return result;
                }
                // When the display text already has two or fewer decimals, result becomes its
                // parsed value unrounded, and the cell is left as it is.
                if (decimal.TryParse(handledText, out result) && !this.HasValidDecimal(handledText))
                {
                    result = Math.Round(result, 2, MidpointRounding.AwayFromZero);
                    this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = result.ToString();
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while rounding cell vlaue. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Scans the status column across as many rows as ResultDataTable holds, starting at
        /// actualDataStartRow. Only the exact, case-sensitive text "Failed" counts, and the loop
        /// does not stop at the first match.
        /// </summary>
        private Boolean HasAnyFailedRecords()
        {
            try
            {
                var result = false;
                for (int rowIndex = this.actualDataStartRow; rowIndex < this.actualDataStartRow + this.ResultDataTable.Rows.Count; rowIndex++)
                {
                    var statusText = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(statusText) && "Failed".Equals(statusText)) { result = true; }
                }

                return result;
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while checking has any failed records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                throw;
            }
        }
        /// <summary>
        /// Keeps only the rows marked "Failed", saves the sheet as a new workbook and reopens it.
        /// When no row failed, it shows a message and changes nothing.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!this.HasAnyFailedRecords()) { this.ShowSuccessMessage("There are no Failed records in Sheet."); return; }

                for (int rowIndex = this.actualDataStartRow; rowIndex < this.actualDataStartRow + this.ResultDataTable.Rows.Count; rowIndex++)
                {
                    var statusText = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    // Rows with a blank status are kept. After a delete, the rows below shift up,
                    // so rowIndex is stepped back to recheck the same position.
                    if (!string.IsNullOrWhiteSpace(statusText) && !"Failed".Equals(statusText)) { purchaseSpreadSheet.ActiveSheet.DeleteRow(rowIndex); rowIndex--; }
                }

                // The copy goes into the Input folder under AppDataFolder, named by the current
                // time to the second in day-month-year_hour-minute-second form with an .xlsx
                // extension.
                var OutputFile = System.IO.Path.Combine(this.AppDataFolder, "Input");
                var fileName = System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                OutputFile = System.IO.Path.Combine(OutputFile, fileName);
                this.purchaseSpreadSheet.Workbook.SaveAs(OutputFile);
                // Reopening the saved file makes the grid show the filtered workbook, not the one
                // that was edited in memory.
                this.purchaseSpreadSheet.Open(OutputFile);
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while reloading failed entries. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage);
                throw;
            }
        }
        /// <summary>
        /// Builds a supplier name to GSTIN map from the data rows. It locates both columns in row 1
        /// and stores their one-based indexes in the shared fields.
        /// </summary>
        private Dictionary<string, string> PopulateSupplierGstInMapFromSheet()
        {
            try
            {
                var supplierGsTinMap = new Dictionary<string, string>();

                var rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var columnCount1 = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (var columnIndex = 0; columnIndex < columnCount1; columnIndex++)
                    {
                        if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            // The fields are not reset before the scan, so a header missing now
                            // keeps whatever index an earlier scan stored.
                            this.supplierNameColumnIndex = columnIndex + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            this.supplierGstInColumnIndex = columnIndex + 1;
                        }
                    }
                }
                // -1 marks a column that has not been found, and the map is built only when both
                // columns are known.
                if (this.supplierGstInColumnIndex != -1 && this.supplierNameColumnIndex != -1)
                {
                    var columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Unlike TrimColumnValues, this bound excludes RowCount. It still stops at the
                    // first fully blank row.
                    for (var rowIndex = this.actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank) { break; }

                        var supplierNameFromSheet = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                        var supplierGstInFromSheet = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(supplierNameFromSheet) && !string.IsNullOrWhiteSpace(supplierGstInFromSheet))
                        {
                            // Rows with a blank name or GSTIN are skipped. A repeated supplier
                            // name keeps the GSTIN of its last row, so "A"→X followed by "A"→Y
                            // leaves "A"→Y.
                            supplierGsTinMap[supplierNameFromSheet] = supplierGstInFromSheet;
                        }
                    }
                }

                return supplierGsTinMap;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating supplier GSTIN map from Sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Rewrites the supplier name and place of supply from GSTINToSupplierMap for each data row
        /// whose GSTIN is a key with a non-null entry. Rows with other GSTINs are left untouched.
        /// </summary>
        private void PopulateSupplierDetailFromGSTIN()
        {
            try
            {
                var rowCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    var columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (var columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {
                        if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            this.supplierNameColumnIndex = columnIndex + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            this.supplierGstInColumnIndex = columnIndex + 1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            this.placeOfSupplyColumnIndex = columnIndex + 1;
                        }
                    }
                    // The rows are updated only when the name and GSTIN columns have both been
                    // located. This loop has no blank-row stop, so it runs up to RowCount - 1.
                    if (this.supplierNameColumnIndex != -1 && this.supplierGstInColumnIndex != -1)
                    {
                        for (var rowIndex = this.actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            var supplierGstInFromSheet = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;
                            if (this.GSTINToSupplierMap.ContainsKey(supplierGstInFromSheet) && this.GSTINToSupplierMap[supplierGstInFromSheet] != null)
                            {
                                var supplier = this.GSTINToSupplierMap[supplierGstInFromSheet];
                                if (!string.IsNullOrWhiteSpace(supplier.Name))
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = supplier.Name;
                                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                }
                                else { purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = string.Empty; this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex); }

                                // A missing name or state clears the target cell rather than
                                // keeping the old text, so the sheet always mirrors the mapped
                                // supplier.
                                if (!string.IsNullOrWhiteSpace(supplier.State))
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = supplier.State;
                                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                                else { purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty; this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex); }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting customer name from GSTIN. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        
        /// <summary>
        /// The button caption is set to the clicked item's text, and that text selects the action.
        /// Text matching no case does nothing.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var clickedButtonText = e.ClickedItem.Text;
                this.splitGenericActoions.Text = clickedButtonText;
                switch (clickedButtonText)
                {
                    case "Load Failed Entries":
                        {
                            this.ReloadFailedEntries();
                        }
                        break;

                    case "Refresh Ledgers":
                        {
                            // The required ledgers are cleared first, then populated again.
                            this.ClearRequiredLedgers();
                            this.PopulateRequiredLedgers();
                            this.ShowSuccessMessage("Ledgers are refreshed successfully.");
                        }
                        break;

                    case "Set Supplier Detail From GSTIN":
                        {
                            this.PopulateSupplierDetailFromGSTIN();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = $"Exception while handling drop down item clicked event of the split generic actions button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(errorMessage); ;
                // Exceptions rethrown by the helpers end here, where they are logged and shown to
                // the user.
                this.ShowErrorMessage(errorMessage, false);
            }
        }




        #endregion

        #region Disposer

        /// <summary>
        /// When called with disposing true, this releases the designer components container if one
        /// exists, then lets the base Form dispose itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
