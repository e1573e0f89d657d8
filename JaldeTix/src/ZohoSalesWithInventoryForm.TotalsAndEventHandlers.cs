using BusinessEntity;
using JaldeTix.Helper.Interface;
using PreProcessorLoader.Interface;
using Syncfusion.Windows.Forms.CellGrid.Helpers;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;

namespace JaldeTix
{
    public partial class ZohoSalesWithInventoryForm : Form
    {
        #region Private Methods

        /// <summary>
        /// Sums the Total column from actualDataStartRow through RowCount and shows the sum, in
        /// local currency format, on lblTotalAmount. Cells whose text does not parse as a decimal
        /// are skipped, so blank or text rows add nothing. When the grid has no rows the label
        /// keeps its previous text.
        /// </summary>
        private void SetFinalTotal()
        {
            try
            {
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    decimal totalValue = 0;
                    // The bound is rowCount + 1 so the last grid row, RowCount itself, is
                    // included; sheet rows here are one-based.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        if (decimal.TryParse(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out decimal value))
                        {
                            totalValue = totalValue + value;
                        }
                    }

                    // Formatting is done only once, on the finished sum, so each row's value is
                    // added at full precision.
                    string localTotalValue = stringUtility.GetLocalCurrencyData(totalValue);
                    lblTotalAmount.Text = "Total Amount: " + localTotalValue;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting the final total. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Counts data rows as the span from actualDataStartRow to the last row that has any
        /// non-blank cell across the used columns. Blank rows inside that span are counted too:
        /// with data starting at row 3 and the last filled row at 7, the label shows 5 even if row
        /// 5 is empty.
        /// </summary>
        private void SetTotalRecords()
        {
            try
            {
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                // Starting one row above the data makes the count come out as 0 when every data
                // row is blank.
                int lastNonBlankrowIndex = actualDataStartRow - 1;
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    // The row counts as filled if any cell from column 1 to the used column count
                    // holds something.
                    if (!salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        lastNonBlankrowIndex = rowIndex;
                    }
                }

                lblTotalRecord.Text = "Total Records: " + (lastNonBlankrowIndex - actualDataStartRow + 1).ToString();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting total records. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Returns true when a number string has at most two digits after its first "." and also
        /// when there is no "." at all or the string is blank. For "12.345" the length 6 minus the
        /// dot position 2 minus 1 gives 3 digits, so the result is false; "12.5" gives 1 and true.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {
                // Blank text and whole numbers are treated as already valid, so callers leave
                // those cells untouched.
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }

                // Only the "." character is looked for; the text is not parsed here.
                return s.Length - s.IndexOf(".") - 1 <= 2;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Rewrites the cell only when it holds more than two decimal places, rounding half away
        /// from zero, so 2.345 becomes 2.35. It checks the raw Value first and then the
        /// DisplayText, because a formula cell can show a result that the stored Value does not
        /// hold. The return value is the parse of DisplayText. If that text does not parse, the
        /// value parsed from Value is returned.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex, int decimalPoints = 2)
        {
            try
            {
                decimal decimalValue = 0;
                // The raw Value is checked first; a Value that does not parse leaves decimalValue
                // at 0 because TryParse sets its out argument to zero on failure.
                string cellValue = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;

                // Rounding and writing back happen only when the text parses and has more than two
                // decimal places, so cells that are already fine are not rewritten.
                if (decimal.TryParse(cellValue, out decimalValue) && !HasValidDecimal(cellValue))
                {
                    decimalValue = Math.Round(decimalValue, decimalPoints, MidpointRounding.AwayFromZero);
                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = decimalValue.ToString();
                    // InvalidateCell makes the grid repaint the changed cell; without it the old
                    // text stays on screen.
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                // DisplayText is read after any write above, so it reflects the rounded Value when
                // the cell was just rewritten.
                var displayText = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // When the shown text is not numeric, the result is whatever was parsed from
                // Value, possibly rounded, or 0 if that also failed.
                if (!decimal.TryParse(displayText, out _))
                {
                    return decimalValue;
                }
                // This re-parse replaces decimalValue with the shown number; if that number
                // already has two or fewer decimals it is returned unchanged and nothing is
                // written.
                if (decimal.TryParse(displayText, out decimalValue) && !HasValidDecimal(displayText))
                {
                    decimalValue = Math.Round(decimalValue, decimalPoints, MidpointRounding.AwayFromZero);
                    // The rounded number is stored as the cell's Value, so the cell then holds
                    // that number rather than what produced its old display.
                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = decimalValue.ToString();
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                return decimalValue;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reads a cell as a decimal without changing it: the stored Value is tried first and, when
        /// it does not parse, the DisplayText is tried. The result is 0 when neither parses.
        /// </summary>
        private decimal GetDecimalCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal decimalValue = 0;
                if (decimal.TryParse(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value, out decimalValue))
                {
                    return decimalValue;
                }

                // The return of TryParse is ignored on purpose here; a failed parse leaves
                // decimalValue at 0, which is the fallback result.
                decimal.TryParse(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText, out decimalValue);
                return decimalValue;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting decimal cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Recomputes the RoundOff and Total cells of one row after an edit in that row. It acts
        /// only when all five column fields are known and the edited column is Inventory_Qty,
        /// Inventory_Rate, Discount or one of the amount columns from Inventory_Amount up to, but
        /// not including, RoundOff. For example, with Inventory_Amount at column 8 and RoundOff at
        /// column 11, edits in columns 8, 9 and 10 trigger it. The newValue argument is not read;
        /// the edited cell is read back from the sheet instead.
        /// </summary>
        private void PopulateRunningSummary(int currentRowIndex, int currentColumnIndex, string newValue)
        {
            try
            {
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // Any column still at -1 means the header scan has not found it, and summing over
                // an unknown range would be meaningless, so nothing is done.
                if (inventoryAmountColumnIndex != -1 && roundOffColumnIndex != -1 && discountColumnIndex != -1
                    && inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    if (currentColumnIndex.Equals(inventoryQtyColumnIndex)
                        || currentColumnIndex.Equals(inventoryRateColumnIndex)
                        || currentColumnIndex.Equals(discountColumnIndex)
                        || (currentColumnIndex >= inventoryAmountColumnIndex && currentColumnIndex < roundOffColumnIndex))
                    {
                        // Row 2 of the edited column is compared with "Total" so that an edit
                        // reaching the Total column through this range does not make the method
                        // overwrite its own result.
                        if (!"Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, currentColumnIndex].Value))
                        {
                            if (rowCount > 0)
                            {
                                decimal totalValue = 0;

                                // Amount columns are summed by their DisplayText, so formula cells
                                // contribute the value they show.
                                for (int columnIndex = inventoryAmountColumnIndex; columnIndex < roundOffColumnIndex; columnIndex++)
                                {
                                    // The edited column is left out of this loop; when it is an
                                    // amount column it is added below after rounding, which stops
                                    // it being counted twice.
                                    if (columnIndex != currentColumnIndex)
                                    {
                                        if (decimal.TryParse(salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, columnIndex].DisplayText, out decimal inventoryAmount))
                                        {
                                            totalValue = totalValue + inventoryAmount;
                                        }
                                    }
                                }

                                // When the edit was in quantity, rate or discount, only the other
                                // amount columns make up the sum; otherwise the edited amount cell
                                // is rounded in place and added.
                                if (!currentColumnIndex.Equals(inventoryQtyColumnIndex)
                                    && !currentColumnIndex.Equals(inventoryRateColumnIndex)
                                    && !currentColumnIndex.Equals(discountColumnIndex))
                                {
                                    decimal inventoryAmount = RoundingCellValue(currentRowIndex, currentColumnIndex);
                                    totalValue = totalValue + inventoryAmount;
                                }

                                // The round-off mode is the current text of splitRoundOffButton;
                                // numberUtility turns that mode and the row sum into the total and
                                // the round-off amount.
                                numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(),
                                                                             totalValue,
                                                                             out decimal total, out decimal roundOffValue);

                                // RoundOff is written before Total, and each write is followed by
                                // InvalidateCell so both cells repaint.
                                salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, roundOffColumnIndex].Value = roundOffValue.ToString();
                                salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, roundOffColumnIndex);

                                salesWithInventorySpreadSheet.ActiveSheet.Range[currentRowIndex, totalColumnIndex].Value = total.ToString();
                                salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(currentRowIndex, totalColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating running summary. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds a date-only validation rule to every Invoice_Date cell from actualDataStartRow
        /// through RowCount. An empty used range or a grid without rows leaves the sheet unchanged.
        /// </summary>
        private void SetInvoiceDateColumnDataType()
        {
            try
            {
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) return;

                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int numberOfColumnsUsed = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // The header scan walks the zero-based column positions of the used range and
                    // stops at the first "Invoice_Date" match.
                    for (int columnIndex = 0; columnIndex < numberOfColumnsUsed; columnIndex++)
                    {
                        if ("Invoice_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            // Adding 1 turns the zero-based position into the one-based column
                            // number used by Range.
                            invoiceDateColumnIndex = columnIndex + 1;
                            break;
                        }
                    }

                    // -1 here means no header matched; an error is shown and no validation is
                    // added.
                    if (invoiceDateColumnIndex == -1)
                    {
                        ShowErrorMessage("Invoice_Date column does not exists.", true);
                        return;
                    }

                    // The rule is set on each cell one at a time, so every row up to RowCount gets
                    // it, including blank rows below the data.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        IDataValidation dataValidation = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Date;
                        dataValidation.ErrorBoxText = "Only Date values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Allowing any date on or after serial 1 (the first spreadsheet date) keeps
                        // the type check while accepting every real date.
                        dataValidation.FirstFormula = "1";
                        // ShowPromptBox turns on the prompt box for the cell; ErrorStyle Stop
                        // makes a non-date entry be refused rather than only warned about.
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting invoice date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Validates the sheet and looks for inventory items that are not in stockItems, returning
        /// true only when nothing is wrong. Order matters: the sheet is saved to a CSV, the
        /// pre-processors validate and read that file into ResultDataTable, and only then are the
        /// cells checked. Problem cells get a comment and the method returns false; a missing
        /// column returns false with errorMessage set. If items are missing and the user agrees,
        /// CreateInventoryForm is opened and the method returns false.
        /// </summary>
        private bool ValidateAndCreateInventoryItems(out string errorMessage)
        {
            try
            {
                // Cleared at the start so the list holds only items found in this run.
                invalidInventoryItems.Clear();

                var directoryPath = Path.Combine(AppDataFolder, "Input");
                // The file name comes from the current time down to the second, so two runs in the
                // same second produce the same path.
                string filePath = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                filePath = Path.Combine(directoryPath, filePath);

                SaveInputFile(filePath);

                // EntityMetadata.FilePath is set before SetPreProcessors so the loaders set up
                // there can see the saved file.
                this.EntityMetadata.FilePath = filePath;

                this.SetPreProcessors();

                // The schema must exist before ValidateInput and ReadData, which both take
                // ResultDataTable.
                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // ReadData fills ResultDataTable from the saved CSV before PopulateSummary runs.
                PreProcessorLoader.ReadData(ResultDataTable, filePath);
                PopulateSummary();


                // Old comments are removed so only markers from this run remain on the cells.
                salesWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                salesWithInventorySpreadSheet.ActiveGrid.Invalidate();

                bool valid = true;

                // Both column fields are reset so positions left from an earlier sheet are not
                // reused when a header is now missing.
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;

                if (salesWithInventorySpreadSheet.ActiveGrid.RowCount < (actualDataStartRow - 1))
                {
                    errorMessage = "Purchase With Inventory sheet is invalid and has does not have column values.";
                    return false;
                }

                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return valid;
                }

                // Both headers are searched in one pass over the used columns; if a header
                // repeats, the last match wins because the loop does not stop.
                int numberOfColumnsUsed = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < numberOfColumnsUsed; columnIndex++)
                {
                    if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = columnIndex + 1;
                    }

                    if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = columnIndex + 1;
                    }
                }

                if (inventoryNameColumnIndex == -1)
                {
                    errorMessage = "Inventory_Name column does not exists.";
                    return false;
                }

                if (inventoryUnitOfMeasurementColumnIndex == -1)
                {
                    errorMessage = "Inventory_UOM column does not exists.";
                    return false;
                }

                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // This pass stops at the first fully blank row, so rows after a gap are not
                // checked.
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, numberOfColumnsUsed].IsBlank)
                    {
                        break;
                    }

                    // A blank name or unit gets a cell comment and marks the sheet invalid, but
                    // checking continues so every problem row is marked in one run.
                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        errorMessage = $"Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = $"Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                }

                // check inventory names does exists in zoho
                for (int rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                {
                    // Second pass over the same rows: each named item is looked up in stockItems,
                    // which depends on how StockItem compares for Contains.
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, numberOfColumnsUsed].IsBlank)
                    {
                        break;
                    }

                    var inventoryName = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText;
                    var inventoryUnitOfMeasurement = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(inventoryName))
                    {
                        // Only name and unit come from the sheet; the remaining constructor
                        // arguments are fixed values used just for the lookup.
                        StockItem stockItem = new StockItem(inventoryName, inventoryUnitOfMeasurement, "", decimal.Zero);
                        // A missing item is recorded for the create dialog and both its name and
                        // unit cells are commented.
                        if (!stockItems.Contains(stockItem))
                        {
                            invalidInventoryItems.Add(stockItem);
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                            valid = false;
                        }
                    }
                }

                // Duplicate rows naming the same item are reduced by Distinct and the list is
                // sorted by Name before it is offered.
                if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                {
                    invalidInventoryItems = invalidInventoryItems.Distinct().OrderBy(i => i.Name).ToList();
                    var dialogResult = MessageBox.Show($"{invalidInventoryItems.Count} inventory item(s) are not available in Zoho. Do you want to create it?", "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dialogResult == DialogResult.Yes)
                    {
                        // The create form is shown without blocking, so this method returns false
                        // straight away; the NewInventoryCreated handler later refreshes the
                        // lists.
                        var createInventoryForm = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, null);
                        createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                        createInventoryForm.Show();
                        return false;
                    }
                }
                else
                {
                    // This message depends only on missing items, so it can appear even when blank
                    // cells made the result false.
                    ShowSuccessMessage("There are no missing inventory names.");
                }

                // Reached when nothing was missing or the user declined to create items; valid
                // then reflects the blank-cell and lookup checks.
                return valid;
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while validation inventory names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs when CreateInventoryForm reports a new item: the stock list is reloaded and the
        /// name and unit dropdowns rebuilt so a second validation sees the new items.
        /// </summary>
        private void CreateInventoryForm_NewInventoryCreated(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so the reload starts from an empty list.
                this.stockItems.Clear();
                PopulateStockItems();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading inventories. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Blocks editing in columns whose row 2 header is "Status" or "StatusComments" by
        /// cancelling the edit before it starts.
        /// </summary>
        private void ActiveGrid_CurrentCellBeginEdit(object sender, CurrentCellBeginEditEventArgs e)
        {
            try
            {
                if ("Status".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value)
                    || "StatusComments".Equals(salesWithInventorySpreadSheet.ActiveSheet.Range[2, e.RowcolumnIndex.ColumnIndex].Value))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exception)
            {
                // Errors are shown rather than rethrown, because an exception escaping a grid
                // event handler would reach the UI thread.
                var errorMessageToDisplay = "Exception while cell begin edit. Excpetion: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessageToDisplay);
                ShowErrorMessage(errorMessageToDisplay, false);
            }
        }

        #endregion

        #region Private Event Handlers

        /// <summary>
        /// Rebuilds every lookup list and dropdown, then reopens the CSV template, which replaces
        /// what the spreadsheet held.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                PopulateStockItems();
                PopulateSalesChildVoucherTypes();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
                SetSalesChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                salesWithInventorySpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception exception)
            {
                var errorMessageToDisplay = "Exception while resetting the sales spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessageToDisplay);
                ShowErrorMessage(errorMessageToDisplay, false);
            }
        }

        /// <summary>
        /// Runs the full validation from the button; the boolean result and errorMessage are not
        /// used, so only the messages and dialogs raised inside the method reach the user from
        /// here.
        /// </summary>
        private void btnCreateNewMissingInventory_Click(object sender, EventArgs e)
        {
            try
            {
                string errorMessage;
                ValidateAndCreateInventoryItems(out errorMessage);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                // The duplicate header's name is shown so the user can find it in the sheet.
                ShowErrorMessage("Purchase With Inventory sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception exception)
            {
                var errorMessageToDisplay = "Exception while creating new Inventory. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessageToDisplay);
                ShowErrorMessage(errorMessageToDisplay, false);
            }
        }

        /// <summary>
        /// The round-off mode is whatever text the split button shows; the dropdown handler keeps
        /// it current.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return this.splitRoundOffButton.Text;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Applies a new round-off mode to every data row and refreshes the grand total. The button
        /// text is set first so GetCurrentRoundOffValue returns the new choice inside the row loop.
        /// RoundOff is taken as the column just left of Total: if "Total" is at zero-based position
        /// 11, Total is column 12 and RoundOff column 11.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var selectedRoundOffValue = e.ClickedItem.Text;

                this.splitRoundOffButton.Text = selectedRoundOffValue;

                // With an empty used range only the button text changes.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) return;

                int numberOfColumnsUsed = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < numberOfColumnsUsed; columnIndex++)
                {
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        // roundOffColumnIndex gets the zero-based position, which as a one-based
                        // column number is the column before Total.
                        totalColumnIndex = columnIndex + 1;
                        roundOffColumnIndex = columnIndex;
                    }

                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                    }
                }

                if (totalColumnIndex == -1)
                {
                    var errorMessageToDisplay = "Total column does not exists.";
                    ShowErrorMessage(errorMessageToDisplay, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    var errorMessageToDisplay = "RoundOff column does not exists.";
                    ShowErrorMessage(errorMessageToDisplay, true);
                    return;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    var errorMessageToDisplay = "Inventory_Amount column does not exists.";
                    ShowErrorMessage(errorMessageToDisplay, true);
                    return;
                }

                // Quantity, rate and discount are rounded and the amounts recalculated before the
                // row totals, so the totals use the updated amounts.
                RoundOffColumn("Inventory_Qty");
                RoundOffColumn("Inventory_Rate");
                RoundOffColumn("Discount");
                CalculateInventoryAmount();

                var numberOfRows = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                decimal finalTotal = 0;
                // The row loop stops at the first fully blank row, unlike SetFinalTotal, which
                // scans every row.
                for (int rowIndex = actualDataStartRow; rowIndex < numberOfRows + 1; rowIndex++)
                {
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, numberOfColumnsUsed].IsBlank)
                    {
                        break;
                    }

                    decimal itemsTotal = 0;

                    // Each amount column from Inventory_Amount up to RoundOff is rounded in place
                    // and added to the row sum.
                    for (int columnIndex = inventoryAmountColumnIndex; columnIndex < roundOffColumnIndex; columnIndex++)
                    {
                        decimal inventoryAmountValue = this.RoundingCellValue(rowIndex, columnIndex);
                        itemsTotal = itemsTotal + inventoryAmountValue;
                    }

                    // numberUtility splits the row sum into the total and round-off amount for the
                    // chosen mode.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(),
                                                                         itemsTotal,
                                                                         out decimal total, out decimal roundOffValue);
                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = total.ToString();
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, roundOffColumnIndex].Value = roundOffValue.ToString();
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, roundOffColumnIndex);

                    // The Total cell is read back after writing, so the grand total adds the
                    // stored text; a value that does not parse is left out.
                    if (decimal.TryParse(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out decimal totalValue))
                    {
                        finalTotal = finalTotal + totalValue;
                    }
                }

                var formatedFinalTotal = stringUtility.GetLocalCurrencyData(finalTotal);
                lblTotalAmount.Text = "Total Amount: " + formatedFinalTotal;
            }
            catch (Exception exception)
            {
                var errorMessageToDisplay = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessageToDisplay);
                ShowErrorMessage(errorMessageToDisplay, false);
            }
        }

        /// <summary>
        /// On close, offers to save when uiHelper reports unsaved data in the rows it is given
        /// around actualDataStartRow.
        /// </summary>
        private void SalesWithInventoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (uiHelper.HasWorkSheetUnSavedData(salesWithInventorySpreadSheet, (actualDataStartRow - 2), actualDataStartRow))
                {
                    // Answering No closes the form without saving.
                    if (DialogResult.Yes.Equals(MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)))
                    {
                        if (uiHelper.SaveXlsxFile(salesWithInventorySpreadSheet))
                        {
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            // A failed save cancels the close so the data is not lost.
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                var errorMessageToDisplay = "Exception while handling form closing event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessageToDisplay);
                ShowErrorMessage(errorMessageToDisplay, false);
            }
        }

        /// <summary>
        /// Copies the checkbox state into doRunTimeChecks whenever it changes.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = this.cbRunTimeChecks.Checked;
            }
            catch (Exception exception)
            {
                var errorMessageToDisplay = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessageToDisplay);
                ShowErrorMessage(errorMessageToDisplay, false);
            }
        }

        /// <summary>
        /// ActionName, TotalRecordsCount and IsFullMessage together decide the text
        /// progressBar_ValueChanged shows on the bar.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Adds to the bar's value; any error, such as a value outside the bar's range, is only
        /// logged so a long operation keeps running.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                this.progressBar.Value += value;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// Sets the bar back to 0; a null or blank actionName keeps the previous ActionName.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }
                this.progressBar.Value = 0;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// Builds the bar text each time its value changes: ActionName alone when IsFullMessage is
        /// set, otherwise a "done out of total" count, with "Refreshing.." added once the value
        /// reaches TotalRecordsCount.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else if (this.progressBar.Value < TotalRecordsCount)
                    e.Text = string.Format("{0}: {1} out of {2} records are processed.", ActionName, this.progressBar.Value.ToString(), TotalRecordsCount);
                else
                    e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", ActionName, this.progressBar.Value.ToString(), TotalRecordsCount);

                e.Handled = true;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + exception.Message);
            }
        }

        /// <summary>
        /// Prepares the bar for a run of totalRecordsCount steps; the fields are set before Value
        /// is reset so any text built from the reset uses the new action and count.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;

                // Maximum is the record count, so IncrementProgressBarValue(1) per record fills
                // the bar exactly.
                this.progressBar.Maximum = totalRecordsCount;
                this.progressBar.Value = 0;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Puts the bar in its idle state showing the fixed idle text.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                // IsFullMessage is set before the reset so any text built from it is the idle text
                // alone, without a record count.
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }

        /// <summary>
        /// Trims leading and trailing spaces from every data cell of one named column. Only
        /// Inventory_Name, Customer_Name, Inventory_UOM and Invoice_Number are recognised; any
        /// other name, or a blank one, changes nothing.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0) return;

                if (string.IsNullOrWhiteSpace(columnName)) return;

                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;

                // Each branch matches the requested name to the header and stops at the first
                // match, giving a one-based column number.
                for (int i = 0; i < columnCount; i++)
                {
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }

                    if (columnName.Equals("Customer_Name") && "Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }

                    if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }

                    if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = i + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    var numberOfRows = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = actualDataStartRow; rowIndex < numberOfRows + 1; rowIndex++)
                    {
                        // Trimming stops at the first fully blank row, like the other row loops
                        // here.
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            break;
                        }

                        var displayText = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        if (displayText != null)
                        {
                            // The trimmed DisplayText is written as the cell's Value, so the cell
                            // then holds the text it showed.
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = displayText.Trim();
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                var errorMessageToDisplay = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(errorMessageToDisplay);
                ShowErrorMessage(errorMessageToDisplay, false);
            }
        }

        #endregion
    }
}
