using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BusinessEntity;
using ExcelDataUtility;
using log4net;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using SI = System.IO;
using System.Linq;
using Syncfusion.XlsIO;
using Utility;
using BusinessEntity.QuickBooks;
using JaldeTix.Utility;

namespace JaldeTix
{
    /// <summary>
    /// form to allow users to manage purchase with inventory vouchers with batch members
    /// </summary>
    public partial class PurchaseWithInventoryWithBatchForm : Form
    {
        /// <summary>
        /// logger instance
        /// </summary>

        /// <summary>
        /// Sets the purchase child voucher name dropdown values
        /// </summary>
        private void SetPurchaseChildVoucherNameDropdownValues()
        {
            try
            {
                // Opens the template file in its own XlsIO engine rather than in the on-screen
                // spreadsheet, edits it, and saves it back to the same path. The using block
                // disposes the engine at the end, including on failure.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Workbooks.Add with a path opens that file as the engine's only workbook,
                    // which the next line picks up at index 0.
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];
                    workSheet.EnableSheetCalculations();
                    int dataStartRowIndex = actualDataStartRow;
                    // The last row of the validation range comes from the on-screen grid's row
                    // count, not from the template. For example, a data start row of 3 and a grid
                    // of 500 rows puts the list on rows 3 through 500 of the found column.
                    int rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    var totalHeaderColumns = workSheet.UsedRange.Columns.Count();
                    int inventoryNameColumnIndex = -1;
                    if (rowCount > 0)
                    {
                        // The header row read here is the one just above the data start row.
                        // Matching is case-insensitive because both sides are upper-cased, and the
                        // first matching column wins. When the grid has no rows, the scan is
                        // skipped and no list is set up.
                        for (int columnIndex = 1; columnIndex < totalHeaderColumns; columnIndex++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(workSheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                inventoryNameColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }

                    // If no Voucher_Type header is found, the validation step is skipped, but the
                    // template is still saved below.
                    if (inventoryNameColumnIndex != -1)
                    {
                        IDataValidation validation = workSheet.Range[dataStartRowIndex, inventoryNameColumnIndex, rowCount, inventoryNameColumnIndex].DataValidation;
                        // Sort orders the shared list in place with the default string comparer,
                        // so the dropdown entries come out sorted, and any later reader of
                        // purchaseChildVoucherTypes also sees the sorted order.
                        purchaseChildVoucherTypes.Sort();
                        // The list sheet is created only when absent and is reused on later calls.
                        // The name check is an exact, case-sensitive match.
                        if (workbook.Worksheets.Where(w => "PURCHASE_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_CHILD_VOUCHER_TYPES");
                        }

                        var childVoucherTypesSheet = workbook.Worksheets["PURCHASE_CHILD_VOUCHER_TYPES"];
                        // Clearing first removes names left from an earlier save, so the sheet
                        // holds only the current list. Hiding it keeps the sheet out of view while
                        // the validation can still point at it.
                        childVoucherTypesSheet.Clear();
                        childVoucherTypesSheet.Visibility = WorksheetVisibility.Hidden;
                        // With an empty list, the validation object is fetched but left unchanged,
                        // and the hidden sheet stays empty.
                        if (purchaseChildVoucherTypes.Count > 0)
                        {
                            int rowCount2 = childVoucherTypesSheet.UsedRange.Rows.Count();
                            IRange rules2 = childVoucherTypesSheet.Range;
                            int rowIndex = 0;
                            // Names go into column A starting at row 1, one per row; for example,
                            // three voucher types fill A1:A3.
                            foreach (string name in purchaseChildVoucherTypes)
                            {
                                rowIndex++;
                                rules2[rowIndex, 1].Value = name;
                            }

                            // The rows are recounted after writing so that DataRange covers
                            // exactly the filled cells, such as A1:A3 for three names.
                            rowCount2 = childVoucherTypesSheet.UsedRange.Rows.Count();
                            // A User type with a DataRange turns each target cell into a list
                            // drawn from the hidden sheet. With ShowErrorBox off, no error alert
                            // is raised for a value outside the list, and the prompt settings show
                            // the input message when the cell is selected.
                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = childVoucherTypesSheet.UsedRange[1, 1, rowCount2, 1];
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                        }
                    }

                    // Saving overwrites the template in place, so the list and hidden sheet
                    // persist in the file at CsvTemplateFilePath.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                // The error is logged and rethrown, leaving the handling to the caller while the
                // detail stays in the log.
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Sets the number format.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                // rowCount bounds both formatting loops below, which run from actualDataStartRow
                // up to, but not including, this count.
                int rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                int columnCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Scans the second header row (Rows[1] is a zero-based array) and adds 1 to each
                // position to get a one-based Range column; for example, Inventory_Rate at
                // position 14 becomes column 15. The fields are written only on a match and none
                // is reset here, so a header missing from this sheet leaves whatever value the
                // field already held.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Inventory_Amount".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                    }
                    if ("Total".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                    if ("Inventory_Qty".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = columnIndex + 1;
                    }
                    if ("Inventory_Rate".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = columnIndex + 1;
                    }
                }
                // The rate column gets two decimal places on every data row.
                if (inventoryRateColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].NumberFormat = "0.00";
                    }
                }
                // Both ends must be known. The inclusive range from Inventory_Amount to Total also
                // formats every tax and ledger column that sits between them; for example, amount
                // at 18 and total at 22 formats columns 18 through 22.
                if (inventoryAmountColumnIndex != -1 && totalColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        for (int columnIndex = inventoryAmountColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
                        {
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while setting number format. Exception: {exception.GetExceptionDetail()}");
                throw;
            }
        }

        /// <summary>
        /// Purchase with inventory with batch spread sheet workbook loaded
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">WorkbookLoadedEventArgs value</param>
        private void purchaseWithInventoryWithBatchSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                // The null and count checks cover a load event with no worksheets. The first sheet
                // becomes the active one, and every other method here reads the sheet through
                // ActiveSheet.
                if (purchaseWithInventoryWithBatchSpreadSheet.Workbook != null
                    && purchaseWithInventoryWithBatchSpreadSheet.Workbook.Worksheets != null
                    && purchaseWithInventoryWithBatchSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet = purchaseWithInventoryWithBatchSpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }

                // The formatting and loading steps run only when the workbook has at least one
                // grid.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    // SetNumberFormat runs before LoadPurchaseWithInventoryEntities, so by then
                    // inventoryAmountColumnIndex, totalColumnIndex and the qty and rate index
                    // fields reflect this sheet's headers wherever those headers exist.
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();

                    LoadPurchaseWithInventoryEntities();

                }
            }
            catch (Exception exception)
            {
                // Errors are logged and shown to the user instead of rethrown, so a failure stops
                // here and does not escape the event handler.
                string exceptionMessage = $"Excetpion while handling workbook loaded event. Exception: {exception.GetExceptionDetail()}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Returns all tax and expense Ledger Columns In Sheet
        /// </summary>
        /// <returns>
        /// Key - Tax Ledger name
        /// Value - Tax Ledger Column Index
        /// </returns>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                // Keys are ledger names from the second row and values are one-based columns. An
                // empty used range yields an empty map.
                Dictionary<string, int> pairs = new Dictionary<string, int>();

                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return pairs;
                }
                int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // A column counts when its first-row label is "Duties and Taxes" or "Expenses /
                // Income", and its ledger name is read from the row below. For example, a "Duties
                // and Taxes" label over "CGST" at position 11 adds CGST → 12. If two such columns
                // share a name, the later column's index replaces the earlier one.
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Duties and Taxes".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText) ||
                        "Expenses / Income".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        pairs[purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText] = columnIndex + 1;
                    }
                }
                return pairs;
            }
            catch (Exception exception)
            {
                _logger.Error("Excetpion while lgetting all tax columns. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Returns all missing tax ledger columns in the spread sheet
        /// </summary>
        /// <returns>list of tax ledger name</returns>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                // A name counts as present when any tax or expense column already carries it.
                List<string> taxLedgerNames = GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingTaxLedgerNames = new List<string>();
                // Collects tax names from every entity that have no column yet, in first-seen
                // order and without repeats. Null entities, null tax lists and blank names are
                // skipped. The comparison is case-sensitive, so "cgst" counts as missing even when
                // a "CGST" column exists. Only TaxEntities are checked here; names in
                // PurchaseLedgerEntities are never returned.
                foreach (var purchaseEntity in PurchaseWithInventoryWithBatchEntities)
                {
                    if (purchaseEntity != null && purchaseEntity.TaxEntities != null && purchaseEntity.TaxEntities.Any())
                    {
                        foreach (var taxEntity in purchaseEntity.TaxEntities)
                        {
                            if (taxEntity != null && !string.IsNullOrWhiteSpace(taxEntity.TaxName) && !taxLedgerNames.Contains(taxEntity.TaxName)
                                && !missingTaxLedgerNames.Contains(taxEntity.TaxName))
                            {
                                missingTaxLedgerNames.Add(taxEntity.TaxName);
                            }
                        }
                    }
                }
                return missingTaxLedgerNames;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting missing tax ledger columns. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Gets the index of the column next to the last tax ledger column
        /// </summary>
        /// <returns>One based Index</returns>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int index = -1;
                // An empty used range returns -1 directly, not -1 plus one. If no tax column
                // exists and inventoryAmountColumnIndex is still -1, the normal path returns 0.
                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return index;
                }
                // The column count comes from the used range's second row. The loop keeps
                // overwriting index, so the last "Duties and Taxes" column wins; "Expenses /
                // Income" columns are not considered here.
                int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Duties and Taxes".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        index = columnIndex + 1;
                    }
                }
                // One column is added past the last "Duties and Taxes" column. For example, if the
                // last tax column is 12, the result is 13. When no tax column exists, the result is
                // the column just after Inventory_Amount.
                return (index == -1 ? inventoryAmountColumnIndex : index) + 1;
            }
            catch (Exception exception)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Adds the missing ledger columns of the ledger group on spread Sheet
        /// </summary>
        /// <returns>
        /// Key - Tax Ledger name
        /// Value - Tax Ledger Column Index
        /// </returns>
        private Dictionary<string, int> AddMissingTaxLedgerColumns(List<string> missingTaxLedgerNames, string ledgerGroup)
        {
            try
            {
                // The returned map holds only the newly added names and their one-based columns.
                // An empty sheet adds nothing and returns an empty map, even when names were
                // passed in.
                Dictionary<string, int> pairs = new Dictionary<string, int>();
                int rowCount = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return pairs;
                }
                // The insert point is found once. Each new column goes there, and the point then
                // moves one to the right, so new columns appear in list order. For example, an
                // insert point of 13 with missing ["IGST", "Cess"] places IGST at 13 and Cess at
                // 14, and every column previously at 13 or beyond moves right by two. Any index
                // captured before this call that lies at or past the insert point, such as
                // totalColumnIndex or an entry from GetTaxColumnsInSheet, is then off by the
                // number of columns inserted.
                int lastTaxLedgerIndex = GetLastTaxLedgerIndex();
                foreach (var missingTaxLedger in missingTaxLedgerNames)
                {
                    // InsertColumn shifts the existing columns right, so the column just to the
                    // left of the new one serves as the style source for its header and data
                    // cells.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.InsertColumn(lastTaxLedgerIndex);
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex].CellStyle = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex - 1].CellStyle;
                    // The first-row label is ledgerGroup. When that label is "Duties and Taxes",
                    // the new column is found by GetTaxColumnsInSheet and GetLastTaxLedgerIndex on
                    // later calls.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex].Value = ledgerGroup;
                    // InvalidateCell makes the grid repaint a cell whose value was changed through
                    // the sheet model.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(1, lastTaxLedgerIndex);
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex].CellStyle = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex - 1].CellStyle;
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex].Value = missingTaxLedger;
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(2, lastTaxLedgerIndex);
                    // Copies the left neighbour's style down every used row, rows 1 and 2
                    // included, so the new data cells match the adjoining column.
                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, lastTaxLedgerIndex].CellStyle = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, lastTaxLedgerIndex - 1].CellStyle;
                    }
                    pairs[missingTaxLedger] = lastTaxLedgerIndex;
                    lastTaxLedgerIndex++;
                }
                return pairs;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding missing purchase ledger columns. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Populates the purchase with inventory from imported data
        /// </summary>
        /// <param name="taxLedgersNamesAndIndexes">Dictionary containing Tax Ledger names with column Index pairs</param>
        private void PopulatePurchaseWithInventoryFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes)
        {
            try
            {
                // An empty sheet gets nothing written.
                if (purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Every index is reset to -1 first, so a header absent from this sheet is detected
                // below instead of keeping a value from an earlier scan such as SetNumberFormat.
                voucherTypeColumnIndex = invoiceDateColumnIndex = invoiceNumberColumnIndex = -1;
                supplierNameColumnIndex = supplierGstInColumnIndex = placeOfSupplyColumnIndex = narrationColumnIndex = -1;
                purchaseLedgerNameColumnIndex = inventoryNameColumnIndex = inventoryQtyColumnIndex = inventoryRateColumnIndex = inventoryUnitOfMeasurementColumnIndex = hsnCodeColumnIndex = -1;
                inventoryAmountColumnIndex = totalColumnIndex = mfgDateColumnIndex = expDateColumnIndex = batchNumberColumnIndex = godownNameColumnIndex = -1;
                int totalColumns = purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Scans the second header row once. Through the else-if chain, each position
                // matches at most one header, and the match is stored one-based (+1). If a header
                // appears twice, the later column wins.
                for (int index = 0; index < totalColumns; index++)
                {
                    if ("Voucher_Type".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        voucherTypeColumnIndex = index + 1;
                    }
                    else if ("Invoice_Date".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        invoiceDateColumnIndex = index + 1;
                    }
                    else if ("Invoice_Number".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        invoiceNumberColumnIndex = index + 1;
                    }
                    else if ("Supplier_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        supplierNameColumnIndex = index + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        supplierGstInColumnIndex = index + 1;
                    }
                    else if ("Place_of_Supply".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        placeOfSupplyColumnIndex = index + 1;
                    }
                    else if ("HSN_Code".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        hsnCodeColumnIndex = index + 1;
                    }
                    else if ("Narration".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        narrationColumnIndex = index + 1;
                    }
                    else if ("Purchase_Ledger_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        purchaseLedgerNameColumnIndex = index + 1;
                    }
                    else if ("Inventory_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryNameColumnIndex = index + 1;
                    }
                    else if ("Inventory_Qty".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryQtyColumnIndex = index + 1;
                    }
                    else if ("Inventory_Rate".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryRateColumnIndex = index + 1;
                    }
                    else if ("Inventory_UOM".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = index + 1;
                    }
                    else if ("Inventory_Amount".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        inventoryAmountColumnIndex = index + 1;
                    }
                    else if ("Total".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        totalColumnIndex = index + 1;
                    }
                    else if ("Batch_Number".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        batchNumberColumnIndex = index + 1;
                    }
                    else if ("Godown_Name".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        godownNameColumnIndex = index + 1;
                    }
                    else if ("Expiry_Date".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        expDateColumnIndex = index + 1;
                    }
                    else if ("Mfg_Date".Equals(purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        mfgDateColumnIndex = index + 1;
                    }
                }
                // All nineteen headers must be present. If any one is missing, the method writes
                // nothing and returns without an error.
                if (voucherTypeColumnIndex != -1 && invoiceDateColumnIndex != -1 && invoiceNumberColumnIndex != -1 && supplierNameColumnIndex != -1 && supplierGstInColumnIndex != -1
                    && placeOfSupplyColumnIndex != -1 && narrationColumnIndex != -1 && purchaseLedgerNameColumnIndex != -1 && inventoryNameColumnIndex != -1 && inventoryQtyColumnIndex != -1
                    && inventoryRateColumnIndex != -1 && inventoryUnitOfMeasurementColumnIndex != -1 && inventoryAmountColumnIndex != -1 && totalColumnIndex != -1
                     && hsnCodeColumnIndex != -1 && mfgDateColumnIndex != -1 && expDateColumnIndex != -1 && batchNumberColumnIndex != -1 && godownNameColumnIndex != -1)
                {
                    // Writes one row per entity in list order, starting at actualDataStartRow; for
                    // example, start row 3 with four entities fills rows 3 to 6. Existing cell
                    // values are overwritten, and rows past the last entity are left as they are.
                    int rowIndex = actualDataStartRow;
                    foreach (PurchaseWithInventoryWithBatchEntity purchaseEntity in PurchaseWithInventoryWithBatchEntities)
                    {
                        // Null text fields are written as empty strings, and each write is
                        // followed by InvalidateCell so the grid repaints that cell.
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, voucherTypeColumnIndex].Value = purchaseEntity.VoucherType ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherTypeColumnIndex);
                        // The invoice date is written as dd-MMM-yy text using the current
                        // culture's month abbreviations. Numeric fields use their default
                        // ToString.
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].Value = purchaseEntity.InvoiceDate.ToString("dd-MMM-yy") ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].Value = purchaseEntity.InvoiceNumber ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].Value = purchaseEntity.SupplierName ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, supplierGstInColumnIndex].Value = purchaseEntity.SupplierGstIn ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierGstInColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = purchaseEntity.PlaceOfSupply ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = purchaseEntity.Narration ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].Value = purchaseEntity.PurchaseLedgerName ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseLedgerNameColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].Value = purchaseEntity.InventoryName ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].Value = purchaseEntity.InventoryQty.ToString() ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryQtyColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].Value = purchaseEntity.InventoryRate.ToString() ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryRateColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = purchaseEntity.UnitOfMeasurement ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryAmountColumnIndex].Value = purchaseEntity.InventoryAmount.ToString() ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryAmountColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].Value = purchaseEntity.HsnCode ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, hsnCodeColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, batchNumberColumnIndex].Value = purchaseEntity.BatchNumber ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, batchNumberColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, godownNameColumnIndex].Value = purchaseEntity.GodownName ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, godownNameColumnIndex);
                        // A missing manufacturing or expiry date gives an empty cell.
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, mfgDateColumnIndex].Value = purchaseEntity.MfgDate != null ? purchaseEntity.MfgDate.Value.ToString("dd-MMM-yy") : string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, mfgDateColumnIndex);
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, expDateColumnIndex].Value = purchaseEntity.ExpiryDate != null ? purchaseEntity.ExpiryDate.Value.ToString("dd-MMM-yy") : string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, expDateColumnIndex);
                        // Each tax name must be a key in taxLedgersNamesAndIndexes. A missing key
                        // throws KeyNotFoundException, which is logged and rethrown, and the rows
                        // already written stay in place. A null TaxEntities list writes no tax
                        // cells.
                        foreach (TaxEntity taxEntity in purchaseEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                        {
                            int columnIndex = taxLedgersNamesAndIndexes[taxEntity.TaxName];
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = taxEntity.TaxAmount.ToString() ?? string.Empty;
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                        // Purchase ledger names are looked up in the same map, so the map must
                        // hold these names as well as the tax names.
                        foreach (PurchaseLedgerEntity purchaseLedgerEntity in purchaseEntity.PurchaseLedgerEntities)
                        {
                            int columnIndex = taxLedgersNamesAndIndexes[purchaseLedgerEntity.PurchaseLedgerName];
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = purchaseLedgerEntity.Amount.ToString();
                            purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                        // Total is written last in each row, after all of that row's tax and
                        // ledger cells.
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = purchaseEntity.TotalAmount.ToString() ?? string.Empty;
                        purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        rowIndex++;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating purchase with inventory from imported data. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }

        /// <summary>
        /// Generates the data table
        /// </summary>
        /// <returns>data table generated</returns>
        private DataTable GenerateDataTable()
        {
            try
            {
                // Builds only the schema and adds no rows. The column order is the fixed fields,
                // then the ledger columns collected from the entities, then Total.
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add(new DataColumn("VoucherType", typeof(string)));
                // Every field, the dd-MMM-yy invoice date and amounts included, is stored as a
                // string.
                dataTable.Columns.Add(new DataColumn("Invoice_Date", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Invoice_Number", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Supplier_Name", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Supplier_GSTIN", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Place_of_Supply", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Narration", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Purchase_Ledger_Name", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Inventory_Name", typeof(string)));
                dataTable.Columns.Add(new DataColumn("HSN_Code", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Inventory_Qty", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Inventory_Rate", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Inventory_UOM", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Mfg_Date", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Expiry_Date", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Batch_Number", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Godown_Name", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Inventory_Amount", typeof(string)));
                // Two fixed Misc Exp columns come before the ledger columns. A ledger that has one
                // of these names is skipped by the Contains check and shares the fixed column.
                dataTable.Columns.Add(new DataColumn("Misc Exp 1", typeof(string)));
                dataTable.Columns.Add(new DataColumn("Misc Exp 2", typeof(string)));
                foreach (PurchaseWithInventoryWithBatchEntity purchaseEntity in PurchaseWithInventoryWithBatchEntities)
                {
                    // Tax and other ledger columns are added in the order each ledger is first seen
                    // across the entities. A name already present is skipped, since
                    // DataColumnCollection rejects duplicate names.
                    foreach (var taxEntity in purchaseEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                    {
                        if (!dataTable.Columns.Contains(taxEntity.TaxName))
                        {
                            dataTable.Columns.Add(new DataColumn(taxEntity.TaxName, typeof(string)));
                        }
                    }
                    // Purchase ledger names go through the same duplicate check as tax names, so a
                    // name used as both a tax and a purchase ledger produces a single column.
                    foreach (PurchaseLedgerEntity purchaseLedgerEntity in purchaseEntity.PurchaseLedgerEntities)
                    {
                        if (!dataTable.Columns.Contains(purchaseLedgerEntity.PurchaseLedgerName))
                        {
                            dataTable.Columns.Add(new DataColumn(purchaseLedgerEntity.PurchaseLedgerName, typeof(string)));
                        }
                    }
                }
                // Total is added after the loop, so on success it is the last column. A ledger
                // already named Total makes this Add throw DuplicateNameException, which is logged
                // and rethrown.
                dataTable.Columns.Add(new DataColumn("Total", typeof(string)));
                return dataTable;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while generating data table. Exception: " + exception.GetExceptionDetail());
                throw;
            }
        }
    }
}
