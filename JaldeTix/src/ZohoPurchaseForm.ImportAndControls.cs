/*
 * Fills the purchase spreadsheet grid with imported purchase entities and handles several of the
 * form's controls. Before any rows are written, purchase-ledger and tax-ledger columns that are
 * missing get inserted beside the existing ones, each with a group header in the top row and the
 * ledger name in the second row. The resulting name-to-column maps are merged with a fresh scan of
 * the sheet and handed to the row writer. The column index fields set while populating are shared
 * with the round-off handler, which recomputes the Total and round-off cells of each row and the
 * summary amount. Other handlers reload the sheet from the template, rebuild the voucher-type
 * dropdown list in the template file, guard form closing against unsaved data and format the
 * progress bar text.
 */
using BusinessEntity;
using BusinessLayer;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using log4net;


namespace JaldeTix
{
    public partial class ZohoPurchaseForm : Form
    {
        #region Tax Functions
        /// <summary>
        /// Collects ledger names from the purchases' tax entries that have no column yet. Names are
        /// compared by exact, case-sensitive text against the keys of GetTaxColumnsInSheet, and
        /// null entries and blank names are skipped. Each name is kept once, in first-seen order,
        /// so taxes "CGST", "SGST", "CGST" with only a CGST column present yield ["SGST"].
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                List<string> columnsList = this.GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingList = new List<string>();

                foreach (var purchase in this.PurchaseEntities)
                {
                    if ((purchase is not null)
                        && (purchase.TaxEntities is not null)
                        && (purchase.TaxEntities.Any()))
                    {
                        foreach (var purchaseTax in purchase.TaxEntities)
                        {
                            if ((purchaseTax is not null)
                                && (!string.IsNullOrWhiteSpace(purchaseTax.TaxName))
                                && (!columnsList.Contains(purchaseTax.TaxName))
                                && (!missingList.Contains(purchaseTax.TaxName)))
                            {
                                missingList.Add(purchaseTax.TaxName);
                            }
                        }
                    }
                }

                return missingList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing tax ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Finds the one-based insertion point just right of the last column whose top header reads
        /// "Duties and Taxes". Rows[0] is the row that Range row 1 addresses, i + 1 turns the
        /// zero-based loop index into a one-based column, and the final + 1 steps past it. With
        /// that header at zero-based 4 and 5, lastIndex becomes 6 and 7 is returned.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int lastIndex = -1;
                int rowsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // An empty used range returns -1 here, unlike the 0 returned when rows exist but
                // no column has the tax header.
                if (rowsCount == 0)
                {
                    return lastIndex;
                }

                int columnsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnsCount; i++)
                {
                    // Later matches overwrite lastIndex because the loop never breaks, so the
                    // rightmost tax column wins even when tax columns are not adjacent.
                    if (("Duties and Taxes".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText)))
                    {
                        lastIndex = i + 1;
                    }
                }

                return (lastIndex + 1);
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Inserts one column per missing tax ledger and returns only the new names with their
        /// one-based column numbers. Existing columns are left out of the result, so the caller
        /// merges it with a fresh sheet scan. Nothing is inserted when the used range is empty,
        /// even if taxes are missing.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> dicTaxNamesAndIndex = new Dictionary<string, int>();
                List<string> missingList = this.GetMissingTaxLedgerColumns();
                int rowsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowsCount == 0)
                {
                    return dicTaxNamesAndIndex;
                }

                int columnInsertIndex = this.GetLastTaxLedgerIndex();

                // Each new column goes at the running insert index, which then moves right by one,
                // so missing ["IGST", "Cess"] with insert point 7 land in columns 7 and 8 in list
                // order.
                foreach (var newLedgerName in missingList)
                {
                    // After the insert, index - 1 is the column to the left of the new one, and
                    // its styles are copied. For the first insert that column is the last existing
                    // tax column.
                    this.purchaseSpreadSheet.ActiveSheet.InsertColumn(columnInsertIndex);
                    this.purchaseSpreadSheet.ActiveSheet.Range[1, columnInsertIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[1, columnInsertIndex - 1].CellStyle;
                    // Row 1 gets the group header that GetLastTaxLedgerIndex matches, and row 2
                    // gets the ledger name that becomes the map key.
                    this.purchaseSpreadSheet.ActiveSheet.Range[1, columnInsertIndex].Value = "Duties and Taxes";
                    // InvalidateCell makes the grid repaint the cell whose value was just changed
                    // in the sheet.
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, columnInsertIndex);

                    this.purchaseSpreadSheet.ActiveSheet.Range[2, columnInsertIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[2, columnInsertIndex - 1].CellStyle;
                    this.purchaseSpreadSheet.ActiveSheet.Range[2, columnInsertIndex].Value = newLedgerName;
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(2, columnInsertIndex);

                    // rowsCount was read before any insert, and adding columns does not change it,
                    // so every used row from 1 down takes the neighbour's style, including the two
                    // header rows styled above.
                    for (int i = 1; i <= rowsCount; i++)
                    {
                        this.purchaseSpreadSheet.ActiveSheet.Range[i, columnInsertIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[i, columnInsertIndex - 1].CellStyle;
                    }
                    dicTaxNamesAndIndex[newLedgerName] = columnInsertIndex;
                    columnInsertIndex++;
                }

                return dicTaxNamesAndIndex;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Purchases Functions
        /// <summary>
        /// Maps the ledger name in the second header row to its one-based column, for each column
        /// whose top header is "Sales". That header is also the one given to newly inserted
        /// purchase ledger columns. If two such columns share a name, the rightmost wins, and an
        /// empty used range gives an empty map.
        /// </summary>
        private Dictionary<string, int> GetPurchaseColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> dicPurchaseLedgerNamesAndIndex = new Dictionary<string, int>();
                int rowsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowsCount == 0)
                {
                    return dicPurchaseLedgerNamesAndIndex;
                }

                // The column count here covers the whole used range, while the last-index helpers
                // count the columns of a single row.
                int columnsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < columnsCount; i++)
                {
                    if (("Sales".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText)))
                    {
                        // Rows[1] is the second header row, where each column's ledger name sits.
                        // The stored i + 1 is the one-based column number that Range expects.
                        dicPurchaseLedgerNamesAndIndex[this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText] = (i + 1);
                    }
                }

                return dicPurchaseLedgerNamesAndIndex;
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while lgetting all purchase columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like GetMissingTaxLedgerColumns but for purchase ledgers. It returns distinct,
        /// non-blank purchase ledger names that are absent from the "Sales" column map, in
        /// first-seen order. Each non-null purchase's PurchaseLedgerEntities is iterated directly,
        /// so that list must be present.
        /// </summary>
        private List<string> GetMissingPurchaseLedgerColumns()
        {
            try
            {
                List<string> columnsList = this.GetPurchaseColumnsInSheet().Keys.ToList();
                List<string> missingList = new List<string>();

                foreach (var purchase in this.PurchaseEntities)
                {
                    if (purchase is not null)
                    {
                        foreach (var purchaseLedger in purchase.PurchaseLedgerEntities)
                        {
                            if ((purchaseLedger is not null)
                                && (!string.IsNullOrWhiteSpace(purchaseLedger.PurchaseLedgerName))
                                && (!columnsList.Contains(purchaseLedger.PurchaseLedgerName))
                                && (!missingList.Contains(purchaseLedger.PurchaseLedgerName)))
                            {
                                missingList.Add(purchaseLedger.PurchaseLedgerName);
                            }
                        }
                    }
                }

                return missingList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Uses the same scheme as GetLastTaxLedgerIndex but matches the top header "Purchase". It
        /// returns one past the rightmost such one-based column, 0 when none exists, and -1 for an
        /// empty used range.
        /// </summary>
        private int GetLastPurchaseLedgerIndex()
        {
            try
            {
                int lastIndex = -1;
                int rowsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowsCount == 0)
                {
                    return lastIndex;
                }

                int columnsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnsCount; i++)
                {
                    if (("Purchase".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText)))
                    {
                        lastIndex = i + 1;
                    }
                }

                return (lastIndex + 1);
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Inserts purchase ledger columns the same way AddMissingTaxLedgerColumns does, starting
        /// after the last "Purchase"-headed column. It returns only the new name-to-column pairs.
        /// </summary>
        private Dictionary<string, int> AddMissingPurchaseLedgerColumns()
        {
            try
            {
                Dictionary<string, int> dicPurchaseLedgerNamesAndIndex = new Dictionary<string, int>();
                List<string> missingList = this.GetMissingPurchaseLedgerColumns();
                int rowsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowsCount == 0)
                {
                    return dicPurchaseLedgerNamesAndIndex;
                }

                int columnInsertIndex = this.GetLastPurchaseLedgerIndex();

                foreach (var newLedgerName in missingList)
                {
                    this.purchaseSpreadSheet.ActiveSheet.InsertColumn(columnInsertIndex);
                    this.purchaseSpreadSheet.ActiveSheet.Range[1, columnInsertIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[1, columnInsertIndex - 1].CellStyle;
                    // New columns are headed "Sales", so GetPurchaseColumnsInSheet picks them up
                    // on its next scan and LoadPurchaseEntities can take their indices from there.
                    this.purchaseSpreadSheet.ActiveSheet.Range[1, columnInsertIndex].Value = "Sales";
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, columnInsertIndex);

                    this.purchaseSpreadSheet.ActiveSheet.Range[2, columnInsertIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[2, columnInsertIndex - 1].CellStyle;
                    this.purchaseSpreadSheet.ActiveSheet.Range[2, columnInsertIndex].Value = newLedgerName;
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(2, columnInsertIndex);

                    for (int i = 1; i <= rowsCount; i++)
                    {
                        this.purchaseSpreadSheet.ActiveSheet.Range[i, columnInsertIndex].CellStyle = this.purchaseSpreadSheet.ActiveSheet.Range[i, columnInsertIndex - 1].CellStyle;
                    }
                    dicPurchaseLedgerNamesAndIndex[newLedgerName] = columnInsertIndex;
                    columnInsertIndex++;
                }

                return dicPurchaseLedgerNamesAndIndex;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Writes PurchaseEntities into the grid and does nothing when the list is null or empty.
        /// Purchase columns are added and mapped before tax columns, then both maps go to
        /// PopulatePurchaseFromImportedData. Lists larger than IntegerConstant.MaxRowCapacity are
        /// also saved to a CSV file and then cleared from the grid.
        /// </summary>
        private void LoadPurchaseEntities()
        {
            try
            {
                if ((this.PurchaseEntities != null) && (this.PurchaseEntities.Any()))
                {

                    _logger.Info("Start importing the purchase data.");

                    Dictionary<string, int> dicPurchaseLedgerNamesAndIndex = this.AddMissingPurchaseLedgerColumns();
                    // The fresh scan overwrites entries from the insert step, so every "Sales"
                    // column present after insertion is in the map at its current position.
                    Dictionary<string, int> dicPurchaseLedgerNamesAndIndex2 = this.GetPurchaseColumnsInSheet();

                    foreach (var pair in dicPurchaseLedgerNamesAndIndex2.Keys)
                    {
                        dicPurchaseLedgerNamesAndIndex[pair] = dicPurchaseLedgerNamesAndIndex2[pair];
                    }

                    // The purchase map is fixed before tax columns are inserted, so its indices
                    // hold only while the tax insert point lies right of every purchase column. An
                    // insert to their left would shift each of them by one.
                    Dictionary<string, int> dicTaxLedgerNamesAndIndex = this.AddMissingTaxLedgerColumns();
                    Dictionary<string, int> dicTaxLedgerNamesAndIndex2 = this.GetTaxColumnsInSheet();

                    foreach (var pair in dicTaxLedgerNamesAndIndex2.Keys)
                    {
                        dicTaxLedgerNamesAndIndex[pair] = dicTaxLedgerNamesAndIndex2[pair];
                    }

                    this.PopulatePurchaseFromImportedData(dicTaxLedgerNamesAndIndex, dicPurchaseLedgerNamesAndIndex);

                    // Above the capacity, the filled sheet is saved in the Import folder under
                    // AppDataFolder. The file name is "Purchase_" plus the local time in
                    // ddMMyyyy_HHmmss form and a .csv extension.
                    if (this.PurchaseEntities.Count > IntegerConstant.MaxRowCapacity)
                    {
                        string outputFilePath = Path.Combine(AppDataFolder, "Import");
                        string fileName = "Purchase_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                        outputFilePath = Path.Combine(outputFilePath, fileName);
                        this.purchaseSpreadSheet.SaveAs(outputFilePath);

                        // The saved file is opened only on a Yes answer; either way the grid rows
                        // are cleared afterwards.
                        if (MessageBox.Show("Purchase Import Sheet is successfully created at " + outputFilePath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        { 
                            System.Diagnostics.Process.Start(outputFilePath); 
                        }
                        int columnsCount = this.purchaseSpreadSheet.Workbook.Worksheets[0].UsedRange.Columns.Count();
                        int rowsCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;
                        // Clears rows actualDataStartRow through actualDataStartRow + Count across
                        // the used columns, one row more than there are purchases. With data
                        // starting at row 3 and 5000 purchases, rows 3 to 5003 are cleared.
                        this.purchaseSpreadSheet.Workbook.Worksheets[0].Range[this.actualDataStartRow, 1, this.actualDataStartRow + this.PurchaseEntities.Count, columnsCount].Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while loading purchase entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes one grid row per purchase, starting at actualDataStartRow and following list
        /// order. The eight fixed columns are found by name in the second header row. Tax and
        /// purchase ledger amounts go to the columns given by the two maps, keyed by ledger name.
        /// </summary>
        private void PopulatePurchaseFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes, Dictionary<string, int> purchaseLedgerNamesAndIndexes)
        {
            try
            {
                int rowsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowsCount == 0)
                {
                    return;
                }

                // Resetting to -1 first stops indices left over from an earlier sheet from passing
                // the check below. The round-off handler also reads these fields.
                this.voucherTypeColumnIndex = -1;
                this.invoiceDateColumnIndex = -1;
                this.invoiceNumberColumnIndex = -1;
                this.supplierNameColumnIndex = -1;
                this.supplierGstInColumnIndex = -1;
                this.placeOfSupplyColumnIndex = -1;
                this.narrationColumnIndex = -1;
                this.totalColumnIndex = -1;

                int columnsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Each column is tested against the names in turn and sets at most one index. If a
                // name appears in two columns, the rightmost one is kept.
                for (int i = 0; i < columnsCount; i++)
                {
                    if (("Voucher_Type").Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.voucherTypeColumnIndex = i + 1;

                    }
                    else if (("Invoice_Date").Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.invoiceDateColumnIndex = i + 1;
                    }
                    else if (("Invoice_Number").Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.invoiceNumberColumnIndex = i + 1;
                    }
                    else if (("Supplier_Name").Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.supplierNameColumnIndex = i + 1;
                    }
                    else if (("Supplier_GSTIN").Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.supplierGstInColumnIndex = i + 1;
                    }
                    else if (("Place_of_Supply").Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.placeOfSupplyColumnIndex = i + 1;
                    }
                    else if (("Narration").Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.narrationColumnIndex = i + 1;
                    }
                    else if (("Total").Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.totalColumnIndex = i + 1;
                    }
                }

                // All eight fixed columns must be present; otherwise the method returns without
                // writing any purchase and without raising an error.
                if ((this.voucherTypeColumnIndex != -1)
                    && (this.invoiceDateColumnIndex != -1)
                    && (this.invoiceNumberColumnIndex != -1)
                    && (this.supplierNameColumnIndex != -1)
                    && (this.supplierGstInColumnIndex != -1)
                    && (this.placeOfSupplyColumnIndex != -1)
                    && (this.narrationColumnIndex != -1)
                    && (this.totalColumnIndex != -1))
                {
                    int rowIndex = this.actualDataStartRow;
                    foreach (var purchase in this.PurchaseEntities)
                    {
                        this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.voucherTypeColumnIndex].Value = (purchase.VoucherType ?? string.Empty);
                        this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.voucherTypeColumnIndex);

                        // The invoice date is written as text in dd-MMM-yy form rather than as a
                        // date value.
                        this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.invoiceDateColumnIndex].Value = (purchase.InvoiceDate.ToString("dd-MMM-yy") ?? string.Empty);
                        this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.invoiceDateColumnIndex);

                        this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.invoiceNumberColumnIndex].Value = (purchase.InvoiceNumber ?? string.Empty);
                        this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.invoiceNumberColumnIndex);

                        this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.supplierNameColumnIndex].Value = (purchase.SupplierName ?? string.Empty);
                        this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.supplierNameColumnIndex);

                        this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.supplierGstInColumnIndex].Value = (purchase.SupplierGstIn ?? string.Empty);
                        this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.supplierGstInColumnIndex);

                        this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = (purchase.PlaceOfSupply ?? string.Empty);
                        this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);

                        this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.narrationColumnIndex].Value = (purchase.Narration ?? string.Empty);
                        this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.narrationColumnIndex);

                        if (purchase.TaxEntities != null)
                        foreach (var taxEntiry in purchase.TaxEntities)
                        {
                            // The map indexer throws KeyNotFoundException for a tax name that has
                            // no entry; the catch below logs it and rethrows.
                            int index = taxLedgersNamesAndIndexes[taxEntiry.TaxName];
                            this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, index].Value = (taxEntiry.TaxAmount.ToString() ?? string.Empty);
                            this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, index);
                        }

                        // PurchaseLedgerEntities is iterated without a null test, so each purchase
                        // must carry a list, possibly empty, and every ledger name in it needs a
                        // map entry.
                        foreach (var purchaseLedgerEntiry in purchase.PurchaseLedgerEntities)
                        {
                            int index = purchaseLedgerNamesAndIndexes[purchaseLedgerEntiry.PurchaseLedgerName];
                            this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, index].Value = (purchaseLedgerEntiry.Amount.ToString() ?? string.Empty);
                            this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, index);
                        }

                        // Total is written from TotalAmount as given; it is not recomputed here
                        // from the ledger and tax amounts.
                        this.purchaseSpreadSheet.ActiveSheet.Range[rowIndex, this.totalColumnIndex].Value = (purchase.TotalAmount.ToString() ?? string.Empty);
                        this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.totalColumnIndex);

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
        #endregion
        #region Event Handlers
        /// <summary>
        /// Reloads the grid from the CSV template and rebuilds the dropdown sources and summary
        /// labels. Child voucher types are populated before
        /// SetPurchaseChildVoucherNameDropdownValues, which sorts that list and writes it out.
        /// Failures are logged and shown rather than rethrown, because this runs as an event
        /// handler.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                this.purchaseSpreadSheet.Open(CsvTemplateFilePath);
                this.PopulatePurchaseChildVoucherTypes();
                this.SetPurchaseChildVoucherNameDropdownValues();
                this.SetTaxDropdownValues();
                this.SetExpenseDropdownValues();
                this.SetRoundingOffDropdownValues();
                this.SetSupplierNameDropdownValues();
                this.SetPurchaseLedgerNameDropdownValues();
                this.ResetSummary();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while resetting the purchase spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }
        #endregion
        #region Private Utility Functions

        /// <summary>
        /// Works on the template file through its own ExcelEngine workbook, not on the open grid,
        /// and saves the result back to CsvTemplateFilePath. It finds the Voucher_Type column in
        /// the header row above actualDataStartRow and writes the sorted purchaseChildVoucherTypes
        /// into column A of a hidden sheet. It then points that column's data validation at the
        /// list. The workbook is saved even when no Voucher_Type column is found.
        /// </summary>
        private void SetPurchaseChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    IWorkbook workbook;
                    workbook = application.Workbooks.Add(this.CsvTemplateFilePath);
                    var sheet = workbook.Worksheets[0];
                    sheet.EnableSheetCalculations();
                    int rowIndex = this.actualDataStartRow;

                    // The validation range ends at the displayed grid's RowCount, and a grid with
                    // no rows skips the column search entirely.
                    int rowsCount = this.purchaseSpreadSheet.ActiveGrid.RowCount;

                    int columnIndex = -1;
                    if (rowsCount > 0)
                    {
                        int columnsCount = sheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnsCount; i++)
                        {
                            // Upper-casing both sides makes the header match case-insensitive. The
                            // search stops at the first match, and columnIndex stays -1 when
                            // nothing matches.
                            if ("Voucher_Type".ToUpper().Equals(sheet.Range[this.actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                columnIndex = i;
                                break;
                            }
                        }
                    }

                    if (columnIndex != -1) // Voucher type column exists
                    {
                        IDataValidation dataValidation = sheet.Range[rowIndex, columnIndex, rowsCount, columnIndex].DataValidation;
                        // Sort works in place, so the field itself stays sorted for any later
                        // reader.
                        this.purchaseChildVoucherTypes.Sort();

                        // The helper sheet is created once and reused. It is cleared each time so
                        // entries from a longer earlier list do not remain.
                        if (workbook.Worksheets.Where(w => "PURCHASE_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_CHILD_VOUCHER_TYPES");
                        }

                        IWorksheet childVoucherTypesSheet = workbook.Worksheets["PURCHASE_CHILD_VOUCHER_TYPES"];
                        childVoucherTypesSheet.Clear();
                        childVoucherTypesSheet.Visibility = WorksheetVisibility.Hidden;

                        if (this.purchaseChildVoucherTypes.Count > 0)
                        {
                            int col1RowsCount = childVoucherTypesSheet.UsedRange.Rows.Count();
                            IRange range = childVoucherTypesSheet.Range;
                            int tempIndex = 0;
                            // Types fill rows 1 to n of column A in sorted order; ["Local",
                            // "Import"] puts Import in A1 and Local in A2.
                            foreach (var pair in this.purchaseChildVoucherTypes)
                            {
                                tempIndex++;
                                range[tempIndex, 1].Value = pair;
                            }
                            col1RowsCount = childVoucherTypesSheet.UsedRange.Rows.Count();

                            // A User-type validation over the helper range offers its values as an
                            // in-cell list. With ShowErrorBox off, entries outside the list bring
                            // up no error box.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = childVoucherTypesSheet.UsedRange[1, 1, col1RowsCount, 1];

                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(this.CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the summary labels to their bare captions with no values.
        /// </summary>
        private void ResetSummary()
        {
            try
            {
                this.lblTotalRecord.Text = "Total Records: ";
                this.lblTotalAmount.Text = "Total Amount: ";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the round-off option last chosen, which the dropdown handler stores as the
        /// button's own text.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return this.splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Applies the chosen round-off option to every data row. It sums the amount cells from
        /// Narration up to the column before Total, and numberUtility splits that sum into a
        /// rounded total and a round-off amount. Both are written back, and the summary label shows
        /// the grand total of the Total column.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string currentSelectedRoundOffValue = e.ClickedItem.Text;
                // The button text is set first because GetCurrentRoundOffValue reads it while the
                // rows below are recomputed.
                this.splitRoundOffButton.Text = currentSelectedRoundOffValue;

                int columnsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Scans the second header row. The round-off column is taken to be the one just
                // left of Total, because i is Total's zero-based index and so equals the one-based
                // number of its left neighbour.
                for (int i = 0; i < columnsCount; i++)
                {
                    if ("Total".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.totalColumnIndex = i + 1;
                        this.roundOffColumnIndex = i;
                    }
                    if ("Narration".Equals(this.purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.narrationColumnIndex = i + 1;
                    }
                }

                // Each missing column is reported on its own, and processing stops before any cell
                // is changed.
                if (this.totalColumnIndex == -1)
                {
                    string errorMessage = "Total column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }
                if (this.roundOffColumnIndex == -1)
                {
                    string errorMessage = "RoundOff column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }
                if (this.narrationColumnIndex == -1)
                {
                    string errorMessage = "Narration column does not exists.";
                    this.ShowErrorMessage(errorMessage, true);
                    return;
                }

                var rowsCount = this.purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                decimal sumOfVoucherTotalAmount = 0m;
                // Rows run from actualDataStartRow through the last used row. The first row that
                // is blank across all used columns ends the pass, so rows after a gap are left
                // untouched.
                for (int i = this.actualDataStartRow; i < rowsCount + 1; i++)
                {
                    if (this.purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnsCount].IsBlank)
                    {
                        break;
                    }

                    decimal total = 0;
                    // With Narration in column 8 and Total in column 15, round-off is column 14,
                    // and columns 8 to 13 are summed through RoundingCellValue, Narration
                    // included.
                    for (int j = this.narrationColumnIndex; j < this.roundOffColumnIndex; j++)
                    {
                        decimal cellValue = this.RoundingCellValue(i, j);
                        total += cellValue;
                    }
                    this.numberUtility.GetRoundOffAndTotalValues(this.GetCurrentRoundOffValue(), total, out decimal totalAmount, out decimal roundOffValue);
                    this.purchaseSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].Value = totalAmount.ToString();
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, this.totalColumnIndex);
                    this.purchaseSpreadSheet.ActiveSheet.Range[i, this.roundOffColumnIndex].Value = roundOffValue.ToString();
                    this.purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, this.roundOffColumnIndex);

                    // The grand total is built by parsing the text just written, so a Total that
                    // does not parse as a decimal is left out.
                    if (decimal.TryParse(this.purchaseSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].Value, out decimal number))
                    {
                        sumOfVoucherTotalAmount += number;
                    }
                }

                // Only the amount label changes here, formatted for the local currency by
                // stringUtility; the record count label is untouched.
                string localCurrencyValue = this.stringUtility.GetLocalCurrencyData(sumOfVoucherTotalAmount);
                this.lblTotalAmount.Text = "Total Amount: " + localCurrencyValue;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Before the form closes, offers to save when uiHelper reports unsaved data, passing
        /// actualDataStartRow - 2 and actualDataStartRow. Answering No closes without saving. If an
        /// exception occurs, it is shown and the close still proceeds.
        /// </summary>
        private void PurchaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (this.uiHelper.HasWorkSheetUnSavedData(this.purchaseSpreadSheet, this.actualDataStartRow - 2, this.actualDataStartRow))
                {
                    if (DialogResult.Yes.Equals(MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)))
                    {
                        if (this.uiHelper.SaveXlsxFile(this.purchaseSpreadSheet))
                        {
                            this.ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            // Cancelling keeps the form and its data open when the user chose to
                            // save but SaveXlsxFile returned false.
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Reads the top header row, which holds group names such as "Duties and Taxes" or "Sales",
        /// for the given one-based column.
        /// </summary>
        private string GetTopLevelLedgerName(int columnIndex)
        {
            try
            {
                return this.purchaseSpreadSheet.ActiveSheet.Range[1, columnIndex].Value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting top level ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Copies the checkbox state into doRunTimeChecks each time it changes.
                this.doRunTimeChecks = this.cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage, false);
            }
        }
        #endregion

        /// <summary>
        /// Action label that progressBar_ValueChanged puts at the front of the progress text.
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// Count the progress text measures against; once the bar value reaches it, the text adds
        /// "Refreshing..".
        /// </summary>
        public int TotalRecordsCount { get; set; }

        /// <summary>
        /// When true, the progress text shows only ActionName, with no counts.
        /// </summary>
        public bool IsFullMessage { get; set; }
        /// <summary>
        /// Adds to the bar's value. Exceptions are logged with their message only and then
        /// swallowed, so a progress update never interrupts the caller.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                this.progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the bar back to 0 and replaces ActionName unless the given name is blank, in which
        /// case the previous label stays.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }
                this.progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the text shown on the bar whenever its value changes. With ActionName "Import",
        /// value 40 and TotalRecordsCount 100 it reads "Import: 40 out of 100 records are
        /// processed."; at 100 or more, " Refreshing.." is appended. Exceptions are logged and
        /// swallowed.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (this.IsFullMessage)
                {
                    e.Text = this.ActionName;
                }
                else if (this.progressBar.Value < this.TotalRecordsCount)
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
    }
}
