/*
 * Runs validation and recalculation for the sales-with-inventory spreadsheet each time a cell edit
 * ends. The end-edit handler first refreshes the cached column-index fields from the header row.
 * It then acts on the edited column: an inventory name fills the unit column, a quantity, rate or
 * discount recomputes the amount, and a customer name fills GSTIN and place of supply. Checks
 * keyed on the header text attach or remove cell comments that flag values not found in the loaded
 * stock items, ledgers or voucher types. The helpers share the column-index fields, tested against
 * -1 for presence, and the lookup collections; each logs and rethrows so the handler can report
 * failures, while two parameterless methods rescan every data row.
 */
using BusinessEntity;
using DeviceManagerUtility;
using log4net;
using global::Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Syncfusion.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TallyServiceLayer;
using Utility;
using ZohoBusinessLayer;

namespace JaldeTix
{
    public partial class ZohoSalesWithInventoryForm : System.Windows.Forms.Form
    {

        #region Private Methods

        /// <summary>
        /// Active Grid cell end edit event to do run time validation and calculations
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActiveGrid_CurrentCellEndEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventArgs e)
        {
            // Every helper below logs and rethrows, so any failure in the chain ends up in this
            // catch and is shown to the user instead of escaping the grid event.
            try
            {
                // doRunTimeChecks turns off all of this handler's work; while it is false no
                // validation, recalculation or total refresh happens for any edit.
                if (!doRunTimeChecks)
                    return;

                // no need to validate or process the header
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                    return;

                // This choice only sets the progress message: edits in the status or
                // status-comments column say the status is refreshing, and edits elsewhere say
                // validation is running; both paths run the same steps below.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex)
                   || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.RowcolumnIndex.RowIndex}",
                         1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.RowcolumnIndex.RowIndex}.",
                        1, true);
                }

                IncrementProgressBarValue(1);

                // DisplayText is the cell's formatted text, so the helpers receive what the user
                // sees rather than the underlying value; the same string goes to both helpers
                // below.
                string newValue = salesWithInventorySpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex,
                    e.RowcolumnIndex.ColumnIndex].DisplayText;

                // The column indices must be refreshed before the two helper calls, because both
                // compare the edited column with these fields; without this, a column inserted or
                // moved since the last edit would be matched against old positions.
                PopulateInventoryIndex();
                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex,
                    newValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.RowcolumnIndex.RowIndex,
                        e.RowcolumnIndex.ColumnIndex, newValue);
                // The totals are refreshed only after the helpers have written the amount, GSTIN
                // and place-of-supply cells, so whatever these calls read comes from the updated
                // row.
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception exc)
            {
                // The same text, including the exception detail, is both logged and passed to
                // ShowErrorMessage, so the user sees exactly what was written to the log.
                string exceptionDetail = $"Exception while handling cell end edit event. " +
                    $"Excpetion: {ExceptionUtility.GetExceptionDetail(exc)}";
                _logger.Error(exceptionDetail);
                ShowErrorMessage(exceptionDetail, false);
            }
        }

        /// <summary>
        /// Populates gstin and place of supply column
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="colIndex"></param>
        /// <param name="newValue"></param>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex,
            int colIndex, string newValue)
        {
            try
            {
                // Only an edit in the customer-name column changes anything here; edits in other
                // columns leave the GSTIN and place-of-supply cells alone.
                if (customerNameColumnIndex.Equals(colIndex))
                {
                    // ContainsKey is checked before the indexer so an unknown name does not throw;
                    // a blank name or a key mapped to null is handled the same way as a missing
                    // name, by the else branch below.
                    if (!string.IsNullOrWhiteSpace(newValue) && CustomerNameToGSTINMap.ContainsKey(newValue)
                        && CustomerNameToGSTINMap[newValue] != null)
                    {
                        string gstIn = string.Empty;
                        string placeOfSupply = string.Empty;
                        Ledger ledger = CustomerNameToGSTINMap[newValue];
                        gstIn = ledger.PartyGSTIN;
                        placeOfSupply = ledger.State;
                        // A blank GSTIN on the ledger still overwrites the cell with an empty
                        // string, so switching from a customer with GSTIN to one without clears
                        // the earlier value instead of leaving it behind.
                        if (!string.IsNullOrWhiteSpace(gstIn))
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = gstIn;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }
                        else
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        }

                        // Place of supply comes from the ledger's State and follows the same rule:
                        // a blank state writes an empty string rather than keeping the previous
                        // customer's state.
                        if (!string.IsNullOrWhiteSpace(placeOfSupply))
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        // An unknown, blank or null-mapped customer clears both cells, so the row
                        // never keeps the GSTIN or state of a customer that was entered there
                        // before.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating gstIn and place of supply " +
                    $"from customer name. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                // The bare throw keeps the original stack trace and hands the exception to the
                // end-edit handler, which reports it.
                throw;
            }

        }

        /// <summary>
        /// Handles all run time calculations based on spreadsheet changes
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="colIndex"></param>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                // With an empty used range there are no headers or data to check, so the method
                // returns before touching any column.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count().Equals(0))
                {
                    return;
                }
                int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // An inventory-name edit fills or clears the unit column first, before the
                // header-keyed checks below look at the same row.
                if (colIndex.Equals(inventoryNameColumnIndex))
                {
                    ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }
                // The nested conditional maps the edited column to the enum value: the quantity
                // column gives InventoryQty, the rate column gives InventoryRate, and the only
                // remaining case under this condition, the discount column, gives Discount.
                if (colIndex.Equals(inventoryQtyColumnIndex) || colIndex.Equals(inventoryRateColumnIndex)
                    || colIndex.Equals(discountColumnIndex))
                {
                    PopulateInventoryAmountForQtyRate(rowIndex, colIndex,
                        colIndex.Equals(inventoryQtyColumnIndex) ? InventoryPriceColumnName.InventoryQty :
                            colIndex.Equals(inventoryRateColumnIndex) ? InventoryPriceColumnName.InventoryRate :
                            InventoryPriceColumnName.Discount, newValue);
                }
                // These checks run for every edited column; each one decides for itself, from the
                // header text in row 2 of the edited column, whether it applies, so an edit in an
                // unrelated column passes through them without changes.
                HighlightMissingCustomerName(rowIndex, colIndex, newValue);
                HighlightMissingSalesLedgerName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);
                HighlightMissingVoucherChildType(rowIndex, colIndex, newValue);
                PopulateRunningSummary(rowIndex, colIndex, newValue);
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while handling run time calculations. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }


        /// <summary>
        /// Checks whether the inventory name is valid or not
        /// </summary>
        /// <param name="inventoryName"></param>
        /// <returns></returns>
        private bool IsValidInventoryName(string inventoryName)
        {
            try
            {
                // A blank name counts as valid, so clearing an inventory cell removes its flag
                // rather than adding one.
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return true;
                }
                else
                {
                    // When stockItems is null, every non-blank name is invalid. The match
                    // upper-cases both sides, so "widget" matches a stock item named "WIDGET".
                    if (stockItems != null)
                    {
                        foreach (StockItem stockItem in stockItems)
                        {
                            if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.Name) &&
                                stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while checking is inventory valid or not. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }


        /// <summary>
        /// Checks whether the voucher type is valid or not
        /// </summary>
        /// <param name="voucherType"></param>
        /// <returns></returns>
        private bool IsValidSalesChildVoucherType(string voucherType)
        {
            try
            {
                // Unlike the inventory checks, a blank voucher type is invalid, so an empty
                // Voucher_Type cell is flagged once voucher types are loaded.
                if (string.IsNullOrWhiteSpace(voucherType))
                {
                    return false;
                }
                else
                {
                    if (salesChildVoucherTypes != null)
                    {
                        // The comparison upper-cases both sides, so it ignores case; null or blank
                        // entries in the list are skipped.
                        foreach (string salesChildVoucher in salesChildVoucherTypes)
                        {
                            if (!string.IsNullOrWhiteSpace(salesChildVoucher) &&
                                salesChildVoucher.ToUpper().Equals(voucherType.ToUpper()))
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while checking is voucher type is valid or not. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }


        /// <summary>
        /// Checks whether the inventory unit of measure is valid or not
        /// </summary>
        /// <param name="inventoryUnit"></param>
        /// <returns></returns>
        private bool IsValidInventoryUnit(string inventoryUnit)
        {
            try
            {
                // As with inventory names, a blank unit counts as valid so that an empty unit cell
                // is not flagged.
                if (string.IsNullOrWhiteSpace(inventoryUnit))
                {
                    return true;
                }
                else
                {
                    if (stockItems != null)
                    {
                        // The unit is accepted if any stock item has it as its base unit, not only
                        // the item named in the same row; for example, "Nos" passes whenever any
                        // item uses "Nos".
                        foreach (StockItem stockItem in stockItems)
                        {
                            if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.BaseUnits) &&
                                stockItem.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while checking is inventory valid or not. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }


        /// <summary>
        /// Gets the inventory unit of measure for corresponding inventory
        /// </summary>
        /// <param name="inventoryName"></param>
        /// <returns></returns>
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            try
            {
                // A blank name yields an empty unit, which the caller writes into the unit column
                // and so clears it.
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }
                else
                {
                    // The first stock item whose name matches, ignoring case, supplies the unit;
                    // when nothing matches, the result is an empty string.
                    foreach (StockItem stockItem in stockItems)
                    {
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.Name) &&
                            stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return stockItem.BaseUnits;
                        }
                    }
                    return string.Empty;
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while getting inventory unit for inventory name. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }


        /// <summary>
        /// Validates the inventory name of the corresponding row.
        /// Finds the inventory unit of measurement for the inventory name and sets it to the 
        /// inventory unit of measurement column.
        /// </summary>
        /// <param name="inventoryName"></param>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            try
            {
                // inventoryUnit starts empty, so an invalid name leaves the unit column blank when
                // it is written below.
                bool isValidInventoryName = IsValidInventoryName(inventoryName);
                string inventoryUnit = string.Empty;
                // The name cell is flagged only when its column index is known; an invalid name
                // with index -1 falls to the lookup instead, which finds no matching item and so
                // returns an empty string anyway.
                if (!isValidInventoryName && inventoryNameColumnIndex != -1)
                {
                    //Mark the inventory name with a comment.
                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in Zoho.";
                    // InvalidateCell repaints the cell so the newly added comment becomes visible
                    // without waiting for another redraw.
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                }
                else
                {
                    //Populate inventory unit of measurement
                    inventoryUnit = GetInventoryUnitforInventoryName(inventoryName);
                }

                // The unit column is written on every call where it exists: a valid name gives the
                // item's base unit, while a blank or invalid name gives an empty string.
                if (inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnit;
                    // An invalid name also flags the unit cell, and a valid name removes any
                    // earlier flag there. Removing the flag on the name cell itself is left to
                    // HighlightMissingInventoryName, which runs later from
                    // HandleRunTimeCalculations.
                    if (!isValidInventoryName)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory unit does not exists in Zoho.";
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                    }
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating inventory unit for inventory name. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Highlights the missing inventory unit if exists
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="inventoryUnit"></param>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            try
            {
                // This applies only when the value in row 2 of the edited column is Inventory_UOM
                // and stock items are loaded; with none loaded, existing flags are left as they
                // are.
                if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) &&
                    stockItems != null && stockItems.Count > 0)
                {
                    // An invalid unit gets a comment added; a valid unit removes a comment only if
                    // one exists, which avoids a repaint when nothing changed.
                    if (!IsValidInventoryUnit(inventoryUnit))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Inventory unit does not exists in Zoho.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while highlighting missing inventory unit. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }


        /// <summary>
        /// Highlights the missing inventory name if exists
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="inventoryName"></param>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            try
            {
                // Same pattern for the Inventory_Name column. Together with
                // ValidateInventoryNameAndPopulateInventoryUnit, this is where a corrected name
                // loses its flag.
                if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) &&
                   stockItems != null && stockItems.Count > 0)
                {
                    if (!IsValidInventoryName(inventoryName))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment().Text = "Inventory does not exists in Zoho.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while highlighting missing inventory name. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Highlights the voucher chilf type.
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="salesChildVoucherType"></param>
        private void HighlightMissingVoucherChildType(int currentRowIndex,
            int currentColumnIndex, string salesChildVoucherType)
        {
            try
            {
                // Runs only for the Voucher_Type column and only when at least one voucher type is
                // loaded; because a blank value is invalid, an emptied cell gets flagged here.
                if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value) &&
                   salesChildVoucherTypes != null && salesChildVoucherTypes.Count > 0)
                {
                    if (!IsValidSalesChildVoucherType(salesChildVoucherType))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex]
                           .AddComment().Text = "Voucher Type does not exists in Zoho.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while highlighting missing voucher child type name. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Highlights the missing sales ledger name if exists for the corresponding field name.
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="salesLedgerName"></param>
        private void HighlightMissingSalesLedgerName(int currentRowIndex, int currentColumnIndex, string salesLedgerName)
        {
            try
            {
                // The check is skipped entirely when ledgersMap has no SalesLedger entry, so no
                // sales-ledger cell is flagged or cleared in that case.
                if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                    && ledgersMap.ContainsKey("SalesLedger"))
                {
                    List<Ledger> salesLedgers = ledgersMap["SalesLedger"];
                    bool salesLedgerExits = false;
                    foreach (Ledger salesLedger in salesLedgers)
                    {
                        // A blank name sets the flag on the first iteration, so it passes whenever
                        // the list has at least one entry; otherwise the match upper-cases both
                        // names and ignores case.
                        if (string.IsNullOrWhiteSpace(salesLedgerName) || (salesLedger != null && !string.IsNullOrWhiteSpace(salesLedger.Name)
                            && salesLedgerName.ToUpper().Equals(salesLedger.Name.ToUpper())))
                        {
                            salesLedgerExits = true;
                            break;
                        }
                    }
                    // A name with no match gets the comment; a matched name only has an existing
                    // comment removed, so the cell is repainted only when something changed.
                    if (!salesLedgerExits)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment()
                            .Text = "Ledger does not exists in Zoho.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex,
                            currentColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex,
                             currentColumnIndex].Comment.Remove();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while highlighting missing sales ledger name. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Highlights the missing customer name if exists for the corresponding field name.
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="customerName"></param>
        private void HighlightMissingCustomerName(int currentRowIndex, int currentColumnIndex, string customerName)
        {
            try
            {
                // Same flow as the sales-ledger check but against the SalesPartyNameLedgers list.
                if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                    && ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    List<Ledger> customerLedgers = ledgersMap["SalesPartyNameLedgers"];
                    bool customerLedgerExits = false;
                    foreach (Ledger customerLedger in customerLedgers)
                    {
                        // Here Equals is case-sensitive, unlike the sales-ledger check above, so
                        // "acme" does not match a ledger named "Acme" and gets flagged.
                        if (string.IsNullOrWhiteSpace(customerName) || (customerLedger != null && !string.IsNullOrWhiteSpace(customerLedger.Name)
                            && customerName.Equals(customerLedger.Name)))
                        {
                            customerLedgerExits = true;
                            break;
                        }
                    }
                    if (!customerLedgerExits)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment()
                            .Text = "Ledger does not exists in Zoho.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex,
                            currentColumnIndex].Comment != null)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex,
                             currentColumnIndex].Comment.Remove();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while highlighting missing supplier name. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Highlights missing sales ledger name
        /// </summary>
        private void HighlightMissingSalesLedgerName()
        {
            try
            {
                // This version rescans every data row rather than one edited cell; it also sets
                // salesLedgerNameColumnIndex as it goes.
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // i + 1 turns the zero-based header position into the column number used with
                    // Range. The last matching header wins, and if none matches the field keeps
                    // whatever value it already had.
                    for (int i = 0; i < totalColumns; i++)
                    {
                        if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            salesLedgerNameColumnIndex = (i + 1);
                        }
                    }
                    if (salesLedgerNameColumnIndex != -1 && ledgersMap.ContainsKey("SalesLedger"))
                    {
                        List<Ledger> salesLedgers = ledgersMap["SalesLedger"];
                        // Rows run from actualDataStartRow up to RowCount - 1, since the upper
                        // bound is exclusive.
                        for (int r = actualDataStartRow; r < rowCount; r++)
                        {
                            // A row blank across all header columns is skipped, so unused grid
                            // rows are not flagged.
                            if (!salesWithInventorySpreadSheet.ActiveSheet.Range[r, 1, r, totalColumns].IsBlank)
                            {
                                string salesLedgerName = salesWithInventorySpreadSheet.ActiveSheet.Range[r, salesLedgerNameColumnIndex].Value;
                                bool salesLedgerExits = false;
                                foreach (Ledger salesLedger in salesLedgers)
                                {
                                    // Unlike the single-cell version, this match is
                                    // case-sensitive: "sales" is flagged against a ledger named
                                    // "Sales" here, but passes when checked on edit.
                                    if (string.IsNullOrWhiteSpace(salesLedgerName) || (salesLedger != null && !string.IsNullOrWhiteSpace(salesLedger.Name)
                                        && salesLedgerName.Equals(salesLedger.Name)))
                                    {
                                        salesLedgerExits = true;
                                        break;
                                    }
                                }
                                if (!salesLedgerExits)
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[r, salesLedgerNameColumnIndex].AddComment()
                                        .Text = "Ledger does not exists in Zoho.";
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, salesLedgerNameColumnIndex);
                                }
                                else if (salesWithInventorySpreadSheet.ActiveSheet.Range[r, salesLedgerNameColumnIndex].Comment != null)
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[r, salesLedgerNameColumnIndex].Comment.Remove();
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, salesLedgerNameColumnIndex);
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while highlighting missing sales ledger name. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Highlights missing customer name
        /// </summary>
        private void HighlightMissingCustomerName()
        {
            try
            {
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < totalColumns; i++)
                    {
                        // The customer-name column is located the same way as the sales-ledger
                        // column, by its header text, and the match sets the shared
                        // customerNameColumnIndex used by the edit handler.
                        if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = (i + 1);
                        }
                    }

                    if (customerNameColumnIndex != -1)
                    {
                        // The same row range is used, from actualDataStartRow up to RowCount - 1.
                        // Here the SalesPartyNameLedgers lookup is checked inside the loop for
                        // each non-blank row.
                        for (int r = actualDataStartRow; r < rowCount; r++)
                        {
                            if (!salesWithInventorySpreadSheet.ActiveSheet.Range[r, 1, r, totalColumns].IsBlank)
                            {
                                string customerName = salesWithInventorySpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].Value;
                                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                                {
                                    List<Ledger> customerLedgers = ledgersMap["SalesPartyNameLedgers"];
                                    bool customerLedgerExits = false;
                                    foreach (Ledger customerLedger in customerLedgers)
                                    {
                                        // The match here is case-sensitive as well, and a blank
                                        // customer name passes as long as the ledger list is not
                                        // empty.
                                        if (string.IsNullOrWhiteSpace(customerName) || (customerLedger != null && !string.IsNullOrWhiteSpace(customerLedger.Name)
                                            && customerName.Equals(customerLedger.Name)))
                                        {
                                            customerLedgerExits = true;
                                            break;
                                        }
                                    }
                                    if (!customerLedgerExits)
                                    {
                                        salesWithInventorySpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].AddComment()
                                            .Text = "Ledger does not exists in Zoho.";
                                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, customerNameColumnIndex);
                                    }
                                    else if (salesWithInventorySpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].Comment != null)
                                    {
                                        salesWithInventorySpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].Comment.Remove();
                                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, customerNameColumnIndex);
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while highlightinh missing customer name. " +
                    $"Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Populates inventory amount column for qty, rate or discount changes
        /// </summary>
        /// <param name="currentRowIndex"></param>
        /// <param name="currentColumnIndex"></param>
        /// <param name="inventoryPriceColumnName"></param>
        /// <param name="newValue"></param>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex,
            InventoryPriceColumnName inventoryPriceColumnName, string newValue)
        {
            try
            {
                // All four columns must be found; if any index is -1, no amount is computed and
                // the amount cell is left unchanged.
                if (inventoryRateColumnIndex != -1 && inventoryQtyColumnIndex != -1 && discountColumnIndex != -1
                    && inventoryAmountColumnIndex != -1)
                {
                    string inventoryQty = string.Empty;
                    string inventoryRate = string.Empty;
                    string discount = string.Empty;
                    decimal newDecimalValue = new decimal();
                    // A quantity is read through GetDecimalCellValue, while a rate or discount
                    // goes through RoundingCellValue with 2. The decimal returned then replaces
                    // the raw text that was passed in.
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        newDecimalValue = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        newDecimalValue = RoundingCellValue(currentRowIndex, currentColumnIndex, 2);
                    }
                    // newValue is rebuilt from the decimal, so the TryParse below reads the
                    // converted number rather than the cell's display text.
                    newValue = newDecimalValue.ToString();

                    // One of the three inputs comes from the edited cell; the other two are read
                    // as display text from the same row.
                    if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryRate))
                    {
                        inventoryRate = newValue;
                        inventoryQty = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        discount = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.InventoryQty))
                    {
                        inventoryQty = newValue;
                        inventoryRate = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, discountColumnIndex].DisplayText;
                    }
                    else if (inventoryPriceColumnName.Equals(InventoryPriceColumnName.Discount))
                    {
                        inventoryQty = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                        inventoryRate = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                        discount = newValue;
                    }
                    // Blanks default to "0.00": a missing discount gives the full qty × rate,
                    // while a missing quantity or rate makes the amount 0.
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
                    // All three values must parse, using the current culture; any non-numeric
                    // input, such as "abc" in the rate, leaves the amount cell untouched.
                    if (decimal.TryParse(inventoryQty, out decimal decInventoryQty) && decimal.TryParse
                        (inventoryRate, out decimal decInventoryRate) && decimal.TryParse(discount, out decimal decDiscount))
                    {
                        // The discount is a percentage. For example, quantity 3, rate 200 and
                        // discount 10 give 3 × 200 × (90/100) = 540; a discount of 0 gives 600,
                        // and a discount of 100 gives 0.
                        decimal amount = decInventoryQty * decInventoryRate * ((new decimal(100)-decDiscount)/new decimal(100));
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = amount.ToString();
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);
                        // RoundingCellValue is applied to the amount cell after it is written,
                        // with 2 as the argument; its return value is not used here.
                        RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex, 2);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.Error($"Exception while populating inventory amount " +
                    $"based on qty and rate. Exception: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        /// <summary>
        /// Maintains the inventory index.
        /// This needs to be re-executed after any new row or column is added
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                // The header text is read from Rows[1], and i + 1 gives the column number used
                // with Range. Fields are only ever set here, never reset, so a header that is no
                // longer present keeps its old index.
                int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = (i + 1);
                    }
                    else if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = (i + 1);
                    }
                    else if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = (i + 1);
                    }
                    else if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // A Total header sets two fields, treating the column just left of Total
                        // as the round-off column; for example, Total at i = 9 gives
                        // totalColumnIndex 10 and roundOffColumnIndex 9.
                        roundOffColumnIndex = (i);
                        totalColumnIndex = (i + 1);
                    }
                    else if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = (i + 1);
                    }
                    else if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = (i + 1);
                    }
                    else if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = (i + 1);
                    }
                    else if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = (i + 1);
                    }
                    else if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerGstInColumnIndex = (i + 1);
                    }
                    // This is a separate if rather than another else-if, but one header text can
                    // equal only one of these literals, so the outcome is the same.
                    if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = (i + 1);
                    }
                }
            }
            catch (Exception exc)
            {
                // As in the other helpers, the error is logged and rethrown so the end-edit
                // handler reports it.
                _logger.Error($"Exception while populating inventory index. " +
                  $"Excpetion: {ExceptionUtility.GetExceptionDetail(exc)}");
                throw;
            }
        }

        #endregion Private Methods

    }
}
