/*
 * Steps the user through validation errors on the credit notes spreadsheet, treating any cell with
 * a comment as an error. ShowValidationErrorMessage scans the used range from a saved cursor
 * (currentRowValidationIndex, currentColumnValidationIndex), moves the grid to the next hit and
 * advances the cursor, so repeated calls walk forward. ResetRowAndColumnValidationIndex returns
 * the cursor to the top-left cell.
 */
using log4net;
using Syncfusion.Windows.Forms.CellGrid;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesForm : Form
    {

        /// <summary>
        /// Row and column 1 are the first cell, so the next scan starts from the top.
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

        private void ShowValidationErrorMessage()
        {
            try
            {
                Int32 totalRowsCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                Int32 totalColumnsCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                Boolean isValidationFoundInNextCells = false;

                // Resetting the fields inside this loop does not restart it; it only makes later
                // rows scan from column 1.
                for (Int32 iterationRowIndex = currentRowValidationIndex; iterationRowIndex <= totalRowsCount; iterationRowIndex++)
                {
                    for (Int32 iterationColumnIndex = currentColumnValidationIndex; iterationColumnIndex <= totalColumnsCount; iterationColumnIndex++)
                    {
                        if (creditNotesSpreadSheet.ActiveSheet.Range[iterationRowIndex, iterationColumnIndex].Comment != null)
                        {
                            isValidationFoundInNextCells = true;
                            currentRowValidationIndex = iterationRowIndex;
                            currentColumnValidationIndex = iterationColumnIndex;
                            break;
                        }
                    }

                    if (isValidationFoundInNextCells) { break; }
                    // Runs after each row without a hit, so once the scan passes the last row the
                    // cursor is already back at the top for the next call.
                    ResetRowAndColumnValidationIndex();
                }

                if (isValidationFoundInNextCells)
                {
                    creditNotesSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Example: an error at row 3, column 2 leaves the cursor at row 3, column 3,
                    // so the next call looks past it.
                    currentColumnValidationIndex++;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                String errorMessage = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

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
