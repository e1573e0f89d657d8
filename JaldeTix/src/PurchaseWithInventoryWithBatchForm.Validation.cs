/*
 * Checks the purchase spreadsheet grid before import and marks each faulty cell with a note that
 * tells the user what to fix. ValidateAndCreateInventoryItems first saves the grid to a
 * timestamped CSV and runs the loader on it to fill ResultDataTable. It then looks for rows with a
 * blank inventory name or unit, and for names not found in stockItems, and offers to open
 * CreateInventoryForm for those names. ValidateInputDataAndSetError finds every required header
 * column and checks each data row against the form's lists (stockItems, units, Godowns,
 * purchaseChildVoucherTypes), the Status values and the Total sums, then calls
 * ValidationInputLedgers. Both methods store the header positions in shared column-index fields,
 * stop at the first blank row and add missing names to invalidInventoryItems, which only the first
 * method clears.
 */
using BE = BusinessEntity;
using BL = BusinessLayer;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using Syncfusion.Windows.Forms;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using BusinessEntity;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryWithBatchForm : Form
    {

        /// <summary>
        /// Returns true only when every scanned row has an inventory name and unit and each name is
        /// found in stockItems. The CSV save and loader steps run first, so ResultDataTable and the
        /// summary are refreshed even when the grid checks later fail. errorMessage is set by
        /// ValidateInput and later overwritten only by the column and blank-cell checks, not by the
        /// missing-in-stock check.
        /// </summary>
        bool ValidateAndCreateInventoryItems(out string errorMessage)
        {
            try
            {
                // Cleared at the start of every run so the list holds only names found missing in
                // this pass; ValidateInputDataAndSetError adds to it without clearing it.
                invalidInventoryItems.Clear();

                string inputFolder = Path.Combine(AppDataFolder, "Input");

                DateTime dateTime = DateTime.Now;
                // The name is day, month, year, an underscore, then 24-hour hours, minutes and
                // seconds, so two runs within the same second produce the same path.
                string inputFileName = dateTime.ToString("ddMMyyyy_HHmmss") + ".csv";
                string filePath = Path.Combine(inputFolder, inputFileName);

                // The grid is written out before the path is published and before the loader runs,
                // because ReadData below reads from this same file.
                SaveInputFile(filePath);

                // The same EntityMetadata is later handed to CreateInventoryForm, so it carries
                // this file path with it.
                EntityMetadata.FilePath = filePath;

                SetPreProcessors();

                // ResultDataTable is reassigned on every run before validation and reading fill
                // it.
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                // If the loader rejects the input, the error is shown in a dialog and also
                // returned through errorMessage, and none of the grid checks run.
                bool isValid = PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage);
                if (!isValid)
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // Fills ResultDataTable from the CSV saved above; PopulateSummary runs only after
                // the data has been read.
                PreProcessorLoader.ReadData(ResultDataTable, filePath);

                PopulateSummary();

                // Notes left by an earlier verification are removed before new ones are added, and
                // the whole grid is invalidated so the cleared markers disappear;
                // ValidateInputDataAndSetError does not clear notes itself.
                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Comments.Clear();
                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.Invalidate();

                bool isInventoryItemValid = true;

                // Reset to -1 so that a header missing from this sheet is caught below instead of
                // a position from an earlier sheet being reused.
                this.inventoryNameColumnIndex = -1;
                this.inventoryUnitOfMeasurementColumnIndex = -1;

                int nRow = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                // For example, if actualDataStartRow were 3, a grid with fewer than 2 rows would
                // be rejected before any header is read.
                if (nRow < this.actualDataStartRow - 1)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }

                // When the used range has no rows, every check is skipped and the method returns
                // true.
                if (!purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count().Equals(0))
                {
                    // This column count limits both the header scan and the blank-row test below.
                    int usedColumnsCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int index = 0; index < usedColumnsCount; index++)
                    {
                        // Columns[] counts from zero while Range[row, column] counts from 1 (see
                        // Range[index, 1, index, usedColumnsCount]), so a match at position 0 is
                        // stored as column 1. If a header appears twice, the later position wins.
                        if ("Inventory_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.inventoryNameColumnIndex = index + 1;
                        }

                        if ("Inventory_UOM".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.inventoryUnitOfMeasurementColumnIndex = index + 1;
                        }
                    }

                    // The name column is checked before the unit column, so when both are missing
                    // only the name error is reported.
                    if (this.inventoryNameColumnIndex == -1)
                    {
                        errorMessage = "Inventory_Name column does not exists.";
                        return false;
                    }

                    if (this.inventoryUnitOfMeasurementColumnIndex == -1)
                    {
                        errorMessage = "Inventory_UOM column does not exists.";
                        return false;
                    }

                    // Rows are scanned from actualDataStartRow through RowCount inclusive.
                    int nRowNo = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                    for (int index = this.actualDataStartRow; index < nRowNo + 1; index++)
                    {
                        // The first row that is blank across columns 1 to usedColumnsCount ends
                        // the scan, so rows after a gap are never checked.
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, 1, index, usedColumnsCount].IsBlank)
                        {
                            break;
                        }

                        // A blank cell gets a note and a repaint, and the loop carries on, so
                        // every blank cell in the sheet is marked in one pass.
                        if (string.IsNullOrWhiteSpace(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryNameColumnIndex].DisplayText))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.inventoryNameColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isInventoryItemValid = false;
                        }

                        if (string.IsNullOrWhiteSpace(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryUnitOfMeasurementColumnIndex].DisplayText))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.inventoryUnitOfMeasurementColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isInventoryItemValid = false;
                        }
                    }

                    // The second pass covers the same rows and looks each name up; blank names
                    // were already marked above and are skipped here.
                    for (int index = this.actualDataStartRow; index <= nRow; index++)
                    {
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, 1, index, usedColumnsCount].IsBlank)
                        {
                            break;
                        }

                        string inventoryName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryNameColumnIndex].DisplayText;
                        string inventoryUnitOfMeasurement = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryUnitOfMeasurementColumnIndex].DisplayText;
                        // hsnCodeColumnIndex is neither reset nor located in this method, so the
                        // HSN text is read from whatever column that field already holds.
                        string hsnCode = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.hsnCodeColumnIndex].DisplayText;

                        if (!string.IsNullOrWhiteSpace(inventoryName))
                        {
                            // The match is exact and case-sensitive on the whole display text, and
                            // the name list is rebuilt for every row.
                            if (!stockItems.Select(s => s.Name).ToList().Contains(inventoryName))
                            {
                                // Built from the row's name, unit and HSN text, with an empty
                                // string and 0 for the other arguments. A name repeated on several
                                // rows is added once for each row.
                                StockItem stockItem = new StockItem(inventoryName, inventoryUnitOfMeasurement, string.Empty, 0m);

                                stockItem.HSNCode = hsnCode;

                                invalidInventoryItems.Add(stockItem);

                                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.inventoryNameColumnIndex);

                                isInventoryItemValid = false;
                            }
                        }
                    }

                    // With nothing missing from stockItems the success message appears, but the
                    // method can still return false because of blank cells marked in the first
                    // pass.
                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        // Distinct relies on the equality StockItem provides; the result is sorted
                        // by name before its count is shown and the list is passed on.
                        invalidInventoryItems = invalidInventoryItems.Distinct().OrderBy(i => i.Name).ToList();

                        // On Yes, the creation form opens modelessly and this method returns false
                        // at once, so validation does not count as passed while items are still
                        // being created. On No, control falls through and returns false, because
                        // the flag was cleared for each missing name.
                        DialogResult dialogResult = MessageBox.Show($"{invalidInventoryItems.Count} inventory item(s) are not available in Tally. Do you want to create it?", "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (dialogResult == DialogResult.Yes)
                        {
                            CreateInventoryForm frmInventory = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, null);
                            // Attached before Show so that no creation event raised by the form is
                            // missed.
                            frmInventory.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            frmInventory.Show();

                            return false;
                        }
                    }
                    else
                    {
                        ShowSuccessMessage("There are no missing inventory names.");
                    }
                }
                
                // Reached when the used range is empty, when no name was missing, or when the user
                // declined to create the missing items.
                return isInventoryItemValid;
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException duplicateColumnException)
            {
                // The duplicate-column case is caught before the general handler and gets its own
                // log text. Both handlers rethrow, so the caller still receives the original
                // exception.
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(duplicateColumnException)}");
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while validating inventory names. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Locates every header column, requires fifteen named headers plus a RoundOff position
        /// derived from Total, and then marks each faulty cell while scanning the data rows. It
        /// finishes by calling ValidationInputLedgers. It returns false with the shared failure
        /// message if any check failed, and true with an empty errorMessage if all passed or the
        /// used range had no rows.
        /// </summary>
        bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                _logger.Info("Start processing ValidateInputDataAndSetError");

                bool isValid = true;
                errorMessage = string.Empty;

                // Every column looked up below except placeOfSupplyColumnIndex is reset to -1, so
                // a header missing from this sheet is caught by the checks that follow.
                this.supplierNameColumnIndex = -1;
                this.supplierGstInColumnIndex = -1;
                this.statusColumnIndex = -1;
                this.statusCommentsColumnIndex = -1;
                this.purchaseLedgerNameColumnIndex = -1;
                this.totalColumnIndex = -1;
                this.inventoryAmountColumnIndex = -1;
                this.roundOffColumnIndex = -1;
                this.invoiceDateColumnIndex = -1;
                this.narrationColumnIndex = -1;
                this.inventoryQtyColumnIndex = -1;
                this.inventoryRateColumnIndex = -1;
                this.inventoryNameColumnIndex = -1;
                this.inventoryUnitOfMeasurementColumnIndex = -1;
                this.purchaseChildVoucherTypeColumnIndex = -1;
                this.hsnCodeColumnIndex = -1;
                this.godownNameColumnIndex = -1;

                int nRow = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                // Same minimum-row guard as in ValidateAndCreateInventoryItems: the grid must
                // reach at least the row before actualDataStartRow.
                if (nRow < this.actualDataStartRow - 1)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }

                if (!purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count().Equals(0))
                {
                    int usedColumnsCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    _logger.Info($"usedColumnsCount: {usedColumnsCount}");

                    // Header positions are stored as index + 1 for the same reason as above: Range
                    // addressing counts columns from 1.
                    for (int index = 0; index < usedColumnsCount; index++)
                    {
                        // The else-if chain lets one header cell fill at most one field.
                        // Supplier_GSTIN and Place_of_Supply are recorded here but are not
                        // required below.
                        if ("Supplier_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.supplierNameColumnIndex = index + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.supplierGstInColumnIndex = index + 1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.placeOfSupplyColumnIndex = index + 1;
                        }
                        else if ("Purchase_Ledger_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.purchaseLedgerNameColumnIndex = index + 1;
                        }
                        else if ("Status".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.statusColumnIndex = index + 1;
                        }
                        else if ("StatusComments".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.statusCommentsColumnIndex = index + 1;
                        }
                        else if ("Total".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            // RoundOff is not found by name; it is taken as the column just left
                            // of Total. With Total at zero-based position 9, totalColumnIndex
                            // becomes 10 and roundOffColumnIndex 9, the preceding column in the
                            // 1-based Range numbering.
                            this.totalColumnIndex = index + 1;
                            this.roundOffColumnIndex = index;
                        }
                        else if ("Inventory_Amount".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.inventoryAmountColumnIndex = index + 1;
                        }
                        else if ("Inventory_Rate".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.inventoryRateColumnIndex = index + 1;
                        }
                        else if ("Inventory_Qty".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.inventoryQtyColumnIndex = index + 1;
                        }
                        else if ("Invoice_Date".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.invoiceDateColumnIndex = index + 1;
                        }
                        else if ("Narration".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.narrationColumnIndex = index + 1;
                        }
                        else if ("Inventory_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.inventoryNameColumnIndex = index + 1;
                        }
                        else if ("Inventory_UOM".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.inventoryUnitOfMeasurementColumnIndex = index + 1;
                        }
                        else if ("Voucher_Type".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.purchaseChildVoucherTypeColumnIndex = index + 1;
                        }
                        else if ("HSN_Code".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.hsnCodeColumnIndex = index + 1;
                        }
                        else if ("Godown_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                        {
                            this.godownNameColumnIndex = index + 1;
                        }
                    }

                    // Required columns are checked one at a time in this order, and only the first
                    // missing one is reported.
                    if (this.supplierNameColumnIndex == -1)
                    {
                        errorMessage = "Supplier_Name column does not exists.";
                        return false;
                    }
                    if (this.purchaseLedgerNameColumnIndex == -1)
                    {
                        errorMessage = "Purchase_Ledger_Name column does not exists.";
                        return false;
                    }
                    if (this.statusColumnIndex == -1)
                    {
                        errorMessage = "Status column does not exists.";
                        return false;
                    }
                    if (this.statusCommentsColumnIndex == -1)
                    {
                        errorMessage = "StatusComments column does not exists.";
                        return false;
                    }
                    if (this.totalColumnIndex == -1)
                    {
                        errorMessage = "Total column does not exists.";
                        return false;
                    }
                    if (this.inventoryAmountColumnIndex == -1)
                    {
                        errorMessage = "Inventory_Amount column does not exists.";
                        return false;
                    }
                    if (this.hsnCodeColumnIndex == -1)
                    {
                        errorMessage = "HSN_Code column does not exists.";
                        return false;
                    }
                    if (this.inventoryQtyColumnIndex == -1)
                    {
                        errorMessage = "Inventory_Qty column does not exists.";
                        return false;
                    }
                    if (this.inventoryRateColumnIndex == -1)
                    {
                        errorMessage = "Inventory_Rate column does not exists.";
                        return false;
                    }
                    if (this.roundOffColumnIndex == -1)
                    {
                        errorMessage = "RoundOff column does not exists.";
                        return false;
                    }
                    if (this.invoiceDateColumnIndex == -1)
                    {
                        errorMessage = "Invoice_Date column does not exists.";
                        return false;
                    }
                    if (this.narrationColumnIndex == -1)
                    {
                        errorMessage = "Narration column does not exists.";
                        return false;
                    }
                    if (this.inventoryNameColumnIndex == -1)
                    {
                        errorMessage = "Inventory_Name column does not exists.";
                        return false;
                    }
                    if (this.purchaseChildVoucherTypeColumnIndex == -1)
                    {
                        errorMessage = "Voucher_Type column does not exists.";
                        return false;
                    }
                    if (this.inventoryUnitOfMeasurementColumnIndex == -1)
                    {
                        errorMessage = "Inventory_UOM column does not exists.";
                        return false;
                    }
                    if (this.godownNameColumnIndex == -1)
                    {
                        errorMessage = "Godown_Name column does not exists.";
                        return false;
                    }

                    int nRowNo = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    _logger.Info($"usedRowsCount: {nRowNo}");

                    // Same row bounds and blank-row stop as before. Each check below only sets the
                    // flag, the message and a cell note, so one pass marks every problem on every
                    // row.
                    for (int index = this.actualDataStartRow; index < nRowNo + 1; index++)
                    {
                        _logger.Info($"Processing row no. : {index}");

                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, 1, index, usedColumnsCount].IsBlank)
                        {
                            break;
                        }

                        // Only emptiness is tested; the DD-MMM-YY format mentioned in the note is
                        // not checked here.
                        if (string.IsNullOrWhiteSpace(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.invoiceDateColumnIndex].DisplayText))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.invoiceDateColumnIndex].AddComment().Text = "Kindly provide valid invoice date (DD-MMM-YY).";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.invoiceDateColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }

                        if (string.IsNullOrWhiteSpace(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.supplierNameColumnIndex].DisplayText))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.supplierNameColumnIndex].AddComment().Text = "Kindly select valid supplier name.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.supplierNameColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }

                        if (string.IsNullOrWhiteSpace(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.purchaseLedgerNameColumnIndex].DisplayText))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.purchaseLedgerNameColumnIndex].AddComment().Text = "Kindly select valid purchase ledger name.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.purchaseLedgerNameColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }

                        if (string.IsNullOrWhiteSpace(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryNameColumnIndex].DisplayText))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.inventoryNameColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }

                        if (string.IsNullOrWhiteSpace(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryUnitOfMeasurementColumnIndex].DisplayText))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.inventoryUnitOfMeasurementColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }

                        // check inventory exist in tally or not and set validation flag
                        // check unit exist in tally or not and set validation flag
                        // check godown exist in tally or not and set validation flag

                        string inventoryName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryNameColumnIndex].DisplayText;
                        // Values are read again after the blank checks. The lookups below skip
                        // blank values, which were already marked.
                        string inventoryUnitOfMeasurement = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryUnitOfMeasurementColumnIndex].DisplayText;
                        string hsnCode = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.hsnCodeColumnIndex].DisplayText;
                        string godownName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.godownNameColumnIndex].DisplayText;

                        if (!string.IsNullOrWhiteSpace(inventoryName))
                        {
                            // A name missing from stockItems is appended to invalidInventoryItems,
                            // which this method never clears, so entries build up across calls
                            // until ValidateAndCreateInventoryItems clears the list.
                            if (!stockItems.Select(s => s.Name).ToList().Contains(inventoryName))
                            {
                                StockItem stockItem = new StockItem(inventoryName, inventoryUnitOfMeasurement, string.Empty, 0m);

                                stockItem.HSNCode = hsnCode;

                                invalidInventoryItems.Add(stockItem);

                                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.inventoryNameColumnIndex);

                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(inventoryUnitOfMeasurement))
                        {
                            // The unit is compared exactly against the units collection, and a
                            // missing unit is added to invalidInventoryUnits once for each row it
                            // appears on.
                            if (!units.ToList().Contains(inventoryUnitOfMeasurement))
                            {
                                invalidInventoryUnits.Add(inventoryUnitOfMeasurement);

                                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory Unit does not exists in tally.";
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.inventoryUnitOfMeasurementColumnIndex);

                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }
                        }

                        // The Godown_Name column is required, but a blank godown cell is accepted;
                        // only a non-blank name not found in Godowns is marked.
                        if (!string.IsNullOrWhiteSpace(godownName))
                        {
                            if (!Godowns.Select(g => g.Name).ToList().Contains(godownName))
                            {
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.godownNameColumnIndex].AddComment().Text = "Godown Name does not exists in tally.";
                                purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.godownNameColumnIndex);

                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }
                        }

                        if (string.IsNullOrWhiteSpace(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.purchaseChildVoucherTypeColumnIndex].DisplayText))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.purchaseChildVoucherTypeColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }

                        string purchaseChildVoucherTypeName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.purchaseChildVoucherTypeColumnIndex].DisplayText;
                        // Skips blank values, so a blank voucher type gets only the note from the
                        // check above, not a second one.
                        if (!string.IsNullOrWhiteSpace(purchaseChildVoucherTypeName) && !this.purchaseChildVoucherTypes.Contains(purchaseChildVoucherTypeName))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.purchaseChildVoucherTypeColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }

                        string statusValue = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.statusColumnIndex].DisplayText;
                        // Status must be empty, whitespace or exactly NotStarted. The comparison
                        // is case-sensitive, so a value differing only in letter case is marked.
                        if (!string.IsNullOrWhiteSpace(statusValue) && !statusValue.Equals("NotStarted"))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.statusColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }

                        string totalValue = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.totalColumnIndex].DisplayText;
                        // Stays 0 when Total is blank, and TryParse also leaves it 0 on failure,
                        // so the match check below then compares the row's amounts with 0. Parsing
                        // follows the current culture's number format.
                        decimal parsedTotalValue = 0.0m;

                        if (string.IsNullOrWhiteSpace(totalValue))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.totalColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                        else if (!decimal.TryParse(totalValue, out parsedTotalValue))
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.totalColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }

                        decimal totalDebitBalance = 0.0m;

                        // Adds every column from Inventory_Amount up to but not including Total,
                        // each taken through RoundingCellValue with 2 as its last argument. With
                        // Inventory_Amount at column 5 and Total at 9, columns 5 to 8 are added, 8
                        // being the RoundOff column. If Inventory_Amount were not left of Total,
                        // nothing would be added.
                        for (int columnIndex = this.inventoryAmountColumnIndex; columnIndex < this.totalColumnIndex; columnIndex++)
                        {
                            decimal cellValue = RoundingCellValue(index, columnIndex, 2);
                            totalDebitBalance += cellValue;
                        }

                        // Any difference fails: amounts 100.00 and 18.00 with a RoundOff of 0.00
                        // sum to 118.00, so a Total of 118.01 is marked and the note shows 118.00.
                        if (parsedTotalValue - totalDebitBalance != 0.0m)
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[index, this.totalColumnIndex].AddComment().Text = $"Total value is not matching. Total debit amount is: {totalDebitBalance.ToString()}";
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(index, this.totalColumnIndex);

                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                    }

                    // Runs once after all rows, even when row checks have already failed, so
                    // ledger problems are reported in the same pass.
                    if (!ValidationInputLedgers())
                    {
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    _logger.Info("Successfully processed ValidateInputDataAndSetError");
                }

                return isValid;
            }
            catch (Exception exception)
            {
                // Logged and rethrown unchanged, so callers must handle failures from any
                // spreadsheet access in this method.
                _logger.Error($"Exception while marking error for invalid input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
