/*
 * Moves sales-with-inventory records between the in-memory SalesWithInventoryEntities list, the
 * Syncfusion spreadsheet on the form and a CSV file, and keeps the sheet consistent while it is
 * edited. Column positions are found by matching header text and kept in shared index fields that
 * both the population method and the number-format method write, so the header row ties them
 * together. GenerateDataTable builds the column layout that GenerateSheetToImportData fills and
 * exports. SetCellEvents wires the grid handlers. The cell-change and paste handlers share two
 * flags so that neither a paste nor a write made during validation is validated twice, and each
 * completed pass ends by refreshing the record count and final total.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper.Interface;
using log4net;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using Utility;
namespace JaldeTix
{
    public partial class ZohoSalesWithInventoryForm : Form
    {
        /// <summary>
        /// Writes every entity in SalesWithInventoryEntities into the active sheet, one row each
        /// from actualDataStartRow down, but only when all eighteen fixed headers are found; if any
        /// is missing the method returns without writing. taxLedgersNamesAndIndexes maps each
        /// TaxName to its one-based sheet column. A tax whose name is not a key raises
        /// KeyNotFoundException, which is logged and rethrown like any other failure.
        /// </summary>
        private void PopulateSalesWithInventoryFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes)
        {
            try
            {

                // An empty used range means there is no header row to match, so nothing is written
                // and the column index fields keep their earlier values.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Every index is reset to -1 so that a header missing from the current sheet is
                // detected as missing instead of reusing a column found by an earlier scan.
                voucherTypeColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                customerNameColumnIndex = -1;
                customerGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                buyerNameColumnIndex = -1;
                buyerAddress1ColumnIndex = -1;
                buyerAddress2ColumnIndex = -1;
                narrationColumnIndex = -1;
                salesLedgerNameColumnIndex = -1;
                inventoryNameColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                discountColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                totalColumnIndex = -1;

                // Each header cell is compared by exact, case-sensitive text. The loop position i
                // is zero-based while Range takes one-based columns, hence i + 1: a header in the
                // third position gives index 3. If the same header appears twice, the later one
                // wins because it overwrites the field.
                for (int i = 0; i < salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count(); i++)
                {
                    if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        voucherTypeColumnIndex = i + 1;
                        // continue only skips the remaining comparisons for this cell; the scan
                        // still moves on to the next column.
                        continue;
                    }
                    if ("Invoice_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = i + 1;
                        continue;
                    }
                    if ("Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceNumberColumnIndex = i + 1;
                        continue;
                    }
                    if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = i + 1;
                        continue;
                    }
                    if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerGstInColumnIndex = i + 1;
                        continue;
                    }
                    if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
                        continue;
                    }
                    if ("Buyer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        buyerNameColumnIndex = i + 1;
                        continue;
                    }
                    if ("Buyer_Address1".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        buyerAddress1ColumnIndex = i + 1;
                        continue;
                    }
                    if ("Buyer_Address2".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        buyerAddress2ColumnIndex = i + 1;
                        continue;
                    }
                    if ("Narration".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                        continue;
                    }
                    if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        salesLedgerNameColumnIndex = i + 1;
                        continue;
                    }
                    if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = i + 1;
                        continue;
                    }
                    if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                        continue;
                    }
                    if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                        continue;
                    }
                    if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = i + 1;
                        continue;
                    }
                    if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = i + 1;
                        continue;
                    }
                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                        continue;
                    }
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                        continue;
                    }
                }
                // All-or-nothing check: a header that was not found leaves its field at -1, and
                // the whole write loop is skipped without any message.
                if (voucherTypeColumnIndex != -1 &&
                    invoiceDateColumnIndex != -1 &&
                    invoiceNumberColumnIndex != -1 &&
                    customerNameColumnIndex != -1 &&
                    customerGstInColumnIndex != -1 &&
                    placeOfSupplyColumnIndex != -1 &&
                    buyerNameColumnIndex != -1 &&
                    buyerAddress1ColumnIndex != -1 &&
                    buyerAddress2ColumnIndex != -1 &&
                    narrationColumnIndex != -1 &&
                    salesLedgerNameColumnIndex != -1 &&
                    inventoryNameColumnIndex != -1 &&
                    inventoryQtyColumnIndex != -1 &&
                    inventoryRateColumnIndex != -1 &&
                    inventoryUnitOfMeasurementColumnIndex != -1 &&
                    discountColumnIndex != -1 &&
                    inventoryAmountColumnIndex != -1 &&
                    totalColumnIndex != -1)
                {
                    // Rows are filled in list order from actualDataStartRow. Existing content is
                    // overwritten, not shifted, and rows below the last entity are left as they
                    // were.
                    int currentRowIndex = actualDataStartRow;
                    foreach (SalesWithInventoryEntity salesWithInventoryEntity in SalesWithInventoryEntities)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.voucherTypeColumnIndex].Value = salesWithInventoryEntity.VoucherType ?? string.Empty;
                        // Setting a Range value changes the worksheet; InvalidateCell asks the
                        // grid to repaint that cell so the new text shows without a full refresh.
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.voucherTypeColumnIndex);

                        // The date is written as text with a two-digit day, an abbreviated month
                        // name and a two-digit year; the month name follows the current culture.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.invoiceDateColumnIndex].Value = salesWithInventoryEntity.InvoiceDate.ToString("dd-MMM-yy") ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.invoiceDateColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.invoiceNumberColumnIndex].Value = salesWithInventoryEntity.InvoiceNumber ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.invoiceNumberColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.customerNameColumnIndex].Value = salesWithInventoryEntity.CustomerName ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.customerNameColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.customerGstInColumnIndex].Value = salesWithInventoryEntity.CustomerGstIn ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.customerGstInColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.placeOfSupplyColumnIndex].Value = salesWithInventoryEntity.PlaceOfSupply ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.placeOfSupplyColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.buyerNameColumnIndex].Value = salesWithInventoryEntity.BuyerName ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.buyerNameColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.buyerAddress1ColumnIndex].Value = salesWithInventoryEntity.BuyerAddress1 ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.buyerAddress1ColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.buyerAddress2ColumnIndex].Value = salesWithInventoryEntity.BuyerAddress2 ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.buyerAddress2ColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.narrationColumnIndex].Value = salesWithInventoryEntity.Narration ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.narrationColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.salesLedgerNameColumnIndex].Value = salesWithInventoryEntity.SalesLedgerName ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.salesLedgerNameColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryNameColumnIndex].Value = salesWithInventoryEntity.InventoryName ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.inventoryNameColumnIndex);

                        // Numeric fields are written as their default ToString text, so their look
                        // depends on the current culture and on the formats SetNumberFormat
                        // applies.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryQtyColumnIndex].Value = salesWithInventoryEntity.InventoryQty.ToString() ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.inventoryQtyColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryRateColumnIndex].Value = salesWithInventoryEntity.InventoryRate.ToString() ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.inventoryRateColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryUnitOfMeasurementColumnIndex].Value = salesWithInventoryEntity.UnitOfMeasurement ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.inventoryUnitOfMeasurementColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.discountColumnIndex].Value = salesWithInventoryEntity.Discount.ToString() ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.discountColumnIndex);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.inventoryAmountColumnIndex].Value = salesWithInventoryEntity.InventoryAmount.ToString() ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.inventoryAmountColumnIndex);

                        // A null TaxEntities list is treated as empty, so the row gets no tax
                        // values. Each tax lands in whatever column the map gives for its name,
                        // independent of the fixed-header scan above.
                        foreach (TaxEntity taxEntity in salesWithInventoryEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                        {
                            int gridColumntIndex = taxLedgersNamesAndIndexes[taxEntity.TaxName];
                            salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, gridColumntIndex].Value = taxEntity.TaxAmount.ToString() ?? string.Empty;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, gridColumntIndex);
                        }

                        // Total is written last for each row; its column comes from the header
                        // scan, not from the tax map.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, this.totalColumnIndex].Value = salesWithInventoryEntity.TotalAmount.ToString() ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, this.totalColumnIndex);

                        currentRowIndex++;
                    }
                }
            }
            catch (Exception e)
            {
                // Logging and then rethrowing keeps the exception detail in the log while leaving
                // the handling to the caller.
                _logger.Error($"Exception while populating sales with inventory from imported data. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
        /// <summary>
        /// Builds a CSV from SalesWithInventoryEntities and returns its full path. The columns come
        /// from GenerateDataTable, which scans the same list for tax names, so every TaxName used
        /// below already has a column. The file is written in the Import folder under
        /// AppDataFolder, with a name stamped to the second.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                DataTable salesWithInventoryDataTable = GenerateDataTable();

                foreach (SalesWithInventoryEntity salesWithInventoryEntity in SalesWithInventoryEntities)
                {
                    // NewRow gives a row with this table's schema; the row only joins the table at
                    // Rows.Add further down.
                    DataRow salesWithInventoryDataRow = salesWithInventoryDataTable.NewRow();
                    salesWithInventoryDataRow["VoucherType"] = salesWithInventoryEntity.VoucherType;
                    // The formatted date text is stored in a string column, so the file keeps
                    // the dd-MMM-yy text.
                    salesWithInventoryDataRow["Invoice_Date"] = salesWithInventoryEntity.InvoiceDate.ToString("dd-MMM-yy");
                    // Column keys must match the names declared in GenerateDataTable exactly; an
                    // unknown name makes the DataRow indexer throw ArgumentException.
                    salesWithInventoryDataRow["Invoice_Number"] = salesWithInventoryEntity.InvoiceNumber;
                    salesWithInventoryDataRow["Customer_Name"] = salesWithInventoryEntity.CustomerName;
                    salesWithInventoryDataRow["Customer_GSTIN"] = salesWithInventoryEntity.CustomerGstIn;
                    salesWithInventoryDataRow["Place_of_Supply"] = salesWithInventoryEntity.PlaceOfSupply;
                    salesWithInventoryDataRow["Buyer_Name"] = salesWithInventoryEntity.BuyerName;
                    salesWithInventoryDataRow["Buyer_Address1"] = salesWithInventoryEntity.BuyerAddress1;
                    salesWithInventoryDataRow["Buyer_Address2"] = salesWithInventoryEntity.BuyerAddress2;
                    salesWithInventoryDataRow["Narration"] = salesWithInventoryEntity.Narration;
                    salesWithInventoryDataRow["Sales_Ledger_Name"] = salesWithInventoryEntity.SalesLedgerName;
                    salesWithInventoryDataRow["Inventory_Name"] = salesWithInventoryEntity.InventoryName;
                    // Numeric values are assigned to string columns, so the DataRow converts them
                    // to text when it stores them.
                    salesWithInventoryDataRow["Inventory_Qty"] = salesWithInventoryEntity.InventoryQty;
                    salesWithInventoryDataRow["Inventory_Rate"] = salesWithInventoryEntity.InventoryRate;
                    salesWithInventoryDataRow["Inventory_UOM"] = salesWithInventoryEntity.UnitOfMeasurement;
                    salesWithInventoryDataRow["Discount"] = salesWithInventoryEntity.Discount;
                    salesWithInventoryDataRow["Inventory_Amount"] = salesWithInventoryEntity.InventoryAmount;



                    // Tax names double as column names, so each amount goes under its own tax
                    // column. A tax that an entity does not carry leaves that column as DBNull in
                    // its row.
                    foreach (TaxEntity taxEntity in salesWithInventoryEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                    {
                        salesWithInventoryDataRow[taxEntity.TaxName] = taxEntity.TaxAmount.ToString() ?? string.Empty;
                    }
                    // "Misc Expense" and "Income" are never assigned in this loop, so they stay
                    // DBNull in every row.
                    salesWithInventoryDataRow["Total"] = salesWithInventoryEntity.TotalAmount.ToString() ?? string.Empty;
                    salesWithInventoryDataTable.Rows.Add(salesWithInventoryDataRow);
                }
                string salesWithInventoryToImportFilePathWithFolder = Path.Combine(AppDataFolder, "Import");
                // The stamp holds day, month, year, hours, minutes and seconds, so two exports
                // within the same second produce the same file name.
                string importFileName = $"SalesWithInventory_{DateTime.Now.ToString("ddMMyyyy_HHmmss")}.csv";
                salesWithInventoryToImportFilePathWithFolder = Path.Combine(salesWithInventoryToImportFilePathWithFolder, importFileName);
                // The path passed to Export is the one returned, so the caller receives the
                // location of the file just written.
                uiHelper.Export(salesWithInventoryToImportFilePathWithFolder, salesWithInventoryDataTable);
                return salesWithInventoryToImportFilePathWithFolder;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while generating sheet. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
        /// <summary>
        /// Builds the CSV column layout: seventeen fixed fields, then "Misc Expense" and "Income",
        /// then one column per distinct tax name in the order first met across
        /// SalesWithInventoryEntities, and "Total" last. Every column holds strings. Example: CGST
        /// and SGST on the first entity and IGST on the second give the order Income, CGST, SGST,
        /// IGST, Total.
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                DataTable quickBookSalesWithInventoryDataTable = new DataTable();
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("VoucherType", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Invoice_Date", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Invoice_Number", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Customer_Name", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Customer_GSTIN", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Place_of_Supply", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Buyer_Name", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Buyer_Address1", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Buyer_Address2", typeof(string)));

                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Narration", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Sales_Ledger_Name", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Inventory_Name", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Inventory_Qty", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Inventory_Rate", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Inventory_UOM", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Discount", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Inventory_Amount", typeof(string)));


                // These two fixed columns sit after Inventory_Amount and before any tax column, so
                // tax columns always start after them.
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Misc Expense", typeof(string)));
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Income", typeof(string)));


                foreach (SalesWithInventoryEntity salesWithInventoryEntity in SalesWithInventoryEntities)
                {
                    foreach (TaxEntity taxEntity in salesWithInventoryEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                    {
                        // The Contains check skips a tax name that is already present, so one
                        // column serves every entity that carries that tax.
                        if (!quickBookSalesWithInventoryDataTable.Columns.Contains(taxEntity.TaxName))
                        {
                            quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn(taxEntity.TaxName, typeof(string)));
                        }
                    }
                }
                // Total is added after the tax loop so it stays the last column. A tax whose name
                // matches an existing column shares that column because of the check above. If a
                // tax were named "Total", this Add would throw DuplicateNameException.
                quickBookSalesWithInventoryDataTable.Columns.Add(new DataColumn("Total", typeof(string)));
                return quickBookSalesWithInventoryDataTable;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while generating data table. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }

        }

        /// <summary>
        /// Applies the two-decimal "0.00" format to the rate and discount columns and to every
        /// column from Inventory_Amount through Total inclusive, which takes in the columns between
        /// them. It covers rows from actualDataStartRow up to RowCount - 1. The five headers are
        /// read again first so that the indexes follow the current header row.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int totalRowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // Unlike the import scan, this loop does not reset the fields to -1, so a header
                // that is no longer present keeps whatever index it had before.
                for (int i = 0; i < salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count(); i++)
                {
                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }
                    if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                    }
                    if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                    }
                    if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = i + 1;
                    }

                }

                // Each format is guarded on its index; -1 means no scan has found that header.
                if (inventoryRateColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < totalRowCount; i++)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryRateColumnIndex].NumberFormat = "0.00";
                    }
                }
                if (discountColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < totalRowCount; i++)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[i, discountColumnIndex].NumberFormat = "0.00";
                    }
                }

                if (inventoryAmountColumnIndex != -1 && totalColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < totalRowCount; i++)
                    {
                        // Columns between the two headers are formatted too. Example:
                        // Inventory_Amount at 17 and Total at 22 give columns 17 to 22. If Total
                        // sits to the left of Inventory_Amount, the inner loop runs zero times.
                        for (int j = inventoryAmountColumnIndex; j <= totalColumnIndex; j++)
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[i, j].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting number format. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }
        /// <summary>
        /// Subscribes the form's handlers to grid, sheet, paste and model events. Each call adds
        /// another subscription, so calling this twice would run every handler twice per event.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                salesWithInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                salesWithInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                salesWithInventorySpreadSheet.ActiveSheet.CellValueChanged += new RangeImpl.CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                salesWithInventorySpreadSheet.CopyPaste.Pasted += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                salesWithInventorySpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                salesWithInventorySpreadSheet.ActiveGrid.VScrollBar.ValueChanged += new EventHandler(VScrollBar_ValueChanged);
                salesWithInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += new Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventHandler(Model_ColumnsInserted);
            }
            catch (Exception e)
            {
                _logger.Error($"Exception while setting read only columns in sheet. Exception: {ExceptionUtility.GetExceptionDetail(e)}");
                throw;
            }
        }

        /// <summary>
        /// When a column is inserted, fills its header cell in row 1 with the nearest non-blank
        /// header at or to the left of the insert position. Example: inserting at column 20, with
        /// row 1 blank there and "CGST" at column 19, gives the new column the header "CGST". If no
        /// header is found down to column 1, the cell stays blank.
        /// </summary>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                // The search starts at InsertAt itself, so a header already present there is kept
                // as it is.
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = salesWithInventorySpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }

            }
            catch (Exception exception)
            {
                string errorMessage = $"Exception while handling inserted columns event. Excpetion: {ExceptionUtility.GetExceptionDetail(exception)}";
                _logger.Error(errorMessage);
                // Event handlers log the error and show it to the user instead of rethrowing it
                // into the grid's event dispatch.
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Grows the sheet as the user scrolls. When the next scroll line index comes within 20
        /// rows of the grid's RowCount, 500 rows are appended to both the worksheet and the grid
        /// model. Example: with RowCount 1000, a next index of 980 or more inserts at 1000 and
        /// leaves 1500 rows.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The 500-row step and the 20-row margin are parsed from string literals; changing
                // either text changes how much the sheet grows and how early.
                int rowIncreamentCount = Convert.ToInt32("500");
                int roowPosition = Convert.ToInt32("20");
                int index;
                double scrollOffset;


                salesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out index, out scrollOffset);
                if (salesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(index) >= (salesWithInventorySpreadSheet.ActiveGrid.RowCount - roowPosition))
                {
                    // The worksheet and the grid model get the same insert, which keeps their row
                    // counts equal.
                    salesWithInventorySpreadSheet.ActiveSheet.InsertRow(salesWithInventorySpreadSheet.ActiveGrid.RowCount, rowIncreamentCount);
                    salesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(salesWithInventorySpreadSheet.ActiveGrid.RowCount, rowIncreamentCount);
                    // SetNumberFormat reads the grid's RowCount when it is called, so running it
                    // after the insert covers the added rows. The whole control is repainted
                    // afterwards.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    salesWithInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception exception)
            {
                string errorMessage = $"Exception while handling vsscroll bar value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(exception)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Keyboard shortcuts, from the main keyboard or the numeric pad: Ctrl+Shift with plus
        /// inserts a row at the current row, and Ctrl+Shift with minus deletes the current row.
        /// Alt+D copies the value from the cell above into the current cell.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (e.KeyData.Equals(Keys.Shift | Keys.Control | Keys.Oemplus)
                    || e.KeyData.Equals(Keys.Shift | Keys.Control | Keys.Add))
                {
                    // As with scrolling, the row is inserted in the worksheet and in the grid
                    // model together so that both stay aligned.
                    salesWithInventorySpreadSheet.ActiveSheet.InsertRow(salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    salesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData.Equals(Keys.Shift | Keys.Control | Keys.OemMinus)
                    || e.KeyData.Equals(Keys.Shift | Keys.Control | Keys.Subtract))
                {
                    salesWithInventorySpreadSheet.ActiveSheet.DeleteRow(salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    salesWithInventorySpreadSheet.ActiveGrid.Model.RemoveRows(salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                if (e.KeyData.Equals(Keys.Alt | Keys.D))
                {
                    var currentRowIndex = salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    var currentColumnIndex = salesWithInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;

                    // Row 1 has no row above it, so Alt+D does nothing there; any other row copies
                    // whatever the row directly above holds.
                    if (currentRowIndex > 1)
                    {
                        String data = salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex - 1, currentColumnIndex].Value;
                        // The copy takes the raw Range Value text, not the displayed text, and
                        // repaints only the target cell.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Value = data;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                string errorMessage = $"Exception while handling preview key down event. Excpetion: {ExceptionUtility.GetExceptionDetail(exception)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Validates and recalculates after a single edited cell. Guards return early when run-time
        /// checks are off, during a paste (the paste handler walks its own range), while this
        /// handler is already running, for rows above actualDataStartRow and when the value did not
        /// change. Inventory indexes are refreshed first, then the row calculations run, then the
        /// customer-based GSTIN and place of supply are filled, and finally the record count and
        /// final total are recomputed.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                // cellValueChangedEventTriggered stops reentry: a cell change raised while this
                // handler is running returns here instead of starting another validation pass.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    return;
                }

                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }
                // object.Equals treats two nulls as equal and compares boxed values with their own
                // Equals, so retyping the same value starts no pass.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }
                // Set only after the cheap early exits, so a skipped change never leaves the flag
                // raised. The catch also clears it, so an exception after this point does not leave
                // it raised.
                cellValueChangedEventTriggered = true;
                // Edits to the status or status-comments columns only change the progress message;
                // they go through the same steps below.
                if (statusColumnIndex.Equals(e.Range.Column) ||
                    statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"Refreshing Status Column for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"Data Validation is in progress for row # {e.Range.Row}.", 1, true);
                }
                // The bar is shown with a maximum of 1 and moved to 1 at once, since a single cell
                // is one unit of work.
                IncrementProgressBarValue(1);
                // A cleared cell arrives as null and is passed on as an empty string.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                // Inventory indexes are refreshed on every change, before the row is recalculated.
                PopulateInventoryIndex();
                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);
                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception exception)
            {
                // The progress bar is reset here as well, because the error skipped the reset on
                // the normal path.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string errorMessage = $"Exception while handling cell value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(exception)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Validates every cell of a pasted block once, row by row, and then refreshes the record
        /// count and final total a single time. copyPasteEventTriggered stays raised for the whole
        /// handler, so cell-change events caused by the paste return early. The finally block
        /// clears it on every exit, including the early returns.
        /// </summary>
        private void CopyPaste_Pasted(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                copyPasteEventTriggered = true;

                // A paste whose top row is above actualDataStartRow is skipped entirely, even if
                // it also covers data rows.
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }
                // Only cell ranges are processed; other kinds of pasted range fall through with no
                // validation.
                if (e.TargetRange.IsCells)
                {
                    int topRowIndex = e.TargetRange.Top;
                    int bottomRowIndex = e.TargetRange.Bottom;
                    int leftColumnIndex = e.TargetRange.Left;
                    int rightColumnIndex = e.TargetRange.Right;
                    // The bar counts rows, not cells: pasting into rows 5 to 14 gives a maximum of
                    // 10, with one step per row.
                    ShowProgressBar("Data Validation is in progress", bottomRowIndex - topRowIndex + 1, false);
                    PopulateInventoryIndex();
                    for (int rowIndex = topRowIndex; rowIndex <= bottomRowIndex; rowIndex++)
                    {
                        IncrementProgressBarValue(1);
                        for (int columnIndex = leftColumnIndex; columnIndex <= rightColumnIndex; columnIndex++)
                        {
                            // DisplayText is read back from the sheet after the paste, so each
                            // cell is validated with its text as shown.
                            string newValue = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                            // Within each row, cells are handled left to right. GSTIN and place of
                            // supply are filled before HandleRunTimeCalculations, the reverse of
                            // the order in the single-cell handler.
                            PopulateGstInAndPlaceOfSupplyFromCustomerName(rowIndex, columnIndex, newValue);
                            HandleRunTimeCalculations(rowIndex, columnIndex, newValue);
                        }
                    }
                    // Totals are recomputed once for the whole paste rather than once per cell.
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }

                return;
            }
            catch (Exception exception)
            {
                string errorMessage = $"Exception while handling paste event. Excpetion: {ExceptionUtility.GetExceptionDetail(exception)}";
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
                return;
            }
            finally
            {
                // This runs after every return and after the catch, so later single-cell edits are
                // validated again.
                copyPasteEventTriggered = false;
            }
        }
    }
}
