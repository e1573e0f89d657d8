/*
 * Checks and tidies the journal-with-inventory spreadsheet before its rows are uploaded into
 * Tally. Each method finds columns by reading header text from row index 0 and stores one-based
 * column numbers in fields that other methods share. Data rows start at actualDataStartRow. Errors
 * are shown by adding a comment to the cell and invalidating it so the grid redraws it.
 * ValidateInputDataAndSetError runs three further checks, then per-row checks, and collects
 * unknown items, units, godowns and cost centres into lists. The trim, rounding and amount helpers
 * rewrite cell values in place and report exceptions to the user instead of rethrowing them, while
 * the validation methods log and rethrow.
 */
using BusinessEntity;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    public partial class JournalWithInventoryByRowForm : Form
    {
        #region Private members
        /// <summary>
        /// Highlights input ledgers whose names do not exist in Tally.
        /// </summary>
        private void HighlightMissingLedgerName()
        {
            // Any exception from the spreadsheet calls is logged and then rethrown, so the caller
            // must handle the failure.
            try
            {
                // The grid's RowCount sets the upper bound of the row scan below, and that bound
                // is exclusive.
                int usedRowCount = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (usedRowCount > 0)
                {
                    // The column count of the used range limits the header search and the width of
                    // the blank-row test.
                    int maxCol = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int colIndex = 0; colIndex < maxCol; colIndex++)
                    {
                        // Headers are read from row index 0 using the zero-based Rows and Columns
                        // collections. StartsWith means a header such as "Ledger_Name_2" also
                        // matches. The first matching column wins because of the break.
                        if (this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText.StartsWith("Ledger_Name"))
                        {
                            // Range[row, col] is one-based while Columns[colIndex] is zero-based,
                            // hence the +1. For example, a header in the third column (colIndex 2)
                            // is stored as 3.
                            ledgerNameColumnIndex = colIndex + 1;
                            break;
                        }
                    }

                    // Checking proceeds only when the column is known and a ledger list is stored
                    // under the "ALL" key. Otherwise no comments are added or removed.
                    if (ledgerNameColumnIndex != -1 && this.ledgersMap.ContainsKey("ALL"))
                    {
                        List<Ledger> ledgersInTallyForBranch = this.ledgersMap["ALL"];
                        // Despite its name, colIndex walks rows here, from actualDataStartRow up
                        // to RowCount - 1.
                        for (int colIndex = actualDataStartRow; colIndex < usedRowCount; colIndex++)
                        {
                            // A fully blank row is skipped rather than ending the loop, so rows
                            // after a gap are still checked.
                            if (!this.journalWithInventorySpreadSheet.ActiveSheet.Range[colIndex, 1, colIndex, maxCol].IsBlank)
                            {

                                string ledgerInCell = this.journalWithInventorySpreadSheet.ActiveSheet.Range[colIndex, ledgerNameColumnIndex].Value;
                                bool inputLedgerExists = false;
                                foreach (Ledger ledger in ledgersInTallyForBranch)
                                {
                                    // A blank cell counts as existing on the first list entry, so
                                    // an empty ledger cell is not flagged as long as the list has
                                    // at least one entry. Otherwise the comparison is
                                    // case-insensitive through ToUpper, and null entries or
                                    // entries with blank names are passed over. For example,
                                    // "cash" in the cell matches a ledger named "Cash".
                                    if (string.IsNullOrWhiteSpace(ledgerInCell) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && ledgerInCell.ToUpper().Equals(ledger.Name.ToUpper())))
                                    {
                                        inputLedgerExists = true;
                                        break;
                                    }
                                }
                                if (!inputLedgerExists)
                                {
                                    // The row is flagged by attaching a comment to the ledger
                                    // cell. InvalidateCell makes the grid repaint that cell so the
                                    // marker shows.
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[colIndex, ledgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(colIndex, ledgerNameColumnIndex);
                                }
                                else if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[colIndex, ledgerNameColumnIndex].Comment != null)
                                {
                                    // A row that now matches loses any comment left by an earlier
                                    // pass, so a corrected cell stops showing the old marker.
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[colIndex, ledgerNameColumnIndex].Comment.Remove();
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(colIndex, ledgerNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while highlighting missing ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This method valides input data whether input file has valid data which is to be uploaded into Tally
        /// </summary>
        /// <param name="errorMessage">erro message if any</param>
        /// <returns>True or false</returns>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                // isValid starts true and is only ever set to false, so any failing check keeps
                // the result false. errorMessage holds the text of the last failing check.
                bool isValid = true;
                errorMessage = string.Empty;
                // Resetting these indexes to -1 before the header scan means a column absent from
                // the current sheet stays -1 and blocks the per-row checks below.
                statusColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                godownNameColumnIndex = -1;
                costCentreColumnIndex = -1;
                debitAmountColumnIndex = -1;
                creditAmountColumnIndex = -1;
                // Returns false before any check runs when the grid has fewer than
                // actualDataStartRow - 1 rows. For example, if actualDataStartRow were 3, a
                // one-row grid would fail here.
                if (journalWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Journal sheet is invalid and has does not have column values.";
                    return false;
                }
                int usedRowCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // An empty used range counts as valid, with an empty message, and no checks run.
                if (usedRowCount == 0)
                {
                    return isValid;
                }
                // All three checks are called even after one fails, so each can mark its own
                // cells. Their messages overwrite one another, so a failing control check leaves
                // the credit/debit sum message.
                if (!this.ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isValid = false;
                }
                if (!this.ValidationInputCostCentres())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isValid = false;
                }
                if (!this.SetAndHighlightControlCheck())
                {
                    errorMessage = "Sum Of Credit and Debit Amount should be 0.";
                    isValid = false;
                }


                // The used-range row count sets the last row the per-row loop visits, and that
                // bound is inclusive.
                int usedRowCountForSecondSheet = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int maxColForSecondSheet = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Matching here is exact and case-sensitive, unlike the StartsWith match in
                // HighlightMissingLedgerName. There is no break, so if a header appears twice, the
                // later column is the one stored.
                for (int colIndex = 0; colIndex < maxColForSecondSheet; colIndex++)
                {
                    if ("Status".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        statusColumnIndex = colIndex + 1;
                    }
                    if ("StatusComments".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        statusCommentsColumnIndex = colIndex + 1;
                    }
                    if ("Date".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        dateColumnIndex = colIndex + 1;
                    }
                    if ("Ledger_Name".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        ledgerNameColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Amount".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Rate".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Qty".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Name".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_UOM".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = colIndex + 1;
                    }
                    else if ("Godown_Name".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        godownNameColumnIndex = colIndex + 1;
                    }
                    else if ("Cost_Centre".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        costCentreColumnIndex = colIndex + 1;
                    }
                    if ("HSN_Code".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        hsnCodeColumnIndex = colIndex + 1;
                    }
                    if ("Debit_Amount".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        debitAmountColumnIndex = colIndex + 1;
                    }
                    if ("Credit_Amount".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        creditAmountColumnIndex = colIndex + 1;
                    }
                }

                // The per-row checks run only when all fourteen columns were found. If any one is
                // missing, they are skipped without a message, and the result reflects only the
                // three checks above.
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1 && dateColumnIndex != -1 && ledgerNameColumnIndex != -1
                    && inventoryAmountColumnIndex != -1 && inventoryNameColumnIndex != -1 && inventoryUnitOfMeasurementColumnIndex != -1 && inventoryQtyColumnIndex != -1
                    && inventoryRateColumnIndex != -1 && godownNameColumnIndex != -1 && costCentreColumnIndex != -1 && hsnCodeColumnIndex != -1 && debitAmountColumnIndex != -1 && creditAmountColumnIndex != -1)
                {
                    //Check for status.

                    for (int rowIndex = actualDataStartRow; rowIndex < usedRowCountForSecondSheet + 1; rowIndex++)
                    {
                        // The loop stops at the first pair of consecutive blank rows. A single
                        // blank row is skipped and checking resumes after it. For example, if row
                        // 10 is blank and row 11 has data, the two-row range is not blank, so row
                        // 11 is still checked. On the last row the pair test is false, so a blank
                        // last row is simply passed over.
                        if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, maxColForSecondSheet].IsBlank
                            && (rowIndex + 1 < usedRowCountForSecondSheet + 1 && this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex + 1, maxColForSecondSheet].IsBlank))
                        {
                            break;
                        }
                        else if (!this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, maxColForSecondSheet].IsBlank)
                        {
                            //Check Status
                            string status = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                            // Status must be blank or exactly "NotStarted", case-sensitive. Any
                            // other text, such as "notstarted" or "Done", is flagged.
                            if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                            {
                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }

                            //Check Date blank
                            string date = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, dateColumnIndex].DisplayText;

                            // Only a blank date is flagged here. The text is not parsed as a date.
                            if (string.IsNullOrWhiteSpace(date))
                            {
                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, dateColumnIndex].AddComment().Text = "Kindly provide valid date.";
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, dateColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }

                            //Check Ledger name blank
                            string ledgerName = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].DisplayText;

                            // Only emptiness is tested in this loop. Whether the name exists in
                            // Tally is not checked here.
                            if (string.IsNullOrWhiteSpace(ledgerName))
                            {
                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, ledgerNameColumnIndex].AddComment().Text = "Kindly select valid ledger name.";
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerNameColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }

                            // Every cell in this loop is read through DisplayText, the text as the
                            // grid shows it, not the raw value.
                            string inventoryNameCellValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText;
                            string inventoryUOMCellValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                            string hsnCode = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].DisplayText;
                            string godownValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, godownNameColumnIndex].DisplayText;
                            string costCentreValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, costCentreColumnIndex].DisplayText;

                            // A probe item is built from the name, the unit, an empty string and
                            // zero, and then given the HSN code. List.Contains compares using
                            // StockItem's Equals, so which of these fields must match is decided
                            // there.
                            StockItem stockItem = new StockItem(inventoryNameCellValue, inventoryUOMCellValue, string.Empty, 0.0M);
                            stockItem.HSNCode = hsnCode;
                            // Rows with a blank inventory name skip the stock-item check entirely.
                            if (!string.IsNullOrWhiteSpace(inventoryNameCellValue) && !stockItems.Contains(stockItem))
                            {
                                // Each failing row appends to invalidInventoryItems, so a name
                                // repeated on three rows is added three times.
                                invalidInventoryItems.Add(stockItem);
                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }

                            // The unit must match an entry in units exactly, including case.
                            // ToList builds a fresh list for every row that has a unit.
                            if (!string.IsNullOrWhiteSpace(inventoryUOMCellValue) && !units.ToList().Contains(inventoryUOMCellValue))
                            {
                                invalidInventoryUnits.Add(inventoryUOMCellValue);
                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory Unit does not exists in tally.";
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }

                            if (!string.IsNullOrWhiteSpace(godownValue))
                            {
                                // The godown name list is rebuilt from Godowns for each row. When
                                // Godowns is null the list stays empty, so any non-blank godown is
                                // flagged.
                                List<string> godowns = new List<string>();
                                if (Godowns != null)
                                {
                                    godowns.AddRange(Godowns.Select(g => g.Name).ToList());
                                }

                                // The godown match is exact and case-sensitive. Each failing row
                                // appends its value to invalidGodowns, duplicates included.
                                if (!godowns.Contains(godownValue))
                                {
                                    invalidGodowns.Add(godownValue);
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, godownNameColumnIndex].AddComment().Text = "Kindly provide valid Godown name.";
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, godownNameColumnIndex);
                                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                    isValid = false;
                                }
                            }

                            if (!string.IsNullOrWhiteSpace(costCentreValue))
                            {
                                // Cost centre names are rebuilt per row in the same way. A null
                                // CostCentres leaves the list empty, so every non-blank cost
                                // centre is flagged.
                                List<string> CostCentreNames = new List<string>();
                                if (CostCentres != null)
                                {
                                    CostCentreNames.AddRange(CostCentres.Select(g => g.Name).ToList());
                                }

                                if (!CostCentreNames.Contains(costCentreValue))
                                {
                                    invalidCostCentres.Add(costCentreValue);
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, costCentreColumnIndex].AddComment().Text = "Kindly select valid cost centre name.";
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, costCentreColumnIndex);
                                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                    isValid = false;
                                }
                            }

                            // A row with an inventory name must also name a godown. When both are
                            // present, the godown was already checked against Godowns above.
                            if (!string.IsNullOrWhiteSpace(inventoryNameCellValue) && string.IsNullOrWhiteSpace(godownValue))
                            {
                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, godownNameColumnIndex].AddComment().Text = "Kindly provide valid Godown name.";
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, godownNameColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }

                            // A blank or unparsable amount leaves the TryParse result at zero, so
                            // text such as "abc" is treated as 0. Parsing follows the current
                            // culture.
                            Decimal debitAmount = 0.0M;
                            Decimal creditAmount = 0.0M;

                            string debitAmountCellValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, debitAmountColumnIndex].DisplayText;
                            string creditAmountCellValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, creditAmountColumnIndex].DisplayText;
                            string inventoryAmountCellValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].DisplayText;
                            Decimal.TryParse(debitAmountCellValue, out debitAmount);
                            Decimal.TryParse(creditAmountCellValue, out creditAmount);
                            Decimal inventoryAmount = 0.0M;
                            Decimal.TryParse(inventoryAmountCellValue, out inventoryAmount);

                            // For an inventory row with debit 0, the inventory amount must equal
                            // the credit. For example, debit 0, credit 150 and inventory 150
                            // passes, while inventory 140 flags both the credit and inventory
                            // cells.
                            if (!string.IsNullOrWhiteSpace(inventoryNameCellValue) && Decimal.Zero.Equals(debitAmount) && inventoryAmount != creditAmount)
                            {
                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, creditAmountColumnIndex].AddComment().Text = "Credit Amount and Inventory Amount are not matching.";
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditAmountColumnIndex);
                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].AddComment().Text = "Credit Amount and Inventory Amount are not matching.";
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }
                            // This is the mirror check for rows with credit 0. When debit and
                            // credit are both 0, both checks apply and any non-zero inventory
                            // amount fails them. When both are non-zero, neither check applies.
                            if (!string.IsNullOrWhiteSpace(inventoryNameCellValue) && Decimal.Zero.Equals(creditAmount) && inventoryAmount != debitAmount)
                            {
                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, debitAmountColumnIndex].AddComment().Text = "Debit Amount and Inventory Amount are not matching.";
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitAmountColumnIndex);

                                this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].AddComment().Text = "Debit Amount and Inventory Amount are not matching.";
                                this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }
                        }
                    }
                }
                // When headers were missing, this returns whatever the three earlier checks
                // decided.
                return isValid;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Only "Inventory_Name", "Inventory_UOM" and "Invoice_Number" are recognised. Any other
        /// name leaves columnIndex at -1 and no cell changes. The column is found by exact header
        /// text in row index 0.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                int usedRowCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (usedRowCount == 0)
                {
                    return;
                }
                // A blank column name returns without touching the sheet.
                if (String.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }
                int maxColForSecondSheet = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int colIndex = 0; colIndex < maxColForSecondSheet; colIndex++)
                {
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        columnIndex = colIndex + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        columnIndex = colIndex + 1;
                        break;
                    }
                    else if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        columnIndex = colIndex + 1;
                        break;
                    }
                }
                if (columnIndex != -1)
                {
                    // Rows are scanned up to the grid RowCount inclusive and stop at the first
                    // fully blank row, so rows after a gap are not trimmed.
                    int usedRowCountForSecondSheet = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;

                    for (int rowIndex = actualDataStartRow; rowIndex < usedRowCountForSecondSheet + 1; rowIndex++)
                    {
                        if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, maxColForSecondSheet].IsBlank)
                        {
                            break;
                        }

                        // The variable holds whichever of the three columns was chosen, not only
                        // the inventory name.
                        var inventoryNameValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (inventoryNameValue != null)
                        {
                            // Value is overwritten with the trimmed display text, so the cell then
                            // holds the shown text. For example, "  Steel Rod " becomes "Steel
                            // Rod".
                            this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = inventoryNameValue.Trim();
                            this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown to the user but not rethrown, so the caller
                // carries on.
                var errorMessage = "Exception while triming inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Only "Inventory_Qty", "Inventory_Rate" and "Discount" are recognised, matched by exact
        /// header text. Any other name leaves columnIndex at -1 and nothing is rewritten.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {
                int usedRowCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (usedRowCount == 0)
                {
                    return;
                }
                int maxColForSecondSheet = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int colIndex = 0; colIndex < maxColForSecondSheet; colIndex++)
                {
                    if (columnName.Equals("Inventory_Qty") && "Inventory_Qty".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        columnIndex = colIndex + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        columnIndex = colIndex + 1;
                        break;
                    }
                    else if (columnName.Equals("Discount") && "Discount".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        columnIndex = colIndex + 1;
                        break;
                    }
                }
                if (columnIndex != -1)
                {
                    // The scan runs from actualDataStartRow up to the grid RowCount inclusive and
                    // ends at the first fully blank row.
                    int usedRowCountForSecondSheet = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;

                    for (int rowIndex = actualDataStartRow; rowIndex < usedRowCountForSecondSheet + 1; rowIndex++)
                    {
                        if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, maxColForSecondSheet].IsBlank)
                        {
                            break;
                        }

                        var value = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        // A row is processed when either its raw value or its displayed text is
                        // non-blank. Cells blank in both are left untouched rather than set to 0.
                        if (!string.IsNullOrWhiteSpace(this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value) || !string.IsNullOrWhiteSpace(value))
                        {
                            //Inventory qty is not rounded off.
                            decimal number = 0;
                            // The quantity is only normalised. GetDecimalCellValue returns the
                            // parsed number unchanged, so 3.14159 stays 3.14159, and an unparsable
                            // quantity is written back as "0".
                            if ("Inventory_Qty".Equals(columnName))
                            {
                                number = this.GetDecimalCellValue(rowIndex, columnIndex);
                            }
                            else
                            {
                                // Rate and discount go through RoundingCellValue with 2 decimal
                                // places, and the number it returns is what gets written to the
                                // cell.
                                number = this.RoundingCellValue(rowIndex, columnIndex, 2);
                            }
                            // The result is written as text formatted by decimal.ToString in the
                            // current culture, replacing whatever the cell held.
                            this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = number.ToString();
                            this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown to the user but not rethrown.
                var errorMessage = "Exception while rounding off inventory qty. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// The raw Value is tried first, then DisplayText, and 0 is returned when neither parses.
        /// For example, a blank Value with display "7.5" gives 7.5, and "n/a" in both gives 0.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal amount = 0.0M;
                if (decimal.TryParse(this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out amount))
                {
                    return amount;
                }
                else
                {
                    decimal.TryParse(this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out amount);
                }
                return amount;
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown. RoundOffColumn's catch then reports it to
                // the user.
                this._logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populate Inventory column index
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                // The width comes from UsedRange.Columns here, rather than from a row of the used
                // range. Headers are read from row index 0 and matched exactly.
                int maxColForSecondSheet = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colIndex = 0; colIndex < maxColForSecondSheet; colIndex++)
                {
                    if ("Inventory_Name".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        // A field whose header is not found keeps whatever value it already held,
                        // because this method does not reset it to -1.
                        inventoryNameColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_UOM".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Amount".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Qty".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Rate".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = colIndex + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating inventory index. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Calculate inventory amount
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                int usedRowCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (usedRowCount == 0)
                {
                    return;
                }
                int maxCol = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The inventory column fields must be filled before the check below. Only the
                // quantity and rate columns are required for the loop.
                PopulateInventoryIndex();

                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    int usedRowCountForSecondSheet = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;

                    // Rows run from actualDataStartRow up to the grid RowCount inclusive and stop
                    // at the first fully blank row.
                    for (int rowIndex = actualDataStartRow; rowIndex < usedRowCountForSecondSheet + 1; rowIndex++)
                    {
                        if (this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, maxCol].IsBlank)
                        {
                            break;
                        }

                        string inventoryQtyValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].DisplayText;
                        string inventoryRateValue = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].DisplayText;
                        // A blank rate or quantity counts as zero. For example, a row with a rate
                        // but no quantity gets amount 0.
                        if (string.IsNullOrWhiteSpace(inventoryRateValue))
                        {
                            inventoryRateValue = "0.00";
                        }
                        if (string.IsNullOrWhiteSpace(inventoryQtyValue))
                        {
                            inventoryQtyValue = "0.00";
                        }
                        decimal inventoryQty;
                        decimal inventoryRate;
                        // If either text fails to parse, for example "ten", the row's amount cell
                        // is left as it was.
                        if (decimal.TryParse(inventoryQtyValue, out inventoryQty) && decimal.TryParse(inventoryRateValue, out inventoryRate))
                        {
                            // The amount is quantity times rate. For example, quantity 4 and rate
                            // 12.5 give 50.0, which is written as text and then passed to
                            // RoundingCellValue with 2 places.
                            decimal totalInventoryAmount = inventoryQty * inventoryRate;
                            this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = totalInventoryAmount.ToString();
                            this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                            // The value RoundingCellValue returns is not used here.
                            this.RoundingCellValue(rowIndex, inventoryAmountColumnIndex, 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown to the user but not rethrown, so a failure on one
                // row stops the loop without reaching the caller.
                var errorMessage = "Exception while calculating inventory amount. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }
        #endregion
    }
}
