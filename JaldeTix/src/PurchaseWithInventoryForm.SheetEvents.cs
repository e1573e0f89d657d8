/*
 * Validates and edits a purchase-with-inventory spreadsheet. A verification pass saves the sheet
 * to a time-stamped CSV, builds and fills a result table from that file through the preprocessor
 * loader, and checks it. If names are missing, it offers to create ledgers, units or stock items
 * in a child form, whose creation events reload the lookup lists and refresh dropdowns and cell
 * comments. Grid handlers recalculate rows after edits and pastes, add or remove rows from the
 * keyboard, grow the sheet while scrolling and name inserted columns. The copyPasteEventTriggered
 * and cellValueChangedEventTriggered flags keep the edit handler from running again while a paste
 * or an earlier edit is still being processed.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using ExcelDataUtility;
using log4net;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryForm : Form
    {

        #region -- Record count and record total methods --

        // Populating result table and validating data in result table
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                //Reset row and column indexes before validation
                ResetRowAndColumnValidationIndex();

                // Empty list for validation
                invalidPurchasePartyNameLedgers.Clear();
                // The lists are cleared before each run so that names left from an earlier
                // verification do not reach the counts in the prompts or the creation lists built
                // below.
                invalidPurchaseLedgers.Clear();
                invalidTaxLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInventoryItems.Clear();
                invalidInventoryUnits.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();

                // Each run writes to its own file under the Input folder, named from the current
                // time down to the second as day, month, year, an underscore, then hour, minute
                // and second, with a .csv extension.
                string AppDataFolderForInput = Path.Combine(AppDataFolder, "Input");

                string path = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                AppDataFolderForInput = Path.Combine(AppDataFolderForInput, path);
                SaveInputFile(AppDataFolderForInput);

                // The saved CSV path is stored on the shared metadata object before the
                // preprocessors are set up. The same object is later passed to each creation form.
                EntityMetadata.FilePath = AppDataFolderForInput;

                SetPreProcessors();

                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                // If the loader rejects the input, its message is shown and nothing else runs: no
                // trimming, no reading and no cell comments.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out string msgError))
                {
                    ShowErrorMessage(msgError, true);
                    return false;
                }

                // showSuccessPopUp also controls the cleanup pass. Only then are text columns
                // trimmed, rate and discount rounded and amounts recalculated. When it is false,
                // the table is read from the file saved first, without any cleanup.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Supplier_Name");
                    TrimColumnValues("Inventory_Name");
                    TrimColumnValues("Inventory_UOM");
                    TrimColumnValues("Invoice_Number");

                    RoundOffColumn("Inventory_Rate");
                    RoundOffColumn("Discount");

                    CalculateInventoryAmount();
                    // Save again and rebuild the table from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(AppDataFolderForInput);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }

                // The table is filled from whichever CSV was saved last. PopulateSummary then runs
                // on the filled table.
                PreProcessorLoader.ReadData(ResultDataTable, AppDataFolderForInput);
                PopulateSummary();

                // All comments on the active sheet are removed before validation runs, so
                // highlights from an earlier run disappear unless this run adds them again.
                // Invalidate redraws the grid.
                purchaseWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                purchaseWithInventorySpreadSheet.ActiveGrid.Invalidate();

                // When validation fails, the prompts come in a fixed order: ledgers first, then
                // units, then inventory items. A Yes opens one non-modal creation form and returns
                // false at once, so at most one form opens per call. The generic error is shown
                // only when every prompt was declined or had nothing to ask.
                if (!ValidateInputDataAndSetError(out string errorMsg))
                {
                    // The first prompt covers four lists: supplier names, purchase ledgers,
                    // expense ledgers and input tax ledgers. If any one of them is non-empty, all
                    // four counts appear in the message.
                    if ((invalidPurchasePartyNameLedgers != null && invalidPurchasePartyNameLedgers.Count() > 0) ||
                        (invalidPurchaseLedgers != null && invalidPurchaseLedgers.Count() > 0) ||
                        (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0) ||
                        (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0)
                        )
                    {
                        // Only the supplier list is deduplicated here, so a supplier that appears
                        // on several rows is counted and created once.
                        invalidPurchasePartyNameLedgers = invalidPurchasePartyNameLedgers.Distinct().ToList();

                        if (MessageBox.Show(
                            string.Format(
                                "{0} supplier(s) name, {1} tax(es) name, {2} expense ledgers and {3} purchase ledgers are not available in Tally. Do you want to create it?",
                                invalidPurchasePartyNameLedgers.Count, invalidInputTaxLedgers.Count, invalidInputExpenseLedgers.Count, invalidPurchaseLedgers.Count),
                            "Missing Ledger",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // Suppliers are matched to the GSTIN from the sheet by exact key. A
                            // supplier with no entry in the map, or a null map, gets an empty
                            // GSTIN.
                            var supplierGstInSheetMap = PopulateSupplierGstInMapFromSheet();
                            var ledgers = invalidPurchasePartyNameLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Sundry Creditors",
                                PartyGSTIN = supplierGstInSheetMap != null && supplierGstInSheetMap.ContainsKey(l) ? supplierGstInSheetMap[l] : string.Empty
                            }).ToList();

                            // Each kind of missing name gets a different parent group: suppliers
                            // under Sundry Creditors, purchase ledgers under Purchase Accounts
                            // with InventoryAffected set to Yes, expense ledgers under Direct
                            // Expenses and tax ledgers under Duties & Taxes.
                            ledgers = ledgers.Union(invalidPurchaseLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Purchase Accounts",
                                InventoryAffected = "Yes"
                            })).ToList();

                            ledgers = ledgers.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Direct Expenses"
                            })).ToList();

                            ledgers = ledgers.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Duties & Taxes"
                            })).ToList();

                            // Show does not block, so this method returns false before any ledger
                            // is created. Reloading the lists and re-highlighting cells happen
                            // later, in CreatePurchasePartyNameLedgersForm_NewLedgerCreated.
                            CreateNewLedgerForm createPurchasePartyName = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgers);
                            createPurchasePartyName.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                            createPurchasePartyName.Show();
                            return false;
                        }
                    }

                    if (invalidInventoryUnits != null && invalidInventoryUnits.Any())
                    {
                        // Each unit name appears once in the count and in the creation list, even
                        // when many rows use it.
                        invalidInventoryUnits = invalidInventoryUnits.Distinct().ToList();
                        List<UnitCreation> invalidUnits = invalidInventoryUnits.Select(u => new UnitCreation { Name = u }).ToList();

                        if (MessageBox.Show(
                            string.Format(
                                "{0} units are not available in Tally. Do you want to create it?",
                                invalidInventoryUnits.Count),
                            "Missing Ledger",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // NewUnitCreated is subscribed before Show, so the handler is attached
                            // before the form can raise the event.
                            CreateNewUnitForm createNewUnit = new CreateNewUnitForm(uiHelper, EntityMetadata, invalidUnits);
                            createNewUnit.NewUnitCreated += CreateNewUnitForm_NewUnitCreated;
                            createNewUnit.Show();
                            return false;
                        }
                    }

                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        // The deduplicated item list is passed to the inventory form together with
                        // the current units list.
                        invalidInventoryItems = invalidInventoryItems.Distinct().ToList();
                        if (MessageBox.Show(
                            string.Format(
                                "{0} inventory item(s) are not available in Tally. Do you want to create it?",
                                invalidInventoryItems.Count),
                            "Missing Inventory",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            CreateInventoryForm createInventoryForm = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, units);
                            createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            createInventoryForm.Show();
                            return false;
                        }
                    }
                    // This point is reached when validation failed and there was nothing to
                    // create, or when the user declined every prompt.
                    ShowErrorMessage(errorMsg, true);
                    return false;
                }
                else
                {
                    // true is returned only when ValidateInputDataAndSetError succeeds. The
                    // success popup is shown only when the caller asked for it.
                    if (showSuccessPopUp)
                    {
                        ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                    }

                    return true;
                }
            }
            catch (DuplicateColumnException Ex)
            {
                // The duplicate-column case gets its own log text, but it is rethrown unchanged,
                // so callers can still catch DuplicateColumnException by type.
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        // Event to handle new unit created event
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {
                // Newly created units are appended to the known list so that the re-highlight
                // below treats them as present. The list is not deduplicated.
                var newUnits = e.Units;

                if (newUnits != null && newUnits.Any())
                {
                    units.AddRange(newUnits);
                }

                // Only the unit column is re-marked here. Other columns keep the comments they
                // had.
                HighlightMissingUnitName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading units after creating new units created successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        // Higlight missing unit names
        private void HighlightMissingUnitName()
        {
            try
            {
                // Fewer than two used rows means there are no data rows below the header, and the
                // method does nothing.
                int totalRows = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRows > 1)
                {
                    int totalColumns = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    // When the units list is null or empty, no unit cell is changed, so comments
                    // from earlier runs stay.
                    if (units != null && units.Any())
                    {
                        for (int column = 0; column < totalColumns; column++)
                        {
                            // Columns is indexed from zero and Range is indexed from one, so a
                            // match at position 2 stores index 3. The index is kept in a field and
                            // reused by the other unit handlers.
                            if ("Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                            {
                                inventoryUnitOfMeasurementColumnIndex = column + 1;
                                break;
                            }
                        }

                        // A value of -1 means no Inventory_UOM header has been located. The error
                        // is shown with false, and no cell is touched.
                        if (inventoryUnitOfMeasurementColumnIndex == -1)
                        {
                            ShowErrorMessage("Inventory_UOM column does not exists.", false);
                            return;
                        }
                        // Rows are scanned from the first data row through the last used row. The
                        // scan stops at the first row that is blank in every column, so rows below
                        // a gap are not re-marked.
                        for (int row = actualDataStartRow; row < totalRows + 1; row++)
                        {
                            var cellRange = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, totalColumns];
                            if (cellRange.IsBlank)
                            {
                                break;
                            }

                            string unitName = purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                            // A blank unit counts as valid, so empty cells never get a comment.
                            // Any old comment is removed before the cell is redrawn.
                            if (string.IsNullOrWhiteSpace(unitName) || units.Contains(unitName))
                            {
                                if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                                {
                                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                                }
                                purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                            }
                            else
                            {
                                // An unknown unit gets a new comment. The cell is invalidated so
                                // that the comment marker shows without a full redraw.
                                purchaseWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment().Text =
                                                "Unit does not exists in tally.";

                                purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing unit name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        // Event to handle inventory created event
        private void CreateInventoryForm_NewInventoryCreated(object sender, System.EventArgs e)
        {
            try
            {
                // The stock list is cleared and filled again, so items created in the child form
                // are seen by later name and unit checks.
                stockItems.Clear();
                PopulateStockItems();

                // Both dropdowns are rebuilt, because a new item can also bring a new base unit.
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while reloading inventories. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        // Event to handle new purchase party name ledger created event
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, System.EventArgs e)
        {
            try
            {
                // Only lists that are already in ledgersMap are reloaded. Each one is replaced
                // with a fresh result from LedgerBL under the same key, so a key this form never
                // loaded stays missing.
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }
                if (ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
                }

                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                // The dropdowns are refreshed after every list has been reloaded, so the supplier
                // choices and the missing-name highlights work from the same data.
                SetSupplierNameDropdownValues();
                HighlightMissingPurchaseLedgerName();
                HighlightMissingSupplierNames();
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        // Total check UI click event
        private void btnTotalCheck_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike most methods here, errors are shown to the user rather than rethrown. A
                // duplicate header is reported by its column name.
                ValidateTotalCheck();
            }
            catch (DuplicateColumnException Ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + Ex.ColumnName, true);
            }
            catch (Exception Ex)
            {
                string errorMsg = "Exception while doing total check. Exception: " + ExceptionUtility.GetExceptionDetail(Ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        #endregion -- Record count and record total methods --

        #region -- Private methods to setup flat files form --
        /// <summary>
        /// Saves the current sheet as Template.csv in a per-company folder under AppData. The
        /// folder is created first, and each call overwrites the previous template for that
        /// company.
        /// </summary>
        private void SaveInputSheetForCompany()
        {
            try
            {
                string AppDataFolderForCompany = Path.Combine(Path.Combine(AppDataFolder, "Company"), EntityMetadata.CompanyName);
                fileUtility.CreateFolder(AppDataFolderForCompany);
                string fileName = "Template.csv";
                AppDataFolderForCompany = Path.Combine(AppDataFolderForCompany, fileName);
                SaveInputFile(AppDataFolderForCompany);
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while saving input sheet for company. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        // Setting cell events
        private void SetCellEvents()
        {
            try
            {
                // Each call adds another subscription with +=, so this should run once per sheet.
                // Calling it again would make every handler run twice for each event.
                purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                purchaseWithInventorySpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                purchaseWithInventorySpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                purchaseWithInventorySpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                purchaseWithInventorySpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                purchaseWithInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted;
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        // Event to handle inserted column
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                // Walks left along the header row from the insert position and copies the first
                // non-blank header into the new column. For example, if a column is inserted at 4
                // and its header is blank, the header of column 3, such as Discount, is copied
                // into column 4.
                for (int column = e.InsertAt; column > 0; column--)
                {
                    if (!string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, column].Value))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, column].Value;
                        break;
                    }
                }
            }
            catch (Exception Ex)
            {
                var errorMsg = "Exception while handling inserted columns event. Excpetion: " + ExceptionUtility.GetExceptionDetail(Ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        // Event to handle vscrollbar value changed
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int MaximumRowsToBeInserted = Convert.ToInt32("500");
                int ReachedMaximumRange = Convert.ToInt32("20");
                purchaseWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out int prevScrollLineIndex, out double pixelOffset);
                if (purchaseWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(prevScrollLineIndex) >= purchaseWithInventorySpreadSheet.ActiveGrid.RowCount - ReachedMaximumRange)
                {
                    // Rows are added to the sheet and to the grid model together so that the two
                    // stay aligned. Data types and number formats are then applied again so the
                    // new rows get them too.
                    purchaseWithInventorySpreadSheet.ActiveSheet.InsertRow(purchaseWithInventorySpreadSheet.ActiveGrid.RowCount, MaximumRowsToBeInserted);
                    purchaseWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(purchaseWithInventorySpreadSheet.ActiveGrid.RowCount, MaximumRowsToBeInserted);
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    purchaseWithInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception Ex)
            {
                var errorMsg = "Exception while handling vsscroll bar value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(Ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        // Event to handle key down
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // Ctrl+Shift with the plus key on either keyboard inserts one row at the current
                // row index, in both the sheet and the model.
                if (e.KeyData == (Keys.Oemplus | Keys.Shift | Keys.Control)
                    || e.KeyData == (Keys.Add | Keys.Shift | Keys.Control))
                {
                    purchaseWithInventorySpreadSheet.ActiveSheet.InsertRow(purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Ctrl+Shift with the minus key deletes the current row from both the sheet and
                // the model, keeping the two aligned.
                if (e.KeyData == (Keys.OemMinus | Keys.Shift | Keys.Control)
                    || e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control))
                {
                    purchaseWithInventorySpreadSheet.ActiveSheet.DeleteRow(purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseWithInventorySpreadSheet.ActiveGrid.Model.RemoveRows(purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }

                // Alt+D copies the raw Value of the cell above into the current cell. The row > 1
                // check means the top row, which has nothing above it, is left alone.
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int currentRow = purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int currentColumn = purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;

                    if (currentRow > 1)
                    {
                        string valueToCopy = purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRow - 1, currentColumn].Value;
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRow, currentColumn].Value = valueToCopy;
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRow, currentColumn);
                    }
                }
            }
            catch (Exception Ex)
            {
                var errorMsg = "Exception while handling preview key down event. Excpetion: " + ExceptionUtility.GetExceptionDetail(Ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        // Event to handle row value change
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                // When run-time checks are off, edits are accepted without any recalculation.
                if (!doRunTimeChecks)
                {
                    return;
                }

                // These flags stop the handler from running again for cells written during a
                // paste, or by an edit that is still being processed.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    return;
                }

                // Header rows above the first data row are never validated or recalculated.
                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }

                // Edits that leave the value unchanged are skipped. An empty cell's OldValue is
                // null.
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }

                // Set before the recalculation so cells written by the calculation handlers return
                // at the guard above. It is cleared at the end, or in the catch block when an
                // exception is thrown below.
                cellValueChangedEventTriggered = true;

                // Edits in the status or status-comments columns show a different progress text,
                // but they go through the same processing below.
                if (statusColumnIndex.Equals(e.Range.Column)
                    || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }

                IncrementProgressBarValue(1);

                PopulateInventoryIndex();

                // A null new value is passed on as an empty string, so the handlers below never
                // receive null.
                var newValue = (e.NewValue != null) ? e.NewValue.ToString() : string.Empty;

                // The supplier lookup runs before the general calculations, so they see any GSTIN
                // and place of supply it fills in.
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.Range.Row, e.Range.Column, newValue);

                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);
                // The record count and final total are recalculated after every single-cell
                // change.
                SetTotalRecords();
                SetFinalTotal();

                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception Ex)
            {
                // The flag is cleared on failure as well. Otherwise every later edit would return
                // at the re-entrancy guard.
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                var errorMsg = "Exception while handling cell value changed event. Excpetion: " + ExceptionUtility.GetExceptionDetail(Ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
        }

        // Event to handle copy paste
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }

                // The flag is set before the header-row check. The finally block clears it on
                // every path, including the early return. While the flag is set, writes made
                // during paste handling do not fire the edit logic again.
                copyPasteEventTriggered = true;

                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }

                // Only pastes that cover ordinary cells are processed. For any other target, the
                // flag is set and cleared without further work.
                if (e.TargetRange.IsCells)
                {
                    int startRow = e.TargetRange.Top;
                    int endRow = e.TargetRange.Bottom;
                    int startColumn = e.TargetRange.Left;
                    int endColumn = e.TargetRange.Right;

                    // The progress maximum is one step per pasted row. For example, a paste into
                    // rows 5 to 9 gives 5 steps.
                    ShowProgressBar("Data Validation is in progress", endRow - startRow + 1, false);

                    PopulateInventoryIndex();

                    // startRow itself is used as the loop counter. Each pasted cell is read back
                    // by its DisplayText, the formatted text, whereas the edit handler uses
                    // NewValue.ToString().
                    for (; startRow <= endRow; startRow++)
                    {
                        IncrementProgressBarValue(1);
                        for (int column = startColumn; column <= endColumn; column++)
                        {
                            var newValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[startRow, column].DisplayText;
                            PopulateGstInAndPlaceOfSupplyFromSupplierName(startRow, column, newValue);

                            HandleRunTimeCalculations(startRow, column, newValue);
                        }
                    }

                    // The totals are recalculated once after the whole paste, not once per cell.
                    SetTotalRecords();
                    SetFinalTotal();

                    ResetProgressBar();
                }
            }
            catch (Exception Ex)
            {
                var errorMsg = "Exception while handling paste event. Excpetion: " + ExceptionUtility.GetExceptionDetail(Ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg, false);
            }
            finally
            {
                copyPasteEventTriggered = false;
            }
        }

        // It will check is inventory name is valid or not.
        private bool IsValidInventoryName(string inventoryName)
        {
            try
            {
                // A blank name counts as valid, so empty cells are never marked as missing
                // inventory.
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return true;
                }

                if (stockItems != null)
                {
                    foreach (var item in stockItems)
                    {
                        // Names are compared after ToUpper, so "bolt" matches "BOLT". A null
                        // stockItems makes every non-blank name invalid.
                        if (item != null && !string.IsNullOrWhiteSpace(item.Name) && item.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        // It will check is inventory unit valid or not.
        private bool IsValidInventoryUnit(string inventoryUnit)
        {
            try
            {
                // A blank unit counts as valid.
                if (string.IsNullOrWhiteSpace(inventoryUnit))
                {
                    return true;
                }

                if (stockItems != null)
                {
                    foreach (var item in stockItems)
                    {
                        // The unit is checked against the BaseUnits of the stock items, not
                        // against the separate units list, using the same case-insensitive
                        // comparison.
                        if (item != null && !string.IsNullOrWhiteSpace(item.BaseUnits) && item.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        // It will return inventory unit for inventory name
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }

                // The base unit of the first stock item whose name matches, ignoring case, is
                // returned. If no name matches, an empty string is returned.
                foreach (var item in stockItems)
                {
                    if (item != null && !string.IsNullOrWhiteSpace(item.Name) && item.Name.ToUpper().Equals(inventoryName.ToUpper()))
                    {
                        return item.BaseUnits;
                    }
                }

                return string.Empty;
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while getting inventory unit for inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        // Validate inventory name and populate its unit
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            try
            {
                var isValidInventory = IsValidInventoryName(inventoryName);
                var inventoryUnit = string.Empty;

                // An unknown name gets a comment on the name cell, and the unit stays empty. A
                // valid name does not remove an existing comment from the name cell here.
                if (!isValidInventory && inventoryNameColumnIndex != -1)
                {
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text =
                        "Inventory does not exists in tally.";

                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                }
                else
                {
                    inventoryUnit = GetInventoryUnitforInventoryName(inventoryName);
                }

                // The unit cell is always overwritten: with the looked-up base unit when the name
                // is valid, or with an empty string when it is not. A blank name is valid, so its
                // unit cell is cleared and any comment on it is removed.
                if (inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnit;
                    if (!isValidInventory)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text =
                            "Inventory unit does not exists in tally.";
                    }
                    else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                    }

                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                }
            }
            catch (Exception Ex)
            {
                _logger.Error("Exception while populating inventory unit for inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(Ex));
                throw;
            }
        }

        #endregion -- Private methods to setup flat files form --
    }
}
