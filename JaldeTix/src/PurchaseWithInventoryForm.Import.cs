/*
 * Fills and maintains a spreadsheet of purchase rows that carry inventory, tax and ledger amounts.
 * Imported entities go through LoadPurchaseWithInventoryEntities. When they fit in the grid, tax
 * and ledger columns are added and PopulatePurchaseWithInventoryFromImportedData writes one entity
 * per row. Otherwise GenerateDataTable and GenerateSheetToImportData write them to a CSV file
 * under the Import folder. Column positions come from matching header text in row 1 and are kept
 * in shared index fields, which the round-off handler also sets and reads. The remaining handlers
 * reset the sheet, prompt to save unsaved data on close, format progress bar text and trim chosen
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessLayer.Interface;
using Utility.ExceptionHelper;
using Utility;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using Newtonsoft.Json.Linq;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using log4net;

namespace JaldeTix
{
    /// <summary>
    /// This class is responsible for handling Purchase With Inventory Form UI actions.
    /// </summary>
    public partial class PurchaseWithInventoryForm : Form
    {
        /// <summary>
        /// This class variable holds the logger reference.
        /// </summary>

        /// <summary>
        /// This method is responsible to populate purchase invoice from the imported data into
        /// purchase with inventory spread sheet.
        /// </summary>
        private void PopulatePurchaseWithInventoryFromImportedData(Dictionary<string, int> taxLedgersNameAndIndexes)
        {
            // Any failure is logged and rethrown, so the caller decides how it reaches the user.
            try
            {
                // An empty used range has no header row to match against, so nothing can be placed
                // and the method returns without writing.
                int rowCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return;
                }

                // Find all the required indexes.
                voucherTypeColumnIndex = -1;
                // Each index is set back to -1, the "not found" marker tested before populating.
                // This stops a position found on an earlier call, or set by the round-off handler,
                // from surviving when the header is no longer in the sheet.
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                supplierNameColumnIndex = -1;
                supplierGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                narrationColumnIndex = -1;
                purchaseLedgerNameColumnIndex = -1;
                inventoryNameColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                totalColumnIndex = -1;
                hsnCodeColumnIndex = -1;
                discountColumnIndex = -1;

                // The header scan covers only the used range, so a header beyond the last used
                // column is never found.
                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Headers are read with a zero-based column index, but Range[row, column] is
                // 1-based, hence columnIndex + 1. For example, "Invoice_Date" in the third used
                // column (columnIndex 2) gives invoiceDateColumnIndex 3. Matching is exact and
                // case-sensitive. If a header appears twice, the later column wins because the
                // field is overwritten.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    // A column can match only one header, so each match uses continue to skip the
                    // remaining comparisons.
                    if ("Voucher_Type".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        voucherTypeColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Invoice_Date".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Invoice_Number".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        supplierNameColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Supplier_GSTIN".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        supplierGstInColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Place_of_Supply".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("HSN_Code".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        hsnCodeColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Narration".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Purchase_Ledger_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        purchaseLedgerNameColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Inventory_Qty".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Inventory_Rate".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Discount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        discountColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                        continue;
                    }
                }

                // Populate data
                if (voucherTypeColumnIndex != -1 &&
                    invoiceDateColumnIndex != -1 &&
                    invoiceNumberColumnIndex != -1 &&
                    supplierNameColumnIndex != -1 &&
                    supplierGstInColumnIndex != -1 &&
                    placeOfSupplyColumnIndex != -1 &&
                    narrationColumnIndex != -1 &&
                    purchaseLedgerNameColumnIndex != -1 &&
                    inventoryNameColumnIndex != -1 &&
                    inventoryQtyColumnIndex != -1 &&
                    inventoryRateColumnIndex != -1 &&
                    inventoryUnitOfMeasurementColumnIndex != -1 &&
                    inventoryAmountColumnIndex != -1 &&
                    discountColumnIndex != -1 &&
                    totalColumnIndex != -1 &&
                    hsnCodeColumnIndex != -1)
                {
                    // Entities are written in list order starting at actualDataStartRow, so the
                    // entity at position n lands on row actualDataStartRow + n. Existing cells in
                    // those rows are overwritten, not shifted down.
                    int rowIndex = actualDataStartRow;
                    foreach (PurchaseWithInventoryEntity purchaseWithInventoryEntity in PurchaseWithInventoryEntities)
                    {
                        // Every write is followed by InvalidateCell so that the grid repaints that
                        // cell with the new value. Null or empty text is written as an empty
                        // string.
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, voucherTypeColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.VoucherType) ? string.Empty : purchaseWithInventoryEntity.VoucherType;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherTypeColumnIndex);

                        // The date is stored as text in the dd-MMM-yy pattern: a two-digit day,
                        // the abbreviated month name and a two-digit year. The same pattern is
                        // used for the CSV export.
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.InvoiceDate.ToString("dd-MMM-yy")) ? string.Empty : purchaseWithInventoryEntity.InvoiceDate.ToString("dd-MMM-yy");
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.InvoiceNumber) ? string.Empty : purchaseWithInventoryEntity.InvoiceNumber;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.SupplierName) ? string.Empty : purchaseWithInventoryEntity.SupplierName;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.SupplierGstIn) ? string.Empty : purchaseWithInventoryEntity.SupplierGstIn;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.PlaceOfSupply) ? string.Empty : purchaseWithInventoryEntity.PlaceOfSupply;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.Narration) ? string.Empty : purchaseWithInventoryEntity.Narration;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.PurchaseLedgerName) ? string.Empty : purchaseWithInventoryEntity.PurchaseLedgerName;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseLedgerNameColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.InventoryName) ? string.Empty : purchaseWithInventoryEntity.InventoryName;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);

                        // Numeric fields are written as the text from ToString, which follows the
                        // current culture's number format.
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.InventoryQty.ToString()) ? string.Empty : purchaseWithInventoryEntity.InventoryQty.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryQtyColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.InventoryRate.ToString()) ? string.Empty : purchaseWithInventoryEntity.InventoryRate.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryRateColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.UnitOfMeasurement) ? string.Empty : purchaseWithInventoryEntity.UnitOfMeasurement;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.InventoryAmount.ToString()) ? string.Empty : purchaseWithInventoryEntity.InventoryAmount.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.Discount.ToString()) ? string.Empty : purchaseWithInventoryEntity.Discount.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, discountColumnIndex);

                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.HsnCode) ? string.Empty : purchaseWithInventoryEntity.HsnCode;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, hsnCodeColumnIndex);

                        // A null tax list is treated as empty. Each tax name must be a key in
                        // taxLedgersNameAndIndexes. An unknown name throws KeyNotFoundException,
                        // which the catch below logs and rethrows, leaving earlier rows already
                        // written.
                        foreach (var taxEntity in purchaseWithInventoryEntity.TaxEntities ?? Enumerable.Empty<BusinessEntity.QuickBooks.TaxEntity>())
                        {
                            int taxColumnIndex = taxLedgersNameAndIndexes[taxEntity.TaxName];
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, taxColumnIndex].Value = string.IsNullOrEmpty(taxEntity.TaxAmount.ToString()) ? string.Empty : taxEntity.TaxAmount.ToString();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, taxColumnIndex);
                        }

                        // Ledger names are looked up in the same name-to-column map as tax names.
                        // Unlike TaxEntities, this list is enumerated without a null fallback.
                        foreach (var purchaseLedgerEntity in purchaseWithInventoryEntity.PurchaseLedgerEntities)
                        {
                            int ledgerColumnIndex = taxLedgersNameAndIndexes[purchaseLedgerEntity.PurchaseLedgerName];
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, ledgerColumnIndex].Value = purchaseLedgerEntity.Amount.ToString();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, ledgerColumnIndex);
                        }

                        // Total is written after the tax and ledger cells, so it ends each row's
                        // updates.
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = string.IsNullOrEmpty(purchaseWithInventoryEntity.TotalAmount.ToString()) ? string.Empty : purchaseWithInventoryEntity.TotalAmount.ToString();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

                        rowIndex++;
                    }
                }
            }
            catch (Exception exception)
            {
                // The bare throw keeps the original stack trace for
                // LoadPurchaseWithInventoryEntities, which logs the error again.
                _logger.Error("Exception while populating purchase with inventory from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This method is responsible to generate data table with required information.
        /// </summary>
        /// <returns>Data table.</returns>
        private DataTable GenerateDataTable()
        {
            try
            {
                // Columns are added in the order they will appear in the exported file. Every
                // column is typed as string.
                DataTable table = new DataTable();
                table.Columns.Add(new DataColumn("VoucherType", typeof(string)));
                table.Columns.Add(new DataColumn("Invoice_Date", typeof(string)));
                table.Columns.Add(new DataColumn("Invoice_Number", typeof(string)));
                table.Columns.Add(new DataColumn("Supplier_Name", typeof(string)));
                table.Columns.Add(new DataColumn("Supplier_GSTIN", typeof(string)));
                table.Columns.Add(new DataColumn("Place_of_Supply", typeof(string)));
                table.Columns.Add(new DataColumn("Narration", typeof(string)));
                table.Columns.Add(new DataColumn("Purchase_Ledger_Name", typeof(string)));
                table.Columns.Add(new DataColumn("Inventory_Name", typeof(string)));
                table.Columns.Add(new DataColumn("HSN_Code", typeof(string)));
                table.Columns.Add(new DataColumn("Inventory_Qty", typeof(string)));
                table.Columns.Add(new DataColumn("Inventory_Rate", typeof(string)));
                table.Columns.Add(new DataColumn("Inventory_UOM", typeof(string)));
                table.Columns.Add(new DataColumn("Discount", typeof(string)));
                table.Columns.Add(new DataColumn("Inventory_Amount", typeof(string)));

                // Add miscellaneous columns in the data table.
                table.Columns.Add(new DataColumn("Misc Exp 1", typeof(string)));
                // The two Misc Exp columns are always present, but GenerateSheetToImportData never
                // assigns them, so they export as empty cells.
                table.Columns.Add(new DataColumn("Misc Exp 2", typeof(string)));

                // One tax column is added per distinct tax name across all entities, in first-seen
                // order. For example, entities carrying taxes A, B and then B, C give columns A,
                // B, C, placed after "Misc Exp 2". Contains prevents a duplicate column name,
                // which DataTable would reject. The other purchase ledgers get columns the same way.
                foreach (PurchaseWithInventoryEntity purchaseWithInventoryEntity in PurchaseWithInventoryEntities)
                {
                    foreach (var taxEntity in purchaseWithInventoryEntity.TaxEntities ?? Enumerable.Empty<BusinessEntity.QuickBooks.TaxEntity>())
                    {
                        // The Contains check is needed because an entity can repeat a name that an
                        // earlier entity already added, and DataTable would reject the duplicate
                        // column name.
                        if (!table.Columns.Contains(taxEntity.TaxName))
                        {
                            table.Columns.Add(new DataColumn(taxEntity.TaxName, typeof(string)));
                        }
                    }
                    foreach (var purchaseLedgerEntity in purchaseWithInventoryEntity.PurchaseLedgerEntities)
                    {
                        if (!table.Columns.Contains(purchaseLedgerEntity.PurchaseLedgerName))
                        {
                            table.Columns.Add(new DataColumn(purchaseLedgerEntity.PurchaseLedgerName, typeof(string)));
                        }
                    }
                }

                // Total is added last, so it always follows every tax and ledger column, whatever
                // their number.
                table.Columns.Add(new DataColumn("Total", typeof(string)));

                return table;
            }
            catch (Exception exception)
            {
                // The error is logged and rethrown, so GenerateSheetToImportData receives it and
                // logs it in turn.
                _logger.Error("Exception while generating data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This method is responsible to generate sheet to import purchase with inventory data.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                // The columns are built first, so every tax and ledger name assigned below already
                // exists. Indexing a row by a column name the table lacks throws.
                DataTable table = GenerateDataTable();
                foreach (PurchaseWithInventoryEntity purchaseWithInventoryEntity in PurchaseWithInventoryEntities)
                {
                    // Each entity becomes one row, in list order.
                    var row = table.NewRow();
                    row["VoucherType"] = purchaseWithInventoryEntity.VoucherType;
                    // The date uses the same dd-MMM-yy text as when filling the sheet, so dates
                    // look the same in the file and in the grid.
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
                    row["Inventory_Amount"] = purchaseWithInventoryEntity.InventoryAmount;
                    row["Discount"] = purchaseWithInventoryEntity.Discount;
                    // A null tax list is treated as empty. Each amount goes to the column named
                    // after its tax.
                    foreach (var taxEntity in purchaseWithInventoryEntity.TaxEntities ?? Enumerable.Empty<BusinessEntity.QuickBooks.TaxEntity>())
                    {
                        row[taxEntity.TaxName] = string.IsNullOrEmpty(taxEntity.TaxAmount.ToString()) ? string.Empty : taxEntity.TaxAmount.ToString();
                    }
                    foreach (var purchaseLedgerEntity in purchaseWithInventoryEntity.PurchaseLedgerEntities)
                    {
                        // If a ledger name equals a tax name, both share one column and the ledger
                        // amount, assigned later, replaces the tax amount.
                        row[purchaseLedgerEntity.PurchaseLedgerName] = purchaseLedgerEntity.Amount.ToString();
                    }
                    row["Total"] = string.IsNullOrEmpty(purchaseWithInventoryEntity.TotalAmount.ToString()) ? string.Empty : purchaseWithInventoryEntity.TotalAmount.ToString();
                    table.Rows.Add(row);
                }

                // The file path is AppDataFolder, then Import, then PurchaseWithInventory_
                // followed by the day, month, year, hour, minute and second, with a .csv
                // extension. Calls made more than a second apart therefore get distinct file
                // names.
                string folderPath = System.IO.Path.Combine(AppDataFolder, "Import");
                string fileName = "PurchaseWithInventory_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                // The folderPath variable is reused to hold the full file path, which is exported
                // to and returned.
                folderPath = System.IO.Path.Combine(folderPath, fileName);
                uiHelper.Export(folderPath, table);
                // The caller shows this path to the user and may open the file.
                return folderPath;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This method is responsible to load purchase with inventory entities into the spread sheet.
        /// </summary>
        private void LoadPurchaseWithInventoryEntities()
        {
            try
            {
                // A null or empty list leaves the sheet and the file system untouched.
                if (PurchaseWithInventoryEntities != null && PurchaseWithInventoryEntities.Any())
                {
                    // This branch decides where the data goes. Entities are written into the grid
                    // only when their count is below ActiveGrid.RowCount; otherwise they go to a
                    // CSV file. For example, with a grid of 100 rows, 99 entities fill the sheet,
                    // while 100 produce a file.
                    if (PurchaseWithInventoryEntities.Count < purchaseWithInventorySpreadSheet.ActiveGrid.RowCount)
                    {
                        _logger.Info($"Start importing the purchase with inventory data.");

                        // Add all the tax columns in the worksheet.
                        var missingTaxLedgersNamesAndIndexes = AddMissingTaxLedgerColumns(GetMissingTaxLedgerColumns(), "Duties and Taxes");
                        // The other ledgers get their columns after the tax columns in the same way.
                        AddMissingTaxLedgerColumns(PurchaseWithInventoryEntities.SelectMany(p => p.PurchaseLedgerEntities).Select(l => l.PurchaseLedgerName).Distinct().Except(GetTaxColumnsInSheet().Keys).ToList(), "Expenses / Income");
                        // Re-reading the sheet after both additions picks up existing columns as
                        // well as new ones. Copying them into the map overwrites an entry with the
                        // same name, so the sheet's current position wins when the map is used.
                        var taxLedgerColumnsInSheet = GetTaxColumnsInSheet();
                        foreach (string taxLedgerName in taxLedgerColumnsInSheet.Keys)
                        {
                            missingTaxLedgersNamesAndIndexes[taxLedgerName] = taxLedgerColumnsInSheet[taxLedgerName];
                        }

                        // The map must be complete before this call, because a tax or ledger name
                        // missing from it makes the populate step throw.
                        PopulatePurchaseWithInventoryFromImportedData(missingTaxLedgersNamesAndIndexes);
                    }
                    else
                    {
                        // This path is taken when the data does not fit in the grid. The file is
                        // written first, and the user is then asked whether to open it.
                        string path = GenerateSheetToImportData();
                        if (MessageBox.Show($"Purchase With Inventory Import Sheet is successfully created at {path}.. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information).Equals(DialogResult.Yes))
                        {
                            // Process.Start is given the file path, so the file opens with
                            // whatever program the system uses for it.
                            Process.Start(path);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The error is logged and rethrown for the caller that started the import.
                _logger.Error("Excetpion while loading Purchase with inventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This event handles toggle state changed event of reset button.
        /// </summary>
        /// <param name="sender">Object instance</param>
        /// <param name="e">Toggle state changed event args instance.</param>
        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {
            try
            {
                // Opening the template replaces whatever the sheet held, including unsaved edits.
                // The dropdown setup that follows runs after Open because it has to target the
                // newly loaded sheet.
                purchaseWithInventorySpreadSheet.Open(CsvTemplateFilePath);
                PopulatePurchaseChildVoucherTypes();
                SetPurchaseChildVoucherNameDropdownValues();
                PopulateStockItems();
                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
            }
            catch (Exception exception)
            {
                // As an event handler, this method shows the error and does not rethrow, so the
                // form stays usable.
                string message = "Exception while resetting the purchase spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// This event handles button click event of create new missing inventory.
        /// </summary>
        /// <param name="sender">Object instance.</param>
        /// <param name="e">EventArgs instance</param>
        private void btnCreateNewMissingInventory_Click(object sender, EventArgs e)
        {
            try
            {
                // The output of the validation is discarded; only its side effects and exceptions
                // matter here.
                ValidateAndCreateInventoryItems(out _);
            }
            catch (DuplicateColumnException duplicateColumn)
            {
                // This more specific catch must come before the general Exception catch, which the
                // compiler enforces. It tells the user which header is duplicated.
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumn));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + duplicateColumn.ColumnName, true);
            }
            catch (Exception exception)
            {
                // Any other failure is logged and shown with its details rather than rethrown.
                string message = "Exception while creating new Inventory. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// This method is responsible to retrieve current roundOff value.
        /// </summary>
        /// <returns>roundOff text value</returns>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                // The selected round-off mode is just the button text, which the dropdown handler
                // sets. The label and the mode therefore cannot differ.
                return splitRoundOffButton.Text;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This event handles drop down item clicked event of the split round off button.
        /// </summary>
        /// <param name="sender">Object instance.</param>
        /// <param name="e">Tool strip item clicked event args instance.</param>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The button text is updated first, so GetCurrentRoundOffValue returns the new
                // choice below. The choice is kept even when the sheet is empty and the method
                // returns early.
                string text = e.ClickedItem.Text;
                splitRoundOffButton.Text = text;
                int rowCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return;
                }

                // Find total column index.
                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // roundOffColumnIndex takes the zero-based index of Total, which is the 1-based
                // number of the column just left of Total. For example, Total at zero-based 20
                // gives totalColumnIndex 21 and roundOffColumnIndex 20. The round-off value is
                // therefore written into whatever column sits immediately before Total.
                for (int index = 0; index < columnCount; index++)
                {
                    if ("Total".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        totalColumnIndex = index + 1;
                        roundOffColumnIndex = index;
                        continue;
                    }
                    if ("Inventory_Amount".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryAmountColumnIndex = index + 1;
                        continue;
                    }
                }

                // Each check shows a message and stops before any cell is rounded or recalculated.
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

                // The steps run in order: rate and discount are rounded, inventory amounts are
                // recalculated, then rows are summed. Each step reads the values left by the one
                // before it.
                RoundOffColumn("Inventory_Rate");
                RoundOffColumn("Discount");

                CalculateInventoryAmount();

                // Rows are scanned from actualDataStartRow up to and including RowCount. The scan
                // stops at the first row that is blank across all used columns, so rows after a
                // gap are not totalled.
                int totalRowsCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                decimal total = 0;
                for (int rowNumber = actualDataStartRow; rowNumber < totalRowsCount + 1; rowNumber++)
                {
                    if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowNumber, 1, rowNumber, columnCount].IsBlank)
                    {
                        break;
                    }

                    // The sum restarts at zero for each row, so only that row's cells make up its
                    // total.
                    decimal rowSumWithoutRoundOff = 0;

                    // Cells are summed from the Inventory_Amount column up to the column before
                    // the round-off column. For example, with Inventory_Amount at 15 and round-off
                    // at 20, columns 15 to 19 are added after each is rounded by
                    // RoundingCellValue.
                    for (int columnNumber = inventoryAmountColumnIndex; columnNumber < roundOffColumnIndex; columnNumber++)
                    {
                        _ = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowNumber, columnNumber].DisplayText;
                        decimal roundedValue = RoundingCellValue(rowNumber, columnNumber);
                        rowSumWithoutRoundOff += roundedValue;
                    }

                    decimal rowSumWithRoundOff, rowRoundOff;
                    // The helper takes the chosen mode text and the raw row sum. It returns the
                    // rounded total and the round-off amount, which are written into the Total and
                    // round-off cells.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), rowSumWithoutRoundOff, out rowSumWithRoundOff, out rowRoundOff);
                    // Update the round off value in respective cells.
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowNumber, totalColumnIndex].Value = rowSumWithRoundOff.ToString();
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowNumber, totalColumnIndex);

                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowNumber, roundOffColumnIndex].Value = rowRoundOff.ToString();
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowNumber, roundOffColumnIndex);

                    // The grand total is built by parsing the Total cell just written. A value
                    // that does not parse as a decimal is skipped and adds nothing.
                    if (decimal.TryParse(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowNumber, totalColumnIndex].Value, out decimal totalColumnValue))
                    {
                        total += totalColumnValue;
                    }
                }

                // The sum of all rows is shown in local currency format on the total label.
                string totalAmount = stringUtility.GetLocalCurrencyData(total);
                lblTotalAmount.Text = "Total Amount: " + totalAmount;
            }
            catch (Exception exception)
            {
                // The error is shown instead of rethrown, because this runs from a dropdown click.
                string message = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// This event handles form closing event of the purchase with inventory form.
        /// </summary>
        /// <param name="sender">Object instance</param>
        /// <param name="e">Form closing event instance.</param>
        private void PurchaseWithInventoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // No prompt appears when the helper reports no unsaved data. Answering No lets the
                // form close without saving. A failed save sets e.Cancel so the form stays open
                // with the data.
                if (uiHelper.HasWorkSheetUnSavedData(purchaseWithInventorySpreadSheet, actualDataStartRow - 2, actualDataStartRow))
                {
                    if (DialogResult.Yes.Equals(MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)))
                    {
                        if (uiHelper.SaveXlsxFile(purchaseWithInventorySpreadSheet))
                        {
                            // Closing continues after a successful save.
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // If the check or the save throws, the error is shown and e.Cancel stays
                // unchanged, so the form still closes.
                string message = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// This property holds the action name.
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// This property holds the total number of records.
        /// </summary>
        public int TotalRecordsCount { get; set; }

        /// <summary>
        /// This property holds the check value for showing full message in the progress bar.
        /// </summary>
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// This method is responsible to increment the progress bar value.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // Value is increased by the given step. Any exception is logged with only its
                // message and swallowed, so progress reporting never stops the work being
                // reported.
                progressBar.Value += value;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// This method is responsible to reset the progress bar value.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                // A blank action name keeps the previous ActionName, and only the value resets to
                // zero.
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }
                progressBar.Value = 0;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// This event handles value changed event of the progress bar.
        /// </summary>
        /// <param name="sender">Object instance.</param>
        /// <param name="e">Progress bar value changed event.</param>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                // The text depends on the state. In full-message mode only the action name is
                // shown. Below the total, a count is shown. At or above the total, "Refreshing.."
                // is appended. For example, ActionName "Import", a total of 50 and Value 50 give
                // "Import: 50 out of 50 records are processed. Refreshing..".
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else if (progressBar.Value < TotalRecordsCount)
                {
                    e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed.";
                }
                else
                {
                    e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                }
                // Handled is set so the event carries the custom text chosen above.
                e.Handled = true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// This method is responsible to show the progress bar for an action.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                // The name, total and mode are stored before Value is reset, so any ValueChanged
                // text already uses them. Maximum is set to the record count so that the bar is
                // full when all records are processed.
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// This method is responsible to reset the progress bar value.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                // Full-message mode is switched on before the reset, so the bar shows only the
                // idle text and no record count.
                this.IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// This event handles checked changed event of the run time checks check box.
        /// </summary>
        /// <param name="sender">Object instance</param>
        /// <param name="e">EventArgs instance.</param>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // The flag follows the check box on every state change.
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception exception)
            {
                string message = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// This method is responsible to trim column values.
        /// </summary>
        /// <param name="columnName">Column name</param>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                // An empty used range has no header row, so there is nothing to trim.
                int rowCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                // Find the requested column index.
                int columnCount = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The value -1 means the requested column was not found, in which case no cells
                // change.
                int columnNameColumnIndex = -1;
                for (int index = 0; index < columnCount; index++)
                {
                    // Only four column names are recognized: Inventory_Name, Supplier_Name,
                    // Inventory_UOM and Invoice_Number. Any other name leaves the index at -1. The
                    // scan stops at the first matching header.
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnNameColumnIndex = index + 1;
                        break;
                    }

                    if (columnName.Equals("Supplier_Name") && "Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnNameColumnIndex = index + 1;
                        break;
                    }

                    if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnNameColumnIndex = index + 1;
                        break;
                    }

                    if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        columnNameColumnIndex = index + 1;
                        break;
                    }
                }

                if (columnNameColumnIndex != -1)
                {
                    int totalRowsCount = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // The row bounds and the blank-row stop match the round-off handler: the first
                    // fully blank row ends the pass.
                    for (int rowNumber = actualDataStartRow; rowNumber < totalRowsCount + 1; rowNumber++)
                    {
                        if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowNumber, 1, rowNumber, columnCount].IsBlank)
                        {
                            break;
                        }

                        // The variable holds the display text of whichever column was requested,
                        // not only inventory names.
                        string inventoryName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowNumber, columnNameColumnIndex].DisplayText;
                        if (inventoryName != null)
                        {
                            // Leading and trailing whitespace is removed, and the cell is
                            // rewritten and repainted even if the text did not change.
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowNumber, columnNameColumnIndex].Value = inventoryName.Trim();
                            purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowNumber, columnNameColumnIndex);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are shown instead of rethrown, so a failed trim does not stop the caller.
                string message = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }
    }
}
