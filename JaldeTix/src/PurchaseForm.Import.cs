/*
 * Fills the purchase spreadsheet grid from PurchaseEntities, and handles the form's reset,
 * round-off, closing, run-time-check and progress-bar events. Columns are found by header text:
 * the first header row marks ledger columns with "Purchase", and the second row holds each
 * column's name. Before writing any data, the import inserts a column for every ledger name the
 * sheet lacks and then rescans the headers, because inserting shifts the columns to its right. The
 * located indexes are kept in shared fields such as voucherTypeColumnIndex, totalColumnIndex and
 * narrationColumnIndex, which the round-off handler scans for again before using them. The
 * progress-bar state properties are written by the show and reset helpers and read by the
 * ValueChanged handler to build its text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using log4net;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class PurchaseForm : Form
    {

        /// <summary>
        /// Maps each ledger name to its one-based column index, for every column whose top header
        /// is "Purchase". Rows[0] and Rows[1] are the two header rows and are indexed from zero,
        /// while Range is one-based, so zero-based column 5 is stored as 6. If a name appears
        /// twice, the later column wins. An empty used range gives an empty map.
        /// </summary>
        private Dictionary<string, int> GetPurchaseColumnsInSheet()
        {
            try
            {
                var purchaseColumnsAndIndexInSheet = new Dictionary<string, int>();

                var rows = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows;
                var rowsCount = rows.Count();

                if (rowsCount == 0)
                {
                    return purchaseColumnsAndIndexInSheet;
                }

                var columns = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns;
                var columnsCount = columns.Count();

                for (var i = 0; i < columnsCount; i++)
                {
                    if ("Purchase".Equals(purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        purchaseColumnsAndIndexInSheet[purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText] = i + 1;
                    }
                }
                return purchaseColumnsAndIndexInSheet;
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while lgetting all purchase columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Collects the distinct ledger names used by the entities that have no "Purchase" column
        /// yet, in the order they are first met. Null entities, null ledger entries and blank names
        /// are skipped. The final Contains check keeps a name that several invoices share from
        /// being added twice.
        /// </summary>
        private List<string> GetMissingPurchaseLedgerColumns()
        {
            try
            {
                var taxColumnsAndIndexInSheet = GetPurchaseColumnsInSheet().Keys.ToList();
                var missingPurchaseLedgerColumns = new List<string>();

                foreach (var purchaseEntity in PurchaseEntities)
                {
                    if (purchaseEntity != null)
                    {
                        foreach (var purchaseLedgerEntity in purchaseEntity.PurchaseLedgerEntities)
                        {
                            if (purchaseLedgerEntity != null &&
                                !string.IsNullOrWhiteSpace(purchaseLedgerEntity.PurchaseLedgerName) &&
                                !taxColumnsAndIndexInSheet.Contains(purchaseLedgerEntity.PurchaseLedgerName) &&
                                !missingPurchaseLedgerColumns.Contains(purchaseLedgerEntity.PurchaseLedgerName))
                            {
                                missingPurchaseLedgerColumns.Add(purchaseLedgerEntity.PurchaseLedgerName);
                            }
                        }
                    }
                }
                return missingPurchaseLedgerColumns;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the one-based index just to the right of the last "Purchase" column, which is
        /// where new ledger columns are inserted. For example, if the last such column is
        /// zero-based 7, lastTaxLedgerIndex becomes 8 and the method returns 9. If no column
        /// matches, the result is 0, and an empty used range returns -1.
        /// </summary>
        private int GetLastPurchaseLedgerIndex()
        {
            try
            {
                var lastTaxLedgerIndex = -1;

                var rows = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows;
                var rowsCount = rows.Count();

                if (rowsCount == 0)
                {
                    return lastTaxLedgerIndex;
                }

                // The scan width comes from the columns of UsedRange.Rows[1], not from
                // UsedRange.Columns as in the other scans.
                var columns = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns;
                var columnsCount = columns.Count();

                for (var i = 0; i < columnsCount; i++)
                {
                    if ("Purchase".Equals(purchaseSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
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
        /// Inserts one column per missing ledger name next to the existing "Purchase" columns and
        /// returns only the newly added names with their indexes. Columns already present are not
        /// in the result, so callers merge it with a fresh GetPurchaseColumnsInSheet scan.
        /// </summary>
        private Dictionary<string, int> AddMissingPurchaseLedgerColumns()
        {
            try
            {
                var missingPurchaseLedgerColumnsAndIndexInSheet = new Dictionary<string, int>();
                var missingPurchaseLedgerColumns = GetMissingPurchaseLedgerColumns();

                var rows = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows;
                var rowsCount = rows.Count();

                if (rowsCount == 0)
                {
                    return missingPurchaseLedgerColumnsAndIndexInSheet;
                }

                // Taken once before the loop and then incremented, so the missing names land side
                // by side in list order. For example, with the insert point at 9 and missing names
                // A and B, A goes to 9 and B to 10.
                var lastTaxLedgerIndex = GetLastPurchaseLedgerIndex();

                foreach (var mtc in missingPurchaseLedgerColumns)
                {
                    purchaseSpreadSheet.ActiveSheet.InsertColumn(lastTaxLedgerIndex);
                    // Each new header cell copies the style of its left neighbour, which is the
                    // previous ledger column, so the inserted columns look like the existing ones.
                    purchaseSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex - 1].CellStyle;
                    purchaseSpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex].Value = "Purchase";
                    // The grid is invalidated so the new header text is repainted.
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, lastTaxLedgerIndex);

                    purchaseSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex - 1].CellStyle;
                    purchaseSpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex].Value = mtc;
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(2, lastTaxLedgerIndex);

                    // Copies the left neighbour's style down every used row, so the body cells of
                    // the new column match the ledger columns too.
                    for (var i = 1; i <= rowsCount; i++)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, lastTaxLedgerIndex].CellStyle = purchaseSpreadSheet.ActiveSheet.Range[i, lastTaxLedgerIndex - 1].CellStyle;
                    }

                    missingPurchaseLedgerColumnsAndIndexInSheet[mtc] = lastTaxLedgerIndex;
                    lastTaxLedgerIndex++;
                }
                return missingPurchaseLedgerColumnsAndIndexInSheet;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Row count for the grid: the default, unless there are more entities than that, in which
        /// case ten spare rows are added. For example, with DefaultRowCount 100 and 150 entities,
        /// the result is 160. A null or empty PurchaseEntities gives the default.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                if (PurchaseEntities != null &&
                    PurchaseEntities.Any() &&
                    PurchaseEntities.Count() > purchaseSpreadSheet.DefaultRowCount)
                {
                    return PurchaseEntities.Count() + 10;
                }
                return purchaseSpreadSheet.DefaultRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Applies GetMaxRowCount to both the first worksheet's grid and the active grid. It does
        /// nothing when the workbook has no worksheets.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (purchaseSpreadSheet.Workbook != null &&
                    purchaseSpreadSheet.Workbook.Worksheets != null &&
                    purchaseSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    var sheet = purchaseSpreadSheet.Workbook.Worksheets[0];

                    var maxRowCount = GetMaxRowCount();
                    purchaseSpreadSheet.GridCollection[sheet.Name].RowCount = maxRowCount;
                    purchaseSpreadSheet.ActiveGrid.RowCount = maxRowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the imported entities into the sheet. Purchase ledger columns are added and
        /// rescanned first and tax ledger columns second, so each map is built after the inserts
        /// that could shift it. After filling, the unused ledger columns are passed to the two
        /// delete calls.
        /// </summary>
        private void LoadPurchaseEntities()
        {
            try
            {
                if (PurchaseEntities != null &&
                    PurchaseEntities.Any())
                {
                    _logger.Info("Start importing the purchase data.");

                    // The returned map holds only the added columns. The loop below overwrites and
                    // extends it with a fresh scan, so it ends up covering every "Purchase" column
                    // at its post-insert index.
                    var purchaseLedgerColumnsAndIndex = AddMissingPurchaseLedgerColumns();
                    var newAddedAndOldPurchaseColumns = GetPurchaseColumnsInSheet();

                    foreach (var key in newAddedAndOldPurchaseColumns.Keys)
                    {
                        purchaseLedgerColumnsAndIndex[key] = newAddedAndOldPurchaseColumns[key];
                    }

                    // This runs after the purchase inserts, so any tax column indexes are read
                    // after those shifts. The same merge is then done for tax columns.
                    var taxLedgerColumnsAndIndex = AddMissingTaxLedgerColumns();
                    var newAddedAndOldTaxColumns = GetTaxColumnsInSheet();

                    foreach (var key in newAddedAndOldTaxColumns.Keys)
                    {
                        taxLedgerColumnsAndIndex[key] = newAddedAndOldTaxColumns[key];
                    }

                    // When there are more entities than grid rows, the grid is grown to the count
                    // plus ten and filled. The result is saved as a CSV file and the data rows are
                    // cleared again, so the data is left in the file rather than in the grid.
                    if (PurchaseEntities.Count() > purchaseSpreadSheet.ActiveGrid.RowCount)
                    {
                        purchaseSpreadSheet.ActiveGrid.RowCount = PurchaseEntities.Count() + 10;

                        PopulatePurchaseFromImportedData(taxLedgerColumnsAndIndex, purchaseLedgerColumnsAndIndex);

                        var tempFolder = Path.Combine(AppDataFolder, "Import");
                        // The timestamp in the name, in day-month-year_hour-minute-second form,
                        // keeps repeated imports from overwriting each other.
                        var tempFileName = "Purchase_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                        // From here on tempFolder holds the full file path, not the folder.
                        tempFolder = Path.Combine(tempFolder, tempFileName);

                        purchaseSpreadSheet.SaveAs(tempFolder);

                        if (MessageBox.Show("Purchase Import Sheet is successfully created at " + tempFolder + ".. Do you want to Open it?", "Success",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // Opens the saved CSV with the application the shell associates with
                            // it.
                            System.Diagnostics.Process.Start(tempFolder);
                        }

                        var lastColumnIndex = purchaseSpreadSheet.Workbook.Worksheets[0].UsedRange.Columns.Count();

                        // Clears from actualDataStartRow down to actualDataStartRow plus the
                        // entity count, across every used column. This removes the rows just
                        // written before the form continues.
                        purchaseSpreadSheet.Workbook.Worksheets[0].Range[
                            actualDataStartRow,
                            1,
                            actualDataStartRow + PurchaseEntities.Count,
                            lastColumnIndex
                            ].Clear();
                    }
                    else
                    {
                        PopulatePurchaseFromImportedData(taxLedgerColumnsAndIndex, purchaseLedgerColumnsAndIndex);
                    }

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
        /// Writes one entity per row, starting at actualDataStartRow. The fixed columns are found
        /// by their names in the second header row, and ledger and tax amounts go to the column
        /// that each map gives for that ledger's name. Every TaxName and PurchaseLedgerName must be
        /// a key of its map: the Dictionary indexer throws on an absent key, and the catch logs the
        /// error and rethrows it.
        /// </summary>
        private void PopulatePurchaseFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes, Dictionary<string, int> purchaseLedgerNamesAndIndexes)
        {
            try
            {
                var rows = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows;
                var rowsCount = rows.Count();

                if (rowsCount == 0)
                {
                    return;
                }

                // The shared index fields are reset so that a column missing from this sheet stays
                // -1 and is not left at a value from an earlier scan.
                voucherTypeColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                supplierNameColumnIndex = -1;
                supplierGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                narrationColumnIndex = -1;

                totalColumnIndex = -1;

                var columns = purchaseSpreadSheet.ActiveSheet.UsedRange.Columns;
                var columnsCount = columns.Count();

                // Each header can match only one field because of the else-if chain. If the same
                // header name appears twice, the later column wins.
                for (var j = 0; j < columnsCount; j++)
                {
                    if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        voucherTypeColumnIndex = j + 1;
                    }
                    else if ("Invoice_Date".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        invoiceDateColumnIndex = j + 1;
                    }
                    else if ("Invoice_Number".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        invoiceNumberColumnIndex = j + 1;
                    }
                    else if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        supplierNameColumnIndex = j + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        supplierGstInColumnIndex = j + 1;
                    }
                    else if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        placeOfSupplyColumnIndex = j + 1;
                    }
                    else if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        narrationColumnIndex = j + 1;
                    }

                    else if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        totalColumnIndex = j + 1;
                    }
                }

                // All eight columns must be present. If any is missing, the method returns without
                // writing anything and without reporting it.
                if (voucherTypeColumnIndex != -1 &&
                    invoiceDateColumnIndex != -1 &&
                    invoiceNumberColumnIndex != -1 &&
                    supplierNameColumnIndex != -1 &&
                    supplierGstInColumnIndex != -1 &&
                    placeOfSupplyColumnIndex != -1 &&
                    narrationColumnIndex != -1 &&
                    totalColumnIndex != -1)
                {
                    var purchaseEntityCount = actualDataStartRow;

                    foreach (var purchaseEntity in PurchaseEntities)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[purchaseEntityCount, voucherTypeColumnIndex].Value = purchaseEntity.VoucherType ?? string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(purchaseEntityCount, voucherTypeColumnIndex);

                        // The date is written as day, short month name and two-digit year.
                        purchaseSpreadSheet.ActiveSheet.Range[purchaseEntityCount, invoiceDateColumnIndex].Value = purchaseEntity.InvoiceDate.ToString("dd-MMM-yy") ?? string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(purchaseEntityCount, invoiceDateColumnIndex);

                        purchaseSpreadSheet.ActiveSheet.Range[purchaseEntityCount, invoiceNumberColumnIndex].Value = purchaseEntity.InvoiceNumber ?? string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(purchaseEntityCount, invoiceNumberColumnIndex);

                        purchaseSpreadSheet.ActiveSheet.Range[purchaseEntityCount, supplierNameColumnIndex].Value = purchaseEntity.SupplierName ?? string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(purchaseEntityCount, supplierNameColumnIndex);

                        purchaseSpreadSheet.ActiveSheet.Range[purchaseEntityCount, supplierGstInColumnIndex].Value = purchaseEntity.SupplierGstIn ?? string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(purchaseEntityCount, supplierGstInColumnIndex);

                        purchaseSpreadSheet.ActiveSheet.Range[purchaseEntityCount, placeOfSupplyColumnIndex].Value = purchaseEntity.PlaceOfSupply ?? string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(purchaseEntityCount, placeOfSupplyColumnIndex);

                        purchaseSpreadSheet.ActiveSheet.Range[purchaseEntityCount, narrationColumnIndex].Value = purchaseEntity.Narration ?? string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(purchaseEntityCount, narrationColumnIndex);

                        // A null TaxEntities list is treated as empty, so that invoice gets no tax
                        // cells.
                        foreach (var ent in purchaseEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                        {
                            var taxColumnIndex = taxLedgersNamesAndIndexes[ent.TaxName];
                            purchaseSpreadSheet.ActiveSheet.Range[purchaseEntityCount, taxColumnIndex].Value = ent.TaxAmount.ToString() ?? string.Empty;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(purchaseEntityCount, taxColumnIndex);
                        }

                        foreach (var ent in purchaseEntity.PurchaseLedgerEntities)
                        {
                            var taxColumnIndex = purchaseLedgerNamesAndIndexes[ent.PurchaseLedgerName];
                            purchaseSpreadSheet.ActiveSheet.Range[purchaseEntityCount, taxColumnIndex].Value = ent.Amount.ToString() ?? string.Empty;
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(purchaseEntityCount, taxColumnIndex);
                        }

                        purchaseSpreadSheet.ActiveSheet.Range[purchaseEntityCount, totalColumnIndex].Value = purchaseEntity.TotalAmount.ToString() ?? string.Empty;
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(purchaseEntityCount, totalColumnIndex);

                        // Advances to the next sheet row. Row order therefore follows the
                        // enumeration order of PurchaseEntities.
                        purchaseEntityCount++;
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
        /// Reloads the grid from the CSV template and rebuilds the dropdown sources and the summary
        /// labels. As an event handler at the top of the call chain, it logs the error and shows it
        /// to the user instead of rethrowing.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                // The template is opened first, and the dropdown setters run afterwards.
                purchaseSpreadSheet.Open(CsvTemplateFilePath);

                PopulatePurchaseChildVoucherTypes();
                SetPurchaseChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();

                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();

                ResetSummary();
            }
            catch (Exception ex)
            {
                string message = "Exception while resetting the purchase spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Adds a list validation to the template file's Voucher_Type column. A separate XlsIO
        /// engine does this on the file on disk, not on the grid. The allowed values are written to
        /// a hidden sheet, and the validation range points at them. The template is saved back to
        /// CsvTemplateFilePath in every case, including when no Voucher_Type column is found.
        /// </summary>
        private void SetPurchaseChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine xlEngine = new ExcelEngine())
                {
                    IApplication xlApplication = xlEngine.Excel;
                    xlApplication.DefaultVersion = ExcelVersion.Excel2016;

                    xlApplication.Workbooks.Add(CsvTemplateFilePath);

                    var workBook = xlApplication.Workbooks[0];
                    var workSheet1 = workBook.Worksheets[0];
                    workSheet1.EnableSheetCalculations();

                    var purchaseEntityStartRow = actualDataStartRow;

                    // The validation reaches down to the active grid's current row count, so it
                    // covers the same rows the user can edit.
                    int datarow = purchaseSpreadSheet.ActiveGrid.RowCount;
                    int dataSelectedColumn = -1;

                    var usedColumns = workSheet1.UsedRange.Columns;
                    var usedColumnsCount = usedColumns.Count();

                    if (datarow > 0)
                    {
                        // The header row just above actualDataStartRow is searched
                        // case-insensitively. One-based columns from 1 up to, but not including,
                        // the used column count are checked, and the first match wins.
                        for (var j = 1; j < usedColumnsCount; j++)
                        {
                            if ("Voucher_Type".ToUpper().Equals(workSheet1.Range[actualDataStartRow - 1, j].Value.ToUpper()))
                            {
                                dataSelectedColumn = j;
                                break;
                            }
                        }
                    }

                    if (dataSelectedColumn != -1)
                    {
                        IDataValidation dataValidation1 = workSheet1.Range[purchaseEntityStartRow, dataSelectedColumn, datarow, dataSelectedColumn].DataValidation;
                        // Sorts the shared purchaseChildVoucherTypes list in place, so the
                        // dropdown shows the values alphabetically.
                        purchaseChildVoucherTypes.Sort();

                        var worksheets = workBook.Worksheets.Where(w => "PURCHASE_CHILD_VOUCHER_TYPES".Equals(w.Name));

                        if (worksheets.Count() == 0)
                        {
                            workBook.Worksheets.Create("PURCHASE_CHILD_VOUCHER_TYPES");
                        }

                        var workSheet2 = workBook.Worksheets["PURCHASE_CHILD_VOUCHER_TYPES"];
                        // The hidden sheet is created only if it is absent and is always cleared,
                        // so reruns replace the list instead of adding to it.
                        workSheet2.Clear();
                        workSheet2.Visibility = WorksheetVisibility.Hidden;

                        if (purchaseChildVoucherTypes.Count > 0)
                        {
                            var usedWorkSheet2Rows = workSheet2.UsedRange.Rows;
                            var usedWorkSheet2RowsCount = usedWorkSheet2Rows.Count();

                            var workSheet2Range = workSheet2.Range;

                            var workSheet2RowCount = 0;

                            foreach (var voucherType in purchaseChildVoucherTypes)
                            {
                                // The values go one per row in column A, starting at row 1. With
                                // three voucher types, rows 1 to 3 are filled.
                                workSheet2RowCount++;
                                workSheet2Range[workSheet2RowCount, 1].Value = voucherType;
                            }

                            // The used range is re-read after filling, because the count taken
                            // before the loop reflects the cleared sheet.
                            usedWorkSheet2Rows = workSheet2.UsedRange.Rows;
                            usedWorkSheet2RowsCount = usedWorkSheet2Rows.Count();

                            dataValidation1.AllowType = ExcelDataType.User;
                            dataValidation1.DataRange = workSheet2.UsedRange[1, 1, usedWorkSheet2RowsCount, 1];
                            // With the error box off, a typed value that is not in the list is
                            // still accepted. Only the prompt box is shown.
                            dataValidation1.ShowErrorBox = false;
                            dataValidation1.IsPromptBoxVisible = true;
                            dataValidation1.ShowPromptBox = true;
                        }
                    }
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting inventory name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Puts the summary labels back to their bare prefixes, with no counts or amounts.
        /// </summary>
        private void ResetSummary()
        {
            try
            {
                lblTotalRecord.Text = "Total Records: ";
                lblTotalAmount.Text = "Total Amount: ";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The button's text is the selected round-off mode, which is the same string the dropdown
        /// handler stores in it.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Stores the chosen round-off mode and then recomputes each data row's Total and RoundOff
        /// cells. It also refreshes the grand total label.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var selectedRoundOffValue = e.ClickedItem.Text;
                splitRoundOffButton.Text = selectedRoundOffValue;

                var columns = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns;
                var columnsCount = columns.Count();

                for (var i = 0; i < columnsCount; i++)
                {
                    // The round-off column is taken as the column just left of Total. The
                    // zero-based i equals that column's one-based index. For example, Total at
                    // zero-based 12 gives totalColumnIndex 13 and roundOffColumnIndex 12.
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                        roundOffColumnIndex = i;
                    }

                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                }

                // These fields are not reset before the scan, so a -1 here can only be one left by
                // an earlier assignment, such as the reset in PopulatePurchaseFromImportedData.
                if (totalColumnIndex == -1)
                {
                    var message = "Total column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    var message = "RoundOff column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                if (narrationColumnIndex == -1)
                {
                    var message = "Narration column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                var rows = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows;
                var rowsCount = rows.Count();

                decimal totalAmount = default;

                // Rows run from actualDataStartRow through the last used row. The loop stops at
                // the first row that is blank across all the scanned columns, so data after a
                // blank row is not totalled.
                for (var i = actualDataStartRow; i < rowsCount + 1; i++)
                {
                    if (purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnsCount].IsBlank) break;

                    decimal subtotal = default;

                    // Sums every column strictly between Narration and RoundOff, which are the
                    // ledger and tax amounts. For example, with Narration at 8 and RoundOff at 12,
                    // columns 9, 10 and 11 are added.
                    for (var j = narrationColumnIndex + 1; j < roundOffColumnIndex; j++)
                    {
                        var rowCellValue = RoundingCellValue(i, j);
                        subtotal += rowCellValue;
                    }

                    // Splits the subtotal into a total and a round-off amount according to the
                    // mode text that was just stored on the button.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), subtotal, out decimal totalValue, out decimal roundOffValue);

                    purchaseSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value = totalValue.ToString();
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, totalColumnIndex);

                    purchaseSpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].Value = roundOffValue.ToString();
                    purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, roundOffColumnIndex);

                    // The grand total reads the written Total cell back as text, and a cell that
                    // does not parse as a decimal is left out of the sum.
                    if (decimal.TryParse(purchaseSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value, out decimal totalRowAmount))
                    {
                        totalAmount += totalRowAmount;
                    }
                }

                var stAmount = stringUtility.GetLocalCurrencyData(totalAmount);
                lblTotalAmount.Text = "Total Amount: " + stAmount;
            }

            catch (Exception ex)
            {
                var message = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Asks whether to save when the sheet holds unsaved data. If the user agrees and the save
        /// fails, the close is cancelled so the data is kept. If the user declines, the form closes
        /// without saving. After an exception, the message is shown and e.Cancel stays unset.
        /// </summary>
        private void PurchaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The two row arguments are the row two above actualDataStartRow and
                // actualDataStartRow itself.
                if (uiHelper.HasWorkSheetUnSavedData(purchaseSpreadSheet, actualDataStartRow - 2, actualDataStartRow))
                {
                    if (DialogResult.Yes == MessageBox.Show(@"File contains unsaved data. Do you want to save it?",
                        @"Save Changes",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning))
                    {
                        if (uiHelper.SaveXlsxFile(purchaseSpreadSheet))
                        {
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                var message = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Returns the first header row's text for a one-based column, which is "Purchase" for
        /// purchase ledger columns.
        /// </summary>
        private string GetTopLevelLedgerName(int columnIndex)
        {
            try
            {
                return purchaseSpreadSheet.ActiveSheet.Range[1, columnIndex].Value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting top level ledger name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Copies the checkbox state into doRunTimeChecks.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                var message = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        #region Progress Bar

        /// <summary>
        /// These three properties are the progress-bar state that progressBar_ValueChanged reads to
        /// build its text.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Adds to the bar's current value. Errors are only logged, so a failing progress update
        /// does not stop the caller.
        /// </summary>
        void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// A blank name keeps the previous ActionName. Only the value is set back to zero.
        /// </summary>
        void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }

                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Chooses the bar's text. In full-message mode only the action name is shown. Otherwise
        /// the text shows a count, with "Refreshing.." added once the value reaches the total. For
        /// example, with ActionName "Import", a total of 50 and a value of 20, the text is "Import:
        /// 20 out of 50 records are processed."
        /// </summary>
        void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else if (progressBar.Value < TotalRecordsCount)
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed.", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                }
                else
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                }

                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// The state properties are set before Value is changed, because the ValueChanged handler
        /// reads them when building the text. Maximum is set to the record count, so the bar fills
        /// at the last record.
        /// </summary>
        void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;

                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Switches to full-message mode so the bar shows only "No Action In Progress." and no
        /// record counts.
        /// </summary>
        void ResetProgressBar()
        {
            try
            {
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        #endregion
    }
}
