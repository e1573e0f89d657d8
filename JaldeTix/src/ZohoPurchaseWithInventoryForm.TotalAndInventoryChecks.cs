/*
 * Checks the spreadsheet on the form before import, in two runs that share one setup path: the
 * grid is saved to a timestamped CSV under Input, EntityMetadata.FilePath points at it, the
 * preprocessors are rebuilt, and ResultDataTable is created, validated, filled and summarised.
 * Each run then clears old cell comments, finds its columns by header text, and walks data rows
 * from actualDataStartRow until a fully blank row, attaching comments to the cells it rejects. The
 * total check compares each Total against the sum of the columns from Inventory_Amount to Total.
 * The inventory check requires a name and unit, then compares names with stockItems and can open a
 * form to create the missing ones.
 */
using BusinessEntity;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using Syncfusion.Windows.Forms.Spreadsheet;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility.Interface;
using DataColumn = System.Data.DataColumn;

namespace JaldeTix
{
    public partial class ZohoPurchaseWithInventoryForm : Form
    {
        #region Validate Methods

        /// <summary>
        /// Reports problems only through ShowErrorMessage and cell comments and returns nothing;
        /// the closing success message appears whenever the row loop finishes, even if some rows
        /// got comments.
        /// </summary>
        private void ValidateTotalCheck()
        {
            try
            {
                // All four lists are emptied so entries from an earlier run do not carry into this
                // one.
                invalidPurchasePartyNameLedgers.Clear();
                invalidPurchaseLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInventoryItems.Clear();

                string errorMessage;

                var appDataFolder = Path.Combine(AppDataFolder, "Input");
                // The name is the current day, month, year, an underscore and the 24-hour time to
                // the second, so two runs in the same second use the same path.
                string fileNameWithExt = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                appDataFolder = Path.Combine(appDataFolder, fileNameWithExt);

                // The grid is written to disk first because the loader reads from this file, so
                // FilePath and SetPreProcessors must follow the save.
                SaveInputFile(appDataFolder);

                EntityMetadata.FilePath = appDataFolder;
                this.SetPreProcessors();

                // ValidateInput checks against this fresh schema, so the table must be created
                // before it.
                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();

                if (!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                {
                    // On failure nothing after this runs, so comments from a previous run stay on
                    // the sheet.
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }

                this.PreProcessorLoader.ReadData(this.ResultDataTable, appDataFolder);
                // PopulateSummary reads the rows ReadData just loaded, so it must come after it.
                this.PopulateSummary();

                // Old comments are removed and the grid repainted so only comments from this run
                // are shown.
                purchaseWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                purchaseWithInventorySpreadSheet.ActiveGrid.Invalidate();

                // Minus one marks a column as not found; the checks after the header loop rely on
                // it.
                totalColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                roundOffColumnIndex = -1;

                // This shows an error but does not return; the used-range check below decides
                // whether to stop.
                if (purchaseWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    this.ShowErrorMessage(errorMessage, true);
                }

                // An empty used range ends the check silently, with no success or error message.
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // The header loop counts columns from 0, while Range[row, column] takes 1-based
                // columns, hence the i + 1 below; if a header repeats, the last match wins.
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                        // Set to the loop position itself, which is the 1-based column just left
                        // of Total.
                        roundOffColumnIndex = i;
                    }

                    if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                }

                // A missing column is reported and the check stops there, so the row loop below
                // never runs with an index left at -1.
                if (totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    errorMessage = "Inventory_Amount column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                }

                int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                // Rows run from actualDataStartRow to RowCount inclusive; the first fully blank
                // row ends the loop, so rows after a gap are never checked.
                for (int i = actualDataStartRow; i < rowCount + 1; i++)
                {
                    if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                    {
                        break;
                    }

                    // DisplayText is the formatted text of the cell, so the parse below works on
                    // what the user sees.
                    string totalAmount = purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, totalColumnIndex].DisplayText;
                    decimal decimalTotalValue = 0;

                    // Check for null total
                    if (string.IsNullOrWhiteSpace(totalAmount))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, totalColumnIndex);
                        continue;
                    }

                    //Check for Total is valid
                    if (!decimal.TryParse(totalAmount, out decimalTotalValue))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, totalColumnIndex);
                        continue;
                    }

                    //Check for total with debit
                    decimal decimalTotalDebitValue = 0;
                    // Columns from Inventory_Amount up to but not including Total are summed, each
                    // read through RoundingCellValue with 2 as its last argument. Example:
                    // Inventory_Amount in column 5 and Total in column 8 sum columns 5, 6 and 7;
                    // values 100.00, 18.00 and -0.50 give 117.50.
                    for (int j = inventoryAmountColumnIndex; j < totalColumnIndex; j++)
                    {
                        string individualAmountText = purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, j].DisplayText;
                        decimal decimalValue = RoundingCellValue(i, j, 2);

                        decimalTotalDebitValue += decimalValue;
                    }

                    // The match must be exact, with no tolerance: a Total of 117.00 against the
                    // 117.50 above gets a comment quoting 117.50.
                    if (decimalTotalValue - decimalTotalDebitValue != 0)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", decimalTotalDebitValue.ToString());
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, totalColumnIndex);
                        continue;
                    }
                }

                this.ShowSuccessMessage("Total check completed successfully.");
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException ex)
            {
                // Both handlers log and rethrow, so the caller still sees the exception.
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating total check. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the two summary labels from ResultDataTable; a null table leaves them unchanged,
        /// and a table without a Total column shows an amount of zero.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (this.ResultDataTable != null)
                {
                    // The record count includes every loaded row, even rows whose Total is skipped
                    // in the sum below.
                    this.lblTotalRecord.Text = "Total Records: " + this.ResultDataTable.Rows.Count.ToString();
                    decimal totalAmount = 0;

                    if (this.ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in this.ResultDataTable.Rows)
                        {
                            decimal amount;
                            // Empty, whitespace or unparsable Total values are left out of the sum
                            // rather than raising an error.
                            if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()) && decimal.TryParse(row["Total"].ToString(), out amount))
                            {
                                totalAmount += amount;
                            }
                        }
                    }

                    // stringUtility turns the sum into local currency text for the label.
                    string totalAmountWithCurrency = stringUtility.GetLocalCurrencyData(totalAmount);
                    this.lblTotalAmount.Text = "Total Amount: " + totalAmountWithCurrency;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true only when the sheet is empty or every row has a known name and a unit. When
        /// the only failures are unknown names, errorMessage keeps whatever ValidateInput left in
        /// it.
        /// </summary>
        private bool ValidateAndCreateInventoryItems(out string errorMessage)
        {
            try
            {
                this.invalidInventoryItems.Clear();
                bool result = true;

                var appDataFolder = Path.Combine(AppDataFolder, "Input");
                string fileNameWithExt = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                appDataFolder = Path.Combine(appDataFolder, fileNameWithExt);

                SaveInputFile(appDataFolder);

                EntityMetadata.FilePath = appDataFolder;
                this.SetPreProcessors();
                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();

                if (!this.PreProcessorLoader.ValidateInput(this.ResultDataTable, out errorMessage))
                {
                    this.ShowErrorMessage(errorMessage, true);
                    return false;
                }

                this.PreProcessorLoader.ReadData(this.ResultDataTable, appDataFolder);
                this.PopulateSummary();

                purchaseWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                purchaseWithInventorySpreadSheet.ActiveGrid.Invalidate();

                result = true;
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;

                // Unlike the total check, this returns false and leaves showing errorMessage to
                // the caller.
                if (purchaseWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }

                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    // An empty used range counts as valid.
                    return result;
                }

                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < columnCount; i++)
                {
                    if ("Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = i + 1;
                    }

                    if ("Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = i + 1;
                    }
                }

                if (inventoryNameColumnIndex == -1)
                {
                    errorMessage = "Inventory_Name column does not exists.";
                    return false;
                }

                if (inventoryUnitOfMeasurementColumnIndex == -1)
                {
                    errorMessage = "Inventory_UOM column does not exists.";
                    return false;
                }

                int rowCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                // The first pass marks blank names and units on every row without stopping, so all
                // such cells are flagged in one run.
                for (int i = actualDataStartRow; i < rowCount + 1; i++)
                {
                    if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                    {
                        break;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, inventoryNameColumnIndex);

                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        result = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, inventoryUnitOfMeasurementColumnIndex);

                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        result = false;
                    }
                }

                // The second pass stops at the same blank row. A row with a name but a blank unit
                // is still looked up, and if unknown it is queued with an empty unit.
                for (int i = actualDataStartRow; i <= rowCount; i++)
                {
                    if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                    {
                        break;
                    }

                    var inventoryName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].DisplayText;
                    var inventoryUnitOfMeasurement = purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitOfMeasurementColumnIndex].DisplayText;

                    if (!string.IsNullOrWhiteSpace(inventoryName))
                    {
                        // The name list is rebuilt for each row; List.Contains on strings compares
                        // case-sensitively, so "Pen" and "pen" are different names.
                        var inventoryNames = this.stockItems.Select(s => s.Name).ToList();

                        if (!inventoryNames.Contains(inventoryName))
                        {
                            // The item is built from the row's name and unit text, so a missing
                            // item can later be created with those values.
                            StockItem stockItem = new StockItem(inventoryName, inventoryUnitOfMeasurement, "", 0);
                            invalidInventoryItems.Add(stockItem);
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(i, inventoryNameColumnIndex);
                            result = false;
                        }
                    }
                }

                if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                {
                    // The list is sorted by Name; Distinct relies on StockItem's own equality to
                    // drop repeats.
                    this.invalidInventoryItems = this.invalidInventoryItems.Distinct().OrderBy(i => i.Name).ToList();

                    // Choosing Yes opens the creation form without blocking and returns false at
                    // once; later work goes through the NewInventoryCreated handler. Choosing No
                    // returns result, which is false here.
                    if (MessageBox.Show(string.Format("{0} inventory item(s) are not available in Zoho. Do you want to create it?", this.invalidInventoryItems.Count),
                        "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        CreateInventoryForm createInventoryForm = new CreateInventoryForm(uiHelper, this.EntityMetadata, this.invalidInventoryItems, null);
                        createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                        createInventoryForm.Show();
                        return false;
                    }
                }
                else
                {
                    // This success message depends only on the lookup, so it can appear even when
                    // the first pass flagged blank cells and result is false.
                    this.ShowSuccessMessage("There are no missing inventory names.");
                }

                return result;
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating inventory names. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
