/*
 * Fills the debit-notes spreadsheet from the imported DebitNotesEntities and keeps its ledger
 * columns in step with them. Row 1 of the sheet holds a category for each column, such as
 * "Purchase", "Duties and Taxes" or "Expenses / Income", and row 2 holds the column or ledger
 * name. The Rows/Columns collections are read zero-based, while every index handed to Range is
 * one-based, so lookups store position plus one. LoadDebitNotesEntities drives the import: it
 * builds name-to-column maps for purchase and tax ledgers, writes one entity per row through
 * PopulateDebitNotesFromImportedData, then removes purchase and tax columns that stayed empty. The
 * verify button fills blank voucher types before validating, and the SetInput methods read ledger
 * names from the CSV template into inputLedgers.
 */
namespace JaldeTix
{
    using BusinessEntity;
    using log4net;
    using Syncfusion.Windows.Forms.CellGrid;
    using Syncfusion.XlsIO;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using global::Utility;
    using global::Utility.ExceptionHelper;
    using global::Utility.Interface;

    public partial class DebitNotesForm : Form
    {

        /// <summary>
        /// Imports only when there is at least one entity; with a null or empty list the sheet is
        /// left unchanged. When the grid has fewer rows than there are entities, the filled sheet
        /// is saved to a timestamped file under AppDataFolder\Import and the written rows are then
        /// cleared, so the data ends up in that file rather than on screen. Any exception is logged
        /// and rethrown to the caller.
        /// </summary>
        private void LoadDebitNotesEntities()
        {
            try
            {
                if (DebitNotesEntities != null && DebitNotesEntities.Any())
                {
                    _logger.Info("Start importing the purchase data.");

                    //Get existing Purchase ledger columns from sheet
                    Dictionary<string, int> purchaseLedgerNamesAndIndexes = AddMissingPurchaseLedgerColumns();
                    // Indices read back from the sheet overwrite those in the map returned by
                    // AddMissingPurchaseLedgerColumns, so a ledger that already has a column is
                    // written at its actual position. Names found only in the returned map keep
                    // the index given there.
                    Dictionary<string, int> existingPurchaseLedgerNamesAndIndexes = GetPurchaseColumnsInSheet();

                    foreach (var ledgerName in existingPurchaseLedgerNamesAndIndexes.Keys)
                    {
                        purchaseLedgerNamesAndIndexes[ledgerName] = existingPurchaseLedgerNamesAndIndexes[ledgerName];
                    }

                    //Get existing tax ledger columns from sheet
                    Dictionary<string, int> taxLedgersNamesAndIndexes = AddMissingTaxLedgerColumns();
                    // Same merge for tax ledgers. Every tax name that
                    // PopulateDebitNotesFromImportedData writes must be a key in this map, or the
                    // dictionary lookup there throws.
                    Dictionary<string, int> existingTaxLedgersNamesAndIndexes = GetTaxColumnsInSheet();
                    foreach (var taxName in existingTaxLedgersNamesAndIndexes.Keys)
                    {
                        taxLedgersNamesAndIndexes[taxName] = existingTaxLedgersNamesAndIndexes[taxName];
                    }

                    //After this all tax ledgers should be present in taxLedgersNamesAndIndexes.

                    int numberOfInventoryRows = DebitNotesEntities.Count;
                    // Example: 250 entities against a 200-row grid grows the grid to 260 rows,
                    // leaving ten spare rows past the data.
                    if (numberOfInventoryRows > debitNotesSpreadSheet.ActiveGrid.RowCount)
                    {
                        debitNotesSpreadSheet.ActiveGrid.RowCount = numberOfInventoryRows + 10;
                        PopulateDebitNotesFromImportedData(taxLedgersNamesAndIndexes, purchaseLedgerNamesAndIndexes);
                        // The file name carries day, month, year, hour, minute and second, so
                        // imports started in different seconds get distinct names.
                        string csvFolderPath = System.IO.Path.Combine(AppDataFolder, "Import");
                        string csvFileName = "Purchase_" + System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                        csvFolderPath = System.IO.Path.Combine(csvFolderPath, csvFileName);
                        debitNotesSpreadSheet.SaveAs(csvFolderPath);
                        if (MessageBox.Show("Purchase Import Sheet is successfully created at " + csvFolderPath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // Process.Start on a file path opens the file with whatever
                            // application the system associates with its type.
                            System.Diagnostics.Process.Start(csvFolderPath);
                        }
                        // The cleared range runs from actualDataStartRow to actualDataStartRow
                        // plus the entity count, inclusive, across all used columns of the first
                        // worksheet. Example: a start row of 3 and 250 entities clears rows 3 to
                        // 253.
                        int totalColumns = debitNotesSpreadSheet.Workbook.Worksheets[0].UsedRange.Columns.Count();
                        debitNotesSpreadSheet.Workbook.Worksheets[0].Range[actualDataStartRow, 1, actualDataStartRow + DebitNotesEntities.Count, totalColumns].Clear();
                    }
                    else
                    {
                        // The grid already has enough rows, so the entities are written straight
                        // into it and stay on screen.
                        PopulateDebitNotesFromImportedData(taxLedgersNamesAndIndexes, purchaseLedgerNamesAndIndexes);
                    }

                    // Runs after population, so a ledger column counts as unused only when no
                    // entity wrote a value into it.
                    DeleteUnusedPurchaseLedgers();
                    DeleteUnusedTaxLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while loading purchase entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Removes "Purchase" columns whose cells from actualDataStartRow down to the last used row
        /// are all blank. The row-1 category is compared case-insensitively through ToUpper.
        /// Columns are scanned from 1 up to one less than the used-column count taken before any
        /// deletion.
        /// </summary>
        private void DeleteUnusedPurchaseLedgers()
        {
            try
            {
                if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int usedColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                    for (int i = 1; i < usedColumns; i++)
                    {
                        if ("Purchase".ToUpper().Equals(debitNotesSpreadSheet.ActiveSheet.Range[1, i].Value.ToUpper()))
                        {
                            int totalRows = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            if (debitNotesSpreadSheet.ActiveSheet.Range[actualDataStartRow, i, totalRows, i].IsBlank)
                            {
                                debitNotesSpreadSheet.ActiveSheet.DeleteColumn(i);
                                // Deleting shifts the next column into position i, so i is stepped
                                // back to test that shifted column on the next pass.
                                i--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused purchase ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Works like DeleteUnusedPurchaseLedgers for "Duties and Taxes" columns, except that a
        /// column whose row-2 name is "Cess" is kept even when all its data cells are empty.
        /// </summary>
        private void DeleteUnusedTaxLedgers()
        {
            try
            {
                if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int usedColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                    for (int i = 1; i < usedColumns; i++)
                    {
                        if ("Duties and Taxes".ToUpper().Equals(debitNotesSpreadSheet.ActiveSheet.Range[1, i].Value.ToUpper()) && !"Cess".ToUpper().Equals(debitNotesSpreadSheet.ActiveSheet.Range[2, i].Value.ToUpper()))
                        {
                            int totalRows = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                            if (debitNotesSpreadSheet.ActiveSheet.Range[actualDataStartRow, i, totalRows, i].IsBlank)
                            {
                                debitNotesSpreadSheet.ActiveSheet.DeleteColumn(i);
                                // Steps back so the column that shifted into position i is tested
                                // next.
                                i--;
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
        /// Writes DebitNotesEntities into the sheet in list order, one entity per row starting at
        /// actualDataStartRow. It first locates eleven fixed columns by exact, case-sensitive match
        /// against the row-2 text, and writes nothing unless all eleven are found. Tax and purchase
        /// amounts go to the columns that the two maps give for each ledger name.
        /// </summary>
        private void PopulateDebitNotesFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes, Dictionary<string, int> purchaseLedgerNamesAndIndexes)
        {
            try
            {
                // An empty used range returns at once, before the column-index fields are reset.
                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // Resetting to -1, which means not found, stops a header located on an earlier
                // call from being reused when that header is now gone.
                voucherTypeColumnIndex = -1;
                dnDateColumnIndex = -1;
                dnNumberColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                supplierNameColumnIndex = -1;
                supplierGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                narrationColumnIndex = -1;
                totalColumnIndex = -1;
                natureOfReturnColumnIndex = -1;
                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Example: "DN_Number" in the fourth cell, columnIndex 3, sets dnNumberColumnIndex
                // to 4. If a header appears twice, the rightmost column wins.
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Voucher_Type".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        voucherTypeColumnIndex = columnIndex + 1;
                    }
                    else if ("DN_Date".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        dnDateColumnIndex = columnIndex + 1;
                    }
                    else if ("DN_Number".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        dnNumberColumnIndex = columnIndex + 1;
                    }
                    else if ("Invoice_Date".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                    }
                    else if ("Invoice_Number".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = columnIndex + 1;
                    }
                    else if ("Supplier_Name".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        supplierNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        supplierGstInColumnIndex = columnIndex + 1;
                    }
                    else if ("Place_of_Supply".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                    }
                    else if ("Narration".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    else if ("Total".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                    else if ("Nature_of_Return".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        natureOfReturnColumnIndex = columnIndex + 1;
                    }
                }

                if (voucherTypeColumnIndex != -1 && dnDateColumnIndex != -1 && dnNumberColumnIndex != -1 && invoiceDateColumnIndex != -1 && invoiceNumberColumnIndex != -1 && supplierNameColumnIndex != -1 && supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1 && narrationColumnIndex != -1 && totalColumnIndex != -1 && natureOfReturnColumnIndex != -1)
                {
                    int row = this.actualDataStartRow;
                    foreach (DebitNotesEntity debitNotesEntity in DebitNotesEntities)
                    {
                        // A null string is written as an empty cell. InvalidateCell after each
                        // write makes the grid repaint that cell from the new workbook value.
                        debitNotesSpreadSheet.ActiveSheet.Range[row, voucherTypeColumnIndex].Value = debitNotesEntity.VoucherType ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, voucherTypeColumnIndex);

                        // Dates use the "dd-MMM-yy" pattern: two-digit day, abbreviated month name
                        // and two-digit year. A null date gives an empty cell.
                        debitNotesSpreadSheet.ActiveSheet.Range[row, dnDateColumnIndex].Value = debitNotesEntity.DebitNoteDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, dnDateColumnIndex);

                        debitNotesSpreadSheet.ActiveSheet.Range[row, dnNumberColumnIndex].Value = debitNotesEntity.DebitNoteNumber ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, dnNumberColumnIndex);

                        debitNotesSpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].Value = debitNotesEntity.InvoiceDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, invoiceDateColumnIndex);

                        debitNotesSpreadSheet.ActiveSheet.Range[row, invoiceNumberColumnIndex].Value = debitNotesEntity.InvoiceNumber ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, invoiceNumberColumnIndex);

                        debitNotesSpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].Value = debitNotesEntity.SupplierName ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);

                        debitNotesSpreadSheet.ActiveSheet.Range[row, supplierGstInColumnIndex].Value = debitNotesEntity.SupplierGstIn ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, supplierGstInColumnIndex);

                        debitNotesSpreadSheet.ActiveSheet.Range[row, placeOfSupplyColumnIndex].Value = debitNotesEntity.PlaceOfSupply ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, placeOfSupplyColumnIndex);

                        debitNotesSpreadSheet.ActiveSheet.Range[row, narrationColumnIndex].Value = debitNotesEntity.Narration ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, narrationColumnIndex);

                        debitNotesSpreadSheet.ActiveSheet.Range[row, natureOfReturnColumnIndex].Value = debitNotesEntity.NatureOfReturn ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, natureOfReturnColumnIndex);

                        if (debitNotesEntity.TaxEntities != null)
                        foreach (var tax in debitNotesEntity.TaxEntities)
                        {
                            // The dictionary indexer throws KeyNotFoundException for a tax name
                            // that is not in the map; the catch below logs it and rethrows.
                            var taxColumnIndex = taxLedgersNamesAndIndexes[tax.TaxName];

                            debitNotesSpreadSheet.ActiveSheet.Range[row, taxColumnIndex].Value = tax.TaxAmount.ToString() ?? string.Empty;
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, taxColumnIndex);
                        }

                        // The entity must carry a non-null PurchaseLedgerEntities collection here,
                        // and each ledger name must be a key in purchaseLedgerNamesAndIndexes.
                        foreach (var ledger in debitNotesEntity.PurchaseLedgerEntities)
                        {
                            var ledgerColumnIndex = purchaseLedgerNamesAndIndexes[ledger.PurchaseLedgerName];

                            debitNotesSpreadSheet.ActiveSheet.Range[row, ledgerColumnIndex].Value = ledger.Amount.ToString() ?? string.Empty;
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, ledgerColumnIndex);
                        }

                        debitNotesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].Value = debitNotesEntity.TotalAmount.ToString() ?? string.Empty;
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);

                        // One row per entity, so entities land in consecutive rows with no gaps.
                        row++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating purchase with inventory from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Returns the purchase ledger names used by the entities that have no "Purchase" column
        /// yet, each name once and in order of first appearance. Null entities, null ledgers and
        /// blank names are skipped. Names are compared case-sensitively against the row-2 text.
        /// Example: entities naming A, B and A, with only B in the sheet, give the list containing
        /// A alone.
        /// </summary>
        private List<string> GetMissingPurchaseLedgerColumns()
        {
            try
            {
                var existingLedgers = GetPurchaseColumnsInSheet().Keys.ToList();
                List<string> missingLedgers = new List<string>();
                foreach (DebitNotesEntity debitNotesEntity in DebitNotesEntities)
                {
                    if (debitNotesEntity != null)
                    {
                        foreach (var ledger in debitNotesEntity.PurchaseLedgerEntities)
                        {
                            if (ledger != null && !string.IsNullOrWhiteSpace(ledger.PurchaseLedgerName))
                            {
                                if (!existingLedgers.Contains(ledger.PurchaseLedgerName) && !missingLedgers.Contains(ledger.PurchaseLedgerName))
                                {
                                    missingLedgers.Add(ledger.PurchaseLedgerName);
                                }
                            }
                        }
                    }
                }
                return missingLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Returns the one-based column just to the right of the last "Duties and Taxes" column.
        /// Example: tax columns at zero-based positions 5 and 6 make lastTaxLedgerIndex 7 and the
        /// result 8. With no tax column the result is 0, and with an empty used range it is -1.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int lastTaxLedgerIndex = -1;

                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastTaxLedgerIndex;
                }

                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Duties and Taxes".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        lastTaxLedgerIndex = i + 1;
                    }
                }

                return lastTaxLedgerIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Same as GetLastTaxLedgerIndex but for "Purchase" columns, with the same results of 0
        /// when none is found and -1 for an empty used range.
        /// </summary>
        private int GetLastPurchaseLedgerIndex()
        {
            try
            {
                int lastPurchaseLedgerIndex = -1;

                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastPurchaseLedgerIndex;
                }

                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Purchase".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        lastPurchaseLedgerIndex = i + 1;
                    }
                }

                return lastPurchaseLedgerIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Maps the row-2 name of each "Duties and Taxes" column to its one-based column number.
        /// The category match is exact and case-sensitive here, unlike the ToUpper comparison in
        /// DeleteUnusedTaxLedgers. When two columns share a name, the rightmost one is kept; an
        /// empty sheet gives an empty map.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> totalTaxLedger = new Dictionary<string, int>();
                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return totalTaxLedger;
                }

                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Duties and Taxes".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        totalTaxLedger[debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText] = i + 1;
                    }
                }
                return totalTaxLedger;
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while lgetting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Same as GetTaxColumnsInSheet for "Purchase" columns, mapping each ledger name in row 2
        /// to its one-based column.
        /// </summary>
        private Dictionary<string, int> GetPurchaseColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> totalLedger = new Dictionary<string, int>();
                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return totalLedger;
                }

                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Purchase".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        totalLedger[debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText] = i + 1;
                    }
                }
                return totalLedger;
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while lgetting all purchase columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Same as GetMissingPurchaseLedgerColumns for tax names. It also skips entities whose
        /// TaxEntities is null or empty, so an entity without taxes adds nothing.
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                var existingTaxLedgers = GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingTaxLedgers = new List<string>();
                foreach (DebitNotesEntity debitNotesEntity in DebitNotesEntities)
                {
                    if (debitNotesEntity != null && debitNotesEntity.TaxEntities != null && debitNotesEntity.TaxEntities.Any())
                    {
                        foreach (var tax in debitNotesEntity.TaxEntities)
                        {
                            if (tax != null && !string.IsNullOrWhiteSpace(tax.TaxName))
                            {
                                if (!existingTaxLedgers.Contains(tax.TaxName) && !missingTaxLedgers.Contains(tax.TaxName))
                                {
                                    missingTaxLedgers.Add(tax.TaxName);
                                }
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
        /// Fills blank Voucher_Type cells in the data rows with a default. If there is exactly one
        /// child voucher type, that one is used. If there are several, the entry equal to "Debit
        /// Note" is used, and when none matches, nothing is filled. Rows are visited from
        /// actualDataStartRow, and the walk stops at the first row that is blank across all used
        /// columns, so rows after such a gap are left untouched.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (debitNotesChildVoucherTypes != null && debitNotesChildVoucherTypes.Count() == 1)
                {
                    string debitNotesChildVoucherType = debitNotesChildVoucherTypes[0];
                    int totalRows = debitNotesSpreadSheet.ActiveGrid.RowCount;
                    if (totalRows > 0)
                    {
                        int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < totalColumns; i++)
                        {
                            if ("Voucher_Type".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                // The column is stored one-based in the
                                // debitChildVoucherTypeColumnIndex field. If no row-2 header
                                // matches, the field keeps the value it held before this call.
                                this.debitChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        // The bound totalRows + 1 lets the one-based row index reach RowCount
                        // itself.
                        for (int i = actualDataStartRow; i < totalRows + 1; i++)
                        {
                            if (debitNotesSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                            {
                                break;
                            }

                            // Only blank or whitespace cells are filled, so voucher types already
                            // entered are kept.
                            if (debitChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(debitNotesSpreadSheet.ActiveSheet.Range[i, debitChildVoucherTypeColumnIndex].Value))
                            {
                                debitNotesSpreadSheet.ActiveSheet.Range[i, debitChildVoucherTypeColumnIndex].Value = debitNotesChildVoucherType.ToString();
                                debitNotesSpreadSheet.ActiveGrid.InvalidateCell(i, debitChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (debitNotesChildVoucherTypes != null && debitNotesChildVoucherTypes.Count() > 1)
                {
                    // The match is exact and case-sensitive.
                    string debitNote = debitNotesChildVoucherTypes.FirstOrDefault(s => s.Equals("Debit Note"));
                    if (string.IsNullOrWhiteSpace(debitNote))
                    {
                        _logger.Info("debitNotesChildVoucherType is null, empty or whitespace. Not able to set Debit Note as Voucher Type.");
                        return;
                    }

                    int totalRows = debitNotesSpreadSheet.ActiveGrid.RowCount;
                    if (totalRows > 0)
                    {
                        int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < totalColumns; i++)
                        {
                            if ("Voucher_Type".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                this.debitChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }

                        for (int i = actualDataStartRow; i < totalRows + 1; i++)
                        {
                            if (debitNotesSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                            {
                                break;
                            }

                            if (debitChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(debitNotesSpreadSheet.ActiveSheet.Range[i, debitChildVoucherTypeColumnIndex].Value))
                            {
                                debitNotesSpreadSheet.ActiveSheet.Range[i, debitChildVoucherTypeColumnIndex].Value = debitNote.ToString();
                                debitNotesSpreadSheet.ActiveGrid.InvalidateCell(i, debitChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting default voucher type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Verification stops with an error when the company-match check fails. Default voucher
        /// types are filled before PopulateResultDataTableAndValidateData(true), so rows left blank
        /// in Voucher_Type are validated with the default in place. Header errors get a targeted
        /// message naming the column; any other exception shows its full detail.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                SetDefaultVoucherType();

                PopulateResultDataTableAndValidateData(true);
            }
            catch (BlankColumnNameException columnException)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(columnException));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + columnException.ColumnIndex, true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Purchase sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
        /// <summary>
        /// Creates CompanyTemplateFolderPath, then saves the current sheet to
        /// CompanyTemplateFilePath. Unlike the other methods here, a failure is only logged and not
        /// rethrown, so the caller carries on.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                this.fileUtility.CreateFolder(CompanyTemplateFolderPath);
                debitNotesSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }
        /// <summary>
        /// Opens the CSV template at CsvTemplateFilePath in a separate workbook, not the on-screen
        /// sheet. It records the row-2 names of the template's "Purchase" columns, with the row-1
        /// category matched case-insensitively, in inputLedgers["Purchase"]. The list is stored
        /// even when empty and replaces any earlier entry. The ExcelEngine is disposed when the
        /// using block ends.
        /// </summary>
        private void SetInputPurchaseLedgers()
        {
            try
            {
                List<string> purchaseLedgers = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    var workSheet = application.Workbooks[0].Worksheets[0];
                    // The guard tests the on-screen grid's row count, not the template's; when the
                    // grid has no rows, an empty list is stored.
                    if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int totalColumns = workSheet.UsedRange.Columns.Count();
                        // Scans template columns 1 up to one less than the template's used-column
                        // count.
                        for (int i = 1; i < totalColumns; i++)
                        {
                            if ("Purchase".ToUpper().Equals(workSheet.Range[1, i].Value.ToUpper()))
                            {
                                purchaseLedgers.Add(workSheet.Range[2, i].Value);
                            }
                        }
                    }
                    inputLedgers["Purchase"] = purchaseLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input purchase ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Works like SetInputPurchaseLedgers, but collects the row-2 names of columns whose row-1
        /// category is "Expenses / Income" and stores them in inputLedgers under that same key.
        /// </summary>
        private void SetInputExpenseLedgers()
        {
            try
            {
                List<string> purchaseLedgers = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    var workSheet = application.Workbooks[0].Worksheets[0];
                    if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int totalColumns = workSheet.UsedRange.Columns.Count();
                        for (int i = 1; i < totalColumns; i++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(workSheet.Range[1, i].Value.ToUpper()))
                            {
                                purchaseLedgers.Add(workSheet.Range[2, i].Value);
                            }
                        }
                    }
                    inputLedgers["Expenses / Income"] = purchaseLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
