/*
 * Fills spreadsheet cells from lookups and walks the user through flagged cells on the
 * sales-with-inventory sheet. Blank Place_of_Supply cells get a name from the first two characters
 * of Customer_GSTIN, and Inventory_Name cells that match an alias key are replaced with the mapped
 * name. The alias map is loaded from InventoryBL only when the shared map field is null or empty.
 * Header positions are found by scanning the header row and stored as 1-based column indexes in
 * shared fields, which are checked against -1 before use. The validation stepper keeps its row and
 * column position in fields between button clicks, so each click picks up where the last one
 * stopped.
 */
#region Namespace References

using BusinessEntity;
using BusinessLayer;
using DeviceManagerUtility;
using LocalDbBusinessLayer;
using log4net;
using Newtonsoft.Json;
using PreProcessorLoader;
using PreProcessorUploader;
using QuickBooksBusinessLayer;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using ZohoBusinessLayer;
using ZohoResponseEntity;
using Syncfusion.XlsIO;

#endregion

namespace JaldeTix
{
    public partial class SalesWithInventoryForm : Form
    {

        /// <summary>
        /// Function used to populate the "Place of Supply" column from Customer_GSTIN.
        /// GSTIN are 15 characters long, out of which first 2 are states GSTIN code
        /// I pass those first two letter to the dictionary containing the mapping
        /// and will get the corresponding name from Dictionary.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                // The grid's row count is the exclusive upper bound for the data loops below, and
                // a count of zero skips all work.
                int rowCount = Convert.ToInt32(salesWithInventorySpreadSheet.ActiveGrid.RowCount);

                if (rowCount > 0)
                {
                    int colCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int col = 0; col < colCount; col++)
                    {
                        // Here col is a zero-based position in the header's Columns collection,
                        // while Range takes 1-based columns, so a header at position 0 is stored
                        // as column 1.
                        if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                        {
                            customerGstInColumnIndex = col + 1;
                        }
                        else if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                        {
                            placeOfSupplyColumnIndex = col + 1;
                        }
                    }

                    // Both headers are needed. If either index is still -1, no cell is changed.
                    if (customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // Rows from actualDataStartRow up to rowCount - 1 are visited, which skips
                        // the header rows above the data.
                        for (int row = actualDataStartRow; row < rowCount; row++)
                        {
                            string customerGSTIN = salesWithInventorySpreadSheet.ActiveSheet.Range[row, customerGstInColumnIndex].Value;
                            string placeOfSupply = salesWithInventorySpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value;

                            // Only empty Place_of_Supply cells are filled, so a value already
                            // typed is never overwritten. A GSTIN shorter than two characters is
                            // skipped so that Substring cannot throw.
                            if (string.IsNullOrWhiteSpace(placeOfSupply) && !string.IsNullOrWhiteSpace(customerGSTIN) && customerGSTIN.Length >= 2)
                            {
                                // For a GSTIN beginning "27", the key looked up is "27".
                                string gstInCode = customerGSTIN.Substring(0, 2);

                                GstInUtility gstInUtility = new GstInUtility();
                                var stateAndGstNumberMap = gstInUtility.GetStateAndGstNumberMap();

                                // A code that is not in the map leaves the cell blank rather than
                                // raising an error.
                                if (stateAndGstNumberMap.ContainsKey(gstInCode))
                                {
                                    placeOfSupply = stateAndGstNumberMap[gstInCode];
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    // The cell is invalidated so the grid repaints and shows the
                                    // value just written to the sheet.
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so the caller decides how to report it.
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Function used to fill the inventory names when alias name is present, but inventory name is not present.
        /// </summary>
        private void SetInventoryNameFromAliasName()
        {
            try
            {
                int rowCount = Convert.ToInt32(salesWithInventorySpreadSheet.ActiveGrid.RowCount);

                if (rowCount > 0)
                {
                    int colCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int col = 0; col < colCount; col++)
                    {
                        // Only the first Inventory_Name header is used, and the loop stops there.
                        if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                        {
                            inventoryNameColumnIndex = col + 1;
                            break;
                        }
                    }

                    if (inventoryNameColumnIndex != -1)
                    {
                        // If the map is empty after a load, it is fetched again on every call
                        // because emptiness triggers the load.
                        if (InventoryAliasNameMap == null || !InventoryAliasNameMap.Any())
                        {
                            PopulateInventoryNameAliasNameMap();
                        }

                        // Rechecked after the load, because the business layer may return no
                        // entries. In that case the rows are left as they are.
                        if (InventoryAliasNameMap != null && InventoryAliasNameMap.Any())
                        {
                            for (int row = actualDataStartRow; row < rowCount; row++)
                            {
                                string inventoryName = salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].Value;

                                // The cell's current text is used as the alias key, and the
                                // matched value is written back into the same cell.
                                if (InventoryAliasNameMap.ContainsKey(inventoryName))
                                {
                                    string inventoryNameFromAlias = InventoryAliasNameMap[inventoryName];

                                    // A blank mapped name leaves the alias in place instead of
                                    // clearing the cell.
                                    if (!string.IsNullOrWhiteSpace(inventoryNameFromAlias))
                                    {
                                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].Value = inventoryNameFromAlias;
                                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }

                // The success message appears whenever no exception occurred, including when the
                // header was missing or no row matched.
                ShowSuccessMessage("Inventory Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name from alias name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateInventoryNameAliasNameMap()
        {
            try
            {
                InventoryBL inventoryBL = new InventoryBL();
                // Replaces the whole shared map with the result from the business layer.
                InventoryAliasNameMap = inventoryBL.GetInventoryNameWithAliasName();
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while populatig inventory name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Function called when user clicks on "Show Validations" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors are shown to the user here rather than rethrown, because this is the top
                // of a UI event.
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// This function is used to reset the row and column index to
        /// starting i.e row index to 1 and column index to 1.
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                // Both indexes are 1-based, so this points the next search at the sheet's first
                // cell.
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function is used to show error cell indicator seperately one by one for each column individually.
        /// When it shows error for one column, then it will go to next row to show validation error message.
        /// After showing error it will move the cell and then focus on the cell so that it can shown error indicator.
        /// Once error indicator is visible for a cell, the error message will become visible too.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                // The used range sets how far the search runs. Cells outside it are never checked
                // for error comments.
                int totalRowCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalColumnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                bool isNextErrorCell = false;

                // The search resumes from the stored position. For example, after an error at
                // (3,4) the stored column is 5, so the next click starts at row 3, column 5.
                for (int row = currentRowValidationIndex; row <= totalRowCount; row++)
                {
                    for (int col = currentColumnValidationIndex; col <= totalColumnCount; col++)
                    {
                        // A cell that has a comment is treated as a validation error. The first
                        // such cell in row-major order is the one selected.
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[row, col].Comment != null)
                        {
                            isNextErrorCell = true;

                            currentRowValidationIndex = row;
                            currentColumnValidationIndex = col;
                            break;
                        }
                    }

                    if (isNextErrorCell)
                    {
                        break;
                    }

                    // This runs when a row has no commented cell. If the whole sheet is exhausted,
                    // the indexes end at (1,1), so the next click wraps back to the top.
                    ResetRowAndColumnValidationIndex();
                }

                if (isNextErrorCell)
                {
                    // Moving the current cell onto the error makes its comment indicator and
                    // message visible.
                    salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Advancing past the shown cell stops the next click from finding the same
                    // comment again.
                    currentColumnValidationIndex++;
                }
                else
                {
                    // Reached only when nothing was found from the stored position to the end of
                    // the used range.
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                // Errors are handled here rather than rethrown, so the click handler's own catch
                // does not see them.
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only when called from Dispose(), not from a
            // finalizer, and base.Dispose always runs afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
