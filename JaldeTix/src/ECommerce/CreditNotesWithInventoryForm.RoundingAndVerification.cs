/*
 * Backs a credit-note-with-inventory spreadsheet editor. It finds columns by their header text,
 * works out line amounts from quantity, rate and discount, rounds cells to two decimals, and
 * rebuilds per-line round-off and totals when the round-off mode is picked. To verify, the sheet
 * is saved to a timestamped file, loaded into ResultDataTable by the pre-processor loader, and
 * validated. Missing ledgers, units or stock items can then be created in child forms. Those forms
 * raise events whose handlers reload the cached masters and re-mark the sheet. The column-index
 * fields and the cached lists are shared form state, set by one method and read by others.
 */
using Syncfusion.Windows.Forms.Spreadsheet;
using System;
using System.IO;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using System.Linq;
using Syncfusion.Windows.Forms;
using System.Collections.Generic;
using JaldeTix;
using Utility.ExceptionHelper;
using PreProcessorLoader;
using PreProcessorUploader.Validator;
using PreProcessorUploader;
using Utility;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using BusinessEntity;
using TorbeZaWebClient;
using ZohoResponseEntity;
using System.Net.Http;
using System.Security.Policy;
using Newtonsoft.Json;
using ZohoBusinessLayer;
using QuickBooksBusinessLayer;
using BusinessLayer;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesWithInventoryForm : Form
    {
       
        /// <summary>
        /// Maps each known header in the header row to a 1-based column index, since Range is
        /// addressed from 1 while Columns is read from 0. Headers that are not found leave their
        /// field with whatever value it already held, because nothing here resets them. Any
        /// exception is logged and rethrown to the caller.
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                // The header row is scanned up to the used column count, so headers placed beyond
                // the used range are never matched.
                int usedColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < usedColumnCount; i++)
                {
                    if ("Inventory_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        inventoryNameColumnIndex = i + 1;
                    else if ("Inventory_UOM".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        inventoryUnitOfMeasurementColumnIndex = i + 1;
                    else if ("Inventory_Amount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        inventoryAmountColumnIndex = i + 1;
                    else if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // The round-off column is taken to be the one just left of Total. For
                        // example, Total at zero-based position 9 gives totalColumnIndex 10 and
                        // roundOffColumnIndex 9.
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }
                    else if ("Inventory_Qty".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        inventoryQtyColumnIndex = i + 1;
                    else if ("Inventory_Rate".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        inventoryRateColumnIndex = i + 1;
                    else if ("Discount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        discountColumnIndex = i + 1;
                    else if ("Customer_GSTIN".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        customerGstInColumnIndex = i + 1;
                    else if ("Place_of_Supply".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        placeOfSupplyColumnIndex = i + 1;
                    else if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        customerNameColumnIndex = i + 1;
                }
            }
            catch (Exception ex)
            {
                // Rethrowing lets CalculateInventoryAmount, the caller, report the failure through
                // its own catch.
                _logger.Error("Exception while populating inventory index. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Writes quantity × rate × (100 − discount) / 100 into Inventory_Amount for each data row,
        /// then rounds the result to two decimals. Errors are logged and shown to the user instead
        /// of being rethrown, so callers carry on afterwards.
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                // When the runtime flag is off, amounts are left as typed. The dropdown handler
                // still sums them afterwards.
                if (!ApplyInventoryCalculationsRunTime)
                {
                    _logger.Info(string.Format("ApplyInventoryCalculationsRunTime is set to: {0}. Skip the further processing.", ApplyInventoryCalculationsRunTime));
                    return;
                }

                // An empty used range has no header row to read, so the method stops here.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;

                int usedColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Refreshing the indexes on every call keeps them right after columns are moved or
                // renamed in the grid.
                PopulateInventoryIndex();

                // Only Qty and Rate are checked for a missing header. A row without both has no
                // amount to compute.
                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    // Rows run from the first data row to RowCount inclusive, and the first fully
                    // blank row ends the loop. Rows after a gap are therefore never processed.
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, usedColumnCount].IsBlank)
                            break;

                        string inventoryQty = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryQtyColumnIndex].DisplayText;
                        string inventoryRate = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryRateColumnIndex].DisplayText;
                        string inventoryLineDiscount = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, discountColumnIndex].DisplayText;

                        // Empty cells count as zero, so a row with a rate and no quantity gets an
                        // amount of 0.
                        if (string.IsNullOrWhiteSpace(inventoryRate))
                            inventoryRate = "0.00";

                        if (string.IsNullOrWhiteSpace(inventoryQty))
                            inventoryQty = "0.00";

                        if (string.IsNullOrWhiteSpace(inventoryLineDiscount))
                            inventoryLineDiscount = "0.00";

                        // If any of the three texts fails to parse, the row is skipped and its
                        // existing amount is left unchanged.
                        if (decimal.TryParse(inventoryQty, out decimal quantity) && decimal.TryParse(inventoryRate, out decimal rate) && decimal.TryParse(inventoryLineDiscount, out decimal inventoryDiscount))
                        {
                            // Example: qty 3, rate 12.50 and discount 10 give 3 × 12.50 × 90/100 =
                            // 33.75.
                            decimal inventoryAmount = quantity * rate * ((100 - inventoryDiscount) / 100);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryAmountColumnIndex].Value = inventoryAmount.ToString();
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryAmountColumnIndex);
                            // Products with more than two decimals are rounded here. For example,
                            // 3 × 10.333 = 30.999 is stored as 31.00.
                            RoundingCellValue(row, inventoryAmountColumnIndex);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while calculating inventory amount. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Normalises one of three columns (Inventory_Qty, Inventory_Rate or Discount) in every
        /// data row and writes each parsed value back as text. Any other name matches no header, so
        /// nothing changes.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;

                int usedColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int columnIndex = -1;

                // The condition pairs the requested name with the header text. Only the column
                // asked for can match, and the loop stops at the first match.
                for (int i = 0; i < usedColumnCount; i++)
                {
                    if (columnName.Equals("Inventory_Qty") && "Inventory_Qty".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                    else if (columnName.Equals("Discount") && "Discount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }

                }

                if (columnIndex != -1)
                {
                    int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, usedColumnCount].IsBlank)
                            break;

                        string columnValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, columnIndex].DisplayText;
                        // A cell is skipped only when both its raw value and its display text are
                        // empty. Empty cells therefore stay empty and are not turned into 0.
                        if (string.IsNullOrWhiteSpace(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, columnIndex].Value) && string.IsNullOrWhiteSpace(columnValue)) continue;

                        decimal columnDecimalValue = default(decimal);

                        // Quantity is only parsed, never rounded, so fractional quantities keep
                        // every decimal. Rate and discount go through the two-decimal rounding.
                        // Text that parses as neither a raw value nor a display value comes back
                        // as 0, and 0 is written back.
                        if ("Inventory_Qty".Equals(columnName))
                            columnDecimalValue = GetDecimalCellValue(row, columnIndex);
                        else
                            columnDecimalValue = RoundingCellValue(row, columnIndex);

                        // Writing ToString() back replaces the typed text with the canonical
                        // decimal form, for example " 5" becomes "5".
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, columnIndex].Value = columnDecimalValue.ToString();
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, columnIndex);
                    }

                }

            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while rounding off inventory qty. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Handles picking a round-off mode. It stores the mode in the button text, recomputes line
        /// amounts, and rewrites each row's round-off and Total cells and the grand total label.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string roundOffDropDownValue = e.ClickedItem.Text;
                // GetCurrentRoundOffValue reads this text back later in this method, so it must be
                // set before the per-row loop runs.
                splitRoundOffButton.Text = roundOffDropDownValue;

                //Force it to round the line amount rounding values.

                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;

                // Only Total and Inventory_Amount are located here, and the indexes already held
                // are reused for the other columns.
                int usedColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < usedColumnCount; i++)
                {
                    if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1; roundOffColumnIndex = i;
                    }
                    if ("Inventory_Amount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        inventoryAmountColumnIndex = i + 1;
                }

                // Each of the three checks shows an error and stops before any cell is written.
                if (totalColumnIndex == -1)
                {
                    var errorMessage = "Total column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    var errorMessage = "RoundOff column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    var errorMessage = "Inventory_Amount column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                // Rate and Discount are rounded first so that CalculateInventoryAmount multiplies
                // the rounded inputs. This keeps the amounts in line with the values the user
                // sees.
                RoundOffColumn("Inventory_Rate");
                RoundOffColumn("Discount");
                CalculateInventoryAmount();

                int rowCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                decimal total = default(decimal);

                for (int row = actualDataStartRow; row < rowCount + 1; row++)
                {
                    if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, usedColumnCount].IsBlank)
                        break;

                    decimal inventoryAmount = default(decimal);

                    // Sums every column from Inventory_Amount up to, but not including, the
                    // round-off column. For example, amount at 5 and Total at 9 give round-off 8,
                    // so columns 5, 6 and 7 are added, each rounded to two decimals first.
                    for (int inventoryAmountColIndex = inventoryAmountColumnIndex; inventoryAmountColIndex < roundOffColumnIndex; inventoryAmountColIndex++)
                    {
                        decimal currentInventoryAmount = RoundingCellValue(row, inventoryAmountColIndex);
                        inventoryAmount = inventoryAmount + currentInventoryAmount;
                    }

                    // The selected mode and the row's summed amount produce the line total and its
                    // round-off, and both are written to the row.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), inventoryAmount, out decimal lineTotal, out decimal lineRoundOff);

                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].Value = lineTotal.ToString();
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, roundOffColumnIndex].Value = lineRoundOff.ToString();
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, roundOffColumnIndex);

                    // The grand total is re-read from the Total cell just written, not taken from
                    // lineTotal, so it sums exactly what the sheet now holds.
                    if (decimal.TryParse(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].Value, out decimal currentLineTotal))
                        total += currentLineTotal;

                }

                // The grand total is formatted as local currency for the label and is not written
                // to the sheet.
                string currentTotal = stringUtility.GetLocalCurrencyData(total);
                lblTotalAmount.Text = "Total Amount: " + currentTotal;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
        /// <summary>
        /// Reports whether a numeric string has at most two characters after its first '.'. Empty
        /// text and text without a '.' count as valid. For example, "12.5" and "12" return true and
        /// "12.345" returns false. Only '.' is checked as the separator.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                    return true;

                // Counts every character after the dot. With "7.125" the dot is at index 1, so 5 −
                // 1 − 1 = 3, which is more than 2.
                int length = s.Length - s.IndexOf(".") - 1;
                return length <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Returns the cell as a decimal, trying the raw value first and then the display text,
        /// without rounding. If neither parses, TryParse leaves value at 0 and 0 is returned.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal value = default(decimal);

                if (decimal.TryParse(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out value))
                {
                    return value;
                }
                else
                {
                    // The display text is the fallback for cells whose stored value is not plain
                    // numeric text but which show a number.
                    decimal.TryParse(creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out value);
                    return value;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Rounds a cell to two decimals, away from zero, when it has more than two, writes the
        /// rounded value back and repaints the cell. Both the raw value and the display text are
        /// checked, and the parsed number is returned.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal value = default(decimal);

                string cellValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // Example: raw "2.345" rounds to 2.35, because AwayFromZero takes the midpoint up
                // where banker's rounding would give 2.34.
                if (decimal.TryParse(cellValue, out value) && !HasValidDecimal(cellValue))
                {

                    value = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);

                }

                // The display text is read after the write above, so it reflects any rounding
                // already applied to the raw value.
                string cellDisplayValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // Formatted display text that does not parse ends the method with the raw-value
                // result. That result is 0 when the raw value did not parse either.
                if (!decimal.TryParse(cellDisplayValue, out _))
                {
                    return value;
                }

                // Parsing again overwrites value, so from here on the result comes from the
                // display text.
                if (decimal.TryParse(cellDisplayValue, out value) && !HasValidDecimal(cellDisplayValue))
                {

                    value = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                    creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                    creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);

                }

                // The result comes from parsing the display text; when the display text is not a
                // number, the value parsed from the raw value is returned above.
                return value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }
        /// <summary>
        /// Returns the round-off mode as the text of the split button. The dropdown handler sets
        /// that text to the clicked item before totals are computed.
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
        /// Writes the whole spreadsheet control to the given path. The loader then reads the rows
        /// from that file rather than from the grid.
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
        /// Builds a new loader, uploader and validator from the current EntityMetadata, and the
        /// loader also gets inputLedgers. The verification method sets EntityMetadata.FilePath just
        /// before calling this, so each run starts with fresh instances.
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
        /// Saves the sheet, validates and loads it into ResultDataTable, then checks masters.
        /// Returns true only when validation passes. It returns false when input validation fails,
        /// when a creation form is opened, or when validation errors are shown. showSuccessPopUp
        /// marks the explicit verify path, which also cleans the sheet and reports success.
        /// Exceptions are logged and rethrown.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // Errors collected by an earlier run are reset first, so counts and prompts
                // reflect only this run.
                ResetRowAndColumnValidationIndex();

                //Reset the error lists
                invalidSalesPartyNameLedgers.Clear();
                invalidSalesLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInventoryItems.Clear();
                invalidInventoryUnits.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();

                // Each run saves a new file under AppDataFolder\Input, named by the current time
                // down to the second. Two runs within the same second share one path.
                string inputFolder = Path.Combine(AppDataFolder, "Input");

                string timeStampSuffix = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                string inputFilePath = Path.Combine(inputFolder, timeStampSuffix);

                SaveInputFile(inputFilePath);

                EntityMetadata.FilePath = inputFilePath;
                SetPreProcessors();
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                // Input validation runs on the freshly created schema before any data is read. On
                // failure the user sees the message and nothing is loaded.
                if (!(PreProcessorLoader.ValidateInput(ResultDataTable, out string errorMessage)))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // On the verify path, text columns are trimmed and the numbers rounded and
                // recalculated before saving again to the same path. The schema is then rebuilt so
                // ReadData loads the cleaned sheet and not the first save.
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

                // Every cell comment is cleared before data validation, so markers left by an
                // earlier run do not remain next to the fresh results.
                creditNotesWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                creditNotesWithInventorySpreadSheet.ActiveGrid.Invalidate();

                if (!ValidateInputDataAndSetError(out string validationErrorMessage))
                {
                    // Ledger problems are offered first. Answering No falls through to units, then
                    // stock items, and finally the plain error message.
                    if ((invalidSalesPartyNameLedgers != null && invalidSalesPartyNameLedgers.Count() > 0) || (invalidSalesLedgers != null && invalidSalesLedgers.Count() > 0)
                        || (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0) || (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0))
                    {

                        // Only customer names are deduplicated before counting. The other lists
                        // are counted and used as collected.
                        invalidSalesPartyNameLedgers = invalidSalesPartyNameLedgers.Distinct().ToList();

                        DialogResult dialogResult2 = MessageBox.Show(string.Format("{0} customer(s) name ledgers, {1} tax(es) ledgers, {2} expense ledgers and {3} sales ledgers are not available in Tally. Do you want to create it?",
                            invalidSalesPartyNameLedgers.Count, invalidInputTaxLedgers.Count, invalidInputExpenseLedgers.Count, invalidSalesLedgers.Count), "Missing Ledger"
                            , MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        if (dialogResult2 == DialogResult.Yes)
                        {
                            Dictionary<string, string> customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();

                            // A missing customer gets its GSTIN from the sheet map when the name
                            // is there, or an empty string otherwise. The next steps append sales,
                            // expense and tax ledgers, each with its own parent group.
                            List<LedgerCreation> validSalesPartyNameLedgers = invalidSalesPartyNameLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Sundry Debtors",
                                PartyGSTIN = customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l) ? customerGstInSheetMap[l] : string.Empty
                            }).ToList();

                            validSalesPartyNameLedgers = validSalesPartyNameLedgers.Union(invalidSalesLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Sales Accounts"
                            })).ToList();

                            validSalesPartyNameLedgers = validSalesPartyNameLedgers.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Direct Expenses"
                            })).ToList();

                            validSalesPartyNameLedgers = validSalesPartyNameLedgers.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Duties & Taxes"
                            })).ToList();

                            // The form is opened modelessly and the method returns false straight
                            // away. Its NewLedgerCreated event refreshes the cached ledgers, and
                            // the user must verify again.
                            CreateNewLedgerForm newLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, validSalesPartyNameLedgers);
                            newLedgerForm.NewLedgerCreated += CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            newLedgerForm.Show();
                            return false;
                        }
                    }

                    // Units are checked before stock items, and answering Yes opens only the unit
                    // form for this run. Any stock-item prompt then waits for the next
                    // verification.
                    if (invalidInventoryUnits != null && invalidInventoryUnits.Any())
                    {
                        invalidInventoryUnits = invalidInventoryUnits.Distinct().ToList();
                        List<UnitCreation> validInventoryUnits = invalidInventoryUnits.Select(u => new UnitCreation() { Name = u }).ToList();

                        DialogResult dialogResult2 = MessageBox.Show(string.Format("{0} units are not available in Tally. Do you want to create it?", invalidInventoryUnits.Count), "Missing Ledger"
                            , MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        if (dialogResult2 == DialogResult.Yes)
                        {
                            CreateNewUnitForm newUnitForm = new CreateNewUnitForm(uiHelper, EntityMetadata, validInventoryUnits);
                            newUnitForm.NewUnitCreated += CreateNewUnitForm_NewUnitCreated;
                            newUnitForm.Show();
                            return false;
                        }
                    }

                    // The stock-item form also receives the current units list, and its event
                    // reloads the stock items and the dropdowns.
                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {

                        invalidInventoryItems = invalidInventoryItems.Distinct().ToList();
                        DialogResult dialogResult2 = MessageBox.Show(string.Format("{0} inventory item(s) are not available in Tally. Do you want to create it?", invalidInventoryItems.Count), "Missing Inventory"
                            , MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        if (dialogResult2 == DialogResult.Yes)
                        {

                            CreateInventoryForm newInventoryForm2 = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, units);
                            newInventoryForm2.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            newInventoryForm2.Show();
                            return false;

                        }
                    }

                    // This is reached when no creation form was opened, for example when every
                    // prompt was declined or none applied.
                    ShowErrorMessage(validationErrorMessage, true);
                    return false;
                }

                // A successful check without the popup flag returns true silently, so callers can
                // chain further steps.
                if (showSuccessPopUp)
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");

                return true;

            }
            catch (DuplicateColumnException ex)
            {
                // Duplicate columns get their own log message and are rethrown unchanged for the
                // caller to handle.
                string message = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Adds the newly created unit names to the cached units list and then re-marks the unit
        /// column, so cells whose unit now exists lose their warning comment.
        /// </summary>
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {
                List<string> newUnits = e.Units;
                if (newUnits != null && newUnits.Any())
                    units.AddRange(newUnits);
                HighlightMissingUnitName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading units after creating new units created successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Marks each data row's Inventory_UOM cell with a comment when its text is not in the
        /// cached units list, and clears the comment once it is. Empty unit cells are treated as
        /// valid.
        /// </summary>
        private void HighlightMissingUnitName()
        {
            try
            {
                int usedRowCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // At least two used rows, a header and one data row, are needed before anything is
                // marked. An empty units list skips marking altogether.
                if (usedRowCount > 1)
                {
                    int usedColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    if (units != null && units.Any())
                    {
                        for (int column = 0; column < usedColumnCount; column++)
                        {
                            if ("Inventory_UOM".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                            {
                                inventoryUnitOfMeasurementColumnIndex = column + 1;
                                break;
                            }
                        }
                        if (inventoryUnitOfMeasurementColumnIndex == -1)
                        {
                            string missingColumnCommentMessage = "Inventory_UOM column does not exists.";
                            ShowErrorMessage(missingColumnCommentMessage, false);
                            return;
                        }

                        // This loop is bounded by the used row count rather than the grid row
                        // count, and it stops at the first fully blank row.
                        for (int row = actualDataStartRow; row < usedRowCount + 1; row++)
                        {
                            if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, usedColumnCount].IsBlank)
                                break;

                            string unitName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText;

                            // Comment?.Remove() does nothing for cells that have no comment, so
                            // already valid cells are left as they are.
                            if (string.IsNullOrWhiteSpace(unitName) || units.Contains(unitName))
                            {
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].Comment?.Remove();
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                            }
                            else
                            {
                                string missingLedgersCommentMessage = "Unit does not exists in tally.";
                                creditNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = missingLedgersCommentMessage;
                                creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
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
        /// Clears the cached stock items before repopulating them, so the reload starts from an
        /// empty list, then refreshes both the inventory-name and unit dropdowns.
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
        /// Reloads only those ledger lists whose keys are already in ledgersMap, using a new
        /// LedgerBL for each. Keys that are absent are not added. It then refreshes the customer
        /// dropdown and re-marks missing sales ledger and customer cells.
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
                    ILedgerBL ledgerBL2 = new LedgerBL();
                    ledgersMap["SalesLedger"] = ledgerBL2.GetSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL2 = new LedgerBL();
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL2.GetAllSalesLedgerNames();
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
                // The dropdown and the markings are refreshed after every list has been reloaded,
                // so they reflect the newly created ledgers.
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
    }
}
