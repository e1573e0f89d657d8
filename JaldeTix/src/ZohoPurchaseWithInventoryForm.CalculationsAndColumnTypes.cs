/*
 * Keeps the purchase-with-inventory spreadsheet consistent while it is edited. Header lookups scan
 * the header row read through Rows[1] and store one-based column positions in form fields that the
 * other methods read, so a lookup such as PopulateInventoryIndex or the data-type setup has to run
 * before the calculations; code that compares a field with -1 skips its work when that column was
 * not found. Cell-change code derives Inventory_Amount from Qty and Rate, rounds values to two
 * decimals, fills GSTIN and place of supply from the chosen supplier, and recomputes the round-off
 * and Total cells. Other methods flag names missing from the loaded ledger lists with cell
 * comments, attach date and decimal validation, block edits to status columns, and write a
 * voucher-type dropdown into the template workbook file.
 */
using BusinessEntity;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

//Version 9.6.1 To fix ASSIST-2594
namespace JaldeTix
{
    public partial class ZohoPurchaseWithInventoryForm : System.Windows.Forms.Form
    {
        #region Variables
        /// <summary>
        /// 9.15.A.1 : To fix ASSIST-3214 Purchase_Ledger_Name column index variable.
        /// </summary>
        private int purchaseLedgerNameColumnIndex = -1;
        #endregion Variables

        #region Function

        /// <summary>
        /// 9.15.A.1 : To fix ASSIST-3214 Method to highlight purchase ledger name.
        /// </summary>
        private void HighlightMissingPurchaseLedgerName()
        {
            // Attaches a cell comment to each non-blank data row whose Purchase_Ledger_Name is not
            // in the ledgersMap "PurchaseLedger" list. It removes an existing comment once the
            // name matches. Any exception is logged and rethrown to the caller.
            try
            {
                int totalRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRowCount > 0)
                {
                    // Column count of the header row in the used range; it bounds both the header
                    // search and the blank-row test below.
                    int totalCols = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    // Rows and Columns are zero-based arrays, so Rows[1] is sheet row 2 and a hit
                    // at col 0 becomes one-based column 1 for Range. There is no break, so with
                    // duplicate headers the last one wins. With no match the field keeps whatever
                    // it held before this call.
                    for (int col = 0; col < totalCols; col++)
                    {
                        if ("Purchase_Ledger_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                        {
                            purchaseLedgerNameColumnIndex = col + 1;
                        }
                    }

                    // Without the column, or without the "PurchaseLedger" list, nothing is flagged
                    // and comments left by earlier runs stay as they are.
                    if (purchaseLedgerNameColumnIndex != -1)
                    {
                        if (ledgersMap.ContainsKey("PurchaseLedger"))
                        {
                            List<Ledger> ledgers = ledgersMap["PurchaseLedger"];

                            // Stops one short of RowCount, while the validation setup further down
                            // loops up to and including RowCount.
                            for (int row = actualDataStartRow; row < totalRowCount; row++)
                            {
                                // A row whose cells are all blank across the header width is
                                // skipped, so empty trailing rows get no comment.
                                if (!purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, totalCols].IsBlank)
                                {
                                    string supplierName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].Value;
                                    bool isLedgerExists = false;
                                    foreach (Ledger ledger in ledgers)
                                    {
                                        // A blank name counts as found, so it is never flagged as
                                        // long as the list has at least one entry. An empty list
                                        // leaves isLedgerExists false, and then every non-blank
                                        // row is flagged, even one whose name cell is blank. Names
                                        // are compared after ToUpper, so "abc traders" matches
                                        // "ABC Traders". Null ledgers and ledgers without a name
                                        // are passed over.
                                        if (string.IsNullOrWhiteSpace(supplierName) || ledger != null &&
                                            !string.IsNullOrWhiteSpace(ledger.Name) && supplierName.ToUpper().Equals(ledger.Name.ToUpper()))
                                        {
                                            isLedgerExists = true;
                                            break;
                                        }
                                    }

                                    if (!isLedgerExists)
                                    {
                                        // A missing name gets AddComment on every run.
                                        // InvalidateCell repaints the cell so the marker shows at
                                        // once.
                                        var txtBox = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].AddComment();
                                        txtBox.Text = "Ledger does not exists in Zoho.";
                                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, purchaseLedgerNameColumnIndex);
                                    }
                                    else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].Comment != null)
                                    {
                                        // A matching name clears the marker left by an earlier
                                        // run, so running the check again after a correction
                                        // leaves no stale comment.
                                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].Comment.Remove();
                                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, purchaseLedgerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing sales ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrowing leaves error display to the caller, unlike the begin-edit handler
                // further down, which shows the message itself.
                throw;
            }
        }

        /// <summary>
        /// 9.15.A.1 : To fix ASSIST-3214 Method to highlight missing supplier names.
        /// </summary>
        private void HighlightMissingSupplierNames()
        {
            // Same check as the purchase ledger pass, but against the "PurchasePartyNameLedgers"
            // list and the Supplier_Name column. Its index is the shared supplierNameColumnIndex
            // field, which PopulateInventoryIndex and
            // PopulateGstInAndPlaceOfSupplyFromSupplierName also read or set.
            try
            {
                int totalRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRowCount > 0)
                {
                    int totalCols = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int col = 0; col < totalCols; col++)
                    {
                        if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                        {
                            supplierNameColumnIndex = col + 1;
                        }
                    }

                    if (supplierNameColumnIndex != -1)
                    {
                        // Unlike the purchase ledger pass, the list is looked up inside the row
                        // loop. If the list is absent, each row is skipped without touching its
                        // existing comment.
                        for (int row = actualDataStartRow; row < totalRowCount; row++)
                        {
                            if (!purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, totalCols].IsBlank)
                            {
                                string supplierName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].Value;

                                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                                {
                                    List<Ledger> ledgers = ledgersMap["PurchasePartyNameLedgers"];
                                    bool isLedgerExists = false;
                                    foreach (Ledger ledger in ledgers)
                                    {
                                        // Blank names count as found when the list has entries.
                                        // The comparison ignores letter case through ToUpper, so
                                        // only spelling decides a flag.
                                        if (string.IsNullOrWhiteSpace(supplierName) || ledger != null &&
                                            !string.IsNullOrWhiteSpace(ledger.Name) && supplierName.ToUpper().Equals(ledger.Name.ToUpper()))
                                        {
                                            isLedgerExists = true;
                                            break;
                                        }
                                    }

                                    if (!isLedgerExists)
                                    {
                                        var txtBox = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].AddComment();
                                        txtBox.Text = "Ledger does not exists in Zoho.";
                                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                                    }
                                    else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].Comment != null)
                                    {
                                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].Comment.Remove();
                                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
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
        /// Recomputes Inventory_Amount as Qty times Rate for one row after either of those cells
        /// changes. The changed cell is read from its stored Value; the passed newValue is
        /// overwritten. The other factor comes from its DisplayText. Example: Qty 3 and Rate typed
        /// as 12.345 → the rate is rounded and written back as 12.35, and the amount is 3 × 12.35 =
        /// 37.05. Nothing happens unless the Rate, Qty and Amount columns were all found.
        /// </summary>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, bool IsInventoryQtyChanged, string newValue)
        {
            try
            {
                if (inventoryRateColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryAmountColumnIndex != -1)
                {
                    string qty = string.Empty;
                    string rate = string.Empty;
                    decimal value = new decimal();

                    // A quantity is parsed as it is, with no rounding. A rate is first rounded to
                    // two places and written back to its cell, so the product uses the rounded
                    // rate.
                    if (IsInventoryQtyChanged)
                    {
                        // A quantity that does not parse comes back as 0, so the amount becomes 0.
                        value = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                    }
                    else
                    {
                        value = RoundingCellValue(currentRowIndex, currentColumnIndex);
                    }

                    newValue = value.ToString();

                    if (IsInventoryQtyChanged)
                    {
                        qty = newValue;
                        rate = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                    }
                    else
                    {
                        rate = newValue;
                        qty = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                    }

                    // A blank factor counts as zero, so clearing either cell sets the amount to 0.
                    if (string.IsNullOrWhiteSpace(rate))
                    {
                        rate = "0.00";
                    }

                    if (string.IsNullOrWhiteSpace(qty))
                    {
                        qty = "0.00";
                    }

                    decimal qnty = 0.00M;
                    decimal _rate = 0.00M;

                    // If the other factor's display text is not a number, the amount cell is left
                    // unchanged.
                    if (decimal.TryParse(qty, out qnty) && decimal.TryParse(rate, out _rate))
                    {
                        // Product at full precision, e.g. 2.5 × 1.333 = 3.3325. The
                        // RoundingCellValue call that follows cuts it to 3.33 and writes that back
                        // to the cell.
                        decimal result = qnty * _rate;
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = result.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);

                        // 9.14.A.12 To format the decimal value 
                        value = RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating inventory amount based on qty and rate. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Acts only when the edited column is Supplier_Name. The typed name is looked up as it is
        /// in SupplierNameToGSTINMap. A hit fills Supplier_GSTIN and Place_of_Supply from the
        /// ledger's PartyGSTIN and State, while a miss or a blank name clears both cells. In every
        /// case both cells are overwritten, so values typed there by hand are replaced.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromSupplierName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (supplierNameColumnIndex.Equals(colIndex))
                {
                    if (!string.IsNullOrWhiteSpace(newValue) && SupplierNameToGSTINMap.ContainsKey(newValue) && SupplierNameToGSTINMap[newValue] != null)
                    {
                        string gstIn = string.Empty;
                        string state = string.Empty;

                        Ledger matchedLedger = SupplierNameToGSTINMap[newValue];
                        gstIn = matchedLedger.PartyGSTIN;
                        state = matchedLedger.State;

                        // An empty GSTIN on a matched ledger clears the cell rather than keeping
                        // the old text, so switching suppliers never carries over the previous
                        // supplier's GSTIN.
                        if (!string.IsNullOrWhiteSpace(gstIn))
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = gstIn;
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }
                        else
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }

                        // State follows the same rule: a present value is copied, and an absent
                        // one clears the place of supply.
                        if (!string.IsNullOrWhiteSpace(state))
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = state;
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
                _logger.Error($"Exception while populating gstIn and place of supply from supplier name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        
        /// <summary>
        /// Returns true when s needs no rounding: it is blank, has no ".", or has at most two
        /// characters after the first ".". Examples: "12.3" → 4 − 2 − 1 = 1 → true; "12.345" → 6 −
        /// 2 − 1 = 3 → false. Only the literal "." is looked for, and the limit is fixed at two
        /// whatever precision the caller rounds to.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || (s.IndexOf(".") == -1))
                {
                    return true;
                }
                return (s.Length - s.IndexOf(".") - 1) <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        
        /// <summary>
        /// Reads a cell as a decimal without rounding, trying its stored Value first and then its
        /// DisplayText. It returns 0 when neither parses, because a failed TryParse leaves the out
        /// value at zero. Nothing is written back to the cell.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal value = 0.00M;
                if (decimal.TryParse(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out value))
                {
                    return value;
                }
                else
                {
                    decimal.TryParse(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out value);
                }

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rounds a cell to decimalPoints places with MidpointRounding.AwayFromZero, writes the
        /// rounded text back, and returns the number as displayed. The stored Value and the
        /// DisplayText are both checked, and only text with more than two digits after the point is
        /// rewritten. Example: Value "-1.005" → -1.01 (away from zero, not to even) is stored and
        /// the cell is repainted.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal valueToReturn = 0.00M;
                string value = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;

                // A value with two or fewer decimals, or one that does not parse, is left in the
                // cell untouched.
                if (decimal.TryParse(value, out valueToReturn) && !HasValidDecimal(value))
                {
                    valueToReturn = Math.Round(valueToReturn, decimalPoints, MidpointRounding.AwayFromZero);
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = valueToReturn.ToString();
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                // The return value comes from this second parse of DisplayText. If DisplayText
                // does not parse, the number from Value is returned.
                string displayText = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (!decimal.TryParse(displayText, out _))
                {
                    return valueToReturn;
                }
                // The displayed number replaces the one read from Value, so a cell format showing
                // fewer decimals decides the result. For example, a stored 4.25 displayed as "4.3"
                // returns 4.3, and the cell is not rewritten.
                if (decimal.TryParse(displayText, out valueToReturn) && !HasValidDecimal(displayText))
                {
                    valueToReturn = Math.Round(valueToReturn, decimalPoints, MidpointRounding.AwayFromZero);
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = valueToReturn.ToString();
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                return valueToReturn;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Scans the header row and stores the one-based position of each header name that this
        /// form's calculations use in its own field. A header that is not found leaves its field
        /// unchanged, and a duplicate header resolves to its last occurrence.
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                // Counts every used column rather than only the header row, which is what the
                // other lookups use, so the scan width can differ from theirs.
                int totalCols = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int col = 0; col < totalCols; col++)
                {
                    if ("Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        inventoryNameColumnIndex = col + 1;
                    }
                    else if ("Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = col + 1;
                    }
                    else if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        inventoryAmountColumnIndex = col + 1;
                    }
                    else if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        // Round-off is taken to be the column directly left of Total. A Total
                        // header at zero-based 10 gives totalColumnIndex 11 and
                        // roundOffColumnIndex 10. PopulateRunningSummary sums from
                        // Inventory_Amount up to, but not including, that round-off column.
                        roundOffColumnIndex = col ;
                        totalColumnIndex = col + 1;
                    }
                    else if ("Inventory_Qty".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        inventoryQtyColumnIndex = col + 1;
                    }
                    else if ("Inventory_Rate".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        inventoryRateColumnIndex = col + 1;
                    }
                    else if ("Voucher_Type".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = col + 1;
                    }
                    else if ("Narration".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        narrationColumnIndex = col + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        supplierGstInColumnIndex = col + 1;
                    }

                    // 9.15.A.1 : To fix ASSIST-3214
                    if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        supplierNameColumnIndex = col + 1;
                    }
                    else if ("Place_of_Supply".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        placeOfSupplyColumnIndex = col + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory index. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// 9.14.A.15 : To fix ASSIST-557 To Support Round-off (+/-) for ZOHO
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            // Recomputes one row's round-off and Total after an edit to Qty, Rate or any column
            // between Inventory_Amount and round-off. It sums the parsable cells in that span,
            // then passes the sum and the current round-off setting to numberUtility, which gives
            // back the grand total and the round-off amount written into the row. The Amount,
            // round-off, Qty and Rate indexes must already be set, as PopulateInventoryIndex does.
            try
            {
                int totalRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (inventoryAmountColumnIndex != -1 && roundOffColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    // Columns in [inventoryAmountColumnIndex, roundOffColumnIndex) feed the total
                    // directly, and Qty and Rate feed it through Inventory_Amount. Edits
                    // elsewhere, including to the round-off and Total cells, cause no
                    // recalculation.
                    bool isCalculationRequired = currentColumnIndex.Equals(inventoryQtyColumnIndex)
                        || currentColumnIndex.Equals(inventoryRateColumnIndex)
                        || (currentColumnIndex >= inventoryAmountColumnIndex && currentColumnIndex < roundOffColumnIndex);

                    if (isCalculationRequired)
                    {
                        // Also skipped when row 1 of the edited column reads "Total" or when the
                        // grid has no rows.
                        if (!"Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value) && totalRowCount > 0)
                        {
                            decimal totalAmount = 0.00M;

                            // The edited cell is left out here and added after rounding below, so
                            // it counts once and in rounded form. A cell whose display text is not
                            // a number adds nothing. Example: amount 100, two other cells at 9 and
                            // 9, and the edited cell typed as 9.005 → 100 + 9 + 9 + 9.01 = 127.01.
                            for (int i = inventoryAmountColumnIndex; i < roundOffColumnIndex; i++)
                            {
                                decimal amount;
                                if (i != currentColumnIndex && decimal.TryParse(purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, i].DisplayText, out amount))
                                {
                                    totalAmount += amount;
                                }
                            }

                            // For a Qty or Rate edit, the amount cell is read as currently
                            // displayed. The sum therefore includes the new amount only if
                            // PopulateInventoryAmountForQtyRate has already updated that cell.
                            if (!currentColumnIndex.Equals(inventoryQtyColumnIndex) && !currentColumnIndex.Equals(inventoryRateColumnIndex))
                            {
                                decimal value = RoundingCellValue(currentRowIndex, currentColumnIndex);
                                totalAmount += value;
                            }

                            decimal grandTotal, roundOffValue;
                            // The round-off rule lives in numberUtility and
                            // GetCurrentRoundOffValue. This method only writes the two results,
                            // round-off first and then Total.
                            numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalAmount, out grandTotal, out roundOffValue);

                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffValue.ToString();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = grandTotal.ToString();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Cancels editing in any column whose row-2 header is "Status" or "StatusComments", which
        /// keeps those columns read-only in the grid. Errors are logged and shown to the user
        /// instead of rethrown, so a failure does not leave the event handler.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                    "StatusComments".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }

            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// 9.14.1 : To fix ASSIST-557 To Support Round-Off (+/-) for ZOHO
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            // Attaches date-only validation to the Invoice_Date cell of each data row, from
            // actualDataStartRow through RowCount inclusive. A non-date entry is rejected with a
            // Stop error box. If the column is missing, an error is shown and the method returns
            // without throwing.
            try
            {
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) return;

                int totalRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRowCount > 0)
                {
                    int totalCols = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int col = 0; col < totalCols; col++)
                    {
                        // Unlike the other lookups, this one breaks at the first match, so with
                        // duplicate headers the leftmost Invoice_Date is used.
                        if ("Invoice_Date".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                        {
                            invoiceDateColumnIndex = col + 1;
                            break;
                        }
                    }


                    // This tests the shared field, so a column found on an earlier run still
                    // passes even if this scan found nothing.
                    if (invoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Invoice_Date column does not exists.", true);
                        return;
                    }

                    // The bound is RowCount + 1, so row index RowCount is covered as well.
                    for (int row = actualDataStartRow; row < (totalRowCount + 1); row++)
                    {
                        var dataValidation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Date;
                        dataValidation.ErrorBoxText = "Only Date values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Allowing any date from serial 1 (the first spreadsheet date) onward means
                        // only the type of the value is enforced, not a range.
                        dataValidation.FirstFormula = "1";
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        
        /// <summary>
        /// Attaches decimal-only validation to each data row of every column from Inventory_Amount
        /// through Total inclusive, and of Inventory_Qty and Inventory_Rate. The four headers are
        /// located first. The first missing one, checked in the order Amount, Total, Qty, Rate,
        /// shows an error and ends the method before any validation is applied.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int totalRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) return;

                int totalCols = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int col = 0; col < totalCols; col++)
                {
                    if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        totalColumnIndex = col + 1;
                    }

                    if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        inventoryAmountColumnIndex = col + 1;
                    }

                    if ("Inventory_Qty".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        inventoryQtyColumnIndex = col + 1;
                    }

                    if ("Inventory_Rate".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        inventoryRateColumnIndex = col + 1;
                    }
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Amount column does not exists.", true);
                    return;
                }

                if (totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }

                if (inventoryQtyColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Qty column does not exists.", true);
                    return;
                }

                if (inventoryRateColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Rate column does not exists.", true);
                    return;
                }

                // Every column in this span gets the rule, including the one left of Total that
                // PopulateInventoryIndex treats as round-off.
                for (int col = inventoryAmountColumnIndex; col <= totalColumnIndex; col++)
                {
                    for (int row = actualDataStartRow; row < (totalRowCount + 1); row++)
                    {
                        var dataValidation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, col].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // GreaterOrEqual against decimal.MinValue admits every decimal, so the
                        // rule checks only that the entry is a number, not its size. Negative
                        // values are accepted.
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                // If Qty or Rate lies inside the Amount-to-Total span, its cells simply get the
                // same rule a second time.
                if (inventoryQtyColumnIndex != -1)
                {
                    for (int row = actualDataStartRow; row < (totalRowCount + 1); row++)
                    {
                        var dataValidation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryQtyColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
                if (inventoryRateColumnIndex != -1)
                {
                    for (int row = actualDataStartRow; row < (totalRowCount + 1); row++)
                    {
                        var dataValidation = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryRateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Applies the date rule and then the decimal rules, and only when the grid has rows. The
        /// date step returns rather than throws when Invoice_Date is missing, so the decimal step
        /// still runs after that error message.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (purchaseWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works on the template workbook stored at CsvTemplateFilePath, not on the on-screen
        /// sheet. It opens the file with XlsIO and finds the Voucher_Type column. It writes the
        /// sorted purchaseChildVoucherTypes into a hidden PURCHASE_CHILD_VOUCHER_TYPES sheet,
        /// points a list validation on that column at those names, and saves over the same file.
        /// The using block disposes the engine after the save.
        /// </summary>
        private void SetPurchaseChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excel = new ExcelEngine())
                {
                    IApplication application = excel.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();

                    // The template's validation rows are sized from the on-screen grid's RowCount,
                    // so the dropdown spans as many rows as the displayed sheet.
                    int startRowNo = actualDataStartRow;
                    int totalRowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int summaryPurchaseChildVoucherTypeColumnIndex = -1;
                
                    if (totalRowCount > 0)
                    {
                        int totalCols = worksheet.UsedRange.Columns.Count();

                        // The header row is taken as the row just above actualDataStartRow.
                        // Headers are matched case-insensitively starting at column 1, and the
                        // first match wins.
                        for (int col = 1; col < totalCols; col++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1 , col].Value.ToUpper()))
                            {
                                summaryPurchaseChildVoucherTypeColumnIndex = col;
                                break;
                            }
                        }
                    }

                    // If no Voucher_Type header is found, no sheet or validation is added, but the
                    // file is still saved below.
                    if (summaryPurchaseChildVoucherTypeColumnIndex != -1)
                    {
                        var dataValidation = worksheet.Range[startRowNo, summaryPurchaseChildVoucherTypeColumnIndex, totalRowCount, summaryPurchaseChildVoucherTypeColumnIndex].DataValidation;
                        // Sorts the shared list in place, so any code that reads it afterwards
                        // sees the sorted order.
                        purchaseChildVoucherTypes.Sort();

                        // The hidden sheet is created once and reused on later runs. Clear empties
                        // it so that names removed from the list do not linger.
                        if (workbook.Worksheets.Where(w => "PURCHASE_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_CHILD_VOUCHER_TYPES");
                        }

                        var childVoucherTypesSheet = workbook.Worksheets["PURCHASE_CHILD_VOUCHER_TYPES"];
                        childVoucherTypesSheet.Clear();
                        childVoucherTypesSheet.Visibility = WorksheetVisibility.Hidden;

                        // With an empty list the hidden sheet stays empty and the column gets no
                        // list validation.
                        if (purchaseChildVoucherTypes.Count > 0)
                        {
                            int totalUsedRow = childVoucherTypesSheet.UsedRange.Rows.Count();
                            var itemLedgerRange = childVoucherTypesSheet.Range;
                            int count = 0;
                            foreach (string inventoryName in purchaseChildVoucherTypes)
                            {
                                count++;
                                // Names go down column A from row 1, one per row, so on the
                                // cleared sheet the used range below spans exactly the names
                                // written.
                                itemLedgerRange[count, 1].Value = inventoryName;
                            }
                            totalUsedRow = childVoucherTypesSheet.UsedRange.Rows.Count();
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = childVoucherTypesSheet.UsedRange[1, 1, totalUsedRow, 1];
                            // With the error box turned off, values outside the list can still be
                            // entered, and the list works as a pick-list of suggestions.
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }
                    // Overwrites the template in place, so later reads of CsvTemplateFilePath see
                    // the hidden sheet and the dropdown.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion
    }
}
