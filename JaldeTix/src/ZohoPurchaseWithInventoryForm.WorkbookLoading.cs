/*
 * Prepares the purchase-with-inventory spreadsheet once a workbook loads, then fills it from
 * PurchaseWithInventoryEntities. The loaded handler picks the first worksheet, runs the setup
 * steps and formats the numeric columns. It then calls LoadPurchaseWithInventoryEntities, which
 * either writes the entities into the grid or, for large batches, exports them to a CSV file.
 * Columns are found by header text: the second sheet row holds field names, and the first row
 * marks tax columns with "Duties and Taxes". Found positions are stored 1-based in shared index
 * fields, and tax names with no column in the sheet get new columns inserted after the last tax
 * column before any rows are written.
 */
using BusinessEntity;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using Utility;
using Utility.ExceptionHelper;

namespace JaldeTix
{
    public partial class ZohoPurchaseWithInventoryForm : Form
    {
        /// <summary>
        /// Finds the rate, amount and total columns by their header in the second sheet row and
        /// gives their data cells a two-decimal format. Each field is set only when a header
        /// matches, so a header that is not found leaves the field with the value it already held.
        /// Because each check is a separate if, the rightmost column wins when a header repeats.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                // rowCount comes from the grid, not the used range, so formatting covers every
                // grid row from actualDataStartRow up to RowCount - 1, whether or not it holds
                // data.
                int rowCount = this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                int noOfColumns = this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colIndex = 0; colIndex < noOfColumns; colIndex++)
                {
                    // Rows and Columns are zero-based while Range[row, col] is 1-based, hence
                    // colIndex + 1; a header in the thirteenth cell (colIndex 12) stores 13.
                    if ("Inventory_Amount".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        this.inventoryAmountColumnIndex = colIndex + 1;
                    }
                    if ("Total".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        this.totalColumnIndex = colIndex + 1;
                    }
                    if ("Inventory_Qty".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        this.inventoryQtyColumnIndex = colIndex + 1;
                    }
                    if ("Inventory_Rate".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        this.inventoryRateColumnIndex = colIndex + 1;
                    }
                }
                // -1 means the rate column was not located, and then its formatting is skipped.
                if (this.inventoryRateColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryRateColumnIndex].NumberFormat = "0.00";
                    }
                }

                // The span from Inventory_Amount to Total inclusive is formatted as one block,
                // which also covers any tax columns between them. With amount at 13 and total at
                // 16, columns 13, 14, 15 and 16 are formatted on each row. Both columns must be
                // found, and the inner loop does nothing if Total lies left of Inventory_Amount.
                if (this.inventoryAmountColumnIndex != -1 && this.totalColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        for (int columnIndex = this.inventoryAmountColumnIndex; columnIndex <= this.totalColumnIndex; columnIndex++)
                        {
                            this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // The exception is logged and rethrown so that the workbook-loaded handler reports
                // it to the user.
                _logger.Error("Exception while setting number format. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }

        /// <summary>
        /// Runs after the spreadsheet control finishes loading a workbook. It selects the first
        /// worksheet and then runs the setup chain only when the load produced grids.
        /// SetNumberFormat runs before LoadPurchaseWithInventoryEntities, so formats are set before
        /// any tax columns are inserted; inserted columns copy their style from the left neighbour
        /// instead. Any exception stops the remaining steps, is logged and shown, and is not
        /// rethrown.
        /// </summary>
        private void purchaseWithInventorySpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                if (this.purchaseWithInventorySpreadSheet.Workbook != null && this.purchaseWithInventorySpreadSheet.Workbook.Worksheets != null && this.purchaseWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // Worksheets[0] is made active because every helper called below works through
                    // ActiveSheet and ActiveGrid.
                    this.purchaseWithInventorySpreadSheet.ActiveSheet = this.purchaseWithInventorySpreadSheet.Workbook.Worksheets[0];
                }
                // The steps below run when the workbook has at least one grid.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    this.ResetStatusColumnBackColor();

                    this.SetDataTypeOnSheet();

                    this.SetCellEvents();

                    this.SetNumberFormat();

                    // Runs last so the cell setup and formats exist before entities are written;
                    // it re-finds every column it writes to on its own.
                    this.LoadPurchaseWithInventoryEntities();
                }
            }
            catch (Exception exp)
            {
                string exceptionMessage = "Excetpion while handling workbook loaded event. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }
        /// <summary>
        /// Maps each tax name to its 1-based column. A column counts as a tax column when its
        /// first-row text is "Duties and Taxes", and the key is that column's second-row text.
        /// Labels in zero-based columns 13 and 14, named A and B, give {A: 14, B: 15}. A repeated
        /// tax name keeps the rightmost column because the indexer overwrites. An empty used range
        /// returns an empty map.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> taxNamesAndIndexes = new Dictionary<string, int>();

                if (this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxNamesAndIndexes;
                }
                int noOfColumns = this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int colIndex = 0; colIndex < noOfColumns; colIndex++)
                {
                    if ("Duties and Taxes".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        taxNamesAndIndexes[this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText] = colIndex + 1;
                    }
                }
                return taxNamesAndIndexes;
            }
            catch (Exception exp)
            {
                _logger.Error("Excetpion while lgetting all tax columns. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }
        /// <summary>
        /// Lists tax names that the loaded entities use but that have no column in the sheet, each
        /// once, in order of first appearance across the entities and their TaxEntities. Null
        /// entities, null TaxEntities and blank names are skipped. List.Contains compares names
        /// exactly, including case. PurchaseWithInventoryEntities must not be null;
        /// LoadPurchaseWithInventoryEntities checks this before the call chain reaches here.
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                List<string> exisitngTaxNames = this.GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingTaxLedgerNames = new List<string>();
                foreach (var processingVouchers in this.PurchaseWithInventoryEntities)
                {
                    if (processingVouchers != null && processingVouchers.TaxEntities != null && processingVouchers.TaxEntities.Any())
                    {
                        foreach (var taxEntity in processingVouchers.TaxEntities)
                        {
                            // The check against missingTaxLedgerNames keeps a tax shared by
                            // several vouchers from producing several new columns.
                            if (taxEntity != null && !string.IsNullOrWhiteSpace(taxEntity.TaxName) && !exisitngTaxNames.Contains(taxEntity.TaxName) && !missingTaxLedgerNames.Contains(taxEntity.TaxName))
                            {
                                missingTaxLedgerNames.Add(taxEntity.TaxName);
                            }
                        }
                    }
                }
                return missingTaxLedgerNames;
            }
            catch (Exception exp)
            {
                _logger.Error("Exception while getting missing tax ledger columns. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }
        /// <summary>
        /// Returns the 1-based column just right of the last "Duties and Taxes" column, which is
        /// where new tax columns are inserted. Labels in zero-based columns 13 and 14 leave
        /// taxLedgerLastIndex at 15, and the method returns 16. An empty used range returns -1 at
        /// once.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int taxLedgerLastIndex = -1;
                if (this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxLedgerLastIndex;
                }
                int noOfColumns = this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int colIndex = 0; colIndex < noOfColumns; colIndex++)
                {
                    if ("Duties and Taxes".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                    {
                        taxLedgerLastIndex = colIndex + 1;
                    }
                }
                return taxLedgerLastIndex + 1;
            }
            catch (Exception exp)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }

        /// <summary>
        /// Inserts one column per missing tax name, in the order GetMissingTaxLedgerColumns gives,
        /// and returns a map holding only those new names and their columns. Each new column gets
        /// "Duties and Taxes" in row 1 and the tax name in row 2, so GetTaxColumnsInSheet finds it
        /// later. It also copies, row by row, the cell style of the column to its left. Inserting
        /// to the right of existing tax columns leaves their indexes unchanged but shifts later
        /// columns such as Total, so those must be found again afterwards.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> taxNameAndIndexes = new Dictionary<string, int>();
                List<string> missingTaxLedgerNames = this.GetMissingTaxLedgerColumns();
                // rowCount is read before any insertion and bounds the style-copy loop. An empty
                // used range returns an empty map and inserts nothing.
                int rowCount = this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return taxNameAndIndexes;
                }
                int currentColumnIndex = this.GetLastTaxLedgerIndex();
                foreach (var missingPurchaseLedger in missingTaxLedgerNames)
                {
                    // InsertColumn moves the column at currentColumnIndex, and every column right
                    // of it, one place right, so currentColumnIndex - 1 is still the previous
                    // column whose style is copied.
                    this.purchaseWithInventorySpreadSheet.ActiveSheet.InsertColumn(currentColumnIndex);

                    this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, currentColumnIndex].CellStyle = this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, currentColumnIndex - 1].CellStyle;
                    this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, currentColumnIndex].Value = "Duties and Taxes";
                    // InvalidateCell makes the grid redraw the cell, so the new header shows
                    // without reloading the workbook.
                    this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, currentColumnIndex);

                    this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].CellStyle = this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex - 1].CellStyle;
                    this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value = missingPurchaseLedger;
                    this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(2, currentColumnIndex);

                    // This restyles rows 1 and 2 again and also covers every data row down to the
                    // used-range height measured before insertion.
                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex].CellStyle = this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, currentColumnIndex - 1].CellStyle;
                    }

                    taxNameAndIndexes[missingPurchaseLedger] = currentColumnIndex;

                    // Moving right places the next missing tax after this one, so the new columns
                    // keep the list's order; with a start of 16, two missing names land at 16 and
                    // 17.
                    currentColumnIndex++;
                }
                return taxNameAndIndexes;
            }
            catch (Exception exp)
            {
                _logger.Error("Exception while adding missing purchase ledger columns. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }
        /// <summary>
        /// Writes each entity onto its own row, starting at actualDataStartRow, into columns found
        /// by their second-row headers, and fills tax amounts through the given name-to-column map.
        /// All fourteen header index fields are reset and found again because inserted tax columns
        /// may have shifted them. If any of the fourteen headers is absent, nothing is written and
        /// the method returns normally. Each cell write is followed by InvalidateCell so the grid
        /// repaints that cell.
        /// </summary>
        private void PopulateSalesWithInventoryFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes)
        {
            try
            {
                if (this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // Resetting first makes -1 mean "not found in this sheet" for the check below,
                // rather than a value left over from an earlier scan.
                voucherTypeColumnIndex = -1;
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

                int noOfColumns = this.purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // With the else-if chain, each column matches at most one header; when a header
                // repeats, the later column wins because the loop keeps going.
                for (int colIndex = 0; colIndex < noOfColumns; colIndex++)
                {
                    if ("Voucher_Type".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        voucherTypeColumnIndex = colIndex + 1;
                    }
                    else if ("Invoice_Date".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = colIndex + 1;
                    }
                    else if ("Invoice_Number".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = colIndex + 1;
                    }
                    else if ("Supplier_Name".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        supplierNameColumnIndex = colIndex + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        supplierGstInColumnIndex = colIndex + 1;
                    }
                    else if ("Place_of_Supply".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colIndex + 1;
                    }
                    else if ("Narration".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        narrationColumnIndex = colIndex + 1;
                    }
                    else if ("Purchase_Ledger_Name".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        purchaseLedgerNameColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Name".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Qty".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Rate".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_UOM".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = colIndex + 1;
                    }
                    else if ("Inventory_Amount".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = colIndex + 1;
                    }
                    else if ("Total".Equals(this.purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        totalColumnIndex = colIndex + 1;
                    }
                }

                if (voucherTypeColumnIndex != -1 && invoiceDateColumnIndex != -1 && invoiceNumberColumnIndex != -1 && supplierNameColumnIndex != -1 && supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1 && narrationColumnIndex != -1 && purchaseLedgerNameColumnIndex != -1 && inventoryNameColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1 && inventoryUnitOfMeasurementColumnIndex != -1 && inventoryAmountColumnIndex != -1 && totalColumnIndex != -1)
                {
                    // Rows follow the order of PurchaseWithInventoryEntities with no gaps; with
                    // actualDataStartRow 3, the third entity lands on row 5.
                    int rowIndex = actualDataStartRow;
                    foreach (var voucherEntity in this.PurchaseWithInventoryEntities)
                    {
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, voucherTypeColumnIndex].Value = voucherEntity.VoucherType ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherTypeColumnIndex);

                        // The format gives a two-digit day, the current culture's abbreviated
                        // month name and a two-digit year, joined by hyphens.
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].Value = voucherEntity.InvoiceDate.ToString("dd-MMM-yy") ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);

                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].Value = voucherEntity.InvoiceNumber ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);

                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = voucherEntity.SupplierName ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);

                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = voucherEntity.SupplierGstIn ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);

                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = voucherEntity.PlaceOfSupply ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);

                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = voucherEntity.Narration ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);

                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].Value = voucherEntity.PurchaseLedgerName ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseLedgerNameColumnIndex);

                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value = voucherEntity.InventoryName ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);

                        // Numeric fields are written as their ToString text, so their decimal
                        // separator follows the current culture.
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].Value = voucherEntity.InventoryQty.ToString() ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryQtyColumnIndex);

                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].Value = voucherEntity.InventoryRate.ToString() ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryRateColumnIndex);

                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = voucherEntity.UnitOfMeasurement ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = voucherEntity.InventoryAmount.ToString() ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                        // Without braces the if governs the whole foreach, so a voucher with null
                        // TaxEntities gets no tax cells.
                        if (voucherEntity.TaxEntities != null)
                        foreach (var taxEntity in voucherEntity.TaxEntities)
                        {
                            // Every TaxName must be a key in the map that
                            // LoadPurchaseWithInventoryEntities builds from existing and inserted
                            // tax columns. An absent name throws KeyNotFoundException, which is
                            // logged and rethrown.
                            int taxLedgerColumnIndex = taxLedgersNamesAndIndexes[taxEntity.TaxName];
                            this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, taxLedgerColumnIndex].Value = taxEntity.TaxAmount.ToString() ?? string.Empty;
                            this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, taxLedgerColumnIndex);
                        }
                        // Total is a separate column found by its own header and is written after
                        // the tax cells.
                        this.purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = voucherEntity.TotalAmount.ToString() ?? string.Empty;
                        this.purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        rowIndex++;
                    }
                }
            }
            catch (Exception exp)
            {
                _logger.Error("Exception while populating sales with inventory from imported data. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }
        /// <summary>
        /// Builds the empty schema for the CSV export. It has thirteen fixed fields, two Misc Exp
        /// columns, one column per distinct tax name in order of first appearance over all
        /// entities, and Total last. Every column holds strings. A tax column is added only when
        /// the table has no column of that name yet, so a tax shared by many vouchers yields one
        /// column.
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                DataTable resultDt = new DataTable();
                resultDt.Columns.Add(new DataColumn("VoucherType", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Invoice_Date", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Invoice_Number", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Supplier_Name", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Supplier_GSTIN", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Place_of_Supply", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Narration", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Purchase_Ledger_Name", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Inventory_Name", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Inventory_Qty", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Inventory_Rate", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Inventory_UOM", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Inventory_Amount", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Misc Exp 1", typeof(string)));
                resultDt.Columns.Add(new DataColumn("Misc Exp 2", typeof(string)));
                foreach (PurchaseWithInventoryEntity purchaseWithInventoryEntity in PurchaseWithInventoryEntities)
                {
                    if (purchaseWithInventoryEntity.TaxEntities != null)
                    foreach (var taxEntity in purchaseWithInventoryEntity.TaxEntities)
                    {
                        if (!resultDt.Columns.Contains(taxEntity.TaxName))
                        {
                            resultDt.Columns.Add(new DataColumn(taxEntity.TaxName, typeof(string)));
                        }
                    }

                }

                // Total is added after the tax loop so it stays the last column, to the right of
                // every tax column.
                resultDt.Columns.Add(new DataColumn("Total", typeof(string)));

                return resultDt;
            }
            catch (Exception exp)
            {
                _logger.Error("Exception while generating data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }
        /// <summary>
        /// Fills the schema from GenerateDataTable with one row per entity and writes it as a CSV
        /// file in the Import folder under AppDataFolder through uiHelper.Export. It returns the
        /// file's full path. Columns a row never assigns, such as taxes the voucher does not carry,
        /// stay DBNull in that row.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                DataTable resultDt = GenerateDataTable();
                foreach (PurchaseWithInventoryEntity voucherEntity in PurchaseWithInventoryEntities)
                {
                    var dr = resultDt.NewRow();
                    dr["VoucherType"] = voucherEntity.VoucherType;
                    dr["Invoice_Date"] = voucherEntity.InvoiceDate.ToString("dd-MMM-yy");
                    dr["Invoice_Number"] = voucherEntity.InvoiceNumber;
                    dr["Supplier_Name"] = voucherEntity.SupplierName;
                    dr["Supplier_GSTIN"] = voucherEntity.SupplierGstIn;
                    dr["Place_of_Supply"] = voucherEntity.PlaceOfSupply;
                    dr["Narration"] = voucherEntity.Narration;
                    dr["Purchase_Ledger_Name"] = voucherEntity.PurchaseLedgerName;
                    dr["Inventory_Name"] = voucherEntity.InventoryName;
                    dr["Inventory_Qty"] = voucherEntity.InventoryQty;
                    dr["Inventory_Rate"] = voucherEntity.InventoryRate;
                    dr["Inventory_UOM"] = voucherEntity.UnitOfMeasurement;
                    dr["Inventory_Amount"] = voucherEntity.InventoryAmount;
                    if (voucherEntity.TaxEntities != null)
                    foreach (var taxEntity in voucherEntity.TaxEntities)
                    {
                        // Each TaxName already has a column because GenerateDataTable scanned
                        // these same entities.
                        dr[taxEntity.TaxName] = taxEntity.TaxAmount.ToString() ?? string.Empty;
                    }
                    dr["Total"] = voucherEntity.TotalAmount.ToString() ?? string.Empty;

                    resultDt.Rows.Add(dr);
                }

                string resultFilePath = Path.Combine(AppDataFolder, "Import");
                // The timestamp stops at seconds, so two exports within the same second get the
                // same file name.
                string importTemplateFileName = "PurchaseWithInventory_" + (DateTime.Now.ToString("ddMMyyyy_HHmmss")) + ".csv";
                resultFilePath = Path.Combine(resultFilePath, importTemplateFileName);
                this.uiHelper.Export(resultFilePath, resultDt);
                return resultFilePath;
            }
            catch (Exception exp)
            {
                _logger.Error("Exception while generating sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }
        /// <summary>
        /// Decides how the loaded entities reach the user. With fewer than
        /// IntegerConstant.MaxRowCapacity entities, missing tax columns are added and the rows are
        /// written into the spreadsheet. A count equal to or above the limit is exported to a CSV
        /// file instead, and the user is asked whether to open it. A null or empty list does
        /// nothing.
        /// </summary>
        private void LoadPurchaseWithInventoryEntities()
        {
            try
            {
                if (PurchaseWithInventoryEntities != null && PurchaseWithInventoryEntities.Any())
                {
                    if (PurchaseWithInventoryEntities.Count < IntegerConstant.MaxRowCapacity)
                    {
                        _logger.Info("Start importing the purchase with inventory data.");

                        // AddMissingTaxLedgerColumns must run before GetTaxColumnsInSheet so the
                        // rescan sees the inserted columns. The rescan's entries are then copied
                        // over the new-column map, giving one map of every tax name to its current
                        // column.
                        var newTaxLedgersNamesAndIndexes = AddMissingTaxLedgerColumns();
                        var taxLedgersNamesAndIndexes = GetTaxColumnsInSheet();
                        foreach (var taxLedgerName in taxLedgersNamesAndIndexes.Keys)
                        {
                            newTaxLedgersNamesAndIndexes[taxLedgerName] = taxLedgersNamesAndIndexes[taxLedgerName];
                        }

                        PopulateSalesWithInventoryFromImportedData(newTaxLedgersNamesAndIndexes);
                    }
                    else
                    {
                        var resultFilePath = GenerateSheetToImportData();
                        if (MessageBox.Show("Sales With Inventory Import Sheet is successfully created at " + resultFilePath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // On Yes, the CSV path is passed to Process.Start.
                            Process.Start(resultFilePath);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                _logger.Error("Excetpion while loading sales with inventory entities. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }
        /// <summary>
        /// Reloads the template from CsvTemplateFilePath into the spreadsheet, then runs the
        /// populate and dropdown-setup calls again in a fixed order; each Populate call runs ahead
        /// of the Set calls listed after it. Errors are logged and shown, not rethrown.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {
            try
            {
                this.purchaseWithInventorySpreadSheet.Open(CsvTemplateFilePath);

                this.PopulatePurchaseChildVoucherTypes();
                this.SetPurchaseChildVoucherNameDropdownValues();
                this.PopulateStockItems();
                this.SetSupplierNameDropdownValues();
                this.SetPurchaseLedgerNameDropdownValues();
                this.SetInventoryNameDropdownValues();
                this.SetInventoryUnitDropdownValues();
                this.SetTaxDropdownValues();
                this.SetExpenseDropdownValues();
                this.SetRoundingOffDropdownValues();
            }
            catch (Exception exp)
            {
                string exceptionMessage = "Exception while resetting the sales spread sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Runs ValidateAndCreateInventoryItems and discards its out result.
        /// DuplicateColumnException has its own catch so the user sees which header is duplicated,
        /// and that catch must stay above catch (Exception) to be reached. Any other failure is
        /// logged and shown with its full exception detail.
        /// </summary>
        private void btnCreateNewMissingInventory_Click(object sender, EventArgs e)
        {

            try
            {
                ValidateAndCreateInventoryItems(out _);
            }
            catch (DuplicateColumnException dce)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(dce));
                this.ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + dce.ColumnName, true);
            }
            catch (Exception exp)
            {
                string exceptionMessage = "Exception while creating new Inventory. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp);
                _logger.Error(exceptionMessage);
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Returns the current text of splitRoundOffButton as the round-off value; any exception is
        /// logged and rethrown to the caller.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return this.splitRoundOffButton.Text;
            }
            catch (Exception exp)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exp));
                throw;
            }
        }
    }
}
