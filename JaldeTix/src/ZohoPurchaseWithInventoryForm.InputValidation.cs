/*
 * Checks a purchase-with-inventory spreadsheet before it is posted. Each bad cell gets a cell
 * comment, and unknown suppliers, purchase ledgers and stock items are collected so the user can
 * be offered to create them. PopulateResultDataTableAndValidateData drives a run: it saves the
 * sheet to a timestamped CSV, has the preprocessor loader build and fill ResultDataTable, clears
 * old cell comments, then calls ValidateInputDataAndSetError. That method locates the header
 * columns, checks each data row and then calls ValidationInputLedgers for ledger names and
 * tax-ledger columns. The column-index fields set during the header scan are shared state read by
 * the row checks and by ValidationInputLedgers, so the header scan must run first.
 */
using BusinessEntity;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    public partial class ZohoPurchaseWithInventoryForm : Form
    {
        #region Validate Input Data And Set Error
        /// <summary>
        /// Returns true only when the required header columns exist, every data row passes and the
        /// ledger checks pass; errorMessage then stays empty. A missing header ends the method at
        /// once with a message naming that column. Row problems are all collected instead: each bad
        /// cell is marked and scanning goes on, so one run marks every issue. An empty used range
        /// returns true without any checks.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                // isValidInput starts true and is only ever lowered, so any single failing cell
                // makes the final result false.
                bool isValidInput = true;
                errorMessage = string.Empty;
                // The column indexes are reset before the header scan, so a column found on an
                // earlier run but since removed reads as -1 and fails the presence checks below.
                supplierNameColumnIndex = -1;
                supplierGstInColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                purchaseLedgerNameColumnIndex = -1;
                totalColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                narrationColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                purchaseChildVoucherTypeColumnIndex = -1;

                hsnCodeColumnIndex = -1;

                // A grid with fewer than actualDataStartRow - 1 rows fails here, before any header
                // lookup. For example, with actualDataStartRow of 3, a one-row grid is rejected
                // while a two-row grid passes.
                if (purchaseWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }

                // An empty used range counts as valid input: there is nothing to check, so no
                // header columns are required.
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return isValidInput;
                }

                // Header names are read from row 1, and the column count of that row's used range
                // bounds both the header scan and the blank-row test further down.
                int noOfColumns = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Header cells are addressed by zero-based position within row 1, while the Range
                // calls below take one-based columns, hence the stored indexes are columnIndex +
                // 1. A header at zero-based position 4 is stored as 5. Matching is exact and
                // case-sensitive, and if a header name repeats, the later column wins.
                for (int columnIndex = 0; columnIndex < noOfColumns; columnIndex++)
                {
                    if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        supplierNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        supplierGstInColumnIndex = columnIndex + 1;
                    }
                    else if ("Place_of_Supply".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                    }
                    else if ("Purchase_Ledger_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        purchaseLedgerNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Status".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusColumnIndex = columnIndex + 1;
                    }
                    else if ("StatusComments".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusCommentsColumnIndex = columnIndex + 1;
                    }
                    else if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        // Total also fixes the round-off column as the one just left of Total.
                        // With Total at zero-based position 9, totalColumnIndex becomes 10 and
                        // roundOffColumnIndex becomes 9, both one-based. The debit sum below
                        // relies on that neighbouring column.
                        totalColumnIndex = columnIndex + 1;
                        roundOffColumnIndex = columnIndex;
                    }
                    else if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Rate".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Qty".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = columnIndex + 1;
                    }
                    else if ("Invoice_Date".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                    }
                    else if ("Narration".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = columnIndex + 1;
                    }
                    else if ("Voucher_Type".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = columnIndex + 1;
                    }
                    else if ("HSN_Code".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        hsnCodeColumnIndex = columnIndex + 1;
                    }
                }
                // Presence checks stop at the first missing column in this fixed order, so the
                // message names only one absent header even if several are gone. Supplier_GSTIN
                // and Place_of_Supply are not required here.
                if (supplierNameColumnIndex == -1)
                {
                    errorMessage = "Supplier_Name column does not exists.";
                    return false;
                }
                if (purchaseLedgerNameColumnIndex == -1)
                {
                    errorMessage = "Purchase_Ledger_Name column does not exists.";
                    return false;
                }
                if (statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }
                if (statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }
                if (totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    return false;
                }
                if (inventoryAmountColumnIndex == -1)
                {
                    errorMessage = "Inventory_Amount column does not exists.";
                    return false;
                }
                if (hsnCodeColumnIndex == -1)
                {
                    errorMessage = "HSN_Code column does not exists.";
                    return false;
                }
                if (inventoryQtyColumnIndex == -1)
                {
                    errorMessage = "Inventory_Qty column does not exists.";
                    return false;
                }
                if (inventoryRateColumnIndex == -1)
                {
                    errorMessage = "Inventory_Rate column does not exists.";
                    return false;
                }
                if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    return false;
                }
                if (invoiceDateColumnIndex == -1)
                {
                    errorMessage = "Invoice_Date column does not exists.";
                    return false;
                }
                if (narrationColumnIndex == -1)
                {
                    errorMessage = "Narration column does not exists.";
                    return false;
                }
                if (inventoryNameColumnIndex == -1)
                {
                    errorMessage = "Inventory_Name column does not exists.";
                    return false;
                }
                if (purchaseChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }
                if (inventoryUnitOfMeasurementColumnIndex == -1)
                {
                    errorMessage = "Inventory_UOM column does not exists.";
                    return false;
                }

                // Data rows run from actualDataStartRow up to and including RowCount. The loop
                // stops at the first row whose cells 1 to noOfColumns are all blank, so rows after
                // a blank gap are never checked.
                int rowsCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                for (int rowIndex = actualDataStartRow; rowIndex < rowsCount + 1; rowIndex++)
                {
                    if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, noOfColumns].IsBlank)
                    {
                        break;
                    }

                    // Each required-text check treats whitespace-only text as missing; only
                    // presence is tested here.
                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DisplayText))
                    {
                        // AddComment puts the hint on the cell and InvalidateCell repaints just
                        // that cell so the marker shows at once. The same steps, plus the shared
                        // error message, repeat for each check below.
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].AddComment().Text = "Kindly provide valid invoice date (DD-MMM-YY).";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].AddComment().Text = "Kindly select valid supplier name.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].AddComment().Text = "Kindly select valid purchase ledger name.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseLedgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }

                    // The name, unit and HSN code are read as displayed for the stock-item lookup.
                    // A blank name skips the lookup, so that cell gets only the earlier comment
                    // asking for a name.
                    string inventoryName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText;
                    string inventoryUnit = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    string hsnCode = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(inventoryName))
                    {
                        // The lookup is an exact, case-sensitive match against the names in
                        // stockItems. An unknown item is queued with its unit and HSN code so the
                        // create-inventory prompt can pass them on. The same name on several rows
                        // is queued once per row, and Distinct is applied later by the caller.
                        if (!stockItems.Select(s => s.Name).ToList().Contains(inventoryName))
                        {
                            StockItem stockItem = new StockItem(inventoryName, inventoryUnit, string.Empty, decimal.Zero) { HSNCode = hsnCode };
                            invalidInventoryItems.Add(stockItem);
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValidInput = false;
                        }
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseChildVoucherTypeColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }

                    // A voucher type must be one of purchaseChildVoucherTypes, matched exactly;
                    // blank values were flagged just above and are not looked up.
                    string purchaseChildName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseChildVoucherTypeColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(purchaseChildName) && !purchaseChildVoucherTypes.Contains(purchaseChildName))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }

                    // Status may be blank or exactly NotStarted; any other value, including
                    // NotStarted in a different casing, is flagged.
                    string statusValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(statusValue) && !"NotStarted".Equals(statusValue))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }

                    // amount stays zero when Total is blank or does not parse under the current
                    // culture. The balance check below still runs in that case and compares the
                    // row's debits against zero.
                    string invoiceAmount = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                    decimal amount = new decimal();
                    if (string.IsNullOrWhiteSpace(invoiceAmount))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }
                    else if (!decimal.TryParse(invoiceAmount, out amount))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }

                    // The debit side is the sum of the columns from Inventory_Amount up to, but
                    // not including, Total, so it includes the round-off column; each value is
                    // rounded to two places by RoundingCellValue. With Inventory_Amount at 5 and
                    // Total at 10, columns 5 to 9 are added. If Inventory_Amount lies at or right
                    // of Total, nothing is added and the sum is zero.
                    decimal debitSum = new decimal();
                    for (int columnIndex = inventoryAmountColumnIndex; columnIndex < totalColumnIndex; columnIndex++)
                    {
                        decimal rowValue = RoundingCellValue(rowIndex, columnIndex, 2);
                        debitSum += rowValue;
                    }
                    // Total must equal that sum exactly. For example, inventory 100.00, a tax
                    // column of 18.00 and a round-off of 0.40 require a Total of 118.40, and the
                    // cell comment reports the computed sum.
                    if (amount - debitSum != decimal.Zero)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", debitSum.ToString());
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValidInput = false;
                    }
                }

                // Ledger checks run after the row loop even when row checks already failed, so the
                // supplier and purchase-ledger lists are filled for the caller's create-ledger
                // prompt.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isValidInput = false;
                }
                return isValidInput;
            }
            catch (Exception exception)
            {
                // Logged and rethrown so the caller still sees the failure.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Checks the supplier and purchase-ledger cells on each data row against the loaded ledger
        /// lists, and flags tax-ledger header columns that carry a non-zero amount. Unknown names
        /// are added to invalidPurchasePartyNameLedgers and invalidPurchaseLedgers in their
        /// original casing. This method only marks cells and returns false; the caller sets the
        /// error message.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // Known ledger names are upper-cased so that sheet values, upper-cased in the same
                // way, compare without regard to case.
                List<string> inputLedgers = this.PreProcessorLoader.GetInputLedgers()["TaxLedger"];
                List<string> qbLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> qbPurchaseAndExpenseLedgers = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> qbPurchasePartyNameLedgers = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Except uses ordinary case-sensitive string equality against the upper-cased
                // names, so an input tax ledger counts as present only when written in its
                // upper-case form. What remains is the set the header scan below looks for.
                List<string> missingQbLedgers = inputLedgers.Except(qbLedgers).ToList();

                bool isValidInput = true;

                int rowsCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                // An empty used range returns true before any row is read.
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return isValidInput;
                }

                int noOfColumns = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Uses the same row range and blank-row stop as the row checks in
                // ValidateInputDataAndSetError, and relies on the supplier and purchase-ledger
                // indexes that method found.
                for (int rowIndex = actualDataStartRow; rowIndex <= rowsCount; rowIndex++)
                {
                    if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, noOfColumns].IsBlank)
                    {
                        break;
                    }

                    string supplierName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].DisplayText;
                    // A blank supplier is not looked up here because the row check already flagged
                    // it. A failing name is kept once per row; the caller applies Distinct before
                    // prompting.
                    if (!string.IsNullOrWhiteSpace(supplierName) && !qbPurchasePartyNameLedgers.Contains(supplierName.ToUpper()))
                    {
                        invalidPurchasePartyNameLedgers.Add(supplierName);
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                        isValidInput = false;
                    }

                    string purchaseLedgerName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].DisplayText;
                    // The same case-insensitive lookup as for suppliers, against the purchase and
                    // expense ledgers.
                    if (!string.IsNullOrWhiteSpace(purchaseLedgerName) && !qbPurchaseAndExpenseLedgers.Contains(purchaseLedgerName.ToUpper()))
                    {
                        invalidPurchaseLedgers.Add(purchaseLedgerName);
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseLedgerNameColumnIndex);
                        isValidInput = false;
                    }
                }

                // A header whose upper-cased text is a missing tax ledger is flagged only when
                // some row of ResultDataTable holds a usable amount for it. Blank and zero values
                // are ignored; a non-zero or non-numeric value marks the column. For example,
                // values of blank, 0 and 12.50 flag the column at the third row, while all blank
                // or 0 leave it alone. The header text must also be a ResultDataTable column name,
                // since the rows are indexed by it.
                for (int columnIndex = 0; columnIndex < noOfColumns; columnIndex++)
                {
                    string displayName = purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText;
                    if (missingQbLedgers.Contains(displayName.ToUpper()))
                    {
                        bool columnHasDebitAmount = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[displayName] != null && !string.IsNullOrWhiteSpace(row[displayName].ToString()))
                            {
                                decimal amount;
                                if (decimal.TryParse(row[displayName].ToString(), out amount))
                                {
                                    decimal decimalSum = decimal.Zero;
                                    // A value that parses to zero, such as 0 or 0.00, counts as no
                                    // amount and the next row is tried.
                                    if (decimalSum.Equals(amount))
                                    {
                                        continue;
                                    }
                                }
                                columnHasDebitAmount = true;
                                break;
                            }
                        }

                        if (columnHasDebitAmount)
                        {
                            missingQbLedgers.Add(displayName);
                            // The comment goes on the header cell, since the problem concerns the
                            // whole ledger column rather than one row.
                            purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
                            isValidInput = false;
                        }
                    }
                }
                return isValidInput;
            }
            catch (Exception exception)
            {
                // Logged and rethrown so the caller still sees the failure.
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Recolours the Status cell of each data row, except rows showing Failed, to match the
        /// round-off cell on the same row. It scans the headers itself to refresh statusColumnIndex
        /// and the Total-based indexes. It does not reset them first, so values from an earlier
        /// scan remain if a header is absent.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int noOfColumns = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowsCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;

                for (int columnIndex = 0; columnIndex < noOfColumns; columnIndex++)
                {
                    if ("Status".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusColumnIndex = columnIndex + 1;
                    }

                    if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        roundOffColumnIndex = columnIndex;
                        totalColumnIndex = columnIndex + 1;
                    }
                }

                // Both indexes must be known; -1 means the column is unknown.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    // The loop covers actualDataStartRow through RowCount - 2 with no blank-row
                    // stop; with RowCount 10 and actualDataStartRow 3, rows 3 to 8 are recoloured.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowsCount - 1; rowIndex++)
                    {
                        // Rows showing Failed keep their current colour.
                        if(!"Failed".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText))
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Logged and rethrown so the caller still sees the failure.
                _logger.Error("Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        #endregion

        #region Populate Result Data Table and Validate Data
        /// <summary>
        /// Runs one full verification: saves the sheet to a new CSV in the Input folder under
        /// AppDataFolder, lets the preprocessor loader validate it and load it into
        /// ResultDataTable, then checks the sheet cell by cell. Only when showSuccessPopUp is set
        /// are text columns trimmed, rate and discount rounded, inventory amounts recalculated and
        /// a success message shown. Returns true only when every check passes. On failure it may
        /// open a create-ledger or create-inventory form instead of showing the error, and still
        /// returns false.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // The collected lists are cleared so names from a previous run are not offered
                // again for creation.
                invalidPurchasePartyNameLedgers.Clear();
                invalidPurchaseLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInventoryItems.Clear();

                string voucherWithInventoryInputFolderPath = Path.Combine(AppDataFolder, "Input");

                // The file name is the current time to the second (day, month, year, then hour,
                // minute, second), so each run writes a new file; two runs within the same second
                // would share a name.
                string csvFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                voucherWithInventoryInputFolderPath = Path.Combine(voucherWithInventoryInputFolderPath, csvFileName);

                SaveInputFile(voucherWithInventoryInputFolderPath);

                EntityMetadata.FilePath = voucherWithInventoryInputFolderPath;

                SetPreProcessors();

                // Load input data into a temporary datatable
                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                string validationMessage;
                // If the loader's own validation fails, its message is shown and the method stops
                // before the sheet is touched, so no cell comments are cleared or added.
                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out validationMessage))
                {
                    ShowErrorMessage(validationMessage, true);
                    return false;
                }

                // Only this path normalises the sheet: trimming the key text columns, rounding
                // Inventory_Rate and Discount, and recomputing inventory amounts change cell
                // values before the rows are read.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Supplier_Name");
                    TrimColumnValues("Inventory_Name");
                    TrimColumnValues("Inventory_UOM");
                    TrimColumnValues("Invoice_Number");

                    RoundOffColumn("Inventory_Rate");
                    RoundOffColumn("Discount");

                    CalculateInventoryAmount();
                    // Saved again and the table rebuilt from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(voucherWithInventoryInputFolderPath);
                    ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }

                // Rows are read from the saved file, so ResultDataTable reflects the sheet as of
                // the last save, including the normalised values when showSuccessPopUp is set.
                this.PreProcessorLoader.ReadData(ResultDataTable, voucherWithInventoryInputFolderPath);


                PopulateSummary();

                // Comments from the previous run are removed and the grid is repainted first, so
                // after this run only current problems carry comments.
                purchaseWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                purchaseWithInventorySpreadSheet.ActiveGrid.Invalidate();

                string errorMessage;

                // On failure the ledger prompt comes before the inventory prompt. Answering Yes to
                // either opens a non-modal creation form and returns false, leaving
                // re-verification to the user after creation. Answering No to both, or having
                // nothing to create, shows the generic error message.
                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    if ((invalidPurchasePartyNameLedgers != null && invalidPurchasePartyNameLedgers.Count() > 0) || (invalidPurchaseLedgers != null && invalidPurchaseLedgers.Count() > 0))
                    {
                        invalidPurchasePartyNameLedgers = invalidPurchasePartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} supplier(s) name and {1} purchase ledgers are not available in Zoho. Do you want to create it?", invalidPurchasePartyNameLedgers.Count, invalidPurchaseLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // Each new supplier takes its GSTIN from the sheet by exact name when
                            // the map has it, otherwise an empty GSTIN. Suppliers go under Sundry
                            // Creditors and purchase ledgers under Purchase Accounts.
                            Dictionary<string, string> supplierGstInSheetMap = PopulateSupplierGstInMapFromSheet();
                            List<LedgerCreation> newLedgers = invalidPurchasePartyNameLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Sundry Creditors", PartyGSTIN = (supplierGstInSheetMap != null && supplierGstInSheetMap.ContainsKey(l) ? supplierGstInSheetMap[l] : string.Empty) }).ToList();
                            newLedgers = newLedgers.Union(invalidPurchaseLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Purchase Accounts" })).ToList();
                            CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, newLedgers);
                            createNewLedgerForm.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                            createNewLedgerForm.Show();
                            return false;
                        }
                    }

                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        invalidInventoryItems = invalidInventoryItems.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} inventory item(s) are not available in Zoho. Do you want to create it?", invalidInventoryItems.Count), "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The form receives the queued items with their unit and HSN code.
                            // When it reports new inventory,
                            // CreateInventoryForm_NewInventoryCreated reloads stockItems so the
                            // next run finds those items.
                            CreateInventoryForm createInventoryForm = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, null);
                            createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            createInventoryForm.Show();
                            return false;
                        }
                    }
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    // The success message appears only when showSuccessPopUp is set; other callers
                    // just get true.
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException duplicateColumnException)
            {
                // Duplicate columns are logged with their own message before the general handler;
                // both handlers rethrow.
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reloads stockItems and refreshes the inventory name and unit dropdowns after items are
        /// created. The exact-name lookup in ValidateInputDataAndSetError then sees the new items
        /// on the next verification.
        /// </summary>
        private void CreateInventoryForm_NewInventoryCreated(object sender, EventArgs e)
        {
            try
            {
                stockItems.Clear();
                PopulateStockItems();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading inventories. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        #endregion
    }
}
