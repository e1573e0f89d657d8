/*
 * Spreadsheet clean-up and bulk-edit actions for the purchase import grid, all working on the
 * active sheet of purchaseSpreadSheet. Each routine finds its columns by matching the header text
 * in row 1 and then walks the data rows from actualDataStartRow, writing corrected values back and
 * invalidating each changed cell so the grid repaints it. The located column positions are kept in
 * shared fields (supplierNameColumnIndex, supplierGstInColumnIndex, placeOfSupplyColumnIndex), so
 * one routine can see positions left by another. The split button's drop-down handler sends each
 * menu item to one of these routines. The validation-error navigator keeps a row/column cursor
 * between clicks.
 */
using BusinessEntity;
using BusinessLayer;
using PreProcessorUploader;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace JaldeTix
{
    public partial class PurchaseForm : Form
    {

        /// <summary>
        /// Trims leading and trailing whitespace from every data cell of one column. Only
        /// "Supplier_Name" and "Invoice_Number" are recognised; any other name leaves
        /// currentColumnIndex at -1, and the method then does nothing. Errors are logged and shown
        /// to the user rather than rethrown.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                // An empty used range means there is no header row to search, so return early.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }
                // The width of the header row sets both the header search and the width of the
                // blank-row test further down.
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int currentColumnIndex = -1;
                // Rows[1].Columns[i] is zero-based while Range[row, col] is one-based, so a match
                // at i becomes column i + 1. For example, a header found at i = 2 is cell column
                // 3.
                for (int i = 0; i < columnCount; i++)
                {
                    if (columnName.Equals("Supplier_Name") &&
                        "Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        currentColumnIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Invoice_Number") &&
                        "Invoice_Number".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        currentColumnIndex = i + 1;
                        break;
                    }
                }
                if (currentColumnIndex != -1)
                {
                    int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                    // The upper bound is inclusive (rowCount + 1 exclusive), so the last grid row
                    // is also visited.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        // The first row that is blank across all header columns ends the data
                        // block; nothing below it is trimmed.
                        if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            break;
                        }
                        // DisplayText is what gets trimmed and written back as Value, so the
                        // stored value is replaced with the trimmed shown text.
                        string cellString = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex].DisplayText;
                        if (cellString != null)
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex].Value = cellString.Trim();
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while triming inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Returns false only when the text has more than two characters after the first '.'. Blank
        /// text or text with no '.' counts as valid. Example: "12.345" gives 6 - 2 - 1 = 3 digits
        /// after the point, so false; "12.5" gives 4 - 2 - 1 = 1, so true.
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
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads a cell as a decimal, rounds it to two places when it has more than two decimal
        /// digits, and writes the rounded value back to the cell. The stored Value is handled
        /// first; DisplayText, when it parses, then overrides that result. If neither parses, the
        /// method returns 0. Exceptions are logged and rethrown to the caller.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal cellDecimalValue = 0;
                string cellString = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // If Value does not parse, cellDecimalValue stays 0 and the cell is left unchanged
                // at this step.
                if (decimal.TryParse(cellString, out cellDecimalValue))
                {
                    if (!HasValidDecimal(cellString))
                    {
                        // Rounding is away from zero at the midpoint, so "2.345" becomes 2.35 and
                        // "-2.345" becomes -2.35, not banker's rounding.
                        cellDecimalValue = Math.Round(cellDecimalValue, 2, MidpointRounding.AwayFromZero);
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellDecimalValue.ToString();
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
                string cellDisplayText = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // Both Value and DisplayText are checked because the text shown can differ from
                // the stored value. If DisplayText does not parse, the value from Value is
                // returned.
                if (!decimal.TryParse(cellDisplayText, out _))
                {
                    return cellDecimalValue;
                }
                // From here cellDecimalValue comes from DisplayText, replacing the figure taken
                // from Value.
                if (decimal.TryParse(cellDisplayText, out cellDecimalValue))
                {
                    if (!HasValidDecimal(cellDisplayText))
                    {
                        cellDecimalValue = Math.Round(cellDecimalValue, 2, MidpointRounding.AwayFromZero);
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellDecimalValue.ToString();
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
                return cellDecimalValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Scans the status column of the rows that hold results, from actualDataStartRow for
        /// ResultDataTable.Rows.Count rows, and reports whether any status is exactly "Failed". The
        /// match is case-sensitive. The loop does not stop at the first hit, so every result row is
        /// read.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool failedStatus = false;
                for (int rowIndex = actualDataStartRow; rowIndex < actualDataStartRow + ResultDataTable.Rows.Count; rowIndex++)
                {
                    string status = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status))
                    {
                        if ("Failed".Equals(status))
                        {
                            failedStatus = true;
                        }
                    }
                }

                return failedStatus;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while checking has any failed records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Cuts the sheet down to its failed rows and reloads it as a new workbook, so only those
        /// entries can be corrected and submitted again. If no row is marked "Failed", only a
        /// message is shown and the sheet stays as it is.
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

                // The previously built purchase entities are discarded before the sheet changes
                // shape.
                PurchaseEntities.Clear();

                // Rows with a blank status are kept, as are rows whose status is "Failed"; every
                // other status causes the row to be deleted.
                for (int rowIndex = actualDataStartRow; rowIndex < actualDataStartRow + ResultDataTable.Rows.Count; rowIndex++)
                {
                    string status = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status))
                    {
                        if (!"Failed".Equals(status))
                        {
                            purchaseSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                            // Deleting a row moves the next row up into this index, so the index
                            // is stepped back to check that row too.
                            rowIndex--;
                        }
                    }
                }
                string filePath = Path.Combine(this.AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                filePath = Path.Combine(filePath, fileName);
                // The trimmed sheet is saved under AppDataFolder\Input with a name built from the
                // current date and time to the second. It is then opened again, so the grid shows
                // the saved file.
                purchaseSpreadSheet.Workbook.SaveAs(filePath);
                purchaseSpreadSheet.Open(filePath);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while reloading failed entries. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Builds a map from supplier name to GSTIN from the sheet's data rows. For a supplier name
        /// that appears more than once, the last non-blank pairing wins. Rows with either value
        /// blank are skipped.
        /// </summary>
        private Dictionary<string, string> PopulateSupplierGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> ledgerStateMap = new Dictionary<string, string>();
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    // Header matches are stored in the shared fields. A header that is not found
                    // leaves its field at whatever value it held before.
                    int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierNameColumnIndex = i + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierGstInColumnIndex = i + 1;
                        }
                    }
                }
                if (supplierGstInColumnIndex != -1 && supplierNameColumnIndex != -1)
                {
                    int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Unlike TrimColumnValues, rowCount is exclusive here, and reading stops at
                    // the first fully blank row.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            break;
                        }
                        string supplier = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                        string gstNumber = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(supplier) && !string.IsNullOrWhiteSpace(gstNumber))
                        {
                            ledgerStateMap[supplier] = gstNumber;
                        }
                    }
                }

                return ledgerStateMap;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating supplier GSTIN map from Sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// For each data row whose GSTIN is a key in GSTINToSupplierMap with a non-null ledger,
        /// overwrites the supplier name and the place of supply with that ledger's Name and State.
        /// A blank Name or State clears the cell instead of leaving the old text. This loop has no
        /// blank-row stop; it runs up to rowCount exclusive. Exceptions are rethrown to the menu
        /// handler.
        /// </summary>
        private void PopulateSupplierDetailFromGSTIN()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierNameColumnIndex = i + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }
                    // Only the name and GSTIN columns are required to proceed;
                    // placeOfSupplyColumnIndex is used as it stands after the header search.
                    if (supplierNameColumnIndex != -1 && supplierGstInColumnIndex != -1)
                    {
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string supplierGSTIN = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;
                            if (GSTINToSupplierMap.ContainsKey(supplierGSTIN) && GSTINToSupplierMap[supplierGSTIN] != null)
                            {
                                BusinessEntity.Ledger supplier = GSTINToSupplierMap[supplierGSTIN];
                                if (!string.IsNullOrWhiteSpace(supplier.Name))
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = supplier.Name;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                }
                                else
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = string.Empty;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                }
                                if (!String.IsNullOrWhiteSpace(supplier.State))
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = supplier.State;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting customer name from GSTIN. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handles the generic-actions split button's drop-down. It first copies the chosen item's
        /// text onto the button, so the button shows the last action, and then dispatches on that
        /// exact text. Unrecognised texts do nothing. Exceptions rethrown by the action routines
        /// end here, where they are logged and shown.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string clickedItemString = e.ClickedItem.Text;
                splitGenericActoions.Text = clickedItemString;
                switch (clickedItemString)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    case "Refresh Ledgers":
                        // Ledgers are cleared before they are populated again, so the refresh
                        // starts from an empty set.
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
                    case "Set Place Of Supply From GSTIN":
                        PopulatePlaceOfSupplyFromGSTIN();
                        break;
                }

            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Fills only empty Place_of_Supply cells, using the first two characters of the row's
        /// GSTIN as the key into the prefix-to-state map from GstInUtility. Cells that already hold
        /// a value, GSTINs shorter than two characters, and prefixes not in the map are left
        /// unchanged.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }
                    if (supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string supplierGSTIN = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;
                            string placeOfSupply = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value;
                            if (string.IsNullOrWhiteSpace(placeOfSupply) && !string.IsNullOrWhiteSpace(supplierGSTIN) && supplierGSTIN.Length >= 2)
                            {
                                string gstPrefix = supplierGSTIN.Substring(0, 2);
                                // A new utility and map are built for each row that qualifies, not
                                // once per run.
                                global::Utility.GstInUtility gstInUtility = new global::Utility.GstInUtility();
                                Dictionary<string, string> gstNumberAndStateMap = gstInUtility.GetStateAndGstNumberMap();
                                if (gstNumberAndStateMap.ContainsKey(gstPrefix))
                                {
                                    placeOfSupply = gstNumberAndStateMap[gstPrefix];
                                    purchaseSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces the shared SupplierAliasNameMap with the purchase-party ledgers returned by
        /// LedgerBL. The map is keyed by alias, with the supplier name as the value, as
        /// SetSupplierNameFromAliasName reads it.
        /// </summary>
        private void PopulateSupplierAliasNameMap()
        {
            try
            {
                SupplierAliasNameMap = new LedgerBL().GetPurchasePartyNameLedgersWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populatig supplier name from alias. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces each supplier-name cell that holds a known alias with the mapped supplier name.
        /// Cells whose text is not a key, or that map to a blank name, are left unchanged. The
        /// success message is shown even when the column or the map was missing and nothing
        /// changed.
        /// </summary>
        private void SetSupplierNameFromAliasName()
        {
            try
            {
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierNameColumnIndex = i + 1;
                            // The loop stops at the first Supplier_Name header, so a later
                            // duplicate header is ignored.
                            break;
                        }
                    }
                    if (supplierNameColumnIndex != -1)
                    {
                        // The alias map is loaded lazily: on first use, and again whenever it is
                        // null or empty.
                        if (SupplierAliasNameMap == null || !SupplierAliasNameMap.Any())
                        {
                            PopulateSupplierAliasNameMap();
                        }
                        if (SupplierAliasNameMap != null && SupplierAliasNameMap.Any())
                        {
                            for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                            {
                                string aliasName = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                                if (SupplierAliasNameMap.ContainsKey(aliasName))
                                {
                                    string supplierName = SupplierAliasNameMap[aliasName];
                                    if (!string.IsNullOrWhiteSpace(supplierName))
                                    {
                                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = supplierName;
                                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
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
                _logger.Error("Exception while setting supplier name from alias name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Moves the validation cursor back to the top-left cell (1,1). ShowValidationErrorMessage
        /// starts its search from this cursor.
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting row and column validation index. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Each call moves the grid to the next cell that carries a comment, starting from the
        /// cursor fields, so repeated clicks step through the marked cells one by one. Example: a
        /// hit at (5,3) moves the grid to (5,3) and sets the cursor to (5,4), so the next search
        /// starts just after it. Errors are logged and shown rather than rethrown.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                int rowsCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int colsCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                bool IsZeroPresent = false;

                // The search starts from the stored row and, on that first row only, from the
                // stored column.
                for (int rowIndex = currentRowValidationIndex; rowIndex <= rowsCount; rowIndex++)
                {
                    for (int colIndex = currentColumnValidationIndex; colIndex <= colsCount; colIndex++)
                    {
                        if ((purchaseSpreadSheet.ActiveSheet.Range[rowIndex, colIndex]).Comment != null)
                        {
                            IsZeroPresent = true;
                            currentRowValidationIndex = rowIndex;
                            currentColumnValidationIndex = colIndex;
                            break;
                        }
                    }
                    if (IsZeroPresent)
                    {
                        break;
                    }
                    // A row with no marked cell from the current column onward resets the column
                    // to 1 for the next row. The row field also returns to 1, but the loop
                    // variable carries on downward. If no row matches through the end, the cursor
                    // is left at (1,1), so the next click starts again from the top.
                    ResetRowAndColumnValidationIndex();
                }

                if (IsZeroPresent)
                {
                    purchaseSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // The column is moved one past the hit so the same cell is not found again on
                    // the next call.
                    currentColumnValidationIndex++;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing errors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Handles the show-validation-errors button by calling the cursor-based navigator once per
        /// click.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing validation errors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Deletes columns whose row-1 header is "Purchase" (any letter case) and that have no data
        /// from actualDataStartRow down to the last used row. columnCount is read once before the
        /// loop, and the loop bound is exclusive, so the last used column is not examined.
        /// </summary>
        private void DeleteUnusedPurchaseLedgers()
        {
            try
            {
                if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                    for (int startIndex = 1; startIndex < columnCount; startIndex++)
                    {
                        if ("Purchase".ToUpper().Equals(purchaseSpreadSheet.ActiveSheet.Range[1, startIndex].Value.ToUpper()))
                        {
                            int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            if (purchaseSpreadSheet.ActiveSheet.Range[actualDataStartRow, startIndex, rowCount, startIndex].IsBlank)
                            {
                                purchaseSpreadSheet.ActiveSheet.DeleteColumn(startIndex);
                                // After a deletion the columns to the right shift left, so the
                                // index is stepped back to examine the column that moved into this
                                // place.
                                startIndex--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused purchase ledger. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Deletes empty "Duties and Taxes" columns (header matched in any letter case), using the
        /// same blank test and step-back as DeleteUnusedPurchaseLedgers. A column whose row-2 text
        /// is "Cess" is kept even when empty.
        /// </summary>
        private void DeleteUnusedTaxLedgers()
        {
            try
            {
                if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                    for (int startIndex = 1; startIndex < columnCount; startIndex++)
                    {
                        if ("Duties and Taxes".ToUpper().Equals(purchaseSpreadSheet.ActiveSheet.Range[1, startIndex].Value.ToUpper()) &&
                            !"Cess".ToUpper().Equals(purchaseSpreadSheet.ActiveSheet.Range[2, startIndex].Value.ToUpper()))
                        {
                            int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                            {
                                // Each cell value in the candidate column is written to the error
                                // log with its row and column before the blank test.
                                _logger.Error(String.Format("r: {0}, i: {1}, {2}", rowIndex, startIndex, purchaseSpreadSheet.ActiveSheet.Range[rowIndex, startIndex].Value));
                            }
                            if (purchaseSpreadSheet.ActiveSheet.Range[actualDataStartRow, startIndex, rowCount, startIndex].IsBlank)
                            {
                                purchaseSpreadSheet.ActiveSheet.DeleteColumn(startIndex);
                                startIndex--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused tax ledger. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Disposes the form's component container when called from Dispose, then lets the base
        /// form release its own resources.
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
