/*
 * Works on the credit-note spreadsheet after a user picks an action from the generic actions
 * drop-down, or asks to step through validation errors. Each action first scans the header row for
 * named columns such as Customer_Name, Customer_GSTIN, Place_of_Supply or Inventory_Name. It then
 * walks the data rows from actualDataStartRow, rewriting cells from lookup maps (GSTIN to ledger,
 * alias maps, state codes) and repainting each changed cell. The column index fields are shared by
 * all these methods and are only assigned when a header matches, so an index found by an earlier
 * run persists. Helpers log and rethrow, and the click handlers log and show the error to the
 * user.
 */
using BusinessEntity;
using BusinessLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    /// <summary>
    /// This class is responsible for creating credit note: sales return.
    /// </summary>
    public partial class CreditNotesWithInventoryForm : Form
    {
        #region Methods

        /// <summary>
        /// Builds a map from customer name to GSTIN from the grid's data rows, and records the
        /// name, GSTIN and place-of-supply column positions in the shared index fields as a side
        /// effect.
        /// </summary>
        private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                
                Dictionary<string, string> CustomerNameToGstInMap = new Dictionary<string, string>();

                // The grid's row count bounds both the header check and the data loop; with zero
                // rows the header scan is skipped and an empty map is returned unless the indices
                // were set earlier.
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    // Row index 1 of the sheet is treated as the header row, and its used width
                    // limits how many header cells are compared.
                    int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            // Header cells are read by a 0-based position, but Range takes 1-based
                            // columns, hence the +1: a Customer_Name header at i = 0 gives column
                            // 1.
                            customerNameColumnIndex = i + 1;
                        }
                        else if ("Customer_GSTIN".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }
                }
                // All three columns must be known, even though only name and GSTIN are read below;
                // a sheet lacking Place_of_Supply yields an empty map.
                if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1 && placeOfSupplyColumnIndex!= -1)
                {
                    int columnCountPlusOne = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    // j < rowCount means the loop stops one short of the grid's row count.
                    for (int j = actualDataStartRow; j < rowCount; j++)
                    {
                        // The first row that is blank across the whole header width ends the scan,
                        // so data after a gap is ignored.
                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, 1, j, columnCountPlusOne].IsBlank)
                        {
                            break;
                        }
                        string customerName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, customerNameColumnIndex].Value;
                        string customerGstIn = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, customerGstInColumnIndex].Value;

                        // Rows missing either value are skipped. If a name appears twice, the
                        // later row's GSTIN overwrites the earlier one.
                        if (!string.IsNullOrWhiteSpace(customerName) && !string.IsNullOrWhiteSpace(customerGstIn))
                        {
                            CustomerNameToGstInMap[customerName] = customerGstIn;
                        }
                    }
                }
                return CustomerNameToGstInMap;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating customer GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// For each data row whose GSTIN is a key in GSTINToCustomerMap with a non-null ledger,
        /// overwrites the row's customer name and place of supply with that ledger's Name and
        /// State.
        /// </summary>
        private void PopulateCustomerDetailFromGSTIN()
        {
            try
            {                
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = i + 1;
                        }
                        else if ("Customer_GSTIN".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }
                    // Unlike the map builder above, this check sits inside the row-count guard and
                    // the loop does not stop at blank rows.
                    if (customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {                        
                        for (int j = actualDataStartRow; j < rowCount; j++)
                        {                            
                            string customerGstIn = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, customerGstInColumnIndex].Value;

                            if (GSTINToCustomerMap.ContainsKey(customerGstIn) && GSTINToCustomerMap[customerGstIn] != null)
                            {
                                Ledger customerLedger = GSTINToCustomerMap[customerGstIn];
                                // A ledger with a blank Name clears the cell instead of leaving
                                // the old value, so the sheet always mirrors the ledger for
                                // matched rows.
                                if (!string.IsNullOrWhiteSpace(customerLedger.Name))
                                {
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, customerNameColumnIndex].Value = customerLedger.Name;
                                    // InvalidateCell forces the grid to repaint the changed cell;
                                    // without it the new value would not show until the grid
                                    // redraws for some other reason.
                                    this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, customerNameColumnIndex);
                                }
                                else
                                {
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, customerNameColumnIndex].Value = string.Empty;
                                    this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, customerNameColumnIndex);
                                }
                                // State is copied into the place-of-supply column in the same way,
                                // clearing it when the ledger has no state.
                                if (!string.IsNullOrWhiteSpace(customerLedger.State))
                                {                                    
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, placeOfSupplyColumnIndex].Value = customerLedger.State;
                                    this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, placeOfSupplyColumnIndex].Value = string.Empty;
                                    this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, placeOfSupplyColumnIndex);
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

        /// <summary>
        /// Handles a selection from the split button. It shows the chosen item as the button text
        /// and runs the action whose menu text matches exactly; unknown text does nothing.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selectedValue = e.ClickedItem.Text;
                // The button keeps showing the last chosen action.
                this.splitGenericActoions.Text = selectedValue;

                switch (selectedValue)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    // Ledgers are cleared before being repopulated, so stale entries from the
                    // previous load do not survive the refresh.
                    case "Refresh Ledgers":
                        ClearRequiredLedgers();
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Customer Detail From GSTIN":
                        PopulateCustomerDetailFromGSTIN();
                        break;
                    case "Set Customer Name From Alias Name":
                        SetCustomerNameFromAliasName();
                        break;
                    case "Set Inventory Name From Alias Name":
                        SetInventoryNameFromAliasName();
                        break;
                    case "Set Place Of Supply From GSTIN":
                        PopulatePlaceOfSupplyFromGSTIN();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                string error = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Fills only empty place-of-supply cells, deriving the state from the first two characters
        /// of the row's GSTIN. Existing values are never overwritten.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {                
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {                        
                        if ("Customer_GSTIN".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }
                    // The customer name column is not needed here, so only the GSTIN and
                    // place-of-supply headers are required.
                    if (customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int j = actualDataStartRow; j < rowCount; j++)
                        {
                            string customerGstIn = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, customerGstInColumnIndex].Value;
                            string placeOfSupply = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, placeOfSupplyColumnIndex].Value;

                            // The Length >= 2 check keeps Substring(0, 2) from throwing on a
                            // one-character GSTIN. For example, a GSTIN of "X" is skipped, while a
                            // longer GSTIN yields the key made of its first two characters.
                            if (string.IsNullOrWhiteSpace(placeOfSupply) && !string.IsNullOrWhiteSpace(customerGstIn) && customerGstIn.Length>=2)
                            {
                                string stateCode = customerGstIn.Substring(0, 2);
                                // The state map is rebuilt for every qualifying row. A code absent
                                // from the map leaves the cell empty.
                                Dictionary<string, string> stateAndGstInMap = new GstInUtility().GetStateAndGstNumberMap();
                                if (stateAndGstInMap.ContainsKey(stateCode))
                                {
                                    placeOfSupply = stateAndGstInMap[stateCode];
                                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, placeOfSupplyColumnIndex);    
                                }                                
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces each Inventory_Name cell with the value stored for it in InventoryAliasNameMap.
        /// The current cell text is the key, and the mapped value becomes the new text.
        /// </summary>
        private void SetInventoryNameFromAliasName()
        {
            try
            {
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < columnCount; i++)
                    {
                        // Only the first Inventory_Name header is used; the loop breaks on the
                        // first match.
                        if ("Inventory_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            inventoryNameColumnIndex = i + 1;
                            break;
                        }
                    }
                    if (inventoryNameColumnIndex != -1)
                    {
                        // The alias map loads lazily from the business layer on first use, and
                        // again whenever it is empty. An empty result leaves the sheet untouched.
                        if (InventoryAliasNameMap == null || !InventoryAliasNameMap.Any())
                        {
                            PopulateInventoryNameAliasNameMap();
                        }
                        if (InventoryAliasNameMap != null && InventoryAliasNameMap.Any())
                        {
                            for (int j = actualDataStartRow; j < rowCount; j++)
                            {
                                string inventoryName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, inventoryNameColumnIndex].Value;

                                if (InventoryAliasNameMap.ContainsKey(inventoryName))
                                {
                                    string inventoryAliasName = InventoryAliasNameMap[inventoryName];
                                    // A blank mapped value leaves the original name in place
                                    // rather than clearing the cell.
                                    if (!string.IsNullOrWhiteSpace(inventoryAliasName))
                                    {
                                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, inventoryNameColumnIndex].Value = inventoryAliasName;
                                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, inventoryNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
                // The success message is shown even when the column or map was missing and nothing
                // changed.
                ShowSuccessMessage("Inventory Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name from alias name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Replaces InventoryAliasNameMap with a fresh load from the inventory business layer;
        /// failures are logged and rethrown to the caller.
        /// </summary>
        private void PopulateInventoryNameAliasNameMap()
        {
            try
            {
                InventoryAliasNameMap = new InventoryBL().GetInventoryNameWithAliasName();
            }
            catch(Exception ex) 
            { 
                _logger.Error("Exception while populatig inventory name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Replaces CustomerAliasNameMap with the sales-party ledgers and their aliases from the
        /// ledger business layer; failures are logged and rethrown.
        /// </summary>
        private void PopulateCustomerAliasNameMap()
        {
            try
            {
                CustomerAliasNameMap = new LedgerBL().GetSalesPartyNameLedgersWithAliasName();                   
            }
            catch (Exception ex)
            {                
                _logger.Error("Exception while populatig customer name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Mirrors the inventory alias action for the Customer_Name column: the first matching
        /// header is used, the alias map is loaded when null or empty, and each cell whose text is
        /// a key is replaced by its non-blank mapped value.
        /// </summary>
        private void SetCustomerNameFromAliasName()
        {
            try
            {
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                
                if (rowCount > 0)
                {
                    int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = i + 1;
                            break;
                        }
                    }
                    if (customerNameColumnIndex != -1)
                    {
                        if (CustomerAliasNameMap == null || !CustomerAliasNameMap.Any())
                        {
                            PopulateCustomerAliasNameMap();
                        }
                        if (CustomerAliasNameMap != null && CustomerAliasNameMap.Any())
                        {
                            for (int j = actualDataStartRow; j < rowCount; j++)
                            {
                                string customerName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, customerNameColumnIndex].Value;

                                if (CustomerAliasNameMap.ContainsKey(customerName))
                                {
                                    string AliasName = CustomerAliasNameMap[customerName];
                                    if (!string.IsNullOrWhiteSpace(AliasName))
                                    {
                                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[j, customerNameColumnIndex].Value = AliasName;
                                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                    
                }
                // As with inventory names, this message appears whether or not any cell changed.
                ShowSuccessMessage("Customer Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name from alias name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Each click advances to the next cell carrying a validation comment; errors are shown to
        /// the user rather than rethrown.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                string error = "Exception while showing validation errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Moves the validation cursor back to the top-left cell, row 1 and column 1.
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
        /// Steps a stored cursor through the used range, row by row and left to right, to the next
        /// cell that has a comment. It selects that cell and leaves the cursor just past it, so
        /// repeated calls visit each flagged cell in turn.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                bool errorFound = false;

                // The scan resumes from the stored row and column instead of the top, which is
                // what lets each click find the next error rather than the same one.
                for (int i = currentRowValidationIndex; i <= rowCount; i++)
                {
                    for (int j = currentColumnValidationIndex; j <= columnCount; j++)
                    {
                        //Move cursor to next cell containing comment
                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, j].Comment != null)
                        {
                            // The position is saved so the selection below and the next call both
                            // start from this cell.
                            errorFound = true;
                            currentRowValidationIndex = i;
                            currentColumnValidationIndex = j;
                            break;
                        }
                    }

                    if (errorFound)
                    {
                        break;
                    }

                    // Reached when a row had no comment. The reset sets the column to 1 so the
                    // next row is scanned from its first cell; the row field also becomes 1, but
                    // the loop keeps its own counter i. For example, with comments at (3,2) and
                    // (5,4), the first call stops at (3,2) and leaves column 3. The second call
                    // finds nothing further in row 3, resets, scans row 4 from column 1, then
                    // finds (5,4).
                    ResetRowAndColumnValidationIndex();
                }

                // After a full scan with no hit, every row has reset the cursor to (1,1), so the
                // next click starts again from the top. With an empty used range the cursor is
                // left where it was.
                if (errorFound)
                {
                    creditNotesWithInventorySpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(currentRowValidationIndex, currentColumnValidationIndex); 
                    // Advancing the column keeps the next call from matching the cell just shown.
                    currentColumnValidationIndex++;
                }
                else
                {
                    ShowSuccessMessage("There are no more validation errors.");                    
                }
            }
            catch (Exception ex)
            {
                string error = "Exception while showing errors. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the base form then
            // releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 
    }
}
