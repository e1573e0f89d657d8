/*
 * Keeps the debit note spreadsheet's amount columns consistent and runs the verification pass on
 * it. Header names in the first sheet row are mapped to 1-based column indexes held in form
 * fields, which the amount and total routines then read, so a header scan has to run before those
 * fields are used. Picking a round-off option rounds rate and discount, recomputes each line
 * amount, and writes a rounded Total and round-off value for each row. Verification saves the
 * sheet to a timestamped CSV, reloads it through the pre-processors and validator, and offers to
 * create missing ledgers, units or items. The events raised when those are created refresh the
 * lookups and re-highlight the cells.
 */
namespace JaldeTix.ECommerce
{
    using BusinessEntity;
    using BusinessLayer;
    using DeviceManagerUtility;
    using PreProcessorLoader;
    using PreProcessorUploader.PreProcessorUploader;
    using PreProcessorUploader.PreProcessorUploader.Validator;
    using Syncfusion.Windows.Forms.CellGrid;
    using Syncfusion.XlsIO;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using global::Utility.ExceptionHelper;

    public partial class DebitNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Maps header names in sheet row 1 to column positions. The loop index is zero-based over
        /// the row's cells while the stored fields are 1-based, hence i + 1. A header that is not
        /// found leaves its field at whatever value it already held, since nothing here resets the
        /// fields. If a header repeats, the last occurrence wins because the loop keeps scanning
        /// after a match.
        /// </summary>
        private void PopulateInventoryIndex()
        {
            try
            {
                int columnCount = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int i = 0; i < columnCount; i++)
                {
                    // Header text is compared exactly with string.Equals, so a difference in case
                    // or spacing leaves the field unset.
                    if ("Inventory_Name".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.inventoryNameColumnIndex = (i + 1);
                        continue;
                    }
                    else if ("Inventory_UOM".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.inventoryUnitOfMeasurementColumnIndex = (i + 1);
                        continue;
                    }
                    else if ("Inventory_Amount".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.inventoryAmountColumnIndex = (i + 1);
                        continue;
                    }
                    else if ("Total".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // The round-off column is taken to be the one directly left of Total. For
                        // Total at zero-based position 14, Total becomes column 15 and the
                        // round-off column becomes 14, both in 1-based terms.
                        this.roundOffColumnIndex = i;
                        this.totalColumnIndex = (i + 1);
                        continue;
                    }
                    else if ("Inventory_Qty".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.inventoryQtyColumnIndex = (i + 1);
                        continue;
                    }
                    else if ("Inventory_Rate".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.inventoryRateColumnIndex = (i + 1);
                        continue;
                    }
                    else if ("Discount".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.discountColumnIndex = (i + 1);
                        continue;
                    }
                    else if ("Supplier_GSTIN".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.supplierGstInColumnIndex = (i + 1);
                        continue;
                    }
                    else if ("Place_of_Supply".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.placeOfSupplyColumnIndex = (i + 1);
                        continue;
                    }
                    else if ("Supplier_Name".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.supplierNameColumnIndex = (i + 1);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so the caller's own handler decides how the
                // failure is shown.
                _logger.Error("Exception while populating inventory index. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Recomputes the Inventory_Amount cell of each data row from quantity, rate and discount
        /// percent, then rounds it to two decimals through RoundingCellValue. Failures are logged
        /// and shown to the user rather than rethrown.
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                // An empty sheet has no header row to scan, so nothing is computed.
                if(this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // This is the width of the header row, used below to test whether a whole data row
                // is blank.
                int columnCount = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Refreshes the column index fields that the rest of this method reads.
                this.PopulateInventoryIndex();

                // Only the quantity and rate columns are required here. With either one at -1, no
                // amounts are written.
                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    int rowCount = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    // Rows run from actualDataStartRow up to and including the grid's RowCount.
                    // The loop stops at the first row whose cells across the header width are all
                    // blank, so data after a blank row is not processed.
                    for (int rowIndex = this.actualDataStartRow; rowIndex < (rowCount + 1); rowIndex++)
                    {
                        if(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank == true)
                        {
                            break;
                        }

                        string inventoryQtyCellValue = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].DisplayText;
                        string inventoryRateCellValue = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].DisplayText;
                        string discountCellValue = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].DisplayText;

                        // Blank inputs count as zero. A line with no quantity or rate gets an
                        // amount of 0, and an empty discount means no discount.
                        if (string.IsNullOrWhiteSpace(inventoryRateCellValue) == true)
                        {
                            inventoryRateCellValue = "0.00";
                        }

                        if (string.IsNullOrWhiteSpace(inventoryQtyCellValue) == true)
                        {
                            inventoryQtyCellValue = "0.00";
                        }

                        if (string.IsNullOrWhiteSpace(discountCellValue) == true)
                        {
                            discountCellValue = "0.00";
                        }

                        // If any of the three texts is not a decimal, the row is skipped and its
                        // existing amount is left unchanged.
                        if (decimal.TryParse(inventoryQtyCellValue, out decimal qtyDecimalValue) && decimal.TryParse(inventoryRateCellValue, out decimal rateDecimalValue) && decimal.TryParse(discountCellValue, out decimal discountDecimalValue))
                        {
                            // Discount is a percentage of the gross line value. Quantity 3, rate
                            // 10 and discount 5 give 3 × 10 × (95 / 100) = 28.50.
                            decimal discountedRate = qtyDecimalValue * rateDecimalValue * ((100 - discountDecimalValue) / 100);
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = discountedRate.ToString();
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                            // Writes back a two-decimal value when the product has more places, so
                            // 2.345 becomes 2.35.
                            this.RoundingCellValue(rowIndex, inventoryAmountColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while calculating inventory amount. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Rounds every data cell in one named column in place. Only Inventory_Qty, Inventory_Rate
        /// and Discount are recognised. Any other name, or a header missing from row 1, leaves the
        /// index at -1 and the method does nothing. Errors are logged and shown, not rethrown.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {
                if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int columnIndex = -1;

                for (int i = 0; i < columnCount; i++)
                {
                    // The first matching header wins because of the break.
                    if (columnName.Equals("Inventory_Qty") && "Inventory_Qty".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = (i + 1);
                        break;
                    }
                    else if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = (i + 1);
                        break;
                    }
                    else if (columnName.Equals("Discount") && "Discount".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = (i + 1);
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int rowCount = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    for (int rowIndex = this.actualDataStartRow; rowIndex < (rowCount + 1); rowIndex++)
                    {
                        if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank == true)
                        {
                            break;
                        }

                        string columnCellValue = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;

                        // A cell is rewritten when either its stored value or its displayed text
                        // is non-blank, so truly empty cells stay empty.
                        if (string.IsNullOrWhiteSpace(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value) == false || string.IsNullOrWhiteSpace(columnCellValue) == false)
                        {
                            decimal roundedColumnValue = default(decimal);

                            // Quantity is only parsed, not rounded, so its decimals are kept. Rate
                            // and discount go through RoundingCellValue, which caps them at two
                            // places.
                            if ("Inventory_Qty".Equals(columnName))
                            {
                                roundedColumnValue = this.GetDecimalCellValue(rowIndex, columnIndex);
                            }
                            else
                            {
                                roundedColumnValue = this.RoundingCellValue(rowIndex, columnIndex);
                            }

                            // Writing the result back normalises the cell to a plain decimal
                            // string. Text that parses as neither value nor display text becomes 0
                            // here, because both helpers fall back to zero.
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = roundedColumnValue.ToString();
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while rounding off inventory qty. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Handles the choice of a round-off option. The chosen item's text becomes the button
        /// text, which GetCurrentRoundOffValue later reads as the mode. The handler then re-rounds
        /// the inputs, recomputes line amounts, writes each row's rounded Total and round-off, and
        /// shows the grand total in the label.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The button text is set before the empty-sheet check, so the option is remembered
                // even when there is nothing to recalculate.
                string newRoundOffValue = e.ClickedItem.Text;
                this.splitRoundOffButton.Text = newRoundOffValue;
                                
                if(this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // There is no break here, so when a header repeats the last matching column is
                // used. As in the header scan, Total fixes both the Total column and the round-off
                // column just left of it.
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Total".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.totalColumnIndex = (i + 1);
                        this.roundOffColumnIndex = i;
                    }

                    if ("Inventory_Amount".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.inventoryAmountColumnIndex = (i + 1);
                    }
                }

                // A missing column stops the handler with a message before any cell is changed.
                if (this.totalColumnIndex == -1)
                {
                    string errorMessage = "Total column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (this.roundOffColumnIndex == -1)
                {
                    string errorMessage = "RoundOff column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (this.inventoryAmountColumnIndex == -1)
                {
                    string errorMessage = "Inventory_Amount column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }

                // Order matters here: rate and discount are rounded first, so the recomputed
                // amounts use the two-decimal inputs.
                this.RoundOffColumn("Inventory_Rate");
                this.RoundOffColumn("Discount");
                this.CalculateInventoryAmount();
                
                int rowCount = this.debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                decimal totalAmount = default(decimal);

                // Same row walk as in CalculateInventoryAmount, ending at the first fully blank
                // row.
                for (int rowIndex = this.actualDataStartRow; rowIndex < (rowCount + 1); rowIndex++)
                {
                    if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank == true)
                    {
                        break;
                    }

                    decimal totalTransactionAmountValue = default(decimal);

                    // Sums the row's cells from Inventory_Amount up to, but not including, the
                    // round-off column, rounding each one in place as it is read. With
                    // Inventory_Amount in column 10 and Total in column 15, columns 10 to 13 are
                    // summed and column 14 receives the round-off.
                    for (int columnIndex = this.inventoryAmountColumnIndex; columnIndex < this.roundOffColumnIndex; columnIndex++)
                    {
                        decimal cellValue = this.RoundingCellValue(rowIndex, columnIndex);

                        totalTransactionAmountValue += cellValue;
                    }

                    // The shared number utility turns the row sum and the chosen mode into the
                    // rounded total and the difference that is written as round-off.
                    this.numberUtility.GetRoundOffAndTotalValues(this.GetCurrentRoundOffValue(), totalTransactionAmountValue, out decimal roundedTotalAmount, out decimal roundOffValue);

                    this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.totalColumnIndex].Value = roundedTotalAmount.ToString();
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.totalColumnIndex);

                    this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.roundOffColumnIndex].Value = roundOffValue.ToString();
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.roundOffColumnIndex);

                    // The grand total is re-read from the Total cell just written, so it adds the
                    // rounded figure. A cell that does not parse adds nothing.
                    if (decimal.TryParse(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.totalColumnIndex].Value, out decimal transactionAmount))
                    {
                        totalAmount += transactionAmount;
                    }
                }

                // The grand total is formatted by the string utility before display.
                var totalAmountText = this.stringUtility.GetLocalCurrencyData(totalAmount);
                this.lblTotalAmount.Text = "Total Amount: " + totalAmountText;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split round off button. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Returns a cell as a decimal, preferring the stored value over the displayed text. It
        /// returns 0 when neither parses, since a failed TryParse sets its output to zero. It never
        /// rounds or writes the cell.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal cellValue = default(decimal);

                if (decimal.TryParse(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out cellValue))
                {
                    return cellValue;
                }

                decimal.TryParse(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out cellValue);

                return cellValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reports whether a number string has at most two digits after its first '.'. Blank text
        /// and text without a '.' count as valid. For "12.345" the digits after the point are 6 − 2
        /// − 1 = 3, so it returns false, while "12.3" returns true. Only '.' is checked as the
        /// separator.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }
                else
                {
                    return (s.Length - s.IndexOf(".") - 1) <= 2;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Parses a cell, rounds it to two decimals when it has more places, writes the rounded
        /// value back and returns the number. Midpoints round away from zero, so 2.345 becomes 2.35
        /// and −2.345 becomes −2.35. Cells already at two places or fewer are not rewritten.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal cellValue = default(decimal);

                // This reads the stored Value, not the displayed text; the displayed text is
                // handled below.
                string cellDisplayValue = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;

                if (decimal.TryParse(cellDisplayValue, out cellValue) && this.HasValidDecimal(cellDisplayValue) == false)
                {
                    cellValue = Math.Round(cellValue, 2, MidpointRounding.AwayFromZero);
                    this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                // DisplayText is checked after Value because formatting can show more decimals
                // than Value holds. The result comes from this second parse; when the displayed
                // text is not a number, the value parsed from Value is returned.
                string cellText = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (!decimal.TryParse(cellText, out _))
                {
                    return cellValue;
                }

                // When the text already has two or fewer places, the number parsed from the text
                // is returned with no write, so "28.50" gives 28.50.
                if (decimal.TryParse(cellText, out cellValue) && this.HasValidDecimal(cellText) == false)
                {
                    cellValue = Math.Round(cellValue, 2, MidpointRounding.AwayFromZero);
                    this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellValue.ToString();
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                return cellValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The round-off mode is the split button's text, which the drop-down handler sets.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return this.splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the whole spreadsheet to the given path. Failures are logged and rethrown, so
        /// verification stops.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                this.debitNotesWithInventorySpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds fresh loader, uploader and validator instances from the current EntityMetadata;
        /// the loader also receives inputLedgers. Verification calls this after pointing
        /// EntityMetadata.FilePath at the newly saved file.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                PreProcessorLoader = new DebitNotesWithInventoryPreProcessorLoader(this.EntityMetadata, inputLedgers);
                PreProcessorUploader = new DebitNotesWithInventoryPreProcessorUploader(this.EntityMetadata);
                Validator = new DebitNotesWithInventoryValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Verifies the sheet by saving it, loading the saved copy through the pre-processor loader
        /// and running validation, and returns true only when validation passes. When
        /// showSuccessPopUp is true, the sheet is also trimmed, rounded, recalculated and saved
        /// again before loading, and a success message is shown. Exceptions are logged and
        /// rethrown.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                this.ResetRowAndColumnValidationIndex();

                // These lists are emptied so the counts shown in the prompts below reflect only
                // this run.
                invalidPurchasePartyNameLedgers.Clear();
                invalidPurchaseLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInventoryItems.Clear();
                invalidInventoryUnits.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();

                string currentAppDataFolder = Path.Combine(this.AppDataFolder, "Input");
                // The file name is built from day, month, year, hour, minute and second, so two
                // runs within the same second share one path.
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                currentAppDataFolder = Path.Combine(currentAppDataFolder, inputFileName);

                this.SaveInputFile(currentAppDataFolder);

                // Points the metadata at the saved file before the pre-processors are built from
                // it.
                this.EntityMetadata.FilePath = currentAppDataFolder;

                this.SetPreProcessors();

                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();

                // Checks the input against the fresh schema. A failure is shown and verification
                // ends before any data is read.
                if (this.PreProcessorLoader.ValidateInput(ResultDataTable, out string errorMessage) == false)
                {
                    this.ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // Only this path cleans the sheet: text columns are trimmed, rate and discount are
                // rounded, and amounts are recomputed. The sheet is then saved over the same file,
                // and the schema is recreated so the read below starts from a new table.
                if (showSuccessPopUp)
                {
                    this.TrimColumnValues("Supplier_Name");
                    this.TrimColumnValues("Inventory_Name");
                    this.TrimColumnValues("Inventory_UOM");
                    this.TrimColumnValues("Original_Invoice_Number");
                    this.TrimColumnValues("Reference_Number");
                    this.RoundOffColumn("Inventory_Rate");
                    this.RoundOffColumn("Discount");
                    this.CalculateInventoryAmount();
                    this.SaveInputFile(currentAppDataFolder);
                    ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }

                // Reads from the saved file, saved again above after trimming and rounding.
                this.PreProcessorLoader.ReadData(ResultDataTable, currentAppDataFolder);

                this.PopulateSummary();

                // Removes every cell comment on the sheet and repaints, so notes from an earlier
                // run do not remain beside this run's results.
                debitNotesWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                debitNotesWithInventorySpreadSheet.ActiveGrid.Invalidate();

                // On failure, missing master data is offered for creation in the order ledgers,
                // units, inventory items. Accepting a prompt opens its form without blocking and
                // returns false at once, and the form's creation event refreshes the lookups
                // later. Declining every prompt shows the validation message.
                if (this.ValidateInputDataAndSetError(out string resultErrorMessage) == false)
                {
                    // A non-empty party name, purchase, expense or tax list triggers the single
                    // ledger prompt.
                    if ((this.invalidPurchasePartyNameLedgers != null && this.invalidPurchasePartyNameLedgers.Count() > 0) || (this.invalidPurchaseLedgers != null && this.invalidPurchaseLedgers.Count() > 0 || this.invalidInputExpenseLedgers != null && this.invalidInputExpenseLedgers.Count() > 0 || this.invalidInputTaxLedgers != null && this.invalidInputTaxLedgers.Count() > 0))
                    {
                        // Only supplier names are de-duplicated before counting; the other three
                        // lists are counted as they are.
                        this.invalidPurchasePartyNameLedgers = this.invalidPurchasePartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} supplier(s) name ledgers, {1} tax(es) ledgers, {2} expense ledgers and {3} purchase ledgers are not available in Tally. Do you want to create it?", this.invalidPurchasePartyNameLedgers.Count, this.invalidInputTaxLedgers.Count, this.invalidInputExpenseLedgers.Count, this.invalidPurchaseLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // Supplier GSTINs are looked up by ledger name, and a supplier with no
                            // entry gets an empty GSTIN.
                            Dictionary<string, string> supplierGstInSheetMap = this.PopulateSupplierGstInMapFromSheet();

                            // Each ledger kind gets a fixed parent group: party names go under
                            // Sundry Debtors, purchase ledgers under Purchase Accounts, expenses
                            // under Direct Expenses and taxes under Duties & Taxes.
                            var ledgerCreations = this.invalidPurchasePartyNameLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Sundry Debtors", PartyGSTIN = supplierGstInSheetMap != null && supplierGstInSheetMap.ContainsKey(l) ? supplierGstInSheetMap[l] : string.Empty }).ToList();
                            ledgerCreations = ledgerCreations.Union(this.invalidPurchaseLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Purchase Accounts" })).ToList();
                            ledgerCreations = ledgerCreations.Union(this.invalidInputExpenseLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Direct Expenses" })).ToList();
                            ledgerCreations = ledgerCreations.Union(this.invalidInputTaxLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Duties & Taxes" })).ToList();
                            CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(this.uiHelper, this.EntityMetadata, ledgerCreations);
                            createNewLedgerForm.NewLedgerCreated += this.CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                            createNewLedgerForm.Show();
                            return false;
                        }
                    }

                    if (this.invalidInventoryUnits != null && this.invalidInventoryUnits.Any() == true)
                    {
                        // Unit names are de-duplicated before the count and the creation list are
                        // built.
                        this.invalidInventoryUnits = this.invalidInventoryUnits.Distinct().ToList();
                        List<UnitCreation> unitCreations = this.invalidInventoryUnits.Select(u => new UnitCreation { Name = u }).ToList();
                        if (MessageBox.Show(string.Format("{0} units are not available in Tally. Do you want to create it?", this.invalidInventoryUnits.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            CreateNewUnitForm createNewUnitForm = new CreateNewUnitForm(this.uiHelper, this.EntityMetadata, unitCreations);
                            createNewUnitForm.NewUnitCreated += this.CreateNewUnitForm_NewUnitCreated;
                            createNewUnitForm.Show();
                            return false;
                        }
                    }

                    if (this.invalidInventoryItems != null && this.invalidInventoryItems.Count() > 0)
                    {
                        this.invalidInventoryItems = this.invalidInventoryItems.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} inventory item(s) are not available in Tally. Do you want to create it?", this.invalidInventoryItems.Count), "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The inventory form is given the current unit list along with the
                            // missing item names.
                            CreateInventoryForm createInventoryForm = new CreateInventoryForm(this.uiHelper, this.EntityMetadata, this.invalidInventoryItems, this.units);
                            createInventoryForm.NewInventoryCreated += this.CreateInventoryForm_NewInventoryCreated;
                            createInventoryForm.Show();
                            return false;
                        }
                    }

                    this.ShowErrorMessage(resultErrorMessage, true);
                    return false;
                }
                else
                {
                    // Valid data returns true; the success message appears only on the explicit
                    // verify path.
                    if(showSuccessPopUp)
                    {
                        this.ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                    }

                    return true;
                }
            }
            catch (DuplicateColumnException ex)
            {
                string errorMessage = "Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds the units from the event to the local list, then rechecks the unit column so cells
        /// with newly created units lose their warning. AddRange does not skip names already in the
        /// list.
        /// </summary>
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {
                List<string> creationUnits = e.Units;

                if (creationUnits != null && creationUnits.Any() == true)
                {
                    this.units.AddRange(creationUnits);
                }

                this.HighlightMissingUnitName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading units after creating new units created successfully. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds a cell comment to each data row whose Inventory_UOM text is not among the known
        /// units. It removes the comment from rows that are blank in that column or match a known
        /// unit. Nothing happens when the used range has only a header row or no units are loaded.
        /// </summary>
        private void HighlightMissingUnitName()
        {
            try
            {
                // Unlike the other loops, the row bound here comes from the used range rather than
                // the grid's RowCount. The loop still stops at the first fully blank row.
                int rowCount = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                if (rowCount > 1)
                {
                    int columnCount = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    if (this.units != null && this.units.Any())
                    {
                        for (int i = 0; i < columnCount; i++)
                        {
                            if ("Inventory_UOM".Equals(this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                this.inventoryUnitOfMeasurementColumnIndex = (i + 1);
                                break;
                            }
                        }

                        if (this.inventoryUnitOfMeasurementColumnIndex == -1)
                        {
                            string errorMessage = "Inventory_UOM column does not exists.";
                            this.ShowErrorMessage(errorMessage, false);
                            return;
                        }

                        for (int rowIndex = this.actualDataStartRow; rowIndex < (rowCount + 1); rowIndex++)
                        {
                            if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank == true)
                            {
                                break;
                            }

                            string inventoryUnit = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryUnitOfMeasurementColumnIndex].DisplayText;

                            // A blank unit is never flagged.
                            if (string.IsNullOrWhiteSpace(inventoryUnit) || this.units.Contains(inventoryUnit))
                            {
                                // The null-conditional call removes a comment only if the cell has
                                // one.
                                this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryUnitOfMeasurementColumnIndex].Comment?.Remove();
                                this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.inventoryUnitOfMeasurementColumnIndex);
                            }
                            else
                            {
                                this.debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Unit does not exists in tally.";
                                this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.inventoryUnitOfMeasurementColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing unit name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// After inventory items are created, reloads the stock items and refreshes the inventory
        /// name and unit drop-downs. The list is cleared first so the reload starts empty.
        /// </summary>
        private void CreateInventoryForm_NewInventoryCreated(object sender, EventArgs e)
        {
            try
            {
                this.stockItems.Clear();
                this.PopulateStockItems();
                this.SetInventoryNameDropdownValues();
                this.SetInventoryUnitDropdownValues();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading inventories. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// After ledgers are created, reloads from LedgerBL each ledger list already present in
        /// ledgersMap, and leaves absent keys absent. It then refreshes the supplier drop-down and
        /// re-runs the missing ledger and supplier highlighting. Errors are logged and rethrown.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (this.ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (this.ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }

                if (this.ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
                }

                if (this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                this.SetSupplierNameDropdownValues();
                this.HighlightMissingPurchaseLedgerName();
                this.HighlightMissingSupplierNames();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
