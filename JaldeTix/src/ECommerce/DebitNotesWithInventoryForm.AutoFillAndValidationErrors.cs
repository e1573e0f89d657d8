/*
 * Fills in supplier names and places of supply on the debit-note spreadsheet from the GSTIN typed
 * in each row, and lets the user step through cells that carry validation comments one click at a
 * time. Supplier lookup goes through GSTINToSupplierMap, with column positions found by matching
 * header text. The error walker keeps a cursor in currentRowValidationIndex and
 * currentColumnValidationIndex between clicks, so each click resumes where the last one stopped.
 * When no further comment is found, the cursor is back at 1,1, so the next click starts again from
 * the top of the used range.
 */
using BusinessEntity;
using BusinessLayer;
using log4net;
using Newtonsoft.Json;
using QuickBooksBusinessLayer;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Drawing.Imaging;
using System.Linq;
using System.Net.Http;
using System.Runtime;
using System.Windows.Forms;
using Utility;
using ZohoResponseEntity;

namespace JaldeTix.ECommerce
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        #region Common Functions

        /// <summary>
        /// Writes Name and State into the name and place-of-supply cells of every data row whose
        /// GSTIN is in GSTINToSupplierMap with a non-null entry; rows with unknown GSTINs are left
        /// as they are. Errors are logged and rethrown to the caller.
        /// </summary>
        private void PopulateSupplierDetailFromGSTIN()
        {
            try
            {
                var totalRows = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (totalRows > 0)
                {
                    #region Extract Column Indexes and Convert to Integer

                    // The header cells are read from Rows[1] by a 0-based column position, and the
                    // column count comes from the used range's Rows[1].
                    var totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (var columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                    {
                        if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            // Adding 1 turns the 0-based position in the Columns array into the
                            // 1-based column number that Range[row, column] expects, so position 2
                            // becomes column 3.
                            supplierNameColumnIndex = columnIndex + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            supplierGstInColumnIndex = columnIndex + 1;
                        }
                        else if ("Place_of_Supply".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            placeOfSupplyColumnIndex = columnIndex + 1;
                        }
                    }

                    #endregion

                    // The indexes are fields, and the rows are only touched when none of the three
                    // is -1.
                    if (supplierNameColumnIndex != -1 &&
                        supplierGstInColumnIndex != -1 &&
                        placeOfSupplyColumnIndex != -1)
                    {
                        // The upper bound is the grid's RowCount and is exclusive, so the row
                        // numbered RowCount itself is not visited.
                        for (var rowIndex = actualDataStartRow; rowIndex < totalRows; rowIndex++)
                        {
                            var supplierGstin = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;

                            // Checking the key first avoids a lookup exception, and the null check
                            // skips GSTINs that map to no supplier.
                            if (GSTINToSupplierMap.ContainsKey(supplierGstin) && GSTINToSupplierMap[supplierGstin] != null)
                            {
                                var supplier = GSTINToSupplierMap[supplierGstin];

                                if (!string.IsNullOrWhiteSpace(supplier.Name))
                                {
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = supplier.Name;
                                    // InvalidateCell repaints the grid cell so the new value shows
                                    // without waiting for a full redraw.
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                }
                                else
                                {
                                    // A blank supplier name clears the cell instead of leaving the
                                    // text that was there before.
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = string.Empty;
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                }

                                if (!string.IsNullOrWhiteSpace(supplier.State))
                                {
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = supplier.State;
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting supplier name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // The exception is rethrown so the caller decides how to report it.
                throw;
            }
        }

        /// <summary>
        /// Exceptions from the walker are logged and shown to the user here, not rethrown, so a
        /// failure does not escape the click handler.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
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
        /// Puts the validation cursor back on the first row and column of the 1-based Range.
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
                _logger.Error("Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Searches forward from the saved cursor for the next cell whose Comment is not null. When
        /// one is found, it selects that cell and moves the cursor one column past it.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                var totalRows = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                var totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                bool validationMistakeFound = false;
              
                    #region Validation Mistakes Flag Update
                    for (var rowIndex = currentRowValidationIndex; rowIndex <= totalRows; rowIndex++)
                    {
                        // Only the row the cursor sits on starts at the saved column. Every later
                        // row starts at column 1, because a row with no hit resets the cursor
                        // first.
                        for (var columnIndex = currentColumnValidationIndex; columnIndex <= totalColumns; columnIndex++)
                        {
                            if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Comment != null)
                            {
                                validationMistakeFound = true;
                               
                                // Saving the position lets the next click continue from this cell
                                // instead of rescanning from the top.
                                currentRowValidationIndex = rowIndex;
                                currentColumnValidationIndex = columnIndex;
                                

                                break;
                            }
                        }

                        if (validationMistakeFound)
                        {
                            break;
                        }
                        else
                        {
                            // This resets both indexes to 1 without changing rowIndex. The loop
                            // goes on to the next row from column 1, and if the scan ends with no
                            // hit, the cursor is left at 1,1 so the walk wraps around.
                            ResetRowAndColumnValidationIndex();
                        }
                    }
                #endregion
                if (validationMistakeFound)
                {
                    #region Show Validation Mistake Messages
                    // For example, with comments at (3,2) and (5,4), the first click stops at
                    // (3,2). The next click scans row 3 from column 3, then row 4 from column 1,
                    // and stops at (5,4).
                    debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);

                    // If the hit is in the last column, the cursor goes past totalColumns. The
                    // next click then scans nothing on that row and resets to move to the
                    // following row.
                    currentColumnValidationIndex++;

                    #endregion
                }
                else
                {
                    // Shown once the scan reaches the end of the used range with no further
                    // comments.
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        #endregion

        /// <summary>
        /// Follows the designer pattern: components are disposed only on an explicit dispose, and
        /// the base form is always disposed.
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
