/*
 * Keeps the purchase-with-inventory spreadsheet checked against Zoho data while the user edits,
 * pastes, scrolls or inserts rows and columns. The grid event handlers are wired up by
 * SetCellEvents. Each handler funnels a changed cell into
 * PopulateGstInAndPlaceOfSupplyFromSupplierName and HandleRunTimeCalculations, then refreshes the
 * record count and amount total shown under the sheet. HandleRunTimeCalculations fills dependent
 * cells such as the unit of measure and marks cells whose names are not in the loaded ledgers or
 * stockItems by attaching a cell comment, and removes that comment once the value matches. The
 * copyPasteEventTriggered and cellValueChangedEventTriggered flags stop the value-changed handler
 * from running again while a paste or another value change is being processed.
 */
using BusinessEntity;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Utility.Interface;
using System.Xml.Linq;
using BusinessEntity.Interface;
using Syncfusion.Windows.Forms;
using Newtonsoft.Json;
using Syncfusion.XlsIO;

namespace JaldeTix
{
    public partial class ZohoPurchaseWithInventoryForm : Form
    {
        #region event handlers
        /// <summary>
        /// Runs after a ledger has been created elsewhere. It reloads from Zoho each ledger list
        /// that ledgersMap already holds, then redraws the supplier dropdown and re-marks the whole
        /// sheet so the new ledger clears its highlights.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                // Only keys already in the map are refreshed. A list that was never loaded stays
                // absent, and the checks that depend on it stay off.
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ZohoBusinessLayer.Interface.IZohoContactBl zohoContactBl = new ZohoBusinessLayer.ZohoContactBl();
                    ledgersMap["PurchasePartyNameLedgers"] = zohoContactBl.GetZohoContacts(ZohoConfiguration);
                }
                if (ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ZohoBusinessLayer.Interface.IZohoLedgerBl zohoLedgerBl = new ZohoBusinessLayer.ZohoLedgerBl();
                    ledgersMap["PurchaseLedger"] = zohoLedgerBl.GetPurchaseLedgers(ZohoConfiguration);
                }
                if (ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ZohoBusinessLayer.Interface.IZohoLedgerBl zohoLedgerBl = new ZohoBusinessLayer.ZohoLedgerBl();
                    ledgersMap["PurchaseAndExpenseLedger"] = zohoLedgerBl.GetPurchaseAndExpenseLedger(ZohoConfiguration);
                }
                // The dropdown and highlights are refreshed after all three lists are reloaded, so
                // they read the new lists.
                SetSupplierNameDropdownValues();
                HighlightMissingPurchaseLedgerName();
                HighlightMissingSupplierNames();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                // The exception is logged and rethrown, so it reaches whatever raised the
                // NewLedgerCreated event and is not shown in a message box here.
                throw;
            }
        }

        /// <summary>
        /// Runs the total check. A duplicate header in the input is reported by its column name
        /// only, and any other failure shows the full exception detail.
        /// </summary>
        private void btnTotalCheck_Click(object sender, EventArgs e)
        {
            try
            {
                ValidateTotalCheck();
            }
            catch (global::Utility.ExceptionHelper.DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string message = "Exception while doing total check. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }


        #endregion

        #region private methods
        /// <summary>
        /// Saves the current input sheet as the company's template under
        /// AppDataFolder/Company/&lt;CompanyName&gt;/Template.csv, creating the folder first so the
        /// save has a target.
        /// </summary>
        private void SaveInputSheetForCompany()
        {
            try
            {
                string companyFolderLocation = Path.Combine(Path.Combine(AppDataFolder, "Company"), EntityMetadata.CompanyName);
                fileUtility.CreateFolder(companyFolderLocation);
                string fileName = "Template.csv";
                // From here on the variable holds the full file path, not the folder.
                companyFolderLocation = Path.Combine(companyFolderLocation, fileName);
                SaveInputFile(companyFolderLocation);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet for company. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Attaches every runtime handler to the spreadsheet. C# event subscription adds a new
        /// handler on each call, so calling this twice would make each handler run twice per event.
        /// </summary>
        private void SetCellEvents()
        {
            try
            {
                purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCellBeginEdit += ActiveGrid_CurrentCellBeginEdit;
                purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCellEndEdit += ActiveGrid_CurrentCellEndEdit;
                purchaseWithInventorySpreadSheet.ActiveSheet.CellValueChanged += ActiveSheet_CellValueChanged;
                purchaseWithInventorySpreadSheet.CopyPaste.Pasted += CopyPaste_Pasted;
                purchaseWithInventorySpreadSheet.ActiveGrid.PreviewKeyDown += ActiveGrid_PreviewKeyDown;
                purchaseWithInventorySpreadSheet.ActiveGrid.VScrollBar.ValueChanged += VScrollBar_ValueChanged;
                purchaseWithInventorySpreadSheet.ActiveGrid.Model.ColumnsInserted += Model_ColumnsInserted; ;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting read only columns in sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Gives a newly inserted column the group header of its nearest neighbour. Starting at the
        /// insert position, it walks left through row 1 until it finds a non-blank header and
        /// copies that text into row 1 of the new column. For example, with InsertAt 5, column 4
        /// blank and column 3 holding a header, column 5 gets column 3's header. If no column to
        /// the left has a header, nothing is written.
        /// </summary>
        private void Model_ColumnsInserted(object sender, GridRangeInsertedEventArgs e)
        {
            try
            {
                int tempInsert = e.InsertAt;
                while (tempInsert > 0)
                {
                    // Column indexes are 1-based, so the loop stops after column 1.
                    if (!string.IsNullOrWhiteSpace(purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, tempInsert].Value))
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, e.InsertAt].Value = purchaseWithInventorySpreadSheet.ActiveSheet.Range[1, tempInsert].Value;
                        break;
                    }
                    tempInsert--;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling inserted columns event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Grows the sheet as the user scrolls so there are always empty rows to type into. When
        /// the next scroll line comes within 20 rows of the end, 500 rows are appended. For
        /// example, with RowCount 1000 and the next line at 985, 985 &gt;= 980, so rows are
        /// inserted at 1000.
        /// </summary>
        private void VScrollBar_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int NoOfRowToInsert = Convert.ToInt32("500");
                int MakeCopyThreshold = Convert.ToInt32("20");
                int currentScrollLine = 0;
                double MarginRatio = 0.0D;
                // GetScrollLineIndex gives the top visible row, and GetNextScrollLineIndex gives
                // the line after it; the threshold is checked against that next line.
                purchaseWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetScrollLineIndex(out currentScrollLine, out MarginRatio);
                int NextScrollLine = purchaseWithInventorySpreadSheet.ActiveGrid.ScrollRows.GetNextScrollLineIndex(currentScrollLine);
                if (NextScrollLine >= (purchaseWithInventorySpreadSheet.ActiveGrid.RowCount - MakeCopyThreshold))
                {
                    // Rows are inserted both in the worksheet and in the grid model so the data
                    // and the displayed grid stay the same size.
                    purchaseWithInventorySpreadSheet.ActiveSheet.InsertRow(purchaseWithInventorySpreadSheet.ActiveGrid.RowCount, NoOfRowToInsert);
                    purchaseWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(purchaseWithInventorySpreadSheet.ActiveGrid.RowCount, NoOfRowToInsert);
                    // The new rows get no types or formats of their own, so data types and number
                    // formats are applied again before the repaint.
                    SetDataTypeOnSheet();
                    SetNumberFormat();
                    purchaseWithInventorySpreadSheet.Invalidate();
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling vsscroll bar value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Keyboard shortcuts for the grid. Ctrl+Shift with plus inserts a row at the current cell,
        /// Ctrl+Shift with minus deletes it, and Alt+D copies the value of the cell above.
        /// </summary>
        private void ActiveGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // The OR of LButton through F17 equals the Oemplus key code, so this matches
                // Ctrl+Shift with either the main plus key or the numpad Add key.
                if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) ||
                      (e.KeyData == (Keys.Add | Keys.Shift | Keys.Control)))
                {
                    // The row is inserted in the worksheet and in the grid model at the same
                    // index, so both keep the same row numbering.
                    purchaseWithInventorySpreadSheet.ActiveSheet.InsertRow(purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseWithInventorySpreadSheet.ActiveGrid.Model.InsertRows(purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                // The OR of LButton, MButton through F17 equals the OemMinus key code, so this
                // matches Ctrl+Shift with either the main minus key or the numpad Subtract key.
                if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Back | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control) ||
                        (e.KeyData == (Keys.Subtract | Keys.Shift | Keys.Control)))
                {
                    purchaseWithInventorySpreadSheet.ActiveSheet.DeleteRow(purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                    purchaseWithInventorySpreadSheet.ActiveGrid.Model.RemoveRows(purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex, 1);
                }
                // Alt+D is a fill-down shortcut for one cell. It is skipped on row 1, which has no
                // row above it.
                if (e.KeyData == (Keys.D | Keys.Alt))
                {
                    int rowIndex = purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.RowIndex;
                    int colIndex = purchaseWithInventorySpreadSheet.ActiveGrid.CurrentCell.ColumnIndex;
                    if (rowIndex > 1)
                    {
                        string topValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex - 1, colIndex].Value;
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, colIndex].Value = topValue;
                        // The cell is written through the worksheet, so the grid cell is redrawn
                        // here to show the copied value.
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, colIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling preview key down event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Checks one edited cell once its value has really changed. It skips the header rows,
        /// values that did not change, and changes raised while a paste or another value change is
        /// still being processed.
        /// </summary>
        private void ActiveSheet_CellValueChanged(object sender, Syncfusion.XlsIO.Implementation.CellValueChangedEventArgs e)
        {
            try
            {
                // doRunTimeChecks turns off every runtime handler in this file, for example while
                // the sheet is being filled in bulk.
                if (!doRunTimeChecks)
                {
                    return;
                }
                // While a paste is in progress, the paste handler checks every pasted cell itself.
                // While this handler is running, cells it writes during validation must not start
                // another round.
                if (copyPasteEventTriggered || cellValueChangedEventTriggered)
                {
                    return;
                }
                //Don't perforam any activity for header section
                if (e.Range.Row < actualDataStartRow)
                {
                    return;
                }
                //Don't perforam any activity if not value is not get changed
                if (object.Equals(e.OldValue, e.NewValue))
                {
                    return;
                }
                // The flag is set only after all the early returns, and it is cleared once the
                // totals have been refreshed, or in the catch.
                cellValueChangedEventTriggered = true;
                // The status columns get a different progress message; both branches then run the
                // same validation.
                if (statusColumnIndex.Equals(e.Range.Column) || statusCommentsColumnIndex.Equals(e.Range.Column))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.Range.Row), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.Range.Row), 1, true);
                }
                IncrementProgressBarValue(1);
                // The inventory column positions are worked out again before validating, in case
                // columns have moved since the last check.
                PopulateInventoryIndex();
                // A cleared cell has a null NewValue, which becomes an empty string; the checks
                // below treat a blank value as valid.
                string newValue = e.NewValue != null ? e.NewValue.ToString() : string.Empty;
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.Range.Row, e.Range.Column, newValue);
                HandleRunTimeCalculations(e.Range.Row, e.Range.Column, newValue);
                // The record count and total are recomputed over the whole sheet, not only the
                // changed row.
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
                cellValueChangedEventTriggered = false;
            }
            catch (Exception ex)
            {
                cellValueChangedEventTriggered = false;
                ResetProgressBar();
                string message = "Exception while handling cell value changed event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Validates every cell in a pasted block, row by row. The flag set below stops the
        /// value-changed handler from checking each pasted cell a second time, and the finally
        /// block always clears it.
        /// </summary>
        private void CopyPaste_Pasted(object sender, SpreadsheetPastedEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                // The flag is set before the header check, so the finally block clears it even
                // when a paste into the header rows returns early.
                copyPasteEventTriggered = true;
                //Don't perforam any activity for header section
                if (e.TargetRange.Top < actualDataStartRow)
                {
                    return;
                }
                // Only a cell range is processed. Any other paste target skips validation and
                // totals.
                if (e.TargetRange.IsCells)
                {
                    int top = e.TargetRange.Top;
                    int bottom = e.TargetRange.Bottom;
                    int topLeft = e.TargetRange.Left;
                    int topRight = e.TargetRange.Right;
                    // The progress bar gets one step per pasted row; for example, a paste over
                    // rows 5 to 14 gives 10 steps.
                    ShowProgressBar("Data Validation is in progress", bottom - top + 1, false);
                    PopulateInventoryIndex();
                    for (int pasteRowIndex = top; pasteRowIndex <= bottom; pasteRowIndex++)
                    {
                        IncrementProgressBarValue(1);
                        for (int pasteColumnIndex = topLeft; pasteColumnIndex <= topRight; pasteColumnIndex++)
                        {
                            // DisplayText, the formatted text, is validated here, the same source
                            // the end-edit handler uses.
                            string pastedData = purchaseWithInventorySpreadSheet.ActiveSheet.Range[pasteRowIndex, pasteColumnIndex].DisplayText;
                            PopulateGstInAndPlaceOfSupplyFromSupplierName(pasteRowIndex, pasteColumnIndex, pastedData);
                            HandleRunTimeCalculations(pasteRowIndex, pasteColumnIndex, pastedData);
                        }
                    }
                    SetTotalRecords();
                    SetFinalTotal();
                    ResetProgressBar();
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while handling paste event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
            finally
            {
                // Clearing the flag here re-enables the value-changed handler after every paste,
                // including ones that failed or returned early.
                copyPasteEventTriggered = false;
            }
        }
        /// <summary>
        /// Tells whether a name matches a loaded stock item, ignoring case. A blank name counts as
        /// valid. When stockItems is null, any non-blank name is invalid.
        /// </summary>
        private bool IsValidInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return true;
                }
                if(stockItems != null)
                {
                    foreach (StockItem stockItem in stockItems)
                    {
                        // Both sides are upper-cased before comparing, so "bolt" matches a stock
                        // item named "Bolt". Items with a null or blank name are skipped.
                        if(stockItem != null && !string.IsNullOrWhiteSpace(stockItem.Name) && stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same rule as IsValidInventoryName, but the value is matched against each stock item's
        /// BaseUnits. A unit is valid if any item uses it, whatever that item's name is.
        /// </summary>
        private bool IsValidInventoryUnit(string inventoryUnit)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryUnit))
                {
                    return true;
                }
                if (stockItems != null)
                {
                    foreach (StockItem stockItem in stockItems)
                    {
                        if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.BaseUnits) && stockItem.BaseUnits.ToUpper().Equals(inventoryUnit.ToUpper()))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is inventory valid or not. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the BaseUnits of the first stock item whose name matches, ignoring case. Returns
        /// an empty string for a blank name or when no item matches.
        /// </summary>
        private string GetInventoryUnitforInventoryName(string inventoryName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(inventoryName))
                {
                    return string.Empty;
                }
                foreach (StockItem stockItem in stockItems)
                {
                    if (stockItem != null && !string.IsNullOrWhiteSpace(stockItem.Name) && stockItem.Name.ToUpper().Equals(inventoryName.ToUpper()))
                    {
                        return stockItem.BaseUnits;
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting inventory unit for inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks the inventory name in a row and fills that row's unit-of-measure cell from it. An
        /// unknown name gets a comment on the name cell and leaves the unit empty. A known or blank
        /// name writes the item's unit and clears any comment on the unit cell.
        /// </summary>
        private void ValidateInventoryNameAndPopulateInventoryUnit(int rowIndex, int columnIndex, string inventoryName)
        {
            try
            {
                bool isInventoryValid = IsValidInventoryName(inventoryName);
                string inventoryUnit = string.Empty;
                // A column index of -1 means the column is not on the sheet, so no comment is
                // attached to it.
                if (!isInventoryValid && inventoryNameColumnIndex != -1)
                {
                    ((Syncfusion.XlsIO.ITextBox)(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment())).Text = "Inventory does not exists in Zoho.";
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                }
                else
                {
                    // A blank name is valid, so this lookup returns an empty string and the unit
                    // cell is cleared.
                    inventoryUnit = GetInventoryUnitforInventoryName(inventoryName);
                }
                // The unit is written even when it is empty, so a stale unit from an earlier name
                // is cleared.
                if (inventoryUnitOfMeasurementColumnIndex != -1)
                {
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Value = inventoryUnit;
                    // This step only adds or removes the comment on the unit cell. The comment on
                    // the name cell is removed later, by HighlightMissingInventoryName, during the
                    // same HandleRunTimeCalculations call.
                    if (isInventoryValid)
                    {
                        if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                        {
                            purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                        }
                    }
                    else
                    {
                        ((Syncfusion.XlsIO.ITextBox)(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment())).Text = "Inventory unit does not exists in Zoho.";
                    }
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating inventory unit for inventory name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Central per-cell check shared by all three edit paths. It first fills dependent cells:
        /// the unit from the inventory name, and the amount from quantity and rate. It then runs
        /// every highlight check and updates the running summary. Each highlight method decides for
        /// itself, from the label in row 2, whether the column is one it checks, so all of them can
        /// be called for every column.
        /// </summary>
        private void HandleRunTimeCalculations(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                //Don't perforam any activity for start rows
                if (rowIndex < actualDataStartRow)
                {
                    return;
                }
                // An empty used range means the sheet has no data to check.
                if (purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int headerRowIndex = 1;
                int totalColumns = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[headerRowIndex].Columns.Count();
                //In case of inventory name column, populate inventory unit of measurement
                if (colIndex.Equals(inventoryNameColumnIndex))
                {
                    ValidateInventoryNameAndPopulateInventoryUnit(rowIndex, colIndex, newValue);
                }
                //In case of inventory qty or inventory rate column, populate total amount
                if (colIndex.Equals(inventoryQtyColumnIndex) || colIndex.Equals(inventoryRateColumnIndex))
                {
                    // The flag tells the amount calculation whether the new value is the quantity
                    // (true) or the rate (false).
                    PopulateInventoryAmountForQtyRate(rowIndex, colIndex, colIndex.Equals(inventoryQtyColumnIndex), newValue);
                }
                // The highlight checks run after the dependent cells are filled, so they see the
                // values written above.
                HighlightMissingSupplierName(rowIndex, colIndex, newValue);
                HighlightMissingPurchaseLedger(rowIndex, colIndex, newValue);
                HighlightMissingInventoryName(rowIndex, colIndex, newValue);
                HighlightMissingInventoryUnit(rowIndex, colIndex, newValue);
                PopulateRunningSummary(rowIndex, colIndex, newValue);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling run time calculations. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Validates a cell when the user leaves edit mode. The value is read back from the sheet
        /// as display text rather than taken from the event, and the same validation and totals run
        /// as in the value-changed path.
        /// </summary>
        private void ActiveGrid_CurrentCellEndEdit(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                if (!doRunTimeChecks)
                {
                    return;
                }
                // The progress bar is shown before the header-row check, so it appears even for
                // edits in the header rows.
                if (statusColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex) || statusCommentsColumnIndex.Equals(e.RowcolumnIndex.ColumnIndex))
                {
                    ShowProgressBar(string.Format("{0} for row # {1}", "Refreshing Status Column", e.RowcolumnIndex.RowIndex), 1, true);
                }
                else
                {
                    ShowProgressBar(string.Format("{0} for row # {1}.", "Data Validation is in progress", e.RowcolumnIndex.RowIndex), 1, true);
                }
                IncrementProgressBarValue(1);
                //Don't perforam any activity for start rows
                if (e.RowcolumnIndex.RowIndex < actualDataStartRow)
                {
                    return;
                }
                // Inventory column positions are refreshed before HandleRunTimeCalculations
                // compares them with the edited column.
                PopulateInventoryIndex();
                string newValue = purchaseWithInventorySpreadSheet.ActiveSheet.Range[e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex].DisplayText;
                PopulateGstInAndPlaceOfSupplyFromSupplierName(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                HandleRunTimeCalculations(e.RowcolumnIndex.RowIndex, e.RowcolumnIndex.ColumnIndex, newValue);
                SetTotalRecords();
                SetFinalTotal();
                ResetProgressBar();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling cell end edit event. Excpetion: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }


        /// <summary>
        /// Adds up the numbers in the total column from the first data row through row RowCount,
        /// and shows the sum as local currency. Blank or non-numeric cells are skipped. For
        /// example, 100.50, "abc" and 20 give 120.50.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int totalRows = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (totalRows > 0)
                {
                    decimal totalAmount = 0M;
                    // Row indexes are 1-based, so the loop ends at RowCount inclusive.
                    for (int rowCounter = actualDataStartRow; rowCounter < totalRows + 1; rowCounter++)
                    {
                        decimal amount;
                        // decimal.TryParse uses the current culture, so the cell text must follow
                        // the machine's decimal and group separators to be counted.
                        if (decimal.TryParse(purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowCounter, totalColumnIndex].Value, out amount))
                        {
                            totalAmount += amount;
                        }
                    }
                    string data = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + data;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting the final total. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Counts records as the span from the first data row to the last row that has anything in
        /// its used columns. Blank rows inside that span are counted too. For example, with data
        /// starting at row 3 and rows 3, 4 and 7 filled, the count is 7 - 3 + 1 = 5.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int totalRows = purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                int totalColumns = purchaseWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // The starting value is one row above the data, so a sheet with no data rows shows
                // 0.
                int actualDataLastRow = actualDataStartRow - 1;
                for (int rowCounter = actualDataStartRow; rowCounter < totalRows + 1; rowCounter++)
                {
                    // A row counts as used if any cell from column 1 to the last used column is
                    // non-blank.
                    if (!purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowCounter, 1, rowCounter, totalColumns].IsBlank)
                    {
                        actualDataLastRow = rowCounter;
                    }
                }
                lblTotalRecord.Text = "Total Records: " + (actualDataLastRow - actualDataStartRow + 1).ToString();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting total records. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Flags a purchase ledger cell whose name is not in the loaded purchase ledgers, ignoring
        /// case, and clears the flag once it matches. A blank cell counts as matching, but with an
        /// empty ledger list the loop never runs, so even a blank cell is flagged.
        /// </summary>
        private void HighlightMissingPurchaseLedger(int currentRowIndex, int currentColumnIndex, string purchaseLedgerName)
        {
            try
            {
                //Highlight in case of purchase ledger name
                if ("Purchase_Ledger_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                    && ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    // Row 2 holds the field labels, so the check runs only in the column labelled
                    // Purchase_Ledger_Name and only after that ledger list has been loaded.
                    List<Ledger> purchaseLedgers = ledgersMap["PurchaseLedger"];
                    bool isExists = false;
                    foreach (Ledger purchaseLedger in purchaseLedgers)
                    {
                        if(string.IsNullOrWhiteSpace(purchaseLedgerName) || (purchaseLedger != null && !string.IsNullOrWhiteSpace(purchaseLedger.Name) && purchaseLedgerName.ToUpper().Equals(purchaseLedger.Name.ToUpper())))
                        {
                            isExists = true;
                            break;
                        }
                    }
                    // The comment is attached to the cell itself and serves as the visible marker.
                    if (!isExists)
                    {
                        ((Syncfusion.XlsIO.ITextBox)(purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment())).Text = "Ledger does not exists in Zoho.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if(purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        // The comment is removed only when one is present, and the cell is redrawn
                        // so the marker disappears.
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Flags a cell in the column labelled Inventory_UOM whose unit is used by no stock item,
        /// and clears the flag once it matches. Nothing happens while stockItems is null or empty,
        /// so existing comments stay until items are loaded.
        /// </summary>
        private void HighlightMissingInventoryUnit(int currentRowIndex, int currentColumnIndex, string inventoryUnit)
        {
            try
            {
                //Highlight in case of inventory unit of measurement
                if ("Inventory_UOM".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                    && stockItems != null && stockItems.Count > 0)
                {
                    // A blank unit counts as valid, so clearing the cell also removes its comment.
                    if (!IsValidInventoryUnit(inventoryUnit))
                    {
                        ((Syncfusion.XlsIO.ITextBox)(purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment())).Text = "Inventory unit does not exists in Zoho.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Flags a cell in the column labelled Inventory_Name whose value matches no stock item
        /// name, and clears the flag once it does. Like the unit check, it does nothing while no
        /// stock items are loaded.
        /// </summary>
        private void HighlightMissingInventoryName(int currentRowIndex, int currentColumnIndex, string inventoryName)
        {
            try
            {
                //Highlight in case of inventory name
                if ("Inventory_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                    && stockItems != null && stockItems.Count > 0)
                {
                    // On a valid name this removes the name-cell comment that
                    // ValidateInventoryNameAndPopulateInventoryUnit may have added for an earlier
                    // value.
                    if (!IsValidInventoryName(inventoryName))
                    {
                        ((Syncfusion.XlsIO.ITextBox)(purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment())).Text = "Inventory does not exists in Zoho.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing purchase ledger name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Flags a cell in the column labelled Supplier_Name whose value is not among the purchase
        /// party ledgers, ignoring case, and clears the flag once it matches. This per-cell check
        /// mirrors the purchase ledger check, so the same rule about blank cells and an empty list
        /// applies.
        /// </summary>
        private void HighlightMissingSupplierName(int currentRowIndex, int currentColumnIndex, string supplierName)
        {
            try
            {
                //Highlight in case of supplier name column
                if ("Supplier_Name".Equals(purchaseWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value)
                    && ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    List<Ledger> purchaseLedgers = ledgersMap["PurchasePartyNameLedgers"];
                    bool isExists = false;
                    foreach (Ledger purchaseLedger in purchaseLedgers)
                    {
                        // A blank supplier name ends the search at once as matching, provided the
                        // list has at least one entry.
                        if (string.IsNullOrWhiteSpace(supplierName) || (purchaseLedger != null && !string.IsNullOrWhiteSpace(purchaseLedger.Name) && supplierName.ToUpper().Equals(purchaseLedger.Name.ToUpper())))
                        {
                            isExists = true;
                            break;
                        }
                    }
                    // The comment text names a missing ledger because supplier names are held as
                    // ledger entries in ledgersMap.
                    if (!isExists)
                    {
                        ((Syncfusion.XlsIO.ITextBox)(purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].AddComment())).Text = "Ledger does not exists in Zoho.";
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                    else if (purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment != null)
                    {
                        purchaseWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, currentColumnIndex].Comment.Remove();
                        purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, currentColumnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
