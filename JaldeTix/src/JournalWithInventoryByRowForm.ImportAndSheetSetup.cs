/*
 * Fills and prepares the journal-with-inventory spreadsheet on this form. It finds the named
 * header columns in the first sheet row and writes the loaded voucher entities into the sheet, one
 * ledger line per row. When there are too many entities, it exports them to a CSV file instead.
 * Other helpers size the grid, add date and decimal validation and a two-decimal format to the
 * date and amount columns, recolor the Status column, and wire the grid events. Header lookups
 * turn a zero-based position into a one-based Range column index by adding one and store it in
 * shared index fields. Scrolling near the bottom appends rows and re-runs the validation and
 * format setup.
 */
using BusinessEntity;
using log4net;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    public partial class JournalWithInventoryByRowForm
    {
        /// <summary>
        /// Sizes the grid of the first worksheet to the row count from GetMaxRowCount. The result
        /// is kept in the shared maxRowCount field and applied to both that sheet's grid and the
        /// active grid.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                // Does nothing when there is no workbook, no worksheet collection or no sheets, so
                // it is harmless to call before a workbook is loaded.
                if (this.journalWithInventorySpreadSheet.Workbook != null
                    && this.journalWithInventorySpreadSheet.Workbook.Worksheets != null
                    && this.journalWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // Only worksheet 0 is sized. Its grid is looked up in GridCollection by the
                    // sheet's name, so the sheet and its grid must share that name.
                    IWorksheet activeSheet = this.journalWithInventorySpreadSheet.Workbook.Worksheets[0];
                    maxRowCount = GetMaxRowCount();
                    this.journalWithInventorySpreadSheet.GridCollection[activeSheet.Name].RowCount = maxRowCount;
                    this.journalWithInventorySpreadSheet.ActiveGrid.RowCount = maxRowCount;
                }
            }

            catch (Exception ex)
            {
                this._logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw rethrows the same exception with its stack trace after logging, so
                // callers still see the failure.
                throw;
            }
        }

        /// <summary>
        /// Puts the loaded JournalWithInventoryEntities into the sheet under its existing headers.
        /// When the count reaches IntegerConstant.MaxRowCapacity, it writes a CSV import file
        /// instead and offers to open it. If any required header is missing, it shows an error and
        /// writes nothing.
        /// </summary>
        private void LoadImportedJournalWithInventoryEntities()
        {
            try
            {
                // A null or empty collection is logged and ignored. The later foreach loops
                // therefore never see a null collection.
                if (JournalWithInventoryEntities == null || !JournalWithInventoryEntities.Any())
                {
                    _logger.Info("JournalWithInventoryEntities are null or have no records. Skip the process.");
                    return;
                }
                // Count() on the collection picks the path. Fewer entities than the capacity are
                // written into the sheet, and any other count goes to the CSV branch below.
                if (JournalWithInventoryEntities.Count() < IntegerConstant.MaxRowCapacity)
                {

                    // Every index is set back to -1 before the header scan. A column found in an
                    // earlier load cannot pass the missing-column checks if its header has since
                    // gone.
                    dateColumnIndex = -1;
                    ledgerNameColumnIndex = -1;

                    creditAmountColumnIndex = -1;
                    debitAmountColumnIndex = -1;
                    voucherNumberColumnIndex = -1;
                    narrationColumnIndex = -1;
                    voucherTypeColumnIndex = -1;
                    referenceNumberColumnIndex = -1;
                    inventoryQtyColumnIndex = -1;
                    inventoryRateColumnIndex = -1;
                    inventoryNameColumnIndex = -1;
                    inventoryUnitOfMeasurementColumnIndex = -1;
                    inventoryAmountColumnIndex = -1;
                    godownNameColumnIndex = -1;
                    // An empty used range means there is no header row to match, so the method
                    // returns without a message.
                    int usedRangeCellCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                    if (usedRangeCellCount == 0)
                    {
                        return;
                    }
                    // The number of columns scanned is the width of the used range. Headers beyond
                    // it are never matched.
                    int usedRangeColumnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Header text comes from zero-based Rows[0].Columns[colIndex], but the stored
                    // index is colIndex + 1 because Range[row, column] is one-based. A "Date"
                    // header at position 2 gives dateColumnIndex 3.
                    for (int colIndex = 0; colIndex < usedRangeColumnCount; colIndex++)
                    {

                        // The four voucher headers form one else-if chain. A column matches at
                        // most one of them. If a header appears twice, the later column wins
                        // because the field is overwritten.
                        if ("Voucher_Type".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            voucherTypeColumnIndex = colIndex + 1;
                        }
                        else if ("Date".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            dateColumnIndex = colIndex + 1;
                        }
                        else if ("Voucher_Number".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            voucherNumberColumnIndex = colIndex + 1;
                        }
                        else if ("Ledger_Name".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            ledgerNameColumnIndex = colIndex + 1;
                        }

                        // Credit, debit and narration are tested with separate ifs, so a column
                        // that already matched a voucher header is tested against these as well.
                        if ("Credit_Amount".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            creditAmountColumnIndex = colIndex + 1;
                        }
                        if ("Debit_Amount".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            debitAmountColumnIndex = colIndex + 1;
                        }
                        if ("Narration".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            narrationColumnIndex = colIndex + 1;
                        }

                        // The reference and inventory headers form a second else-if chain,
                        // independent of the chains above.
                        if ("Reference_Number".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            referenceNumberColumnIndex = colIndex + 1;
                        }
                        else if ("Inventory_Amount".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            inventoryAmountColumnIndex = colIndex + 1;
                        }
                        else if ("Inventory_Rate".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            inventoryRateColumnIndex = colIndex + 1;
                        }
                        else if ("Inventory_Qty".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            inventoryQtyColumnIndex = colIndex + 1;
                        }

                        else if ("Inventory_Name".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            inventoryNameColumnIndex = colIndex + 1;
                        }

                        else if ("Inventory_UOM".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            inventoryUnitOfMeasurementColumnIndex = colIndex + 1;
                        }

                        else if ("Godown_Name".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[colIndex].DisplayText))
                        {
                            godownNameColumnIndex = colIndex + 1;
                        }

                    }
                    // The checks run in a fixed order and return at the first missing column, so
                    // only one missing header is reported per attempt. The ledger columns pass
                    // true to ShowErrorMessage, and the inventory columns pass false.
                    if (voucherTypeColumnIndex == -1)
                    {
                        ShowErrorMessage("Voucher_Type column does not exists.", true);
                        return;
                    }
                    if (dateColumnIndex == -1)
                    {
                        ShowErrorMessage("Date column does not exists.", true);
                        return;
                    }
                    if (voucherNumberColumnIndex == -1)
                    {
                        ShowErrorMessage("Voucher_Number column does not exists.", true);
                        return;
                    }
                    if (ledgerNameColumnIndex == -1)
                    {
                        ShowErrorMessage("Ledger_Name column does not exists.", true);
                        return;
                    }
                    if (creditAmountColumnIndex == -1)
                    {
                        ShowErrorMessage("Credit_Amount column does not exists.", true);
                        return;
                    }
                    if (debitAmountColumnIndex == -1)
                    {
                        ShowErrorMessage("Debit_Amount column does not exists.", true);
                        return;
                    }
                    if (narrationColumnIndex == -1)
                    {
                        ShowErrorMessage("Narration column does not exists.", true);
                        return;
                    }
                    if (referenceNumberColumnIndex == -1)
                    {
                        ShowErrorMessage("Reference_Number column does not exists", true);
                        return;
                    }

                    if (inventoryQtyColumnIndex == -1)
                    {
                        ShowErrorMessage("Inventory_Qty column does not exists.", false);
                        return;
                    }
                    if (inventoryRateColumnIndex == -1)
                    {
                        ShowErrorMessage("Inventory_Rate column does not exists.", false);
                        return;
                    }
                    if (inventoryNameColumnIndex == -1)
                    {
                        ShowErrorMessage("Inventory_Name column does not exists.", false);
                        return;
                    }
                    if (inventoryUnitOfMeasurementColumnIndex == -1)
                    {
                        ShowErrorMessage("Inventory_UOM column does not exists.", false);
                        return;
                    }
                    if (inventoryAmountColumnIndex == -1)
                    {
                        ShowErrorMessage("Inventory_Amount column does not exists.", false);
                        return;
                    }
                    if (godownNameColumnIndex == -1)
                    {
                        ShowErrorMessage("Godown_Name column does not exists.", false);
                        return;
                    }
                    // Writing starts only when all fourteen column indexes have been found.
                    if (
                        voucherTypeColumnIndex != -1
                        && dateColumnIndex != -1
                        && voucherNumberColumnIndex != -1
                        && ledgerNameColumnIndex != -1
                        && creditAmountColumnIndex != -1
                        && debitAmountColumnIndex != -1
                        && narrationColumnIndex != -1
                        && referenceNumberColumnIndex != -1
                        && inventoryAmountColumnIndex != -1
                        && inventoryNameColumnIndex != -1
                        && inventoryUnitOfMeasurementColumnIndex != -1
                        && inventoryQtyColumnIndex != -1
                        && inventoryRateColumnIndex != -1
                        && godownNameColumnIndex != -1
                        )
                    {

                        // currentRow is one-based and starts at actualDataStartRow. It advances
                        // once per ledger line and once more per voucher.
                        int currentRow = actualDataStartRow;
                        string voucherType = string.Empty;
                        // The voucher type is the entry in voucherTypes equal to "Journal". It
                        // stays null when there is no such entry and is written as an empty string
                        // below. Every row gets the same value.
                        if (voucherTypes != null && voucherTypes.Any())
                        {
                            voucherType = voucherTypes.FirstOrDefault(v => v.Equals("Journal"));
                        }
                        foreach (JournalWithInventoryEntity journalWithInventoryEntity in JournalWithInventoryEntities)
                        {
                            // Null entities and entities without ledger lines are skipped entirely
                            // and use no rows, not even the blank separator.
                            if (journalWithInventoryEntity != null
                              && journalWithInventoryEntity.JournalWithInventoryLedgerEntities != null
                              && journalWithInventoryEntity.JournalWithInventoryLedgerEntities.Any())
                            {
                                // Each ledger line becomes one sheet row. The voucher-level date,
                                // voucher number and narration are repeated on every line of that
                                // voucher.
                                foreach (JournalWithInventoryLedgerEntity journalWithInventoryLedgerEntity
                                    in journalWithInventoryEntity.JournalWithInventoryLedgerEntities)
                                {
                                    // The date is written as text using the pattern of two-digit
                                    // day, abbreviated month name and two-digit year. The month
                                    // abbreviation follows the current culture.
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, dateColumnIndex].Value = journalWithInventoryEntity.TransactionDate.ToString("dd-MMM-yy") ?? string.Empty;
                                    // Setting Range.Value changes the underlying sheet only.
                                    // InvalidateCell makes the grid repaint that cell, so each
                                    // write is followed by one.
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, dateColumnIndex);

                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, voucherTypeColumnIndex].Value = voucherType ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, voucherTypeColumnIndex);

                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, voucherNumberColumnIndex].Value = journalWithInventoryEntity.VoucherNumber ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, voucherNumberColumnIndex);

                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, narrationColumnIndex].Value = journalWithInventoryEntity.Narration ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, narrationColumnIndex);

                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, ledgerNameColumnIndex].Value = journalWithInventoryLedgerEntity.LedgerName ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, ledgerNameColumnIndex);

                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, referenceNumberColumnIndex].Value = journalWithInventoryLedgerEntity.ReferenceNumber ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, referenceNumberColumnIndex);

                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryNameColumnIndex].Value = journalWithInventoryLedgerEntity.InventoryName ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, inventoryNameColumnIndex);

                                    // Quantity, rate and inventory amount are written with
                                    // ToString(), so the decimal separator follows the current
                                    // culture.
                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryQtyColumnIndex].Value = journalWithInventoryLedgerEntity.InventoryQty.ToString() ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, inventoryQtyColumnIndex);

                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryRateColumnIndex].Value = journalWithInventoryLedgerEntity.InventoryRate.ToString() ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, inventoryRateColumnIndex);

                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryUnitOfMeasurementColumnIndex].Value = journalWithInventoryLedgerEntity.InventoryUnit ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, inventoryUnitOfMeasurementColumnIndex);

                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, godownNameColumnIndex].Value = journalWithInventoryLedgerEntity.GodownName ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, godownNameColumnIndex);

                                    this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, inventoryAmountColumnIndex].Value = journalWithInventoryLedgerEntity.InventoryAmount.ToString() ?? string.Empty;
                                    this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, inventoryAmountColumnIndex);

                                    // PostingType is compared case-insensitively. "Debit" fills
                                    // only the debit column and "Credit" fills only the credit
                                    // column. Any other value, including null, leaves both amount
                                    // cells untouched.
                                    if ("Debit".Equals(journalWithInventoryLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, debitAmountColumnIndex].Value = journalWithInventoryLedgerEntity.Amount.ToString() ?? string.Empty;
                                        this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, debitAmountColumnIndex);

                                    }
                                    else if ("Credit".Equals(journalWithInventoryLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        this.journalWithInventorySpreadSheet.ActiveSheet.Range[currentRow, creditAmountColumnIndex].Value = journalWithInventoryLedgerEntity.Amount.ToString() ?? string.Empty;
                                        this.journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, creditAmountColumnIndex);
                                    }

                                    // Moves to the next row for the voucher's next ledger line.
                                    currentRow += 1;
                                }
                                // The extra step leaves one blank row after each voucher. With
                                // actualDataStartRow at 2, vouchers of 2 and 3 lines fill rows 2–3
                                // and 5–7, with rows 4 and 8 left blank.
                                currentRow += 1;
                            }
                        }
                    }
                }

                else
                {
                    // At or above the capacity, nothing is written to the sheet. The entities go
                    // to a CSV file, and its full path is shown in the prompt.
                    string outputFile = GenerateSheetToImportData();
                    if (MessageBox.Show($"Journal Import Sheet is successfully created at {outputFile}.. Do you want to Open it?",
                        "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // Only a Yes answer opens the generated file. Process.Start receives the
                        // CSV path directly.
                        System.Diagnostics.Process.Start(outputFile);
                    }

                }
            }

            catch (Exception ex)
            {
                this._logger.Error("Exception while loading imported journalWithInventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds the empty table that defines the CSV layout: ten string columns in the order they
        /// are declared. The inventory fields have no column here.
        /// </summary>
        private DataTable GenerateDataTable()
        {
            try
            {
                // Column order here is the column order of the exported file. Each column is typed
                // as string, so amounts and dates are stored as text.
                DataTable master = new DataTable()
                {
                    Columns =
        {
            new DataColumn("Voucher_Type", typeof(string)),
            new DataColumn("Date", typeof(string)),
            new DataColumn("Voucher_Number",typeof(string)),
            new DataColumn("Ledger_Name", typeof(string)),
            new DataColumn("Debit_Amount", typeof(string)),
            new DataColumn("Credit_Amount", typeof(string)),
            new DataColumn("ControlCheck",typeof(string)),
            new DataColumn("Narration", typeof(string)),
            new DataColumn("Status",typeof(string)),
            new DataColumn("StatusComments",typeof(string)),
        }
                };
                return master;
            }

            catch (Exception ex)
            {
                this._logger.Error("Exception while generating data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Flattens the entities into the table from GenerateDataTable, one row per ledger line,
        /// and exports it as a timestamped CSV under AppDataFolder\Import. It returns the full file
        /// path. It relies on the caller to have rejected a null entity collection.
        /// </summary>
        private string GenerateSheetToImportData()
        {
            try
            {
                DataTable masterDataTable = GenerateDataTable();
                foreach (JournalWithInventoryEntity journalWithInventoryEntity in JournalWithInventoryEntities)
                {
                    if (journalWithInventoryEntity != null
                           && journalWithInventoryEntity.JournalWithInventoryLedgerEntities != null
                           && journalWithInventoryEntity.JournalWithInventoryLedgerEntities.Any())
                    {
                        foreach (JournalWithInventoryLedgerEntity journalWithInventoryLedgerEntity in journalWithInventoryEntity.JournalWithInventoryLedgerEntities)
                        {
                            DataRow journalWithInventoryDataRow = masterDataTable.NewRow();
                            journalWithInventoryDataRow["Date"] = journalWithInventoryEntity.TransactionDate.ToString("dd-MMM-yy");
                            journalWithInventoryDataRow["Voucher_Number"] = journalWithInventoryEntity.VoucherNumber;
                            // Looked up again for every row. When no "Journal" entry exists, or
                            // voucherTypes is null, the cell gets an empty string.
                            journalWithInventoryDataRow["Voucher_Type"] = voucherTypes?.FirstOrDefault(v => v.Equals("Journal")) ?? string.Empty;
                            journalWithInventoryDataRow["Narration"] = journalWithInventoryEntity.Narration ?? string.Empty;
                            // ControlCheck and the status columns are
                            // left unset, so they stay DBNull in every row.
                            journalWithInventoryDataRow["Ledger_Name"] = journalWithInventoryLedgerEntity.LedgerName ?? string.Empty;
                            // As in the sheet path, only a "Debit" or "Credit" posting type
                            // (case-insensitive) fills an amount, and the other amount cell gets
                            // an empty string. Any other posting type leaves both amount columns
                            // DBNull.
                            if ("Debit".Equals(journalWithInventoryLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                            {
                                journalWithInventoryDataRow["Debit_Amount"] = journalWithInventoryLedgerEntity.Amount.ToString() ?? string.Empty;
                                journalWithInventoryDataRow["Credit_Amount"] = string.Empty;
                            }
                            else if ("Credit".Equals(journalWithInventoryLedgerEntity.PostingType, StringComparison.InvariantCultureIgnoreCase))
                            {
                                journalWithInventoryDataRow["Credit_Amount"] = journalWithInventoryLedgerEntity.Amount.ToString() ?? string.Empty;
                                journalWithInventoryDataRow["Debit_Amount"] = string.Empty;
                            }
                            // The row must be added to Rows explicitly. NewRow only creates it
                            // with this table's schema.
                            masterDataTable.Rows.Add(journalWithInventoryDataRow);

                        }
                    }
                    // The blank separator row is added after every entity, including null entities
                    // and those without ledger lines. The CSV can therefore have consecutive blank
                    // rows where the sheet path would have none.
                    DataRow blankRow = masterDataTable.NewRow();
                    masterDataTable.Rows.Add(blankRow);

                }

                // The file goes to an Import subfolder of AppDataFolder. Whether that folder is
                // created is left to the export helper.
                string folderPath = Path.Combine(AppDataFolder, "Import");

                // The name carries a timestamp to the second, in day-month-year then
                // hour-minute-second order. Two exports within the same second get the same name.
                string fileName = $"Journal_{DateTime.Now.ToString("ddMMyyyy_HHmmss")}.csv";
                folderPath = Path.Combine(folderPath, fileName);

                //Export to CSV
                this.uiHelper.Export(folderPath, masterDataTable);

                // The full file path, not the folder, is returned and shown to the user.
                return folderPath;
            }
            catch (Exception exception)
            {
                this._logger.Error($"Exception while generating sheet. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Applies the two-decimal "0.00" format to every data row of the columns headed exactly
        /// "Debit_Amount" or "Credit_Amount". It is re-run when rows are appended on scroll.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                // The column count comes from the used range of the sheet, while the row count
                // comes from the grid, so formatting can reach past the used rows.
                int columnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                List<int> numericColumnIndexes = new List<int>();
                for (int i = 0; i < columnCount; i++)
                {
                    // Matching is exact here. Headers that only start with these names, which
                    // SetColumnDataType accepts, get no number format.
                    if ("Debit_Amount".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText)
                    || "Credit_Amount".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        numericColumnIndexes.Add(i + 1);
                    }
                }
                foreach (int columnIndex in numericColumnIndexes)
                {
                    // Rows run from actualDataStartRow up to RowCount - 1 inclusive. With 1000
                    // grid rows and a start row of 2, rows 2 to 999 are formatted.
                    for (int i = actualDataStartRow; i < rowCount; i++)
                    {
                        // "0.00" changes only how values are displayed. A value of 12.5 shows as
                        // 12.50, and the stored value is unchanged.
                        this.journalWithInventorySpreadSheet.ActiveSheet.Range[i, columnIndex].NumberFormat = "0.00";
                    }
                }
            }
            catch (Exception exception)
            {
                this._logger.Error($"Exception while setting number format. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
        /// <summary>
        /// Subscribes this form's handlers to the grid, sheet, paste and scroll events. Each call
        /// adds another subscription, so calling it twice would make every handler run twice per
        /// event.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                // Begin-edit cancels edits in the status columns, and end-edit, value-change,
                // paste and key handling go to the other handlers.
                this.journalWithInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellBeginEditEventHandler(ActiveGrid_CurrentCellBeginEdit);
                this.journalWithInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += new Syncfusion.Windows.Forms.CellGrid.Helpers.CurrentCellEndEditEventHandler(ActiveGrid_CurrentCellEndEdit);
                this.journalWithInventorySpreadSheet.ActiveSheet.CellValueChanged += new Syncfusion.XlsIO.Implementation.RangeImpl.CellValueChangedEventHandler(ActiveSheet_CellValueChanged);
                this.journalWithInventorySpreadSheet.CopyPaste.Pasted += new Syncfusion.Windows.Forms.Spreadsheet.Helpers.SpreadsheetPastedEventHandler(CopyPaste_Pasted);
                this.journalWithInventorySpreadSheet.ActiveGrid.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(ActiveGrid_PreviewKeyDown);
                // The scroll handler is what grows the sheet in blocks as the user nears the last
                // row.
                this.journalWithInventorySpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                // Handles inserted columns by copying a header into the new column.
                this.journalWithInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += new Syncfusion.Windows.Forms.CellGrid.Helpers.GridRangeInsertedEventHandler(Model_ColumnsInserted);

            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Adds the date and amount validations, but only when the grid has at least one row. The
        /// date column is done before the amount columns.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (this.journalWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetOrderDateColumnDataType();
                    SetColumnDataType();
                }
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Puts a Date-type validation rule with a Stop error box on every data row of the first
        /// column headed exactly "Date".
        /// </summary>
        private void SetOrderDateColumnDataType()
        {
            try
            {
                // An empty used range has no header row to search, so no validation is added.
                int usedRangeCellCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (usedRangeCellCount == 0)
                {
                    return;
                }
                int rowCount = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int usedRangeColumnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    // Stops at the first "Date" header. dateColumnIndex is not reset here, so if
                    // no header matches it keeps the value it already held.
                    for (int i = 0; i < usedRangeColumnCount; i++)
                    {
                        if ("Date".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                        {
                            dateColumnIndex = i + 1;
                            break;
                        }
                    }
                    if (dateColumnIndex == -1)
                    {
                        // This message is shown only when the field was still -1 and no Date
                        // header was found.
                        ShowErrorMessage("Date column does not exists.", true);
                        return;
                    }

                    // The loop bound is rowCount + 1, so rows from actualDataStartRow through
                    // rowCount inclusive get the rule. This reaches one row further than
                    // SetNumberFormat does.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        // DataValidation is read per cell, and each property set below changes
                        // that cell's rule.
                        IDataValidation dataValidation = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, dateColumnIndex].DataValidation;
                        dataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.Date;
                        dataValidation.ErrorBoxText = "Only Date values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = Syncfusion.XlsIO.ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // The lower bound of serial 1 (the first spreadsheet date) means any date
                        // passes the comparison. The rule mainly enforces the Date type, with Stop
                        // blocking entry of non-dates.
                        dataValidation.FirstFormula = "1";
                        // The prompt box is enabled alongside the rule. Its text is not set here.
                        dataValidation.ShowPromptBox = true;
                    }

                }
            }
            catch (Exception exception)
            {
                this._logger.Error($"Exception while setting invoice date column data type. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
        /// <summary>
        /// Adds a Decimal validation with a Stop error box to every data row of each column whose
        /// header starts with "Debit_Amount" or "Credit_Amount".
        /// </summary>
        private void SetColumnDataType()
        {
            try
            {
                int rowCount = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                int usedRangeCellCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (usedRangeCellCount == 0)
                {
                    return;
                }
                // Only columns inside the used range's width are checked.
                int usedRangeColumnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                List<int> toBeNumericColumnNames = new List<int>();
                for (int i = 0; i < usedRangeColumnCount; i++)
                {
                    // StartsWith means a header such as "Debit_Amount_2" is also validated. It
                    // also means a cell with null DisplayText would throw here.
                    if (this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Debit_Amount")
                        || this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText.StartsWith("Credit_Amount"))
                    {
                        // As elsewhere, the zero-based position plus one gives the one-based Range
                        // column.
                        toBeNumericColumnNames.Add(i + 1);
                    }

                }
                foreach (int columnIndex in toBeNumericColumnNames)
                {
                    // The rows covered are from actualDataStartRow through the grid row count
                    // inclusive, the same range as the date validation.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        IDataValidation dataValidation = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DataValidation;
                        dataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = Syncfusion.XlsIO.ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // The lower bound is decimal.MinValue as text, so every decimal passes the
                        // comparison. The rule effectively enforces only the Decimal type, and
                        // Stop blocks entry of non-numbers.
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }

            catch (Exception ex)
            {
                this._logger.Error("Exception while setting amount columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Gives each data row's Status cell the fill color of the StatusComments cell in the same
        /// row, except rows whose status text is "Failed", which keep their own color.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                int usedRangeCellCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (usedRangeCellCount == 0)
                {
                    return;
                }
                // Unlike the other header scans, the column width here comes from
                // UsedRange.Rows[0].
                int usedRangeColumnCount = this.journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[0].Columns.Count();
                int rowCount = this.journalWithInventorySpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < usedRangeColumnCount; i++)
                {
                    // The two status indexes are shared fields that are set only on a match and
                    // never reset here, so a value from an earlier call can remain.
                    if ("Status".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("StatusComments".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                }
                // Nothing is recolored unless both status columns have a known index.
                if (statusColumnIndex != -1 && statusCommentsColumnIndex != -1)
                {
                    // The bound is rowCount - 1, so rows from actualDataStartRow through rowCount
                    // - 2 are processed. The last two grid rows are never recolored.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount - 1; rowIndex++)
                    {
                        // The comparison is exact and case-sensitive on the displayed text.
                        // "failed" would be recolored.
                        if (!"Failed".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText))
                        {
                            // The StatusComments cell's current color is copied, so Status cells
                            // follow whatever color that column has.
                            this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = this.journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                this._logger.Error($"Exception while resetting status column back color. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Blocks editing of cells in any column whose row-2 cell holds "Status" or
        /// "StatusComments". The grid's column index is used directly as the sheet column.
        /// </summary>
        void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                // The test looks at Range[2, column].Value, the second sheet row in one-based
                // addressing, not at the header row read by the other scans.
                if ("Status".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value)
                    || "StatusComments".Equals(this.journalWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    // Setting Cancel stops the edit before the cell enters edit mode.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user rather than rethrown, so an exception
                // does not leave this event handler.
                string exceptionMessage = $"Exception while cell begin edit. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                this._logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }
        /// <summary>
        /// Fills the header cell of a newly inserted column with the nearest non-blank header at or
        /// to its left in row 1.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // The search starts at InsertAt itself and walks left to column 1. If row 1 at
                // InsertAt is blank and column 4 holds "Narration", inserting at column 5 copies
                // "Narration" into row 1, column 5. If all of row 1 is blank, nothing is written.
                for (int i = e.InsertAt; i > 0; i--)
                {
                    if (!string.IsNullOrWhiteSpace(this.journalWithInventorySpreadSheet.ActiveSheet.Range[1, i].Value))
                    {
                        this.journalWithInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = this.journalWithInventorySpreadSheet.ActiveSheet.Range[1, i].Value;
                        break;
                    }
                }
            }

            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while handling inserted columns event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                this._logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }
        /// <summary>
        /// Grows the sheet by 500 rows whenever scrolling brings the next visible line within 20
        /// rows of the grid's last row, then re-applies the validation and number format.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {

                // The block size and the distance from the end are fixed at 500 and 20, parsed
                // from string literals.
                int moreRowsBlockCount = Convert.ToInt32("500");
                int remainingLine = Convert.ToInt32("20");
                int Value;
                double FractionOffset;

                // Value receives the index of the first visible scroll line. The fractional offset
                // is not used.
                this.journalWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out Value, out FractionOffset);
                // Example: with RowCount 1000, a next line index of 980 or more triggers growth
                // because 1000 - 20 = 980. After growth, RowCount becomes 1500.
                if (this.journalWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(Value) >= this.journalWithInventorySpreadSheet.ActiveGrid.RowCount - remainingLine)
                {
                    // Rows must be added to both the sheet and the grid model. The sheet call
                    // reads RowCount before the grid model grows.
                    this.journalWithInventorySpreadSheet.ActiveSheet.InsertRow(this.journalWithInventorySpreadSheet.ActiveGrid.RowCount, moreRowsBlockCount);
                    this.journalWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(this.journalWithInventorySpreadSheet.ActiveGrid.RowCount, moreRowsBlockCount);
                    // Validation and number format are re-applied to every row from
                    // actualDataStartRow, not only the new block, so each growth step processes
                    // the whole sheet again.
                    this.SetDataTypeOnSheet();
                    this.SetNumberFormat();
                    // Invalidate repaints the whole spreadsheet control so the new rows and
                    // formats appear.
                    this.journalWithInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                // Scroll errors are logged and shown, not rethrown, like the other event handlers
                // here.
                string exceptionMessage = $"Exception while handling vsscroll bar value changed event. Excpetion: {ExceptionUtility.GetExceptionDetail(ex)}";
                this._logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }
    }
}
