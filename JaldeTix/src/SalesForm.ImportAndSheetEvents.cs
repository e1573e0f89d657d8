/*
 * Fills the sales spreadsheet from imported sales entities and wires up the grid's editing events.
 * The sheet's first row groups columns under "Sales" or "Duties and Taxes", and its second row
 * names each column. Import scans these headers, inserts a column for each ledger name the sheet
 * lacks, writes one row per entity from actualDataStartRow, and then deletes ledger columns whose
 * data area is blank. When entities outnumber grid rows, the grid is enlarged, saved as a CSV and
 * cleared again. The handlers grow rows while scrolling, handle row shortcut keys, label inserted
 * columns and rerun per-row checks on cell changes, guarded by shared flags.
 */
using BusinessEntity.QuickBooks;
using BusinessLayer;
using log4net;
using QuickBooksBusinessLayer;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    public partial class SalesForm : Form
    {
        /// <summary>
        /// This function returns the sales columns in the sheet from the first row.
        /// </summary>
        /// <returns>Dictionary<string, int></returns>
        private Dictionary<string, int> GetSalesColumnsInSheet()
        {
            try
            {
                // Maps each ledger name in the second row to its 1-based column number, for every
                // column whose first-row label is exactly "Sales" (case-sensitive). An empty sheet
                // yields an empty map rather than an error.
                Dictionary<string, int> dictSalesColumnNamesAndIndexes = new Dictionary<string, int>();

                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count().Equals(0))
                {
                    return dictSalesColumnNamesAndIndexes;
                }

                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    // Rows[] is zero-based while Range[] is 1-based, so Rows[0] is sheet row 1,
                    // and storing columnIndex + 1 lets callers pass the number straight to Range.
                    // Example: a "Sales" label in zero-based column 4 with "Local Sales" beneath
                    // it maps "Local Sales" to 5. If two columns carry the same name, the
                    // right-most one wins.
                    if ("Sales".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        dictSalesColumnNamesAndIndexes[salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText] = columnIndex + 1;
                    }
                    
                }

                return dictSalesColumnNamesAndIndexes;
            }
            catch (Exception ex)
            {
                // Logs and rethrows, so the failure travels up through LoadSalesEntities to its
                // caller. The other import helpers in this file follow the same pattern.
                _logger.Error("Excetpion while lgetting all sales columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function returns the missing tax ledger columns comparing the sheet vs imported tax ledger data.
        /// </summary>
        /// <returns>List of columns<string></returns>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                // Sheet tax columns come from GetTaxColumnsInSheet, keyed by the ledger name in
                // the second row.
                List<string> existingSheetTaxColumns = GetTaxColumnsInSheet().Keys.ToList();

                List<string> missingTaxColumns = new List<string>();
                // Collects each distinct, non-blank tax name that has no column yet, in first-seen
                // order across all entities. That order becomes the left-to-right order of the
                // inserted columns. Null entities, null tax lists and blank names are skipped.
                foreach (var salesEntity in SalesEntities)
                {   
                    if (salesEntity != null && salesEntity.TaxEntities != null && salesEntity.TaxEntities.Any())
                    {
                        foreach (var taxEntity in salesEntity.TaxEntities)
                        {
                            if (taxEntity != null && !string.IsNullOrWhiteSpace(taxEntity.TaxName) && !existingSheetTaxColumns.Contains(taxEntity.TaxName) && !missingTaxColumns.Contains(taxEntity.TaxName))
                            {
                                missingTaxColumns.Add(taxEntity.TaxName);
                            }
                        }
                    }   
                }

                return missingTaxColumns;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing tax ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function returns the missing sales ledger columns comparing the sheet vs imported sales ledger data.
        /// </summary>
        /// <returns>List of columns<string></returns>
        private List<string> GetMissingSalesLedgerColumns()
        {
            try
            {
                // Same collection as for tax names, but checked against the "Sales" columns found
                // by GetSalesColumnsInSheet.
                List<string> existingSalesLedgerColumnsr = GetSalesColumnsInSheet().Keys.ToList();

                List<string> missingSalesLedgerColumns = new List<string>();
                foreach (var salesEntity in SalesEntities)
                {
                    if (salesEntity != null)
                    {
                        // Every non-null entity must carry a non-null SalesLedgerEntities list,
                        // because enumerating null throws and the exception is logged and rethrown
                        // below.
                        foreach (var salesLedger in salesEntity.SalesLedgerEntities)
                        {
                            if (salesLedger != null && !string.IsNullOrWhiteSpace(salesLedger.SalesLedgerName) && !existingSalesLedgerColumnsr.Contains(salesLedger.SalesLedgerName) && !missingSalesLedgerColumns.Contains(salesLedger.SalesLedgerName))
                            {
                                missingSalesLedgerColumns.Add(salesLedger.SalesLedgerName);
                            }
                        }
                    }
                }
                                
                return missingSalesLedgerColumns;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function returns last tax ledger column index in the sheet.
        /// </summary>
        /// <returns>int</returns>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                // -1 is returned for an empty sheet. AddMissingTaxLedgerColumns checks for an
                // empty sheet before calling, so this value is not used as a column there.
                int lastColumnIndex = -1;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count().Equals(0))
                {
                    return lastColumnIndex;
                }

                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    // The index keeps being overwritten, so the result refers to the right-most
                    // "Duties and Taxes" column, not the first.
                    if ("Duties and Taxes".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        lastColumnIndex = columnIndex + 1;
                    }
                }

                // One more is added to point past that column. Example: labels in zero-based
                // columns 5 and 6 leave lastColumnIndex at 7 (1-based), so 8 is returned, the
                // first column after the group. With no matching label the result is 0.
                return lastColumnIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function returns last sales ledger column index in the sheet.
        /// </summary>
        /// <returns>int</returns>
        private int GetLastSalesLedgerIndex()
        {
            try
            {
                // Same scan as GetLastTaxLedgerIndex but for the "Sales" label. The result is the
                // 1-based column just after the right-most "Sales" column, or 0 when no column
                // carries that label.
                int lastColumnIndex = -1;
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count().Equals(0))
                {
                    return lastColumnIndex;
                }

                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Sales".Equals(salesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        lastColumnIndex = columnIndex + 1;
                    }
                }

                return lastColumnIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function adds missing tax ledger columns to the sheet and returns there names and indexes mapping in sheet.
        /// </summary>
        /// <returns>Dictionary<string, int></string></returns>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                // Built fresh on each call, it holds only the columns this call inserts, each name
                // mapped to its 1-based column.
                Dictionary<string, int> missingTaxLedgerColumns = new Dictionary<string, int>();

                // Missing names are gathered before any insertion, so they reflect the sheet as it
                // was on entry.
                List<string> missingTaxColumns = GetMissingTaxLedgerColumns();

                int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // An empty sheet has no header rows to extend, so nothing is inserted even when
                // names are missing.
                if (rowCount.Equals(0))
                {
                    return missingTaxLedgerColumns;
                }

                int lastColumnIndex = GetLastTaxLedgerIndex();

                foreach (string missingTaxLedgerColumn in missingTaxColumns)
                {
                    // Each name is inserted at the current position, which then advances by one.
                    // Names therefore land left to right, directly after the existing group, in
                    // the order they were listed. Example: position 8 with names A and B puts A at
                    // 8 and B at 9, and columns formerly at 8 and beyond shift right by two.
                    salesSpreadSheet.ActiveSheet.InsertColumn(lastColumnIndex);

                    // The style is taken from the column to the left, the previous last column of
                    // the group. The new header cells get the group label and the ledger name, and
                    // InvalidateCell makes the grid repaint them.
                    salesSpreadSheet.ActiveSheet.Range[1, lastColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[1, lastColumnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[1, lastColumnIndex].Value = "Duties and Taxes";
                    salesSpreadSheet.ActiveGrid.InvalidateCell(1, lastColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[2, lastColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[2, lastColumnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[2, lastColumnIndex].Value = missingTaxLedgerColumn;
                    salesSpreadSheet.ActiveGrid.InvalidateCell(2, lastColumnIndex);

                    // Copies the left neighbour's style down to the last used row, rows 1 and 2
                    // included again, so the whole new column matches its neighbour. The row count
                    // was read before any insertion, and inserting a column does not change it.
                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, lastColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[rowIndex, lastColumnIndex - 1].CellStyle;
                    }

                    // The entry is stored before the position advances, so each name maps to the
                    // column it was written into.
                    missingTaxLedgerColumns[missingTaxLedgerColumn] = lastColumnIndex;
                    lastColumnIndex++;
                }

                return missingTaxLedgerColumns;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing Sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function adds missing sales ledger columns to the sheet and returns there names and indexes mapping in sheet.
        /// </summary>
        /// <returns>Dictionary<string, int></string></returns>
        private Dictionary<string, int> AddMissingSalesLedgerColumns()
        {
            try
            {
                // Mirrors AddMissingTaxLedgerColumns for the "Sales" group. Here the local named
                // missingTaxLedgerColumns holds sales ledger names.
                Dictionary<string, int> missingTaxLedgerColumns = new Dictionary<string, int>();

                List<string> missingSalesColumns = GetMissingSalesLedgerColumns();

                int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                if (rowCount.Equals(0))
                {
                    return missingTaxLedgerColumns;
                }

                // Insertion starts right after the right-most "Sales" column, as returned by
                // GetLastSalesLedgerIndex.
                int lastColumnIndex = GetLastSalesLedgerIndex();

                foreach (string missingSalesLedgerColumn in missingSalesColumns)
                {
                    salesSpreadSheet.ActiveSheet.InsertColumn(lastColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[1, lastColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[1, lastColumnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[1, lastColumnIndex].Value = "Sales";
                    salesSpreadSheet.ActiveGrid.InvalidateCell(1, lastColumnIndex);

                    salesSpreadSheet.ActiveSheet.Range[2, lastColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[2, lastColumnIndex - 1].CellStyle;
                    salesSpreadSheet.ActiveSheet.Range[2, lastColumnIndex].Value = missingSalesLedgerColumn;
                    salesSpreadSheet.ActiveGrid.InvalidateCell(2, lastColumnIndex);

                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, lastColumnIndex].CellStyle = salesSpreadSheet.ActiveSheet.Range[rowIndex, lastColumnIndex - 1].CellStyle;
                    }

                    missingTaxLedgerColumns[missingSalesLedgerColumn] = lastColumnIndex;
                    lastColumnIndex++;
                }

                return missingTaxLedgerColumns;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing Sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function populates sales in sheet from imported data.
        /// </summary>
        /// <param name="taxLedgersNamesAndIndexes">Dictionary<string, int></param>
        /// <param name="salesLedgerNamesAndIndexes">Dictionary<string, int></param>
        private void PopulateSalesFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes, Dictionary<string, int> salesLedgerNamesAndIndexes)
        {
            try
            {
                // On an empty sheet nothing is written and the column fields keep their previous
                // values.
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count().Equals(0))
                {
                    return;
                }

                // The eight column fields are shared with the rest of the form. Resetting them to
                // -1 first lets the check below tell which headers this scan did not find.
                voucherTypeColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                customerNameColumnIndex = -1;
                customerGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                narrationColumnIndex = -1;
                totalColumnIndex  = -1;

                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Header names are matched exactly against the second sheet row (Rows[1]), and the
                // 1-based column is stored. A duplicated header leaves the right-most column.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        voucherTypeColumnIndex = columnIndex + 1;
                    }
                    else if ("Invoice_Date".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                    }
                    else if ("Invoice_Number".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = columnIndex + 1;
                    }
                    else if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Customer_GSTIN".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerGstInColumnIndex = columnIndex + 1;
                    }
                    else if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                    }
                    else if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    else if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                }

                // Writing happens only when all eight headers exist. If any is missing, the method
                // returns without writing anything and without an error.
                if (voucherTypeColumnIndex != -1 && invoiceDateColumnIndex != -1 && invoiceNumberColumnIndex != -1 && customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1 && narrationColumnIndex != -1 && totalColumnIndex != -1)
                {
                    // Entities are written in list order, one sheet row each, starting at
                    // actualDataStartRow. The cells written are overwritten, and columns this
                    // method does not write keep their previous content.
                    int rowIndex = actualDataStartRow;
                    foreach (SalesEntity salesEntity in SalesEntities)
                    {
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, voucherTypeColumnIndex].Value = salesEntity.VoucherType ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherTypeColumnIndex);

                        // A null date becomes an empty cell. Other dates are written as text in
                        // day, abbreviated month, two-digit year form.
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].Value = salesEntity.InvoiceDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);

                        salesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].Value = salesEntity.InvoiceNumber ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);

                        salesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = salesEntity.CustomerName ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);

                        salesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = salesEntity.CustomerGstIn ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);

                        salesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = salesEntity.PlaceOfSupply ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);

                        salesSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = salesEntity.Narration ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);

                        // Each tax and sales ledger name must be a key of its mapping. A missing
                        // key throws KeyNotFoundException, which the catch logs and rethrows after
                        // earlier rows have already been written.
                        if (salesEntity.TaxEntities != null)
                        foreach (var taxEntity in salesEntity.TaxEntities)
                        {
                            // Despite its name, this variable holds the column that receives the
                            // tax amount for the current row.
                            int taxLedgerCellRowIndex = taxLedgersNamesAndIndexes[taxEntity.TaxName];

                            salesSpreadSheet.ActiveSheet.Range[rowIndex, taxLedgerCellRowIndex].Value = taxEntity.TaxAmount.ToString() ?? string.Empty;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, taxLedgerCellRowIndex);
                        }

                        foreach (var salesLedgerEntity in salesEntity.SalesLedgerEntities)
                        {
                            int taxLedgerCellRowIndex = salesLedgerNamesAndIndexes[salesLedgerEntity.SalesLedgerName];

                            salesSpreadSheet.ActiveSheet.Range[rowIndex, taxLedgerCellRowIndex].Value = salesLedgerEntity.Amount.ToString() ?? string.Empty;
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, taxLedgerCellRowIndex);
                        }

                        // The total is written after all ledger amounts, into the "Total" column
                        // found by the header scan.
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = salesEntity.TotalAmount.ToString() ?? string.Empty;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

                        rowIndex++;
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
        /// This function loads imported sales entites into the sheet.
        /// </summary>
        private void LoadSalesEntities()
        {
            try
            {
                // If SalesEntities is null or empty, the sheet is not touched at all.
                if (SalesEntities != null && SalesEntities.Any())
                {
                    _logger.Info("Start importing the sales data.");

                    // The local names here are swapped relative to their content:
                    // taxLedgersNamesAndIndexes receives the sales ledger columns and
                    // salesLedgerNamesAndIndexes receives the tax columns. The calls to
                    // PopulateSalesFromImportedData pass them crosswise, so each mapping still
                    // reaches the parameter of its own kind.
                    Dictionary<string, int> taxLedgersNamesAndIndexes = AddMissingSalesLedgerColumns();

                    // The rescan after insertion adds the pre-existing columns, and the inserted
                    // ones reappear with the same numbers. The merged map therefore covers every
                    // "Sales" column.
                    Dictionary<string, int> existingTaxLedgersColumInSheet = GetSalesColumnsInSheet();
                    foreach (var item in existingTaxLedgersColumInSheet.Keys)
                    {
                        taxLedgersNamesAndIndexes[item] = existingTaxLedgersColumInSheet[item];
                    }

                    // Sales columns are inserted and mapped before tax columns are inserted.
                    // Inserting a column shifts every column at or to its right, so the sales
                    // mapping stays accurate only while the inserted tax columns fall to the right
                    // of all sales columns.
                    Dictionary<string, int> salesLedgerNamesAndIndexes = AddMissingTaxLedgerColumns();

                    Dictionary<string, int> existingSalesLedgersColumInSheet = GetTaxColumnsInSheet();
                    foreach (var item in existingSalesLedgersColumInSheet.Keys)
                    {
                        salesLedgerNamesAndIndexes[item] = existingSalesLedgersColumInSheet[item];
                    }

                    // if number of rows in sheet is more than rows to be imported, then row are utilied in populating data, no new rows are inserted
                    // else if number of rows in sheet is less than rows to be imported, then below strategy is adopted
                    // 1. set the row count of sheet to rows to be imported + 10
                    // 2. populate data
                    // 3. export and save as import file
                    // 4. delete the extra rows from the sheet (sheet row count was modified in step 1 only, user row count is unchanged)

                    if (SalesEntities.Count > salesSpreadSheet.ActiveGrid.RowCount)
                    {
                        // Example: 1,200 entities against a 1,000-row grid set RowCount to 1,210,
                        // ten rows beyond the entity count.
                        salesSpreadSheet.ActiveGrid.RowCount = SalesEntities.Count + 10;
                        PopulateSalesFromImportedData(salesLedgerNamesAndIndexes, taxLedgersNamesAndIndexes);

                        // The file goes to the Import subfolder of AppDataFolder under a name
                        // built from "Sales_" plus a day-month-year and hour-minute-second stamp.
                        // Imports made in different seconds therefore get different files.
                        string saveFilePath = Path.Combine(AppDataFolder, "Import");
                        string saveFileName = "Sales_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                        saveFilePath = Path.Combine(saveFilePath, saveFileName);
                        // Saving happens before unused ledger columns are deleted, so the file
                        // still contains every ledger column, including ones left empty.
                        salesSpreadSheet.SaveAs(saveFilePath);

                        if (MessageBox.Show("Sales Import Sheet is successfully created at " + saveFilePath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // The file is opened only when the user answers Yes; answering No
                            // leaves it saved.
                            Process.Start(saveFilePath);
                        }

                        // Unused ledger columns are removed while the imported values are still
                        // present, before the rows are cleared.
                        DeleteUnusedSalesLedgers();
                        DeleteUnusedTaxLedgers();

                        // Clears rows actualDataStartRow through actualDataStartRow +
                        // SalesEntities.Count across all used columns of the first worksheet, so
                        // the imported values live only in the file. No step here restores
                        // RowCount to its earlier value.
                        int columnCount = salesSpreadSheet.Workbook.Worksheets[0].UsedRange.Columns.Count();
                        int rowCount = salesSpreadSheet.ActiveGrid.RowCount;
                        salesSpreadSheet.Workbook.Worksheets[0].Range[actualDataStartRow, 1, actualDataStartRow + SalesEntities.Count, columnCount].Clear();
                    }
                    else
                    {
                        // When the grid already has enough rows, the imported values stay in the
                        // sheet and no file is written.
                        PopulateSalesFromImportedData(salesLedgerNamesAndIndexes, taxLedgersNamesAndIndexes);

                        DeleteUnusedSalesLedgers();
                        DeleteUnusedTaxLedgers();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while loading sales entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function deltes unsused sales ledger from sheet.
        /// </summary>
        private void DeleteUnusedSalesLedgers()
        {
            try
            {
                // A grid with no rows is left alone.
                if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                    for (int columnIndex = 1; columnIndex < columnCount; columnIndex++)
                    {
                        // The label test here ignores case, unlike the exact match used when the
                        // columns are collected.
                        if ("Sales".ToUpper().Equals(salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value.ToUpper()))
                        {
                            int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                            // A column counts as unused when every cell from actualDataStartRow to
                            // the last used row is blank. Header rows are not considered.
                            if (salesSpreadSheet.ActiveSheet.Range[actualDataStartRow, columnIndex, rowCount, columnIndex].IsBlank)
                            {
                                salesSpreadSheet.ActiveSheet.DeleteColumn(columnIndex);
                                // After a delete, the next column moves into this position, so the
                                // index is stepped back to test it on the next pass. Example:
                                // deleting column 6 moves column 7 to 6, and the decrement
                                // followed by the loop increment revisits 6.
                                columnIndex--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused sales ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

         
        /// <summary>
        /// This function deltes unsused tax ledger from sheet.
        /// </summary>
        private void DeleteUnusedTaxLedgers()
        {
            try
            {
                if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                    for (int columnIndex = 1; columnIndex < columnCount; columnIndex++)
                    {
                        // Same rule as DeleteUnusedSalesLedgers, applied to the "Duties and Taxes"
                        // group. The one exception is a column whose second-row name is "Cess"
                        // (any case), which is kept even when its data area is blank.
                        if ("Duties and Taxes".ToUpper().Equals(salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value.ToUpper()) && !"Cess".ToUpper().Equals(salesSpreadSheet.ActiveSheet.Range[2, columnIndex].Value.ToUpper()))
                        {
                            int rowCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                            if (salesSpreadSheet.ActiveSheet.Range[actualDataStartRow, columnIndex, rowCount, columnIndex].IsBlank)
                            {
                                salesSpreadSheet.ActiveSheet.DeleteColumn(columnIndex);
                                columnIndex--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused tax ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function sets sheet events.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                // Each += adds a subscription, so calling this again for the same grid would run
                // every handler twice per event. It must therefore run only once per grid.
                salesSpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                salesSpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                salesSpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                salesSpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                salesSpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                salesSpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                salesSpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This events helps inserts heading to inserted column.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">GridRangeInsertedEventArgs</param>
        private void Model_ColumnsInserted(object sender, Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventArgs e)
        {
            try
            {
                // Walks left from the inserted column toward column 1 and copies the first
                // non-blank row-1 label into the new column, so the new column joins the group it
                // was inserted into. Example: inserting at 9 with "Sales" at 8 labels column 9
                // "Sales". If no label is found, the new column stays blank.
                for (int columnIndex = e.InsertAt; columnIndex > 0;  columnIndex--)
                {
                    if (!string.IsNullOrWhiteSpace(salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value))
                    {
                        salesSpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = salesSpreadSheet.ActiveSheet.Range[1, columnIndex].Value;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Event handlers report errors to the user and do not rethrow, unlike the import
                // methods above.
                string errorMessage = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// This function inserts 500 new rows when we come within 20 rows of the end of the grid.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int insertRowCount = Convert.ToInt32("500");
                int bufferRowCount = Convert.ToInt32("20");

                // GetScrollLineIndex returns the first visible row line. The line after it is
                // compared with the end of the grid.
                salesSpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out int startIndex, out double accumulatedsize);

                if (salesSpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(startIndex) >= salesSpreadSheet.ActiveGrid.RowCount - bufferRowCount)
                {
                    // The rows go into both the worksheet and the grid model. Afterwards, data
                    // types and number formats are reapplied through SetDataTypeOnSheet and
                    // SetNumberFormat, and the control is repainted.
                    salesSpreadSheet.ActiveSheet.InsertRow(salesSpreadSheet.ActiveGrid.RowCount, insertRowCount);
                    salesSpreadSheet.ActiveGrid.Model.InsertRows(salesSpreadSheet.ActiveGrid.RowCount, insertRowCount);
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    salesSpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// This function handles key down events
        ///     1. Insert row on ctrl+shft+ plus.
        ///     2. delete row on ctrl+shft+ minus.
        ///     3. copy paste current cell value from above cell value on pressing alt + d
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">PreviewKeyDownEventArgs</param>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Handle insert row
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Add) || e.KeyData == (Keys.Control | Keys.Shift | Keys.Oemplus))
                {
                    salesSpreadSheet.ActiveSheet.InsertRow(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    salesSpreadSheet.ActiveGrid.Model.InsertRows(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Handle delete rows
                if (e.KeyData == (Keys.Control | Keys.Shift | Keys.Subtract) || e.KeyData == (Keys.Control | Keys.Shift | Keys.OemMinus))
                {
                    salesSpreadSheet.ActiveSheet.DeleteRow(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    salesSpreadSheet.ActiveGrid.Model.RemoveRows(salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Handle Alt + d -> fill same value as above cell
                if (e.KeyData == (Keys.Alt | Keys.D))
                {
                    int rowIndex = salesSpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int colIndex = salesSpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;

                    if (rowIndex > 1)
                    {
                        string value = salesSpreadSheet.ActiveSheet.Range[rowIndex - 1, colIndex].Value;
                        salesSpreadSheet.ActiveSheet.Range[rowIndex, colIndex].Value = value;
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// This events should be called on cell value changed. this handles the places where the cell value is changed from sheet instead of grid.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">CellValueChangedEventArgs</param>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                // When doRunTimeChecks is false, no validation or totals run for any change.
                if (!doRunTimeChecks)
                {
                    return;
                }

                // While either flag is set, a change raised during the current handling or during
                // a paste returns here instead of starting a second pass.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    return;
                }

                // Changes above actualDataStartRow are header edits and are not validated.
                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }

                // object.Equals also handles nulls, so writing the same value again, or null over
                // null, does nothing.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // The flag is set before the work and cleared both at the end and in the catch. If
                // it stayed set, every later change would return at the guard above.
                cellValueChangedEventTriggered = true;

                // Status columns show a different progress text. Example: a change in row 7 shows
                // "Refreshing Status Column for row # 7".
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar($"{"Refreshing Status Column"} for row # {e.Range.Row}", 1, true);
                }
                else
                {
                    ShowProgressBar($"{"Data Validation is in progress"} for row # {e.Range.Row}.", 1, true);
                }

                // This is needed as data validation in taking a couple of seconds at start
                IncrementProgressBarValue(1);

                // Column positions are re-read before the helpers use them, because columns can be
                // inserted or deleted between edits.
                SetColumnIndexes();

                // A null new value is passed on as an empty string, so the helpers always receive
                // text.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;

                // The per-row helpers receive the changed row, column and text. The sheet-wide
                // record count and final total are recalculated after them.
                HighlightMissingCustomerName(e.Range.Row, e.Range.Column, newValue);

                PopulateGstInAndPlaceOfSupplyFromCustomerName(e.Range.Row, e.Range.Column, newValue);

                PopulateRunningSummary(e.Range.Row, e.Range.Column, newValue);

                SetTotalRecords();

                SetFinalTotal();

                ResetProgressBar();

                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                // The flag and progress bar are reset first, so a failure does not leave later
                // edits ignored or the bar showing.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string errorMessage = "Exception while handling active sheet value change event. Excpetion: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }
    }
}
