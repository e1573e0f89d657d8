/*
 * When the spreadsheet control finishes loading a workbook, the code selects the first sheet and
 * runs grid setup. It then either fills that sheet with the sales-with-inventory-with-batch
 * entities held by the form or, when the grid has too few rows, writes the same entities to a CSV
 * file and offers to open it. Before filling the sheet it makes sure a column exists for every tax
 * and expense ledger the entities name. A ledger column has the group text "Duties and Taxes" or
 * "Expenses / Income" in the first row and the ledger name in the second row, and new ones are
 * inserted just after the last tax column. The fixed columns are then found by their second-row
 * header text, their 1-based positions are kept in shared form fields, and each entity is written
 * to one row. The helpers log and rethrow, so every failure ends up in the load handler, which
 * logs it again and shows it to the user.
 */
using BusinessEntity;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader;
using Syncfusion.WinForms.Controls;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.Input;
using Syncfusion.WinForms.Input.Enums;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid;

namespace JaldeTix
{
    public partial class SalesWithInventoryWithBatchForm : Form
    {

        /// <summary>
        /// Nothing is rethrown from this handler. Each helper below logs and rethrows, so this
        /// catch is where those errors stop and become visible to the user.
        /// </summary>
        private void salesWithInventoryWithBatchSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args) {
            try
            {
                if (salesWithInventoryWithBatchSpreadSheet.Workbook != null && salesWithInventoryWithBatchSpreadSheet.Workbook.Worksheets != null && salesWithInventoryWithBatchSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // Every helper below reads and writes ActiveSheet and ActiveGrid rather than a
                    // sheet named explicitly, so the first worksheet must be made active before
                    // any of them runs.
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet = salesWithInventoryWithBatchSpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }

                // Setup and data loading run only when the grid collection holds at least one
                // grid.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // The setup calls come before LoadSalesWithInventoryWithBatchEntities, so
                    // entity data is written only after these calls have run against the same
                    // active sheet.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    LoadSalesWithInventoryWithBatchEntities();
                }
            }
            catch (Exception ex)
            {
                // ExceptionUtility supplies the detail text of whatever a helper rethrew. The same
                // text goes both to the log and to the message shown on screen.
                string exceptionMessage = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Get the last tax column which is probably cess
        /// </summary>
        /// <returns>Last tax ledger name index</returns>
        private int GetLastTaxLedgerIndex() {
            try
            {
                // -1 comes back unchanged only when the used range has no rows. Otherwise the
                // value is always adjusted by the final +1.
                int lastTaxLedgerIndex = -1;
                if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastTaxLedgerIndex;
                }

                // Only columns inside the used range are scanned, so a label placed beyond it is
                // never seen.
                int columnCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    // Rows[0] is the first sheet row, which holds the group labels. Because every
                    // match overwrites the previous one, the result tracks the rightmost "Duties
                    // and Taxes" column, not the first.
                    if ("Duties and Taxes" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        // columnIndex is 0-based while Range and InsertColumn positions are
                        // 1-based, so the +1 converts to the sheet's column number.
                        lastTaxLedgerIndex = columnIndex + 1;
                    }
                }
                // The extra +1 points one column past the last tax column, which is where new
                // ledger columns are inserted. Example: labels in 0-based columns 5 and 6 leave
                // lastTaxLedgerIndex at 7, so the method returns 8 and a new column goes at
                // 1-based column 8, just right of tax column 7.
                return lastTaxLedgerIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace, so the load handler's message still
                // shows where the failure happened.
                throw;
            }
        }

        /// <summary>
        /// Maps ledger name to its 1-based column for every column labelled with either group text.
        /// It is called again after columns are inserted, so each call reflects the layout at that
        /// moment.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet() {
            try
            {
                Dictionary<string, int> taxLedgersNamesAndIndexes = new Dictionary<string, int>();

                if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxLedgersNamesAndIndexes;
                }

                // The number of columns comes from the used range of the sheet, the same bound the
                // other scans use.
                int columnCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Duties and Taxes" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText) ||
                        "Expenses / Income" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        // The key is the ledger name in the second row (Rows[1]). If two ledger
                        // columns carry the same name, the later column overwrites the earlier
                        // entry. Example: "Expenses / Income" over "Freight" in 0-based column 10
                        // stores Freight → 11.
                        taxLedgersNamesAndIndexes[salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText] = i + 1;
                    }
                }

                return taxLedgersNamesAndIndexes;
            }
            catch (Exception ex)
            {
                // The failure is logged and rethrown so the caller's flow stops rather than
                // working with an incomplete column map.
                _logger.Error("Excetpion while lgetting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Decides between writing the entities into the loaded sheet and exporting them as a CSV
        /// file. With a null or empty entity list it does nothing at all.
        /// </summary>
        private void LoadSalesWithInventoryWithBatchEntities() {
            try
            {

                if (SalesWithInventoryWithBatchEntities != null && SalesWithInventoryWithBatchEntities.Any())
                {
                    // The sheet is filled only when the grid has more rows than there are
                    // entities. Example: 50 entities and a grid of 40 rows go to the CSV export
                    // instead.
                    if (SalesWithInventoryWithBatchEntities.Count < salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount)
                    {
                        _logger.Info("Start importing the sales with inventory data.");
                        // Tax ledgers are added before expense ledgers. Both calls insert at
                        // GetLastTaxLedgerIndex, which looks only at "Duties and Taxes" labels, so
                        // expense columns go directly after all tax columns, including those just
                        // added, and no tax column shifts.
                        Dictionary<string, int> missingTaxLedgerColumnsAndIndexes = AddMissingTaxLedgerColumns(GetMissingTaxLedgerColumns(), "Duties and Taxes");
                        // Expense ledgers get their columns after the tax columns in the same way.
                        AddMissingTaxLedgerColumns(SalesWithInventoryWithBatchEntities.SelectMany(s => s.ExpenseEntities).Select(e => e.ExpenseLedgerName).Distinct().Except(GetTaxColumnsInSheet().Keys).ToList(), "Expenses / Income");
                        // The sheet is scanned again after both inserts. Its entries overwrite
                        // those returned by the first insert, so the final map holds current
                        // positions for every tax and expense column, old and new alike.
                        Dictionary<string, int> allTaxColumns = GetTaxColumnsInSheet();
                        foreach (string key in allTaxColumns.Keys)
                        {
                            missingTaxLedgerColumnsAndIndexes[key] = allTaxColumns[key];
                        }
                        // The merged map is the only lookup the writer uses for tax and expense
                        // amounts, so every ledger name an entity uses must be present in it.
                        PopulateSalesWithInventoryWithBatchFromImportedData(missingTaxLedgerColumnsAndIndexes);
                    }
                    else
                    {
                        // Fallback when the grid is too small: the entities go to a CSV file
                        // instead of the sheet.
                        string exportedFilePath = GenerateSheetToImportData();
                        if (MessageBox.Show("Sales With Inventory Import Sheet is successfully created at " + exportedFilePath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            // Passing a file path to Process.Start opens the file with whatever
                            // program the system associates with its extension.
                            System.Diagnostics.Process.Start(exportedFilePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while loading sales with inventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns each tax name that appears in some entity but has no column yet. Each name
        /// appears once, in the order it is first met. Null entities, null tax lists, null entries
        /// and blank names are skipped. Names from both groups count as existing, so a tax name
        /// equal to an existing expense column name is not added.
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns() {
            try
            {
                // The existing names are read once, before the loop, since this method only
                // collects names and changes nothing in the sheet.
                List<string> existingTaxLedgerNames = GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingTaxLedgers = new List<string>();
                foreach (SalesWithInventoryWithBatchEntity salesWithInventoryWithBatchEntity in SalesWithInventoryWithBatchEntities)
                {
                    if (salesWithInventoryWithBatchEntity != null && salesWithInventoryWithBatchEntity.TaxEntities != null && salesWithInventoryWithBatchEntity.TaxEntities.Any())
                    {
                        foreach (TaxEntity taxEntity in salesWithInventoryWithBatchEntity.TaxEntities)
                        {
                            // Checking missingTaxLedgers as well keeps a name that repeats across
                            // entities from being inserted twice.
                            if (taxEntity != null && !string.IsNullOrWhiteSpace(taxEntity.TaxName) && !existingTaxLedgerNames.Contains(taxEntity.TaxName) && !missingTaxLedgers.Contains(taxEntity.TaxName))
                            {
                                missingTaxLedgers.Add(taxEntity.TaxName);
                            }
                        }
                    }
                }
                return missingTaxLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing tax ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adding missing ledgers of the ledger group and returning the addedd temporary ledger name and their respective column index in sheet
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns(List<string> missingTaxLedgerColumns, string ledgerGroup) {
            // An empty list inserts nothing and returns an empty map. Example: if
            // GetLastTaxLedgerIndex returns 8 and the list is A then B, A lands in column 8 and B
            // in column 9, keeping list order, and the map returned is A→8, B→9.
            try
            {
                Dictionary<string, int> missingLedgerNamesAndIndexes = new Dictionary<string, int>();
                // The row count is read before any insert. It bounds the style-copy loop below and
                // is not changed by inserting columns.
                int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return missingLedgerNamesAndIndexes;
                }
                // The insert point is computed once. The loop then advances by one column per
                // name, so the new columns stay side by side.
                int columnIndex = GetLastTaxLedgerIndex();
                foreach (string ledgerName in missingTaxLedgerColumns)
                {
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.InsertColumn(columnIndex);
                    // Range rows 1 and 2 are the same header rows that the scans read as Rows[0]
                    // and Rows[1]. Each header cell takes the style of the cell to its left before
                    // its text is set.
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, columnIndex].CellStyle = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, (columnIndex - 1)].CellStyle;
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, columnIndex].Value = ledgerGroup;
                    // InvalidateCell makes the grid redraw that cell so the new header text shows
                    // at once.
                    salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, columnIndex].CellStyle = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, (columnIndex - 1)].CellStyle;
                    salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, columnIndex].Value = ledgerName;
                    salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(2, columnIndex);

                    // Copying the left neighbour's style for every used row gives the new column
                    // the same look and number format as the column beside it.
                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].CellStyle = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, (columnIndex - 1)].CellStyle;
                    }

                    // The returned position is the column where the name was actually written,
                    // counted after the earlier inserts of this same call.
                    missingLedgerNamesAndIndexes[ledgerName] = columnIndex;
                    // The next name goes one column further right, so the list order is kept
                    // across the inserted columns.
                    columnIndex++;
                }
                return missingLedgerNamesAndIndexes;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// First finds the fixed columns by header text, then writes one row per entity plus its
        /// ledger amounts.
        /// </summary>
        private void PopulateSalesWithInventoryWithBatchFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes) {
            try
            {
                int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return;
                }

                // These positions are form fields, so each is reset to -1 before scanning.
                // Otherwise a position left over from an earlier load could pass the completeness
                // check below.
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
                hsnCodeColumnIndex = -1;
                mfgDateColumnIndex = -1;
                expDateColumnIndex = -1;
                batchNumberColumnIndex = -1;
                godownNameColumnIndex = -1;

                int columnCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Each second-row cell is compared by exact text. The else-if chain lets one cell
                // set at most one field. If a header text repeats, the rightmost column wins.
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Voucher_Type" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        voucherTypeColumnIndex = i + 1;
                    }
                    else if ("Invoice_Date" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = i + 1;
                    }
                    else if ("Invoice_Number" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceNumberColumnIndex = i + 1;
                    }
                    else if ("Customer_Name" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = i + 1;
                    }
                    else if ("Customer_GSTIN" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerGstInColumnIndex = i + 1;
                    }
                    else if ("Place_of_Supply" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
                    }
                    else if ("Buyer_Name" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        buyerNameColumnIndex = i + 1;
                    }
                    else if ("Buyer_Address1" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        buyerAddress1ColumnIndex = i + 1;
                    }
                    else if ("Buyer_Address2" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        buyerAddress2ColumnIndex = i + 1;
                    }
                    else if ("Narration" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                    else if ("Sales_Ledger_Name" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        salesLedgerNameColumnIndex = i + 1;
                    }
                    else if ("Inventory_Name" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = i + 1;
                    }
                    else if ("Inventory_Qty" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                    }
                    else if ("Inventory_Rate" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                    }
                    else if ("Inventory_UOM" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = i + 1;
                    }
                    else if ("Discount" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = i + 1;
                    }
                    else if ("Inventory_Amount" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                    else if ("Total" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }
                    else if ("HSN_Code" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        hsnCodeColumnIndex = i + 1;
                    }
                    else if ("Batch_Number" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        batchNumberColumnIndex = i + 1;
                    }
                    else if ("Godown_Name" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        godownNameColumnIndex = i + 1;
                    }
                    else if ("Expiry_Date" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        expDateColumnIndex = i + 1;
                    }
                    else if ("Mfg_Date" == (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        mfgDateColumnIndex = i + 1;
                    }
                }

                // All 23 fixed columns must be found. If any is missing, the method returns
                // without writing anything and without logging or raising an error.
                if (voucherTypeColumnIndex != -1 && invoiceDateColumnIndex != -1 && invoiceNumberColumnIndex != -1 &&
                    customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1 && buyerNameColumnIndex != -1 &&
                    buyerAddress1ColumnIndex != -1 && buyerAddress2ColumnIndex != -1 && narrationColumnIndex != -1 && salesLedgerNameColumnIndex != -1 &&
                    inventoryNameColumnIndex != -1 && hsnCodeColumnIndex != -1 && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1 &&
                    inventoryUnitOfMeasurementColumnIndex != -1 && discountColumnIndex != -1 && inventoryAmountColumnIndex != -1 && totalColumnIndex != -1 &&
                    mfgDateColumnIndex != -1 && expDateColumnIndex != -1 && batchNumberColumnIndex != -1 && godownNameColumnIndex != -1) {
                    // Writing begins at 1-based row 3, just under the two header rows, and each
                    // invoice line takes the next row.
                    int rowIndex = actualDataStartRow;

                    // totalRows only feeds the progress log line; it does not limit the loop.
                    int totalRows = 0;
                    if (SalesWithInventoryWithBatchEntities != null && SalesWithInventoryWithBatchEntities.Count > 0)
                    {
                        totalRows = SalesWithInventoryWithBatchEntities.Count;
                    }

                    int quickBookSalesWithInventoryWithBatchCount = 1;
                    // The caller reaches this point only with a non-empty list, so the loop always
                    // writes at least one row.
                    foreach (SalesWithInventoryWithBatchEntity salesWithInventoryWithBatchEntity in SalesWithInventoryWithBatchEntities)
                    {
                        _logger.Info(string.Format("Start writing data for row {0} out of {1}", quickBookSalesWithInventoryWithBatchCount, totalRows));
                        // Each cell write is followed by InvalidateCell so the grid repaints it.
                        // Null text fields become empty cells rather than leaving old content.
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, voucherTypeColumnIndex].Value = salesWithInventoryWithBatchEntity.VoucherType ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherTypeColumnIndex);
                        // Dates are written as text in the form day, three-letter month, two-digit
                        // year, the same format the CSV export uses.
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].Value = salesWithInventoryWithBatchEntity.InvoiceDate.ToString("dd-MMM-yy") ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].Value = salesWithInventoryWithBatchEntity.InvoiceNumber ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = salesWithInventoryWithBatchEntity.CustomerName ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = salesWithInventoryWithBatchEntity.CustomerGstIn ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = salesWithInventoryWithBatchEntity.PlaceOfSupply ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, buyerNameColumnIndex].Value = salesWithInventoryWithBatchEntity.BuyerName ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, buyerNameColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, buyerAddress1ColumnIndex].Value = salesWithInventoryWithBatchEntity.BuyerAddress1 ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, buyerAddress1ColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, buyerAddress2ColumnIndex].Value = salesWithInventoryWithBatchEntity.BuyerAddress2 ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, buyerAddress2ColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = salesWithInventoryWithBatchEntity.Narration ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].Value = salesWithInventoryWithBatchEntity.SalesLedgerName ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesLedgerNameColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value = salesWithInventoryWithBatchEntity.InventoryName ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].Value = salesWithInventoryWithBatchEntity.HsnCode ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, hsnCodeColumnIndex);
                        // Numbers are written as the text of ToString, so they follow the current
                        // culture's formatting.
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].Value = salesWithInventoryWithBatchEntity.InventoryQty.ToString() ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryQtyColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].Value = salesWithInventoryWithBatchEntity.InventoryRate.ToString() ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryRateColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = salesWithInventoryWithBatchEntity.UnitOfMeasurement ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].Value = salesWithInventoryWithBatchEntity.Discount.ToString() ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, discountColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = salesWithInventoryWithBatchEntity.InventoryAmount.ToString() ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, batchNumberColumnIndex].Value = salesWithInventoryWithBatchEntity.BatchNumber ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, batchNumberColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, godownNameColumnIndex].Value = salesWithInventoryWithBatchEntity.GodownName ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, godownNameColumnIndex);
                        // Manufacturing and expiry dates are optional. An absent value writes an
                        // empty string so the cell is cleared.
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, mfgDateColumnIndex].Value = salesWithInventoryWithBatchEntity.MfgDate.HasValue ? salesWithInventoryWithBatchEntity.MfgDate.Value.ToString("dd-MMM-yy") : string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, mfgDateColumnIndex);
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, expDateColumnIndex].Value = salesWithInventoryWithBatchEntity.ExpiryDate.HasValue ? salesWithInventoryWithBatchEntity.ExpiryDate.Value.ToString("dd-MMM-yy") : string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, expDateColumnIndex);

                        // Every tax name must be a key in the map, or the lookup throws
                        // KeyNotFoundException, which aborts the whole load. A null TaxEntities
                        // list writes no tax.
                        foreach (TaxEntity taxEntity in salesWithInventoryWithBatchEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                        {
                            // The column comes from the merged map, which includes ledger columns
                            // inserted during this load.
                            int taxLedgerColumnIndex = taxLedgersNamesAndIndexes[taxEntity.TaxName];
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, taxLedgerColumnIndex].Value = taxEntity.TaxAmount.ToString() ?? string.Empty;
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, taxLedgerColumnIndex);
                        }

                        // Expense amounts use the same map, which also holds the "Expenses /
                        // Income" columns. A ledger name with no entry throws KeyNotFoundException
                        // and aborts the load.
                        foreach (ExpenseEntity expenseEntity in salesWithInventoryWithBatchEntity.ExpenseEntities)
                        {
                            int expenseLedgerColumnIndex = taxLedgersNamesAndIndexes[expenseEntity.ExpenseLedgerName];
                            salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, expenseLedgerColumnIndex].Value = expenseEntity.ExpenseAmount.ToString();
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, expenseLedgerColumnIndex);
                        }

                        // The total goes in last, after the ledger columns for this row have been
                        // filled.
                        salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = salesWithInventoryWithBatchEntity.TotalAmount.ToString() ?? string.Empty;
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        // The row and the log counter advance together, one per entity, so entity
                        // n lands n-1 rows below the first data row.
                        rowIndex++;
                        quickBookSalesWithInventoryWithBatchCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales with inventory from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds a DataTable with one row per entity, writes it as a CSV file in the Import folder
        /// under AppDataFolder, and returns the file's full path for the prompt shown by the
        /// caller.
        /// </summary>
        private string GenerateSheetToImportData() {

            try
            {
                /// Create a new DataTable.
                System.Data.DataTable table = GenerateDataTable();

                foreach (SalesWithInventoryWithBatchEntity SalesWithInventoryWithBatchEntity in SalesWithInventoryWithBatchEntities)
                {
                    DataRow dataTableRow = table.NewRow();
                    // Column keys must match the names of the columns in the table from
                    // GenerateDataTable; DataRow throws an ArgumentException for an unknown
                    // column. This key is "VoucherType", unlike the sheet header "Voucher_Type".
                    dataTableRow["VoucherType"] = SalesWithInventoryWithBatchEntity.VoucherType;
                    // Same date text format as the sheet writer, so both outputs show dates alike.
                    dataTableRow["Invoice_Date"] = SalesWithInventoryWithBatchEntity.InvoiceDate.ToString("dd-MMM-yy");
                    dataTableRow["Invoice_Number"] = SalesWithInventoryWithBatchEntity.InvoiceNumber;
                    dataTableRow["Customer_Name"] = SalesWithInventoryWithBatchEntity.CustomerName;
                    dataTableRow["Customer_GSTIN"] = SalesWithInventoryWithBatchEntity.CustomerGstIn;
                    dataTableRow["Place_of_Supply"] = SalesWithInventoryWithBatchEntity.PlaceOfSupply;
                    dataTableRow["Buyer_Name"] = SalesWithInventoryWithBatchEntity.BuyerName;
                    dataTableRow["Buyer_Address1"] = SalesWithInventoryWithBatchEntity.BuyerAddress1;
                    dataTableRow["Buyer_Address2"] = SalesWithInventoryWithBatchEntity.BuyerAddress2;
                    dataTableRow["Narration"] = SalesWithInventoryWithBatchEntity.Narration;
                    dataTableRow["Sales_Ledger_Name"] = SalesWithInventoryWithBatchEntity.SalesLedgerName;
                    dataTableRow["Inventory_Name"] = SalesWithInventoryWithBatchEntity.InventoryName;
                    dataTableRow["HSN_Code"] = SalesWithInventoryWithBatchEntity.HsnCode;
                    // Quantity, rate, discount and amount are stored as values rather than text,
                    // unlike the sheet writer, which writes their ToString output.
                    dataTableRow["Inventory_Qty"] = SalesWithInventoryWithBatchEntity.InventoryQty;
                    dataTableRow["Inventory_Rate"] = SalesWithInventoryWithBatchEntity.InventoryRate;
                    dataTableRow["Inventory_UOM"] = SalesWithInventoryWithBatchEntity.UnitOfMeasurement;
                    // A missing manufacturing or expiry date becomes an empty string rather than a
                    // null cell.
                    dataTableRow["Mfg_Date"] = SalesWithInventoryWithBatchEntity.MfgDate.HasValue ? SalesWithInventoryWithBatchEntity.MfgDate.Value.ToString("dd-MMM-yy") : string.Empty;
                    dataTableRow["Expiry_Date"] = SalesWithInventoryWithBatchEntity.ExpiryDate.HasValue ? SalesWithInventoryWithBatchEntity.ExpiryDate.Value.ToString("dd-MMM-yy") : string.Empty;
                    dataTableRow["Batch_Number"] = SalesWithInventoryWithBatchEntity.BatchNumber;
                    dataTableRow["Godown_Name"] = SalesWithInventoryWithBatchEntity.GodownName;
                    dataTableRow["Discount"] = SalesWithInventoryWithBatchEntity.Discount;
                    dataTableRow["Inventory_Amount"] = SalesWithInventoryWithBatchEntity.InventoryAmount;
                    // Each tax and expense ledger name is used as a column name, so GenerateDataTable
                    // must already hold a column for every one that appears in the entities.
                    foreach (TaxEntity taxEntity in SalesWithInventoryWithBatchEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                    {
                        dataTableRow[taxEntity.TaxName] = taxEntity.TaxAmount.ToString() ?? string.Empty;
                    }
                    foreach (ExpenseEntity expenseEntity in SalesWithInventoryWithBatchEntity.ExpenseEntities)
                    {
                        // Expense amounts share the table row with tax amounts, keyed by ledger
                        // name, so a name used by both groups would write to the same column.
                        dataTableRow[expenseEntity.ExpenseLedgerName] = expenseEntity.ExpenseAmount.ToString();
                    }
                    // The total is set after the ledger amounts, just before the row is added to
                    // the table.
                    dataTableRow["Total"] = SalesWithInventoryWithBatchEntity.TotalAmount.ToString() ?? string.Empty;
                    table.Rows.Add(dataTableRow);
                }

                // Create a CSV File and export it to AppData/Import folder.
                string exportPath = Path.Combine(AppDataFolder, "Import");
                // The file name carries the local time to the second. Two exports within the same
                // second therefore produce the same path.
                string fileName = "SalesWithInventoryWithBatch_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                exportPath = Path.Combine(exportPath, fileName);
                // uiHelper.Export writes the table to that path. The same path is returned so the
                // caller can name it in the prompt and open it.
                uiHelper.Export(exportPath, table);

                return exportPath;
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown; the load handler then shows it, and no path is
                // returned.
                _logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

    }
}
