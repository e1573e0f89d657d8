/*
 * Sheet-level actions for the sales spreadsheet: filling customer details from lookup maps,
 * checking each row's Total against the sum of its amount columns, and stepping through cells that
 * carry validation comments. Column positions are found by matching header text in row 1, then
 * kept in shared fields such as customerNameColumnIndex. Those fields are also read by the
 * per-edit lookup from customer name, which does no header scan of its own. So one of the scanning
 * methods must run before it. The total check reads its threshold from a settings dialog. The
 * validation walk keeps a row/column cursor in fields, so each button click resumes where the last
 * one stopped.
 */
using LocalDbBusinessLayer;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.XlsIO;
using Utility;
using BusinessEntity;
using BusinessLayer;
using JaldeTix.Tally.GSTR1.EInvoice;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Serialization;
using Syncfusion.Windows.Forms.Spreadsheet;
using BusinessEntity.GSTR1;

namespace JaldeTix.Tally.GSTR1.EInvoice
{
   public partial class Gstr1EInvoiceSalesForm : Form
   {
      /// <summary>
      /// This function populates customer name on details sheet from GSTIN.
      /// </summary>
      private void PopulateCustomerNameFromGSTIN()
      {
         try
         {
            int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
            if (rowCount > 0)
            {
               // Header names are read from row 1 of the used range, so only columns up to the
               // last used header cell are matched.
               int colCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
               for (int colIndex = 0; colIndex < colCount; colIndex++)
               {
                  if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                  {
                     // Rows[1].Columns is indexed from zero while Range is indexed from one, hence
                     // the +1; header "Customer_Name" in the first column gives index 1.
                     customerNameColumnIndex = (colIndex + 1);
                  }
                  else if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                  {
                     customerGstInColumnIndex = (colIndex + 1);
                  }
                  else if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                  {
                     placeOfSupplyColumnIndex = (colIndex + 1);
                  }
               }

               // Rows are filled only when both the name and GSTIN headers were found, by this
               // scan or an earlier one; otherwise the fields keep -1 and nothing is written.
               if (customerNameColumnIndex != -1 && customerGstInColumnIndex != -1)
               {
                  // Data rows start at actualDataStartRow and stop before the grid's RowCount, so
                  // the row numbered RowCount itself is not visited here.
                  for (int currentRow = actualDataStartRow; currentRow < rowCount; currentRow++)
                  {
                     string customerGstInNumber = salesSpreadSheet.ActiveSheet.Range[currentRow, customerGstInColumnIndex].Value;
                     // Rows whose GSTIN is not in GSTINToCustomerMap are left untouched, keeping
                     // whatever name and place of supply the user typed.
                     if (GSTINToCustomerMap.ContainsKey(customerGstInNumber))
                     {
                        Ledger customerLedger = GSTINToCustomerMap[customerGstInNumber];
                        // A matched ledger with a blank name clears the cell instead of keeping
                        // the old value, so the sheet always mirrors the ledger for matched
                        // GSTINs. Each write is followed by InvalidateCell so the grid repaints
                        // the changed cell.
                        if (!String.IsNullOrWhiteSpace(customerLedger.Name))
                        {
                           salesSpreadSheet.ActiveSheet.Range[currentRow, customerNameColumnIndex].Value = customerLedger.Name;
                           salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, customerNameColumnIndex);
                        }
                        else
                        {
                           salesSpreadSheet.ActiveSheet.Range[currentRow, customerNameColumnIndex].Value = string.Empty;
                           salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, customerNameColumnIndex);
                        }

                        // The ledger's State is written as the place of supply, with the same
                        // clear-on-blank rule as the name.
                        if (!String.IsNullOrWhiteSpace(customerLedger.State))
                        {
                           salesSpreadSheet.ActiveSheet.Range[currentRow, placeOfSupplyColumnIndex].Value = customerLedger.State;
                           salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                           salesSpreadSheet.ActiveSheet.Range[currentRow, placeOfSupplyColumnIndex].Value = string.Empty;
                           salesSpreadSheet.ActiveGrid.InvalidateCell(currentRow, placeOfSupplyColumnIndex);
                        }
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            _logger.Error("Exception while getting customer name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            throw;
         }
      }

      private void HighlightTotalDifference()
      {
         try
         {

            // The current settings are handed to the dialog so it opens with them filled in.
            Gstr1EInvoiceTotalDifferenceSettingsForm totalDifferenceSettingsForm = new Gstr1EInvoiceTotalDifferenceSettingsForm(Gstr1TotalDifferenceSettings);
            // The handler is attached before the modal ShowDialog call, because the saved event is
            // raised while the dialog is still open.
            totalDifferenceSettingsForm.Gstr1TotalDifferenceSettingsSaved += Gstr1TotalDifferenceSettingsForm_Gstr1TotalDifferenceSettingsSaved;
            totalDifferenceSettingsForm.ShowDialog();
         }
         catch (Exception ex)
         {
            _logger.Error("Exception while highlighting total difference. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            throw;
         }
      }

      private void Gstr1TotalDifferenceSettingsForm_Gstr1TotalDifferenceSettingsSaved(object sender, EventArgs e)
      {
         try
         {
            // Only this event-args type carries settings; with any other args the previous
            // settings are kept and highlighting still reruns.
            Gstr1EInvoiceTotalDifferenceSettingsEventArgs settingENventArgs = e as Gstr1EInvoiceTotalDifferenceSettingsEventArgs;
            if (settingENventArgs != null)
            {
               this.Gstr1TotalDifferenceSettings = settingENventArgs.Gstr1EInvoiceTotalDifferenceSettings;
            }
            HighlightTotalDifferences();
         }
         catch (Exception ex)
         {
            _logger.Error("Exception while saving the total difference settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            throw;
         }
      }

      private void HighlightTotalDifferences()
      {
         try
         {
            int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
            // Only the Total and Narration header positions are needed; the loop keeps scanning so
            // the last match of each header wins.
            int colCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
            for (int i = 0; i < colCount; i++)
            {
               if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
               {
                  narrationColumnIndex = i + 1;
               }
               if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
               {
                  // roundOffColumnIndex is the 1-based index of the column just left of Total.
                  roundOffColumnIndex = i;
                  totalColumnIndex = i + 1;
               }
            }
            // Without both a Narration and a Total header the method changes nothing.
            if (narrationColumnIndex != -1 && roundOffColumnIndex != -1 && totalColumnIndex != -1)
            {
               // Unlike the customer loops, this one includes the row numbered RowCount, and it
               // ends early at the first row that is blank across all used columns.
               for (int r = actualDataStartRow; r <= rowCount; r++)
               {
                  if (salesSpreadSheet.ActiveSheet.Range[r, 1, r, colCount].IsBlank)
                  {
                     break;
                  }
                  string totalValueCellFormula = salesSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].DisplayText;
                  decimal totalValue = default(decimal);
                  // The Total cell's displayed text is parsed; text that is not a number leaves
                  // totalValue at zero.
                  Decimal.TryParse(totalValueCellFormula, out totalValue);
                  decimal totalAmount = default(decimal);
                  // The amount columns are those strictly between Narration and Total. Each is
                  // read through RoundingCellValue and summed, so the comparison uses the same
                  // rounding as that helper.
                  for (int c = narrationColumnIndex + 1; c < totalColumnIndex; c++)
                  {
                     decimal columnValue = RoundingCellValue(r, c);
                     totalAmount = totalAmount + columnValue;

                  }
                  // Any non-zero difference adds a comment. For example, Total shows 118.00 and
                  // the amounts are 100.00 and 18.01. The sum is 118.01, so the comment reports
                  // 118.01. These comments are what ShowValidationErrorMessage later steps
                  // through.
                  if (totalValue - totalAmount != Decimal.Zero)
                  {
                     salesSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", totalAmount.ToString());
                     salesSpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                  }
                  // Colouring is separate from the comment: with no settings the Total cell is
                  // painted white, and otherwise red or white by the chosen criterion.
                  if (Gstr1TotalDifferenceSettings != null)
                  {
                     if ("Threshold Actual Value".Equals(Gstr1TotalDifferenceSettings.ThresholdCriteria))
                     {
                        // Absolute criterion: with threshold 0.5, a 0.01 difference paints white
                        // and a 0.75 difference paints red. The comparison is done in double
                        // because ThresholdValue is compared as a double.
                        if (Convert.ToDouble(Math.Abs(totalValue - totalAmount)) > Gstr1TotalDifferenceSettings.ThresholdValue)
                        {
                           salesSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].CellStyle.Color = Color.Red;
                           salesSpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                        }
                        else
                        {
                           salesSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].CellStyle.Color = Color.White;
                           salesSpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                        }
                     }
                     else if ("Threshold %".Equals(Gstr1TotalDifferenceSettings.ThresholdCriteria))
                     {
                        // Percentage criterion is the difference divided by the Total value, times
                        // 100. Total 200 against a sum of 190 is 5%, red when the threshold is 2.
                        // A zero Total skips the division and is red only when the sum is
                        // non-zero. Criterion text other than the two known strings leaves the
                        // colour unchanged.
                        if (totalValue == Decimal.Zero ? totalAmount != Decimal.Zero : ((Convert.ToDouble(Math.Abs(totalValue - totalAmount) / totalValue)) * 100) > Gstr1TotalDifferenceSettings.ThresholdValue)
                        {
                           salesSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].CellStyle.Color = Color.Red;
                           salesSpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                        }
                        else
                        {
                           salesSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].CellStyle.Color = Color.White;
                           salesSpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                        }
                     }
                  }
                  else
                  {
                     salesSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].CellStyle.Color = Color.White;
                     salesSpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);

                  }
               }
            }
         }
         catch (Exception ex)
         {
            _logger.Error("Exception while highlighing total differences. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            throw;
         }
      }

      /// <summary>
      /// This function populates customer GSTIN and place of supply on details sheet from customer name.
      /// </summary>
      private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, String newValue)
      {
         try
         {
            // This is called with the edited cell; edits outside the customer name column are
            // ignored. The column indexes come from the last header scan, since none is done here.
            if (customerNameColumnIndex.Equals(colIndex))
            {
               // An empty name, a name absent from CustomerNameToGSTINMap, or a null ledger all
               // fall to the else branch, which blanks both GSTIN and place of supply.
               if (!String.IsNullOrWhiteSpace(newValue) && CustomerNameToGSTINMap.ContainsKey(newValue) && CustomerNameToGSTINMap[newValue] != null)
               {
                  string customerGstInNumber = string.Empty;
                  string customerPlaceOfSupply = string.Empty;
                  Ledger customerLedger = CustomerNameToGSTINMap[newValue];
                  customerGstInNumber = customerLedger.PartyGSTIN;
                  customerPlaceOfSupply = customerLedger.State;
                  // The ledger's PartyGSTIN and State overwrite the row's cells; blank ledger
                  // values clear the cells rather than leave stale data.
                  if (!String.IsNullOrWhiteSpace(customerGstInNumber))
                  {
                     salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = customerGstInNumber;
                     salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                  }
                  else
                  {
                     salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                     salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                  }

                  if (!String.IsNullOrWhiteSpace(customerPlaceOfSupply))
                  {
                     salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = customerPlaceOfSupply;
                     salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                  }
                  else
                  {
                     salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                     salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                  }
               }
               else
               {
                  salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                  salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                  salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                  salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
               }
            }
         }
         catch (Exception ex)
         {
            _logger.Error("Exception while populating gstIn and place of supply from customer name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            throw;
         }
      }

      /// <summary>
      /// This function populates the customer name - GSTIN map
      /// </summary>
      private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
      {
         try
         {
            // The map is built fresh on each call and returned, not stored; it is empty when the
            // headers are missing or the grid has no rows.
            Dictionary<string, string> customerNameToGstInMapFromSheet = new Dictionary<string, string>();
            int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
            if (rowCount > 0)
            {
               int colCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
               for (int colIndex = 0; colIndex < colCount; colIndex++)
               {
                  if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                  {
                     customerNameColumnIndex = (colIndex + 1);
                  }
                  else if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                  {
                     customerGstInColumnIndex = (colIndex + 1);
                  }
               }
            }
            // The header scan also updates the shared column fields, so this call can prepare them
            // for PopulateGstInAndPlaceOfSupplyFromCustomerName.
            if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
            {
               int colCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
               // The range runs from actualDataStartRow up to, but not including, RowCount, ending
               // sooner at the first fully blank row.
               for (int currentRow = actualDataStartRow; currentRow < rowCount; currentRow++)
               {
                  if (salesSpreadSheet.ActiveSheet.Range[currentRow, 1, currentRow, colCount].IsBlank)
                  {
                     break;
                  }
                  string customerNameInSheet = salesSpreadSheet.ActiveSheet.Range[currentRow, customerNameColumnIndex].Value;
                  string customerGstinInSheet = salesSpreadSheet.ActiveSheet.Range[currentRow, customerGstInColumnIndex].Value;
                  // Rows missing either a name or a GSTIN are skipped rather than mapped to an
                  // empty value.
                  if (!string.IsNullOrWhiteSpace(customerNameInSheet) && !string.IsNullOrWhiteSpace(customerGstinInSheet))
                  {
                     // The indexer assigns rather than Add, so a name repeated on several rows
                     // keeps the GSTIN from its last row without throwing on the duplicate.
                     customerNameToGstInMapFromSheet[customerNameInSheet] = customerGstinInSheet;
                  }
               }
            }
            return customerNameToGstInMapFromSheet;
         }
         catch (Exception ex)
         {
            _logger.Error("Exception while populating customer GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            throw;
         }
      }

      private void btnShowValidationErrors_Click(object sender, EventArgs e)
      {
         try
         {
            // Failures are logged and shown to the user in a message instead of being rethrown out
            // of the click handler.
            ShowValidationErrorMessage();
         }
         catch (Exception ex)
         {
            string exceptionMsg = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
            _logger.Error(exceptionMsg);
            ShowErrorMessage(exceptionMsg, false);
         }
      }
      private void ResetRowAndColumnValidationIndex()
      {
         try
         {
            // Position 1,1 is the top-left cell, where the validation walk starts again.
            currentRowValidationIndex = 1;
            currentColumnValidationIndex = 1;
         }
         catch (Exception ex)
         {
            _logger.Error($"Exception while resetting row and column validation index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            throw;
         }
      }

      private void ShowValidationErrorMessage()
      {
         try
         {
            // Counts of the used range serve as the last row and column numbers searched.
            int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
            int colCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

            bool isValidationErrorExist = false;
            // The search resumes from the stored cursor: the saved row, and within that first row
            // the saved column.
            for (int i = currentRowValidationIndex; i <= rowCount; i++)
            {
               // Any cell with a comment counts as a validation error, including the mismatch
               // comments added by HighlightTotalDifferences.
               for (int j = currentColumnValidationIndex; j <= colCount; j++)
               {
                  if (salesSpreadSheet.ActiveSheet.Range[i, j].Comment != null)
                  {
                     isValidationErrorExist = true;
                     currentRowValidationIndex = i;
                     currentColumnValidationIndex = j;
                     break;
                  }
               }
               if (isValidationErrorExist)
               {
                  break;
               }
               // After a row with no hit, the column cursor goes back to 1 so the next row is
               // searched from its first cell. The row field is also set to 1, but the loop keeps
               // its own counter. If the search reaches the end, the cursor is left at 1,1 and the
               // next click starts from the top.
               ResetRowAndColumnValidationIndex();
            }
            if (isValidationErrorExist)
            {
               // The grid's current cell moves to the found cell so the user sees it.
               salesSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex);
               // The column cursor is moved one past the hit so the next click continues after it.
               // For example, with comments at (3,2) and (5,4), clicks land on (3,2), then (5,4),
               // then report no more errors, and the next click finds (3,2) again.
               currentColumnValidationIndex = currentColumnValidationIndex + 1;
            }
            else
            {
               // The message is shown when no comment remains from the cursor to the end of the
               // used range.
               ShowSuccessMessage("There are no more validation errors.");
            }
         }
         catch (Exception ex)
         {
            string exceptionMsg = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
            _logger.Error(exceptionMsg);
            ShowErrorMessage(exceptionMsg, false);
         }
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         // Managed components are released only on an explicit dispose, not from a finalizer; the
         // base Form then releases its own resources.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
   }
}
