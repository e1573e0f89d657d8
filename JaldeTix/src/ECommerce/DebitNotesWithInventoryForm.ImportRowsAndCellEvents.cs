/*
 * Moves debit-note-with-inventory entity data between the form's DebitNotesWithInventoryEntities
 * list and its spreadsheet, and sets up how the sheet behaves while the user edits it.
 * GenerateSheetToImportData flattens the entities into a DataTable and exports it as a CSV,
 * returning the file path. PopulateDebitNotesWithInventoryFromImportedData finds each fixed column
 * by its header text and writes the entities into the active sheet; tax and expense columns are
 * located through dictionaries passed in by the caller. The column-index fields are shared state:
 * the populate method resets and fills them, and SetNumberFormat refreshes some of them and reads
 * them. SetCellEvents attaches the handlers that lock Status columns against editing, copy a row-1
 * label into inserted columns, and add rows near the bottom while scrolling; the handlers show
 * errors to the user, while the other methods log and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using ThreadState = System.Threading.ThreadState;
using log4net;
using Utility;
using System.Data;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using QuickBooksBusinessLayer;
using BusinessLayer;

namespace JaldeTix.ECommerce
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Builds one DataTable row per entity in DebitNotesWithInventoryEntities, in list order,
        /// and passes the table to uiHelper.Export. The value returned is the full file path,
        /// because folderPath holds the file name after the second Path.Combine.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                // GenerateDataTable supplies the columns. Every name written below, including each
                // expense ledger name and tax name, must already exist as a column, because
                // DataRow's string indexer throws ArgumentException for an unknown column; the
                // catch logs that exception and rethrows it.
                DataTable dataTable = GenerateDataTable();
                foreach (var item in DebitNotesWithInventoryEntities)
                {
                    DataRow dataRow = dataTable.NewRow();
                    dataRow["VoucherType"] = item.VoucherType;
                    // The "dd-MMM-yy" pattern gives a two-digit day, the month's abbreviated name
                    // from the current culture, and a two-digit year. Order_Date below uses the
                    // same pattern.
                    dataRow["Original_Invoice_Date"] = item.InvoiceDate.ToString("dd-MMM-yy");
                    dataRow["Original_Invoice_Number"] = item.InvoiceNumber;
                    dataRow["Order_Date"] = item.OrderDate.ToString("dd-MMM-yy");
                    dataRow["Order_Number"] = item.OrderId;
                    dataRow["Customer_Name"] = item.SupplierName;
                    dataRow["Supplier_GSTIN"] = item.SupplierGstIn;
                    dataRow["Place_of_Supply"] = item.PlaceOfSupply;
                    dataRow["Seller_Name"] = item.SellerName;
                    dataRow["Seller_Address1"] = item.SellerAddress1;
                    dataRow["Seller_Address2"] = item.SellerAddress2;
                    dataRow["Narration"] = item.Narration;
                    dataRow["Sales_Ledger_Name"] = item.PurchaseLedgerName;
                    dataRow["Inventory_Name"] = item.InventoryName;
                    dataRow["HSN_Code"] = item.HsnCode;
                    dataRow["Inventory_Qty"] = item.InventoryQty;
                    dataRow["Inventory_Rate"] = item.InventoryRate;
                    dataRow["Inventory_UOM"] = item.UnitOfMeasurement;
                    dataRow["Discount"] = item.Discount;
                    dataRow["Inventory_Amount"] = item.InventoryAmount;
                    // Expense and tax amounts go into columns named after their ledger or tax
                    // name, so each row spreads its charges across dynamic columns. If the same
                    // name appears twice within one entity, the later amount overwrites the
                    // earlier one in that row. ExpenseEntities is iterated with no null fallback,
                    // so every entity must carry a list.
                    foreach (var expense in item.ExpenseEntities)
                    {
                        dataRow[expense.ExpenseLedgerName] = expense.ExpenseAmount.ToString() ?? string.Empty;
                    }
                    // A null TaxEntities list is treated as empty, which leaves that row's tax
                    // columns at their default value.
                    foreach (var tax in item.TaxEntities ?? Enumerable.Empty<BusinessEntity.QuickBooks.TaxEntity>())
                    {
                        dataRow[tax.TaxName] = tax.TaxAmount.ToString() ?? string.Empty;
                    }
                    // The order of these assignments does not affect where values appear in the
                    // CSV; column position is fixed by the order of the table's columns.
                    dataRow["Total"] = item.TotalAmount.ToString() ?? string.Empty;
                    dataTable.Rows.Add(dataRow);
                }
                // The file goes into an Import subfolder of AppDataFolder, named
                // "DebitNoteWithInventory_" plus a local-time timestamp in ddMMyyyy_HHmmss form.
                // Two calls within the same second therefore build the same path.
                var folderPath = Path.Combine(AppDataFolder, "Import");
                var fileName = "DebitNoteWithInventory_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                folderPath = Path.Combine(folderPath, fileName);
                uiHelper.Export(folderPath, dataTable);

                return folderPath;
            }
            catch (Exception ex)
            {
                // Failures are logged with full detail and rethrown with a bare throw, which keeps
                // the original stack trace for the caller.
                _logger.Error("Exception while generating sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes DebitNotesWithInventoryEntities into the active sheet, one row per entity, after
        /// finding each fixed column by its header text. The two dictionaries map TaxName and
        /// ExpenseLedgerName to column numbers. Those numbers are used directly as 1-based Range
        /// columns, so they must already be in that form.
        /// </summary>
        private void PopulateDebitNotesWithInventoryFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes, Dictionary<string, int> expenseLedgersNamesAndIndexes)
        {
            try
            {
                // If the used range is empty there are no headers to match, so the method writes
                // nothing.
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // Every index is set to -1 (not found) before the scan. Without this reset, a
                // header missing from the current sheet could keep a column number left over from
                // an earlier sheet. These fields are also read by SetNumberFormat.
                voucherTypeColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                natureOfReturnColumnIndex = -1;
                orderNumberColumnIndex = -1;
                supplierNameColumnIndex = -1;
                supplierGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                sellerNameColumnIndex = -1;
                sellerAddress1ColumnIndex = -1;
                sellerAddress2ColumnIndex = -1;
                narrationColumnIndex = -1;
                purchaseLedgerNameColumnIndex = -1;
                inventoryNameColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                discountColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                totalColumnIndex = -1;
                hsnCodeColumnIndex = -1;
                debitNoteDateColumnIndex = -1;
                debitNoteNumberColumnIndex = -1;
                referenceNumberColumnIndex = -1;

                // The header text of each used column in Rows[1] is compared exactly and
                // case-sensitively with the known names. Rows and Columns are zero-based arrays
                // while Range[row, column] is 1-based, so column + 1 converts between them: a
                // header at array position 0 is stored as column 1. If the same header appears
                // twice, the later column wins, because the loop keeps overwriting the field.
                for (int column = 0, columnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count(); column < columnCount; column++)
                {
                    if ("Voucher_Type".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        voucherTypeColumnIndex = column + 1;
                    }
                    else if ("Original_Invoice_Date".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        invoiceDateColumnIndex = column + 1;
                    }
                    else if ("Original_Invoice_Number".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        invoiceNumberColumnIndex = column + 1;
                    }
                    else if ("Reference_Number".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        referenceNumberColumnIndex = column + 1;
                    }
                    else if ("Order_Number".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        orderNumberColumnIndex = column + 1;
                    }
                    else if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        supplierNameColumnIndex = column + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        supplierGstInColumnIndex = column + 1;
                    }
                    else if ("Place_of_Supply".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        placeOfSupplyColumnIndex = column + 1;
                    }
                    else if ("Seller_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        sellerNameColumnIndex = column + 1;
                    }
                    else if ("Seller_Address1".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        sellerAddress1ColumnIndex = column + 1;
                    }
                    else if ("Seller_Address2".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        sellerAddress2ColumnIndex = column + 1;
                    }
                    else if ("Narration".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        narrationColumnIndex = column + 1;
                    }
                    else if ("Purchase_Ledger_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        purchaseLedgerNameColumnIndex = column + 1;
                    }
                    else if ("Inventory_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryNameColumnIndex = column + 1;
                    }
                    else if ("HSN_Code".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        hsnCodeColumnIndex = column + 1;
                    }
                    else if ("Inventory_Qty".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryQtyColumnIndex = column + 1;
                    }
                    else if ("Inventory_Rate".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryRateColumnIndex = column + 1;
                    }
                    else if ("Inventory_UOM".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = column + 1;
                    }
                    else if ("Discount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        discountColumnIndex = column + 1;
                    }
                    else if ("Inventory_Amount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryAmountColumnIndex = column + 1;
                    }
                    else if ("Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        totalColumnIndex = column + 1;
                    }
                    else if ("Nature_of_Return".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        natureOfReturnColumnIndex = column + 1;
                    }
                    else if ("DN_Date".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        debitNoteDateColumnIndex = column + 1;
                    }
                    else if ("DN_Number".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        debitNoteNumberColumnIndex = column + 1;
                    }
                }

                // Rows are written only when every header the scan looks for was found. If even
                // one is missing, the method returns without writing anything and without
                // reporting the gap.
                if ((voucherTypeColumnIndex != -1) && (invoiceDateColumnIndex != -1) && (invoiceNumberColumnIndex != -1) && (orderNumberColumnIndex != -1) && (referenceNumberColumnIndex != -1)
                    && (supplierNameColumnIndex != -1) && (supplierGstInColumnIndex != -1) && (placeOfSupplyColumnIndex != -1)
                    && (sellerNameColumnIndex != -1) && (sellerAddress1ColumnIndex != -1) && (sellerAddress2ColumnIndex != -1)
                    && (narrationColumnIndex != -1) && (purchaseLedgerNameColumnIndex != -1)
                    && (inventoryNameColumnIndex != -1) && (hsnCodeColumnIndex != -1) && (inventoryQtyColumnIndex != -1) && (inventoryRateColumnIndex != -1) && (inventoryUnitOfMeasurementColumnIndex != -1) && (discountColumnIndex != -1) && (inventoryAmountColumnIndex != -1)
                    && (totalColumnIndex != -1)
                    && (natureOfReturnColumnIndex != -1)
                    && (debitNoteDateColumnIndex != -1)
                    && (debitNoteNumberColumnIndex != -1)
                    && (referenceNumberColumnIndex != -1)
                )
                {
                    // Rows are filled one after another from actualDataStartRow in list order. For
                    // example, with actualDataStartRow 3 and five entities, rows 3 through 7 are
                    // written.
                    int rowIndex = actualDataStartRow;

                    foreach (var item in DebitNotesWithInventoryEntities)
                    {
                        // Each Range write is followed by InvalidateCell on the same cell so the
                        // grid repaints the new value. The ?? string.Empty turns a null string
                        // property into a blank cell instead of passing null to the sheet.
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, voucherTypeColumnIndex].Value = item.VoucherType ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherTypeColumnIndex);

                        // Dates are written with the same "dd-MMM-yy" pattern that
                        // GenerateSheetToImportData uses.
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].Value = item.InvoiceDate.ToString("dd-MMM-yy") ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, debitNoteDateColumnIndex].Value = item.DebitNoteDate.ToString("dd-MMM-yy") ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitNoteDateColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].Value = item.InvoiceNumber ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, debitNoteNumberColumnIndex].Value = item.DebitNoteNumber ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitNoteNumberColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, referenceNumberColumnIndex].Value = item.ReferenceNumber ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, referenceNumberColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, orderNumberColumnIndex].Value = item.OrderId ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, orderNumberColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = item.SupplierName ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = item.SupplierGstIn ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = item.PlaceOfSupply ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, natureOfReturnColumnIndex].Value = item.NatureOfReturn ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, natureOfReturnColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, sellerNameColumnIndex].Value = item.SellerName ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, sellerNameColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, sellerAddress1ColumnIndex].Value = item.SellerAddress1 ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, sellerAddress1ColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, sellerAddress2ColumnIndex].Value = item.SellerAddress2 ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, sellerAddress2ColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = item.Narration ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].Value = item.PurchaseLedgerName ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseLedgerNameColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value = item.InventoryName ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].Value = item.HsnCode ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, hsnCodeColumnIndex);

                        // Numeric fields are written through ToString(), which formats them with
                        // the current culture. The rate, discount and amount columns get their
                        // "0.00" display format from SetNumberFormat.
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].Value = item.InventoryQty.ToString() ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryQtyColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].Value = item.InventoryRate.ToString() ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryRateColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = item.UnitOfMeasurement ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].Value = item.Discount.ToString() ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, discountColumnIndex);

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = item.InventoryAmount.ToString() ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);

                        // Each tax amount goes to the column that taxLedgersNamesAndIndexes gives
                        // for its TaxName. A name missing from the dictionary throws
                        // KeyNotFoundException, which stops the import at that row. Rows written
                        // earlier stay in the sheet, and the exception is then logged and
                        // rethrown.
                        foreach (var tax in item.TaxEntities ?? Enumerable.Empty<BusinessEntity.QuickBooks.TaxEntity>())
                        {
                            int taxColumnIndex = taxLedgersNamesAndIndexes[tax.TaxName];
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, taxColumnIndex].Value = tax.TaxAmount.ToString() ?? string.Empty;
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, taxColumnIndex);
                        }

                        // Expense amounts use the same lookup through
                        // expenseLedgersNamesAndIndexes, keyed by ExpenseLedgerName, with the same
                        // failure behavior for a missing key.
                        foreach (var expense in item.ExpenseEntities)
                        {
                            int expenseColumnIndex = expenseLedgersNamesAndIndexes[expense.ExpenseLedgerName];
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, expenseColumnIndex].Value = expense.ExpenseAmount.ToString() ?? string.Empty;
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, expenseColumnIndex);
                        }

                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = item.TotalAmount.ToString() ?? string.Empty;
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

                        rowIndex += 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown, so the caller decides how to report it. Any cells
                // written before the failure remain in the sheet.
                _logger.Error("Exception while populating purchase with inventory from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Applies a "0.00" number format to the rate column, the discount column, and every column
        /// from Inventory_Amount through Total inclusive. It covers each data row from
        /// actualDataStartRow up to, but not including, the grid's RowCount. Because RowCount is
        /// read on every call, running it again after rows are added extends the formatting to the
        /// new rows.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                // These five indexes are refreshed from the header row but are not reset to -1
                // first. A header missing from the sheet therefore leaves whatever value the field
                // already held. The Inventory_Qty index is found here, but no format is applied to
                // that column below.
                for (int column = 0, columnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count(); column < columnCount; column++)
                {
                    if ("Inventory_Amount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryAmountColumnIndex = column + 1;
                    }
                    if ("Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        totalColumnIndex = column + 1;
                    }
                    if ("Inventory_Qty".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryQtyColumnIndex = column + 1;
                    }
                    if ("Inventory_Rate".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        inventoryRateColumnIndex = column + 1;
                    }
                    if ("Discount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        discountColumnIndex = column + 1;
                    }
                }

                // An index of -1 means the column was never found, and that formatting step is
                // skipped.
                if (inventoryRateColumnIndex != -1)
                {
                    for (int row = actualDataStartRow; row < rowCount; row++)
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryRateColumnIndex].NumberFormat = "0.00";
                    }
                }

                if (discountColumnIndex != -1)
                {
                    for (int row = actualDataStartRow; row < rowCount; row++)
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, discountColumnIndex].NumberFormat = "0.00";
                    }
                }

                // Every column between the two indexes is formatted, whatever its header. For
                // example, with Inventory_Amount at column 20 and Total at column 25, columns 20
                // through 25 (six columns) are formatted in each row. If Total lies to the left of
                // Inventory_Amount, the inner loop runs zero times.
                if ((inventoryAmountColumnIndex != -1) && (totalColumnIndex != -1))
                {
                    for (int row = actualDataStartRow; row < rowCount; row++)
                    {
                        for (int column = inventoryAmountColumnIndex; column <= totalColumnIndex; column++)
                        {
                            debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, column].NumberFormat = "0.00";
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Attaches the grid, sheet, paste, key and scroll handlers used while the sheet is being
        /// edited. A += adds a subscription without replacing any earlier one, so calling this
        /// method twice would run every handler twice for each event.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += new CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                debitNotesWithInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += new CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                debitNotesWithInventorySpreadSheet.ActiveSheet.CellValueChanged += new Syncfusion.XlsIO.Implementation.RangeImpl.CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                debitNotesWithInventorySpreadSheet.CopyPaste.Pasted += new SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                debitNotesWithInventorySpreadSheet.ActiveGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                // The scroll handler adds rows as the view nears the bottom; see
                // VScrollBar_ValueChanged.
                debitNotesWithInventorySpreadSheet.ActiveGrid.VScrollBar.ValueChanged += new EventHandler(VScrollBar_ValueChanged);
                debitNotesWithInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += new GridRangeInsertedEventHandler(Model_ColumnsInserted);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Cancels an edit in any column whose sheet row 2 reads exactly "Status" or
        /// "StatusComments". Those columns become read-only for the user, while the rest of the
        /// grid stays editable.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                // ColumnIndex from the event is used directly as the 1-based sheet column. The
                // comparison is exact and case-sensitive, so a header of "status" in lower case
                // would not lock its column.
                if (("Status".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                    || ("StatusComments".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value)))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // Event handlers report errors through ShowErrorMessage and do not rethrow, so an
                // exception here does not leave the grid's event.
                string errorMessage = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }


        /// <summary>
        /// After a column insertion, gives row 1 of column e.InsertAt the row-1 label of the
        /// nearest non-blank column at or to its left.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // The walk starts at e.InsertAt itself and moves left, and i > 0 stops it at
                // column 1 because Range is 1-based. For example, inserting at column 12, where
                // row 1 is blank in columns 12 and 11 but holds a label in column 10, copies that
                // label into column 12. If column 12 already has a label, it is copied onto
                // itself. If no column to the left has a label, nothing changes. Only row 1 of
                // e.InsertAt is written.
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[1, i].Value;

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Adds rows in batches of 500 once scrolling brings the view within 20 rows of the grid's
        /// last row. Rows are therefore created as the user scrolls rather than all at once.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The batch size and the trigger distance are parsed from string literals, giving
                // 500 and 20.
                int rowsToInsertCount = Convert.ToInt32("500");
                int offsetRowCount = Convert.ToInt32("20");
                int positionIndex;
                double positionValue;

                // GetScrollLineIndex returns the current scroll line. The index of the line after
                // it is what gets compared with the row count.
                debitNotesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out positionIndex, out positionValue);
                int nextScrollLineIndex = debitNotesWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(positionIndex);

                // For example, with RowCount 1000, a next line index of 980 (1000 - 20) or more
                // triggers an insert, while 979 does not.
                if (nextScrollLineIndex >= debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount - offsetRowCount)
                {
                    // Rows are inserted at the current end both in the sheet and in the grid
                    // model, so the sheet's data and the grid's rows grow together.
                    debitNotesWithInventorySpreadSheet.ActiveSheet.InsertRow(debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount, rowsToInsertCount);
                    debitNotesWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount, rowsToInsertCount);

                    // SetDataTypeOnSheet and SetNumberFormat run after the insert. SetNumberFormat
                    // reads RowCount again at this point, so its loops also cover the added rows.
                    SetDataTypeOnSheet();
                    SetNumberFormat();

                    // Invalidate repaints the whole control once the new rows and formats are in
                    // place.
                    debitNotesWithInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
    }
}
