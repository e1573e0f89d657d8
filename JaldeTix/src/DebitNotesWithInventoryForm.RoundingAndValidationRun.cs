/*
 * Cleans up and recalculates the numeric columns of a debit-note spreadsheet, then validates the
 * sheet against the accounting data. The rounding helpers read a cell's Value and then its
 * DisplayText, and write back any number with more than two decimal places rounded to two. The
 * round-off dropdown handler uses them to recompute each row's Total and RoundOff cells and the
 * total-amount label. Validation saves the sheet to a timestamped CSV, rebuilds the loader,
 * uploader and validator, and reads the file into ResultDataTable. On failure it offers forms to
 * create missing ledgers, units or stock items, whose creation events refresh the cached lists,
 * dropdowns and cell comments.
 */
#region References

using BusinessEntity;
using BusinessLayer;
using PreProcessorLoader;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;

#endregion

namespace JaldeTix
{
    partial class DebitNotesWithInventoryForm
    {
        #region Query Inventory with Input Expense Ledgers

        /// <summary>
        /// Normalizes one column in place. The column is matched by header text and must be one of
        /// Inventory_Qty, Inventory_Rate or Discount; any other name leaves the index at -1 and
        /// changes nothing. Qty cells are parsed and rewritten as plain decimals, while Rate and
        /// Discount cells go through RoundingCellValue.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {
                // With no used rows there is neither a header row to search nor data to rewrite.
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // The width of the header row bounds both the header search and the blank-row test
                // below.
                var colNumberr = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int currentColumnIndex = -1;
                for (int columnNumber = 0; columnNumber < colNumberr; columnNumber++)
                {
                    // The header scan indexes row 1's columns from 0, but Range addresses cells
                    // from 1, so a match is stored as columnNumber + 1.
                    if (columnName.Equals("Inventory_Qty") && "Inventory_Qty".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnNumber].DisplayText))
                    {
                        currentColumnIndex = columnNumber + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnNumber].DisplayText))
                    {
                        currentColumnIndex = columnNumber + 1;
                        break;
                    }

                    else if (columnName.Equals("Discount") && "Discount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnNumber].DisplayText))
                    {
                        currentColumnIndex = columnNumber + 1;
                        break;
                    }
                }

                // -1 means the header was not found (or the name is unsupported), and the sheet is
                // left as it is.
                if (currentColumnIndex != -1)
                {
                    int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // Rows run from the first data row through RowCount inclusive, because Range
                    // rows are 1-based.
                    for (int rowIndex = this.actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        // The first row that is blank across every header column ends the data, so
                        // rows below a gap are never touched.
                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, colNumberr].IsBlank)
                        {
                            break;
                        }

                        var currentCellDisplayValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex].DisplayText;

                        // A cell is processed if either its stored value or its displayed text is
                        // non-blank, which covers cells whose text is only rendered.
                        if (!string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex].Value) || !string.IsNullOrWhiteSpace(currentCellDisplayValue))
                        {
                            // The MinValue start is replaced by both branches below.
                            decimal cellValueToAssign = decimal.MinValue;

                            // Quantities are not rounded; they are only parsed (Value first, then
                            // DisplayText, else 0) and written back as a decimal string.
                            if ("Inventory_Qty".Equals(columnName))
                            {
                                cellValueToAssign = GetDecimalCellValue(rowIndex, currentColumnIndex);
                            }
                            else
                            {
                                cellValueToAssign = RoundingCellValue(rowIndex, currentColumnIndex);
                            }
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex].Value = cellValueToAssign.ToString();
                            // Each changed cell is invalidated so the grid repaints the new text.
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, currentColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are logged and shown but not rethrown, so a failed rounding does not stop
                // the caller that invoked it.
                string errorMessage = "Exception while rounding off inventory qty. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Applies the chosen round-off mode: it rounds rates and discounts, recalculates inventory
        /// amounts, then recomputes every row's Total and RoundOff and the total label.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var value = e.ClickedItem.Text;
                // The button text is what GetCurrentRoundOffValue reads later, so it is set before
                // any recalculation.
                splitRoundOffButton.Text = value;

                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var colNumberr = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Check for Total and Round Off column index
                for (int columnNumber = 0; columnNumber < colNumberr; columnNumber++)
                {
                    // The RoundOff column is taken to be the one just left of Total. For a Total
                    // header at 0-based position 11, Total is at 1-based column 12 and RoundOff at
                    // column 11.
                    if ("Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnNumber].DisplayText))
                    {
                        this.totalColumnIndex = columnNumber + 1;
                        this.roundOffColumnIndex = columnNumber;
                    }
                    else if ("Inventory_Amount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnNumber].DisplayText))
                    {
                        this.inventoryAmountColumnIndex = columnNumber + 1;
                    }
                }

                // Each of these index fields must hold a found column. A value of -1 stops the
                // handler with an error before any cell is rewritten.
                if (totalColumnIndex == -1)
                {
                    string errorMessage = "Total column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }
                if (roundOffColumnIndex == -1)
                {
                    string errorMessage = "RoundOff column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }
                if (inventoryAmountColumnIndex == -1)
                {
                    string errorMessage = "Inventory_Amount column does not exists.";
                    ShowErrorMessage(errorMessage, true);
                    return;
                }

                // Rates and discounts are rounded before CalculateInventoryAmount, so the amounts
                // are built from two-decimal inputs.
                RoundOffColumn("Inventory_Rate");
                RoundOffColumn("Discount");
                CalculateInventoryAmount();

                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                decimal totalInputAmount = 0;

                // Same bounds as in RoundOffColumn: from the first data row to the first fully
                // blank row, or RowCount inclusive.
                for (int rowIndex = this.actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, colNumberr].IsBlank)
                    {
                        break;
                    }

                    decimal currentSum = 0;
                    // The row sum covers Inventory_Amount up to the column just before RoundOff.
                    // With Inventory_Amount at column 8 and RoundOff at 11, it adds columns 8, 9
                    // and 10, each rounded to two places and written back by RoundingCellValue.
                    for (int columnIndex = this.inventoryAmountColumnIndex; columnIndex < this.roundOffColumnIndex; columnIndex++)
                    {
                        var currentDecimalValue = RoundingCellValue(rowIndex, columnIndex);
                        currentSum += currentDecimalValue;
                    }

                    // The helper splits the row sum into a total and a round-off amount according
                    // to the selected mode, and both are written to their cells.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), currentSum, out decimal total, out decimal roundOff);
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.totalColumnIndex].Value = total.ToString();
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.totalColumnIndex);

                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.roundOffColumnIndex].Value = roundOff.ToString();
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.roundOffColumnIndex);

                    // The label total is summed from the Total cells as they now read, and any
                    // cell that does not parse is skipped.
                    if (decimal.TryParse(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.totalColumnIndex].Value, out decimal inputAmount))
                    {
                        totalInputAmount += inputAmount;
                    }
                }

                // The grand total is formatted as local currency for the label.
                string currencyCode = stringUtility.GetLocalCurrencyData(totalInputAmount);
                this.lblTotalAmount.Text = "Total Amount: " + currencyCode;
            }
            catch (Exception exception)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Reads a cell as a decimal, trying the stored Value first and then the DisplayText. If
        /// neither parses the result is 0, because a failed TryParse sets its output to zero.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal decimalValue = 0;
                if (decimal.TryParse(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out decimalValue))
                {
                    return decimalValue;
                }

                decimal.TryParse(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out decimalValue);
                return decimalValue;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns true when a numeric string needs no rounding: it is blank, has no '.', or has at
        /// most two digits after the first '.'. For "12.345" the length is 6 and '.' is at 2, so 6
        /// - 2 - 1 = 3 digits, and it returns false; "12.5" gives 1 and returns true.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }

                var tt = s.Length - s.IndexOf(".") - 1;
                return tt <= 2;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Rounds a cell to two decimals, away from zero, and writes it back when it has more. For
        /// example, 2.345 becomes 2.35 and 2.344 becomes 2.34. The stored Value is handled first
        /// and the DisplayText second, and the result is the display-text number whenever that text
        /// parses.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal decimalValue = 0;
                var oriVal = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // Value-based pass: a parseable value with more than two decimals is rounded,
                // stored back and repainted.
                if (decimal.TryParse(oriVal, out decimalValue) && !HasValidDecimal(oriVal))
                {
                    decimalValue = Math.Round(decimalValue, 2, MidpointRounding.AwayFromZero);
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = decimalValue.ToString();
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                var dispVal = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // If the displayed text is not numeric, the result from the Value pass is
                // returned, or 0 if that also failed.
                if (!decimal.TryParse(dispVal, out _))
                {
                    return decimalValue;
                }

                // Display-based pass: this covers cells whose shown text carries extra decimals.
                // It also replaces the earlier result with the parsed display value, even when no
                // rounding is needed.
                if (decimal.TryParse(dispVal, out decimalValue) && !HasValidDecimal(dispVal))
                {
                    decimalValue = Math.Round(decimalValue, 2, MidpointRounding.AwayFromZero);
                    debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = decimalValue.ToString();
                    this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                return decimalValue;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns the selected round-off mode as the dropdown button's current text, which the
        /// item-click handler sets.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return this.splitRoundOffButton.Text;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Writes the whole spreadsheet to the given path; the file becomes the input the
        /// pre-processor loader reads.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                this.debitNotesWithInventorySpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Creates fresh loader, uploader and validator objects from the current EntityMetadata and
        /// input ledgers, replacing any earlier ones.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                this.PreProcessorLoader = new DebitNotesWithInventoryPreProcessorLoader(this.EntityMetadata, this.inputLedgers);
                this.PreProcessorUploader = new PreProcessorUploader.PreProcessorUploader.DebitNotesWithInventoryPreProcessorUploader(this.EntityMetadata);
                this.Validator = new PreProcessorUploader.PreProcessorUploader.Validator.DebitNotesWithInventoryValidator();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Saves the sheet, loads it into ResultDataTable and validates it. It returns true only
        /// when validation passes; on failure it may open a creation form for missing masters and
        /// return false. When showSuccessPopUp is true it also trims, rounds and recalculates the
        /// sheet before reading it, and reports success.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // The invalid-name lists are cleared so this run's prompts count only what this
                // run finds.
                ResetRowAndColumnValidationIndex();
                invalidPurchasePartyNameLedgers.Clear();
                invalidPurchaseLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInventoryItems.Clear();
                invalidInventoryUnits.Clear();

                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();

                // Each run writes to AppDataFolder\Input with a day-month-year_time file name to
                // the second.
                string filePath = System.IO.Path.Combine(this.AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                filePath = System.IO.Path.Combine(filePath, fileName);

                this.SaveInputFile(filePath);

                // The metadata points at the saved file before SetPreProcessors builds new objects
                // from that metadata.
                this.EntityMetadata.FilePath = filePath;

                SetPreProcessors();

                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();

                // Input that fails the loader's structural check stops here, before any data is
                // read or cell comments are cleared.
                if (!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out string errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // Values are trimmed in these columns, and rates and discounts are rounded, before
                // the file is written again at the same path.
                if (showSuccessPopUp)
                {
                    this.TrimColumnValues("Customer_Name");
                    this.TrimColumnValues("Inventory_Name");
                    this.TrimColumnValues("Inventory_UOM");
                    this.TrimColumnValues("Original_Invoice_Number");
                    this.TrimColumnValues("Reference_Number");

                    RoundOffColumn("Inventory_Rate");
                    RoundOffColumn("Discount");
                    CalculateInventoryAmount();
                    // Save again and rebuild the table from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    this.SaveInputFile(filePath);
                    this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }

                // The table is filled from the file as it was last saved, so in verify mode it
                // holds the trimmed and rounded values.
                this.PreProcessorLoader.ReadData(this.ResultDataTable, filePath);

                this.PopulateSummary();

                // Old cell comments are removed so that only errors from this validation are
                // marked.
                debitNotesWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                this.debitNotesWithInventorySpreadSheet.ActiveGrid.Invalidate();

                bool isDataValidated = this.ValidateInputDataAndSetError(out string validationErrorMessage);

                if (!isDataValidated)
                {
                    // Missing party, purchase, expense or tax ledgers are offered first. Answering
                    // No falls through to the unit prompt, then the item prompt, and finally the
                    // plain error message.
                    if ((invalidPurchasePartyNameLedgers != null && invalidPurchasePartyNameLedgers.Count() > 0) ||
                       (invalidPurchaseLedgers != null && invalidPurchaseLedgers.Count() > 0) ||
                       (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0) ||
                       (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0))
                    {
                        // Party names are de-duplicated before they are counted and turned into
                        // ledgers, since the same customer can appear on many rows.
                        invalidPurchasePartyNameLedgers = invalidPurchasePartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show($"{invalidPurchasePartyNameLedgers.Count} customer(s) name ledgers, {invalidInputTaxLedgers.Count} tax(es) ledgers, {invalidInputExpenseLedgers.Count} expense ledgers and {invalidPurchaseLedgers.Count} purchase ledgers are not available in Tally. Do you want to create it?", "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            Dictionary<string, string> supplierGstInSheetMap = PopulateSupplierGstInMapFromSheet();
                            // Party ledgers go under Sundry Debtors, taking a GSTIN from the sheet
                            // map when the name has one and an empty string otherwise. Purchase,
                            // expense and tax ledgers get their own parent groups below.
                            List<LedgerCreation> ledgerDetails = invalidPurchasePartyNameLedgers.Select(l => new LedgerCreation { Name = l, Parent = @"Sundry Debtors", PartyGSTIN = (supplierGstInSheetMap != null && supplierGstInSheetMap.ContainsKey(l)) ? supplierGstInSheetMap[l] : string.Empty }).ToList();
                            ledgerDetails = ledgerDetails.Union(invalidPurchaseLedgers.Select(l => new LedgerCreation { Name = l, Parent = @"Purchase Accounts" })).ToList();
                            ledgerDetails = ledgerDetails.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation { Name = l, Parent = @"Direct Expenses" })).ToList();
                            ledgerDetails = ledgerDetails.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation { Name = l, Parent = @"Duties & Taxes" })).ToList();
                            var createPurchasePartyNameLedgersForm = new CreateNewLedgerForm(uiHelper, this.EntityMetadata, ledgerDetails);
                            createPurchasePartyNameLedgersForm.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                            createPurchasePartyNameLedgersForm.Show();
                            // Returning false leaves the data unvalidated; the creation event
                            // handler refreshes the lists so the user can verify again.
                            return false;
                        }
                    }
                    // Missing units are de-duplicated and offered for creation; a Yes opens the
                    // unit form and ends this run.
                    if (invalidInventoryUnits != null && invalidInventoryUnits.Any())
                    {
                        invalidInventoryUnits = invalidInventoryUnits.Distinct().ToList();
                        List<UnitCreation> ledgerDetails = invalidInventoryUnits.Select(u => new UnitCreation { Name = u }).ToList();

                        if (MessageBox.Show(string.Format("{0} units are not available in Tally. Do you want to create it?", invalidInventoryUnits.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            var newUnitForm = new CreateNewUnitForm(uiHelper, this.EntityMetadata, ledgerDetails);
                            newUnitForm.NewUnitCreated += CreateNewUnitForm_NewUnitCreated;
                            newUnitForm.Show();
                            return false;
                        }
                    }

                    // Missing stock items are offered last, and the form gets the known units
                    // list.
                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        invalidInventoryItems = invalidInventoryItems.Distinct().ToList();

                        if (MessageBox.Show(string.Format("{0} inventory item(s) are not available in Tally. Do you want to create it?", invalidInventoryItems.Count), "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            var createInventoryForm = new CreateInventoryForm(uiHelper, this.EntityMetadata, invalidInventoryItems, this.units);
                            createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            createInventoryForm.Show();
                            return false;
                        }
                    }

                    // Reached when nothing is missing or every creation prompt was declined, so
                    // the validator's own message is shown.
                    ShowErrorMessage(validationErrorMessage, true);
                    return false;
                }
                else
                {
                    // The success popup appears only in verify mode, so a silent caller just gets
                    // true.
                    if (showSuccessPopUp)
                    {
                        ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                    }
                    return true;
                }
            }
            catch (DuplicateColumnException exception)
            {
                // A duplicate column in the input gets its own log message and is rethrown to the
                // caller.
                string errorMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessage);
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// After new units are created, they are added to the cached units list and the UOM cells
        /// are re-marked against it.
        /// </summary>
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {

                List<string> units = e.Units;
                if (units != null && units.Any())
                {
                    this.units.AddRange(units);
                }
                HighlightMissingUnitName();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading units after creating new units created successfully. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Marks each data row's Inventory_UOM cell with a comment when its unit is not in the
        /// cached units list, and removes the comment when the unit is blank or known.
        /// </summary>
        private void HighlightMissingUnitName()
        {
            try
            {
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // A count of one or fewer used rows means at most the header row is present, so
                // there is nothing to check.
                if (rowCount <= 1)
                {
                    return;
                }

                var colNumberr = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // With no known units, nothing is marked or cleared.
                if (units != null && units.Any())
                {
                    for (int columnNumber = 0; columnNumber < colNumberr; columnNumber++)
                    {
                        if ("Inventory_UOM".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnNumber].DisplayText))
                        {
                            inventoryUnitOfMeasurementColumnIndex = columnNumber + 1;
                            break;
                        }
                    }

                    // A header-search miss leaves the index at -1, which the check treats as a
                    // missing column. The error is shown without rethrowing.
                    if (inventoryUnitOfMeasurementColumnIndex == -1)
                    {
                        string errorMessage = "Inventory_UOM column does not exists.";
                        ShowErrorMessage(errorMessage, false);

                        return;
                    }

                    for (int rowIndex = this.actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, colNumberr].IsBlank)
                        {
                            break;
                        }

                        string unitName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                        // Names are matched against the list as displayed, with no trimming here.
                        if (string.IsNullOrWhiteSpace(unitName) || units.Contains(unitName))
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        }
                        else
                        {
                            // Unknown units get a comment on the cell, and the cell is repainted
                            // so the marker shows.
                            var cmt = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment();
                            cmt.Text = "Unit does not exists in tally.";
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing unit name. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }

        }

        /// <summary>
        /// After stock items are created, the item cache is rebuilt and the name and unit dropdowns
        /// are refilled from it.
        /// </summary>
        private void CreateInventoryForm_NewInventoryCreated(object sender, EventArgs e)
        {
            try
            {
                // The cache is cleared before repopulating so items are not listed twice.
                this.stockItems.Clear();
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

        /// <summary>
        /// After ledgers are created, each ledger list already in ledgersMap is reloaded, and then
        /// the supplier dropdown and missing-name comments are refreshed.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                // Only keys already present are refreshed, so the set of lists the form uses stays
                // the same.
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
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
                // The dropdowns are refreshed before the highlighting runs, so the checks use the
                // reloaded ledger names.
                SetSupplierNameDropdownValues();
                HighlightMissingPurchaseLedgerName();
                HighlightMissingSupplierNames();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        #endregion
    }
}
