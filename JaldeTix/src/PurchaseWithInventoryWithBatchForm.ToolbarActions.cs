/*
 * Implements the toolbar and sheet actions of the purchase-with-inventory-and-batch form: it
 * either writes loaded entities into the spreadsheet or exports them to a CSV import sheet, and it
 * recalculates inventory amounts, round-off and totals, trims and rounds columns, reloads failed
 * rows, fills place of supply from GSTIN and drives the progress bar text. Most methods first find
 * a header by scanning the header row, then turn its zero-based position into the one-based index
 * that Range uses. Several of these indices are kept in shared fields such as totalColumnIndex and
 * supplierGstInColumnIndex. Most row loops start at actualDataStartRow and stop at the first fully
 * blank row. Event handlers log and show errors, while helpers log and rethrow to their caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using Syncfusion.Windows.Forms.Spreadsheet;

using BusinessEntity;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using DeviceManagerUtility;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using LocalDbBusinessLayer;
using LocalDbBusinessLayer.Interface;
using PreProcessorLoader;
using PreProcessorUploader;
using QuickBooksBusinessLayer;
using QuickBooksBusinessLayer.Interface;
using Utility;
using Utility.Interface;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;
using ZohoResponseEntity;
using Syncfusion.Windows.Forms.Tools;
using TallyServiceLayer;
using Utility.ExceptionHelper;

namespace JaldeTix
{
    using System.Windows.Forms;
    using log4net;
    using Syncfusion.Windows.Forms.CellGrid;

    public partial class PurchaseWithInventoryWithBatchForm : Form
    {

        /// <summary>
        /// Builds one CSV row per loaded entity in a table from GenerateDataTable, saves it under
        /// the Import folder of AppDataFolder and returns the full path. Any failure is logged and
        /// rethrown, so the caller decides how to report it.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                // Tax and ledger values are later written by column name, so every TaxName and
                // PurchaseLedgerName used below must already be a column of this table. Otherwise
                // the DataRow indexer throws ArgumentException, which reaches the catch block.
                var dataTable = GenerateDataTable();
                foreach (var purchaseWithInventoryEntity in PurchaseWithInventoryWithBatchEntities)
                {
                    var row = dataTable.NewRow();
                    row["VoucherType"] = purchaseWithInventoryEntity.VoucherType;
                    // Dates use the dd-MMM-yy pattern, which gives a two-digit day, an abbreviated
                    // month name from the current culture and a two-digit year.
                    row["Invoice_Date"] = purchaseWithInventoryEntity.InvoiceDate.ToString("dd-MMM-yy");
                    row["Invoice_Number"] = purchaseWithInventoryEntity.InvoiceNumber;
                    row["Supplier_Name"] = purchaseWithInventoryEntity.SupplierName;
                    row["Supplier_GSTIN"] = purchaseWithInventoryEntity.SupplierGstIn;
                    row["Place_of_Supply"] = purchaseWithInventoryEntity.PlaceOfSupply;
                    row["Narration"] = purchaseWithInventoryEntity.Narration;
                    row["Purchase_Ledger_Name"] = purchaseWithInventoryEntity.PurchaseLedgerName;
                    row["Inventory_Name"] = purchaseWithInventoryEntity.InventoryName;
                    row["HSN_Code"] = purchaseWithInventoryEntity.HsnCode;
                    row["Inventory_Qty"] = purchaseWithInventoryEntity.InventoryQty;
                    row["Inventory_Rate"] = purchaseWithInventoryEntity.InventoryRate;
                    row["Inventory_UOM"] = purchaseWithInventoryEntity.UnitOfMeasurement;
                    // A missing manufacturing or expiry date becomes an empty string, so the cell
                    // stays blank instead of showing a default date.
                    row["Mfg_Date"] = purchaseWithInventoryEntity.MfgDate != null ? purchaseWithInventoryEntity.MfgDate.Value.ToString("dd-MMM-yy") : string.Empty;
                    row["Expiry_Date"] = purchaseWithInventoryEntity.ExpiryDate != null ? purchaseWithInventoryEntity.ExpiryDate.Value.ToString("dd-MMM-yy") : string.Empty;
                    row["Batch_Number"] = purchaseWithInventoryEntity.BatchNumber;
                    row["Godown_Name"] = purchaseWithInventoryEntity.GodownName;
                    row["Inventory_Amount"] = purchaseWithInventoryEntity.InventoryAmount;
                    // A null TaxEntities list is treated as empty. If one entity has two taxes
                    // with the same TaxName, the later amount overwrites the earlier one in the
                    // same column.
                    foreach (var tax in purchaseWithInventoryEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                    {
                        // Calling ToString on a decimal never returns null, so the fallback to
                        // string.Empty is never used.
                        row[tax.TaxName] = tax.TaxAmount.ToString() ?? string.Empty;
                    }
                    foreach (var purchaseLedgerEntity in purchaseWithInventoryEntity.PurchaseLedgerEntities)
                    {
                        // Each additional purchase ledger gets its own column named after the
                        // ledger, and the amount is written as text.
                        row[purchaseLedgerEntity.PurchaseLedgerName] = purchaseLedgerEntity.Amount.ToString();
                    }

                    row["Total"] = purchaseWithInventoryEntity.TotalAmount.ToString() ?? string.Empty;

                    dataTable.Rows.Add(row);
                }

                var filePath = Path.Combine(AppDataFolder, "Import");
                // The timestamp runs from day, month and year to hour, minute and second. Two
                // exports in the same second therefore get the same file name.
                var fileName = "PurchaseWithInventory_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                filePath = Path.Combine(filePath, fileName);
                uiHelper.Export(filePath, dataTable);
                return filePath;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Chooses between two paths based on how many entities are loaded compared with the grid's
        /// row count. With fewer entities than grid rows, it adds any missing ledger columns and
        /// fills the sheet. Otherwise it writes a CSV import file and offers to open it. A null or
        /// empty entity list does nothing.
        /// </summary>
        private void LoadPurchaseWithInventoryEntities()
        {
            try
            {
                if (PurchaseWithInventoryWithBatchEntities != null && PurchaseWithInventoryWithBatchEntities.Any())
                {
                    // Example: 40 entities in a grid of 100 rows follow the in-sheet import path,
                    // while 100 or more entities go to the CSV export branch.
                    if (PurchaseWithInventoryWithBatchEntities.Count < purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount)
                    {
                        _logger.Info("Start importing the purchase with inventory data.");
                        // Tax ledger columns missing from the sheet are added under the Duties and
                        // Taxes group. The returned map of column name to position is then used as
                        // the base of the column map for population.
                        var missingTaxColunms = this.AddMissingTaxLedgerColumns(GetMissingTaxLedgerColumns(), "Duties and Taxes");
                        // The other ledgers get their columns after the tax columns in the same way.
                        this.AddMissingTaxLedgerColumns(PurchaseWithInventoryWithBatchEntities.SelectMany(p => p.PurchaseLedgerEntities).Select(l => l.PurchaseLedgerName).Distinct().Except(GetTaxColumnsInSheet().Keys).ToList(), "Expenses / Income");
                        // This is read after both additions, so it holds every tax and ledger
                        // column now in the sheet.
                        var taxColumnsInSheet = GetTaxColumnsInSheet();
                        foreach (var taxColumnInSheet in taxColumnsInSheet.Keys)
                        {
                            // Positions found in the sheet overwrite any entry for the same column
                            // name from the first call, so the sheet's actual layout wins.
                            missingTaxColunms[taxColumnInSheet] = taxColumnsInSheet[taxColumnInSheet];
                        }
                        PopulatePurchaseWithInventoryFromImportedData(missingTaxColunms);
                    }
                    else
                    {
                        // GenerateSheetToImportData rethrows on failure. In that case no dialog
                        // appears and the exception goes to this method's catch.
                        string filePath = GenerateSheetToImportData();
                        if (MessageBox.Show("Purchase With Inventory Import Sheet is successfully created at " + filePath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // Opens the CSV with whatever application the shell links to that file
                            // type.
                            Process.Start(filePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while loading Purchase with inventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clears the sheet by reopening the CSV template, then rebuilds the dropdown lists.
        /// Opening the template replaces the current sheet contents, so every dropdown is applied
        /// again.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                purchaseWithInventoryWithBatchSpreadSheet.Open(CsvTemplateFilePath);
                // The child voucher types are loaded before their dropdown is set, and stock items
                // are loaded before the inventory dropdowns, because each setter uses data loaded
                // just before it.
                PopulatePurchaseChildVoucherTypes();
                SetPurchaseChildVoucherNameDropdownValues();
                this.PopulateStockItems();
                this.SetSupplierNameDropdownValues();
                this.SetPurchaseLedgerNameDropdownValues();
                this.SetInventoryNameDropdownValues();
                this.SetInventoryUnitDropdownValues();
                this.SetTaxDropdownValues();
                this.SetExpenseDropdownValues();
                this.SetRoundingOffDropdownValues();
            }
            catch (Exception ex)
            {
                string message = "Exception while resetting the purchase spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Validates the sheet and creates any inventory items not yet present. The error message
        /// it returns through the out parameter is not used here.
        /// </summary>
        private void btnCreateNewMissingInventory_Click(object sender, EventArgs e)
        {
            try
            {
                string errorMessage;
                this.ValidateAndCreateInventoryItems(out errorMessage);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while creating new Inventory. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// The split button's text holds the current round-off mode. The round-off drop-down
        /// handler sets it, and the total calculation passes it on to numberUtility.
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
        /// Stores the chosen round-off mode as the button text, then recalculates every data row.
        /// Rates are rounded first, amounts are recomputed next, and then the columns from
        /// Inventory_Amount up to the round-off column are summed. The sum is split into Total and
        /// RoundOff values, and the label shows the grand total.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selectedItemText = e.ClickedItem.Text;
                splitRoundOffButton.Text = selectedItemText;
                // A sheet with no used rows has nothing to recalculate. The mode is still saved in
                // the button text.
                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    // The header scan stores one-based positions. Total gets position + 1, while
                    // the round-off column gets position + 0, which is the column just left of
                    // Total. Example: Total at zero-based position 20 gives totalColumnIndex 21
                    // and roundOffColumnIndex 20.
                    if ("Total".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                        roundOffColumnIndex = columnIndex + 0;
                    }

                    if ("Inventory_Amount".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                    }
                }

                // These checks rely on the shared fields holding -1 when a header was never found.
                // The scan above only ever assigns found positions and never resets them to -1.
                if (totalColumnIndex == -1)
                {
                    string message = "Total column does not exists.";
                    this.ShowErrorMessage(message, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    string message = "RoundOff column does not exists.";
                    this.ShowErrorMessage(message, true);
                    return;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    string message = "Inventory_Amount column does not exists.";
                    this.ShowErrorMessage(message, true);
                    return;
                }

                // Rates are rounded before CalculateInventoryAmount runs, so each amount is built
                // from the rounded rate.
                RoundOffColumn("Inventory_Rate");
                RoundOffColumn("Discount");
                CalculateInventoryAmount();
                var rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                decimal grandTotalAmount = 0;
                // The loop visits one-based rows from actualDataStartRow through rowCount
                // inclusive. It stops at the first row that is blank across all used columns, so
                // rows below a gap are not recalculated.
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                    {
                        break;
                    }

                    decimal totalAmount = 0;
                    // The sum runs from the Inventory_Amount column up to the round-off column,
                    // not including it. Example: Inventory_Amount at index 17 and round-off at 20
                    // sums columns 17, 18 and 19, which covers the amount and any tax or ledger
                    // columns placed between them.
                    for (int columnIndex = inventoryAmountColumnIndex; columnIndex < roundOffColumnIndex; columnIndex++)
                    {
                        string cellValueInString = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        decimal cellValue = this.RoundingCellValue(rowIndex, columnIndex, 2);
                        totalAmount += cellValue;
                    }

                    decimal actualTotal;
                    decimal roundOffValue;
                    // numberUtility turns the mode text and the raw sum into the rounded total and
                    // the round-off difference. Both values are written back as strings below.
                    numberUtility.GetRoundOffAndTotalValues(this.GetCurrentRoundOffValue(), totalAmount, out actualTotal, out roundOffValue);
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = actualTotal.ToString();
                    // Each written cell is invalidated so the grid repaints it with the new value
                    // right away.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, roundOffColumnIndex].Value = roundOffValue.ToString();
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, roundOffColumnIndex);
                    decimal rowTotal;
                    // The grand total re-reads the Total cell just written. A value that fails to
                    // parse is left out of the grand total instead of stopping the loop.
                    if (decimal.TryParse(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out rowTotal))
                    {
                        grandTotalAmount += rowTotal;
                    }
                }

                // The grand total is formatted as local currency before it is shown in the label.
                string localGrandTotalAmount = stringUtility.GetLocalCurrencyData(grandTotalAmount);
                lblTotalAmount.Text = "Total Amount: " + localGrandTotalAmount;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Offers to save before closing when the sheet has unsaved data. The close is cancelled
        /// only if the user chose to save and the save failed. Answering No, or hitting an
        /// exception here, lets the form close.
        /// </summary>
        private void PurchaseWithInventoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The row arguments are taken relative to actualDataStartRow: two rows above it
                // and the data start row itself.
                bool IsUnSavedDataFound = uiHelper.HasWorkSheetUnSavedData(purchaseWithInventoryWithBatchSpreadSheet, actualDataStartRow - 2, actualDataStartRow);

                if (IsUnSavedDataFound)
                {
                    if (DialogResult.Yes.Equals(MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)))
                    {
                        bool IsSuccess = uiHelper.SaveXlsxFile(purchaseWithInventoryWithBatchSpreadSheet);
                        if (IsSuccess)
                        {
                            this.ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// These three properties are shared state that progressBar_ValueChanged reads to build its
        /// caption. ShowProgressBar, ResetProgressBarValue and ResetProgressBar set them.
        /// </summary>
        public string ActionName { get; set; }

        public int TotalRecordsCount { get; set; }

        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Adds to the current progress value. Any exception from setting the value is logged and
        /// swallowed, so a progress update never stops the work that reports it.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// A null or blank action name keeps the previous ActionName. Only the value is set back to
        /// zero.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }

                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the caption from the shared properties. Full-message mode shows only ActionName.
        /// Otherwise it shows a count, for example "Upload: 4 out of 10 records are processed."
        /// When the value reaches TotalRecordsCount, Refreshing is added to the text.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (this.IsFullMessage)
                {
                    e.Text = this.ActionName;
                }
                else if (this.progressBar.Value < TotalRecordsCount)
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed.", this.ActionName, this.progressBar.Value.ToString(), this.TotalRecordsCount);
                }
                else
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", this.ActionName, this.progressBar.Value.ToString(), this.TotalRecordsCount);
                }

                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// The action, count and mode are stored before Value is reset, so any caption built when
        /// the value changes uses the new settings. Maximum equals the record count, so one
        /// increment per record fills the bar.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                this.progressBar.Maximum = totalRecordsCount;
                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Switches to full-message mode so the caption shows only the idle text and not a record
        /// count.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                this.IsFullMessage = true;
                this.ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Mirrors the checkbox into the doRunTimeChecks field that other code in the form
                // reads.
                this.doRunTimeChecks = this.cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string message = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Trims leading and trailing whitespace in one named column for every data row. Only
        /// Inventory_Name, Supplier_Name, Inventory_UOM and Invoice_Number are recognised. Any
        /// other name leaves columnIndex at -1, and the method then changes nothing.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int index = 0; index < totalColumns; index++)
                {
                    // Each branch matches only when the requested name and the header text are the
                    // same, and the loop stops at the first matching header.
                    if (columnName.Equals("Inventory_Name")
                        && "Inventory_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                    else if (columnName.Equals("Supplier_Name")
                        && "Supplier_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                    else if (columnName.Equals("Inventory_UOM")
                        && "Inventory_UOM".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                    else if (columnName.Equals("Invoice_Number")
                        && "Invoice_Number".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    var rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }

                        // The displayed text is trimmed and written back as the cell value, so the
                        // cell then holds that plain text.
                        string data = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (data != null)
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = data.Trim();
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Recomputes Inventory_Amount as quantity times rate for each data row, unless
        /// ApplyInventoryCalculationsRunTime is off. Rows whose quantity or rate cannot be parsed
        /// as decimals keep their existing amount.
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                if (!this.ApplyInventoryCalculationsRunTime)
                {
                    _logger.Info(string.Format("ApplyInventoryCalculationsRunTime is set to: {0}. Skip the further processing.", this.ApplyInventoryCalculationsRunTime));
                    return;
                }

                if (this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // PopulateInventoryIndex fills the quantity, rate and amount index fields used
                // below. The quantity and rate indices are then checked for -1 before any row is
                // touched.
                PopulateInventoryIndex();

                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    var rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }

                        string stockQty = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].DisplayText;
                        string rate = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].DisplayText;
                        // A blank rate or quantity counts as zero, so that row's amount becomes 0.
                        if (string.IsNullOrWhiteSpace(rate))
                        {
                            rate = "0.00";
                        }

                        if (string.IsNullOrWhiteSpace(stockQty))
                        {
                            stockQty = "0.00";
                        }

                        decimal quantity;
                        decimal appliedRate;
                        if (decimal.TryParse(stockQty, out quantity) && decimal.TryParse(rate, out appliedRate))
                        {
                            // Example: a quantity of 3 and a rate of 12.50 give an amount of
                            // 37.50, written to the amount cell before rounding is applied to it.
                            decimal totalAmount = quantity * appliedRate;
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = totalAmount.ToString();
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                            RoundingCellValue(rowIndex, inventoryAmountColumnIndex, 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while calculating inventory amount. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Rounds a column to two decimals in every data row and writes the result back. Only the
        /// header Inventory_Rate is matched by the scan, so any other column name leaves the sheet
        /// unchanged.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {
                if (this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int index = 0; index < totalColumns; index++)
                {
                    if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnIndex = index + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    var rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }

                        string rate = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        // A row is rounded if either its stored value or its displayed text is not
                        // blank. Fully empty cells stay empty instead of becoming 0.
                        if (!string.IsNullOrWhiteSpace(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value) ||
                            !string.IsNullOrWhiteSpace(rate))
                        {
                            // The value returned by RoundingCellValue is written back as text, so
                            // the cell keeps the rounded figure.
                            decimal value = RoundingCellValue(rowIndex, columnIndex, 2);
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while rounding off inventory qty. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Scans exactly as many rows as ResultDataTable has, starting at actualDataStartRow. It
        /// reports true if any status cell in that span holds exactly Failed, matched with case.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasAnyFailedRecords = false;
                for (int rowIndex = actualDataStartRow; rowIndex < actualDataStartRow + ResultDataTable.Rows.Count; rowIndex++)
                {
                    string status = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
                    {
                        hasAnyFailedRecords = true;
                    }
                }

                return hasAnyFailedRecords;
            }
            catch (Exception ex)
            {
                string message = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Keeps only failed rows in the sheet, then saves the workbook under a new timestamped
        /// name in the Input folder and reopens it. If no row failed, it only shows a message and
        /// changes nothing.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!this.HasAnyFailedRecords())
                {
                    this.ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }

                // The loaded entity list is emptied because the sheet now becomes the source for
                // the rows to retry.
                PurchaseWithInventoryWithBatchEntities.Clear();
                for (int rowIndex = actualDataStartRow; rowIndex < actualDataStartRow + ResultDataTable.Rows.Count; rowIndex++)
                {
                    string status = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    // Rows with a blank status are kept along with the failed ones. Only rows with
                    // some other non-blank status are deleted.
                    if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
                    {
                        this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        // Deleting a row shifts the next row up into the same index, so the index
                        // is stepped back to check that row too.
                        rowIndex--;
                    }
                }
                var filePath = Path.Combine(this.AppDataFolder, "Input");
                var fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                filePath = Path.Combine(filePath, fileName);
                // Saving and reopening loads the trimmed sheet as the current file.
                this.purchaseWithInventoryWithBatchSpreadSheet.Workbook.SaveAs(filePath);
                this.purchaseWithInventoryWithBatchSpreadSheet.Open(filePath);
            }
            catch (Exception ex)
            {
                string message = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Builds a map from supplier name to GSTIN using rows where both cells are filled. When a
        /// supplier appears more than once, the GSTIN from the last row wins. The Supplier_Name and
        /// Supplier_GSTIN positions are stored in the shared index fields.
        /// </summary>
        private Dictionary<string, string> PopulateSupplierGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> supplierGstInFromSheetMap = new Dictionary<string, string>();
                int rowCount = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int totalColumns = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                    {
                        if ("Supplier_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            supplierNameColumnIndex = columnIndex + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            supplierGstInColumnIndex = columnIndex + 1;
                        }
                    }
                }

                if (supplierGstInColumnIndex != -1 && supplierNameColumnIndex != -1)
                {
                    int totalColumns = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Rows run from actualDataStartRow up to, but not including, rowCount, and the
                    // loop ends at the first fully blank row.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumns].IsBlank)
                        {
                            break;
                        }

                        string supplierName = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value;
                        string gstNumber = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value;
                        if (!string.IsNullOrWhiteSpace(supplierName) && !string.IsNullOrWhiteSpace(gstNumber))
                        {
                            // Keys use the default string comparer, so names that differ only in
                            // case or spacing become separate entries.
                            supplierGstInFromSheetMap[supplierName] = gstNumber;
                        }
                    }
                }

                return supplierGstInFromSheetMap;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating supplier GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Stores the chosen item as the button text and runs the matching action. The match is on
        /// the exact item text, so any other text does nothing.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selectedItemText = e.ClickedItem.Text;
                this.splitGenericActoions.Text = selectedItemText;
                switch (selectedItemText)
                {
                    case "Load Failed Entries":
                        this.ReloadFailedEntries();
                        break;
                    case "Refresh Ledgers":
                        // Ledgers are cleared before they are reloaded, so only the freshly
                        // fetched ledgers remain.
                        this.ClearRequiredLedgers();
                        this.PopulateRequiredLedgers();
                        this.ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Supplier Detail From GSTIN":
                        this.PopulateSupplierDetailFromGSTIN();
                        break;
                    case "Set Supplier Name From Alias Name":
                        this.SetSupplierNameFromAliasName();
                        break;
                    case "Set Inventory Name From Alias Name":
                        this.SetInventoryNameFromAliasName();
                        break;
                    case "Set Place Of Supply From GSTIN":
                        this.PopulatePlaceOfSupplyFromGSTIN();
                        break;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Fills each blank Place_of_Supply cell from the first two characters of the supplier
        /// GSTIN, using the state map from GstInUtility. Cells that already have a value, and
        /// GSTINs shorter than two characters, are left as they are.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                int rowCount = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int totalColumns = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                    {
                        if ("Supplier_GSTIN".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            supplierGstInColumnIndex = columnIndex + 1;
                        }
                        else if ("Place_of_Supply".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            placeOfSupplyColumnIndex = columnIndex + 1;
                        }
                    }

                    if (supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // This loop has no blank-row stop. It visits every row from
                        // actualDataStartRow up to, but not including, the grid's row count.
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string supplierGSTIN = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.supplierGstInColumnIndex].Value;

                            string placeOfSupply = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value;

                            if (string.IsNullOrWhiteSpace(placeOfSupply) && !string.IsNullOrWhiteSpace(supplierGSTIN)
                                && supplierGSTIN.Length >= 2)
                            {
                                // Example: a GSTIN starting with 29 gives the key "29". If the map
                                // has that key, its state name is written. A code not in the map
                                // leaves the cell blank.
                                var stateID = supplierGSTIN.Substring(0, 2);
                                var gstInUtility = new GstInUtility();
                                var stateCodeAndStateNameMap = gstInUtility.GetStateAndGstNumberMap();
                                if (stateCodeAndStateNameMap.ContainsKey(stateID))
                                {
                                    placeOfSupply = stateCodeAndStateNameMap[stateID];
                                    this.purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces InventoryAliasNameMap with a fresh result from InventoryBL. On failure it logs
        /// and rethrows, leaving the earlier map in place.
        /// </summary>
        private void PopulateInventoryNameAliasNameMap()
        {
            try
            {
                this.InventoryAliasNameMap = new InventoryBL().GetInventoryNameWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populatig inventory name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
