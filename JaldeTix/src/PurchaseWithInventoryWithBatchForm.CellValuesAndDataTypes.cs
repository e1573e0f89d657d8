/*
 * Keeps a purchase spreadsheet's cells consistent while it is edited. It finds columns by their
 * header text, flags supplier names missing from the ledger map, recomputes amount, round-off and
 * total, fills GSTIN and place of supply, and puts validation rules on date and numeric columns.
 * Column positions live in shared index fields, with -1 treated as not found; the header scans
 * fill them and the calculation methods read them, so a scan must run before a calculation uses
 * its column. Rate and amount-span edits pass through RoundingCellValue, which trims values to two
 * decimals via HasValidDecimal. Every method except the begin-edit handler logs and rethrows its
 * exceptions.
 */
using BusinessEntity;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryWithBatchForm : Form
    {
        #region Variables


        #endregion


        #region Methods

        /// <summary>
        /// HighlightMissingSupplierNames
        /// </summary>
        private void HighlightMissingSupplierNames()
        {
            // Attaches a cell comment to each non-blank data row whose supplier cell names no
            // ledger in the "PurchasePartyNameLedgers" list, and removes an existing comment once
            // the name matches. Nothing is checked when ledgersMap lacks that key. Rows run from
            // actualDataStartRow up to, but not including, RowCount.
            try
            {
                int totalRows = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                // A grid with no rows has nothing to check.
                if (totalRows <= 0)
                {
                    return;
                }

                // Scans the header row for Supplier_Name. Columns[i] is zero-based, so i + 1 gives
                // the one-based column number that Range[row, col] expects. A later match
                // overwrites an earlier one, so a repeated header resolves to its last column.
                int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Supplier_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        supplierNameColumnIndex = i + 1;
                    }
                }

                // -1 marks the column as not found; without this guard the Range lookups below
                // would address column -1.
                if (supplierNameColumnIndex == -1)
                {
                    return;
                }

                for (int i = actualDataStartRow; i < totalRows; i++)
                {
                    // A row whose cells are all empty, from column 1 through the last header
                    // column, is skipped, so blank rows never get a comment.
                    if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                    {
                        continue;
                    }
                    string ledgerName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Value;
                    if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                    {
                        var list = ledgersMap["PurchasePartyNameLedgers"];
                        bool found = false;
                        foreach (var ledger in list)
                        {
                            // The match ignores case through ToUpper, so a name typed in lower
                            // case matches the same ledger name in upper case. A blank supplier
                            // cell counts as found as soon as the list has any entry. Null ledgers
                            // and ledgers with blank names never match a non-blank cell.
                            if (string.IsNullOrWhiteSpace(ledgerName) || ((ledger != null)
                                && !string.IsNullOrWhiteSpace(ledger.Name) && ledgerName.ToUpper().Equals(ledger.Name.ToUpper())))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // The comment text is what the user sees on the cell; InvalidateCell
                            // asks the grid to repaint that cell so the change shows.
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex]
                                .AddComment().Text = "Ledger does not exists in tally.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, supplierNameColumnIndex);
                        }
                        else
                        {
                            // Removing the comment when the name now matches lets a corrected
                            // entry lose its earlier warning. Only a cell that already has a
                            // comment is repainted.
                            if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Comment != null)
                            {
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].Comment.Remove();
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, supplierNameColumnIndex);
                            }

                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Logs the full exception detail and rethrows, so the caller decides how to handle
                // the failure.
                _logger.Error("Exception while highlighting missing supplier names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes a row's amount as quantity times rate after the quantity or rate cell is
        /// edited. IsInventoryQtyChanged tells which of the two currentColumnIndex holds.
        /// </summary>
        private void PopulateInventoryAmountForQtyRate(int currentRowIndex, int currentColumnIndex, bool IsInventoryQtyChanged, string newValue)
        {
            try
            {
                // The amount is derived only when the rate, quantity and amount columns are all
                // known.
                if (inventoryRateColumnIndex == -1 || inventoryQtyColumnIndex == -1 || inventoryAmountColumnIndex == -1)
                {
                    return;
                }

                string qty = string.Empty, rate = string.Empty;
                decimal newQty = 0, newRate = 0;
                // The edited cell is read back from the sheet rather than taken from newValue. A
                // quantity edit is parsed as it stands through GetDecimalCellValue. A rate edit is
                // first rounded to two places in the cell by RoundingCellValue. newValue is then
                // replaced by that number's text.
                if (IsInventoryQtyChanged)
                {
                    newQty = GetDecimalCellValue(currentRowIndex, currentColumnIndex);
                }
                else
                {
                    newQty = RoundingCellValue(currentRowIndex, currentColumnIndex);
                }

                newValue = newQty.ToString();

                // The operand that was not edited is read from its cell's DisplayText, so it uses
                // what the grid shows.
                if (IsInventoryQtyChanged)
                {
                    qty = newValue;
                    rate = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryRateColumnIndex].DisplayText;
                }
                else
                {
                    rate = newValue;
                    qty = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryQtyColumnIndex].DisplayText;
                }

                // A blank operand counts as zero, so entering a quantity before any rate gives an
                // amount of 0.
                if (string.IsNullOrWhiteSpace(rate))
                {
                    rate = "0.00";
                }

                if (string.IsNullOrWhiteSpace(qty))
                {
                    qty = "0.00";
                }

                // If either text fails to parse, the amount cell is left as it was. Example:
                // quantity 1.5 and rate 2.25 give 3.375, which is written to the amount cell and
                // then rounded there to 3.38.
                if (decimal.TryParse(qty, out decimal qtyValue) && decimal.TryParse(rate, out decimal rateValue))
                {
                    decimal finalAmount = qtyValue * rateValue;
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, inventoryAmountColumnIndex].Value = finalAmount.ToString();
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, inventoryAmountColumnIndex);
                    // Rounding happens in the cell itself, so the stored amount keeps at most two
                    // decimals.
                    newQty = RoundingCellValue(currentRowIndex, inventoryAmountColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory amount based on qty and rate. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the supplier GSTIN and place-of-supply cells of a row from the ledger mapped to
        /// the supplier name just entered.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromSupplierName(int rowIndex, int colIndex, string newValue)
        {

            try
            {
                // Only an edit in the Supplier_Name column changes anything; calls for other
                // columns do nothing.
                if (supplierNameColumnIndex.Equals(colIndex))
                {
                    // The name is looked up exactly as typed. A blank name, an unknown name or a
                    // name mapped to null takes the else branch, which clears both cells so they
                    // never keep a previous supplier's values.
                    if (!string.IsNullOrWhiteSpace(newValue) && SupplierNameToGSTINMap.ContainsKey(newValue) && (SupplierNameToGSTINMap[newValue] != null))
                    {
                        string gstIn = string.Empty;
                        string placeOfSupply = string.Empty;
                        Ledger supplierNameLedger = SupplierNameToGSTINMap[newValue];
                        gstIn = supplierNameLedger.PartyGSTIN;
                        // Place of supply is taken from the ledger's State.
                        placeOfSupply = supplierNameLedger.State;

                        // A ledger without a GSTIN, or without a state, clears the matching cell
                        // rather than leaving the old text.
                        if (!string.IsNullOrWhiteSpace(gstIn))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = gstIn;
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }
                        else
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        }


                        if (!string.IsNullOrWhiteSpace(placeOfSupply))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);

                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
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
        /// Returns true when the text has at most two digits after its first dot, and also when it
        /// is blank or has no dot. Example: "12.345" has length 6 and its dot at 2, so 6 - 2 - 1 =
        /// 3 digits and the result is false; "12.3" gives 1 and true. Only "." is looked for, so
        /// text with another decimal separator always passes.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }

                return (s.Length - s.IndexOf(".") - 1) <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Parses the cell's Value first and falls back to DisplayText. When neither parses the
        /// result is 0, because a failed TryParse sets its out value to zero.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal value = 0;
                if (decimal.TryParse(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out value))
                {
                    return value;
                }

                decimal.TryParse(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out value);
                return value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Rounds a numeric cell to decimalPoints places (two by default), with midpoints away from
        /// zero, and writes the rounded text back. Rounding is triggered only when HasValidDecimal
        /// finds more than two decimals.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal value = 0;
                string cellValue = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // First pass, on Value. Example: "2.345" parses, has three decimals and becomes
                // 2.35 in the cell. "2.34" is left alone, but its number is kept in value.
                if (decimal.TryParse(cellValue, out value) && !HasValidDecimal(cellValue))
                {
                    value = Math.Round(value, decimalPoints, MidpointRounding.AwayFromZero);
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                // Second pass, which repeats the check on DisplayText and rounds again if the
                // shown text still has more than two decimals.
                string display = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (!decimal.TryParse(display, out _))
                {
                    return value;
                }
                if (decimal.TryParse(display, out value) && !HasValidDecimal(display))
                {
                    value = Math.Round(value, decimalPoints, MidpointRounding.AwayFromZero);
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                // The return comes from parsing DisplayText. When that text does not parse, the
                // value from Value is returned above.
                return value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Reads the header row once and records the one-based column of each known header in the
        /// shared index fields used by the amount, summary and GSTIN methods. A header that is not
        /// present leaves its field unchanged.
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Inventory_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = i + 1;
                    }
                    else if ("Inventory_UOM".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = i + 1;
                    }
                    else if ("Inventory_Amount".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                    else if ("Total".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }
                    else if ("Inventory_Qty".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                    }
                    else if ("Inventory_Rate".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                    }
                    else if ("Voucher_Type".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = i + 1;
                    }
                    else if ("Narration".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        supplierGstInColumnIndex = i + 1;
                    }

                    // Supplier_Name and Place_of_Supply are tested in a second chain, so a header
                    // already checked above is tested again here. A cell's text can equal only one
                    // name, so no header is recorded twice.
                    if ("Supplier_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        supplierNameColumnIndex = i + 1;
                    }
                    else if ("Place_of_Supply".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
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
        /// populate running summary
        /// </summary>
        /// <param name="currentRowIndex">current row index</param>
        /// <param name="currentColumnIndex">current column index</param>
        /// <param name="newValue">new value</param>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                // Recomputes a row's round-off and total after an edit in the quantity column, the
                // rate column, or any column from Inventory_Amount up to but not including the
                // round-off column. It sums the row's cells in that span, passes the sum with
                // GetCurrentRoundOffValue to numberUtility.GetRoundOffAndTotalValues, and writes
                // the two results into the round-off and Total cells.
                int totalRows = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (inventoryAmountColumnIndex != -1 && roundOffColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    if (currentColumnIndex.Equals(inventoryQtyColumnIndex) || currentColumnIndex.Equals(inventoryRateColumnIndex) || (currentColumnIndex >= inventoryAmountColumnIndex && currentColumnIndex < roundOffColumnIndex))
                    {
                        // Returns without changes when row 1 of the edited column holds the text
                        // Total.
                        if ("Total".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value))
                        {
                            return;
                        }

                        if (totalRows <= 0)
                        {
                            return;
                        }

                        decimal totalValue = 0;
                        decimal totalDecimal = 0;
                        decimal totalRoundOff = 0;
                        decimal value;
                        // Other columns are summed from their DisplayText; cells that do not
                        // parse, such as blanks, add nothing. The amount cell is read as it
                        // stands, so after a quantity or rate edit the amount must already have
                        // been recomputed for the total to include it.
                        for (int column = inventoryAmountColumnIndex; column < roundOffColumnIndex; column++)
                        {
                            // The edited column is left out here and added after rounding below,
                            // so its cell is trimmed to two decimals and that rounded number
                            // enters the sum.
                            if (column != currentColumnIndex)
                            {
                                if (decimal.TryParse(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, column].DisplayText, out value))
                                {
                                    totalValue = totalValue + value;
                                }
                            }
                        }

                        // A quantity or rate edit adds nothing for the edited column; only the
                        // amount span contributes. Example: an amount of 100.00 plus another span
                        // column edited to 18.005, which rounds to 18.01, gives a sum of 118.01.
                        if (!currentColumnIndex.Equals(inventoryQtyColumnIndex) && !currentColumnIndex.Equals(inventoryRateColumnIndex))
                        {
                            decimal value1 = RoundingCellValue(currentRowIndex, currentColumnIndex);
                            totalValue = totalValue + value1;
                        }

                        // How the sum splits into total and round-off is decided inside
                        // numberUtility; this method only stores the two outputs.
                        numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), totalValue, out totalDecimal, out totalRoundOff);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = totalRoundOff.ToString();
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = totalDecimal.ToString();
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);

                    }
                }



            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Cancels editing in any column whose row 2 cell reads Status or StatusComments. Unlike
        /// the other methods, errors here are logged and shown to the user, not rethrown out of the
        /// event handler.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value) ||
                    "StatusComments".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                string error = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Finds the Invoice_Date header and puts a date-only validation rule on that column for
        /// every row from actualDataStartRow through RowCount inclusive. When no column index has
        /// been recorded, it shows a message and applies nothing.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                // An empty used range has no header row to search, so the method stops before
                // indexing Rows[1].
                if(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalRows = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < totalColumns; i++)
                    {
                        if ("Invoice_Date".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            invoiceDateColumnIndex = i + 1;
                            // The first Invoice_Date header wins, because the scan stops at the
                            // match.
                            break;
                        }
                    }

                    if (invoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Invoice_Date column does not exists.", true);
                        return;
                    }

                    // The bound totalRows + 1 includes row RowCount itself.
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        // Each cell gets its own validation object. ErrorStyle Stop rejects a
                        // non-date entry, and ShowPromptBox turns on the cell's input prompt.
                        IDataValidation posdataValidation = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, invoiceDateColumnIndex].DataValidation;
                        posdataValidation.AllowType = ExcelDataType.Date;
                        posdataValidation.ErrorBoxText = "Only Date values are allowed.";
                        posdataValidation.ErrorBoxTitle = "Error";
                        posdataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        // With serial 1 (the first spreadsheet date) as the lower bound, any date
                        // passes, so the rule in effect only enforces the date type.
                        posdataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        posdataValidation.FirstFormula = "1";
                        posdataValidation.ShowPromptBox = true;
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps as the invoice date setter, applied to the Expiry_Date column and
        /// expDateColumnIndex.
        /// </summary>
        private void SetExpiryDateColumnDataType()
        {
            try
            {
                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalRows = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < totalColumns; i++)
                    {

                        if ("Expiry_Date".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            expDateColumnIndex = i + 1;
                            break;
                        }
                    }

                    if (expDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Expiry_Date column does not exists.", true);
                        return;
                    }

                    // Validation covers data rows only; header rows above actualDataStartRow get
                    // no rule.
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        IDataValidation posdataValidation = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, expDateColumnIndex].DataValidation;
                        posdataValidation.AllowType = ExcelDataType.Date;
                        posdataValidation.ErrorBoxText = "Only Date values are allowed.";
                        posdataValidation.ErrorBoxTitle = "Error";
                        posdataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        posdataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        posdataValidation.FirstFormula = "1";
                        posdataValidation.ShowPromptBox = true;
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting expiry date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Follows the same steps again, for the Mfg_Date column and mfgDateColumnIndex.
        /// </summary>
        private void SetMfgDateColumnDataType()
        {
            try
            {
                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalRows = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < totalColumns; i++)
                    {

                        if ("Mfg_Date".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            mfgDateColumnIndex = i + 1;
                            break;
                        }
                    }

                    // A missing header ends only this setter; SetDataTypeOnSheet still calls the
                    // next one.
                    if (mfgDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Mfg_Date column does not exists.", true);
                        return;
                    }

                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        IDataValidation posdataValidation = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, mfgDateColumnIndex].DataValidation;
                        posdataValidation.AllowType = ExcelDataType.Date;
                        posdataValidation.ErrorBoxText = "Only Date values are allowed.";
                        posdataValidation.ErrorBoxTitle = "Error";
                        posdataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        posdataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        posdataValidation.FirstFormula = "1";
                        posdataValidation.ShowPromptBox = true;
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting mfg date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }

        /// <summary>
        /// Puts a decimal-only validation rule on every column from Inventory_Amount through Total
        /// inclusive, and on the quantity and rate columns, for rows actualDataStartRow through
        /// RowCount.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int totalRows = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Unlike the date scans, this one does not stop at a match, so a repeated header
                // resolves to its last column.
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Total".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }

                    if ("Inventory_Amount".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }

                    if ("Inventory_Qty".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                    }

                    if ("Inventory_Rate".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                    }
                }

                // The four columns are checked in the order amount, Total, quantity, rate. Only
                // the first missing one is reported, and no validation is applied.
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

                // The span runs from the amount column to Total inclusive, so the round-off and
                // Total cells get the rule too. Example: amount at column 8 and Total at column 12
                // cover columns 8 to 12.
                for (int colIndex = inventoryAmountColumnIndex; colIndex <= totalColumnIndex; colIndex++)
                {
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        IDataValidation posdataValidation = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, colIndex].DataValidation;
                        posdataValidation.AllowType = ExcelDataType.Decimal;
                        posdataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        posdataValidation.ErrorBoxTitle = "Error";
                        posdataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        posdataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // With decimal.MinValue as the lower bound every number passes, so the
                        // rule enforces only the decimal type and negative values stay allowed.
                        posdataValidation.FirstFormula = decimal.MinValue.ToString();
                        posdataValidation.ShowPromptBox = true;
                    }
                }

                // The quantity and rate columns get the same decimal rule separately, since the
                // span above covers only the columns from amount to Total.
                if (inventoryQtyColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        IDataValidation posdataValidation = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryQtyColumnIndex].DataValidation;
                        posdataValidation.AllowType = ExcelDataType.Decimal;
                        posdataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        posdataValidation.ErrorBoxTitle = "Error";
                        posdataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        posdataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        posdataValidation.FirstFormula = decimal.MinValue.ToString();
                        posdataValidation.ShowPromptBox = true;
                    }
                }

                if (inventoryRateColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < totalRows + 1; i++)
                    {
                        IDataValidation posdataValidation = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryRateColumnIndex].DataValidation;
                        posdataValidation.AllowType = ExcelDataType.Decimal;
                        posdataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        posdataValidation.ErrorBoxTitle = "Error";
                        posdataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        posdataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        posdataValidation.FirstFormula = decimal.MinValue.ToString();
                        posdataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Applies the column validation rules in a fixed order: Invoice_Date, Mfg_Date,
        /// Expiry_Date, then the decimal columns. Nothing runs on a grid with no rows. A setter
        /// that finds its column missing shows a message and returns, so the next setter is still
        /// called.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();
                    SetMfgDateColumnDataType();
                    SetExpiryDateColumnDataType();
                    SetLedgersColumnDataType();
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
