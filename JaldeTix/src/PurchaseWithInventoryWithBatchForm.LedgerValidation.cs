/*
 * Validates a purchase-with-inventory spreadsheet against the ledgers, units and stock items
 * loaded into the form, marks offending cells with comments, and offers to create whatever is
 * missing. PopulateResultDataTableAndValidateData drives the flow: it saves the sheet to a CSV
 * file, rebuilds ResultDataTable through the preprocessor loader, validates it, and then opens at
 * most one creation form for missing ledgers, units or inventory items. The creation forms raise
 * events whose handlers reload ledgersMap, units or stockItems, refresh dropdowns and re-highlight
 * cells. The methods share form state: the invalid-name lists, column index fields, ledgersMap,
 * units and ResultDataTable.
 */
using BusinessEntity;
using BusinessLayer;
using DeviceManagerUtility;
using JaldeTix.Helper;
using ExcelDataUtility;
using log4net;
using Newtonsoft.Json;
using PreProcessorLoader.Interface;
using PreProcessorLoader;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility.ExceptionHelper;
using Utility;
using Syncfusion.Data.Extensions;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryWithBatchForm : Form
    {

        /// <summary>
        /// Returns false when any supplier or purchase ledger cell, or any expense, tax or
        /// round-off header column carrying a non-zero value, names a ledger that is not in
        /// ledgersMap. Offending names are collected in the shared invalid lists and the cells get
        /// a comment. ResultDataTable must already be filled, because the column checks read its
        /// rows. Exceptions are logged and rethrown.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                _logger.Info("Start validating input ledgers.");
                var inputLedgers = PreProcessorLoader.GetInputLedgers();
                // Every name is upper-cased on both sides, so all later lookups ignore case.
                var inputTaxLedgers = inputLedgers["TaxLedger"].Select(l => l.ToUpper()).ToList();
                var inputExpenseLedgers = inputLedgers["ExpenseLedger"].Select(l => l.ToUpper()).ToList();
                var inputRoundOffLedgers = inputLedgers["RoundOffLedger"].Select(l => l.ToUpper()).ToList();
                var taxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                var purchaseLedgers = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                var purchasePartyLedgers = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
                var expenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                var roundOffLedgers = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();
                // These three lists are the configured input ledgers that have no match in Tally.
                // Only header columns whose text is in one of them are examined below.
                var invalidTax = inputTaxLedgers.Except(taxLedgers).ToList();
                var invalidExpense = inputExpenseLedgers.Except(expenseLedgers).ToList();
                var invalidRoundOff = inputRoundOffLedgers.Except(roundOffLedgers).ToList();
                bool valid = true;
                // The row limit comes from the grid's RowCount, but the loop also stops at the
                // first fully blank row, so data after a blank row is never checked.
                int usedRowsCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                _logger.Info($"usedRowsCount: {usedRowsCount}");
                // A sheet with no used rows is reported valid without checking anything.
                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return valid;
                }
                // Column count is taken from the first used row, which is the header row.
                int usedColumnsCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The bound is inclusive, so row usedRowsCount is visited too.
                for (int i = actualDataStartRow; i <= usedRowsCount; i++)
                {
                    _logger.Info($"ValidationInputLedgers: Processing Row: {i}");
                    if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, usedColumnsCount].IsBlank)
                    {
                        break;
                    }
                    var supplierName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].DisplayText;
                    // The check ignores case, but the duplicate test below uses the text exactly
                    // as typed. "ABC Traders" and "abc traders" are therefore both added as
                    // separate missing names.
                    if (!string.IsNullOrWhiteSpace(supplierName) && !purchasePartyLedgers.Contains(supplierName.ToUpper()))
                    {
                        if (!invalidPurchasePartyNameLedgers.Contains(supplierName))
                        {
                            invalidPurchasePartyNameLedgers.Add(supplierName);
                        }
                        // The comment text is what HighlightMissingSupplierNames and similar
                        // methods work with. Comments are cleared in bulk by
                        // PopulateResultDataTableAndValidateData before validation runs.
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        // Invalidating the cell makes the grid repaint it, so the new comment
                        // shows at once.
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, supplierNameColumnIndex);
                        valid = false;
                    }
                    // Purchase ledgers are matched against the PurchaseAndExpenseLedger list, not
                    // a purchase-only list.
                    var purchaseLedgerName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, purchaseLedgerNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(purchaseLedgerName) && !purchaseLedgers.Contains(purchaseLedgerName.ToUpper()))
                    {
                        if (!invalidPurchaseLedgers.Contains(purchaseLedgerName))
                        {
                            invalidPurchaseLedgers.Add(purchaseLedgerName);
                        }
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, purchaseLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, purchaseLedgerNameColumnIndex);
                        valid = false;
                    }
                }
                _logger.Info($"usedColumnsCount: {usedColumnsCount}");
                // Header cells are read with a zero-based index into Rows[1].Columns. Row data, by
                // contrast, is read with one-based Range indexes.
                for (int i = 0; i < usedColumnsCount; i++)
                {
                    _logger.Info($"ValidationInputLedgers: Processing column {i}");
                    var columnName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText;
                    // A missing expense ledger column is only an error if some row actually uses
                    // it. Empty or zero values are tolerated.
                    if (invalidExpense.Contains(columnName.ToUpper()))
                    {
                        var isNonZeroTaxValuePresent = false;
                        // Scans ResultDataTable, not the grid, so it sees the values as parsed by
                        // the preprocessor. row[columnName] throws if the table has no column of
                        // that name.
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            // A DBNull cell has ToString() equal to "", so the whitespace test
                            // also skips database nulls.
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()) )
                            {
                                // Values that parse to zero are skipped. For example "0" or "0.00"
                                // continue the scan, while "12.5" stops it with the flag set. A
                                // value that does not parse as a decimal, such as "abc", also
                                // counts as present.
                                if (decimal.TryParse(row[columnName].ToString(), out decimal rowValue))
                                {
                                    decimal zeroValue = decimal.Zero;
                                    if (zeroValue.Equals(rowValue))
                                    {
                                        continue;
                                    }
                                }
                                isNonZeroTaxValuePresent = true;
                                break;
                            }
                        }
                        if (isNonZeroTaxValuePresent)
                        {
                            // No duplicate check here, unlike the tax list below. Repeated header
                            // names add repeated entries.
                            invalidInputExpenseLedgers.Add(columnName);
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            valid = false;
                        }
                    }
                    // Same non-zero scan as for expense columns, applied to tax ledger columns.
                    if (invalidTax.Contains(columnName.ToUpper()))
                    {
                        var isNonZeroTaxValuePresent = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                if (decimal.TryParse(row[columnName].ToString(), out decimal rowValue))
                                {
                                    decimal zeroValue = decimal.Zero;
                                    if (zeroValue.Equals(rowValue))
                                    {
                                        continue;
                                    }
                                }
                                isNonZeroTaxValuePresent = true;
                                break;
                            }
                        }
                        if (isNonZeroTaxValuePresent)
                        {
                            // Skips a name already recorded, using an exact-case comparison.
                            if (!invalidInputTaxLedgers.Contains(columnName))
                            {
                                invalidInputTaxLedgers.Add(columnName);
                            }
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            valid = false;
                        }
                    }
                    // Round-off columns use the same rule. A single non-zero round-off amount in
                    // any row marks the column invalid.
                    if(invalidRoundOff.Contains(columnName.ToUpper()))
                    {
                        var isSalesRoundOffDone = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                if (decimal.TryParse(row[columnName].ToString(), out decimal rowValue))
                                {
                                    decimal zeroValue = decimal.Zero;
                                    if (zeroValue.Equals(rowValue))
                                    {
                                        continue;
                                    }
                                }
                                isSalesRoundOffDone = true;
                                break;
                            }
                        }
                        if (isSalesRoundOffDone)
                        {
                            // Entries here are cleared on each validation run but are not part of
                            // the creation prompt in PopulateResultDataTableAndValidateData.
                            invalidInputRoundingOffLedgers.Add(columnName);
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            valid = false;
                        }
                    }
                }
                _logger.Info("Successfully validated input ledgers.");
                return valid;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while validating input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                // Rethrows after logging, so the caller decides how the failure is shown.
                throw;
            }
        }

        /// <summary>
        /// Locates the Status and Total header columns, then restores the fill color of every
        /// Status cell not marked "Failed". The color is copied from the same row's cell in the
        /// column just left of Total. The header text must match exactly, including case.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty sheet has no header row to scan, so the method returns early.
                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int usedColumnsCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int usedRowsCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                for (int j = 0; j < usedColumnsCount; j++)
                {
                    // If several headers read "Status", the last one wins, because the loop does
                    // not break.
                    if ("Status".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        // Stored one-based, so a Status header at zero-based j = 4 gives Range
                        // column 5.
                        statusColumnIndex = j + 1;
                    }
                    if ("Total".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        // For Total at zero-based j = 9, totalColumnIndex is 10 (Total itself) and
                        // roundOffColumnIndex is 9, the one-based column just before Total. The
                        // color is borrowed from that column.
                        roundOffColumnIndex = j;
                        totalColumnIndex = j + 1;
                    }
                }
                // Both indexes must have been found. A -1 value means that header is missing, and
                // the colors are then left as they are.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    // The upper bound stops two short of RowCount, so the last grid rows are not
                    // recolored.
                    for (int i = actualDataStartRow; i < usedRowsCount - 1; i++)
                    {
                        // Cells reading "Failed" keep their error coloring. Every other status
                        // value is reset to the neighbouring cell's ordinary style.
                        if (!"Failed".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while resetting status column back color. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Runs a full validation pass and returns true only when the data passes. When
        /// showSuccessPopUp is true, the sheet is also normalised (trimmed, rounded, amounts
        /// recalculated) before reading, and a success message is shown. On a ledger, unit or item
        /// problem, it may open one creation form and return false. The follow-up validation then
        /// happens from that form's event handlers.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // All per-run error state is reset first. The lists are appended to during
                // validation, so entries from a previous run would otherwise reappear in the
                // prompts.
                ResetRowAndColumnValidationIndex();
                invalidPurchasePartyNameLedgers.Clear();
                invalidPurchaseLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInventoryItems.Clear();
                invalidInventoryUnits.Clear(); 
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();
                string directoryPath = Path.Combine(AppDataFolder, "Input");
                // Seconds-resolution timestamp, so two runs within the same second write to the
                // same path.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                directoryPath = Path.Combine(directoryPath, fileName);
                // The loader works from a file rather than the grid. The sheet is written to the
                // timestamped CSV, and EntityMetadata.FilePath tells the loader where it is.
                SaveInputFile(directoryPath);
                EntityMetadata.FilePath = directoryPath;
                // Preprocessors must be set before CreateTableSchema and ValidateInput, which use
                // them.
                SetPreProcessors();
                ResultDataTable = PreProcessorLoader.CreateTableSchema();
                string validationError;
                // Structural validation of the input. On failure, the loader's message is shown
                // and no data is read.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out validationError))
                {
                    ShowErrorMessage(validationError,true);
                    return false;
                }
                if (showSuccessPopUp)
                {
                    // Normalisation edits the grid cells themselves, which is why the file is
                    // saved again afterwards.
                    TrimColumnValues("Supplier_Name");
                    TrimColumnValues("Inventory_Name");
                    TrimColumnValues("Inventory_UOM");
                    TrimColumnValues("Invoice_Number");
                    RoundOffColumn("Inventory_Rate");
                    RoundOffColumn("Discount");
                    CalculateInventoryAmount();
                    // Save again and rebuild the table from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(directoryPath);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }
                
                // Data is read from the CSV path into the freshly created table in both branches.
                PreProcessorLoader.ReadData(ResultDataTable, directoryPath);
                PopulateSummary();
                // Old comments are removed before the new validation adds its own, so only current
                // problems are marked.
                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Comments.Clear();
                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.Invalidate();
                string errorString;
                if (!ValidateInputDataAndSetError(out errorString))
                {
                    // Ledger problems are handled first. If the user declines, control falls
                    // through to the unit prompt, then the inventory prompt, and finally the plain
                    // error message.
                    if ((invalidPurchasePartyNameLedgers != null && invalidPurchasePartyNameLedgers.Count() > 0) 
                            || (invalidPurchaseLedgers != null && invalidPurchaseLedgers.Count() > 0)
                            || (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0)
                            || (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0))
                    {
                        // Only the supplier list is de-duplicated here. The purchase and tax lists
                        // were kept unique when they were filled.
                        invalidPurchasePartyNameLedgers = invalidPurchasePartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show($"{invalidPurchasePartyNameLedgers.Count} supplier(s) name, {invalidInputTaxLedgers.Count} tax(es) name, {invalidInputExpenseLedgers.Count} expense ledgers and {invalidPurchaseLedgers.Count} purchase ledgers are not available in Tally. Do you want to create it?", "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) 
                        {
                            Dictionary<string, string> supplierGstInSheetMap = PopulateSupplierGstInMapFromSheet();
                            // Builds the creation requests with fixed parent groups: suppliers
                            // under "Sundry Creditors" with a GSTIN from the sheet when one exists
                            // (else empty), purchase ledgers under "Purchase Accounts" with
                            // inventory affected, expenses under "Direct Expenses", and taxes
                            // under "Duties & Taxes".
                            List<LedgerCreation> ledgerCreations = invalidPurchasePartyNameLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Sundry Creditors", PartyGSTIN = supplierGstInSheetMap != null && supplierGstInSheetMap.ContainsKey(l) ? supplierGstInSheetMap[l] : string.Empty })
                                                                                                    .ToList()
                                                                                                    .Union(invalidPurchaseLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Purchase Accounts", InventoryAffected = "Yes" }))
                                                                                                    .Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Direct Expenses" }))
                                                                                                    .Union(invalidInputTaxLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Duties & Taxes" }))
                                                                                                    .ToList();
                            CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgerCreations);
                            // The form is shown modelessly, so the method returns false right
                            // away. The refresh happens later, when NewLedgerCreated fires.
                            createNewLedgerForm.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                            createNewLedgerForm.Show();
                            return false;
                        }
                    }
                    if (invalidInventoryUnits != null && invalidInventoryUnits.Any())
                    {
                        // De-duplicates unit names so each missing unit is offered only once.
                        invalidInventoryUnits = invalidInventoryUnits.Distinct().ToList();
                        List<UnitCreation> unitCreations = invalidInventoryUnits.Select(u => new UnitCreation { Name = u }).ToList();
                        if (MessageBox.Show($"{invalidInventoryUnits.Count} units are not available in Tally. Do you want to create it?", "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            CreateNewUnitForm createNewUnitForm = new CreateNewUnitForm(uiHelper, EntityMetadata, unitCreations);
                            createNewUnitForm.NewUnitCreated += CreateNewUnitForm_NewUnitCreated;
                            createNewUnitForm.Show();
                            return false;
                        }
                    }
                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        invalidInventoryItems = invalidInventoryItems.Distinct().ToList();
                        if (MessageBox.Show($"{invalidInventoryItems.Count} inventory item(s) are not available in Tally. Do you want to create it?", "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The current units list is passed so new items can be given an
                            // existing unit.
                            CreateInventoryForm createInventoryForm = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, units);
                            createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            createInventoryForm.Show();
                            return false;
                        }
                    }
                    // Reached when nothing was offered or the user declined every offer. The
                    // collected error text is shown instead.
                    ShowErrorMessage(errorString, true);
                    return false;
                }
                if (showSuccessPopUp)
                {
                    // Reached only after validation passed. Without the pop-up flag, success is
                    // reported only through the return value.
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (DuplicateColumnException exDuplicateColumn)
            {
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(exDuplicateColumn)}");
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating the result datatable. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// After the unit form creates units, this adds them to the local units list without
        /// reloading from Tally. It then re-marks unit cells so resolved ones lose their comment.
        /// </summary>
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {
                var newUnits = e.Units;
                if (newUnits != null && newUnits.Any())
                {
                    units.AddRange(newUnits);
                }
                HighlightMissingUnitName();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while reloading units after creating new units created successfully. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Marks each data row whose Inventory_UOM value is not in units with a comment, and
        /// removes the comment from blank or known values. The match is exact and case-sensitive.
        /// Nothing happens when units is empty or the sheet has only a header row.
        /// </summary>
        private void HighlightMissingUnitName()
        {
            try
            {
                // This uses the used-range row count, not the grid RowCount used elsewhere in this
                // file.
                int usedRowsCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (usedRowsCount > 1)
                {
                    int usedColumnsCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    if (units != null && units.Any())
                    {
                        for (int i = 0; i < usedColumnsCount; i++)
                        {
                            if ("Inventory_UOM".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                // One-based column index for Range, taken from the first header
                                // equal to "Inventory_UOM".
                                inventoryUnitOfMeasurementColumnIndex = i + 1;
                                break;
                            }
                        }
                        if (inventoryUnitOfMeasurementColumnIndex == -1)
                        {
                            ShowErrorMessage("Inventory_UOM column does not exists.", false);
                            return;
                        }
                        // Runs through row usedRowsCount inclusive, stopping early at the first
                        // fully blank row.
                        for (int i = actualDataStartRow; i < usedRowsCount + 1; i++)
                        {
                            if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, 1, i, usedColumnsCount].IsBlank)
                            {
                                break;
                            }
                            var unitName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                            if (string.IsNullOrWhiteSpace(unitName) || units.Contains(unitName))
                            {
                                // The null-conditional call avoids an error on cells that never
                                // had a comment.
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].Comment?.Remove();
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, inventoryUnitOfMeasurementColumnIndex);
                            }
                            else
                            {
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = $"Unit does not exists in tally.";
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(i, inventoryUnitOfMeasurementColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while highlighting missing unit name. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Once new stock items exist, the item list is rebuilt from scratch and both dropdowns are
        /// refreshed so their choices include the new items. Clearing stockItems first keeps
        /// PopulateStockItems from adding duplicates.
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
                _logger.Error($"Exception while reloading inventories. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Refreshes only the ledger lists that ledgersMap already holds, fetching each one fresh
        /// through LedgerBL. It then updates the supplier dropdown and re-marks purchase ledger and
        /// supplier cells. Keys not present in ledgersMap are not added.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }
                if (ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }
                if (ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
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
                SetSupplierNameDropdownValues();
                HighlightMissingPurchaseLedgerName();
                HighlightMissingSupplierNames();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Button handler that runs the total check and shows every error in a message box instead
        /// of rethrowing. Exceptions therefore stop here and do not reach the UI thread.
        /// </summary>
        private void btnTotalCheck_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateTotalCheck();
            }
            catch (DuplicateColumnException exDuplicateColumn)
            {
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(exDuplicateColumn)}");
                // Uses the exception's ColumnName so the user sees which header is repeated.
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + exDuplicateColumn.ColumnName, true);
            }
            catch (Exception ex)
            {
                string exceptionModal = $"Exception while doing total check. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionModal);
                ShowErrorMessage(exceptionModal, false);
            }
        }

        /// <summary>
        /// Saves the current sheet as AppData/Company/&lt;company name&gt;/Template.csv, one fixed
        /// file name per company. The folder is created first so the save does not fail when the
        /// directory is missing.
        /// </summary>
        private void SaveInputSheetForCompany()
        {
            try
            {
                string directoryPath = Path.Combine(Path.Combine(AppDataFolder, "Company"), EntityMetadata.CompanyName);
                fileUtility.CreateFolder(directoryPath);
                string fileName = "Template.csv";
                directoryPath = Path.Combine(directoryPath, fileName);
                SaveInputFile(directoryPath);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving input sheet for company. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Attaches the grid, sheet and clipboard handlers. Each call adds another subscription, so
        /// calling it twice on the same sheet would run every handler twice.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                // cell events
                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCellBeginEdit += new CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.CurrentCellEndEdit += new CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.CellValueChanged += new Syncfusion.XlsIO.Implementation.RangeImpl.CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                purchaseWithInventoryWithBatchSpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                // Scrolling and column insertion are watched too, not just edits and pastes.
                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                // The log message mentions read-only columns, although the method only subscribes
                // event handlers.
                _logger.Error($"Exception while setting read only columns in sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
