/*
 * Prepares the spreadsheet grid for imported sales-with-inventory records and writes those records
 * out. AddMissingTaxLedgerColumns and AddMissingExpenseLedgerColumns insert a styled column for
 * each missing ledger name. They return maps from ledger name to 1-based column, and
 * PopulateSalesWithInventoryFromImportedData uses those maps to place each entity's tax and
 * expense amounts. GenerateSheetToImportData builds a DataTable (its layout comes from
 * GenerateDataTable) and exports it as a CSV file. SetNumberFormat and SetCellEvents finish the
 * grid. The header-column index fields and actualDataStartRow are shared state, and every method
 * logs a failure and rethrows it.
 */
using log4net;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using static Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventArgs;
using JaldeTix.Helper.Interface;

namespace JaldeTix.ECommerce
{
    public partial class SalesWithInventoryForm : Form
    {
        /// <summary>
        /// Inserts one column per missing tax ledger name and returns each name mapped to the
        /// 1-based column it received. The first inserted column sits at GetLastTaxLedgerIndex(),
        /// or just past the used range when that index is 0. Each later one goes one column to the
        /// right. If the sheet has no used rows, the method inserts nothing and returns an empty
        /// map.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> taxLedgerIndexes = new Dictionary<string, int>();
                List<string> taxLedgerNames = GetMissingTaxLedgerColumns();
                // The used row count bounds the style-copy loop below. It also works as an
                // emptiness test, because a sheet with no rows has no header style to copy.
                int usedRowCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (usedRowCount == 0)
                {
                    return taxLedgerIndexes;
                }
                // A result of 0 means there is no existing tax ledger column to insert beside. For
                // example, with 25 used columns the inserts then start at column 26, and two
                // missing names land in columns 26 and 27.
                int startTaxLedgerColumnIndex = GetLastTaxLedgerIndex();
                if (startTaxLedgerColumnIndex == 0)
                {
                    startTaxLedgerColumnIndex = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count() + 1;
                }
                foreach (string taxLedgerName in taxLedgerNames)
                {
                    // InsertColumn shifts the column at this index, and everything to its right,
                    // one place right. The neighbour at index - 1 stays put, so it can serve as
                    // the style source.
                    salesWithInventorySpreadSheet.ActiveSheet.InsertColumn(startTaxLedgerColumnIndex);
                    // Row 1 receives the group label and row 2 the ledger name. Both copy the left
                    // neighbour's style so the new column matches the header band.
                    salesWithInventorySpreadSheet.ActiveSheet.Range[1, startTaxLedgerColumnIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[1, (startTaxLedgerColumnIndex - 1)].CellStyle;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[1, startTaxLedgerColumnIndex].Value = "Duties and Taxes";
                    // InvalidateCell makes the grid repaint a cell whose value was changed through
                    // the worksheet model.
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, startTaxLedgerColumnIndex);
                    salesWithInventorySpreadSheet.ActiveSheet.Range[2, startTaxLedgerColumnIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[2, (startTaxLedgerColumnIndex - 1)].CellStyle;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[2, startTaxLedgerColumnIndex].Value = taxLedgerName;
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(2, startTaxLedgerColumnIndex);
                    // Copies the left neighbour's style for every used row, including the two
                    // header rows set just above. Data cells in the new column then look like the
                    // rest of the sheet.
                    for (int rowIndex = 1; rowIndex <= usedRowCount; rowIndex++)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, startTaxLedgerColumnIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, (startTaxLedgerColumnIndex - 1)].CellStyle;
                    }
                    // The returned map is the only record of where each name was placed.
                    // PopulateSalesWithInventoryFromImportedData looks tax amounts up in this map
                    // by name.
                    taxLedgerIndexes[taxLedgerName] = startTaxLedgerColumnIndex;
                    startTaxLedgerColumnIndex++;
                }
                return taxLedgerIndexes;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding missing purchase ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Mirrors AddMissingTaxLedgerColumns for expense ledgers. It inserts a column per missing
        /// name, labels it "Expenses / Income" in row 1 and with the name in row 2, and copies
        /// styles from the left neighbour. It returns name-to-column positions and returns an empty
        /// map when the sheet has no used rows.
        /// </summary>
        private Dictionary<string, int> AddMissingExpenseLedgerColumns()
        {
            try
            {
                Dictionary<string, int> expenseLedgerIndexes = new Dictionary<string, int>();
                List<string> expenseLedgerNames = GetMissingExpenseLedgerColumns();
                int usedRowCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (usedRowCount == 0)
                {
                    return expenseLedgerIndexes;
                }
                // A result of 0 means there is no existing expense ledger column. The inserts then
                // start one past the used columns, for example column 31 when 30 columns are in
                // use.
                int startExpenseLedgerColumnIndex = GetLastExpenseLedgerIndex();
                if (startExpenseLedgerColumnIndex == 0)
                {
                    startExpenseLedgerColumnIndex = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count() + 1;
                }
                foreach (string expenseLedgerName in expenseLedgerNames)
                {
                    // Each insert shifts existing columns at or after this index one place to the
                    // right. Any column position captured before the insert that lies at or beyond
                    // this index now refers to a different column.
                    salesWithInventorySpreadSheet.ActiveSheet.InsertColumn(startExpenseLedgerColumnIndex);
                    salesWithInventorySpreadSheet.ActiveSheet.Range[1, startExpenseLedgerColumnIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[1, (startExpenseLedgerColumnIndex - 1)].CellStyle;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[1, startExpenseLedgerColumnIndex].Value = "Expenses / Income";
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, startExpenseLedgerColumnIndex);
                    salesWithInventorySpreadSheet.ActiveSheet.Range[2, startExpenseLedgerColumnIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[2, (startExpenseLedgerColumnIndex - 1)].CellStyle;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[2, startExpenseLedgerColumnIndex].Value = expenseLedgerName;
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(2, startExpenseLedgerColumnIndex);
                    // The loop is 1-based and inclusive of usedRowCount, so every used row,
                    // headers included, gets the neighbour's style.
                    for (int rowIndex = 1; rowIndex <= usedRowCount; rowIndex++)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, startExpenseLedgerColumnIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, (startExpenseLedgerColumnIndex - 1)].CellStyle;
                    }
                    expenseLedgerIndexes[expenseLedgerName] = startExpenseLedgerColumnIndex;
                    startExpenseLedgerColumnIndex++;
                }
                return expenseLedgerIndexes;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while adding missing expense ledger columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Writes each entity in SalesWithInventoryEntities into consecutive sheet rows, starting
        /// at actualDataStartRow. It first finds every fixed field's column by its header text. Tax
        /// and expense amounts go to the columns named in the two maps passed in, which come from
        /// the AddMissing... methods. Nothing is written unless all 22 fixed headers are found.
        /// </summary>
        private void PopulateSalesWithInventoryFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes, Dictionary<string, int> expenseLedgersNamesAndIndexes)
        {
            try
            {
                // An empty sheet has no header row to search, so the method returns before
                // touching the shared column indexes.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Each index is reset to -1 so that a header missing from this sheet cannot keep a
                // column from an earlier call. The all-found check below relies on -1 meaning "not
                // found".
                voucherTypeColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                orderDateColumnIndex = -1;
                orderNumberColumnIndex = -1;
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
                hsnCodeColumnIndex = -1;
                referenceNumberColumnIndex = -1;
                // The header text is read from Rows[1] (the Rows array is zero-based, so this is
                // sheet row 2, where ledger names are also written). Columns[columnIndex] is
                // zero-based too, while Range is 1-based, hence the + 1. For example,
                // "Invoice_Date" in the third header cell gives columnIndex 2 and
                // invoiceDateColumnIndex 3.
                int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    // Matching is exact and case-sensitive on the displayed text. A header such as
                    // "Voucher Type" or "voucher_type" leaves the index at -1. If a header appears
                    // twice, the last occurrence wins.
                    if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        voucherTypeColumnIndex = columnIndex + 1;
                    }
                    else if ("Invoice_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                    }
                    else if ("Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = columnIndex + 1;
                    }
                    else if ("Order_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        orderDateColumnIndex = columnIndex + 1;
                    }
                    else if ("Order_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        orderNumberColumnIndex = columnIndex + 1;
                    }
                    else if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerGstInColumnIndex = columnIndex + 1;
                    }
                    else if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                    }
                    else if ("Buyer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        buyerNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Buyer_Address1".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        buyerAddress1ColumnIndex = columnIndex + 1;
                    }
                    else if ("Buyer_Address2".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        buyerAddress2ColumnIndex = columnIndex + 1;
                    }
                    else if ("Narration".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    else if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        salesLedgerNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = columnIndex + 1;
                    }
                    else if ("HSN_Code".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        hsnCodeColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = columnIndex + 1;
                    }
                    else if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        discountColumnIndex = columnIndex + 1;
                    }
                    else if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                    }
                    else if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                    else if ("Reference_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        referenceNumberColumnIndex = columnIndex + 1;
                    }
                }
                // All 22 fixed headers must be present. If any one is missing, the method writes
                // nothing and returns without an error.
                if (voucherTypeColumnIndex != -1 && invoiceDateColumnIndex != -1 && invoiceNumberColumnIndex != -1
                    && orderDateColumnIndex != -1 && orderNumberColumnIndex != -1 && customerNameColumnIndex != -1
                    && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1 && buyerNameColumnIndex != -1
                    && buyerAddress1ColumnIndex != -1 && buyerAddress2ColumnIndex != -1 && narrationColumnIndex != -1
                    && salesLedgerNameColumnIndex != -1 && inventoryNameColumnIndex != -1 && hsnCodeColumnIndex != -1
                    && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1 && inventoryUnitOfMeasurementColumnIndex != -1
                    && discountColumnIndex != -1 && inventoryAmountColumnIndex != -1 && totalColumnIndex != -1 && referenceNumberColumnIndex != -1)
                {
                    // Rows are filled in list order, one row per entity, with no gaps. The last
                    // row written is actualDataStartRow + entity count - 1.
                    int rowIndex = actualDataStartRow;
                    foreach (BusinessEntity.SalesWithInventoryEntity salesWithInventoryEntity in SalesWithInventoryEntities)
                    {
                        // The inventory name is passed through ProcessSpecialCharacters and stored
                        // back on the entity. The entity is changed, not just the cell text, so
                        // later users of SalesWithInventoryEntities see the processed name.
                        salesWithInventoryEntity.InventoryName = stringUtility.ProcessSpecialCharacters(salesWithInventoryEntity.InventoryName);

                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, voucherTypeColumnIndex].Value = salesWithInventoryEntity.VoucherType ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherTypeColumnIndex);
                        // Dates are written as text formatted dd-MMM-yy: day, abbreviated month
                        // name in the current culture, then a two-digit year. This is the same
                        // format GenerateSheetToImportData uses.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].Value = salesWithInventoryEntity.InvoiceDate.ToString("dd-MMM-yy") ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].Value = salesWithInventoryEntity.InvoiceNumber ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, orderDateColumnIndex].Value = salesWithInventoryEntity.OrderDate.ToString("dd-MMM-yy") ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, orderDateColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, orderNumberColumnIndex].Value = salesWithInventoryEntity.OrderId ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, orderNumberColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = salesWithInventoryEntity.CustomerName ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = salesWithInventoryEntity.CustomerGstIn ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = salesWithInventoryEntity.PlaceOfSupply ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, buyerNameColumnIndex].Value = salesWithInventoryEntity.BuyerName ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, buyerNameColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, buyerAddress1ColumnIndex].Value = salesWithInventoryEntity.BuyerAddress1 ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, buyerAddress1ColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, buyerAddress2ColumnIndex].Value = salesWithInventoryEntity.BuyerAddress2 ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, buyerAddress2ColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = salesWithInventoryEntity.Narration ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, referenceNumberColumnIndex].Value = salesWithInventoryEntity.ReferenceNumber ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, referenceNumberColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].Value = salesWithInventoryEntity.SalesLedgerName ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesLedgerNameColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value = salesWithInventoryEntity.InventoryName ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].Value = salesWithInventoryEntity.HsnCode ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, hsnCodeColumnIndex);
                        // Numeric fields go into the cell as their ToString text under the current
                        // culture. They are not stored as typed numbers.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].Value = salesWithInventoryEntity.InventoryQty.ToString() ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryQtyColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].Value = salesWithInventoryEntity.InventoryRate.ToString() ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryRateColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = salesWithInventoryEntity.UnitOfMeasurement ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].Value = salesWithInventoryEntity.Discount.ToString() ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, discountColumnIndex);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = salesWithInventoryEntity.InventoryAmount.ToString() ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                        // A null TaxEntities is treated as an empty list, so an entity with no
                        // taxes simply leaves every tax ledger column blank on its row.
                        foreach (BusinessEntity.QuickBooks.TaxEntity taxEntity in salesWithInventoryEntity.TaxEntities ?? Enumerable.Empty<BusinessEntity.QuickBooks.TaxEntity>())
                        {
                            // The map indexer throws KeyNotFoundException for a tax name that is
                            // not a key. That aborts the fill part-way, and the catch below logs
                            // the error and rethrows it.
                            int columnIndex = taxLedgersNamesAndIndexes[taxEntity.TaxName];
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = taxEntity.TaxAmount.ToString() ?? string.Empty;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                        // ExpenseEntities is enumerated directly, with no empty fallback. The
                        // indexer below throws for an expense ledger name that is missing from the
                        // map.
                        foreach (BusinessEntity.ExpenseEntity expenseEntity in salesWithInventoryEntity.ExpenseEntities)
                        {
                            int columnIndex = expenseLedgersNamesAndIndexes[expenseEntity.ExpenseLedgerName];
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = expenseEntity.ExpenseAmount.ToString() ?? string.Empty;
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                        // Total is written after the ledger amounts but sits in its own
                        // header-located column, so the order of writes does not affect placement.
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = salesWithInventoryEntity.TotalAmount.ToString() ?? string.Empty;
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

                        rowIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating sales with inventory from imported data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Writes every entity to a CSV file under AppDataFolder\Import and returns the full path
        /// of that file. The column layout comes from GenerateDataTable, so every ledger name
        /// assigned below already exists as a column. A missing column would make the DataRow
        /// indexer throw.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                DataTable dataTable = GenerateDataTable();
                foreach (BusinessEntity.SalesWithInventoryEntity salesWithInventoryEntity in SalesWithInventoryEntities)
                {
                    DataRow dataRow = dataTable.NewRow();
                    // The key here is "VoucherType", not the sheet header "Voucher_Type". It must
                    // match the name added in GenerateDataTable or the indexer throws.
                    dataRow["VoucherType"] = salesWithInventoryEntity.VoucherType;
                    // The date columns are strings, so the dd-MMM-yy text is exported as written.
                    dataRow["Invoice_Date"] = salesWithInventoryEntity.InvoiceDate.ToString("dd-MMM-yy");
                    dataRow["Invoice_Number"] = salesWithInventoryEntity.InvoiceNumber;
                    dataRow["Order_Date"] = salesWithInventoryEntity.OrderDate.ToString("dd-MMM-yy");
                    dataRow["Order_Number"] = salesWithInventoryEntity.OrderId;
                    dataRow["Customer_Name"] = salesWithInventoryEntity.CustomerName;
                    dataRow["Customer_GSTIN"] = salesWithInventoryEntity.CustomerGstIn;
                    dataRow["Place_of_Supply"] = salesWithInventoryEntity.PlaceOfSupply;
                    dataRow["Buyer_Name"] = salesWithInventoryEntity.BuyerName;
                    dataRow["Buyer_Address1"] = salesWithInventoryEntity.BuyerAddress1;
                    dataRow["Buyer_Address2"] = salesWithInventoryEntity.BuyerAddress2;
                    dataRow["Narration"] = salesWithInventoryEntity.Narration;
                    dataRow["Sales_Ledger_Name"] = salesWithInventoryEntity.SalesLedgerName;
                    dataRow["Inventory_Name"] = salesWithInventoryEntity.InventoryName;
                    dataRow["HSN_Code"] = salesWithInventoryEntity.HsnCode;
                    // Numeric values are assigned into string-typed columns, and the DataTable
                    // converts them to text on assignment.
                    dataRow["Inventory_Qty"] = salesWithInventoryEntity.InventoryQty;
                    dataRow["Inventory_Rate"] = salesWithInventoryEntity.InventoryRate;
                    dataRow["Inventory_UOM"] = salesWithInventoryEntity.UnitOfMeasurement;
                    dataRow["Discount"] = salesWithInventoryEntity.Discount;
                    dataRow["Inventory_Amount"] = salesWithInventoryEntity.InventoryAmount;
                    // Each expense amount goes into the column named after its ledger. A tax whose
                    // name equals an expense ledger name shares that column, and the tax loop
                    // below runs later, so its value overwrites the expense amount.
                    foreach (BusinessEntity.ExpenseEntity expenseEntity in salesWithInventoryEntity.ExpenseEntities)
                    {
                        dataRow[expenseEntity.ExpenseLedgerName] = expenseEntity.ExpenseAmount.ToString() ?? string.Empty;
                    }
                    // A null TaxEntities adds no tax cells, so that row's tax columns stay DBNull
                    // and export as empty.
                    foreach (BusinessEntity.QuickBooks.TaxEntity taxEntity in salesWithInventoryEntity.TaxEntities ?? Enumerable.Empty<BusinessEntity.QuickBooks.TaxEntity>())
                    {
                        dataRow[taxEntity.TaxName] = taxEntity.TaxAmount.ToString() ?? string.Empty;
                    }
                    dataRow["Total"] = salesWithInventoryEntity.TotalAmount.ToString() ?? string.Empty;
                    dataTable.Rows.Add(dataRow);
                }
                string directoryPath = Path.Combine(AppDataFolder, "Import");
                // The timestamp has one-second resolution, so two exports within the same second
                // produce the same file name.
                string fileName = $"SalesWithInventory_{DateTime.Now.ToString("ddMMyyyy_HHmmss")}.csv";
                // Despite its name, directoryPath now holds the full file path. That path is both
                // where Export writes the file and the method's return value.
                directoryPath = Path.Combine(directoryPath, fileName);
                uiHelper.Export(directoryPath, dataTable);
                return directoryPath;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while generating sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Builds the export schema with every column typed as string. The order is the fixed field
        /// columns, then "Misc Expense" and "Income", then each distinct expense ledger name in
        /// first-seen order across all entities, then each distinct tax name, and "Total" last.
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("VoucherType", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Invoice_Date", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Invoice_Number", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Order_Date", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Order_Number", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Customer_Name", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Customer_GSTIN", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Place_of_Supply", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Buyer_Name", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Buyer_Address1", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Buyer_Address2", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Narration", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Sales_Ledger_Name", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Inventory_Name", typeof(string)));
                dataTable.Columns.Add(new DataColumn("HSN_Code", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Inventory_Qty", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Inventory_Rate", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Inventory_UOM", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Discount", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Inventory_Amount", typeof(string)));
                // These two columns are always present, even when no entity has an expense ledger
                // with either name. In that case they export empty.
                dataTable.Columns.Add(new DataColumn("Misc Expense", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Income", typeof(string)));
                foreach (BusinessEntity.SalesWithInventoryEntity salesWithInventoryEntity in SalesWithInventoryEntities)
                {
                    // DataColumnCollection.Add throws on a duplicate name, so the Contains check
                    // is what keeps this loop from failing. For example, three entities that all
                    // carry "Freight" add only one Freight column.
                    foreach (BusinessEntity.ExpenseEntity expenseEntity in salesWithInventoryEntity.ExpenseEntities)
                    {
                        if (!dataTable.Columns.Contains(expenseEntity.ExpenseLedgerName))
                        {
                            dataTable.Columns.Add(new DataColumn(expenseEntity.ExpenseLedgerName, typeof(string)));
                        }
                    }
                }
                foreach (BusinessEntity.SalesWithInventoryEntity salesWithInventoryEntity in SalesWithInventoryEntities)
                {
                    // Any name already present, whether fixed, "Misc Expense", "Income" or an
                    // expense ledger, is reused instead of added. A tax and an expense ledger with
                    // the same name therefore share one column.
                    foreach (BusinessEntity.QuickBooks.TaxEntity taxEntity in salesWithInventoryEntity.TaxEntities ?? Enumerable.Empty<BusinessEntity.QuickBooks.TaxEntity>())
                    {
                        if (!dataTable.Columns.Contains(taxEntity.TaxName))
                        {
                            dataTable.Columns.Add(new DataColumn(taxEntity.TaxName, typeof(string)));
                        }
                    }
                }
                // Added last so the total is the final CSV column, after every ledger column.
                dataTable.Columns.Add(new DataColumn("Total", typeof(string)));
                return dataTable;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while generating data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Applies the "0.00" number format to the rate and discount columns, and to every column
        /// from Inventory_Amount through Total. Header positions are looked up again first, using
        /// the same zero-based Rows and Columns arrays plus 1 as in
        /// PopulateSalesWithInventoryFromImportedData.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                // The row bound here is the grid's RowCount rather than the used range. The loops
                // below stop before this value, because they use < rather than <=.
                int usedRowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int totalColumns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // These are independent if statements and the indexes are not reset first. A
                // header absent from this sheet leaves its field at whatever value an earlier call
                // gave it, which may be -1.
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = (columnIndex + 1);
                    }
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = (columnIndex + 1);
                    }
                    if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = (columnIndex + 1);
                    }
                    if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = (columnIndex + 1);
                    }
                    if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        discountColumnIndex = (columnIndex + 1);
                    }
                }
                if (inventoryRateColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < usedRowCount; rowIndex++)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].NumberFormat = "0.00";
                    }
                }
                if (discountColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < usedRowCount; rowIndex++)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].NumberFormat = "0.00";
                    }
                }
                // The span from Inventory_Amount to Total includes any ledger columns between
                // them. For example, with Inventory_Amount at column 20 and Total at 25, columns
                // 20 through 25 (six in all) are formatted. If Total lies left of
                // Inventory_Amount, the inner loop runs zero times.
                if (inventoryAmountColumnIndex != -1 && totalColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < usedRowCount; rowIndex++)
                    {
                        for (int columnIndex = inventoryAmountColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting number format. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        /// <summary>
        /// Attaches the form's handlers to the active grid, sheet and copy-paste events. Each +=
        /// adds another subscription, so calling this twice on the same grid makes every handler
        /// run twice per event. Handlers are bound to the ActiveGrid and ActiveSheet present at
        /// call time.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                salesWithInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                salesWithInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                salesWithInventorySpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                salesWithInventorySpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                salesWithInventorySpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                salesWithInventorySpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                // ColumnsInserted fires on the grid model, so the column inserts made by the
                // AddMissing... methods after this point also raise it.
                salesWithInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting read only columns in sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
