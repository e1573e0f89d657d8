/*
 * Fills in and navigates the data of the sales-with-inventory spreadsheet grid. Row 1 is read as a
 * header row to find column positions by display text. Data rows from actualDataStartRow up to the
 * grid's row count are then rewritten in place: blank Place_of_Supply cells get a state looked up
 * from the first two characters of Customer_GSTIN, and Inventory_Name values found in a
 * name-to-alias map are replaced by the mapped value. Validation navigation keeps a row/column
 * cursor in form fields between button clicks and moves the current cell to the next cell that
 * carries a comment.
 */
using BusinessEntity;
using BusinessLayer;
using log4net;
using PreProcessorLoader;
using PreProcessorUploader;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix.ECommerce
{
    public partial class SalesWithInventoryForm : Form
    {


        /// This method is used to populate place of supply from valid GSTIN
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                // The grid's row count is an exclusive upper bound for the data loop below, and an
                // empty grid skips all work.
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    // Header cells are indexed from 0, but sheet ranges are 1-based, hence x + 1.
                    // A header found at Columns[3] gives column index 4.
                    int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int x = 0; x < columnCount; x++)
                    {
                        // The loop does not break, so both columns are found in one pass; if a
                        // header is absent, its index field keeps whatever value it already held.
                        if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[x].DisplayText))
                        {
                            customerGstInColumnIndex = x + 1;
                        }
                        else if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[x].DisplayText))
                        {
                            placeOfSupplyColumnIndex = x + 1;
                        }
                    }
                    // Both columns must be located before any row is touched.
                    if (customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string customerGst = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value;
                            string placeOfSuppyGst = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value;
                            // Only blank Place_of_Supply cells are filled, so values already
                            // entered are never overwritten.
                            if (string.IsNullOrWhiteSpace(placeOfSuppyGst))
                            {
                                if (!string.IsNullOrWhiteSpace(customerGst))
                                {
                                    // The state code is the first two characters of the GSTIN;
                                    // shorter values are skipped so Substring cannot throw.
                                    if (customerGst.Length >= 2)
                                    {
                                        string stateCode = customerGst.Substring(0, 2);
                                        GstInUtility gstInUtility = new GstInUtility();
                                        Dictionary<string, string> stateCodeMapWithState = gstInUtility.GetStateAndGstNumberMap();
                                        // A prefix that is not in the map leaves the cell blank.
                                        if (stateCodeMapWithState.ContainsKey(stateCode))
                                        {
                                            placeOfSuppyGst = stateCodeMapWithState[stateCode];
                                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSuppyGst;
                                            // Invalidating the cell makes the grid repaint the
                                            // value written to the sheet.
                                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is rethrown after logging so the caller decides how to report it.
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// This method is used to set inventory name from inventory alias name
        private void SetInventoryNameFromAliasName()
        {
            try
            {
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int x = 0; x < columnCount; x++)
                    {
                        if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[x].DisplayText))
                        {
                            inventoryNameColumnIndex = x + 1;
                            // Only the first Inventory_Name header is used.
                            break;
                        }
                    }
                    if (inventoryNameColumnIndex != -1)
                    {
                        // The map is loaded lazily and fetched again only while it is null or
                        // empty.
                        if (InventoryAliasNameMap == null || !InventoryAliasNameMap.Any())
                        {
                            PopulateInventoryNameAliasNameMap();
                        }
                        if (InventoryAliasNameMap != null && InventoryAliasNameMap.Any())
                        {
                            for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                            {
                                string inventoryName = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value;
                                // The cell's current text is the lookup key; names absent from the
                                // map are left unchanged.
                                if (InventoryAliasNameMap.ContainsKey(inventoryName))
                                {
                                    string inventoryAliasName = InventoryAliasNameMap[inventoryName];
                                    // A blank mapped value does not replace the existing name.
                                    if (!string.IsNullOrWhiteSpace(inventoryAliasName))
                                    {
                                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value = inventoryAliasName;
                                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
                // The message is shown whenever no exception occurs, even when no column was found
                // or no cell changed.
                ShowSuccessMessage("Inventory Name is successfully set from Alias Name.");
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting inventory name from alias name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// This method is used to populate inventory name alias name map
        private void PopulateInventoryNameAliasNameMap()
        {
            try
            {
                // The whole map is replaced by a fresh result from the business layer.
                InventoryAliasNameMap = new InventoryBL().GetInventoryNameWithAliasName();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populatig inventory name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Unlike the helpers, this handler does not rethrow; it logs the failure and shows it to
        /// the user.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// This method is used to reset row and column validation index
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                // The cursor is 1-based, so (1, 1) is the top-left cell of the sheet.
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// This method is used to show validation error message
        private void ShowValidationErrorMessage()
        {
            try
            {
                // The used-range counts serve as inclusive last row and column indexes for the
                // scan.
                int rowCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int colCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool foundComment = false;

                // Scanning resumes at the cursor left by the previous click.
                for (int x = currentRowValidationIndex; x <= rowCount; x++)
                {
                    // Only the first scanned row starts at the cursor column. If it has no
                    // comment, the reset below sets the column back to 1, so the next row is
                    // scanned from column 1. With the cursor at (3, 5), row 3 is checked from
                    // column 5 and row 4 from column 1.
                    for (int y = currentColumnValidationIndex; y <= colCount; y++)
                    {
                        ///Checking if normal range has comment
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[x, y].Comment != null)
                        {
                            foundComment = true;
                            currentRowValidationIndex = x;
                            currentColumnValidationIndex = y;
                            break;
                        }
                    }
                    if (foundComment)
                    {
                        break;
                    }
                    else
                    {
                        // The loop variable x keeps advancing, but the cursor fields return to (1,
                        // 1). A scan that finds nothing therefore leaves the cursor at the top,
                        // and the next click starts over.
                        ResetRowAndColumnValidationIndex();
                    }
                }
                if (foundComment)
                {
                    // The found cell becomes the grid's current cell so the user sees it.
                    salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // The column is advanced past the found cell so the next click continues after
                    // it. If this passes the last column, that row is simply finished and the
                    // following row is scanned.
                    currentColumnValidationIndex = currentColumnValidationIndex + 1;
                }
                else
                {
                    // At this point the cursor is already back at (1, 1), so another click
                    // searches from the top again.
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }


        /// <summary>
        /// Designer-created components are disposed before the base form releases its own
        /// resources.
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
