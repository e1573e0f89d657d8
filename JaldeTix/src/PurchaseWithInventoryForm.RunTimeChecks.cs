/*
 * Reacts to a finished cell edit in the purchase-with-inventory spreadsheet by re-reading the
 * header row to find columns, filling derived cells and re-checking the edited cell against the
 * ledger and stock lists the form holds. ActiveGrid_CurrentCellEndEdit drives the sequence: it
 * refreshes the column indexes with PopulateInventoryIndex, fills GSTIN and place of supply from
 * the supplier name, runs HandleRunTimeCalculations for the amount and the validations, then
 * recomputes the record count and grand total labels. Column positions live in shared fields that
 * keep their previous value when a header is not found, and several methods skip their work while
 * an index is -1. Failed checks show as cell comments, which are removed once the value validates,
 * and each cell write or comment change here is followed by InvalidateCell so the grid repaints.
 * Helpers log and rethrow, so the end-edit handler is where errors are reported to the user.
 */
using BusinessEntity;
using BusinessLayer;
using log4net;
using Syncfusion.Windows.Forms.Grid;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryForm : Form
    {
        #region Class Variables


        #endregion Class Variables

        /// <summary>
        /// Applies the per-cell work for one edited cell. Column-specific steps are chosen by
        /// comparing colIndex with the indexes PopulateInventoryIndex stores, so those indexes must
        /// be current before this runs, as ActiveGrid_CurrentCellEndEdit ensures.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                // Rows above actualDataStartRow are not data rows, so edits there trigger no
                // calculation or validation.
                if (rowIndex < actualDataStartRow)
                {
                    return;
                }

                // With an empty used range there is no row to calculate or validate.
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // An edit in the inventory name column goes to
                // ValidateInventoryNameAndPopulateInventoryUnit before
                // HighlightMissingInventoryName runs further down.
                if (colIndex.Equals(inventoryNameColumnIndex))
                {
                    ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }

                // The nested conditional tells PopulateInventoryAmountForQtyRate which of the
                // three inputs holds the new value. The branch is entered only for these three
                // columns, so the final Discount fallback is reached only for the discount column.
                if (colIndex.Equals(inventoryQtyColumnIndex) || colIndex.Equals(inventoryRateColumnIndex) || colIndex.Equals(discountColumnIndex))
                {
                    PopulateInventoryAmountForQtyRate(rowIndex, colIndex,
                        colIndex.Equals(inventoryQtyColumnIndex) ?
                        InventoryPriceColumnName.InventoryQty : colIndex.Equals(inventoryRateColumnIndex) ?
                        InventoryPriceColumnName.InventoryRate : InventoryPriceColumnName.Discount, newValue);
                }

                // Each Highlight method tests the header text in sheet row 2 of the edited column.
                // A header holds one text, so at most one of the four acts and the others return
                // without touching the cell.
                HighlightMissingSupplierName(rowIndex, colIndex, newValue);

                HighlightMissingPurchaseLedger(rowIndex, colIndex, newValue);

                HighlightMissingInventoryName(rowIndex, colIndex, newValue);

                HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);

                PopulateRunningSummary(rowIndex, colIndex, newValue);
            }
            catch (Exception ex)
            {
                // Rethrown so ActiveGrid_CurrentCellEndEdit can log it and show the message.
                _logger.Error("Exception while handling run time calculations. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs after a grid cell edit ends. Order matters: column indexes are refreshed first,
        /// supplier-derived cells are filled before the run-time checks read the row, and the
        /// record count and total labels are recomputed last from the updated sheet.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            try
            {
                // When doRunTimeChecks is false, the edit leaves derived cells, validation
                // comments and both labels as they were, and no progress bar is shown.
                if (!doRunTimeChecks)
                {
                    return;
                }

                // The progress text differs only by whether the edited column is the status or
                // status-comments column; both name the edited row index.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 1, true);
                }

                IncrementProgressBarValue(1);

                // Edits in rows above the data area skip all recalculation, including the record
                // and total labels.
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }

                // Header positions are re-read on every edit, so a column that moved or was
                // renamed is found again before any index below is used.
                PopulateInventoryIndex();

                // The edited text is taken from DisplayText, and this one string is passed to both
                // the supplier lookup and the run-time checks.
                var newValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;

                // Runs before HandleRunTimeCalculations, so the later steps see the row with GSTIN
                // and place of supply already updated.
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);

                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);

                // Both labels are recomputed from the whole sheet instead of being adjusted by the
                // edited row alone.
                SetTotalRecords();

                SetFinalTotal();

                ResetProgressBar();
            }
            catch (Exception ex)
            {
                // The rethrowing helpers end here: the error is logged and shown, and the
                // exception does not leave the grid event.
                string message = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Sums every parseable value in the Total column from actualDataStartRow through RowCount
        /// and shows it in lblTotalAmount. Blank or non-numeric cells add nothing: totals "100.50",
        /// "", "abc" and "20" give 120.50. With no grid rows the label keeps its previous text.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int totalRows = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    decimal finalTotal = 0.0M;
                    // The bound totalRows + 1 makes RowCount itself the last row read.
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        decimal total = 0.0M;
                        if (decimal.TryParse(purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value, out total))
                        {
                            finalTotal = finalTotal + total;
                        }
                    }

                    // Display formatting of the sum is left to stringUtility.GetLocalCurrencyData.
                    string formattedFinalTotal = stringUtility.GetLocalCurrencyData(finalTotal);
                    lblTotalAmount.Text = "Total Amount: " + formattedFinalTotal;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting the final total. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reports the number of rows from actualDataStartRow to the last row holding any non-blank
        /// cell, so blank rows in between are counted. With actualDataStartRow 3 and non-blank rows
        /// 3, 4 and 6, the last filled row is 6 and the label shows 6 - 3 + 1 = 4.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                var totalRows = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                var totalCols = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Starting one row above the first data row makes the count come out as 0 when
                // every data row is blank.
                int totalValidRowIndex = actualDataStartRow - 1;
                for (int record = actualDataStartRow; record < totalRows + 1; record++)
                {
                    /// <summary>
                    /// A row counts as filled if any cell from column 1 to the used column count is
                    /// non-blank.
                    /// </summary>
                    if (!purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, 1, record, totalCols].IsBlank)
                    {
                        totalValidRowIndex = record;
                    }
                }

                lblTotalRecord.Text = "Total Records: " + (totalValidRowIndex - (actualDataStartRow) + 1);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Acts only when the header in sheet row 2 of the edited column is "Purchase_Ledger_Name",
        /// and matches against the "PurchaseLedger" list. If ledgersMap has no such key, the cell
        /// and any comment on it stay unchanged.
        /// </summary>
        private void HighlightMissingPurchaseLedger(int currentRowIndex, int currentColumnIndex, string purchaseLedgerName)
        {
            try
            {
                if ("Purchase_Ledger_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (ledgersMap.ContainsKey("PurchaseLedger"))
                    {
                        var purchaseLedgerList = ledgersMap["PurchaseLedger"];

                        bool isPurchaseLedgerValid = false;

                        foreach (var ledger in purchaseLedgerList)
                        {
                            // A blank name counts as valid, but only if the loop runs: with an
                            // empty ledger list even a blank cell is flagged. Null ledgers and
                            // ledgers with blank names never match, and names compare after
                            // ToUpper, so "raw material" matches "Raw Material".
                            if (string.IsNullOrWhiteSpace(purchaseLedgerName) || ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && purchaseLedgerName.ToUpper().Equals(ledger.Name.ToUpper()))
                            {
                                isPurchaseLedgerValid = true;
                                break;
                            }
                        }

                        if (!isPurchaseLedgerValid)
                        {
                            // A failing value gets a cell comment carrying the message, and
                            // InvalidateCell repaints the cell so the comment shows.
                            var annotation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            annotation.Text = "Ledger does not exists in tally.";
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            // A valid value clears a comment left by an earlier failed check;
                            // cells with no comment are left alone.
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Acts only on the "Inventory_UOM" column, and IsValidInventoryUnit decides validity.
        /// While stockItems is null or empty nothing is checked, so an existing comment stays until
        /// stock items are available.
        /// </summary>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            try
            {
                if ("Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (stockItems != null && stockItems.Count > 0)
                    {
                        if (!IsValidInventoryUnit(inventoryUnit))
                        {
                            // Same flag-and-repaint pattern as the ledger checks, with the unit
                            // message.
                            var annotation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            annotation.Text = "Inventory unit does not exists in tally.";
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Acts only on the "Inventory_Name" column, with IsValidInventoryName deciding validity.
        /// While stockItems is null or empty no check runs and existing comments remain.
        /// </summary>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            try
            {
                if ("Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (stockItems != null && stockItems.Count > 0)
                    {
                        if (!IsValidInventoryName(inventoryName))
                        {
                            // The comment marks the name; a later valid edit of the same cell
                            // removes it in the branch below.
                            var annotation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            annotation.Text = "Inventory does not exists in tally.";
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Acts only on the "Supplier_Name" column and matches the edited text against the
        /// "PurchasePartyNameLedgers" list with the same rules as the purchase ledger check:
        /// case-insensitive, blank accepted only when the list is non-empty.
        /// </summary>
        private void HighlightMissingSupplierName(int currentRowIndex, int currentColumnIndex, string supplierName)
        {
            try
            {
                if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                    {
                        var purchasePartyLedgerList = ledgersMap["PurchasePartyNameLedgers"];

                        bool isSupplierNameValid = false;

                        foreach (var ledger in purchasePartyLedgerList)
                        {
                            // Null entries and ledgers with blank names are passed over, so only a
                            // real name can validate a non-blank supplier.
                            if (string.IsNullOrWhiteSpace(supplierName) || ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && supplierName.ToUpper().Equals(ledger.Name.ToUpper()))
                            {
                                isSupplierNameValid = true;
                                break;
                            }
                        }

                        if (!isSupplierNameValid)
                        {
                            var annotation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            annotation.Text = "Ledger does not exists in tally.";
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks the purchase ledger cell of every filled data row at once. It first stores the
        /// Purchase_Ledger_Name column in purchaseLedgerNameColumnIndex; when no header matches,
        /// the field keeps its earlier value, and the -1 test below stops the row loop only if it
        /// was never set.
        /// </summary>
        private void HighlightMissingPurchaseLedgerName()
        {
            try
            {
                var totalRows = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    var totalCols = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // colCount is zero-based within the row's Columns, so colCount + 1 is the
                    // one-based index used with Range. If two headers match, the later column
                    // wins.
                    for (int colCount = 0; colCount < totalCols; colCount++)
                    {
                        if ("Purchase_Ledger_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                        {
                            purchaseLedgerNameColumnIndex = colCount + 1;
                        }
                    }

                    if (purchaseLedgerNameColumnIndex != -1 && ledgersMap.ContainsKey("PurchaseLedger"))
                    {
                        var purchaseLedgerList = ledgersMap["PurchaseLedger"];
                        // Rows checked run from actualDataStartRow up to RowCount - 1.
                        for (int record = actualDataStartRow; record < totalRows; record++)
                        {
                            /// <summary>
                            /// Fully blank rows are skipped, so an empty row's ledger cell is never
                            /// flagged.
                            /// </summary>
                            if (!purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, 1, record, totalCols].IsBlank)
                            {
                                var purchaseLedgerName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, purchaseLedgerNameColumnIndex].Value;
                                bool isPurchaseLedgerValid = false;

                                foreach (var ledger in purchaseLedgerList)
                                {
                                    // Same rule as the single-cell check: blank is valid only with
                                    // a non-empty list, and names match regardless of case.
                                    if (string.IsNullOrWhiteSpace(purchaseLedgerName) || ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && purchaseLedgerName.ToUpper().Equals(ledger.Name.ToUpper()))
                                    {
                                        isPurchaseLedgerValid = true;
                                        break;
                                    }
                                }

                                if (!isPurchaseLedgerValid)
                                {
                                    // Each invalid row gets the comment on its ledger cell and is
                                    // repainted on its own.
                                    var annotation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, purchaseLedgerNameColumnIndex].AddComment();
                                    annotation.Text = "Ledger does not exists in tally.";
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(record, purchaseLedgerNameColumnIndex);
                                }
                                else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, purchaseLedgerNameColumnIndex].Comment != null)
                                {
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, purchaseLedgerNameColumnIndex].Comment.Remove();
                                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(record, purchaseLedgerNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks the supplier cell of every filled data row. The column index is found the same
        /// way as in HighlightMissingPurchaseLedgerName and kept in supplierNameColumnIndex.
        /// </summary>
        private void HighlightMissingSupplierNames()
        {
            try
            {
                var totalRows = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    var totalCols = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int colCount = 0; colCount < totalCols; colCount++)
                    {
                        if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                        {
                            supplierNameColumnIndex = colCount + 1;
                        }
                    }

                    // Rows are checked only when a Supplier_Name column index has been set, now or
                    // earlier.
                    if (supplierNameColumnIndex != -1)
                    {
                        for (int record = actualDataStartRow; record < totalRows; record++)
                        {
                            if (!purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, 1, record, totalCols].IsBlank)
                            {
                                var supplierName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, supplierNameColumnIndex].Value;
                                // Here the "PurchasePartyNameLedgers" key is tested per row; when
                                // it is missing, every row is skipped and existing comments stay.
                                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                                {
                                    var purchasePartyLedgerList = ledgersMap["PurchasePartyNameLedgers"];
                                    bool isSupplierNameValid = false;

                                    foreach (var ledger in purchasePartyLedgerList)
                                    {
                                        if (string.IsNullOrWhiteSpace(supplierName) || ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && supplierName.ToUpper().Equals(ledger.Name.ToUpper()))
                                        {
                                            isSupplierNameValid = true;
                                            break;
                                        }
                                    }

                                    if (!isSupplierNameValid)
                                    {
                                        var annotation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, supplierNameColumnIndex].AddComment();
                                        annotation.Text = "Ledger does not exists in tally.";
                                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(record, supplierNameColumnIndex);
                                    }
                                    else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, supplierNameColumnIndex].Comment != null)
                                    {
                                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[record, supplierNameColumnIndex].Comment.Remove();
                                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(record, supplierNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes the row's inventory amount after qty, rate or discount is edited, only once
        /// all four column indexes are known. The edited value is re-read from the cell instead of
        /// taken from newValue, and text that does not parse becomes 0 because both readers return
        /// 0 when nothing parses.
        /// </summary>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, InventoryPriceColumnName inventoryPriceColumnName, string newValue)
        {
            try
            {
                if (inventoryRateColumnIndex != -1 && inventoryQtyColumnIndex != -1 && discountColumnIndex != -1 && inventoryAmountColumnIndex != -1)
                {
                    var inventoryQty = string.Empty;
                    var inventoryRate = string.Empty;
                    var discount = string.Empty;

                    decimal roundedValue = 0.0M;

                    // Quantity is read without rounding, while rate and discount go through
                    // RoundingCellValue, which may rewrite the edited cell to two decimal places
                    // before it is used.
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        roundedValue = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        roundedValue = RoundingCellValue(currentRowIndex, currentColumnIndex, 2);
                    }

                    // newValue now holds the parsed number; an edited rate of "abc" has become
                    // "0", giving an amount of 0.
                    newValue = roundedValue.ToString();

                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryRate))
                    {
                        inventoryRate = newValue;
                        // The two values not being edited are read as displayed text from the same
                        // row.
                        inventoryQty = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        discount = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        inventoryQty = newValue;
                        inventoryRate = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.Discount))
                    {
                        inventoryQty = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        inventoryRate = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = newValue;
                    }

                    // Blank neighbouring cells count as zero: a blank discount means no discount,
                    // and a blank qty or rate gives an amount of 0.
                    if (string.IsNullOrWhiteSpace(inventoryRate))
                    {
                        inventoryRate = "0.00";
                    }

                    if (string.IsNullOrWhiteSpace(inventoryQty))
                    {
                        inventoryQty = "0.00";
                    }

                    if (string.IsNullOrWhiteSpace(discount))
                    {
                        discount = "0.00";
                    }

                    decimal inventoryQtyValue = 0.0M;
                    decimal inventoryRateValue = 0.0M;
                    decimal discountValue = 0.0M;

                    // If any of the three strings fails to parse, e.g. a neighbour holding "abc",
                    // the amount cell is left as it was.
                    if (decimal.TryParse(inventoryQty, out inventoryQtyValue) && decimal.TryParse(inventoryRate, out inventoryRateValue) && decimal.TryParse(discount, out discountValue))
                    {
                        // Discount is a percentage: qty 3, rate 250.00 and discount 10 give 3 ×
                        // 250.00 × 0.90 = 675.00. Discount 100 gives 0, and a discount above 100
                        // gives a negative amount.
                        var inventoryAmountValue = inventoryQtyValue * inventoryRateValue * ((100 - discountValue) / 100);
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = inventoryAmountValue.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);
                        // The product can have more than two decimals; this rounds it in the cell,
                        // e.g. qty 1.5 and rate 10.33 give 15.495, stored as 15.50 because
                        // midpoints round away from zero.
                        RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex, 2);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory amount based on qty and rate. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the GSTIN and place-of-supply cells of the row when the supplier name column is
        /// edited. The exact edited text is the key into SupplierNameToGSTINMap; a blank name, an
        /// unknown key or a null entry clears both cells, so a previous supplier's GSTIN and state
        /// do not remain beside a changed name.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromSupplierName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (supplierNameColumnIndex.Equals(colIndex))
                {
                    if (!string.IsNullOrWhiteSpace(newValue) && SupplierNameToGSTINMap.ContainsKey(newValue) && SupplierNameToGSTINMap[newValue] != null)
                    {
                        var supplierGSTIN = string.Empty;
                        var placeOfSupplyData = string.Empty;

                        var ledger = SupplierNameToGSTINMap[newValue];
                        supplierGSTIN = ledger.PartyGSTIN;
                        placeOfSupplyData = ledger.State;

                        // Each target cell receives the ledger's value when it is non-blank and is
                        // emptied otherwise, so whitespace-only data ends up as an empty cell.
                        if (!string.IsNullOrWhiteSpace(supplierGSTIN))
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = supplierGSTIN;
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }
                        else
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(placeOfSupplyData))
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupplyData;
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating gstIn and place of supply from supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true when s is blank, has no '.', or has at most two characters after the first
        /// '.'. "12.345" gives 6 - 2 - 1 = 3, so false; "12.5" gives 1, so true. The limit is
        /// always two places, whatever decimalPoints RoundingCellValue was given.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }

                return ((s.Length - s.IndexOf(".")) - 1) <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Tries Value first, then DisplayText; when neither parses the result is 0, since a failed
        /// TryParse sets its out value to zero. The cell itself is never changed, which is why
        /// edited quantities keep all their decimals.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal returnValue = 0.0M;
                if (decimal.TryParse(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out returnValue))
                {
                    return returnValue;
                }
                decimal.TryParse(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out returnValue);
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the cell as a number, rounds it in the cell when it has more than two decimals,
        /// and returns the number. Rounding is away from zero, so 2.345 becomes 2.35 where the
        /// default even rounding would give 2.34.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal value = 0.0M;

                //RecordType is String/Double
                var cellValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // First pass uses Value; a failed parse leaves value at 0, and a parsed value with
                // two decimals or fewer is kept as is.
                if (decimal.TryParse(cellValue, out value))
                {
                    if (!HasValidDecimal(cellValue))
                    {
                        value = Math.Round(value, decimalPoints, MidpointRounding.AwayFromZero);
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }

                //recordType is General
                var cellValueGeneral = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // The value returned comes from this second parse. If DisplayText does not parse,
                // the value from the first parse is returned.
                if (!decimal.TryParse(cellValueGeneral, out _))
                {
                    return value;
                }
                // The second pass covers cells whose Value does not parse but whose shown text
                // does, rounding and writing back under the same two-place rule.
                if (decimal.TryParse(cellValueGeneral, out value))
                {
                    if (!HasValidDecimal(cellValueGeneral))
                    {
                        value = Math.Round(value, decimalPoints, MidpointRounding.AwayFromZero);
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
                // This number is what PopulateInventoryAmountForQtyRate uses as the edited rate or
                // discount, and its result is ignored there when rounding the amount cell.
                return value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Maps each header text found in Rows[1] to its shared column-index field, scanning the
        /// used columns left to right. A header not present leaves its field unchanged, and when a
        /// header appears twice the later column wins.
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                var columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colCount = 0; colCount < columnCount; colCount++)
                {
                    // colCount is zero-based, so colCount + 1 is the one-based column used with
                    // Range and InvalidateCell.
                    if ("Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryNameColumnIndex = colCount + 1;
                    }
                    else if ("Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = colCount + 1;
                    }
                    else if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryAmountColumnIndex = colCount + 1;
                    }
                    else if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        // The round-off column is taken to be the one directly left of "Total":
                        // for "Total" at zero-based position 7, roundOffColumnIndex becomes 7 and
                        // totalColumnIndex 8, both one-based.
                        roundOffColumnIndex = colCount;
                        totalColumnIndex = colCount + 1;
                    }
                    else if ("Inventory_Qty".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryQtyColumnIndex = colCount + 1;
                    }
                    else if ("Inventory_Rate".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryRateColumnIndex = colCount + 1;
                    }
                    else if ("Discount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        discountColumnIndex = colCount + 1;
                    }
                    else if ("Voucher_Type".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = colCount + 1;
                    }
                    else if ("Narration".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        narrationColumnIndex = colCount + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        supplierGstInColumnIndex = colCount + 1;
                    }

                    // A separate if chain, so Supplier_Name and Place_of_Supply are tested on
                    // every column even after a match above; since a header holds one text, at
                    // most one branch across both chains matches.
                    if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        supplierNameColumnIndex = colCount + 1;
                    }
                    else if ("Place_of_Supply".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colCount + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory index. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
