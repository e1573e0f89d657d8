/*
 * Runs spreadsheet-level actions for the purchase-with-inventory form, all on the active sheet of
 * the Syncfusion spreadsheet control. Each method finds its columns by matching the header text in
 * row 1 against fixed names. It stores the 1-based index in shared fields, walks the data rows
 * from actualDataStartRow, writes new values back and invalidates each changed cell so the grid
 * redraws it. A drop-down dispatches to reloading failed rows, refreshing ledgers, or filling
 * supplier name, inventory name and place of supply from lookup maps. A row/column cursor kept in
 * fields lets repeated clicks step through cells that carry comments.
 */
using BusinessEntity;
using BusinessLayer;
using log4net;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryForm : Form
    {

        /// <summary>
        /// Recomputes the amount column of every data row from quantity, rate and discount, then
        /// hands the cell to RoundingCellValue with 2 places. It relies on PopulateInventoryIndex
        /// to set the column index fields, and does nothing unless both the quantity and rate
        /// indexes are found (not -1). Errors are logged and shown to the user, not rethrown.
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                // With runtime calculation switched off, amounts already in the sheet are left
                // exactly as they are.
                if (!ApplyInventoryCalculationsRunTime)
                {
                    _logger.Info(string.Format("ApplyInventoryCalculationsRunTime is set to: {0}. Skip the further processing.", ApplyInventoryCalculationsRunTime));
                    return;
                }

                // An empty used range has no header row, so there is nothing to compute.
                int totalRecordsCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRecordsCount == 0)
                {
                    return;
                }
                // The header row's width sets how many columns the blank-row test below spans.
                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Refreshes the column indexes on each pass, so a reordered header is picked up
                // before any cell is read.
                PopulateInventoryIndex();
                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // The loop may run up to and including ActiveGrid.RowCount, but the blank-row
                    // test normally ends it earlier.
                    for (int rowIndex = this.actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        // The first row that is blank from column 1 to columnCount marks the end
                        // of data; filled rows after it are not recalculated.
                        if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            break;
                        }
                        // Reads DisplayText, the text the grid shows, rather than the raw Value.
                        var qtyCellValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].DisplayText;
                        var rateCellValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].DisplayText;
                        var discountCellValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].DisplayText;
                        // An empty cell counts as 0.00, so a row missing its rate or quantity gets
                        // amount 0 rather than being skipped, and a missing discount means no
                        // discount.
                        if (String.IsNullOrWhiteSpace(rateCellValue))
                        {
                            rateCellValue = "0.00";
                        }
                        if (String.IsNullOrWhiteSpace(qtyCellValue))
                        {
                            qtyCellValue = "0.00";
                        }
                        if (String.IsNullOrWhiteSpace(discountCellValue))
                        {
                            discountCellValue = "0.00";
                        }
                        // All three cells must parse as decimals; if any holds non-numeric text,
                        // that row's amount cell is left unchanged.
                        if (decimal.TryParse(qtyCellValue, out var qty) && decimal.TryParse(rateCellValue, out var rate) && decimal.TryParse(discountCellValue, out var discount))
                        {
                            // Discount is a percentage taken off qty × rate. Example: qty 10, rate
                            // 25.50, discount 10 gives 10 × 25.50 × (90 / 100) = 229.50. A
                            // discount of 100 gives 0, and one above 100 gives a negative amount.
                            decimal amount = qty * rate * ((100 - discount) / 100);
                            // The unrounded result is written first, and then RoundingCellValue is
                            // applied to the same cell; the decimal it returns is not written back
                            // here.
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = amount.ToString();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                            this.RoundingCellValue(rowIndex, inventoryAmountColumnIndex, 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed after showing it, so the caller carries on as if the
                // calculation had finished.
                string errorMessage = "Exception while calculating inventory amount. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Rounds every non-empty cell of one column to 2 decimals, with the column chosen by
        /// header text. Only "Inventory_Rate" and "Discount" are recognised; any other name leaves
        /// columnIndex at -1 and nothing changes.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {
                int totalRecordsCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRecordsCount == 0)
                {
                    return;
                }
                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                // Rows[1].Columns is indexed from 0 while Range columns start at 1, hence the + 1
                // when a match is found. Example: the header in the third column has colIndex 2,
                // so columnIndex becomes 3.
                for (int colIndex = 0; colIndex < columnCount; colIndex++)
                {
                    if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        columnIndex = colIndex + 1;
                        break;
                    }
                    else if (columnName.Equals("Discount") && "Discount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        columnIndex = colIndex + 1;
                        break;
                    }
                }
                // If the requested header is not present, the method returns without touching the
                // sheet.
                if (columnIndex != -1)
                {
                    int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = this.actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        // Processing stops at the first fully blank row, as in
                        // CalculateInventoryAmount.
                        if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            break;
                        }
                        var displayText = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        // A cell is rounded if either its Value or its DisplayText is non-blank;
                        // fully empty cells stay empty instead of becoming 0.
                        if (!String.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value) || !String.IsNullOrWhiteSpace(displayText))
                        {
                            // The decimal returned by RoundingCellValue is written back as text,
                            // and the cell is then invalidated so the grid shows the new value.
                            decimal amountWith2DecimalPlaces = RoundingCellValue(rowIndex, columnIndex, 2);
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = amountWith2DecimalPlaces.ToString();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while rounding off inventory qty. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Reports whether any status cell in the result rows holds exactly "Failed". It checks
        /// ResultDataTable.Rows.Count rows starting at actualDataStartRow, so it assumes one sheet
        /// row per result-table row. The scan keeps going after a match but only returns true or
        /// false. Errors are logged and rethrown.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasFailedRecords = false;
                // skip first row as it is header
                for (int row = this.actualDataStartRow; row < this.actualDataStartRow + ResultDataTable.Rows.Count; row++)
                {
                    var cellValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].Value;
                    // The comparison is exact and case-sensitive, so "failed" or " Failed" does
                    // not count.
                    if (!String.IsNullOrWhiteSpace(cellValue) && ("Failed").Equals(cellValue))
                    {
                        hasFailedRecords = true;
                    }
                }
                return hasFailedRecords;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while checking has any failed records. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Reduces the sheet to its failed rows and reopens it as a new workbook. If no row failed,
        /// it shows a message and changes nothing. Otherwise it deletes every row whose status is
        /// non-blank and not "Failed", saves the result to a new time-stamped file under
        /// AppDataFolder\Input, and opens that file in the control.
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
                // The entity list is emptied only when at least one failed row exists, because the
                // early return above leaves it untouched.
                this.PurchaseWithInventoryEntities.Clear();
                // skip first row as it is header
                for (int row = this.actualDataStartRow; row < this.actualDataStartRow + ResultDataTable.Rows.Count; row++)
                {
                    var cellValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].Value;
                    // Rows with a blank status are kept along with the "Failed" ones; only rows
                    // showing some other status are removed.
                    if (!String.IsNullOrWhiteSpace(cellValue) && !("Failed").Equals(cellValue))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.DeleteRow(row);
                        // DeleteRow shifts the rows below up by one, so the index is stepped back
                        // to re-check the row that moved into this position. Example: deleting row
                        // 5 brings old row 6 up to 5; row becomes 4, and the loop's increment
                        // returns it to 5.
                        row = row - 1;
                    }
                }
                string saveFolderPath = Path.Combine(AppDataFolder, "Input");
                // The name is built from the current time to the second: day, month, four-digit
                // year, an underscore, then 24-hour hours, minutes and seconds. Two reloads within
                // the same second would produce the same path.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                saveFolderPath = Path.Combine(saveFolderPath, fileName);
                // Saving to a new path leaves the file that was loaded before unwritten by this
                // method; reopening makes the control show the reduced copy.
                purchaseWithInventorySpreadSheet.Workbook.SaveAs(saveFolderPath);
                purchaseWithInventorySpreadSheet.Open(saveFolderPath);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while reloading failed entries. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Builds a supplier-name to GSTIN dictionary from the sheet, and as a side effect sets
        /// supplierNameColumnIndex and supplierGstInColumnIndex. Rows with either value blank are
        /// skipped. A later row with the same supplier name replaces the earlier one's GSTIN.
        /// Errors are logged and rethrown.
        /// </summary>
        private Dictionary<string, string> PopulateSupplierGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> supplierToGstInMap = new Dictionary<string, string>();
                int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // The header loop has no break, so if a header name appears twice, the
                    // rightmost match sets the index.
                    for (int colIndex = 0; colIndex < columnCount; colIndex++)
                    {
                        if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            // column index starts at 1
                            supplierNameColumnIndex = colIndex + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            supplierGstInColumnIndex = colIndex + 1;
                        }
                    }
                }
                // Without both column indexes, an empty map is returned.
                if (supplierGstInColumnIndex != -1 && supplierNameColumnIndex != -1)
                {
                    int totalColumns = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // skip first row as it is header
                    for (var rowIndex = this.actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        // Unlike CalculateInventoryAmount, this loop stops before rowCount. It
                        // also ends early at the first fully blank row.
                        if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }
                        string supplierName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                        string gstIn = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;

                        if (!String.IsNullOrWhiteSpace(supplierName) && !String.IsNullOrWhiteSpace(gstIn))
                        {
                            // Indexer assignment rather than Add means duplicate supplier names
                            // overwrite instead of throwing.
                            supplierToGstInMap[supplierName] = gstIn;
                        }
                    }
                }
                return supplierToGstInMap;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating supplier GSTIN map from Sheet. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Handles a pick from the generic-actions split button. The button's text is set to the
        /// clicked caption, then the caption selects the action by exact string match; an unknown
        /// caption only changes the text. Exceptions rethrown by the helpers are caught here,
        /// logged and shown.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(Object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var selectedValue = e.ClickedItem.Text;
                splitGenericActoions.Text = selectedValue;
                switch (selectedValue)
                {
                    case "Load Failed Entries":
                        // ReloadFailedEntries shows its own message when there are no failed rows,
                        // so no success message is added here.
                        this.ReloadFailedEntries();
                        break;
                    case "Refresh Ledgers":
                        // The required ledgers are cleared before being repopulated, and the
                        // confirmation is shown only if both calls return without an exception.
                        this.ClearRequiredLedgers();
                        this.PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Supplier Detail From GSTIN":
                        // The GSTIN-based actions show no success message of their own, unlike the
                        // two alias-name actions.
                        PopulateSupplierDetailFromGSTIN();
                        break;
                    case "Set Supplier Name From Alias Name":
                        SetSupplierNameFromAliasName();
                        break;
                    case "Set Inventory Name From Alias Name":
                        SetInventoryNameFromAliasName();
                        break;
                    case "Set Place Of Supply From GSTIN":
                        PopulatePlaceOfSupplyFromGSTIN();
                        break;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Fills only empty Place_of_Supply cells, using the first two characters of the
        /// Supplier_GSTIN cell as a state code. The code is looked up in the map from GstInUtility;
        /// codes not in the map leave the cell empty, and existing values are never overwritten.
        /// There is no blank-row stop, so every row from actualDataStartRow up to rowCount - 1 is
        /// examined.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int colIndex = 0; colIndex < columnCount; colIndex++)
                    {
                        if ("Supplier_GSTIN".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            supplierGstInColumnIndex = colIndex + 1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            placeOfSupplyColumnIndex = colIndex + 1;
                        }
                    }
                    if (supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // skip first row as it is header
                        for (var rowIndex = this.actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string gstIn = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;
                            string placeOfSupply = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value;
                            // The length test guards Substring. A GSTIN shorter than 2 characters,
                            // or a place of supply already filled in, makes the row skipped.
                            if (String.IsNullOrWhiteSpace(placeOfSupply) && !String.IsNullOrWhiteSpace(gstIn) && gstIn.Length >= 2)
                            {
                                string stateCode = gstIn.Substring(0, 2);
                                // A new state map is fetched for every row that qualifies, not
                                // once per call.
                                var stateAndGstInNumberMap = new GstInUtility().GetStateAndGstNumberMap();
                                if (stateAndGstInNumberMap.ContainsKey(stateCode))
                                {
                                    placeOfSupply = stateAndGstInNumberMap[stateCode];
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Replaces SupplierAliasNameMap with the purchase-party ledgers and their alias names from
        /// LedgerBL. Errors are logged and rethrown.
        /// </summary>
        private void PopulateSupplierAliasNameMap()
        {
            try
            {
                SupplierAliasNameMap = new LedgerBL().GetPurchasePartyNameLedgersWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populatig supplier name from alias. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Replaces InventoryAliasNameMap with inventory names and aliases from InventoryBL. Errors
        /// are logged and rethrown.
        /// </summary>
        private void PopulateInventoryNameAliasNameMap()
        {
            try
            {
                InventoryAliasNameMap = new InventoryBL().GetInventoryNameWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populatig inventory name from alias. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Replaces each Supplier_Name cell whose value is a key in SupplierAliasNameMap with the
        /// mapped name. Cells not found in the map, or whose mapped name is blank, are left as
        /// typed. The map is loaded lazily, and the success message appears whenever no exception
        /// occurs, even if the column or map was missing.
        /// </summary>
        private void SetSupplierNameFromAliasName()
        {
            try
            {
                int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int colIndex = 0; colIndex < columnCount; colIndex++)
                    {
                        if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            supplierNameColumnIndex = colIndex + 1;
                            break;
                        }
                    }
                    if (supplierNameColumnIndex != -1)
                    {
                        // The map is fetched only when it is null or empty, so later calls reuse
                        // it; an empty result means the next call fetches again.
                        if (SupplierAliasNameMap == null || !SupplierAliasNameMap.Any())
                        {
                            PopulateSupplierAliasNameMap();
                        }
                        if (SupplierAliasNameMap != null && SupplierAliasNameMap.Any())
                        {
                            // skip first row as it is header
                            for (var rowIndex = this.actualDataStartRow; rowIndex < rowCount; rowIndex++)
                            {
                                string supplierAliasName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                                // The lookup key is the cell's raw Value, exactly as entered.
                                if (SupplierAliasNameMap.ContainsKey(supplierAliasName))
                                {
                                    string supplierName = SupplierAliasNameMap[supplierAliasName];
                                    if (!String.IsNullOrWhiteSpace(supplierName))
                                    {
                                        // set supplier name in valid column
                                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = supplierName;
                                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
                // The message is shown even when no cell was changed.
                ShowSuccessMessage("Supplier Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting supplier name from alias name. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }
        
        /// <summary>
        /// Same flow as SetSupplierNameFromAliasName, applied to the Inventory_Name column with
        /// InventoryAliasNameMap, loaded lazily through PopulateInventoryNameAliasNameMap.
        /// </summary>
        private void SetInventoryNameFromAliasName()
        {
            try
            {
                int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int colIndex = 0; colIndex < columnCount; colIndex++)
                    {
                        if ("Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            inventoryNameColumnIndex = colIndex + 1;
                            break;
                        }
                    }
                    if (inventoryNameColumnIndex != -1)
                    {
                        if (InventoryAliasNameMap == null || !InventoryAliasNameMap.Any())
                        {
                            PopulateInventoryNameAliasNameMap();
                        }
                        if (InventoryAliasNameMap != null && InventoryAliasNameMap.Any())
                        {
                            // skip first row as it is header
                            for (var rowIndex = this.actualDataStartRow; rowIndex < rowCount; rowIndex++)
                            {
                                string inventoryAliasName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value;
                                if (InventoryAliasNameMap.ContainsKey(inventoryAliasName))
                                {
                                    string inventoryName = InventoryAliasNameMap[inventoryAliasName];
                                    if (!String.IsNullOrWhiteSpace(inventoryName))
                                    {
                                        // set inventory name in valid column
                                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value = inventoryName;
                                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
                // The message is shown even when the column is missing or no alias matched.
                ShowSuccessMessage("Inventory Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name from alias name. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// For each row whose GSTIN is a key of GSTINToSupplierMap with a non-null ledger,
        /// overwrites Supplier_Name and Place_of_Supply with that ledger's Name and State. All
        /// three headers must be found. Rows whose GSTIN is not in the map are left as they are.
        /// Errors are logged and rethrown, and no message is shown on success.
        /// </summary>
        private void PopulateSupplierDetailFromGSTIN()
        {
            try
            {
                int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int colIndex = 0; colIndex < columnCount; colIndex++)
                    {
                        if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            supplierNameColumnIndex = colIndex + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            supplierGstInColumnIndex = colIndex + 1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                        {
                            placeOfSupplyColumnIndex = colIndex + 1;
                        }
                    }
                    if (supplierNameColumnIndex != -1 && supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // skip first row as it is header
                        for (var row = this.actualDataStartRow; row < rowCount; row++)
                        {
                            string gstInValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierGstInColumnIndex].Value;
                            if (GSTINToSupplierMap.ContainsKey(gstInValue) && GSTINToSupplierMap[gstInValue] != null)
                            {
                                var supplierLedger = GSTINToSupplierMap[gstInValue];
                                if (!String.IsNullOrWhiteSpace(supplierLedger.Name))
                                {
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].Value = supplierLedger.Name;
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                                }
                                else
                                {
                                    // A blank ledger name clears the cell rather than keeping what
                                    // was there, so a value typed earlier is erased.
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].Value = string.Empty;
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                                }
                                if (!String.IsNullOrWhiteSpace(supplierLedger.State))
                                {
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value = supplierLedger.State;
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    // Likewise, a blank ledger state empties the place-of-supply
                                    // cell.
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value = string.Empty;
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting customer name from GSTIN. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Each click moves the grid to the next cell that carries a comment, continuing from where
        /// the previous click stopped.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowValidationErrorMessage();
            } catch (Exception ex)
            {
                string errorMessage = "Exception while showing validation errors. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Puts the search cursor back at cell (1, 1), so the next search scans from the top-left.
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            } catch(Exception ex)
            {
                _logger.Error("Exception while resetting row and column validation index. Exception: " + ex.GetExceptionDetail());
                throw;
            }
        }
        /// <summary>
        /// Treats any cell with a comment as a validation error and moves the current cell to the
        /// next one, resuming from the stored cursor. After a hit, the column cursor is advanced by
        /// one so the next call starts just past it. Example: a comment at (3, 4) stores (3, 4),
        /// moves there and leaves the cursor at (3, 5). When the scan reaches the end without a
        /// hit, the cursor ends at (1, 1) and a message is shown, so the next click wraps round to
        /// the top.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                int rowCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool hasValdationErrors = false;
                for (int rowIndex = currentRowValidationIndex; rowIndex <= rowCount; rowIndex++)
                {
                    // The inner loop starts at the stored column only on the first row scanned;
                    // later rows start at 1 because of the reset below.
                    for (int colIndex = currentColumnValidationIndex; colIndex <= columnCount; colIndex++)
                    {
                        var currentCell = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, colIndex];
                        var currentComment = currentCell.Comment;
                        if (currentComment != null)
                        {
                            hasValdationErrors = true;
                            currentRowValidationIndex = rowIndex;
                            currentColumnValidationIndex = colIndex;
                            break;
                        }
                    }
                    if(hasValdationErrors)
                    {
                        break;
                    } else
                    {
                        // The reset sets the column cursor to 1 for the next row. rowIndex is
                        // already held by the loop, so setting the row field does not restart the
                        // scan.
                        ResetRowAndColumnValidationIndex();
                    }
                }
                if(hasValdationErrors)
                {
                    purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Advancing past the found cell keeps the next click from landing on the same
                    // comment again.
                    currentColumnValidationIndex++;
                } else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing errors. Exception: " + ex.GetExceptionDetail();
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        private void progressBar_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer component container is disposed only on the explicit dispose path,
            // while base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        }

}
