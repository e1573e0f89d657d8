/*
 * Rewrites cells in the active sheet of the purchase import spreadsheet and moves the current cell
 * through the cells that carry validation comments. Each rewrite method finds its target column by
 * matching header text in row 1 of the used range. It turns that zero-based position into a
 * one-based sheet column, then walks the data rows from actualDataStartRow up to the grid's row
 * count. Alias maps are loaded the first time they are found null or empty. The validation
 * navigation keeps its cursor in currentRowValidationIndex and currentColumnValidationIndex
 * between button clicks, so each click resumes just after the last cell it showed.
 */
namespace JaldeTix
{
    using BusinessEntity;
    using BusinessLayer;
    using log4net;
    using log4net.Appender;
    using Newtonsoft.Json.Linq;
    using Syncfusion.Windows.Forms;
    using Syncfusion.Windows.Forms.CellGrid;
    using Syncfusion.Windows.Forms.Spreadsheet;
    using Syncfusion.Windows.Forms.Tools;
    using Syncfusion.XlsIO;
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using global::Utility;
    using ZohoBusinessLayer;

    /// <summary>
    /// Defines the <see cref="PurchaseWithInventoryWithBatchForm" />
    /// </summary>
    public partial class PurchaseWithInventoryWithBatchForm : Form
    {
        /// <summary>
        /// Defines the _logger
        /// </summary>

        /// <summary>
        /// The SetInventoryNameFromAliasName
        /// </summary>
        private void SetInventoryNameFromAliasName()
        {
            try
            {
                // The grid row count is used as the exclusive upper bound of the row loop. When it
                // is zero nothing is changed, but the success message below is still shown.
                int rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > CommonValues.ZERO_INT)
                {
                    // Only the header cells of row 1 inside the used range are scanned, so a
                    // header outside that range is never found.
                    int columnCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[CommonValues.INT_1].Columns.Count();
                    for (int index = CommonValues.ZERO_INT; index < columnCount; index++)
                    {
                        // Header matching is exact and case-sensitive. The Columns collection is
                        // zero-based while Range is one-based, so a header at position 2 gives
                        // sheet column 3.
                        if ("Inventory_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[CommonValues.INT_1].Columns[index].DisplayText))
                        {
                            inventoryNameColumnIndex = index + CommonValues.INT_1;
                            // Stopping at the first match means that when the header appears
                            // twice, the leftmost column is the one rewritten.
                            break;
                        }
                    }

                    // The field is assigned only on a header match, so whether it is -1 here
                    // depends on its value before this call.
                    if (inventoryNameColumnIndex != -1)
                    {
                        // The map is loaded lazily, only when it is null or has no entries, so
                        // later calls reuse the loaded lookup.
                        if (InventoryAliasNameMap == null || !InventoryAliasNameMap.Any())
                        {
                            PopulateInventoryNameAliasNameMap();
                        }

                        // This is checked again after loading, because the load may still leave
                        // the map empty; in that case no row is touched.
                        if (InventoryAliasNameMap != null && InventoryAliasNameMap.Any())
                        {
                            for (int row = actualDataStartRow; row < rowCount; row++)
                            {
                                string inventoryAliasName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].Value;
                                // Only cells whose exact text is a key in the map are replaced.
                                // Any other value is left as typed.
                                if (InventoryAliasNameMap.ContainsKey(inventoryAliasName))
                                {
                                    string inventoryName = InventoryAliasNameMap[inventoryAliasName];
                                    // A blank mapped name is skipped, so the alias stays in the
                                    // cell rather than the cell being emptied.
                                    if (!string.IsNullOrWhiteSpace(inventoryName))
                                    {
                                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].Value = inventoryName;
                                        // The cell is repainted so the new value shows at once.
                                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, inventoryNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }

                // This message is shown whenever no exception occurs, including when the column
                // was not found or nothing matched.
                ShowSuccessMessage("Inventory Name is successfully set from Alias Name.");
            }
            catch (Exception exception)
            {
                string logMessage = "Exception while setting inventory name from alias name. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(logMessage);
                // The error is logged and then rethrown, leaving the calling handler to report it.
                throw;
            }
        }

        /// <summary>
        /// The PopulateSupplierAliasNameMap
        /// </summary>
        private void PopulateSupplierAliasNameMap()
        {
            try
            {
                // The whole map is replaced with the ledger lookup. The alias methods call this
                // only when the current map is null or empty.
                SupplierAliasNameMap = new LedgerBL().GetPurchasePartyNameLedgersWithAliasName();
            }
            catch (Exception exception)
            {
                string logMessage = "Exception while populatig supplier name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(logMessage);
                throw;
            }
        }

        /// <summary>
        /// The SetSupplierNameFromAliasName
        /// </summary>
        private void SetSupplierNameFromAliasName()
        {
            try
            {
                // Works the same way as the inventory alias pass, but on the Supplier_Name column
                // with the supplier alias map.
                int rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > CommonValues.ZERO_INT)
                {
                    int columnCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[CommonValues.INT_1].Columns.Count();
                    for (int index = CommonValues.ZERO_INT; index < columnCount; index++)
                    {
                        // Exact, case-sensitive header match; the first matching column wins.
                        if ("Supplier_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[CommonValues.INT_1].Columns[index].DisplayText))
                        {
                            supplierNameColumnIndex = index + CommonValues.INT_1;
                            break;
                        }
                    }

                    // As with the inventory column, -1 here depends on the field's value before
                    // the call.
                    if (supplierNameColumnIndex != -1)
                    {
                        if (SupplierAliasNameMap == null || !SupplierAliasNameMap.Any())
                        {
                            // The supplier map is fetched lazily through the ledger business
                            // layer.
                            PopulateSupplierAliasNameMap();
                        }

                        if (SupplierAliasNameMap != null && SupplierAliasNameMap.Any())
                        {
                            for (int row = actualDataStartRow; row < rowCount; row++)
                            {
                                string supplierAliasName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].Value;
                                // Cells not found as keys in the map keep their current value.
                                if (SupplierAliasNameMap.ContainsKey(supplierAliasName))
                                {
                                    string supplierName = SupplierAliasNameMap[supplierAliasName];
                                    // A blank mapped supplier name leaves the alias in place.
                                    if (!string.IsNullOrWhiteSpace(supplierName))
                                    {
                                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].Value = supplierName;
                                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }

                // Shown after any pass that completes, whether or not a cell changed.
                ShowSuccessMessage("Supplier Name is successfully set from Alias Name.");
            }
            catch (Exception exception)
            {
                string logMessage = "Exception while setting supplier name from alias name. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(logMessage);
                throw;
            }
        }

        /// <summary>
        /// The PopulateSupplierDetailFromGSTIN
        /// </summary>
        private void PopulateSupplierDetailFromGSTIN()
        {
            try
            {
                int rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > CommonValues.ZERO_INT)
                {
                    int columnCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[CommonValues.INT_1].Columns.Count();
                    // There is no break here, so every header is checked. With duplicate headers,
                    // the rightmost match wins for each of the three columns.
                    for (int index = CommonValues.ZERO_INT; index < columnCount; index++)
                    {
                        if ("Supplier_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[CommonValues.INT_1].Columns[index].DisplayText))
                        {
                            supplierNameColumnIndex = index + CommonValues.INT_1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[CommonValues.INT_1].Columns[index].DisplayText))
                        {
                            supplierGstInColumnIndex = index + CommonValues.INT_1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[CommonValues.INT_1].Columns[index].DisplayText))
                        {
                            placeOfSupplyColumnIndex = index + CommonValues.INT_1;
                        }
                    }

                    // All three columns must be present; if any one is missing, no row is
                    // rewritten.
                    if (supplierNameColumnIndex != -1 && supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int row = actualDataStartRow; row < rowCount; row++)
                        {
                            string supplierGSTIN = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, supplierGstInColumnIndex].Value;
                            // Unlike the alias maps, GSTINToSupplierMap is not loaded here and
                            // must already be set. A GSTIN whose entry is null is skipped.
                            if (GSTINToSupplierMap.ContainsKey(supplierGSTIN) && GSTINToSupplierMap[supplierGSTIN] != null)
                            {
                                Ledger customer = GSTINToSupplierMap[supplierGSTIN];
                                if (!string.IsNullOrWhiteSpace(customer.Name))
                                {
                                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].Value = customer.Name;
                                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                                }
                                else
                                {
                                    // A blank ledger name clears the cell, so stale names are not
                                    // kept, unlike the alias passes, which leave the cell alone.
                                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].Value = string.Empty;
                                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                                }

                                if (!string.IsNullOrWhiteSpace(customer.State))
                                {
                                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value = customer.State;
                                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    // The same clearing rule applies to place of supply when the
                                    // ledger state is blank.
                                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value = string.Empty;
                                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Logged and rethrown. No success message is shown by this method.
                string logMessage = "Exception while getting customer name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(logMessage);
                throw;
            }
        }

        /// <summary>
        /// The btnShowValidationErrors_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object" /></param>
        /// <param name="e">The e<see cref="EventArgs" /></param>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                // Each click moves to the next commented cell after the saved cursor.
                ShowValidationErrorMessage();
            }
            catch (Exception exception)
            {
                string logMessage = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(logMessage);
                // This is an event handler, so the error is logged and shown to the user instead
                // of being rethrown.
                ShowErrorMessage(logMessage, false);
            }
        }

        /// <summary>
        /// The ResetRowAndColumnValidationIndex
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                // Cursor values are one-based sheet coordinates; (1,1) restarts the scan at the
                // top-left cell.
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            }
            catch (Exception exception)
            {
                string logMessage = "Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(logMessage);
                throw;
            }
        }

        /// <summary>
        /// The ShowValidationErrorMessage
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                // Both bounds are inclusive counts of the used range, so the scan covers rows 1 to
                // rowCount and columns 1 to columnCount.
                int rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool commentFound = false;
                // Only the first scanned row starts at the saved column. For example, with a
                // cursor at (3,5) and 8 columns, row 3 is scanned over columns 5 to 8 only.
                for (int row = currentRowValidationIndex; row <= rowCount; row++)
                {
                    for (int column = currentColumnValidationIndex; column <= columnCount; column++)
                    {
                        // Any cell comment counts as a validation error.
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, column].Comment != null)
                        {
                            commentFound = true;
                            currentRowValidationIndex = row;
                            currentColumnValidationIndex = column;
                            break;
                        }
                    }

                    if (commentFound)
                    {
                        break;
                    }

                    // After a row with no comment, both indices are reset to 1, so later rows are
                    // scanned from column 1. The loop variable keeps the row position. If the scan
                    // ends without a hit, the cursor is left at (1,1), so the next click starts
                    // over from the top.
                    ResetRowAndColumnValidationIndex();
                }

                if (commentFound)
                {
                    // The grid's current cell is moved onto the commented cell so the user can see
                    // it.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // The column is advanced past the cell just shown; otherwise the next click
                    // would find the same comment again. If that cell is in the last column, the
                    // next scan finds an empty range in that row and moves on to the next row.
                    currentColumnValidationIndex++;
                }
                else
                {
                    // This is reached once the scan passes the last used row without finding a
                    // comment.
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception exception)
            {
                string logMessage = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(logMessage);
                // Errors are logged and shown rather than rethrown, since this runs straight from
                // the button click.
                ShowErrorMessage(logMessage, false);
            }
        }

        /// <summary>
        /// The Dispose
        /// </summary>
        /// <param name="disposing">The disposing<see cref="bool" /></param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not during
            // finalization. The base form then releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
