/*
 * Checks grid cells against lists loaded from Tally and keeps each row's amount, round-off and
 * total columns up to date as cells are edited or pasted. The Highlight* and Validate* methods add
 * a cell comment when a supplier, purchase ledger, inventory item, unit or voucher type has no
 * match, and remove it once the value matches. Matching is case-insensitive, done by comparing
 * ToUpper results against ledgersMap, stockItems and debitNotesChildVoucherTypes.
 * PopulateInventoryAmountForQtyRate writes the line amount, and PopulateRunningSummary adds up the
 * amount columns into the round-off and total columns. SetFinalTotal and SetTotalRecords then
 * refresh the footer labels. The two grid event handlers run this work for each changed cell,
 * inside a progress-bar session, and only while doRunTimeChecks is set.
 */
using BusinessEntity;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using log4net;
using Utility.Interface;

namespace JaldeTix
{
    public partial class DebitNotesWithInventoryForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Checks one edited cell, and acts only when row 2 of that column holds the
        /// "Supplier_Name" header. The value is looked up in the "PurchasePartyNameLedgers" list.
        /// If that key is missing from ledgersMap, the cell is left exactly as it was, including
        /// any comment it already has.
        /// </summary>
        private void HighlightMissingSupplierName(int currentRowIndex, int currentColumnIndex, string supplierName)
        {
            try
            {
                if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                    {
                        List<Ledger> salesPartyNameLedgers = ledgersMap["PurchasePartyNameLedgers"];
                        bool exist = false;
                        foreach (Ledger ledger in salesPartyNameLedgers)
                        {
                            // A blank value counts as found on the first pass of the loop, so
                            // empty cells are not flagged. If the ledger list is empty, the loop
                            // never runs and exist stays false. In that case even a blank cell
                            // gets the comment.
                            if (string.IsNullOrWhiteSpace(supplierName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && supplierName.ToUpper().Equals(ledger.Name.ToUpper())))
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            // The comment text is set after AddComment returns the text box, and
                            // InvalidateCell forces the grid to repaint the cell so the comment
                            // marker shows at once.
                            ITextBox textBox = (ITextBox)debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            textBox.Text = "Ledger does not exists in tally.";
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else
                        {
                            // The comment is removed only if one exists, so a valid cell that was
                            // never flagged costs no repaint.
                            if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                            {
                                debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                                debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The error is logged here and rethrown, so the calling event handler's catch
                // decides how to report it.
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Works the same way as HighlightMissingSupplierName, but for the column whose header is
        /// "Purchase_Ledger_Name". It checks the value against the "PurchaseLedger" list in
        /// ledgersMap.
        /// </summary>
        private void HighlightMissingPurchaseLedger(int currentRowIndex, int currentColumnIndex, string purchaseLedgerName)
        {
            try
            {
                if ("Purchase_Ledger_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                {
                    if (ledgersMap.ContainsKey("PurchaseLedger"))
                    {
                        List<Ledger> salesLedgers = ledgersMap["PurchaseLedger"];
                        bool exist = false;
                        foreach (Ledger ledger in salesLedgers)
                        {
                            // Same matching rule as the supplier check: a blank value is accepted,
                            // and otherwise the first ledger whose name matches when both are
                            // upper-cased ends the loop.
                            if (string.IsNullOrWhiteSpace(purchaseLedgerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && purchaseLedgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            ITextBox textBox = (ITextBox)debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            textBox.Text = "Ledger does not exists in tally.";
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else
                        {
                            if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                            {
                                debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                                debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the running total for one row after a quantity, rate, discount or amount-range
        /// cell changes. Every column from inventoryAmountColumnIndex up to, but not including,
        /// roundOffColumnIndex is added up. The sum goes through numberUtility to produce the
        /// values written to the round-off column and the total column.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // All five column indexes must have been found (not -1). Otherwise the amount
                // range and the trigger columns are undefined and nothing is recalculated.
                if (inventoryAmountColumnIndex != -1 && roundOffColumnIndex != -1 && discountColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    // Edits in the quantity, rate or discount columns trigger the recalculation,
                    // and so do edits in any column inside the amount range. The round-off column
                    // and any column after it are left out.
                    if (currentColumnIndex.Equals(inventoryQtyColumnIndex) || currentColumnIndex.Equals(inventoryRateColumnIndex) || currentColumnIndex.Equals(discountColumnIndex) || (currentColumnIndex >= inventoryAmountColumnIndex && currentColumnIndex < roundOffColumnIndex))
                    {
                        // A column whose row 2 header is "Total" never triggers the recalculation.
                        // The sum is also skipped while the grid reports no rows.
                        if (!"Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && rowCount > 0)
                        {
                            decimal total = 0;

                            // Each amount-range column is read by its display text and skipped if
                            // it does not parse. The edited column is left out here because its
                            // value is added below through RoundingCellValue. For example, with
                            // amount columns 10 to 12 holding 100, 50 and 20 and column 11 being
                            // edited, this loop gives 120. The step below adds the rounded 50, for
                            // a total of 170.
                            for (int columnIndex = inventoryAmountColumnIndex; columnIndex < roundOffColumnIndex; columnIndex++)
                            {
                                if (columnIndex != currentColumnIndex && decimal.TryParse(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, columnIndex].DisplayText, out var result))
                                {
                                    total += result;
                                }
                            }

                            // When quantity, rate or discount was edited, the line amount column
                            // already holds the recalculated value and the loop above has read it.
                            // Only an edit inside the amount range needs its own value added here.
                            if (!currentColumnIndex.Equals(inventoryQtyColumnIndex) && !currentColumnIndex.Equals(inventoryRateColumnIndex) && !currentColumnIndex.Equals(discountColumnIndex))
                            {
                                decimal currentValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                                total += currentValue;
                            }

                            // GetCurrentRoundOffValue supplies the rounding setting. The two out
                            // values come back from numberUtility, and each is written to the cell
                            // below as returned.
                            numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), total, out decimal originalTotal, out decimal totalValue);

                            // totalValue goes into the round-off column and originalTotal into
                            // totalColumnIndex. Each cell is repainted right after its write, so
                            // the grid shows the new figures.
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = totalValue.ToString();
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = originalTotal.ToString();
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating running summary. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns the BaseUnits of the first stock item whose name matches inventoryName when both
        /// are upper-cased. A blank name or no match gives an empty string.
        /// </summary>
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }

                foreach (StockItem stockItem in stockItems)
                {
                    if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.Name) && stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                    {
                        return stockItem.BaseUnits;
                    }
                }

                return string.Empty;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting inventory unit for inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Used when an inventory name changes. It flags an unknown name and fills the row's
        /// unit-of-measure cell from the matching stock item. A blank name counts as valid, so the
        /// unit cell is cleared without a comment.
        /// </summary>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            try
            {
                bool isValidInventoryName = IsValidInventoryName(inventoryName);
                string inventoryUnit = string.Empty;

                // The name-cell comment is added only when the inventory name column index is
                // known. If the index is -1, control falls to the else branch even for an invalid
                // name, and the lookup then returns an empty unit.
                if (!isValidInventoryName && inventoryNameColumnIndex != -1)
                {
                    ITextBox textBox = (ITextBox)debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment();
                    textBox.Text = "Inventory does not exists in tally.";
                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                }
                else
                {
                    // A valid name always has a matching stock item, unless it is blank, so this
                    // returns that item's base unit. A blank name returns an empty string.
                    inventoryUnit = GetInventoryUnitforInventoryName(inventoryName);
                }

                // The unit cell is overwritten in both cases. An invalid name empties it and marks
                // it, while a valid name fills it and removes any old comment from it.
                if (inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnit;

                    if (!isValidInventoryName)
                    {
                        ITextBox textBox = (ITextBox)debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment();
                        textBox.Text = "Inventory unit does not exists in tally.";
                    }
                    else
                    {
                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                        }
                    }

                    // Repainting the unit cell once after either branch covers the value write and
                    // the added or removed comment together.
                    debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating inventory unit for inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Checks one cell whose row 2 header is "Inventory_UOM". It runs only when stockItems has
        /// at least one entry, so nothing is flagged before the stock list loads or when it is
        /// empty.
        /// </summary>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            try
            {
                if ("Inventory_UOM".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && stockItems != null && stockItems.Count > 0)
                {
                    // IsValidInventoryUnit accepts a blank unit, and any unit that matches the
                    // base unit of any stock item, not only the item named on this row.
                    if (!IsValidInventoryUnit(inventoryUnit))
                    {
                        ITextBox textBox = (ITextBox)debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Inventory unit does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing inventory unit. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Checks one cell whose row 2 header is "Inventory_Name", using the same rules as
        /// HighlightMissingInventoryUnit. It needs a non-empty stock list, accepts a blank name,
        /// and otherwise needs a case-insensitive match.
        /// </summary>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            try
            {
                if ("Inventory_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && stockItems != null && stockItems.Count > 0)
                {
                    if (!IsValidInventoryName(inventoryName))
                    {
                        ITextBox textBox = (ITextBox)debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Inventory does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Checks one cell whose row 2 header is "Voucher_Type" against
        /// debitNotesChildVoucherTypes. It runs only when that list is non-null and non-empty.
        /// </summary>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, string creditNoteChildVoucherType)
        {
            try
            {
                if ("Voucher_Type".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) && debitNotesChildVoucherTypes != null && debitNotesChildVoucherTypes.Count > 0)
                {
                    // Unlike the ledger and inventory checks, a blank voucher type is invalid
                    // here. An empty Voucher_Type cell therefore gets the comment.
                    if (!IsValidCreditNotesChildVoucherType(creditNoteChildVoucherType))
                    {
                        ITextBox textBox = (ITextBox)debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                        textBox.Text = "Voucher Type does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing voucher child type name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// A blank name is accepted. Otherwise the name is valid only if some stock item's name
        /// matches it when both are upper-cased. A null stockItems list makes every non-blank name
        /// invalid.
        /// </summary>
        private bool IsValidInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return true;
                }

                if (stockItems != null)
                {
                    foreach (StockItem stockItem in stockItems)
                    {
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.Name) && stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// A blank value is rejected. Otherwise the value is valid only if it matches,
        /// case-insensitively, one of the non-blank entries in debitNotesChildVoucherTypes.
        /// </summary>
        private bool IsValidCreditNotesChildVoucherType(string voucherType)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }

                if (debitNotesChildVoucherTypes != null)
                {
                    foreach (string voucherTypeItem in debitNotesChildVoucherTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(voucherTypeItem) && voucherTypeItem.ToUpper().Equals(voucherType.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is voucher type is valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Compares the unit with BaseUnits on every stock item, whatever the item's name. A blank
        /// unit is accepted, and a null stockItems list rejects any non-blank unit.
        /// </summary>
        private bool IsValidInventoryUnit(string inventoryUnit)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryUnit))
                {
                    return true;
                }

                if (stockItems != null)
                {
                    foreach (StockItem stockItem in stockItems)
                    {
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.BaseUnits) && stockItem.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Sweeps every non-blank data row and applies the purchase ledger check to each one. It
        /// first finds the "Purchase_Ledger_Name" column and stores it in
        /// purchaseLedgerNameColumnIndex.
        /// </summary>
        private void HighlightMissingPurchaseLedgerName()
        {
            try
            {
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    // The column count comes from the used range's second row. Only that many
                    // header cells are scanned, and only that many cells per row are tested for
                    // blankness.
                    int totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                    {
                        // Rows[1].Columns is indexed from zero, while Range indexes from one, so
                        // the match is shifted by one. There is no break, so if the header
                        // repeats, the right-most copy wins. If the header is not found, the field
                        // keeps the value it already had.
                        if ("Purchase_Ledger_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            purchaseLedgerNameColumnIndex = columnIndex + 1;
                        }
                    }
                    if (purchaseLedgerNameColumnIndex != -1)
                    {
                        if (ledgersMap.ContainsKey("PurchaseLedger"))
                        {
                            List<Ledger> salesLedgers = ledgersMap["PurchaseLedger"];
                            // Rows are visited from actualDataStartRow up to, but not including,
                            // the grid's RowCount.
                            for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                            {
                                // A row is checked only if at least one of its cells is filled.
                                // Fully empty rows keep whatever comment state they had.
                                if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank == false)
                                {
                                    string sellerName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].Value;
                                    bool exist = false;
                                    foreach (Ledger ledger in salesLedgers)
                                    {
                                        // Same acceptance rule as the single-cell check: a blank
                                        // value passes, and otherwise the first ledger matching
                                        // when both are upper-cased ends the search.
                                        if (string.IsNullOrWhiteSpace(sellerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && sellerName.ToUpper().Equals(ledger.Name.ToUpper())))
                                        {
                                            exist = true;
                                            break;
                                        }
                                    }
                                    if (!exist)
                                    {
                                        ITextBox textBox = (ITextBox)debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].AddComment();
                                        textBox.Text = "Ledger does not exists in tally.";
                                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseLedgerNameColumnIndex);
                                    }
                                    else
                                    {
                                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].Comment != null)
                                        {
                                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].Comment.Remove();
                                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseLedgerNameColumnIndex);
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
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Does the same sweep as HighlightMissingPurchaseLedgerName, but for the "Supplier_Name"
        /// column against the "PurchasePartyNameLedgers" list. Here the list is looked up inside
        /// the row loop. Without that key, every row is skipped and nothing changes.
        /// </summary>
        private void HighlightMissingSupplierNames()
        {
            try
            {
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                    {
                        if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            // Converts the zero-based header position to the one-based index used
                            // by Range. The last matching header wins.
                            supplierNameColumnIndex = columnIndex + 1;
                        }
                    }
                    if (supplierNameColumnIndex != -1)
                    {
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank == false)
                            {
                                string sellerName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                                {
                                    List<Ledger> salesPartyNameLedgers = ledgersMap["PurchasePartyNameLedgers"];
                                    bool exist = false;
                                    foreach (Ledger ledger in salesPartyNameLedgers)
                                    {
                                        if (string.IsNullOrWhiteSpace(sellerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && sellerName.ToUpper().Equals(ledger.Name.ToUpper())))
                                        {
                                            exist = true;
                                            break;
                                        }
                                    }
                                    if (!exist)
                                    {
                                        ITextBox textBox = (ITextBox)debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].AddComment();
                                        textBox.Text = "Ledger does not exists in tally.";
                                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                                    }
                                    else
                                    {
                                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Comment != null)
                                        {
                                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Comment.Remove();
                                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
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
                _logger.Error("Exception while highlighting missing supplier names. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Recomputes the line amount when quantity, rate or discount changes. The edited value is
        /// read from the current cell, and the other two come from the same row's cells. The result
        /// is written to the inventory amount column.
        /// </summary>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, InventoryPriceColumnName inventoryPriceColumnName, string newValue)
        {
            try
            {
                if (inventoryRateColumnIndex != -1 && inventoryQtyColumnIndex != -1 && discountColumnIndex != -1 && inventoryAmountColumnIndex != -1)
                {
                    string qty = string.Empty;
                    string rate = string.Empty;
                    string discount = string.Empty;
                    decimal currentValue = 0;

                    // Quantity is read through GetDecimalCellValue. Rate and discount go through
                    // RoundingCellValue, so those two are rounded before the product is formed.
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        currentValue = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        currentValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    }
                    // The incoming newValue is replaced by the value just read from the cell. The
                    // parameter's original text is never used.
                    newValue = currentValue.ToString();

                    // Only the enum value decides which of the three values comes from the edited
                    // cell. Any other enum value leaves all three blank, so they become zero below
                    // and the amount is written as 0.
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryRate))
                    {
                        rate = newValue;
                        qty = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        discount = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        qty = newValue;
                        rate = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.Discount))
                    {
                        qty = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        rate = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = newValue;
                    }

                    // Blank inputs count as zero, so an empty quantity, rate or discount still
                    // produces an amount instead of failing to parse.
                    if (string.IsNullOrWhiteSpace(rate))
                    {
                        rate = "0.00";
                    }
                    if (string.IsNullOrWhiteSpace(qty))
                    {
                        qty = "0.00";
                    }
                    if (string.IsNullOrWhiteSpace(discount))
                    {
                        discount = "0.00";
                    }

                    // If any of the three fails to parse, for example non-numeric text, the amount
                    // cell is left unchanged. The discount is a percentage. For example, quantity
                    // 4, rate 25 and discount 10 give 4 × 25 × (100 − 10) / 100 = 90.
                    if (decimal.TryParse(qty, out decimal qtyValue) && decimal.TryParse(rate, out decimal rateValue) && decimal.TryParse(discount, out decimal discountValue))
                    {
                        decimal amount = qtyValue * rateValue * ((new decimal(100) - discountValue) / new decimal(100));
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = amount.ToString();
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);

                        // Runs the rounding helper on the amount cell just written. Its return
                        // value is not needed here.
                        RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating inventory amount based on qty and rate. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds up the total column for rows from actualDataStartRow to RowCount inclusive. Cells
        /// that do not parse as decimal are skipped. The sum is shown in lblTotalAmount after
        /// stringUtility formats it as local currency.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    decimal total = 0;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        if (decimal.TryParse(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out decimal value))
                        {
                            total += value;
                        }
                    }
                    string localValue = stringUtility.GetLocalCurrencyData(total);
                    this.lblTotalAmount.Text = "Total Amount: " + localValue;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting the final total. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Counts records as the span from actualDataStartRow to the last row with any filled cell,
        /// so blank rows in between are counted too. For example, with data starting at row 3 and
        /// rows 3 and 5 filled, the label shows 5 − 3 + 1 = 3. With no filled rows, lastActualRow
        /// stays one above the start, and the count is 0.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int totalColumns = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                int lastActualRow = actualDataStartRow - 1;
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank == false)
                    {
                        lastActualRow = rowIndex;
                    }
                }
                this.lblTotalRecord.Text = "Total Records: " + (lastActualRow - actualDataStartRow + 1);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting total records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Starts a progress session by storing the action text, the record count and the message
        /// mode on the form. It then sets the bar's maximum to the record count and resets its
        /// value to 0.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                this.progressBar.Maximum = totalRecordsCount;
                this.progressBar.Value = 0;
            }
            catch (Exception exception)
            {
                // Unlike the other helpers, this one only logs a failure and does not rethrow. A
                // progress-bar problem does not stop the validation that follows.
                _logger.Error("Exception while showing progress bar. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Runs the per-cell checks and calculations over every pasted cell, then refreshes the
        /// record count and total labels.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                // When runtime checks are switched off, a paste is ignored completely, and the
                // copy-paste flag is not set.
                if (!doRunTimeChecks)
                {
                    return;
                }

                // Set before the remaining early returns. The finally block clears it on every
                // path out of the handler, including exceptions.
                copyPasteEventTriggered = true;

                // A paste whose top row is above the data area is skipped entirely, even if it
                // reaches down into data rows.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                if (e.TargetRange.IsCells)
                {
                    int beginRow = e.TargetRange.Top;
                    int endRow = e.TargetRange.Bottom;
                    int beginColumn = e.TargetRange.Left;
                    int endColumn = e.TargetRange.Right;

                    // The bar's maximum is the number of pasted rows. It advances by one per row,
                    // not per cell.
                    ShowProgressBar("Data Validation is in progress", (endRow - beginRow) + 1);

                    // Called once for the whole paste, before any cell is processed, not once per
                    // cell.
                    PopulateInventoryIndex();

                    while (beginRow <= endRow)
                    {
                        IncrementProgressBarValue(1);

                        // Within each row, cells are processed left to right. For each cell,
                        // PopulateGstInAndPlaceOfSupplyFromSupplierName runs before
                        // HandleRunTimeCalculations, and both get the cell's display text.
                        for (int columnIndex = beginColumn; columnIndex <= endColumn; columnIndex++)
                        {
                            string newValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[beginRow, columnIndex].DisplayText;
                            PopulateGstInAndPlaceOfSupplyFromSupplierName(beginRow, columnIndex, newValue);
                            HandleRunTimeCalculations(beginRow, columnIndex, newValue);
                        }

                        beginRow += 1;
                    }

                    // The footer labels are refreshed once, after all pasted cells are done, so
                    // the per-cell work does not recompute them each time.
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception exception)
            {
                // Exceptions rethrown by the helpers end up here. They are logged and shown to the
                // user instead of leaving the event handler.
                string errorMessage = "Exception while handling paste event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        /// <summary>
        /// Handles a single-cell edit with the same steps as the paste handler: a progress session,
        /// PopulateInventoryIndex, the two per-cell calls, then the footer labels. It is skipped
        /// when runtime checks are off or the edited row is above the data area.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }

                // Only the progress message changes for the status and status comments columns.
                // Those cells still go through the same processing below.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.RowcolumnIndex.RowIndex}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.RowcolumnIndex.RowIndex}.", 1, true);
                }

                IncrementProgressBarValue(1);

                PopulateInventoryIndex();

                // The cell's display text is read after editing ends, so the checks see the value
                // the grid now shows.
                string newValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);

                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception exception)
            {
                // As in the paste handler, failures from the helpers are logged and shown in a
                // message, not propagated out of the grid event.
                string errorMessage = "Exception while handling cell end edit event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
    }
}
