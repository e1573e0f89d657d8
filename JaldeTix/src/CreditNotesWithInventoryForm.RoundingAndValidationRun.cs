/*
 * Recomputes, rounds and verifies the credit-note grid with inventory lines. Header row 1 is
 * scanned to find column positions, which are kept in shared index fields as 1-based numbers for
 * Range[row, column]. Row loops start at actualDataStartRow and stop at the first fully blank row.
 * Cells are rounded in place to two decimals, amounts are rebuilt from quantity, rate and
 * discount, and the round-off choice held in the split button's text drives each row's Total and
 * RoundOff cells. Verification saves the grid as a timestamped CSV, rebuilds the loader objects,
 * reads the table back and, when ledgers, units or items are missing, offers creation forms whose
 * completion events reload the lookup lists and re-mark cells.
 */
#region Namespace

using BusinessEntity;
using BusinessLayer;
using ExcelDataUtility;
using PreProcessorLoader;
using PreProcessorUploader;
using PreProcessorUploader.Validator;
using Syncfusion.Windows.Forms.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using global::Utility.ExceptionHelper;

#endregion

namespace JaldeTix
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        #region Private Methods

        /// <summary>
        /// Reads header row 1 and records where each known column sits. The loop index is
        /// zero-based into the row's column collection, while the stored values are 1-based for
        /// Range[row, column], hence the +1. There is no break, so a header that appears twice
        /// leaves its last position. A header that is absent leaves its field unchanged from before
        /// the call.
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                // Bounded by the used-range column count, whereas the other methods here use the
                // column count of used row 1.
                int totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Inventory_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_UOM".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Amount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                    }
                    else if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        // RoundOff is taken to be the column directly left of Total, and that
                        // column's header text is not checked. Total at zero-based position 9
                        // gives totalColumnIndex 10 and roundOffColumnIndex 9, both 1-based.
                        roundOffColumnIndex = columnIndex;
                        totalColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Qty".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Rate".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = columnIndex + 1;
                    }
                    else if ("Discount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        discountColumnIndex = columnIndex + 1;
                    }
                    else if ("Customer_GSTIN".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerGstInColumnIndex = columnIndex + 1;
                    }
                    else if ("Place_of_Supply".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                    }
                    else if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerNameColumnIndex = columnIndex + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so the caller's catch decides whether the user sees the
                // error.
                _logger.Error("Exception while populating inventory index. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes Inventory_Amount for each data row as quantity × rate × (100 − discount) /
        /// 100, writes it to the sheet and rounds it in place. Runs only when both the quantity and
        /// rate columns were found; the discount column is not checked. Errors are logged and shown
        /// rather than rethrown, so callers carry on after a failure.
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                // An empty sheet has no header row, so there is nothing to index or compute.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Width of the header row, used to test whether a whole data row is blank.
                int totalColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Rescans the header on every call, so a header that was edited or reordered is
                // picked up before any amounts are written.
                PopulateInventoryIndex();

                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    // The loop runs up to and including the grid's RowCount, because Range rows
                    // are 1-based.
                    int lastRowCountIndex = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int rowCountIndex = actualDataStartRow; rowCountIndex < lastRowCountIndex + 1; rowCountIndex++)
                    {
                        // The first row that is blank across every header column ends the data;
                        // rows below it are not processed even if they hold values.
                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, 1, rowCountIndex, totalColumnCount].IsBlank)
                        {
                            break;
                        }

                        // calculate inventory amount
                        string inventoryQty = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, inventoryQtyColumnIndex].DisplayText;
                        string inventoryRate = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, inventoryRateColumnIndex].DisplayText;
                        string inventoryDiscount = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, discountColumnIndex].DisplayText;

                        // Blank cells count as zero. A row with no discount is therefore charged
                        // the full price, and a row with no rate or no quantity gets an amount of
                        // 0.
                        if (string.IsNullOrWhiteSpace(inventoryRate))
                        {
                            inventoryRate = "0.00";
                        }
                        if (string.IsNullOrWhiteSpace(inventoryQty))
                        {
                            inventoryQty = "0.00";
                        }

                        if (string.IsNullOrWhiteSpace(inventoryDiscount))
                        {
                            inventoryDiscount = "0.00";
                        }

                        // If any of the three texts is non-numeric, the row's amount cell keeps
                        // its previous content.
                        if (decimal.TryParse(inventoryQty, out decimal inventoryQuantity) &&
                            decimal.TryParse(inventoryRate, out decimal inventoryPrice) &&
                            decimal.TryParse(inventoryDiscount, out decimal discount))
                        {
                            // Discount is a percentage: quantity 3, rate 10.50 and discount 10
                            // give 3 × 10.50 × 90 / 100 = 28.35.
                            decimal amount = inventoryQuantity * inventoryPrice * ((new decimal(100) - discount) / new decimal(100));
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, inventoryAmountColumnIndex].Value = amount.ToString();
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowCountIndex, inventoryAmountColumnIndex);

                            // The raw product can carry more than two decimals. Quantity 3 at rate
                            // 10.333 gives 30.999, which this call rounds to 31.00 and writes
                            // back; the return value is not used here.
                            RoundingCellValue(rowCountIndex, inventoryAmountColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while calculating inventory amount. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Normalises one numeric column in place. Only Inventory_Qty, Inventory_Rate and Discount
        /// are recognised; any other name leaves columnIndex at -1 and nothing changes. Quantity is
        /// rewritten as its parsed decimal without rounding, while rate and discount are rounded to
        /// two places away from zero. A non-blank cell that does not parse is written back as 0.
        /// </summary>
        private void RoundOffColumn(String columnName)
        {
            try
            {
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;

                // Stops at the first header that matches the requested name, unlike
                // PopulateInventoryIndex, which keeps the last match.
                for (int index = 0; index < totalColumnCount; index++)
                {
                    if (columnName.Equals("Inventory_Qty") && "Inventory_Qty".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                    else if (columnName.Equals("Discount") && "Discount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int lastRowCountIndex = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int rowCountIndex = actualDataStartRow; rowCountIndex < lastRowCountIndex + 1; rowCountIndex++)
                    {
                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, 1, rowCountIndex, totalColumnCount].IsBlank)
                        {
                            break;
                        }

                        var value = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, columnIndex].DisplayText;

                        // Cells that are empty in both the stored value and the shown text are
                        // left untouched, so empty optional cells do not turn into 0.
                        if (string.IsNullOrWhiteSpace(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, columnIndex].Value) && string.IsNullOrWhiteSpace(value))
                        {
                            continue;
                        }

                        decimal roundValue;
                        if ("Inventory_Qty".Equals(columnName))
                        {
                            roundValue = GetDecimalCellValue(rowCountIndex, columnIndex);
                        }
                        else
                        {
                            roundValue = RoundingCellValue(rowCountIndex, columnIndex);
                        }

                        // Writes back even when RoundingCellValue already did, so each processed
                        // cell ends up holding the decimal's own string form.
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, columnIndex].Value = roundValue.ToString();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowCountIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while rounding off inventory qty. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Handles a pick from the round-off drop-down. It rounds rates and discounts, recomputes
        /// amounts, rebuilds each row's Total and RoundOff cells and shows the grand total. Errors
        /// are logged and shown, not rethrown.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selectedRoundOffItem = e.ClickedItem.Text;
                // Set before the empty-sheet check, so the choice is kept even when there are no
                // rows. GetCurrentRoundOffValue later reads this text as the round-off mode.
                splitRoundOffButton.Text = selectedRoundOffItem;

                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Both headers are tested on every column with no break, so a repeated header
                // leaves its last position.
                for (int index = 0; index < totalColumnCount; index++)
                {
                    if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        totalColumnIndex = index + 1;
                        roundOffColumnIndex = index;
                    }

                    if ("Inventory_Amount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryAmountColumnIndex = index + 1;
                    }
                }

                // Each missing required column stops the handler with a message before any cell is
                // changed.
                if (totalColumnIndex == -1)
                {
                    string message = "Total column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    string message = "RoundOff column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    string message = "Inventory_Amount column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                // Rate and discount are rounded first, so the amounts computed next use the
                // two-place values.
                RoundOffColumn("Inventory_Rate");
                RoundOffColumn("Discount");

                // CalculateInventoryAmount rescans the header through PopulateInventoryIndex, so
                // the index fields used below come from that rescan.
                CalculateInventoryAmount();

                int lastRowCountIndex = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                decimal calculatedGrantTotal = 0;
                for (int rowCountIndex = actualDataStartRow; rowCountIndex < lastRowCountIndex + 1; rowCountIndex++)
                {
                    if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, 1, rowCountIndex, totalColumnCount].IsBlank)
                    {
                        break;
                    }

                    decimal calculatedTotal = 0;
                    // Sums every column from Inventory_Amount up to, but not including, the
                    // RoundOff column. With Inventory_Amount at column 7 and Total at 10 (so
                    // RoundOff at 9), columns 7 and 8 are added. RoundingCellValue also rounds
                    // each of those cells in place, and a cell that does not parse adds 0.
                    for (int columnLoop = inventoryAmountColumnIndex; columnLoop < roundOffColumnIndex; columnLoop++)
                    {
                        decimal inventoryAmount = RoundingCellValue(rowCountIndex, columnLoop);

                        calculatedTotal += inventoryAmount;
                    }

                    decimal totalAmount;
                    decimal roundOffAmount;
                    // The selected round-off text and the row sum go to numberUtility, which
                    // yields the two values written to Total and to the RoundOff column below.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), calculatedTotal, out totalAmount, out roundOffAmount);

                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, totalColumnIndex].Value = totalAmount.ToString();
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowCountIndex, totalColumnIndex);

                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, roundOffColumnIndex].Value = roundOffAmount.ToString();
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowCountIndex, roundOffColumnIndex);

                    // The grand total is built from the text just written to Total, not from
                    // totalAmount directly; a row whose Total does not parse adds nothing.
                    if (decimal.TryParse(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowCountIndex, totalColumnIndex].Value, out decimal totalInvoiceValue))
                    {
                        calculatedGrantTotal += totalInvoiceValue;
                    }
                }

                // Formatted for display by stringUtility before it is shown in the label.
                string grantTotal = stringUtility.GetLocalCurrencyData(calculatedGrantTotal);
                lblTotalAmount.Text = "Total Amount: " + grantTotal;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Returns true when a number text has at most two characters after its first dot, and also
        /// when the text is blank or has no dot at all. Every character after the dot counts:
        /// "12.345" gives 6 − 2 − 1 = 3, so false; "12.5" gives 1, so true.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    // valid decimal
                    return true;
                }

                return ((s.Length - s.IndexOf(".") - 1) <= 2);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads a cell as a decimal without rounding or writing. The stored Value is tried first,
        /// then DisplayText, and 0 is returned when neither parses.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal value = 0;
                var valueObj = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                if (decimal.TryParse(valueObj, out value))
                {
                    return value;
                }

                var displayValueObj = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                decimal.TryParse(displayValueObj, out value);
                return value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Parses a cell and, when the parsed text has more than two digits after the dot, rounds
        /// to two places with midpoints away from zero and writes the result back to the sheet.
        /// 2.345 becomes 2.35, where the default banker's rounding would give 2.34. Returns 0 when
        /// neither Value nor DisplayText parses. Callers use it both for its return value and for
        /// this in-place rounding.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal value = 0;

                var valueObj = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // The stored Value is rounded and written back on its own, separately from the
                // DisplayText check that follows.
                if (decimal.TryParse(valueObj, out value))
                {
                    bool hasValidDecimal = HasValidDecimal(valueObj);
                    if (!hasValidDecimal)
                    {
                        value = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }

                // When DisplayText parses, the return comes from DisplayText. When it does not
                // parse, the value from the Value check is kept.
                var displayValueObj = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (decimal.TryParse(displayValueObj, out decimal displayValue))
                {
                    value = displayValue;
                    bool hasValidDisplayDecimal = HasValidDecimal(displayValueObj);
                    if (!hasValidDisplayDecimal)
                    {
                        value = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The round-off mode is whatever text the split button shows, as set by the drop-down
        /// handler; it is passed on unchanged to numberUtility.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the whole spreadsheet to the given path with SaveAs; failures are logged and
        /// rethrown to the caller.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                creditNotesWithInventorySpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds new loader, uploader and validator objects on every call, so each verification
        /// run uses the current EntityMetadata and inputLedgers rather than objects from an earlier
        /// run.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                PreProcessorLoader = new CreditNotesWithInventoryPreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new CreditNotesWithInventoryPreProcessorUploader(EntityMetadata);
                Validator = new CreditNotesWithInventoryValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs verification. It saves the grid as a CSV, builds and checks the table schema, reads
        /// the rows into ResultDataTable, validates them and offers to create any missing ledgers,
        /// units or items. Returns true only when validation passes, and false after any error
        /// message or after opening a creation form. With showSuccessPopUp false, the grid is not
        /// trimmed, rounded or recomputed and no success message appears.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                ResetRowAndColumnValidationIndex();

                // Clear cached missing data
                invalidSalesPartyNameLedgers.Clear();
                invalidSalesLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInventoryItems.Clear();
                invalidInventoryUnits.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();

                // Save input file
                string inputFilePath = Path.Combine(AppDataFolder, "Input");
                // The name comes from the current time to the second, so two runs within the same
                // second target the same file path.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFilePath = Path.Combine(inputFilePath, inputFileName);
                SaveInputFile(inputFilePath);
                // Set after the save and before SetPreProcessors, so the loader objects built next
                // receive metadata that already carries this file's path.
                EntityMetadata.FilePath = inputFilePath;

                SetPreProcessors();
                ResultDataTable = PreProcessorLoader.CreateTableSchema();
                bool isValid = PreProcessorLoader.ValidateInput(ResultDataTable, out string message);
                // A failed schema check shows the loader's message and ends the run before any
                // rows are read.
                if (!isValid)
                {
                    ShowErrorMessage(message, true);
                    return false;
                }

                // Trimming and rounding run only on the verify path. They change the grid after
                // the CSV was saved, so the grid is saved again and the table rebuilt from that
                // file, because ReadData copies the rows the loader read when the table was built.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Customer_Name");
                    TrimColumnValues("Inventory_Name");
                    TrimColumnValues("Inventory_UOM");
                    TrimColumnValues("Original_Invoice_Number");
                    TrimColumnValues("Order_Number");
                    TrimColumnValues("Reference_Number");
                    RoundOffColumn("Inventory_Rate");
                    RoundOffColumn("Discount");

                    CalculateInventoryAmount();
                    SaveInputFile(inputFilePath);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }

                PreProcessorLoader.ReadData(ResultDataTable, inputFilePath);
                PopulateSummary();

                // Removes every cell comment on the sheet before validation, so markers from an
                // earlier run do not stay on cells that are now valid.
                creditNotesWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                creditNotesWithInventorySpreadSheet.ActiveGrid.Invalidate();

                // The lists of missing names are read only after this call. Clearing them at the
                // start of the method keeps an earlier run's names out of these counts.
                if (!ValidateInputDataAndSetError(out string validationMessage))
                {
                    // Ask a confirmation from user to create a missing ledgers in Tally
                    if ((invalidSalesPartyNameLedgers != null && invalidSalesPartyNameLedgers.Count() > 0) ||
                        (invalidSalesLedgers != null && invalidSalesLedgers.Count() > 0) ||
                        (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0) ||
                        (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0))
                    {
                        // Remove all duplicate custoemr name
                        invalidSalesPartyNameLedgers = invalidSalesPartyNameLedgers.Distinct().ToList();

                        // Only party names were de-duplicated, so the other three lists are
                        // counted as they stand. Yes opens the creation form; No falls through to
                        // the unit and item checks.
                        bool createNewSalesPartyLedgerConfirmation = MessageBox.Show(string.Format("{0} customer(s) name ledgers, {1} tax(es) ledgers, {2} expense ledgers and {3} sales ledgers are not available in Tally. Do you want to create it?", invalidSalesPartyNameLedgers.Count, invalidInputTaxLedgers.Count, invalidInputExpenseLedgers.Count, invalidSalesLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
                        if (createNewSalesPartyLedgerConfirmation)
                        {
                            // Each new party ledger takes its GSTIN from the sheet by customer
                            // name, or an empty string when the name has no entry in the map.
                            Dictionary<string, string> customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();
                            List<LedgerCreation> newGroupLedgers = invalidSalesPartyNameLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Sundry Debtors",
                                PartyGSTIN = (customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l)) ? customerGstInSheetMap[l] : string.Empty
                            }).ToList();

                            // Sales, expense and tax ledgers are appended to the same list, each
                            // with its own parent group, so one form creates all four kinds.
                            newGroupLedgers = newGroupLedgers.Union(invalidSalesLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Sales Accounts"
                            })).ToList();

                            newGroupLedgers = newGroupLedgers.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Direct Expenses"
                            })).ToList();

                            newGroupLedgers = newGroupLedgers.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Duties & Taxes"
                            })).ToList();

                            // ask the from to create new ledger
                            CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, newGroupLedgers);
                            // The form is shown modeless and the method returns false at once. The
                            // lists are refreshed later in
                            // CreateSalesPartyNameLedgersForm_NewLedgerCreated, and units and
                            // items are not offered during this call.
                            createNewLedgerForm.NewLedgerCreated += CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            createNewLedgerForm.Show();
                            return false;
                        }
                    }

                    // Reached when no ledgers were missing or the user declined; the same Yes/No
                    // pattern follows for units and then for inventory items.
                    if (invalidInventoryUnits != null && invalidInventoryUnits.Any())
                    {
                        // Remove duplicate
                        invalidInventoryUnits = invalidInventoryUnits.Distinct().ToList();
                        List<UnitCreation> missingUnits = invalidInventoryUnits.Select(u => new UnitCreation
                        {
                            Name = u
                        }).ToList();
                        bool createNewUnitConfirmation = MessageBox.Show(string.Format("{0} units are not available in Tally. Do you want to create it?", invalidInventoryUnits.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
                        if (createNewUnitConfirmation)
                        {
                            CreateNewUnitForm createNewUnitForm = new CreateNewUnitForm(uiHelper, EntityMetadata, missingUnits);
                            createNewUnitForm.NewUnitCreated += CreateNewUnitForm_NewUnitCreated;
                            createNewUnitForm.Show();
                            return false;
                        }
                    }

                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        invalidInventoryItems = invalidInventoryItems.Distinct().ToList();

                        bool createNewItemConfirmation = MessageBox.Show(string.Format("{0} inventory item(s) are not available in Tally. Do you want to create it?", invalidInventoryItems.Count()), "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
                        if (createNewItemConfirmation)
                        {
                            CreateInventoryForm createInventoryForm = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, units);
                            createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            createInventoryForm.Show();
                            return false;
                        }
                    }

                    // Reached when nothing could be offered or every offer was declined; the
                    // validation message then becomes the result.
                    ShowErrorMessage(validationMessage, true);
                    return false;
                }
                else
                {
                    if (showSuccessPopUp)
                    {
                        // The success message appears only on the verify path.
                        ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                    }
                }

                return true;
            }
            catch (DuplicateColumnException ex)
            {
                string exceptionMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds the newly created unit names to the in-memory units list, without removing repeats.
        /// It then re-checks the unit column, so cells holding those units lose their markers.
        /// </summary>
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {
                List<string> addedUnits = e.Units;
                if (addedUnits != null && addedUnits.Any())
                {
                    units.AddRange(addedUnits);
                }

                HighlightMissingUnitName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading units after creating new units created successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Marks each data row whose Inventory_UOM text is not in units with a cell comment, and
        /// removes the comment from rows whose unit is blank or known. Nothing happens when the
        /// sheet has only a header row or when units is empty.
        /// </summary>
        private void HighlightMissingUnitName()
        {
            try
            {
                int totalRows = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // More than one used row means a header plus at least one data row.
                if (totalRows > 1)
                {
                    int totalColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    if (units != null && units.Any())
                    {
                        for (int index = 0; index < totalColumnCount; index++)
                        {
                            if ("Inventory_UOM".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                            {
                                inventoryUnitOfMeasurementColumnIndex = index + 1;
                                break;
                            }
                        }

                        if (inventoryUnitOfMeasurementColumnIndex == -1)
                        {
                            ShowErrorMessage("Inventory_UOM column does not exists.");
                            return;
                        }

                        // Bounded by the used-range row count rather than the grid RowCount used
                        // elsewhere, and stops at the first blank row.
                        for (int rowIndex = actualDataStartRow; rowIndex < totalRows + 1; rowIndex++)
                        {
                            if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumnCount].IsBlank)
                            {
                                break;
                            }

                            string unit = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                            // Blank units are not flagged here, so an empty unit cell carries no
                            // marker from this method.
                            if (string.IsNullOrWhiteSpace(unit) || units.Contains(unit))
                            {
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                            }
                            else
                            {
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Unit does not exists in tally.";
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing unit name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clears and reloads the stock items after new inventory is created, then refreshes the
        /// inventory name and unit drop-downs. Validation is not re-run.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading inventories. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reloads each ledger list already present in ledgersMap from a new LedgerBL; keys not in
        /// the map are not added. It then refreshes the customer drop-down and re-marks missing
        /// sales ledgers and customer names, without re-running validation.
        /// </summary>
        private void CreateSalesPartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                SetCustomerNameDropdownValues();
                HighlightMissingSalesLedgerName();
                HighlightMissingCustomerName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
