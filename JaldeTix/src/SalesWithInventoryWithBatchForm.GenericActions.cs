/*
 * Header-driven edits to the rows of the sales-with-inventory-and-batch spreadsheet. Each action
 * finds its columns by matching header text and stores one-based column indexes in shared fields,
 * where -1 means the header was not found. It then walks the data rows from actualDataStartRow and
 * rewrites cells from lookup maps: GSTIN to customer, alias to name, and GSTIN prefix to state.
 * Every action that reads rows scans its own headers first, so it does not need SetColumnIndex to
 * have run. Helper methods log and rethrow, and the two UI handlers catch, log and show the error
 * instead.
 */
#region Namespace

using BusinessEntity;
using BusinessLayer;
using log4net;
using PreProcessorUploader;
using Syncfusion.XlsIO;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

#endregion

namespace JaldeTix
{
    public partial class SalesWithInventoryWithBatchForm : Form
    {
        /// <summary>
        /// Maps every known header text to its column by scanning the header row once and assigning
        /// the matching index field; headers with no match leave their field as it was.
        /// </summary>
        private void SetColumnIndex()
        {
            try
            {
                // The loop bound comes from the used range, so header cells beyond the used range
                // are never examined.
                int columnCount = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int column = 0; column < columnCount; column++)
                {
                    // Equals on strings is an exact, case-sensitive comparison, and the loop never
                    // breaks, so if a header appears twice the later column wins.
                    if ($"Voucher_Type".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        // The loop position is zero-based within the Columns array, while
                        // Range[row, column] is one-based, so one is added; a header at position 0
                        // becomes column 1.
                        this.salesChildVoucherTypeColumnIndex = column + 1;
                    }
                    if ($"Invoice_Date".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.invoiceDateColumnIndex = column + 1;
                    }
                    if ($"Invoice_Number".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.invoiceNumberColumnIndex = column + 1;
                    }
                    if ($"Customer_Name".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.customerNameColumnIndex = column + 1;
                    }
                    if ($"Customer_GSTIN".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.customerGstInColumnIndex = column + 1;
                    }
                    if ($"Place_of_Supply".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.placeOfSupplyColumnIndex = column + 1;
                    }
                    // This header is matched with a space, unlike the underscore names around it,
                    // so the sheet must spell it exactly that way.
                    if ($"Buyer Name".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.buyerNameColumnIndex = column + 1;
                    }
                    if ($"Buyer_Address1".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.buyerAddress1ColumnIndex = column + 1;
                    }
                    if ($"Buyer_Address2".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.buyerAddress2ColumnIndex = column + 1;
                    }
                    if ($"Narration".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.narrationColumnIndex = column + 1;
                    }
                    if ($"Sales_Ledger_Name".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.salesLedgerNameColumnIndex = column + 1;
                    }
                    if ($"Inventory_Name".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.inventoryNameColumnIndex = column + 1;
                    }
                    if ($"Inventory_Qty".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.inventoryQtyColumnIndex = column + 1;
                    }
                    if ($"Inventory_Rate".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.inventoryRateColumnIndex = column + 1;
                    }
                    if ($"Inventory_UOM".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.inventoryUnitOfMeasurementColumnIndex = column + 1;
                    }
                    if ($"Discount".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.discountColumnIndex = column + 1;
                    }
                    if ($"Inventory_Amount".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.inventoryAmountColumnIndex = column + 1;
                    }
                    if ($"Status".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.statusColumnIndex = column + 1;
                    }
                    if ($"StatusComments".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.statusCommentsColumnIndex = column + 1;
                    }
                    // Besides Total itself, this records the column just left of Total as the
                    // round-off column.
                    if ($"Total".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        this.totalColumnIndex = column + 1;
                        // Example: if Total sits at loop position 6, totalColumnIndex becomes 7
                        // and roundOffColumnIndex becomes 6, the one-based index of the adjacent
                        // column.
                        this.roundOffColumnIndex = column;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with full detail and rethrown so the caller decides how to
                // report it.
                _logger.Error($"Exception while setting column index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Builds a customer-name-to-GSTIN dictionary from the sheet's own rows, stopping at the
        /// first fully blank row.
        /// </summary>
        private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> customerGstinMapSheet = new Dictionary<string, string>();
                // The grid's row count is used as an exclusive upper bound for the data rows
                // below.
                int totalRow = this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRow > 0)
                {
                    int columnCount = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int column = 0; column < columnCount; column++)
                    {
                        // A single header cell can match only one name, so else-if skips the
                        // second comparison once the first matches.
                        if ($"Customer_Name".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            this.customerNameColumnIndex = column + 1;
                        }
                        else if ($"Customer_GSTIN".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            this.customerGstInColumnIndex = column + 1;
                        }
                    }
                }
                // Rows are read only when both columns are known; otherwise the empty dictionary
                // is returned.
                if (this.customerGstInColumnIndex != -1 && this.customerNameColumnIndex != -1)
                {
                    int columnToCheck = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Rows before actualDataStartRow, such as the header, are skipped.
                    for (int row = this.actualDataStartRow; row < totalRow; row++)
                    {
                        // Empty row
                        IRange cellToCheck = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, 1, row, columnToCheck];
                        // The whole row from column 1 to the last used column must be blank to end
                        // the scan, and any filled rows after that gap are ignored.
                        if (cellToCheck.IsBlank)
                        {
                            break;
                        }
                        string customerName = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.customerNameColumnIndex].Value;
                        string customerGstIn = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.customerGstInColumnIndex].Value;
                        // Rows missing either the name or the GSTIN add nothing to the map.
                        if (!string.IsNullOrWhiteSpace(customerName) && !string.IsNullOrWhiteSpace(customerGstIn))
                        {
                            // The indexer assignment overwrites, so when a customer appears on
                            // several rows, the GSTIN from the lowest of those rows is kept.
                            customerGstinMapSheet[customerName] = customerGstIn;
                        }
                    }
                }
                return customerGstinMapSheet;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating customer GSTIN map from Sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// For each row whose GSTIN is a key in GSTINToCustomerMap with a non-null ledger, rewrites
        /// the customer name and place of supply from that ledger.
        /// </summary>
        private void PopulateCustomerDetailFromGSTIN()
        {
            try
            {
                int totalRow = this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRow > 0)
                {
                    int columnCount = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int column = 0; column < columnCount; column++)
                    {
                        if ($"Customer_Name".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            this.customerNameColumnIndex = column + 1;
                        }
                        else if ($"Customer_GSTIN".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            this.customerGstInColumnIndex = column + 1;
                        }
                        else if ($"Place_of_Supply".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            this.placeOfSupplyColumnIndex = column + 1;
                        }
                    }
                    // All three columns must be found before any row is touched.
                    if (this.customerNameColumnIndex != -1 && this.customerGstInColumnIndex != -1 && this.placeOfSupplyColumnIndex != -1)
                    {
                        // Unlike the map builder above, this loop does not stop at blank rows and
                        // visits every grid row from actualDataStartRow.
                        for (int row = this.actualDataStartRow; row < totalRow; row++)
                        {
                            string customerGstin = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.customerGstInColumnIndex].Value;

                            // Rows whose GSTIN has no entry, or whose entry is null, keep their
                            // existing name and place of supply.
                            if (this.GSTINToCustomerMap.ContainsKey(customerGstin) && this.GSTINToCustomerMap[customerGstin] != null)
                            {
                                Ledger customer = this.GSTINToCustomerMap[customerGstin];
                                // A matched ledger always replaces the cell: its name when
                                // non-blank, otherwise an empty string, so a blank ledger name
                                // clears what the user typed.
                                if (!string.IsNullOrWhiteSpace(customer.Name))
                                {
                                    this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.customerNameColumnIndex].Value = customer.Name;
                                    // Changing the sheet value does not repaint the grid by
                                    // itself, so each written cell is invalidated.
                                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, this.customerNameColumnIndex);
                                }
                                else
                                {
                                    this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.customerNameColumnIndex].Value = string.Empty;
                                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, this.customerNameColumnIndex);
                                }
                                // The same replace-or-clear rule applies to the place of supply,
                                // using the ledger's State.
                                if (!string.IsNullOrWhiteSpace(customer.State))
                                {
                                    this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.placeOfSupplyColumnIndex].Value = customer.State;
                                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, this.placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.placeOfSupplyColumnIndex].Value = string.Empty;
                                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, this.placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown to the drop-down handler, which reports it to the user.
                _logger.Error($"Exception while getting customer name from GSTIN. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces CustomerAliasNameMap with the alias-to-name map returned by the ledger business
        /// layer.
        /// </summary>
        private void PopulateCustomerAliasNameMap()
        {
            try
            {
                var ledgerBL = new LedgerBL();
                this.CustomerAliasNameMap = ledgerBL.GetSalesPartyNameLedgersWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populatig customer name from alias. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces each customer name that is an alias key with its mapped name, loading the alias
        /// map first if it is missing or empty.
        /// </summary>
        private void SetCustomerNameFromAliasName()
        {
            try
            {
                int totalRow = this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRow > 0)
                {
                    int columnCount = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int column = 0; column < columnCount; column++)
                    {
                        if ($"Customer_Name".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            this.customerNameColumnIndex = column + 1;
                            // Only the first Customer_Name header is used, so the scan stops
                            // there.
                            break;
                        }
                    }
                    if (this.customerNameColumnIndex != -1)
                    {
                        // The map is loaded on first use and reused on later calls; use
                        // Refresh-style reloading elsewhere if the underlying ledgers change.
                        if (this.CustomerAliasNameMap == null || !this.CustomerAliasNameMap.Any())
                        {
                            PopulateCustomerAliasNameMap();
                        }
                        // Checked again because the load can return null or an empty map, in which
                        // case no rows are changed.
                        if (this.CustomerAliasNameMap != null && this.CustomerAliasNameMap.Any())
                        {
                            for (int row = this.actualDataStartRow; row < totalRow; row++)
                            {
                                string customerName = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.customerNameColumnIndex].Value;
                                // Lookup is exact on the cell text, so a name that differs only in
                                // case or spacing from an alias key is left unchanged.
                                if (this.CustomerAliasNameMap.ContainsKey(customerName))
                                {
                                    string customerNameFromAlias = this.CustomerAliasNameMap[customerName];
                                    // A blank mapped name is ignored, so the alias stays in the
                                    // cell rather than being cleared.
                                    if (!string.IsNullOrWhiteSpace(customerNameFromAlias))
                                    {
                                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.customerNameColumnIndex].Value = customerNameFromAlias;
                                        this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, this.customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached whenever no exception is thrown, including when the header is missing or
                // no row matched.
                ShowSuccessMessage("Customer Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name from alias name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Dispatches the split button's menu items by their display text; each action runs on the
        /// UI thread and its exceptions end up in the catch below.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selectedItemText = e.ClickedItem.Text;

                // This is needed so as to open the drop down menu on click of split button each time.
                this.splitGenericActoions.Text = selectedItemText;

                // The case labels must match the menu item text exactly, and any other text does
                // nothing.
                switch (selectedItemText)
                {
                    case "Load Failed Entries":
                        {
                            ReloadFailedEntries();
                        }
                        break;
                    case "Refresh Ledgers":
                        {
                            // Ledgers are cleared before being repopulated, so the refreshed set
                            // replaces the old one instead of adding to it.
                            ClearRequiredLedgers();
                            PopulateRequiredLedgers();
                            ShowSuccessMessage($"Ledgers are refreshed successfully.");
                        }
                        break;
                    case "Set Customer Detail From GSTIN":
                        {
                            PopulateCustomerDetailFromGSTIN();
                        }
                        break;
                    case "Set Customer Name From Alias Name":
                        {
                            SetCustomerNameFromAliasName();
                        }
                        break;
                    case "Set Inventory Name From Alias Name":
                        {
                            SetInventoryNameFromAliasName();
                        }
                        break;
                    case "Set Place Of Supply From GSTIN":
                        {
                            PopulatePlaceOfSupplyFromGSTIN();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is shown and not rethrown, so a failed action leaves the form open
                // and usable.
                string exceptionDetail = $"Exception while handling drop down item clicked event of the split generic actions button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionDetail);
                ShowErrorMessage(exceptionDetail, false);
            }
        }

        /// <summary>
        /// Fills only blank place-of-supply cells by looking up the state from the first two
        /// characters of the row's GSTIN.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                int totalRow = this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRow > 0)
                {
                    int columnCount = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int column = 0; column < columnCount; column++)
                    {
                        if ($"Customer_GSTIN".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            this.customerGstInColumnIndex = column + 1;
                        }
                        else if ($"Place_of_Supply".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            this.placeOfSupplyColumnIndex = column + 1;
                        }
                    }
                    if (this.customerGstInColumnIndex != -1 && this.placeOfSupplyColumnIndex != -1)
                    {
                        for (int row = this.actualDataStartRow; row < totalRow; row++)
                        {
                            string customerGstin = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.customerGstInColumnIndex].Value;
                            string placeOfSupply = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.placeOfSupplyColumnIndex].Value;
                            // Existing values are never overwritten, and the length check keeps
                            // Substring from throwing on a GSTIN shorter than two characters.
                            if (string.IsNullOrWhiteSpace(placeOfSupply) && !string.IsNullOrWhiteSpace(customerGstin) && customerGstin.Length >= 2)
                            {
                                // Example: a GSTIN starting with "AB" is looked up under the key
                                // "AB".
                                string gstinFirstTwoCharacter = customerGstin.Substring(0, 2);
                                // A new state map is built for every row that reaches this point.
                                Dictionary<string, string> stateAndGstNumberMap = new GstInUtility().GetStateAndGstNumberMap();
                                // Prefixes not in the map leave the cell blank.
                                if (stateAndGstNumberMap.ContainsKey(gstinFirstTwoCharacter))
                                {
                                    placeOfSupply = stateAndGstNumberMap[gstinFirstTwoCharacter];
                                    this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, this.placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating place of supply from GSTIN. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Same flow as SetCustomerNameFromAliasName, applied to the Inventory_Name column with the
        /// inventory alias map.
        /// </summary>
        private void SetInventoryNameFromAliasName()
        {
            try
            {
                int totalRow = this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRow > 0)
                {
                    int columnCount = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int column = 0; column < columnCount; column++)
                    {
                        if ($"Inventory_Name".Equals(this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                        {
                            this.inventoryNameColumnIndex = column + 1;
                            break;
                        }
                    }
                    if (this.inventoryNameColumnIndex != -1)
                    {
                        // Loaded only when the map is missing or empty, so later calls reuse the
                        // stored map.
                        if (this.InventoryAliasNameMap == null || !this.InventoryAliasNameMap.Any())
                        {
                            PopulateInventoryNameAliasNameMap();
                        }
                        if (this.InventoryAliasNameMap != null && this.InventoryAliasNameMap.Any())
                        {
                            for (int row = this.actualDataStartRow; row < totalRow; row++)
                            {
                                string inventoryName = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.inventoryNameColumnIndex].Value;
                                // Only exact matches on the cell text are replaced, and a blank
                                // mapped value leaves the alias in place.
                                if (this.InventoryAliasNameMap.ContainsKey(inventoryName))
                                {
                                    string inventoryNameFromAlias = this.InventoryAliasNameMap[inventoryName];
                                    if (!string.IsNullOrWhiteSpace(inventoryNameFromAlias))
                                    {
                                        this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[row, this.inventoryNameColumnIndex].Value = inventoryNameFromAlias;
                                        this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(row, this.inventoryNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
                // Shown on every run that does not throw, even if nothing was changed.
                ShowSuccessMessage("Inventory Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting inventory name from alias name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces InventoryAliasNameMap with the alias-to-name map from the inventory business
        /// layer.
        /// </summary>
        private void PopulateInventoryNameAliasNameMap()
        {
            try
            {
                var inventoryBL = new InventoryBL();
                this.InventoryAliasNameMap = inventoryBL.GetInventoryNameWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populatig inventory name from alias. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Each click moves the grid to the next cell that carries a comment, resuming from where
        /// the previous click stopped.
        /// </summary>
        private void btnShowValidationErrors_Click(object sender, EventArgs e)
        {
            try
            {
                ShowValidationErrorMessage();
            }
            catch (Exception ex)
            {
                string exceptionDetail = $"Exception while showing validation errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionDetail);
                ShowErrorMessage(exceptionDetail, false);
            }
        }

        /// <summary>
        /// Puts the validation cursor back at the first row and column, the one-based origin used
        /// by Range.
        /// </summary>
        private void ResetRowAndColumnValidationIndex()
        {
            try
            {
                this.currentRowValidationIndex = 1;
                this.currentColumnValidationIndex = 1;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting row and column validation index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Searches cells row by row, left to right, from the saved cursor for the next cell with a
        /// comment, selects it, and keeps the cursor for the next call.
        /// </summary>
        private void ShowValidationErrorMessage()
        {
            try
            {
                // These are counts of used rows and columns, and the loops below treat them as the
                // last one-based index to visit.
                int totalRowCount = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                int totalColumnCount = this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                bool isErrorCommentFound = false;
                // The row loop starts at the saved row, and the column loop starts at the saved
                // column for that first row only.
                for (int rowIndex = this.currentRowValidationIndex; rowIndex <= totalRowCount; rowIndex++)
                {
                    for (int columnIndex = this.currentColumnValidationIndex; columnIndex <= totalColumnCount; columnIndex++)
                    {
                        // Any comment counts as a validation error here, whatever its text.
                        if (this.salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Comment != null)
                        {
                            isErrorCommentFound = true;
                            this.currentRowValidationIndex = rowIndex;
                            this.currentColumnValidationIndex = columnIndex;
                            break;
                        }
                    }
                    if (isErrorCommentFound)
                    {
                        break;
                    }
                    else
                    {
                        // When a row has no comment, both cursor fields return to 1. The column
                        // reset makes the next row start at column 1, and if no comment is found
                        // at all, the cursor ends at (1,1), so the following click starts again
                        // from the top.
                        ResetRowAndColumnValidationIndex();
                    }
                }
                if (isErrorCommentFound)
                {
                    // Example: a comment at row 4, column 3 selects that cell and leaves the
                    // cursor at row 4, column 4 for the next click.
                    this.salesWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCell.MoveCurrentCell(this.currentRowValidationIndex, this.currentColumnValidationIndex);
                    // Move past the found cell so the next click does not stop on the same
                    // comment. If this passes the column count, the next scan simply moves on to
                    // the following row.
                    this.currentColumnValidationIndex++;
                }
                else
                {
                    // Shown once the scan passes the last used row with no further comment; the
                    // cursor is already back at the start.
                    ShowSuccessMessage("There are no more validation errors.");
                }
            }
            catch (Exception ex)
            {
                // Errors are shown here rather than rethrown, because this method is also the
                // whole body of the button handler.
                string exceptionDetail = $"Exception while showing errors. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionDetail);
                ShowErrorMessage(exceptionDetail, false);
            }
        }

        /// <summary>
        /// When disposing is true, releases the components container and then lets the base form
        /// release its own resources; when false, only the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
