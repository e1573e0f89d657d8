/*
 * Works on the spreadsheet control that holds debit note rows. It finds and reloads rows whose
 * status cell reads "Failed". It writes a sorted purchase ledger list into a hidden sheet of the
 * template file and uses it as a dropdown. It rewrites supplier name, inventory name and place of
 * supply cells from lookup maps or from the GSTIN state code. It also steps through commented
 * cells as validation errors. The methods share row and column state: actualDataStartRow,
 * statusColumnIndex, column index fields set by header scans, alias maps loaded on first use, and
 * a row/column cursor for validation errors. The split button handler chooses which action to run
 * from the clicked item's text.
 */
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid;
using Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessLayer;

namespace JaldeTix
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Reads the status column from actualDataStartRow over ResultDataTable.Rows.Count rows.
        /// For example, a start row of 2 and 3 result rows checks sheet rows 2, 3 and 4. The loop
        /// does not stop at the first match, but the result only becomes true once a matching cell
        /// is seen.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                var rv = false;

                for (var i = actualDataStartRow; i < (actualDataStartRow + ResultDataTable.Rows.Count); i++)
                {
                    var cellvalue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value as string;
                    // The match is exact and case sensitive, so "failed" or a value with spaces
                    // around it does not count as a failure.
                    if (string.IsNullOrWhiteSpace(cellvalue) || !"Failed".Equals(cellvalue)) continue;

                    rv = true;
                }

                return rv;
            }
            catch (Exception ex)
            {
                var msg = $"Exception while checking has any failed records. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                // Rethrows after logging, so the caller's handler decides what the user sees.
                throw;
            }
        }

        /// <summary>
        /// Keeps only rows whose status is "Failed" or blank, then saves the trimmed workbook under
        /// a new file name and reopens it in the control.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                // When nothing failed, the sheet is left untouched and no file is written.
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }

                // The upper bound uses ResultDataTable.Rows.Count, which deletions on the sheet do
                // not change. Rows shifting up therefore bring rows from below the original range
                // into the scan; those with a blank status are kept.
                for (var i = actualDataStartRow; i < (actualDataStartRow + ResultDataTable.Rows.Count); i++)
                {
                    var cellvalue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value as string;
                    if (string.IsNullOrWhiteSpace(cellvalue) || "Failed".Equals(cellvalue)) continue;

                    // Deleting shifts every later row up by one, so the index is stepped back to
                    // re-read the row that has just moved into position i. Example: statuses
                    // Success, Failed at rows 2 and 3. Row 2 is deleted and i returns to 2, where
                    // the Failed row now sits and is kept.
                    debitNotesWithInventorySpreadSheet.ActiveSheet.DeleteRow(i);
                    i--;
                }

                var inputFolderPath = Path.Combine(AppDataFolder, "Input");
                // The name is the current local time to the second, as day, month and year, then
                // an underscore and hours, minutes and seconds. Two reloads within the same second
                // produce the same name.
                var fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                inputFolderPath = Path.Combine(inputFolderPath, fileName);
                // Saves to the Input folder under the application data folder, then opens that
                // saved file so the grid shows only the remaining rows.
                this.debitNotesWithInventorySpreadSheet.Workbook.SaveAs(inputFolderPath);
                this.debitNotesWithInventorySpreadSheet.Open(inputFolderPath);
            }
            catch (Exception ex)
            {
                var msg = $"Exception while reloading failed entries. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                throw;
            }
        }

        /// <summary>
        /// Copies the checkbox state into doRunTimeChecks. Errors are logged and shown rather than
        /// rethrown because this is an event handler.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                var msg = $"Exception while handling runtime checks checkbox event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Opens the template file in a separate ExcelEngine, which the using block disposes. It
        /// adds a list validation on the Purchase_Ledger_Name column and saves the template over
        /// itself.
        /// </summary>
        private void SetPurchaseLedgerNameDropdownValues()
        {
            try
            {
                using (var excelEngine = new ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    // Sets the default file format for the workbook this engine creates or saves.
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    var workbook = application.Workbooks[0];
                    var worksheet = workbook.Worksheets[0];
                    var sheetStartRow = actualDataStartRow;
                    // The row count comes from the on-screen grid, not from the template, so the
                    // validation covers as many rows as the loaded sheet has.
                    var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    var saleLedgerNameColumnIndex = -1;

                    if (rowCount > 0)
                    {
                        // Header names are read from the row just above actualDataStartRow. The
                        // loop runs from column 1 up to one less than the used column count.
                        var headerrowcount = worksheet.UsedRange.Columns.Count();
                        for (var i = 1; i < headerrowcount; i++)
                        {
                            // Both sides are upper-cased, so the header matches in any letter
                            // case.
                            if (!"Purchase_Ledger_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper())) continue;

                            saleLedgerNameColumnIndex = i;
                            break;
                        }
                    }

                    // If no header matched, the index stays -1. No validation or hidden sheet is
                    // written, but the template is still saved.
                    if (saleLedgerNameColumnIndex != -1)
                    {
                        // The validation range covers rows actualDataStartRow through rowCount of
                        // the matched column.
                        var validation = worksheet.Range[sheetStartRow, saleLedgerNameColumnIndex, rowCount, saleLedgerNameColumnIndex]
                            .DataValidation;
                        var items = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                        // Sorting puts the dropdown entries in alphabetical order.
                        items.Sort();
                        if (workbook.Worksheets.Where(w => "PurchaseLedger".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PurchaseLedger");
                        }

                        var purchaseLedgerSheet = workbook.Worksheets["PurchaseLedger"];
                        purchaseLedgerSheet.Clear();
                        // Hiding the sheet keeps the list source out of view while the validation
                        // still reads from it.
                        purchaseLedgerSheet.Visibility = WorksheetVisibility.Hidden;
                        // With no ledgers, the sheet is left empty and hidden and no validation
                        // type or source is set.
                        if (items.Count > 0)
                        {
                            var purchaseLedgerRange = purchaseLedgerSheet.Range;
                            var i = 0;
                            foreach (var customerName in items)
                            {
                                // Pre-increment writes the first name to row 1, so names fill
                                // column 1 from row 1 down.
                                purchaseLedgerRange[++i, 1].Value = customerName;
                            }
                            validation.AllowType = ExcelDataType.User;
                            // The list source is the hidden sheet's used range, which holds
                            // exactly the names just written.
                            validation.DataRange = purchaseLedgerSheet.UsedRange;
                            // With the error box off, a typed value outside the list is not
                            // rejected; only the prompt is shown.
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces the progress bar text with one of three messages. Example: ActionName "Import",
        /// Value 3 and TotalRecordsCount 10 show "Import: 3 out of 10 records are processed." At
        /// Value 10 the text adds "Refreshing..".
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                // IsFullMessage shows ActionName alone, without counts.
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

                // Marks the event handled so the control shows this custom text.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                // Only the message is logged and nothing is rethrown, so a failure here does not
                // interrupt the work being reported.
                _logger.Error($"Exception while handling progress bar value changed event. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Builds a supplier name to GSTIN map from the loaded sheet. It also updates the shared
        /// supplierNameColumnIndex and supplierGstInColumnIndex fields.
        /// </summary>
        private Dictionary<string, string> PopulateSupplierGstInMapFromSheet()
        {
            try
            {
                var supplierToGSTinMap = new Dictionary<string, string>();
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var headerRow = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1];
                    var headerrowcount = headerRow.Columns.Count();
                    // Header positions in Rows[1].Columns start at 0, while Range columns start at
                    // 1, hence i + 1. A header in position 0 becomes column 1.
                    for (var i = 0; i < headerrowcount; i++)
                    {
                        if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            // An index is set only when its header is found. A value from an
                            // earlier call remains if the header is absent now.
                            supplierNameColumnIndex = i + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierGstInColumnIndex = i + 1;
                        }
                    }
                }

                // If either index is still -1, the map is returned empty.
                if (supplierGstInColumnIndex != -1 && supplierNameColumnIndex != -1)
                {
                    var columnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Length;
                    for (var i = actualDataStartRow; i < rowCount; i++)
                    {
                        var cellRange = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount];
                        // The scan stops at the first row with no values in any used column. Rows
                        // after a gap are not read.
                        if (cellRange.IsBlank) break;
                        
                        var suppliername = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Value as string;
                        var gstin = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierGstInColumnIndex].Value as string;
                        // Rows missing either the name or the GSTIN are skipped.
                        if (string.IsNullOrWhiteSpace(suppliername) || string.IsNullOrWhiteSpace(gstin)) continue;

                        // The indexer overwrites, so when a supplier appears on several rows, the
                        // GSTIN from the last such row wins.
                        supplierToGSTinMap[suppliername] = gstin;
                    }
                }

                return supplierToGSTinMap;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating supplier GSTIN map from Sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs the generic action whose menu text was clicked. Text matching no case does nothing.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var item = e.ClickedItem.Text;
                // The button caption takes the chosen item's text.
                splitGenericActoions.Text = item;
                switch (item)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    // Clears the loaded ledgers, then loads them again before confirming to the
                    // user.
                    case "Refresh Ledgers":
                        ClearRequiredLedgers();
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Supplier Detail From GSTIN":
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
                var msg = $"Exception while handling drop down item clicked event of the split generic actions button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Fills only blank Place_of_Supply cells, using the state looked up from the first two
        /// characters of the row's Supplier_GSTIN.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var headerRow = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1];
                    var headerrowcount = headerRow.Columns.Count();
                    // Uses the same 0-based header scan as the other actions and sets the shared
                    // column index fields.
                    for (var i = 0; i < headerrowcount; i++)
                    {
                        if ("Supplier_GSTIN".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }

                    if (supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (var i = actualDataStartRow; i < rowCount; i++)
                        {
                            var gstin = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierGstInColumnIndex].Value as string;
                            var placeofsupply = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, placeOfSupplyColumnIndex].Value as string;
                            // Skips rows that already have a place of supply, that have no GSTIN,
                            // or whose GSTIN is shorter than two characters. Existing entries are
                            // never overwritten here.
                            if (!string.IsNullOrWhiteSpace(placeofsupply) || string.IsNullOrWhiteSpace(gstin) || gstin.Length < 2) continue;

                            // Example: GSTIN "27ABC..." gives the key "27".
                            var stateCode = gstin.Substring(0, 2);
                            // A new map is built for every row that reaches this line. Codes
                            // missing from the map leave the cell blank.
                            var stateAndGstNumberMap = new GstInUtility().GetStateAndGstNumberMap();
                            if (!stateAndGstNumberMap.ContainsKey(stateCode)) continue;

                            placeofsupply = stateAndGstNumberMap[stateCode];
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, placeOfSupplyColumnIndex].Value = placeofsupply;
                            // Invalidating the cell makes the grid repaint it with the new value.
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, placeOfSupplyColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating place of supply from GSTIN. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces each Inventory_Name cell that is an alias key with its mapped name. Cells that
        /// are not keys keep their value.
        /// </summary>
        private void SetInventoryNameFromAliasName()
        {
            try
            {
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var headerRow = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1];
                    var headerrowcount = headerRow.Columns.Count();
                    for (var i = 0; i < headerrowcount; i++)
                    {
                        if ("Inventory_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            inventoryNameColumnIndex = i + 1;
                            // Stops at the first Inventory_Name header, so a duplicate column is
                            // ignored.
                            break;
                        }
                    }

                    if(inventoryNameColumnIndex != -1)
                    {
                        // The alias map is loaded on first use, or again when it is null or empty,
                        // and is reused after that.
                        if (InventoryAliasNameMap == null || !InventoryAliasNameMap.Any())
                        {
                            PopulateInventoryNameAliasNameMap();
                        }

                        if(InventoryAliasNameMap != null && InventoryAliasNameMap.Any())
                        {
                            for (var i = actualDataStartRow; i < rowCount; i++)
                            {
                                var inventoryName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].Value as string;
                                if (InventoryAliasNameMap.ContainsKey(inventoryName))
                                {
                                    var inventoryNameFromAlias = InventoryAliasNameMap[inventoryName];
                                    // A blank mapped name leaves the cell as it was.
                                    if (!string.IsNullOrWhiteSpace(inventoryNameFromAlias))
                                    {
                                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].Value = inventoryNameFromAlias;
                                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, inventoryNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }

                // The success message appears even when the column is missing or no alias matched.
                ShowSuccessMessage("Inventory Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting inventory name from alias name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void PopulateInventoryNameAliasNameMap()
        {
            try
            {
                // Replaces the shared inventory alias map with a fresh result from InventoryBL.
                InventoryAliasNameMap = new InventoryBL().GetInventoryNameWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populatig inventory name from alias. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void PopulateSupplierAliasNameMap()
        {
            try
            {
                // Replaces the shared supplier alias map with a fresh result from LedgerBL.
                SupplierAliasNameMap = new LedgerBL().GetPurchasePartyNameLedgersWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populatig supplier name from alias. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Works like SetInventoryNameFromAliasName, but on the Supplier_Name column and
        /// SupplierAliasNameMap. It also shows its success message regardless of whether any cell
        /// changed.
        /// </summary>
        private void SetSupplierNameFromAliasName()
        {
            try
            {
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var headerRow = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1];
                    var headerrowcount = headerRow.Columns.Count();
                    for (var i = 0; i < headerrowcount; i++)
                    {
                        if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierNameColumnIndex = i + 1;
                            break;
                        }
                    }

                    if(supplierNameColumnIndex != -1)
                    {
                        if (SupplierAliasNameMap == null || !SupplierAliasNameMap.Any())
                        {
                            PopulateSupplierAliasNameMap();
                        }

                        if(SupplierAliasNameMap != null && SupplierAliasNameMap.Any())
                        {
                            for (var i = actualDataStartRow; i < rowCount; i++)
                            {
                                var supplierName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Value as string;
                                if (SupplierAliasNameMap.ContainsKey(supplierName))
                                {
                                    var supplierNameFromAlias = SupplierAliasNameMap[supplierName];
                                    if (!string.IsNullOrWhiteSpace(supplierNameFromAlias))
                                    {
                                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Value = supplierNameFromAlias;
                                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, supplierNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }

                ShowSuccessMessage("Supplier Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting supplier name from alias name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Needs all three columns found. For every row whose Supplier_GSTIN is a key in
        /// GSTINToSupplierMap with a non-null supplier, it overwrites the name and place of supply.
        /// GSTINToSupplierMap is read here, not loaded.
        /// </summary>
        private void PopulateSupplierDetailFromGSTIN()
        {
            try
            {
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var headerRow = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1];
                    var headerrowcount = headerRow.Columns.Count();
                    for (var i = 0; i < headerrowcount; i++)
                    {
                        if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierNameColumnIndex = i + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }

                    if (supplierNameColumnIndex != -1 && supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (var i = actualDataStartRow; i < rowCount; i++)
                        {
                            var gstin = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierGstInColumnIndex].Value as string;
                            // Rows whose GSTIN is not in the map keep their name and place of
                            // supply unchanged.
                            if (GSTINToSupplierMap.ContainsKey(gstin) && GSTINToSupplierMap[gstin] != null)
                            {
                                var supplier = GSTINToSupplierMap[gstin];
                                if (!string.IsNullOrWhiteSpace(supplier.Name))
                                {
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Value = supplier.Name;
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, supplierNameColumnIndex);
                                }
                                else
                                {
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Value = string.Empty;
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, supplierNameColumnIndex);
                                }

                                if (!string.IsNullOrWhiteSpace(supplier.State))
                                {
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, placeOfSupplyColumnIndex].Value = supplier.State;
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, placeOfSupplyColumnIndex].Value = string.Empty;
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, placeOfSupplyColumnIndex);
                                }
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
        /// Each click moves the current cell to the next commented cell after the stored cursor.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                var msg = $"Exception while showing validation errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Moves the validation cursor back to row 1, column 1, so the next search starts from the
        /// top left.
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                this.currentRowValidationIndex = 1;
                this.currentColumnValidationIndex = 1;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting row and column validation index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Searches row by row from the stored cursor for the next cell with a comment, selects it,
        /// and advances the cursor past it. Example: comments at (2,3) and (4,1). The first click
        /// selects (2,3) and leaves the cursor at (2,4). The second click finds (4,1). The third
        /// click finds nothing, reports no more errors, and leaves the cursor at (1,1), so the next
        /// click starts over at (2,3).
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                var rowCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var colCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                var hasValid = false;
                // Row 1 is included, so a comment on the header row also counts.
                for (var i = currentRowValidationIndex; i <= rowCount; i++)
                {
                    // Only the row where the search resumes starts at the cursor column. Later
                    // rows start at column 1 after the reset below.
                    for (var j = currentColumnValidationIndex; j <= colCount; j++)
                    {
                        var c = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[i, j].Comment;
                        if (c != null)
                        {
                            hasValid = true;
                            currentRowValidationIndex = i;
                            currentColumnValidationIndex = j;
                            break;
                        }
                    }

                    if (hasValid)
                    {
                        break;
                    }

                    // After a row with no comment, the column restarts at 1 for the next row. The
                    // row field also goes to 1, but that does not change the running loop variable
                    // i.
                    ResetRowAndColumnValidationIndex();
                }

                if (hasValid)
                {
                    debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Moving one column on makes the next click continue after this cell instead
                    // of finding it again.
                    currentColumnValidationIndex = currentColumnValidationIndex + 1;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                var msg = $"Exception while showing errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Disposes the designer components only when called with disposing true, then always lets
        /// the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
