/*
 * Steps through validation comments on the spreadsheet's active sheet one at a time. Each call
 * scans the used range from the stored row and column position to the next cell with a comment,
 * moves the grid's current cell there, and shifts the stored column past it. The next call then
 * resumes after that cell. When no comment remains, a success message is shown. Exceptions are
 * logged and shown.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Utility;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesWithInventoryForm : Form
    {

        private void ShowValidationErrorMessage()
        {
            try
            {
                int rows = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool isCommentIdentified = false;
                // Both loops run from the stored position up to the used-range count inclusive.
                for (int rowIndex = currentRowValidationIndex; rowIndex <= rows; ++rowIndex)
                {
                    for (int columnIndex = currentColumnValidationIndex; columnIndex <= columns; ++columnIndex)
                    {

                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Comment != null)
                        {
                            isCommentIdentified = true;
                            currentRowValidationIndex = rowIndex;
                            currentColumnValidationIndex = columnIndex;
                            break;

                        }

                    }
                    if (isCommentIdentified)
                    {
                        break;
                    }
                    else
                    {
                        // This runs after a row is scanned with no comment found, before the next
                        // row is scanned.
                        ResetRowAndColumnValidationIndex();
                    }

                }

                if (isCommentIdentified)
                {
                    creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
                    // Moving one column on keeps the next call from stopping on the same cell: a
                    // comment at (3,2) makes the next scan start at (3,3).
                    currentColumnValidationIndex = currentColumnValidationIndex + 1;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                this.ShowErrorMessage(message, false);
            }

        }

        /// <summary>
        /// Releases the components container only on an explicit dispose, then lets the base form
        /// clean up.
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
