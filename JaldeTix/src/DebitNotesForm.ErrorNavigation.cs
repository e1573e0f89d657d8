/*
 * Reads the debit notes spreadsheet for two jobs: it builds a map from supplier name to supplier
 * GSTIN, and it lets the user step through the cells that carry comments, which mark validation
 * errors. The search position is kept in currentRowValidationIndex and
 * currentColumnValidationIndex between button clicks, so each click resumes just past the last
 * error shown. Failures are logged through _logger and then either rethrown or shown to the user.
 */
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

namespace JaldeTix
{
    public partial class DebitNotesForm : System.Windows.Forms.Form
    {

        private Dictionary<string, string> PopulateSupplierGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> supplierNameToSupplierGstInMap = new Dictionary<string, string>();
                // When the grid has no rows, the header scan is skipped and the column index
                // fields keep whatever values they already held.
                int totalRowCount = debitNotesSpreadSheet.ActiveGrid.RowCount;
                if(totalRowCount > 0)
                {
                    int columnCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    // Header text is read from sheet row 1, where Columns is zero-based; adding 1
                    // turns the position into the one-based column number that Range expects.
                    for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {
                        if("Supplier_Name".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            supplierNameColumnIndex = columnIndex + 1;
                            continue;
                        }
                        if("Supplier_GSTIN".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            supplierGstInColumnIndex = columnIndex + 1;
                            continue;
                        }
                    }
                }

                // If either header was never found and its index is still -1, no rows are read and
                // an empty map is returned.
                if(supplierGstInColumnIndex != -1 && supplierNameColumnIndex != -1)
                {
                    int columnCountOfBlankRow = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Reading stops at the first row that is blank across the header's column
                    // span, so rows after a gap are never read.
                    for (int rowIndex = actualDataStartRow; rowIndex < totalRowCount; rowIndex++)
                    {
                        if(debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCountOfBlankRow].IsBlank)
                        {
                            break;
                        }

                        string supplierName = debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                        string supplierGstIn = debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;

                        // Rows missing a name or a GSTIN are skipped; a repeated supplier name
                        // keeps the GSTIN from its last row.
                        if (!string.IsNullOrWhiteSpace(supplierName) && !string.IsNullOrWhiteSpace(supplierGstIn))
                        {
                            supplierNameToSupplierGstInMap[supplierName] = supplierGstIn;
                        }
                    }
                }

                return supplierNameToSupplierGstInMap;
            }
            catch(Exception exception)
            {
                _logger.Error("Exception while populating supplier GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // The exception is rethrown after logging so the caller decides how to report it.
                throw;
            }
        }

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

        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                currentRowValidationIndex = 1;
                currentColumnValidationIndex = 1;
            }
            catch(Exception exception)
            {
                _logger.Error("Exception while resetting row and column validation index. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Scans row by row from the saved position, stopping at the first cell in the used range
        /// that has a comment.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                int rowCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                bool foundNextValidationError = false;

                for (int rowIndex = currentRowValidationIndex; rowIndex <= rowCount; rowIndex++)
                {
                    // Only the first row scanned starts at the saved column; later rows start at
                    // column 1 because of the reset below.
                    for (int columnIndex = currentColumnValidationIndex; columnIndex <= columnCount; columnIndex++)
                    {
                        // stop at the next cell that has a comment
                        if (debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Comment != null)
                        {
                            foundNextValidationError = true;

                            currentRowValidationIndex = rowIndex;
                            currentColumnValidationIndex = columnIndex;

                            break;
                        }
                    }

                    if(foundNextValidationError)
                    {
                        break;
                    }

                    // Sets both fields back to 1, which makes the next row start at column 1. If
                    // no comment is found anywhere, the fields end at 1, 1, so the next click
                    // searches again from the top.
                    ResetRowAndColumnValidationIndex();
                }

                if(foundNextValidationError)
                {
                    debitNotesSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);

                    // Moves past the cell just shown. For example, an error at row 3, column 4
                    // leaves the position at row 3, column 5, so the next click does not stop on
                    // the same cell again.
                    currentColumnValidationIndex++;
                }
                else
                {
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
        /// Releases the designer components container only on an explicit dispose, then lets the
        /// base form release its own resources.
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
