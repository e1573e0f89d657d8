/*
 * Checks and recalculates cells of the credit-note grid. Inventory names, units, voucher types,
 * sales ledgers and customer names are compared case-insensitively with the in-memory stockItems,
 * creditNotesChildVoucherTypes and ledgersMap lists, and a mismatch gets a cell comment that is
 * removed once the value matches. When doRunTimeChecks is set, the paste and end-edit handlers
 * start the progress bar, call PopulateInventoryIndex, run the per-cell handlers, then recount
 * records and the total. The column index fields are shared state in which -1 means the column was
 * not found. Failed rows can be reloaded by deleting the other rows and saving to a new workbook.
 */
#region using(s)
using log4net;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using System.IO;
using BusinessEntity;
using Utility;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
#endregion

namespace JaldeTix
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Returns the BaseUnits of the first stock item whose name matches inventoryName ignoring
        /// case, or an empty string for a blank name or no match. Example: "bolt" matches an item
        /// named "BOLT" and returns that item's BaseUnits. Errors are logged and rethrown to the
        /// caller.
        /// </summary>
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            try 
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }

                // Items that are null or have a blank Name are skipped. The first match wins, so a
                // later item with the same name is never consulted.
                foreach(var stockItem in stockItems)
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
                _logger.Error("Exception while getting inventory unit for inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Called when an inventory name is entered. An unknown name gets a comment on the
        /// inventory-name column, and the unit column is overwritten with the looked-up unit, or
        /// with an empty string when the name is unknown. Both cells are found through the shared
        /// column index fields, so a column whose index is -1 is not touched. A blank name counts
        /// as valid, so it empties the unit cell and clears any comment on it.
        /// </summary>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            try
            {
                // Validity is computed once and drives both the name-cell comment and the
                // unit-cell comment below.
                bool isValidInventoryName = IsValidInventoryName(inventoryName);
                string inventoryUnitForInventoryName = string.Empty;

                // The flagged cell is located through inventoryNameColumnIndex. InvalidateCell
                // makes the grid repaint it so the new comment shows at once.
                if (!isValidInventoryName && inventoryNameColumnIndex != -1)
                {
                    ICommentShape comment = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment();
                    comment.Text = "Inventory does not exists in tally.";
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                }
                else
                {
                    inventoryUnitForInventoryName = GetInventoryUnitforInventoryName(inventoryName);
                }

                if (inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    // The unit cell is written on every call, so an unknown name empties a unit
                    // the user typed earlier.
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnitForInventoryName;

                    // An existing unit comment is cleared only when the name is valid, so the flag
                    // disappears as soon as a known name is entered.
                    if (!isValidInventoryName)
                    {
                        ICommentShape comment = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment();
                        comment.Text = "Inventory unit does not exists in tally.";
                    }
                    else
                    {
                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                        {
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                        }
                    }

                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                }
            }
            catch(Exception exception)
            {
                _logger.Error("Exception while populating inventory unit for inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Flags the edited cell when its header in row 2 is "Inventory_UOM" and its text is not
        /// the BaseUnits of any stock item. For any other column it does nothing, so it can be
        /// called for every edited cell. Example: under an "Inventory_UOM" header, the value "kg"
        /// is commented when no item's BaseUnits equals "KG" in upper case.
        /// </summary>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            try
            {
                // Equals(object, object) gives an exact, case-sensitive match of the header text
                // in row 2.
                if (Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value, "Inventory_UOM"))
                {
                    // With no stock items loaded the check is skipped entirely, so existing
                    // comments are neither added nor removed.
                    if (stockItems != null && stockItems.Count > 0)
                    {
                        if (!IsValidInventoryUnit(inventoryUnit))
                        {
                            ICommentShape comment = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            comment.Text = "Inventory unit does not exists in tally.";
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else
                        {
                            // Only a cell that already has a comment is cleared and repainted,
                            // which avoids a repaint for cells that were never flagged.
                            if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                            {
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing inventory unit. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Follows the unit check's pattern for the "Inventory_Name" column. Unknown names are
        /// commented, and known or blank names have any comment removed. Nothing happens while
        /// stockItems is null or empty.
        /// </summary>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            try
            {
                if (Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value, "Inventory_Name"))
                {
                    if (stockItems != null && stockItems.Count > 0)
                    {
                        if (!IsValidInventoryName(inventoryName))
                        {
                            ICommentShape comment = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            comment.Text = "Inventory does not exists in tally.";
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else
                        {
                            if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                            {
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Follows the same pattern for the "Voucher_Type" column, checked against
        /// creditNotesChildVoucherTypes. Unlike the inventory checks, a blank voucher type is
        /// treated as invalid and gets the comment, as long as the list has at least one entry.
        /// </summary>
        private void HighlightMissingVoucherChildType(int currentRowIndex, int currentColumnIndex, string creditNoteChildVoucherType)
        {
            try
            {
                if (Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value, "Voucher_Type"))
                {
                    if (creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count > 0)
                    {
                        if (!IsValidCreditNotesChildVoucherType(creditNoteChildVoucherType))
                        {
                            ICommentShape comment = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            comment.Text = "Voucher Type does not exists in tally.";
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else
                        {
                            if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                            {
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing voucher child type name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Case-insensitive membership test against stock item names. A blank name returns true, so
        /// empty cells are never flagged. A non-blank name returns false when stockItems is null or
        /// holds no match.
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
                    foreach(StockItem stockItem in stockItems)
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
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Case-insensitive test against the child voucher type list. Blank input returns false,
        /// and blank entries in the list are skipped so they can never match.
        /// </summary>
        private bool IsValidCreditNotesChildVoucherType(string voucherType)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }

                if (creditNotesChildVoucherTypes != null)
                {
                    foreach (string creditNoteChildVoucherType in creditNotesChildVoucherTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(creditNoteChildVoucherType) && creditNoteChildVoucherType.ToUpper().Equals(voucherType.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is voucher type is valid or not. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Works like IsValidInventoryName but compares against each item's BaseUnits. A unit is
        /// therefore valid if any stock item uses it, whatever item is named in the same row. Blank
        /// input returns true.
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
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Flags the edited cell when its row-2 header is "Sales_Ledger_Name" and the text matches
        /// no ledger in ledgersMap["SalesLedger"], ignoring case. If the map has no such key,
        /// nothing is added or removed.
        /// </summary>
        private void HighlightMissingSalesLedgerName(int currentRowIndex, int currentColumnIndex, string salesLedgerName)
        {
            try
            {
                if (Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value, "Sales_Ledger_Name"))
                {
                    if (ledgersMap.ContainsKey("SalesLedger"))
                    {
                        List<Ledger> ledgers = ledgersMap["SalesLedger"];

                        bool isLedgerValid = false;

                        // The blank-name test sits inside the loop, so it only runs when the list
                        // has at least one ledger. Example: a blank name with an empty ledger list
                        // leaves isLedgerValid false, and the cell is flagged. With one or more
                        // ledgers, the first pass marks it valid.
                        foreach (Ledger ledger in ledgers)
                        {
                            if (string.IsNullOrWhiteSpace(salesLedgerName))
                            {
                                isLedgerValid = true;
                                break;
                            }

                            if (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && salesLedgerName.ToUpper().Equals(ledger.Name.ToUpper()))
                            {
                                isLedgerValid = true;
                                break;
                            }
                        }

                        if (!isLedgerValid)
                        {
                            ICommentShape comment = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else
                        {
                            if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                            {
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Same as the sales-ledger check, for the "Customer_Name" column and
        /// ledgersMap["SalesPartyNameLedgers"]. A blank name is flagged only when that list is
        /// empty.
        /// </summary>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, string customerName)
        {
            try
            {
                if (Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value, "Customer_Name"))
                {
                    if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                    {
                        List<Ledger> ledgers = ledgersMap["SalesPartyNameLedgers"];

                        bool isLedgerValid = false;

                        foreach (Ledger ledger in ledgers)
                        {
                            if (string.IsNullOrWhiteSpace(customerName))
                            {
                                isLedgerValid = true;
                                break;
                            }

                            if (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerName.ToUpper().Equals(ledger.Name.ToUpper()))
                            {
                                isLedgerValid = true;
                                break;
                            }
                        }

                        if (!isLedgerValid)
                        {
                            ICommentShape comment = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                        }
                        else
                        {
                            if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                            {
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Whole-sheet version of the customer-name check. It finds the Customer_Name header, then
        /// checks every non-blank row from actualDataStartRow up to but not including RowCount,
        /// adding or clearing comments the same way as the single-cell overload.
        /// </summary>
        private void HighlightMissingCustomerName()
        {
            try
            {
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    // Width of the used range, taken from its second row. It bounds both the
                    // header search and the blank-row test.
                    int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    // Rows[1].Columns[i] are zero-based array positions, hence the stored
                    // one-based index i + 1. There is no break, so if the header appears twice the
                    // last match wins. If the header is absent, the field keeps its earlier value.
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = i + 1;
                        }
                    }

                    if (customerNameColumnIndex != -1)
                    {
                        for (int i = actualDataStartRow; i < rowCount; i++)
                        {
                            // Rows that are blank across all columns 1..columnCount are skipped,
                            // so trailing empty grid rows are not flagged.
                            if (!creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                            {
                                string customerName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].Value;

                                // The ledger list is looked up again for each row. If the key is
                                // missing, no row is checked.
                                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                                {
                                    List<Ledger> ledgers = ledgersMap["SalesPartyNameLedgers"];

                                    bool isLedgerValid = false;

                                    foreach (Ledger ledger in ledgers)
                                    {
                                        if (string.IsNullOrWhiteSpace(customerName))
                                        {
                                            isLedgerValid = true;
                                            break;
                                        }

                                        if (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerName.ToUpper().Equals(ledger.Name.ToUpper()))
                                        {
                                            isLedgerValid = true;
                                            break;
                                        }
                                    }

                                    if (!isLedgerValid)
                                    {
                                        ICommentShape comment = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].AddComment();
                                        comment.Text = "Ledger does not exists in tally.";
                                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, customerNameColumnIndex);
                                    }
                                    else
                                    {
                                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].Comment != null)
                                        {
                                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].Comment.Remove();
                                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, customerNameColumnIndex);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                _logger.Error("Exception while highlightinh missing customer name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Whole-sheet version of the sales-ledger check, with the same header search, row range
        /// and blank-row skip as HighlightMissingCustomerName(). Here the ledger list is fetched
        /// once, before the row loop.
        /// </summary>
        private void HighlightMissingSalesLedgerName()
        {
            try
            {
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Sales_Ledger_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            salesLedgerNameColumnIndex = i + 1;
                        }
                    }

                    if (salesLedgerNameColumnIndex != -1)
                    {
                        if (ledgersMap.ContainsKey("SalesLedger"))
                        {
                            List<Ledger> ledgers = ledgersMap["SalesLedger"];

                            for (int i = actualDataStartRow; i < rowCount; i++)
                            {
                                if (!creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                                {
                                    string salesLedgerName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].Value;

                                    bool isLedgerValid = false;

                                    // As in the single-cell check, blank names count as valid only
                                    // when the ledger list is non-empty.
                                    foreach (Ledger ledger in ledgers)
                                    {
                                        if (string.IsNullOrWhiteSpace(salesLedgerName))
                                        {
                                            isLedgerValid = true;
                                            break;
                                        }

                                        if (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && salesLedgerName.ToUpper().Equals(ledger.Name.ToUpper()))
                                        {
                                            isLedgerValid = true;
                                            break;
                                        }
                                    }

                                    if (!isLedgerValid)
                                    {
                                        ICommentShape comment = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].AddComment();
                                        comment.Text = "Ledger does not exists in tally.";
                                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, salesLedgerNameColumnIndex);
                                    }
                                    else
                                    {
                                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].Comment != null)
                                        {
                                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, salesLedgerNameColumnIndex].Comment.Remove();
                                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, salesLedgerNameColumnIndex);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Recomputes the row's amount after a quantity, rate or discount edit. The edited cell is
        /// read first, quantity through GetDecimalCellValue and rate or discount through
        /// RoundingCellValue, and that decimal replaces the newValue argument. The other two inputs
        /// come from their cells' DisplayText. The method runs only when all four column indexes
        /// are known.
        /// </summary>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, InventoryPriceColumnName inventoryPriceColumnName, string newValue)
        {
            try
            {
                if(inventoryRateColumnIndex != -1 && inventoryQtyColumnIndex != -1 && discountColumnIndex != -1 && inventoryAmountColumnIndex != -1)
                {
                    string inventoryQty = string.Empty;
                    string inventoryRate = string.Empty;
                    string discount = string.Empty;

                    decimal decimalValue = 0;

                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        decimalValue = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        decimalValue = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    }

                    // From here the cell's decimal value, not the text that was passed in, drives
                    // the calculation.
                    newValue = decimalValue.ToString();

                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryRate))
                    {
                        inventoryRate = newValue;
                        inventoryQty = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        discount = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        inventoryQty = newValue;
                        inventoryRate = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.Discount))
                    {
                        inventoryQty = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        inventoryRate = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = newValue;
                    }

                    // Blank inputs become zero, so a row with only a rate still gets an amount
                    // (zero) instead of being skipped. If none of the three branches above
                    // matched, all three inputs are blank and the amount becomes 0.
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

                    decimal decimalInventoryQty, decimalInventoryRate, decimalDiscount;

                    // If any of the three texts fails to parse, the amount cell is left as it was.
                    if (decimal.TryParse(inventoryQty, out decimalInventoryQty) && decimal.TryParse(inventoryRate, out decimalInventoryRate) && decimal.TryParse(discount, out decimalDiscount))
                    {
                        // Amount = qty × rate × (100 − discount) / 100, with the discount as a
                        // percentage. Example: qty 4, rate 250 and discount 10 give 4 × 250 × 90 /
                        // 100 = 900. A discount of 100 gives 0, and a discount above 100 gives a
                        // negative amount.
                        decimal calculatedInventoryAmount = decimalInventoryQty * decimalInventoryRate * ((new decimal(100) - decimalDiscount) / new decimal(100));
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = calculatedInventoryAmount.ToString();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);
                        // RoundingCellValue is run on the amount cell after it is written, as it
                        // is for an edited rate or discount cell.
                        RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex);
                    }
                }
            }
            catch(Exception exception)
            {
                _logger.Error("Exception while populating inventory amount based on qty and rate. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Sums every value in totalColumnIndex that parses as a decimal, from actualDataStartRow
        /// through RowCount inclusive. The sum is shown in lblTotalAmount, formatted by
        /// stringUtility.GetLocalCurrencyData. Blank or non-numeric cells add nothing. Example:
        /// 100, "abc" and 25.50 give 125.50. With RowCount 0 the label keeps its old text.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    decimal totalAmount = 0;
                    // The upper bound includes row RowCount itself.
                    for (int i = actualDataStartRow; i < rowCount + 1; i++)
                    {
                        decimal amount;
                        if (decimal.TryParse(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value, out amount))
                        {
                            totalAmount += amount;
                        }
                    }

                    string createLedgerTotal = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + createLedgerTotal;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting the final total. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Counts records as the span from actualDataStartRow to the last row that is not blank
        /// across the used columns, so blank rows inside the data are counted too. Example: start
        /// row 3 with data in rows 3, 4 and 6 gives 6 − 3 + 1 = 4.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                int columnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Starting one row above the data makes the count come out as zero when no row is
                // filled.
                int lastNonBlankRow = actualDataStartRow - 1;
                for (int i = actualDataStartRow; i < rowCount + 1; i++)
                {
                    if (!creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                    {
                        lastNonBlankRow = i;
                    }
                }
                lblTotalRecord.Text = "Total Records: " + (lastNonBlankRow - actualDataStartRow + 1).ToString();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Stores the action name, total and message mode read by progressBar_ValueChanged, then
        /// resets the bar to 0 of totalRecordsCount. The grid handlers call it before
        /// IncrementProgressBarValue so the bar's text and maximum match the work. Errors are
        /// logged but not rethrown, so a progress bar problem does not stop validation.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }
        /// <summary>
        /// Validates every pasted cell when runtime checks are on. For each row of the target range
        /// it advances the progress bar once, then runs the GST/place-of-supply fill and
        /// HandleRunTimeCalculations on each cell in that row. It finally refreshes the record
        /// count and total. Exceptions are logged and shown to the user instead of escaping the
        /// event.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                // The flag stays true while the paste is processed. The finally block resets it on
                // every exit path, including the early returns below.
                copyPasteEventTriggered = true;

                // A paste whose top row lies above the data start, such as one that includes the
                // header row, is ignored entirely even if it also covers data rows.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                if (e.TargetRange.IsCells)
                {
                    int initialRow = e.TargetRange.Top;
                    int lastRow = e.TargetRange.Bottom;
                    int initialColumn = e.TargetRange.Left;
                    int lastColumn = e.TargetRange.Right;

                    ShowProgressBar("Data Validation is in progress", lastRow - initialRow + 1);
                    // Refreshed once per paste, before the cell loop, rather than once per cell.
                    PopulateInventoryIndex();

                    for (int i = initialRow; i <= lastRow; i++)
                    {
                        IncrementProgressBarValue(1);
                        for (int j = initialColumn; j <= lastColumn; j++)
                        {
                            string currentValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, j].DisplayText;
                            // For each cell the GST fill runs before HandleRunTimeCalculations,
                            // and both receive the text read before either call.
                            PopulateGstInAndPlaceOfSupplyFromCustomerName(i, j, currentValue);
                            HandleRunTimeCalculations(i, j, currentValue);
                        }
                    }

                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch(Exception exception)
            {
                string message = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }
        /// <summary>
        /// Runs the same per-cell validation as a paste, for the single cell just edited, when
        /// runtime checks are on and the row is at or below actualDataStartRow. The progress bar is
        /// put in full-message mode with a maximum of 1, so its text names the row instead of
        /// counting records.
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

                // Edits to the status or status-comments columns only change the progress message;
                // they still run the full validation.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 1, true);
                }
                IncrementProgressBarValue(1);
                PopulateInventoryIndex();

                string currentValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, currentValue);
                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, currentValue);

                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch(Exception exception)
            {
                string message = "Exception while handling cell end edit event. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Keeps doRunTimeChecks in step with the checkbox. Both grid handlers return early while
        /// it is false, so edits and pastes made then are not validated later.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception exception)
            {
                string message = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Returns true if any row in the ResultDataTable-sized range starting at
        /// actualDataStartRow has the exact, case-sensitive status "Failed". Every row is scanned,
        /// even after a match.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool status = false;

                for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
                {
                    string currentStatus = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;

                    if (!string.IsNullOrWhiteSpace(currentStatus) && "Failed".Equals(currentStatus))
                    {
                        status = true;
                    }
                }

                return status;
            }
            catch(Exception exception)
            {
                string message = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                throw;
            }
        }
  
        /// <summary>
        /// Keeps only the failed rows. Rows whose status is non-blank and not "Failed" are deleted,
        /// rows with a blank status stay, and the sheet is saved under AppDataFolder\Input with a
        /// timestamped .xlsx name and reopened. If nothing failed, a message is shown and the sheet
        /// is left untouched. Errors are logged and rethrown.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if(!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }

                for(int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
                {
                    string currentStatus = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;

                    if(!string.IsNullOrWhiteSpace(currentStatus) && !"Failed".Equals(currentStatus))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.DeleteRow(i);
                        // DeleteRow shifts the following rows up, so the index steps back to
                        // re-examine the row that moved into position i.
                        i--;
                    }
                }

                string directory = Path.Combine(AppDataFolder, "Input");
                // The file name comes from the current time in ddMMyyyy_HHmmss form, which is
                // precise only to the second.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";

                directory = Path.Combine(directory, fileName);

                // Reopening the saved file makes the spreadsheet show the workbook, minus the
                // deleted rows, from a fresh load.
                creditNotesWithInventorySpreadSheet.Workbook.SaveAs(directory);
                creditNotesWithInventorySpreadSheet.Open(directory);
            }
            catch (Exception exception)
            {
                string message = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                throw;
            }
        }
        /// <summary>
        /// Supplies the bar's text. In full-message mode it is just the action name. Otherwise it
        /// is a count such as "Data Validation is in progress: 3 out of 10 records are processed.",
        /// with " Refreshing.." appended once Value reaches TotalRecordsCount. Errors are logged
        /// with the message only and are not rethrown.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else
                {
                    if (progressBar.Value < TotalRecordsCount)
                    {
                        e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed.";
                    }
                    else
                    {
                        e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                    }
                }
                e.Handled = true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + exception.Message);
            }
        }
    }
}
